/*
 * Works out a bill's amounts from its posts, reminder fees, credit notes and payments, and runs
 * two maintenance updates on saved search results. It also sums a customer's transactions in one
 * currency and picks the next post number. GetBillAmountArray runs its queries in a fixed order
 * over one connection, opening and closing it around each query. It fills a 19-slot array in
 * stages and can return after any stage once the slot the caller asked for is set. Each query
 * method reports a SqlException through SqlExceptionError and then returns a zero result, so
 * callers cannot tell a failed query from one that found no rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class Verification : Form
    {
        /// <summary>
        /// Returns an array of bill figures indexed by slot number, and type is the slot the caller
        /// needs. Stage one reads the bill's own agreement, service and fee posts into slots 1, 2,
        /// 3 and 8. Stage two adds billed reminder fees into 10, 11 and 18. Stage three subtracts
        /// credited posts into 4, 5, 6 and 9. The last stage adds payments into 7 and 12 to 17.
        /// Slot 0 is never set. A type outside the early-return lists runs every stage.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection cn = new SqlConnection();
            SqlConnection myConnection;
            SqlCommand myCommand;
            SqlDataReader Reader;
            // Slots are filled only as their stage finishes, so on an early return the later slots
            // still read zero.
            double[] array = new double[19];
            // totalBillAmount collects net amounts, vatAmountAgreement the VAT on them, and
            // externalAmount the amounts including VAT. postAmount counts posts and is later
            // reduced for each credited post. creditAmount and postVat collect the net amount and
            // VAT of credit notes.
            double totalBillAmount = 0, postAmount = 0, vatAmountAgreement = 0, externalAmount = 0, creditAmount = 0, postVat = 0, paidAmount;
            // fact collects the sum of active payments on the bill.
            double temp, fact = 0;
            double billAmountCredit = 0;
            double billRigVatCredit = 0;

            int j = 0;

            // Sets every slot to zero before any stage writes to it.
            while (j <= array.Length - 1)
            {
                array[j] = 0;
                j = j + 1;
            }
            // Stays all zero and is what every catch block returns, so any SQL error gives the
            // caller zeros in all 19 slots, including slots already worked out.
            double[] arrayPost = new double[19];

            int i = 0;

            while (i <= arrayPost.Length - 1)
            {
                arrayPost[i] = 0;
                i = i + 1;
            }

            // This one connection object is used by every query below. Each try block opens it and
            // its finally closes it, so each block needs the previous one to have closed it first.
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string pattern = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                // The pattern has no format items, so String.Format returns it unchanged and Name
                // does not affect the query.
                myCommand.CommandText = String.Format(pattern, Name);
                // A null billID is sent as an empty string, which only matches rows whose BillID
                // is empty.
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        short iDays;
                        iDays = Convert.ToInt16(Reader["BillIntervallDays"].ToString());

                        // CalculateAgreementPrice gets price, amount, discount, interval and
                        // interval days, and its result is used as the post's net amount for this
                        // bill.
                        temp = CalculateAgreementPrice(Convert.ToDouble(Reader["Price"].ToString()), Convert.ToDouble(Reader["Amount"].ToString()), Convert.ToDouble(Reader["Discount"].ToString()), Convert.ToDouble(Reader["BillIntervall"].ToString()), Convert.ToDouble(Reader["BillIntervallDays"].ToString()));
                        totalBillAmount = totalBillAmount + temp;

                        // Adds the post's gross value. For example, a net 180 at VatPercent 25
                        // adds (25 + 100) / 100 * 180 = 225 to externalAmount and 45 to the VAT
                        // total.
                        externalAmount = (Convert.ToDouble(Reader["VatPercent"].ToString()) + 100) / 100 * temp + externalAmount;

                        vatAmountAgreement = Convert.ToDouble(Reader["VatPercent"].ToString()) * temp / 100 + vatAmountAgreement;
                        // Counts one for each active post. The service and fee loops add to the
                        // same counter, which ends up as slot 8.
                        postAmount = postAmount + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                // Returning from inside try still runs the finally block, so the connection is
                // closed before the zero array goes back.
                return arrayPost;
            }
            finally
            {
                // Closing here is what lets the next block call Open on the same connection
                // object.
                myConnection.Close();
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string pattern = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        double gross;
                        // The gross value is price times quantity. For example, price 100 and
                        // amount 2 give 200.
                        gross = Convert.ToDouble(Reader["Price"].ToString()) * Convert.ToDouble(Reader["Amount"].ToString());
                        // Applies the discount percent. Discount 10 turns a gross of 200 into 0.9
                        // * 200 = 180 net.
                        temp = (100 - Convert.ToDouble(Reader["Discount"].ToString())) / 100 * gross;
                        totalBillAmount = totalBillAmount + temp;

                        externalAmount = (Convert.ToDouble(Reader["VatPercent"].ToString()) + 100) / 100 * temp + externalAmount;

                        vatAmountAgreement = Convert.ToDouble(Reader["VatPercent"].ToString()) * temp / 100 + vatAmountAgreement;
                        postAmount = postAmount + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string pattern = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        // The fee's Price is taken as its whole net amount, with no quantity or
                        // discount applied.
                        temp = Convert.ToDouble(Reader["Price"].ToString());
                        totalBillAmount = totalBillAmount + temp;
                        externalAmount = (Convert.ToDouble(Reader["VatPercent"].ToString()) + 100) / 100 * temp + externalAmount;

                        vatAmountAgreement = Convert.ToDouble(Reader["VatPercent"].ToString()) * temp / 100 + vatAmountAgreement;
                        postAmount = postAmount + 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            // Stage one results: slot 1 is VAT, slot 2 is net, slot 3 is gross including VAT, and
            // slot 8 is the number of posts.
            array[1] = vatAmountAgreement;
            array[2] = totalBillAmount;
            array[3] = externalAmount;
            array[8] = postAmount;

            // Callers that only need a stage-one slot stop here and skip the later queries.
            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return array;
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Reads fee posts tied to reminders on this bill that are active, billed and not
                // terminated.
                string pattern = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        temp = Convert.ToDouble(Reader["Price"].ToString());
                        billAmountCredit = billAmountCredit + temp;
                        // billAmountCredit collects the net reminder fees and billRigVatCredit the
                        // fees including VAT. For example, a fee of 50 at 25 percent adds 62.5.
                        billRigVatCredit = (Convert.ToDouble(Reader["VatPercent"].ToString()) + 100) / 100 * temp + billRigVatCredit;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            // Slot 10 is the net total with reminder fees, slot 11 the gross total with them, and
            // slot 18 the gross reminder fees alone.
            array[10] = billAmountCredit + totalBillAmount;
            array[11] = billRigVatCredit + externalAmount;
            array[18] = billRigVatCredit;

            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return array;
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Reads agreement posts of this bill that are credited on an active credit bill
                // that is not terminated. They are priced the same way as in stage one.
                string pattern = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        short iDays;
                        iDays = Convert.ToInt16(Reader["BillIntervallDays"].ToString());

                        temp = CalculateAgreementPrice(Convert.ToDouble(Reader["Price"].ToString()), Convert.ToDouble(Reader["Amount"].ToString()), Convert.ToDouble(Reader["Discount"].ToString()), Convert.ToDouble(Reader["BillIntervall"].ToString()), Convert.ToDouble(Reader["BillIntervallDays"].ToString()));

                        paidAmount = temp;

                        creditAmount = creditAmount + temp;

                        postVat = Convert.ToDouble(Reader["VatPercent"].ToString()) * temp / 100 + postVat;

                        // Each credited post takes one off the post count that was started in
                        // stage one.
                        postAmount = postAmount - 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Credited service posts go through the same price, quantity and discount steps as
                // stage one, and the result is added to the credit totals.
                string pattern = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        double gross;
                        gross = Convert.ToDouble(Reader["Price"].ToString()) * Convert.ToDouble(Reader["Amount"].ToString());
                        paidAmount = (100 - Convert.ToDouble(Reader["Discount"].ToString())) / 100 * gross;

                        creditAmount = creditAmount + paidAmount;

                        postVat = Convert.ToDouble(Reader["VatPercent"].ToString()) * paidAmount / 100 + postVat;

                        postAmount = postAmount - 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Credited fee posts use their Price as the net amount, just as uncredited fees
                // do.
                string pattern = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        paidAmount = Convert.ToDouble(Reader["Price"].ToString());
                        creditAmount = creditAmount + paidAmount;
                        postVat = Convert.ToDouble(Reader["VatPercent"].ToString()) * paidAmount / 100 + postVat;
                        postAmount = postAmount - 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }
            
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Reads free-standing credit note lines for this bill.
                string pattern = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        paidAmount = Convert.ToDouble(Reader["Price"].ToString());
                        creditAmount = creditAmount + paidAmount;
                        // The Vat column is added as an amount, not applied as a percent. These
                        // lines do not change the post count.
                        postVat = Convert.ToDouble(Reader["Vat"].ToString()) + postVat;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            // Slot 4 is VAT after credits, slot 5 is net after credits, slot 6 is gross after
            // credits, and slot 9 is the post count after credits.
            array[4] = vatAmountAgreement - postVat;
            array[5] = totalBillAmount - creditAmount;
            array[6] = externalAmount - creditAmount - postVat;
            array[9] = postAmount;

            // Callers of slots 4, 5, 6 or 9 stop here, so the credited reminder fees below are not
            // in these slots.
            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return array;
            }

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Reads credited fee posts that belong to billed, active reminders on this bill.
                // They add to creditAmount and postVat after slots 4, 5, 6 and 9 are already
                // written.
                string pattern = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        paidAmount = Convert.ToDouble(Reader["Price"].ToString());
                        creditAmount = creditAmount + paidAmount;
                        postVat = Convert.ToDouble(Reader["VatPercent"].ToString()) * paidAmount / 100 + postVat;
                        postAmount = postAmount - 1;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }
            
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // Adds up every active payment amount on the bill into fact.
                string pattern = "SELECT Amount FROM Payment " +
                                 " WHERE Active = 'True' AND BillID = @BillID";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                myConnection.Open();
                
                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();
                
                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        fact = Convert.ToDouble(Reader["Amount"].ToString()) + fact;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return arrayPost;
            }
            finally
            {
                myConnection.Close();
            }

            // paidAmount now holds the gross bill total with reminder fees included, which is the
            // same value as slot 11.
            paidAmount = billRigVatCredit + externalAmount;
            // The amount still owed: gross total minus payments minus credited net and VAT. For
            // example, gross 225 plus a reminder of 62.5, with 100 paid and nothing credited,
            // gives 287.5 - 100 = 187.5.
            array[7] = paidAmount - fact - creditAmount - postVat;
            // Slot 12 is net with reminder fees after credits, and slot 13 is gross after credits
            // without subtracting payments.
            array[12] = billAmountCredit + totalBillAmount - creditAmount;
            array[13] = paidAmount - creditAmount - postVat;
            // Slot 14 is the credited net amount, slot 15 the credited VAT, slot 16 their sum, and
            // slot 17 the payments.
            array[14] = creditAmount;
            array[15] = postVat;
            array[16] = postVat + creditAmount;
            array[17] = fact;

            return array;
        }

        /// <summary>
        /// Clears the New flag on active search results. When boolUnmarkNewAuto is set, it clears
        /// results that have been opened. Otherwise, when boolUnmarkNewDays is set, it clears
        /// results created before the cutoff. If neither is set, it does nothing and touches no
        /// database.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            bool value = true;
            string temp;
            DateTime dateInactive = DateTime.Now;

            // The automatic setting is checked first, so when both settings are on, the day rule
            // is never used.
            if (boolUnmarkNewAuto == value)
            {
                temp = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == value)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                dateInactive = dateInactive.AddDays(-intUnmarkNewDays);
                temp = " AND DateCreated < @DateCreated";
            }
            else
                return;

            // Neither branch puts user text into temp, so the query that is built only ever
            // contains one of these two fixed conditions.
            SqlConnection cn = new SqlConnection();
            SqlCommand myCommand;
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string pattern = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + temp;
                myCommand.CommandText = String.Format(pattern, Name);
                // The parameter is added in both cases so the command needs no branch of its own.
                // Only the day-based condition refers to it.
                myCommand.Parameters.AddWithValue("@DateCreated", dateInactive);
                myConnection.Open();

                // The number of rows changed is not used.
                int i = myCommand.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
            }
            
            finally
            {
                myConnection.Close();
            }

        }

        /// <summary>
        /// Marks active, finalised search results as inactive once their search order has Inactive
        /// set and the result is older than that order's InactiveDays.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection cn = new SqlConnection();
            SqlCommand myCommand;
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // For example, a result created on the 1st under an order with InactiveDays 30 is
                // marked once the 31st has passed and @Now is later.
                string pattern = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " +
                                 " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                                 "WHERE SearchOrderAgreementResult.Active = 'True' " +
                                 "AND SearchOrderAgreementResult.Finalised = 'True' " +
                                 "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                                 "AND SearchOrderAgreement.Inactive = 'True' " +
                                 "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < " +
                                 "@Now";
                myCommand.CommandText = String.Format(pattern, Name);
                // The cutoff time comes from this machine's clock, not the database server's
                // clock.
                myCommand.Parameters.AddWithValue("@Now", DateTime.Now);
                myConnection.Open();

                // Rows already marked inactive still match and are simply set again.
                int record = myCommand.ExecuteNonQuery();
            }
            
            catch (SqlException error)
            {
                SqlExceptionError(error);
            }
            
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Sums every CustomerTransaction amount for one customer in one currency. The sign of each
        /// stored amount is kept, so the result is the net balance. A null customerID or currency
        /// is sent as an empty string.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection cn = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader Reader;
            SqlConnection myConnection;

            double amount = 0;

            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string pattern = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                myCommand.CommandText = String.Format(pattern, Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                myConnection.Open();

                // Using SqlDataReader to process the results of the query
                Reader = myCommand.ExecuteReader();

                // With no matching rows the loop does not run and the balance stays 0.
                if (Reader.HasRows == true)
                {
                    while (Reader.Read())
                    {
                        amount = Convert.ToDouble(Reader["Amount"].ToString()) + amount;
                    }
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                // A SQL error also gives 0, which looks the same as a customer with no
                // transactions.
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            return amount;
        }

        /// <summary>
        /// Gives the next post number as one more than the largest Number found across agreement,
        /// service and fee posts, so the three kinds of post share one number sequence.
        /// </summary>
        private string GetNewPostNumber()
        {
            long intLargestAgreement;
            long intLargestService;
            long intLargestFee;
            long intMax;
            long intNewNumber;

            // GetLatestValue is asked for each table's latest Number, ordered by its ID column.
            // Convert.ToInt64 throws if the value it returns is not a whole number.
            intLargestAgreement = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            intLargestService = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            intLargestFee = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));

            intMax = intLargestAgreement;

            // When this test runs, intMax still equals intLargestAgreement, so comparing against
            // either gives the same result.
            if (intLargestService > intLargestAgreement)
            {
                intMax = intLargestService;
            }
            if (intLargestFee > intMax)
            {
                intMax = intLargestFee;
            }

            // For example, latest numbers 120, 98 and 130 give 131.
            intNewNumber = intMax + 1;
            return intNewNumber.ToString();
        }
    }
}
