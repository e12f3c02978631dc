/*
 * Computes bill figures and updates search result flags for the DatabaseEdit form with plain SQL.
 * Each query runs on the connection returned by ConnectToDatabase(databaseConnection2), and a
 * finally block closes it again afterwards. GetBillAmountArray runs a fixed sequence of queries
 * over one bill: its agreement, service and fee posts, then its reminder fees, credits and
 * payments. It keeps running sums as it goes and returns a 19-slot array once the requested type
 * reaches an exit point. A SqlException is passed to SqlExceptionError, and the method then
 * returns a zero result or nothing. GetNewPostNumber builds the next post number from the latest
 * numbers of the three post tables.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class DatabaseEdit : Form
    {
        /// <summary>
        /// Returns a 19-slot array of figures for billID; slot 0 is never written and stays 0. The
        /// type argument picks the earliest exit: 1, 2, 3 or 8 return after the post totals, 10, 11
        /// or 18 after the reminder fees, and 4, 5, 6 or 9 after the credits. Any other value, 7
        /// included, runs every query through payments. On an early exit the slots filled by later
        /// stages are still 0, so only slots filled by the reached stage or an earlier one hold
        /// results.
        /// </summary>
        private double[] GetBillAmountArray(string billID, short type)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlCommand myCommand;

            // Net amount of the current row, reused by the agreement, service and fee loops.
            double myAgPa;
            double tempSum;
            // Accumulated VAT of credited rows. It is subtracted from the billed VAT and gross
            // figures in the final slots.
            double myTotalAgPaVat;
            // Accumulated VAT of the billed agreement, service and fee posts.
            double myTotalAgPaVatSum;
            double[] myReturn;
            // Accumulated gross amount (net plus VAT) of the billed posts.
            double mySumAmount = 0;
            // Accumulated net amount of the billed posts.
            double myAmount = 0;
            double myValue = 0;
            // Accumulated net amount of reminder fees, kept apart from the post totals.
            double myValue2 = 0;
            // Post counter, stored as a double so it can go straight into the result array. It is
            // incremented for billed posts and decremented for credited ones.
            double mybbp = 0;
            // Accumulated net amount of credited rows.
            double myAmountSum;
            double myServiceSum;
            double myCreditAmount;
            double myCreditSum;
            // Sum of active payments. It is only read in the final stage.
            double myPayments = 0;
            // Returned whenever a query throws SqlException. A failed query therefore yields all
            // zeros instead of a partly filled array.
            double[] myReturnZero = new double[19];
            Int16 Count;
            Count = 0;
            if (Count < myReturnZero.Length)
            {
                do
                {
                    myReturnZero[Count] = 0;
                    Count++;
                } while (Count < myReturnZero.Length);
            }

            tempSum = 0;
            myTotalAgPaVat = 0;
            myTotalAgPaVatSum = 0;
            myAmountSum = 0;
            mybbp = 0;
            myReturn = new double[19];
            Int16 Count1;
            Count1 = 0;
            if (Count1 < myReturn.Length)
            {
                do
                {
                    myReturn[Count1] = 0;
                    Count1++;
                } while (Count1 < myReturn.Length);
            }

            // One connection object serves every query below. Each block opens it and its finally
            // block closes it, so the next block can call Open again.
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            SqlDataReader myReader;

            /* 
             * Get Agreement post 
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                // Only active agreement posts of this bill are read. A null billID is sent as an
                // empty string.
                myString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                     
                        Int16 billIntervallDays;
                        DateTime theDate = new DateTime();
                                                
                        billIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                        
                        // The row's net amount comes from CalculateAgreementPrice, using the
                        // price, amount, discount and billing interval columns.
                        myAgPa = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));

                        myAmount = myAmount + myAgPa;
                        // Gross and VAT are both derived from the row's VatPercent. Example:
                        // myAgPa 100 at 25 percent adds 1.25 * 100 = 125 to mySumAmount and 25 to
                        // myTotalAgPaVatSum, so gross stays equal to net plus VAT.
                        mySumAmount = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * myAgPa + mySumAmount;
                        myTotalAgPaVatSum = (Convert.ToDouble(myReader["VatPercent"].ToString()) * myAgPa) / 100 + myTotalAgPaVatSum;
                        // Each billed post row adds one to the count that ends up in slot 8.
                        mybbp = mybbp + 1;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                // The finally block still runs before this return, so the connection is closed
                // even on failure.
                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /* 
             * Get Service post 
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                // Service posts have no billing interval. Their net amount is computed inline from
                // price, amount and discount.
                myString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        myServiceSum = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        // Discount is a percentage taken off the line total. Example: Price 50,
                        // Amount 2, Discount 10 gives 100 and then 0.9 * 100 = 90.
                        myAgPa = ((100-Convert.ToDouble(myReader["Discount"].ToString())) / 100 )* myServiceSum;
                        myAmount = myAmount + myAgPa;
                        mySumAmount = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * myAgPa               + mySumAmount;
                        myTotalAgPaVatSum = (Convert.ToDouble(myReader["VatPercent"].ToString()) *myAgPa ) / 100  +myTotalAgPaVatSum;
                        mybbp = mybbp + 1;

                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }


            /* 
             * Get Fee post
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                myString = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        // Fee posts have no amount or discount column, so Price is used as the net
                        // amount directly.
                        myAgPa = Convert.ToDouble(myReader["Price"].ToString());
                        myAmount = myAmount + myAgPa;
                        mySumAmount = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * myAgPa + mySumAmount;
                        myTotalAgPaVatSum = (Convert.ToDouble(myReader["VatPercent"].ToString()) * myAgPa) / 100 + myTotalAgPaVatSum; 
                        mybbp = mybbp + 1;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);
                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Slot 1 is billed VAT, 2 is billed net, 3 is billed gross and 8 is the post count.
            // None of them includes reminder fees or credits.
            myReturn[1] = myTotalAgPaVatSum;
            myReturn[2] = myAmount;
            myReturn[3] = mySumAmount;
            myReturn[8] = mybbp;

            switch (type)
            {
                case 1:
                case 2:
                case 3:
                case 8:
                    return myReturn;
            }

            /* 
             * Get "Remind fee" post
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                // Reminder fees are fee posts linked by BillRemindID to reminders of this bill
                // that are active, billed and not terminated. They feed separate sums and do not
                // change the post count.
                myString = "SELECT FeePost.Price,FeePost.VatPercent FROM FeePost, BillRemind WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        myValue = Convert.ToDouble(myReader["Price"].ToString());
                        myValue2 = myValue2 + myValue;
                        // Only net and gross totals are kept for reminder fees, with no separate
                        // VAT sum. Example: Price 50 at 25 percent adds 50 to myValue2 and 62.5 to
                        // tempSum.
                        tempSum = ((Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * myValue + tempSum;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);
                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }
            
            // Slot 10 is net including reminder fees, slot 11 is gross including reminder fees,
            // and slot 18 is the gross reminder fees alone.
            myReturn[10] = myValue2 + myAmount;
            myReturn[11] = tempSum + mySumAmount;
            myReturn[18] = tempSum;
            switch (type)
            {
                case 10:
                case 11:
                case 18:
                    return myReturn;
            }
            
            /* 
             * Get Credited posts
             */
            
            /*
             * Get Credited agreement posts
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                
                myString = "";
                // Credited agreement posts are this bill's posts referenced by CreditAgreementPost
                // under an active, non-terminated credit bill. They are priced the same way as
                // billed agreement posts.
                myString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.BillDate,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND AgreementPost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        Int16 billIntervallDays;
                        DateTime theDate = new DateTime();
                        
                        billIntervallDays = Convert.ToInt16(myReader["BillIntervallDays"].ToString());

                        myAgPa = CalculateAgreementPrice(Convert.ToDouble(myReader["Price"].ToString()), Convert.ToDouble(myReader["Amount"].ToString()), Convert.ToDouble(myReader["Discount"].ToString()), Convert.ToDouble(myReader["BillIntervall"].ToString()), Convert.ToDouble(myReader["BillIntervallDays"].ToString()));

                        myCreditAmount = myAgPa;
                        // Credited net collects in myAmountSum and credited VAT in myTotalAgPaVat.
                        // Each credited row takes one off the post count.
                        myAmountSum = myAmountSum + myAgPa;
                        myTotalAgPaVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * myAgPa / 100 + myTotalAgPaVat;
                        mybbp = mybbp - 1;

                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /*
             * Get Credited service posts
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;

                myString = "";
                // Credited service posts use the same discount formula as billed service posts.
                myString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM CreditServicePost, ServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND ServicePost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        myCreditSum = Convert.ToDouble(myReader["Price"].ToString()) * Convert.ToDouble(myReader["Amount"].ToString());
                        
                        myCreditAmount = ((100 - Convert.ToDouble(myReader["Discount"].ToString())) / 100) * myCreditSum;
                        
                        myAmountSum = myAmountSum + myCreditAmount;
                        myTotalAgPaVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * myCreditAmount / 100 + myTotalAgPaVat;
                        mybbp = mybbp - 1;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /* 
             * Get credit post
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;

                myString = "";
                // Credited fee posts use Price as net, matching the billed fee post loop.
                myString = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        myCreditAmount = Convert.ToDouble(myReader["Price"].ToString());
                        myAmountSum = myAmountSum + myCreditAmount;
                        myTotalAgPaVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * myCreditAmount / 100 + myTotalAgPaVat;
                        mybbp = mybbp - 1;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /* 
             * Get CrediBillPost post
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;

                myString = "";
                // CreditBillPost rows are matched on their own BillID and carry a ready VAT amount
                // in Vat, which is added as is rather than computed from a percentage. These rows
                // do not change the post count.
                myString = "SELECT CreditBillPost.Price,CreditBillPost.Vat FROM CreditBillPost, CreditBill WHERE CreditBillPost.Active = 'True' AND CreditBillPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND CreditBillPost.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        myCreditAmount = Convert.ToDouble(myReader["Price"].ToString());
                        myAmountSum = myAmountSum + myCreditAmount;
                        myTotalAgPaVat = Convert.ToDouble(myReader["Vat"].ToString()) + myTotalAgPaVat;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }
            
            /* 
             * Insert  data in the array
             */

            myReturn[4] = myTotalAgPaVatSum - myTotalAgPaVat;
            // Slots 4 to 6 net out the credits gathered so far but exclude reminder fees. Example:
            // billed net 100, VAT 25, gross 125 and credited net 40, VAT 10 give [4] = 15, [5] =
            // 60 and [6] = 125 - 40 - 10 = 75.
            myReturn[5] = myAmount - myAmountSum;
            myReturn[6] = mySumAmount - myAmountSum - myTotalAgPaVat;
            // Slot 9 is the billed post count minus the credited post rows.
            myReturn[9] = mybbp;

            switch (type)
            {
                case 4:
                case 5:
                case 6:
                case 9:
                    return myReturn;
            }

            /* 
             * Get creditbill REMIND
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                // Credited reminder fees are fee posts credited under an active credit bill whose
                // reminder belongs to this bill. They are added to the credited sums after slots 4
                // to 6 and 9 were stored, so they only reach slots 7 and 13 to 16.
                myString = "SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost, BillRemind, Bill, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Terminated = 'False' AND CreditBill.Active = 'True' AND FeePost.BillRemindID = BillRemind.BillRemindID AND BillRemind.Active = 'True' AND BillRemind.Billed = 'True' AND BillRemind.Terminated = 'False' AND BillRemind.BillID = Bill.BillID AND Bill.BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        myCreditAmount = Convert.ToDouble(myReader["Price"].ToString());
                        myAmountSum = myAmountSum + myCreditAmount;
                        myTotalAgPaVat = Convert.ToDouble(myReader["VatPercent"].ToString()) * myCreditAmount / 100 + myTotalAgPaVat;
                        mybbp = mybbp - 1;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /*
             * get payments
             */
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                // All active payments registered against this bill are read.
                myString = "SELECT Amount FROM Payment " + " WHERE Active = 'True' AND BillID = @BillID";
                myCommand.CommandText = string.Format(myString, Name);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                sqlConnection1.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        // Payment amounts are summed as stored, with no VAT split.
                        myPayments = Convert.ToDouble(myReader["Amount"].ToString()) + myPayments;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);

                return myReturnZero;
            }
            finally
            {
                sqlConnection1.Close();
            }

            /* 
             * Calculate and insert data
             */
            myValue = tempSum + mySumAmount;

            // myValue, set just above, is the gross reminder fees plus the gross posts. Slot 7
            // subtracts payments and all credited net and VAT from it. Example: posts 125,
            // reminders 62.5, credits 40 + 10 and payments 100 give 187.5 - 100 - 50 = 37.5.
            myReturn[7] = myValue - myPayments - myAmountSum - myTotalAgPaVat;
            // Slot 12 is the net amount including reminder fees minus all credited net.
            myReturn[12] = myValue2 + myAmount - myAmountSum;
            // Slot 13 is slot 7 before payments are subtracted.
            myReturn[13] = myValue - myAmountSum - myTotalAgPaVat;
            myReturn[14] = myAmountSum;
            myReturn[15] = myTotalAgPaVat;
            // Slot 14 is credited net, slot 15 is credited VAT, slot 16 is their sum and slot 17
            // is the payments.
            myReturn[16] = myTotalAgPaVat + myAmountSum;
            myReturn[17] = myPayments;
            
            return myReturn;
        }

        /// <summary>
        /// Clears the New flag on active SearchOrderAgreementResult rows, either for rows already
        /// opened or for rows older than a set number of days.
        /// </summary>
        private void SearchResultUnmarkNew()
        {
            const bool boolTrue = true;
            SqlCommand sqlCommand;
            SqlConnection sqlConnection1 = new SqlConnection();
            string myString, myWhere;
            // Defaults to now. The parameter is added in both branches, but only the DateCreated
            // filter refers to it.
            DateTime datePoint = System.DateTime.Now;
            Int32 intNoRecords;

            // boolUnmarkNewAuto wins when both settings are on. When neither is on, the method
            // returns before any connection is made.
            if (boolUnmarkNewAuto == boolTrue)
            {
                myWhere = " AND Opened = 'True'";
            }
            else if (boolUnmarkNewDays == boolTrue)
            {
                // The cutoff is intUnmarkNewDays days before now, so only results created
                // before that moment are cleared.
                datePoint = System.DateTime.Now.AddDays(-intUnmarkNewDays);
                myWhere = " AND DateCreated < @DatePoint";
            }
            else return;

            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                myString = "";
                // The chosen filter is appended to the active-row condition, so inactive rows keep
                // their New flag.
                myString = "UPDATE SearchOrderAgreementResult SET New = 'False' WHERE Active = 'True'" + myWhere;
                sqlCommand.CommandText = string.Format(myString, Name);
                sqlCommand.Parameters.AddWithValue("@DatePoint", datePoint);
                sqlConnection1.Open();
                intNoRecords = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);
            }
            finally
            {
                sqlConnection1.Close();
            }
        }

        /// <summary>
        /// Sets Inactive on finalised, active results whose parent SearchOrderAgreement has
        /// Inactive enabled, once that agreement's InactiveDays have passed since the result was
        /// created.
        /// </summary>
        private void SearchResultMarkInactive()
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlCommand sqlCommand;
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                DateTime myDate = System.DateTime.Now;
                // The age test is done in SQL. Example: DateCreated on day 1 with InactiveDays 30
                // qualifies once the current time is past day 31.
                myString = "UPDATE SearchOrderAgreementResult SET SearchOrderAgreementResult.Inactive = 'True' " + 
                    "FROM SearchOrderAgreementResult, SearchOrderAgreement " +
                    "WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.Finalised = 'True' " +
                    "AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID " +
                    "AND SearchOrderAgreement.Inactive = 'True' AND DATEADD(day, SearchOrderAgreement.InactiveDays, SearchOrderAgreementResult.DateCreated) < @Date";
                sqlCommand.CommandText = string.Format(myString, Name);
                sqlCommand.Parameters.AddWithValue("@Date", myDate);
                sqlConnection1.Open();
                Int32 myNoRecords;
                myNoRecords = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);
            }
            finally
            {
                sqlConnection1.Close();
            }

        }

        /// <summary>
        /// Sums the Amount of every CustomerTransaction row for one customer and currency. This
        /// query has no Active filter. It returns 0 when there are no rows and also after a
        /// SqlException, so the two cases look the same to the caller.
        /// </summary>
        private double GetCustomerTransactionBalance(string customerID, string currency)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlCommand sqlCommand;
            double balance = 0;
            sqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                string myString;
                myString = "";
                myString = "SELECT Amount FROM CustomerTransaction WHERE CustomerID = @CustomerID AND Currency = @Currency";
                sqlCommand.CommandText = string.Format(myString, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlConnection1.Open();
                SqlDataReader myReader;
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    while (myReader.Read() == true)
                    {
                        balance = Convert.ToDouble(myReader["Amount"].ToString()) + balance;
                    }
                }
            }
            catch (SqlException mye)
            {
                SqlExceptionError(mye);
                return 0;
            }
            finally
            {
                sqlConnection1.Close();
            }

            return balance;

        }

        /// <summary>
        /// Posts of all three kinds share one number sequence: the result is the highest latest
        /// Number among the three tables plus one. Example: 12, 40 and 7 give "41".
        /// </summary>
        private string GetNewPostNumber()
        {
            long myRetval1, myValue, myValue2, myValue3;

            myRetval1 = Convert.ToInt64(GetLatestValue("AgreementPost", "Number", "AgreementPostID", false));
            myValue2 = Convert.ToInt64(GetLatestValue("ServicePost", "Number", "ServicePostID", false));
            myValue3 = Convert.ToInt64(GetLatestValue("FeePost", "Number", "FeePostID", false));
            myValue = myRetval1;
          
            if (myValue2 > myRetval1)
            {
                myValue = myValue2;
            }

            if (myValue3 > myValue)
            {
                myValue = myValue3;
            }

            myValue = myValue + 1;

            return myValue.ToString();
        }

    }
}
