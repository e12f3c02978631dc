/*
 * Reads and updates bill, credit, payment, customer-transaction and search-result rows in SQL
 * Server for a Windows Forms form. Each method gets a connection from ConnectToDatabase with
 * databaseConnection2 and closes it in a finally block. GetBillAmountArray is the largest part: it
 * runs up to ten queries in a fixed order and gathers net, VAT and count totals into a 19-slot
 * array. Its type argument decides how early it stops. Each SqlException is passed to
 * SqlExceptionError and becomes a neutral result: an all-zero array, a zero balance, or no update.
 * Two methods run single UPDATE statements on SearchOrderAgreementResult, and GetNewPostNumber
 * derives the next post number from three tables.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class ImportFromFile : Form
    {
        /// <summary>
        /// Builds a 19-slot amount array for billID; slot 0 is never written. Stage one fills 1
        /// (VAT), 2 (net), 3 (incl. VAT) and 8 (post count). The reminder stage fills 10, 11 and
        /// 18. The credit stage fills 4, 5, 6 and 9. The last stage fills 7 and 12 to 17. type only
        /// picks the exit point: 1, 2, 3 or 8 stop after stage one, 10, 11 or 18 after reminders,
        /// and 4, 5, 6 or 9 after credits. Any other value runs all ten queries. Slots of skipped
        /// stages stay 0.0.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            double[] amounts = new double[0x13];
            // Returned instead of amounts when any stage throws a SqlException, so sums already
            // gathered are dropped and the caller gets zeros in every slot.
            double[] emptyAmounts = new double[0x13];
            // One connection object serves every query in this method; each stage's finally block
            // closes it so that the next stage's Open call can succeed.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            double price = 0.0;
            double sum = 0.0;
            double sumIncVat = 0.0;
            double vat = 0.0;
            double creditSum = 0.0;
            double creditVat = 0.0;
            double postCount = 0.0;
            double remindFee = 0.0;
            double remindFeeIncVat = 0.0;
            double creditPrice = 0.0;
            double paid = 0.0;
            double totalIncVat = 0.0;
            double grossPrice = 0.0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                // A null billID is sent as an empty string, not as DBNull, so it matches only rows
                // whose BillID is empty.
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        price = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        sum += price;
                        // VAT is applied per row at that row's own VatPercent. With price 540 and
                        // VatPercent 25, sumIncVat grows by 1.25 × 540 = 675 and vat by 135. In
                        // the first three stages sumIncVat therefore equals sum + vat, up to
                        // floating-point rounding.
                        sumIncVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + sumIncVat;
                        vat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100.0) + vat;
                        // Each counted row adds one; later the credit stages subtract one for each
                        // credited line.
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Service lines have no billing interval. Net price is Price × Amount
                        // reduced by the Discount percent: Price 200, Amount 3 and Discount 10
                        // give 600 × 0.9 = 540.
                        grossPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        price = ((100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0) * grossPrice;
                        sum += price;
                        sumIncVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + sumIncVat;
                        vat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100.0) + vat;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Fee rows carry a fixed price with no amount or discount, so the stored
                        // Price is the net line price.
                        price = Convert.ToDouble(reader["Price"].ToString());
                        sum += price;
                        sumIncVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + sumIncVat;
                        vat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100.0) + vat;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            // Stage-one slots; the following switch returns here for types 1, 2, 3 and 8, leaving
            // every later slot at 0.0.
            amounts[1] = vat;
            amounts[2] = sum;
            amounts[3] = sumIncVat;
            amounts[8] = postCount;
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Reminder fees are FeePost rows reached through BillRemind rather than through
                // FeePost.BillID. Only reminders that are active, billed and not terminated count.
                // They go into remindFee and remindFeeIncVat, not into sum.
                query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        price = Convert.ToDouble(reader["Price"].ToString());
                        remindFee += price;
                        remindFeeIncVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + remindFeeIncVat;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            // Slot 10 is net including reminder fees, slot 11 is the same with VAT, and slot 18
            // holds the reminder fees with VAT alone. For example, sum 540 plus a 50 fee at 25 %
            // gives 590 here, and 675 + 62.5 = 737.5 in slot 11.
            amounts[10] = remindFee + sum;
            amounts[11] = remindFeeIncVat + sumIncVat;
            amounts[0x12] = remindFeeIncVat;
            switch (type)
            {
                case 10:
                case 11:
                case 0x12:
                    return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Credited agreement lines are found through CreditAgreementPost rows tied to an
                // active, non-terminated CreditBill. Each is priced as in stage one, but it is
                // added to creditSum and creditVat and lowers postCount by one.
                query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        price = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        creditPrice = price;
                        creditSum += price;
                        creditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * price) / 100.0) + creditVat;
                        postCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Credited service lines use the same Price × Amount less Discount rule as stage
                // two, counted only when their CreditBill is active and not terminated.
                query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        grossPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        creditPrice = ((100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0) * grossPrice;
                        creditSum += creditPrice;
                        creditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * creditPrice) / 100.0) + creditVat;
                        postCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        creditPrice = Convert.ToDouble(reader["Price"].ToString());
                        creditSum += creditPrice;
                        creditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * creditPrice) / 100.0) + creditVat;
                        postCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Direct credit lines store a VAT amount in Vat rather than a percentage, so that
                // amount is added as it stands; these rows leave postCount unchanged.
                query = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        creditPrice = Convert.ToDouble(reader["Price"].ToString());
                        creditSum += creditPrice;
                        creditVat = Convert.ToDouble(reader["Vat"].ToString()) + creditVat;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            // Slots after credits: slot 6 is sumIncVat minus credited net and credited VAT. With
            // sumIncVat 675 and one 100 credit at 25 %, it is 675 − 100 − 25 = 550. Reminder fees
            // and credited reminder fees are not part of slots 4 to 6.
            amounts[4] = vat - creditVat;
            amounts[5] = sum - creditSum;
            amounts[6] = (sumIncVat - creditSum) - creditVat;
            amounts[9] = postCount;
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Credited reminder fees must match both a CreditFeePost on a live CreditBill and
                // a billed, live BillRemind of this bill. They add to creditSum and creditVat only
                // after slots 4 to 6 are filled, so they reach slots 7 and 12 to 16.
                query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        creditPrice = Convert.ToDouble(reader["Price"].ToString());
                        creditSum += creditPrice;
                        creditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * creditPrice) / 100.0) + creditVat;
                        postCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Active payments are summed as stored, with no VAT split, and used only in slots
                // 7 and 17.
                query = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        paid = Convert.ToDouble(reader["Amount"].ToString()) + paid;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            totalIncVat = remindFeeIncVat + sumIncVat;
            // Slot 7 takes payments and all credits off the VAT-inclusive total that includes
            // reminder fees. With totalIncVat 737.5, paid 300 and a 100 credit at 25 %, it is
            // 737.5 − 300 − 100 − 25 = 312.5. Slots 12 and 13 are slots 10 and 11 after credits;
            // 14 to 16 are credited net, VAT and their total; 17 is payments.
            amounts[7] = (totalIncVat - paid) - creditSum - creditVat;
            amounts[12] = (remindFee + sum) - creditSum;
            amounts[13] = (totalIncVat - creditSum) - creditVat;
            amounts[14] = creditSum;
            amounts[15] = creditVat;
            amounts[0x10] = creditVat + creditSum;
            amounts[0x11] = paid;
            return amounts;
        }

        /// <summary>
        /// Clears the New flag on active SearchOrderAgreementResult rows. boolUnmarkNewAuto is
        /// checked first and, when set, restricts the update to rows whose Opened is true.
        /// Otherwise boolUnmarkNewDays restricts it to rows created before the day cutoff. With
        /// neither flag set, the method returns without opening a connection.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string condition;
            DateTime limit = new DateTime();
            bool byDays = false;
            if (this.boolUnmarkNewAuto)
            {
                condition = " AND Opened = 'True'";
            }
            else if (this.boolUnmarkNewDays)
            {
                DateTime now = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                limit = now.AddDays(-(double) this.intUnmarkNewDays);
                condition = " AND DateCreated < @DateCreated";
                // Records that the days branch was taken, because only that branch's condition
                // refers to a parameter that must be bound.
                byDays = true;
            }
            else
            {
                return;
            }
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                // Only fixed condition text is appended to the statement; the cutoff date is
                // passed as the @DateCreated parameter, which is added only when byDays is set.
                query = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + condition;
                command.CommandText = string.Format(query, this.Name);
                if (byDays)
                {
                    command.Parameters.AddWithValue("@DateCreated", limit);
                }
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        private void SearchResultMarkInactive()
        {
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                DateTime now = DateTime.Now;
                query = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                command.CommandText = string.Format(query, this.Name);
                // @Now comes from the client clock via DateTime.Now, so the day comparison follows
                // the time on the machine running the form, not the database server's clock.
                command.Parameters.AddWithValue("@Now", now);
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sums every Amount in CustomerTransaction for the given customer and currency; both
        /// filters must match. No rows gives 0.0, and a SqlException also returns 0.0, so callers
        /// see the same value in both cases. Null arguments are sent as empty strings.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double balance = 0.0;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "";
                query = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                command.Parameters.AddWithValue("@Currency", currency ?? string.Empty);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Amounts are added as stored, so signed values are netted against each
                        // other in the balance.
                        balance = Convert.ToDouble(reader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            return balance;
        }

        /// <summary>
        /// Reads the latest Number from AgreementPost, ServicePost and FeePost through
        /// GetLatestValue and returns the highest of the three plus one, as a string. The result is
        /// therefore above the latest value in every one of the three tables. For example, 41, 57
        /// and 12 give "58".
        /// </summary>
        private string GetNewPostNumber()
        {
            long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            // Starts from the agreement number and replaces it only when a strictly larger value
            // is found, so equal values keep the earlier choice without changing the result.
            long highest = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                highest = serviceNumber;
            }
            if (feeNumber > highest)
            {
                highest = feeNumber;
            }
            return (highest + 1L).ToString();
        }
    }
}
