/*
 * Runs the form's database upkeep and billing arithmetic against the connection built from
 * databaseConnection2. Two UPDATE statements clear the New flag and set the Inactive flag on
 * search order agreement results. One query sums a customer's transactions in a currency, and one
 * method picks the next post number from three post tables. GetBillAmountArray totals a bill's
 * posts, then its billed reminder fees, credits and payments, storing each figure in a fixed slot
 * of a 19-element array and returning early once the slot chosen by type is filled. Each method
 * that queries directly opens the connection itself, reports SqlException through
 * SqlExceptionError and closes the connection in a finally block, so no method depends on another
 * having run first.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class PrintCustomerLabels : Form
    {
        /// <summary>
        /// Clears the New flag on active search results in one of two modes set on the form: the
        /// automatic mode clears only results already opened, and the day-based mode clears results
        /// older than intUnmarkNewDays.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool flagTrue = true;
            string filter = "";
            DateTime time = DateTime.Now;
            // The automatic mode is tested first, so when both flags are true the day cutoff is
            // never applied.
            if (this.boolUnmarkNewAuto == flagTrue)
            {
                filter = " AND Opened = 'True'";
            }
            else
            {
                if (this.boolUnmarkNewDays != flagTrue)
                {
                    // With neither mode enabled the method returns here, before any connection is
                    // opened.
                    return;
                }
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                time = DateTime.Now.AddDays(-(double)this.intUnmarkNewDays);
                filter = " AND DateCreated < @DateCreated";
            }
            new SqlConnection();
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string text = "";
                // The chosen filter is appended to the Active condition, so inactive results are
                // never touched; with the day mode and intUnmarkNewDays of 30, active results
                // created more than 30 days before now lose their New flag.
                text = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + filter;
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@DateCreated", time);
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                // A SQL failure is reported through SqlExceptionError and not rethrown, so the
                // caller gets no signal that the update did not run.
                SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Marks finalised, active results as Inactive once their parent agreement has Inactive
        /// enabled and its InactiveDays have passed since the result was created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            new SqlConnection();
            SqlCommand command;
            SqlConnection connection = ConnectToDatabase(this.databaseConnection2);
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string text = "";
                DateTime time = DateTime.Now;
                // The join matches each result to its agreement by SearchOrderAgreementID; DATEADD
                // adds the agreement's InactiveDays to the result's DateCreated, so a result
                // created 10 days ago under an agreement with InactiveDays 7 expired 3 days ago,
                // which is before @Now, and is marked.
                text = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                command.CommandText = string.Format(text, this.Name);
                // @Now comes from DateTime.Now on this machine, not from the database server
                // clock, so the cutoff follows the client's local time.
                command.Parameters.AddWithValue("@Now", time);
                connection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sums every Amount in CustomerTransaction for one customer and one currency, so the
        /// balance is the signed total of those rows; a customer with no rows gives 0.0.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection connection;
            double balance = 0.0;
            new SqlConnection();
            connection = ConnectToDatabase(this.databaseConnection2);
            string text = "";
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                text = "";
                text = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                command.CommandText = string.Format(text, this.Name);
                // Null arguments are passed as empty strings so AddWithValue never receives null,
                // which would leave the parameter without a value.
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Each row is added to the running total; rows of 200, -50 and 25.5 give a
                        // balance of 175.5.
                        balance = Convert.ToDouble(reader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // A SQL error yields 0.0, the same value returned for a customer with no
                // transactions.
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            return balance;
        }

        /// <summary>
        /// Produces the next post number shared by agreement, service and fee posts: the largest
        /// Number that GetLatestValue returns from the three tables, plus one.
        /// </summary>
        private string GetNewPostNumber()
        {
            // Convert.ToInt64 turns a null value into 0, so such a table cannot raise the maximum.
            long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            long number = agreementNumber;
            if (serviceNumber > number)
            {
                number = serviceNumber;
            }
            if (feeNumber > number)
            {
                number = feeNumber;
            }
            // Latest numbers 120, 135 and 98 give "136"; if all three are zero the result is "1".
            return (number + 1L).ToString();
        }

        /// <summary>
        /// Computes bill totals in stages of increasing cost and returns as soon as the slot named
        /// by type has been filled, so requests for early slots skip the later queries.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            double netTotal = 0.0;
            double grossTotal = 0.0;
            double vatTotal = 0.0;
            double postCount = 0.0;
            double remindNet = 0.0;
            double remindGross = 0.0;
            double creditNet = 0.0;
            double creditVat = 0.0;
            double paidTotal = 0.0;
            // Slots: 1 VAT, 2 net, 3 gross, 8 post count; 10 and 11 net and gross with reminder
            // fees, 18 reminder gross alone; 4, 5 and 6 VAT, net and gross after credits, 9 count
            // after credits; 7 outstanding balance, 12 and 13 net and gross with reminders after
            // all credits, 14 to 16 credited net, VAT and their sum, 17 payments. Slot 0 is never
            // written.
            double[] amounts = new double[0x13];
            // emptyAmounts is never filled, so any SQL failure in any stage returns all zeros and
            // discards totals already gathered.
            double[] emptyAmounts = new double[0x13];
            new SqlConnection();
            // The same connection object is reopened for every query, which is why each block
            // closes it in finally: Open on a connection that is already open throws.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string text = "";
                text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // CalculateAgreementPrice receives the price, amount, discount and both
                        // billing interval fields, and its result is taken as the line's net
                        // amount.
                        double price = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        netTotal += price;
                        // Gross adds VAT on top of net: with VatPercent 25 and a net of 100, gross
                        // grows by 125 and VAT by 25.
                        grossTotal = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + grossTotal;
                        vatTotal = (Convert.ToDouble(reader["VatPercent"].ToString()) * price / 100.0) + vatTotal;
                        // postCount is kept as a double so it can sit in the amounts array; it
                        // counts every line read from the three post tables.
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
                string text = "";
                text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double lineTotal = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        // Service lines apply the discount percent to price times amount: Price
                        // 50, Amount 3 and Discount 10 give 150 × 0.9 = 135 net.
                        double price = ((100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0) * lineTotal;
                        netTotal += price;
                        grossTotal = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + grossTotal;
                        vatTotal = (Convert.ToDouble(reader["VatPercent"].ToString()) * price / 100.0) + vatTotal;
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
                string text = "";
                text = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Fee posts carry a flat net price, with no quantity or discount applied.
                        double price = Convert.ToDouble(reader["Price"].ToString());
                        netTotal += price;
                        grossTotal = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + grossTotal;
                        vatTotal = (Convert.ToDouble(reader["VatPercent"].ToString()) * price / 100.0) + vatTotal;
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
            amounts[1] = vatTotal;
            amounts[2] = netTotal;
            amounts[3] = grossTotal;
            amounts[8] = postCount;
            // Types 1, 2, 3 and 8 need only the base totals, so the reminder, credit and payment
            // queries are skipped and every later slot stays zero.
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
                string text = "";
                // Only fees on reminders for this bill that are active, billed and not terminated
                // count here; they raise remindNet and remindGross but not the VAT total or
                // postCount.
                text = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double price = Convert.ToDouble(reader["Price"].ToString());
                        remindNet += price;
                        remindGross = ((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0 * price) + remindGross;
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
            amounts[10] = remindNet + netTotal;
            amounts[11] = remindGross + grossTotal;
            // Slot 18 holds reminder gross alone, while slots 10 and 11 add the reminder amounts
            // to the base net and gross.
            amounts[0x12] = remindGross;
            // Any type not listed here goes on to the credit queries, including 0, 7, 12 to 17 and
            // values with no slot at all.
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string text = "";
                // Credited agreement posts are reached through CreditAgreementPost and must belong
                // to an active, non-terminated credit bill; their amount is recomputed with the
                // same CalculateAgreementPrice call as the base stage, so credit and charge match.
                text = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double credit = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        creditNet += credit;
                        creditVat = (Convert.ToDouble(reader["VatPercent"].ToString()) * credit / 100.0) + creditVat;
                        // Each credited line is taken off postCount, so slot 9 counts lines left
                        // uncredited: 5 posts with 2 credited give 3.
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
                string text = "";
                text = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double lineTotal = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        // The same discount formula as the base service stage is used, so a fully
                        // credited service line cancels its charge exactly.
                        double credit = ((100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0) * lineTotal;
                        creditNet += credit;
                        creditVat = (Convert.ToDouble(reader["VatPercent"].ToString()) * credit / 100.0) + creditVat;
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
                string text = "";
                text = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double credit = Convert.ToDouble(reader["Price"].ToString());
                        creditNet += credit;
                        creditVat = (Convert.ToDouble(reader["VatPercent"].ToString()) * credit / 100.0) + creditVat;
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
                string text = "";
                // Credit bill posts store a VAT amount, not a percent, so Vat is added directly;
                // these lines do not change postCount.
                text = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double credit = Convert.ToDouble(reader["Price"].ToString());
                        creditNet += credit;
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
            amounts[4] = vatTotal - creditVat;
            amounts[5] = netTotal - creditNet;
            // Gross after credits removes credited net and credited VAT separately: gross 1250
            // with credits of 100 net and 25 VAT gives 1125.
            amounts[6] = (grossTotal - creditNet) - creditVat;
            amounts[9] = postCount;
            // Slots 4 to 6 and 9 are fixed before reminder fees and their credits are read, so
            // they never include either.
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
                string text = "";
                // Reminder fees credited on an active, non-terminated credit bill are found
                // through BillRemind back to this bill; they add to creditNet and creditVat only
                // after slots 4 to 6 were set, so slots 7 and 12 to 16 include them and 4 to 6 do
                // not.
                text = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        double credit = Convert.ToDouble(reader["Price"].ToString());
                        creditNet += credit;
                        creditVat = (Convert.ToDouble(reader["VatPercent"].ToString()) * credit / 100.0) + creditVat;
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
                string text = "";
                text = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@BillID", billID ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // All active payments on the bill are summed into paidTotal, which feeds
                        // only the outstanding balance and slot 17.
                        paidTotal = Convert.ToDouble(reader["Amount"].ToString()) + paidTotal;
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
            double totalWithReminders = remindGross + grossTotal;
            // Outstanding balance is gross with reminders, minus payments, minus all credited net
            // and VAT: 1250 + 62.5 − 500 − 100 − 25 = 687.5.
            amounts[7] = ((totalWithReminders - paidTotal) - creditNet) - creditVat;
            // Slot 12 is a net figure, so only credited net is subtracted there and credited VAT
            // is left out.
            amounts[12] = (remindNet + netTotal) - creditNet;
            amounts[13] = (totalWithReminders - creditNet) - creditVat;
            amounts[14] = creditNet;
            amounts[15] = creditVat;
            amounts[0x10] = creditVat + creditNet;
            amounts[0x11] = paidTotal;
            return amounts;
        }
    }
}
