/*
 * Totals bills and keeps search results up to date against a SQL Server database, for the
 * VerificationExport form. GetBillAmountArray sums a bill's agreement, service and fee posts, its
 * billed reminder fees, its credits and its payments into a 19-slot array. It runs one query at a
 * time on a single connection from ConnectToDatabase, opening and closing that connection around
 * each query. GetNewPostNumber and GetCustomerTransactionBalance derive a single value from
 * existing rows, while the two SearchResult methods update flags on SearchOrderAgreementResult
 * according to settings held on the form. Each query reports a SqlException through
 * SqlExceptionError and falls back to a neutral result.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class VerificationExport : Form
    {
        // Methods
        private double[] GetBillAmountArray(string billID, short type)
        {
            // The running sums below are built up in stages, and each stage writes its slots into
            // amounts. The type argument names the slot the caller needs, so the method can return
            // once that slot has been filled and skip the remaining queries. Any type not listed
            // in an early-return test, such as 0, 7 or 12 to 17, runs every query.
            double reminderNet = 0.0;
            double net = 0.0;
            double gross = 0.0;
            double vat = 0.0;
            double postCount = 0.0;
            double reminderGross = 0.0;
            // 0x13 - 1 + 1 is 19, so the valid indices run from 0 to 0x12 (18). Index 0 is never
            // assigned and stays 0.
            double[] amounts = new double[0x13 - 1 + 1];
            for (short i = 0; i <= 0x12; i++)
            {
                amounts[(int) i] = 0.0;
            }
            // On any SqlException this all-zero array is returned instead of amounts, so the
            // caller never receives a partially summed array.
            double[] voidbillarrayarr = new double[0x13 - 1 + 1];
            for (short j = 0; j <= 0x12; j++)
            {
                voidbillarrayarr[(int) j] = 0.0;
            }
            // The same connection object is reused for every query in this method; each block
            // opens it and its finally block closes it, so the next block can call Open again.
            SqlConnection sqlc = new SqlConnection();
            sqlc = this.ConnectToDatabase(this.databaseConnection2);
            double creditNet = 0.0;
            double creditVat = 0.0;
            double payments = 0.0;
            SqlDataReader dr = null;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Only posts marked Active on this bill are read. Agreement prices come from
                // CalculateAgreementPrice, using the row's price, amount, discount and billing
                // interval fields.
                sqls = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The query text contains no {0} placeholder, so Format returns it unchanged; any
                // literal brace added to a query would be parsed as a format item.
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        short days = Convert.ToInt16(dr["BillIntervallDays"].ToString());
                        double price = this.CalculateAgreementPrice(Convert.ToDouble(dr["Price"].ToString()), Convert.ToDouble(dr["Amount"].ToString()), Convert.ToDouble(dr["Discount"].ToString()), Convert.ToDouble(dr["BillIntervall"].ToString()), Convert.ToDouble(dr["BillIntervallDays"].ToString()));
                        net += price;
                        // VatPercent is a percentage, so a net price of 540 at 25 adds 125/100 ×
                        // 540 = 675 to gross and 25 × 540 / 100 = 135 to vat.
                        gross += (Convert.ToDouble(dr["VatPercent"].ToString()) + 100.0) / 100.0 * price;
                        vat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        postCount++;
                    }
                }
            }
            catch (SqlException exception)
            {
                // SqlExceptionError handles reporting; stopping here keeps the later stages from
                // running on incomplete sums.
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                // Runs on success, on the early return from the catch block, and on exceptions
                // that are not caught.
                sqlc.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                sqls = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Service rows apply the discount percentage to price × amount: with Price
                        // 200, Amount 3 and Discount 10, total is 600 and the net price is 0.9 ×
                        // 600 = 540.
                        double total = Convert.ToDouble(dr["Price"].ToString()) * Convert.ToDouble(dr["Amount"].ToString());
                        double price = ((100.0 - Convert.ToDouble(dr["Discount"].ToString())) / 100.0) * total;
                        net += price;
                        gross += (Convert.ToDouble(dr["VatPercent"].ToString()) + 100.0) / 100.0 * price;
                        vat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        postCount++;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Fee rows carry a flat net price with no amount or discount.
                sqls = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double price = Convert.ToDouble(dr["Price"].ToString());
                        net += price;
                        gross += (Convert.ToDouble(dr["VatPercent"].ToString()) + 100.0) / 100.0 * price;
                        vat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        postCount++;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            // Slots 1, 2, 3 and 8 hold the bill's own posts only, before any reminder fees,
            // credits or payments.
            amounts[1] = vat;
            amounts[2] = net;
            amounts[3] = gross;
            amounts[8] = postCount;
            // Callers that ask for vat, net, gross or the post count stop here after three
            // queries.
            if ((type == 1) || (type == 2) || (type == 3) || (type == 8))
            {
                return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Reminder fees are fee posts attached to a reminder of this bill that is active,
                // billed and not terminated. They are summed separately and do not change
                // postCount.
                sqls = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double price = Convert.ToDouble(dr["Price"].ToString());
                        reminderNet = reminderNet + price;
                        reminderGross += (Convert.ToDouble(dr["VatPercent"].ToString()) + 100.0) / 100.0 * price;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            // With net 540 and reminder fees of 20 net, slot 10 is 560; slot 11 adds the reminder
            // gross to the bill gross in the same way.
            amounts[10] = reminderNet + net;
            amounts[11] = reminderGross + gross;
            // Slot 18 holds the reminder gross alone.
            amounts[0x12] = reminderGross;
            if ((type == 10) || (type == 11) || (type == 0x12))
            {
                return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Credited agreement posts are found through CreditAgreementPost rows on a
                // CreditBill that is active and not terminated. Their price is computed exactly as
                // in the first stage, so a fully credited post cancels its own net.
                sqls = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        short days = Convert.ToInt16(dr["BillIntervallDays"].ToString());
                        double price = this.CalculateAgreementPrice(Convert.ToDouble(dr["Price"].ToString()), Convert.ToDouble(dr["Amount"].ToString()), Convert.ToDouble(dr["Discount"].ToString()), Convert.ToDouble(dr["BillIntervall"].ToString()), Convert.ToDouble(dr["BillIntervallDays"].ToString()));
                        creditNet += price;
                        creditVat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        // Each credited post is taken back off the count from the first three
                        // stages.
                        postCount--;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Credited service posts use the same discount formula as in the second stage.
                sqls = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double total = Convert.ToDouble(dr["Price"].ToString()) * Convert.ToDouble(dr["Amount"].ToString());
                        double price = ((100.0 - Convert.ToDouble(dr["Discount"].ToString())) / 100.0) * total;
                        creditNet += price;
                        creditVat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        postCount--;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Credited fee posts on the bill itself, as opposed to those on reminders, which
                // are handled after the next early return.
                sqls = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double price = Convert.ToDouble(dr["Price"].ToString());
                        creditNet += price;
                        creditVat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        postCount--;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Free-standing credit lines hold an absolute Vat amount instead of a percentage,
                // so it is added directly. These lines are not posts and leave postCount
                // unchanged.
                sqls = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double price = Convert.ToDouble(dr["Price"].ToString());
                        creditNet += price;
                        creditVat = Convert.ToDouble(dr["Vat"].ToString()) + creditVat;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            // Slots 4 to 6 and 9 are written before credits on reminder fees are added below, so
            // they exclude those credits. Slots 7 and 12 to 16 include them.
            amounts[4] = vat - creditVat;
            amounts[5] = net - creditNet;
            // Slot 6 is the gross left after crediting: gross 675 with creditNet 100 and creditVat
            // 25 gives 675 − 100 − 25 = 550.
            amounts[6] = (gross - creditNet) - creditVat;
            amounts[9] = postCount;
            // Callers asking for credited figures stop here, before the reminder-credit and
            // payment queries.
            if ((type == 4) || (type == 5) || (type == 6) || (type == 9))
            {
                return amounts;
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Credits on reminder fees join through BillRemind back to this bill. Each row
                // adds to the credit sums and lowers postCount, but only slots written after this
                // point reflect that.
                sqls = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        double price = Convert.ToDouble(dr["Price"].ToString());
                        creditNet += price;
                        creditVat += (Convert.ToDouble(dr["VatPercent"].ToString()) * price) / 100.0;
                        postCount--;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Sums every active payment on the bill; a bill with no payment rows leaves
                // payments at 0.
                sqls = "SELECT Amount FROM Payment " + " WHERE Active = 'True' " + "AND BillID = @BillID";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@BillID", billID);
                sqlc.Open();
                dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        payments = Convert.ToDouble(dr["Amount"].ToString()) + payments;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return voidbillarrayarr;
            }
            finally
            {
                sqlc.Close();
            }
            // totalGross covers the bill posts plus billed reminder fees, before any credits or
            // payments.
            double totalGross = reminderGross + gross;
            // Slot 7 is what remains to pay. With totalGross 700, payments 300, creditNet 100 and
            // creditVat 25, it is 700 − 300 − 100 − 25 = 275, and it becomes negative when
            // payments and credits exceed the gross.
            amounts[7] = ((totalGross - payments) - creditNet) - creditVat;
            // Slot 12 is net including reminder fees, minus all credited net, reminder-fee credits
            // included.
            amounts[12] = (reminderNet + net) - creditNet;
            amounts[13] = (totalGross - creditNet) - creditVat;
            amounts[14] = creditNet;
            amounts[15] = creditVat;
            // Slot 16 is the total credited gross; slots 14 and 15 hold its net and vat parts.
            amounts[0x10] = creditVat + creditNet;
            amounts[0x11] = payments;
            // Only types that reach this line get slots 7 and 12 to 17 filled.
            return amounts;
        }

        /// <summary>
        /// Post numbers are drawn from one sequence shared by agreement, service and fee posts, so
        /// the next number is one above the highest of the three tables. With latest values 120,
        /// 135 and 98 it returns "136".
        /// </summary>
        private string GetNewPostNumber()
        {
            long maxNumber = (long) 0;
            long feeNumber = (long) 0;
            long serviceNumber = (long) 0;
            // Each table is asked for its latest Number through GetLatestValue, and the result is
            // converted to a long before the values are compared.
            long agreementNumber = Convert.ToInt64(this.GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            serviceNumber = Convert.ToInt64(this.GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            feeNumber = Convert.ToInt64(this.GetLatestValue("FeePost", "Number", "FeePostID", false));
            maxNumber = agreementNumber;
            if (serviceNumber > agreementNumber)
            {
                maxNumber = serviceNumber;
            }
            if (feeNumber > maxNumber)
            {
                maxNumber = feeNumber;
            }
            // Returned as text.
            return (maxNumber + 1L).ToString();
        }

        /// <summary>
        /// Adds up every CustomerTransaction amount for one customer in one currency, so amounts of
        /// opposite sign cancel out. It returns 0 when there are no rows or when a SqlException
        /// occurs.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double balance = 0.0;
            SqlConnection sqlc = new SqlConnection();
            sqlc = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // Transactions in other currencies are excluded by the Currency parameter, not
                // converted.
                sqls = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@CustomerID", customerID);
                command.Parameters.AddWithValue("@Currency", currency);
                sqlc.Open();
                SqlDataReader dr = command.ExecuteReader();
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        // Rows are added in reader order.
                        balance = Convert.ToDouble(dr["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return 0.0;
            }
            finally
            {
                sqlc.Close();
            }
            return balance;
        }

        /// <summary>
        /// Sets Inactive on finalised, active results whose search order agreement has Inactive
        /// set, once InactiveDays days have passed since the result was created. With InactiveDays
        /// 30, a result created 40 days ago is marked and one created 10 days ago is not.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection sqlc = new SqlConnection();
            sqlc = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                DateTime now = DateTime.Now;
                // DATEADD shifts each result's DateCreated by its own agreement's InactiveDays, so
                // each agreement can use a different period; the comparison is against the client
                // clock passed as @Now.
                sqls = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " + " FROM SearchOrderAgreementResult, SearchOrderAgreement WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Now";
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@Now", now);
                sqlc.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                // Failures are reported but not rethrown, so the caller continues as if the update
                // had run.
                SqlExceptionError(exception);
            }
            finally
            {
                sqlc.Close();
            }
        }

        /// <summary>
        /// Clears the New flag on active search results in one of two modes chosen from form
        /// settings.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string whereConditions = "";
            DateTime now = DateTime.Now;
            // Auto mode is checked first and wins when both flags are set; it clears New only on
            // results that have been opened.
            if (this.boolUnmarkNewAuto)
            {
                whereConditions = " AND Opened = 'True'";
            }
            else if (this.boolUnmarkNewDays)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                now = now.AddDays(-(double) this.intUnmarkNewDays);
                whereConditions = " AND DateCreated < @DateCreated";
            }
            else
            {
                // With neither mode enabled nothing is sent to the database.
                return;
            }
            SqlConnection sqlc = new SqlConnection();
            sqlc = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlc;
                command.CommandType = CommandType.Text;
                string sqls = "";
                // whereConditions narrows the update to the chosen mode; without it every active
                // result would lose its New flag.
                sqls = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + whereConditions;
                command.CommandText = string.Format(sqls, Name);
                command.Parameters.AddWithValue("@DateCreated", now);
                sqlc.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                // Reported and swallowed, as in SearchResultMarkInactive.
                SqlExceptionError(exception);
            }
            finally
            {
                sqlc.Close();
            }
        }
    }
}
