/*
 * Holds the billing helpers of the DatabaseBackup form. They total a bill's posts, credits,
 * reminder fees and payments into one fixed array of amounts, update flags on search-order
 * results, sum a customer's transactions in one currency, and pick the next post number shared by
 * three post tables. Each database method gets its connection from
 * ConnectToDatabase(databaseConnection2), opens it just before a query and closes it in a finally
 * block, so one connection object is reused across several queries in turn. A SqlException is
 * passed to SqlExceptionError and the method then returns a zero result or nothing.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    
    using System.Net.Sockets;
    using System.Net.Mail;
    using System.Web;

    public partial class DatabaseBackup : Form
    {
        #region Double methods 

        /// <summary>
        /// Builds a 19-slot array of bill totals in stages and returns as soon as the slot asked
        /// for by type has been filled. Stage one (posts) fills 1 net VAT, 2 net amount, 3 amount
        /// with VAT and 8 post count. Stage two (reminder fees) fills 10, 11 and 18. Stage three
        /// (credits) fills 4, 5, 6 and 9. Stage four (credited reminder fees and payments) fills 7
        /// and 12 to 17. Slots of later stages stay 0 in an early return. A type outside every
        /// list, such as 7, runs all stages.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {

            #region Variables

            string sqlStatement = string.Empty;

            double tempAmount = 0.00;

            double tempTotalAmountFixed = 0.00;
            double tempTotalAmountVariable = 0.00;
            double tempTotalVatFixed = 0.00;
            double tempTotalAmountVat = 0.00;

            double tempTotalAmountFixedCredit = 0.00;
            double tempTotalAmountCredit = 0.00;
            double tempTotalVatCreditAmount = 0.00;
            double tempTotalCredit = 0.00;

            double tempTotalAgreementPrice = 0.00;

            double tempTotalAmountVatFinal = 0.00;
            double tempTotalAmountVatFinalCreditPayed = 0.00;

            // Result array; index 0 is never assigned, so it always stays 0.
            double[] tempArray = new double[19];
            for (short i = 0; i < tempArray.Length; i++)
            {
                tempArray[i] = 0.00;
            }

            // Returned from every catch, so on any SQL error the caller gets all zeros and any
            // sums gathered before the error are dropped.
            double[] tempArray2 = new double[19];
            for (short i = 0; i < tempArray2.Length; i++)
            {
                tempArray2[i] = 0.00;
            }

            #region Connection

            SqlConnection myConnection = new SqlConnection();
            // This one connection serves every query below in turn, which only works because each
            // block closes it in its finally before the next block opens it again.
            myConnection = (ConnectToDatabase(databaseConnection2));

            #endregion

            #endregion
            
            #region Get agreement post

            try
            {
                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                
                // Active agreement posts of the bill; their totals are what the credit stages
                // later subtract from.
                sqlStatement = "SELECT " +
                        "AgreementPost.Amount," +
                        "AgreementPost.Price," +
                        "AgreementPost.Discount," +
                        "AgreementPost.Length," +
                        "AgreementPost.BillIntervall," +
                        "AgreementPost.BillIntervallDays," +
                        "AgreementPost.VatPercent " +
                        "FROM AgreementPost " +
                        "WHERE " +
                        "AgreementPost.Active = 'True' " +
                        "AND AgreementPost.BillID = @BillID";
                // The statement has no {0} placeholder, so Format returns it as written; the bill
                // ID only reaches the query through the @BillID parameter.
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        Int16 nrofdays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        tempAmount = CalculateAgreementPrice(
                            Convert.ToDouble(myReader["Price"].ToString()),
                            Convert.ToDouble(myReader["Amount"].ToString()),
                            Convert.ToDouble(myReader["Discount"].ToString()),
                            Convert.ToDouble(myReader["BillIntervall"].ToString()),
                            Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        tempTotalAmountFixed = tempTotalAmountFixed + tempAmount;
                        // Adds the post with VAT: at VatPercent 25 and a net amount of 100 this
                        // adds (25 + 100) / 100 * 100 = 125, while the next line adds 25 * 100 /
                        // 100 = 25 of VAT.
                        tempTotalAmountVariable = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * tempAmount + tempTotalAmountVariable;
                        tempTotalVatFixed = (Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100) + tempTotalVatFixed;
                        
                        // Counts rows, one per post, across agreement, service and fee posts; it
                        // holds no money.
                        tempTotalAgreementPrice = tempTotalAgreementPrice + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                // Needed before the next block calls Open again, because opening a connection that
                // is already open throws InvalidOperationException, which no catch here handles.
                myConnection.Close();
            }
            #endregion

            #region Get service post

            try
            {
                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                sqlStatement = "SELECT " +
                        "ServicePost.Amount," +
                        "ServicePost.Price," +
                        "ServicePost.Discount," +
                        "ServicePost.VatPercent " +
                        "FROM ServicePost " +
                        "WHERE " +
                        "ServicePost.Active = 'True' " +
                        "AND ServicePost.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Service post net is price times amount less the discount percent: price
                        // 200, amount 3, discount 10 gives 600, then (100 - 10) / 100 * 600 = 540.
                        double test1 = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        tempAmount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * test1;
                        tempTotalAmountFixed = tempTotalAmountFixed + tempAmount;
                        tempTotalAmountVariable = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * tempAmount + tempTotalAmountVariable;
                        tempTotalVatFixed = (Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100) + tempTotalVatFixed;
                        
                        tempTotalAgreementPrice = tempTotalAgreementPrice + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }

            #endregion

            #region Get fee post

            try
            {
                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                sqlStatement = "SELECT " +
                        "FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM FeePost " +
                        "WHERE " +
                        "FeePost.Active = 'True' " +
                        "AND FeePost.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Fee posts have no amount or discount column, so the price is the net
                        // amount.
                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        tempTotalAmountFixed = tempTotalAmountFixed + tempAmount;
                        tempTotalAmountVariable = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * tempAmount + tempTotalAmountVariable;
                        tempTotalVatFixed = (Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100) + tempTotalVatFixed;
                        
                        tempTotalAgreementPrice = tempTotalAgreementPrice + 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }

            #endregion

            // First stage is complete; these four slots hold totals of posts only, before reminder
            // fees, credits or payments.
            tempArray[1] = tempTotalVatFixed;
            tempArray[2] = tempTotalAmountFixed;
            tempArray[3] = tempTotalAmountVariable;
            tempArray[8] = tempTotalAgreementPrice;

            // For these types nothing after this point is read, so slots 4 to 7 and 9 to 18 are
            // returned as 0.
            if (type == 1 || type == 2 || type == 3 || type == 8)
            {
                return tempArray;
            }
            #region Get unposted remind fees

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                // Reminder fees are fee posts linked to the bill through BillRemindID and a
                // reminder that is active, billed and not terminated, not through FeePost.BillID.
                sqlStatement = "SELECT " +
                        "FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM FeePost, " +
                        "BillRemind " +
                        "WHERE " +
                        "FeePost.Active = 'True' " +
                        "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                        "AND BillRemind.Active = 'True' " +
                        "AND BillRemind.Billed = 'True' " +
                        "AND BillRemind.Terminated = 'False' " +
                        "AND BillRemind.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        // Kept apart from the post totals so slot 18 can report reminder fees with
                        // VAT on their own while slots 10 and 11 add them to the post totals.
                        tempTotalAmountFixedCredit = tempTotalAmountFixedCredit + tempAmount;
                        tempTotalAmountVat = (Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100 * tempAmount + tempTotalAmountVat;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
            // Example: posts net 1000 and reminder fees net 60 give slot 10 = 1060; with 25
            // percent VAT on both, slot 11 = 1250 + 75 = 1325 and slot 18 = 75.
            tempArray[10] = tempTotalAmountFixedCredit + tempTotalAmountFixed;
            tempArray[11] = tempTotalAmountVat + tempTotalAmountVariable;
            tempArray[18] = tempTotalAmountVat;
            if (type == 10 || type == 11 || type == 18)
            {
                return tempArray;
            }
            
            #region Get credit fixed amount

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                // Credited agreement posts are the bill's own AgreementPost rows referenced by an
                // active CreditAgreementPost on an active, non-terminated credit bill, so each
                // credited amount is recomputed from the original post with the same price
                // formula.
                sqlStatement = "SELECT " +
                        "AgreementPost.Amount," +
                        "AgreementPost.Price," +
                        "AgreementPost.Discount," +
                        "AgreementPost.Length," +
                        "AgreementPost.BillIntervall," +
                        "AgreementPost.BillIntervallDays," +
                        "AgreementPost.BillDate," +
                        "AgreementPost.VatPercent " +
                        "FROM CreditAgreementPost, " +
                        "AgreementPost, " +
                        "CreditBill " +
                        "WHERE " +
                        "CreditAgreementPost.Active = 'True' " +
                        "AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID " +
                        "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND AgreementPost.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        DateTime temptest1 = new DateTime();
                        Int16 nrofdays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        tempAmount = CalculateAgreementPrice(
                            Convert.ToDouble(myReader["Price"].ToString()),
                            Convert.ToDouble(myReader["Amount"].ToString()),
                            Convert.ToDouble(myReader["Discount"].ToString()),
                            Convert.ToDouble(myReader["BillIntervall"].ToString()),
                            Convert.ToDouble(myReader["BillIntervallDays"].ToString()));
                        double kreditval = tempAmount;
                        tempTotalAmountCredit = tempTotalAmountCredit + tempAmount;
                        tempTotalVatCreditAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + tempTotalVatCreditAmount;
                        
                        
                        // Goes down by one for each credited agreement, service and fee post, so
                        // slot 9 becomes the post count less the credited ones; credit bill posts
                        // do not change it.
                        tempTotalCredit = tempTotalCredit - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region Get credit service

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                sqlStatement = "SELECT " +
                        "ServicePost.Amount," +
                        "ServicePost.Price," +
                        "ServicePost.Discount," +
                        "ServicePost.VatPercent " +
                        "FROM CreditServicePost, " +
                        "ServicePost, " +
                        "CreditBill " +
                        "WHERE " +
                        "CreditServicePost.Active = 'True' " +
                        "AND CreditServicePost.ServicePostID = ServicePost.ServicePostID " +
                        "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND ServicePost.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        double tempTotalService = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        tempAmount = (100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100 * tempTotalService;
                        tempTotalAmountCredit = tempTotalAmountCredit + tempAmount;
                        // Credit VAT is summed separately from the credited net amount so slots 4
                        // and 15 can report it alone.
                        tempTotalVatCreditAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount  / 100 + tempTotalVatCreditAmount;
                        
                        
                        tempTotalCredit = tempTotalCredit - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region Get credit fee

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                sqlStatement = "SELECT " +
                        "FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM CreditFeePost, " +
                        "FeePost, " +
                        "CreditBill " +
                        "WHERE " +
                        "CreditFeePost.Active = 'True' " +
                        "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                        "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND FeePost.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        tempTotalAmountCredit = tempTotalAmountCredit + tempAmount;
                        tempTotalVatCreditAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + tempTotalVatCreditAmount;
                        tempTotalCredit = tempTotalCredit - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region Get credit bill post

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                // Free credit bill posts hang directly on the bill and carry their own price and
                // VAT amount instead of pointing at an original post.
                sqlStatement = "SELECT " +
                        "CreditBillPost.Price," +
                        "CreditBillPost.Vat " +
                        "FROM CreditBillPost, " +
                        "CreditBill " +
                        "WHERE " +
                        "CreditBillPost.Active = 'True' " +
                        "AND CreditBillPost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND CreditBillPost.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        tempTotalAmountCredit = tempTotalAmountCredit + tempAmount;
                        // Vat here is already an amount and is added as is, unlike the other
                        // blocks, which turn a VatPercent into an amount.
                        tempTotalVatCreditAmount = Convert.ToDouble(myReader["Vat"].ToString()) + tempTotalVatCreditAmount;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
            // Example: posts net 1000 with 250 VAT (1250 with VAT) and a credit of 200 net with 50
            // VAT give slot 4 = 200, slot 5 = 800 and slot 6 = 1250 - 200 - 50 = 1000.
            tempArray[4] = tempTotalVatFixed - tempTotalVatCreditAmount;
            tempArray[5] = tempTotalAmountFixed - tempTotalAmountCredit;
            tempArray[6] = tempTotalAmountVariable - tempTotalAmountCredit - tempTotalVatCreditAmount;
            tempArray[9] = tempTotalAgreementPrice + tempTotalCredit;

            // Slots 4 to 6 and 9 are final at this point; credited reminder fees are added to the
            // credit totals only after this return, so these slots never include them.
            if (type == 4 || type == 5 || type == 6 || type == 9)
            {
                return tempArray;
            }

            #region Get credit unposted remind fee

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                // Credited reminder fees: fee posts of a billed, active, non-terminated reminder
                // of this bill that an active credit on an active, non-terminated credit bill
                // points at. They raise the credit totals used by slots 7 and 12 to 16.
                sqlStatement = "SELECT " +
                        "FeePost.Price," +
                        "FeePost.VatPercent " +
                        "FROM CreditFeePost, " +
                        "FeePost, " +
                        "BillRemind, " +
                        "Bill, " +
                        "CreditBill " +
                        "WHERE " +
                        "CreditFeePost.Active = 'True' " +
                        "AND CreditFeePost.FeePostID = FeePost.FeePostID " +
                        "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                        "AND CreditBill.Terminated = 'False' " +
                        "AND CreditBill.Active = 'True' " +
                        "AND FeePost.BillRemindID = BillRemind.BillRemindID " +
                        "AND BillRemind.Active = 'True' " +
                        "AND BillRemind.Billed = 'True' " +
                        "AND BillRemind.Terminated = 'False' " +
                        "AND BillRemind.BillID = Bill.BillID " +
                        "AND Bill.BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        tempAmount = Convert.ToDouble(myReader["Price"].ToString());
                        tempTotalAmountCredit = tempTotalAmountCredit + tempAmount;
                        tempTotalVatCreditAmount = Convert.ToDouble(myReader["VatPercent"].ToString()) * tempAmount / 100 + tempTotalVatCreditAmount;
                        tempTotalCredit = tempTotalCredit - 1;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region Get payments

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                // Sums all active payments on the bill; a bill with no payments leaves the sum at
                // 0.
                sqlStatement = "SELECT " +
                        "Amount " +
                        "FROM Payment " +
                        " WHERE " +
                        "Active = 'True' " +
                        "AND BillID = @BillID";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        tempTotalAmountVatFinalCreditPayed = (Convert.ToDouble(myReader["Amount"].ToString()) + tempTotalAmountVatFinalCreditPayed);
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return tempArray2;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            // Amount with VAT of posts plus reminder fees, the same value as slot 11.
            tempTotalAmountVatFinal = tempTotalAmountVat + tempTotalAmountVariable;

            // Remaining balance with VAT: 1325 owed with VAT, 600 paid and a credit of 200 plus 50
            // VAT gives 1325 - 600 - 200 - 50 = 475.
            tempArray[7] = tempTotalAmountVatFinal - tempTotalAmountVatFinalCreditPayed - tempTotalAmountCredit - tempTotalVatCreditAmount;
            // Net amount of posts and reminder fees less credited net amounts, without VAT and
            // without payments.
            tempArray[12] = tempTotalAmountFixedCredit + tempTotalAmountFixed - tempTotalAmountCredit;
            tempArray[13] = tempTotalAmountVatFinal - tempTotalAmountCredit - tempTotalVatCreditAmount;
            tempArray[14] = tempTotalAmountCredit;
            tempArray[15] = tempTotalVatCreditAmount;
            // Slot 16 is the whole credit with VAT; slot 17 is the payment sum alone.
            tempArray[16] = tempTotalVatCreditAmount + tempTotalAmountCredit;
            tempArray[17] = tempTotalAmountVatFinalCreditPayed;

            return tempArray;
        }
        #endregion

        #region void methods

        /// <summary>
        /// Clears the New flag on active search-order results, choosing the filter from the
        /// settings: with boolUnmarkNewAuto only opened results are cleared, otherwise with
        /// boolUnmarkNewDays only results created before a cutoff, and with neither set it returns
        /// without touching the database. Auto wins when both flags are set.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            string sqlStatement = string.Empty;
            string sqlStatementAdd = string.Empty;
            DateTime newdate = DateTime.Now;
            bool checkauto = true;
            bool checkdays = true;

            if (boolUnmarkNewAuto == checkauto)
            {
                sqlStatementAdd = " AND Opened = 'True'";
            }
            else if(boolUnmarkNewDays == checkdays)
            {
               // Example: intUnmarkNewDays 7 run on the 10th at 14:00 gives a cutoff of the 3rd at
               // 14:00.
               DateTime currdate = DateTime.Now;
               // The cutoff is intUnmarkNewDays days before now, so only results created
               // before that moment are cleared.
               newdate = currdate.AddDays(-intUnmarkNewDays);
               sqlStatementAdd = " AND DateCreated < @DateCreated";
            }
            else
            {
                return;
            }

            #region Connection

            SqlConnection myConnection = new SqlConnection();
            myConnection = (ConnectToDatabase(databaseConnection2));

            #endregion

            try
            {
                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                sqlStatement = "";
                sqlStatement = "UPDATE SearchOrderAgreementResult SET " +
                        "New = 'False' " +
                        "WHERE " +
                        "Active = 'True'" +
                        sqlStatementAdd;
                
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                // The statement holds @DateCreated only in the days branch; since the neither-flag
                // case has already returned, this test is true exactly there.
                if (boolUnmarkNewAuto != checkauto)
                {
                    myCommand.Parameters.AddWithValue("@DateCreated", newdate);
                }

                myConnection.Open();
                int rowsAffected = myCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
            }
            finally
            {
                // Closed in every case, after a successful update as well as after a reported SQL
                // error.
                myConnection.Close();
            }
        }
        /// <summary>
        /// Sets Inactive on active, finalised search-order results whose search-order agreement has
        /// Inactive set and whose age exceeds that agreement's InactiveDays. Errors are reported
        /// and the method returns normally.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            string sqlStatement = string.Empty;

            #region Connection

            SqlConnection myConnection = new SqlConnection();
            myConnection = (ConnectToDatabase(databaseConnection2));

            #endregion

            try
            {
                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                sqlStatement = "";
                DateTime currdate = DateTime.Now;

                // Uses the T-SQL UPDATE ... FROM join so each result is checked against its own
                // agreement's InactiveDays; a result created on the 1st with InactiveDays 30
                // matches once the current time passes the 31st at the same hour. Rows already
                // marked are matched again and keep the same value.
                sqlStatement = "UPDATE SearchOrderAgreementResult " +
                               "SET SearchOrderAgreementResult.Inactive = 'True' " +
                               " FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                               "WHERE " +
                                   "SearchOrderAgreementResult.Active = 'True' " +
                                   "AND SearchOrderAgreementResult.Finalised = 'True' " +
                                   "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                                   "AND SearchOrderAgreement.Inactive = 'True' " +
                                   "AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @CurrentDate";
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@CurrentDate", currdate);

                myConnection.Open();
                int rowsAffected = myCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
            }
            finally
            {
                myConnection.Close();
            }
        }
        #endregion

        /// <summary>
        /// Returns the sum of Amount over all CustomerTransaction rows of the customer in the given
        /// currency. With no rows the result is 0, and a SQL error also returns 0 after being
        /// reported, so callers see both as a zero balance.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            double tempAmount = 0.00;
            string sqlStatement = string.Empty;

            #region Connection

            SqlConnection myConnection = new SqlConnection();
            myConnection = (ConnectToDatabase(databaseConnection2));

            #endregion

            try
            {

                SqlCommand myCommand = new SqlCommand();
                
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                // The two parts are joined into one statement with both values passed as
                // parameters; a null customer ID or currency is sent as an empty string.
                string[] myCommandString = {
                        "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID",
                        " AND Currency = @Currency"};
                sqlStatement = string.Concat(myCommandString);
                myCommand.CommandText = string.Format(sqlStatement, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
                myCommand.Parameters.AddWithValue("@Currency", currency ?? string.Empty);

                myConnection.Open();

                SqlDataReader myReader;
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // Amounts are added with their sign, so negative transactions lower the
                        // balance.
                        tempAmount = Convert.ToDouble(myReader["Amount"].ToString()) + tempAmount;
                    }
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return 0.00;
            }
            finally
            {
                myConnection.Close();
            }
            return tempAmount;
        }
        #region String Methods

        /// <summary>
        /// Post numbers are shared by agreement, service and fee posts, so the new number is one
        /// above the largest of the three values GetLatestValue returns.
        /// </summary>
        private string GetNewPostNumber()
        {
            #region AgreementPost

            string tempLatestAgreementPostNumberString = GetLatestValue("AgreementPost", "Number", "AgreementPostID", false);
            Int64 tempLatestAgreementPostNumber = Convert.ToInt64(tempLatestAgreementPostNumberString);
            #endregion

            #region ServicePost

            string tempLatestServicePostNumberString = GetLatestValue("ServicePost", "Number", "ServicePostID", false);
            Int64 tempLatestServicePostNumber = Convert.ToInt64(tempLatestServicePostNumberString);
            #endregion

            #region FeePost

            string tempLatestPostNumberString = GetLatestValue("FeePost", "Number", "FeePostID", false);
            Int64 tempLatestPostNumber = Convert.ToInt64(tempLatestPostNumberString);
            #endregion

            Int64 tempLatesteOfAll;
            tempLatesteOfAll = tempLatestAgreementPostNumber;

            // Example: agreement 120, service 135 and fee 98 pick 135, then 136 is returned; on a
            // tie the comparisons keep the earlier value, which gives the same result.
            if (tempLatestServicePostNumber > tempLatestAgreementPostNumber)
            {
                tempLatesteOfAll = tempLatestServicePostNumber;
            }
            if (tempLatestPostNumber > tempLatesteOfAll)
            {
                tempLatesteOfAll = tempLatestPostNumber;
            }

            long tempReturnValue = tempLatesteOfAll + 1;
            return tempReturnValue.ToString();
        }
        #endregion
    }
}
