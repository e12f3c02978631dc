/*
 * Computes money totals for a bill and does small database upkeep for the order agreement form:
 * clearing and retiring search results, summing a customer's transactions, and picking the next
 * post number. Every database method takes a connection from ConnectToDatabase on
 * databaseConnection2 and runs plain text SQL with named parameters. Any SqlException goes to
 * SqlExceptionError, and the method then returns a neutral value. GetBillAmountArray runs up to
 * ten queries on one connection object, opening and closing it around each one. Its running sums
 * carry from query to query, so the order of the blocks matters.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class OrderAgreementInfo : Form
    {
        /// <summary>
        /// Builds a 19-slot array of totals for one bill, adding billed agreement, service and fee
        /// posts, then reminder fees, then subtracting credits and payments. The type argument only
        /// sets how far it goes: it returns as soon as the requested slot is filled, so later slots
        /// stay zero. A type of 1, 2, 3 or 8 stops after the first three queries. A type of 10, 11
        /// or 18 stops after the reminder-fee query. A type of 4, 5, 6 or 9 stops after the credit
        /// queries. Any other type runs every query.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            double dCurrentRowPrice = 0;
            double dAmountExVat = 0;
            double dAmountExVatSum = 0;
            double dAmountIncVat = 0;
            double dAmountVat = 0;
            double dAmountIncVatSumPost = 0;
            double dAmountExVatSumPost = 0;
            double dCreditAmount = 0;
            double dCreditExVat = 0;
            double dCreditVat = 0;
            double dPaymentSum = 0;
            double dPostCount = 0;
            double dAmountIncVatTotal;
            // Slot 0 is never written and stays zero. Every other slot gets its value at one of
            // the checkpoints below.
            double[] amounts = new double[19];
            short index = 0;
            if (0 < amounts.Length)
            {
                do
                {
                    amounts[index] = 0.0;
                    index = (short) (index + 1);
                }
                while (index < amounts.Length);
            }
            // This all-zero array is what every error path returns, so a caller never gets partly
            // summed totals after a failed query.
            double[] emptyAmounts = new double[19];
            short index2 = 0;
            if (0 < emptyAmounts.Length)
            {
                do
                {
                    emptyAmounts[index2] = 0.0;
                    index2 = (short) (index2 + 1);
                }
                while (index2 < emptyAmounts.Length);
            }

            // The same connection object serves every query in this method. Each block opens it
            // and its finally block closes it, because Open on a connection that is already open
            // throws.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                // A null billID is sent as DBNull.Value, and the equality test then matches no
                // rows under SQL Server's default null handling, so every sum stays zero.
                string query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query text has no {0} placeholder, so string.Format returns it unchanged and
                // this.Name never reaches the SQL.
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Convert reads each column through ToString, so a NULL column becomes an
                        // empty string and throws FormatException, which the SqlException handler
                        // does not catch.
                        short billIntervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        // The row's amount excluding VAT is whatever CalculateAgreementPrice
                        // returns for its price, amount, discount, billing interval and interval
                        // days. Credited agreement posts further down go through the same call, so
                        // a credit matches the amount billed for that post.
                        dAmountExVat = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        dAmountExVatSum = dAmountExVatSum + dAmountExVat;
                        // VatPercent is a whole percentage. For example, 100 excluding VAT at 25
                        // adds 125 to the including-VAT sum and 25 to the VAT sum.
                        dAmountIncVat = (((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * dAmountExVat) + dAmountIncVat;
                        dAmountVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dAmountExVat) / 100.0) + dAmountVat;
                        dPostCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                // The error is reported first, and then the method returns the zero array instead
                // of the sums gathered so far.
                SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                // Closing the connection here lets the next block reopen it, whether or not this
                // block succeeded.
                connection.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Service rows are priced as price times amount, less a percentage
                        // discount. For example, price 50, amount 4 and discount 10 gives 200 ×
                        // 0.9 = 180 excluding VAT.
                        dCurrentRowPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        double dDiscountFactor = (100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0;
                        dAmountExVat = dDiscountFactor * dCurrentRowPrice;
                        dAmountExVatSum = dAmountExVat + dAmountExVatSum;
                        dAmountIncVat = (((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * dAmountExVat) + dAmountIncVat;
                        dAmountVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dAmountExVat) / 100.0) + dAmountVat;
                        dPostCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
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
                string query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Fee rows have no amount or discount, so their price is used directly as
                        // the amount excluding VAT.
                        dAmountExVat = Convert.ToDouble(reader["Price"].ToString());
                        dAmountExVatSum = dAmountExVat + dAmountExVatSum;
                        dAmountIncVat = (((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * dAmountExVat) + dAmountIncVat;
                        dAmountVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dAmountExVat) / 100.0) + dAmountVat;
                        dPostCount += 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            // These four slots hold only directly billed posts. Reminder fees and credits are not
            // in them yet.
            amounts[1] = dAmountVat;
            amounts[2] = dAmountExVatSum;
            amounts[3] = dAmountIncVat;
            amounts[8] = dPostCount;
            // Returning here skips every later query, so these type values give only the slots
            // filled so far.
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
                // This query picks up fees attached to reminders for this bill that are active,
                // billed and not terminated. It sums them into separate Post totals so that slots
                // 1 to 3 stay free of reminder fees.
                string query = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        dAmountExVat = Convert.ToDouble(reader["Price"].ToString());
                        dAmountExVatSumPost = dAmountExVat + dAmountExVatSumPost;
                        dAmountIncVatSumPost = (((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * dAmountExVat) + dAmountIncVatSumPost;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            // Slots 10 and 11 are the billed totals including reminder fees. Slot 18 is the
            // reminder fees alone, including VAT.
            amounts[10] = dAmountExVatSumPost + dAmountExVatSum;
            amounts[11] = dAmountIncVatSumPost + dAmountIncVat;
            amounts[18] = dAmountIncVatSumPost;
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
                // This query finds agreement posts on this bill that are credited through an
                // active, non-terminated credit bill. Every row found is subtracted from the
                // bill's totals.
                string query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        short billIntervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        dAmountExVat = this.CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        dCreditAmount = dAmountExVat;
                        dCreditExVat = dCreditExVat + dAmountExVat;
                        dCreditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dAmountExVat) / 100.0) + dCreditVat;
                        // Each credited agreement, service or fee post lowers the post count by
                        // one, so slot 9 counts the posts still left uncredited.
                        dPostCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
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
                string query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        dCurrentRowPrice = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        dCreditAmount = ((100.0 - Convert.ToDouble(reader["Discount"].ToString())) / 100.0) * dCurrentRowPrice;
                        dCreditExVat = dCreditExVat + dCreditAmount;
                        dCreditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dCreditAmount) / 100.0) + dCreditVat;
                        dPostCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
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
                // Credited fees are read like billed fees: the price as is, with VAT worked out
                // from VatPercent.
                string query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        dCreditAmount = Convert.ToDouble(reader["Price"].ToString());
                        dCreditExVat = dCreditExVat + dCreditAmount;
                        dCreditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dCreditAmount) / 100.0) + dCreditVat;
                        dPostCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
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
                // Free credit lines attached straight to the bill carry a ready VAT amount in
                // their Vat column instead of a percentage. They do not change the post count.
                string query = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        dCreditAmount = Convert.ToDouble(reader["Price"].ToString());
                        dCreditExVat = dCreditExVat + dCreditAmount;
                        // The Vat value is added as an amount, not applied as a percentage.
                        dCreditVat = Convert.ToDouble(reader["Vat"].ToString()) + dCreditVat;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            // These are the net figures after credits, without reminder fees. For example, billed
            // 1000 excluding VAT with 250 VAT, less a 200 credit with 50 VAT, gives slot 4 = 200,
            // slot 5 = 800 and slot 6 = 1250 − 200 − 50 = 1000.
            amounts[4] = dAmountVat - dCreditVat;
            amounts[5] = dAmountExVatSum - dCreditExVat;
            amounts[6] = dAmountIncVat - dCreditExVat - dCreditVat;
            // Slot 9 is taken before credited reminder fees are read, so those fees do not reduce
            // this count.
            amounts[9] = dPostCount;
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
                // This query finds reminder fees on this bill that are credited through an active,
                // non-terminated credit bill. They add to the same credit sums used for slots 14
                // to 16.
                string query = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        dCreditAmount = Convert.ToDouble(reader["Price"].ToString());
                        dCreditExVat = dCreditExVat + dCreditAmount;
                        dCreditVat = ((Convert.ToDouble(reader["VatPercent"].ToString()) * dCreditAmount) / 100.0) + dCreditVat;
                        dPostCount -= 1.0;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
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
                // All active payments for the bill are summed. The Payment table is queried
                // directly with no join.
                string query = "SELECT Amount FROM Payment  WHERE Active = 'True' AND BillID = @BillID";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@BillID", (object) billID ?? DBNull.Value);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        dPaymentSum = Convert.ToDouble(reader["Amount"].ToString()) + dPaymentSum;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return emptyAmounts;
            }
            finally
            {
                connection.Close();
            }
            dAmountIncVatTotal = dAmountIncVatSumPost + dAmountIncVat;
            // Slot 7 is what remains to be paid. For example, 1250 including VAT plus 60 in
            // reminder fees, less 500 paid and a 250 credit including VAT, leaves 1310 − 500 − 250
            // = 560.
            amounts[7] = dAmountIncVatTotal - dPaymentSum - dCreditExVat - dCreditVat;
            // Slots 12 and 13 are the totals net of credits, excluding and including VAT. Unlike
            // slots 5 and 6, they include reminder fees, and they also take in credited reminder
            // fees.
            amounts[12] = (dAmountExVatSumPost + dAmountExVatSum) - dCreditExVat;
            amounts[13] = dAmountIncVatTotal - dCreditExVat - dCreditVat;
            amounts[14] = dCreditExVat;
            amounts[15] = dCreditVat;
            amounts[16] = dCreditVat + dCreditExVat;
            amounts[17] = dPaymentSum;
            return amounts;
        }

        /// <summary>
        /// Clears the New flag on active search results by one of two rules chosen from the form's
        /// settings. Auto mode clears results that have been opened. Day mode clears results older
        /// than intUnmarkNewDays. If neither setting is on, the method returns without touching the
        /// database.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool flag = true;
            SqlCommand command;
            SqlConnection connection;
            string query;
            string condition;
            DateTime time = DateTime.Now;
            bool useDateLimit = false;
            // Auto mode is checked first, so it wins when both settings are true.
            if (this.boolUnmarkNewAuto == flag)
            {
                condition = " AND Opened = 'True'";
            }
            else if (this.boolUnmarkNewDays == flag)
            {
                time = DateTime.Now;
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                time = time.AddDays(-this.intUnmarkNewDays);
                condition = " AND DateCreated < @DateCreated";
                useDateLimit = true;
            }
            else
            {
                return;
            }
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                // Only fixed text is appended to the statement, and the date itself goes in as a
                // parameter. For example, with 7 days set, every active result created more than a
                // week ago loses its New flag.
                query = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + condition;
                command.CommandText = string.Format(query, this.Name);
                if (useDateLimit)
                {
                    command.Parameters.AddWithValue("@DateCreated", time);
                }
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
        /// Sets Inactive on finalised, active search results whose parent search has its Inactive
        /// option on, once the result is older than that search's InactiveDays.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlCommand command;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                DateTime time = DateTime.Now;
                // DATEADD pushes each result's creation date forward by its search's InactiveDays.
                // For example, a result created 10 days ago under a search with InactiveDays 7 is
                // flagged, but one created 5 days ago is not.
                string query = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True'  FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                command.CommandText = string.Format(query, this.Name);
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
        /// Sums the Amount of every transaction for one customer in one currency. There is no date
        /// or active filter, so the result is the full running balance in that currency.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string query = "";
            double balance = 0.0;
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                query = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                command.CommandText = string.Format(query, this.Name);
                command.Parameters.AddWithValue("@CustomerID", (object) customerID ?? DBNull.Value);
                command.Parameters.AddWithValue("@Currency", (object) currency ?? DBNull.Value);
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        balance = Convert.ToDouble(reader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // An error gives 0.0, the same value as a customer with no transactions, so
                // callers cannot tell the two apart.
                return 0.0;
            }
            finally
            {
                connection.Close();
            }
            return balance;
        }

        /// <summary>
        /// Post numbers are shared across agreement, service and fee posts. The next number is one
        /// more than the highest latest Number that GetLatestValue reports for any of the three
        /// tables, returned as a string.
        /// </summary>
        private string GetNewPostNumber()
        {
            long agreementNumber = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            long serviceNumber = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            long feeNumber = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            long highest = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                highest = serviceNumber;
            }
            if (feeNumber > highest)
            {
                highest = feeNumber;
            }
            // For example, latest numbers of 120, 95 and 130 give 131.
            long newNumber = highest + 1;
            return newNumber.ToString();
        }
    }
}
