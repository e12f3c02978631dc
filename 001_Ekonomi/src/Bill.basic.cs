using System.Windows.Forms;
using System;
using System.Data.SqlClient;
using System.Data;
namespace Ekonomi
{
    public partial class Campaign : Form
    {

        #region OLD_UpdateLastBills
        /// <summary>
        /// Returns false both on a database error and when no candidate bills exist, so a false
        /// result does not by itself mean something failed.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            const bool error = false;
            const bool goodResult = true;

            //Declare a connection object for the database
            SqlConnection myConnection = new SqlConnection();
            string[] billID;
            //Open a connection to the database
            myConnection = ConnectToDatabase(databaseConnection2);

            int i;
            int ammount = 0;
            try
            {
                //open a connection to the database
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;


                string strSQLStatement3 = "";
                // Picks unbilled, active bills tied through AgreementPost to an active,
                // unterminated agreement that is cancelled or not set to renew, and that has
                // KeepBilling off. The count sizes the ID array that is filled next.
                strSQLStatement3 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                // The statement has no format placeholders, so String.Format leaves the text as it
                // is.
                myCommand.CommandText = String.Format(strSQLStatement3, Name);
                //Open the connection to the SQL database
                myConnection.Open();

                //Execute the SQL statement
                SqlDataReader myReader3 = myCommand.ExecuteReader();

                if (myReader3.HasRows)
                {
                    myReader3.Read();
                    ammount = Convert.ToInt32(myReader3["COUNT"].ToString());
                }
            }
            catch (SqlException SQLexep)
            {
                SqlExceptionError(SQLexep);
                return error;
            }
            finally
            {
                // The same connection object is reopened and closed at every step, so each query
                // needs its own Open and this finally.
                myConnection.Close();
            }

            //----------------------------------------------------------------
            if (ammount == 0)
            { return false; }
            // Every slot starts as an empty string. Later passes clear a slot to drop that bill,
            // and only slots that are still non-empty get updated.
            billID = new string[ammount];
            for (i = 0; i < billID.Length; i++)
            {
                billID[i] = "";
            }

            //try to get the bill IDs from database
            try
            {
                //open a connection to the database
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;


                string strSQLStatement2 = "";
                // Uses the same filter as the count above so the rows fit the array. If rows were
                // added between the two queries, the reader loop could index past the end of the
                // array.
                strSQLStatement2 = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                myCommand.CommandText = String.Format(strSQLStatement2, Name);
                //Open the connection to the SQL database
                myConnection.Open();

                //Execute the SQL statement
                SqlDataReader myReader = myCommand.ExecuteReader();
                //Read the results
                i = 0;
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        billID[i] = myReader["BillID"].ToString();
                        i++;
                    }
                }
            }
            //catch any errries in executing the SQL commands
            catch (SqlException SQLexep)
            {
                SqlExceptionError(SQLexep);
                return error;
            }
            finally
            {
                //close the database
                myConnection.Close();
            }
            //-----------------------

            for (i = 0; i < billID.Length; i++)
            {
                try
                {
                    //open a connection to the database
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;


                    string strSQLStatement = "";
                    // Any active, renewing agreement on the bill that is neither cancelled nor terminated
                    // keeps the bill from being a last bill. Clearing the slot drops it.
                    strSQLStatement = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    myCommand.CommandText = String.Format(strSQLStatement, Name);
                    myCommand.Parameters.AddWithValue("@BillID", billID[i]);
                    //Open the connection to the SQL database
                    myConnection.Open();

                    //Execute the SQL statement
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    //Read the results
                    bool issue = goodResult;
                    string OrderAgreementID = "";

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            OrderAgreementID = myReader["OrderAgreementID"].ToString();
                            billID[i] = "";
                        }
                    }
                }
                //catch any errries in executing the SQL commands
                catch (SqlException SQLexep)
                {
                    SqlExceptionError(SQLexep);
                    return error;
                }
                finally
                {
                    //close the database
                    myConnection.Close();
                }
                //-----------------------
            }
            //Check EndTime
            DateTime aDate = DateTime.Now;
            DateTime EndDate = DateTime.Now;
            string custID = "";

            for (i = 0; i < billID.Length; i++)
            {
                // Slots cleared in the previous pass are skipped here.
                if (!string.IsNullOrEmpty(billID[i]))
                {
                    //Get custID from "billID"
                    try
                    {
                        //open a connection to the database
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSQLStatement = "";
                        strSQLStatement = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        myCommand.CommandText = String.Format(strSQLStatement, Name);
                        myCommand.Parameters.AddWithValue("@BillID", billID[i]);
                        //Open the connection to the SQL database
                        myConnection.Open();

                        //Execute the SQL statement
                        SqlDataReader myReader = myCommand.ExecuteReader();
                        //Read the results

                        if (myReader.HasRows)
                        {
                            myReader.Read();
                            custID = myReader["CustomerID"].ToString();
                        }
                        else
                        {
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return error;
                        }
                    }
                    //catch any errries in executing the SQL commands
                    catch (SqlException SQLexep)
                    {
                        SqlExceptionError(SQLexep);
                        return error;
                    }
                    finally
                    {
                        //close the database
                        myConnection.Close();
                    }

                    try
                    {
                        //open a connection to the database
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;


                        string strSQLStatement = "";
                        // Looks at every active agreement of the bill's customer, not only the one
                        // linked to the bill. Any one of them can drop the bill.
                        strSQLStatement = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        myCommand.CommandText = String.Format(strSQLStatement, Name);
                        myCommand.Parameters.AddWithValue("@CustomerID", custID);
                        //Open the connection to the SQL database
                        myConnection.Open();

                        //Execute the SQL statement
                        SqlDataReader myReader = myCommand.ExecuteReader();
                        //Read the results

                        if (myReader.HasRows)
                        {
                            while (myReader.Read())
                            {
                                aDate = Convert.ToDateTime(myReader["StartDate"].ToString());
                                // Length is a number of months. For example, a StartDate in month
                                // 1 with Length 12 gives an EndDate in month 13.
                                EndDate = aDate.AddMonths(Convert.ToInt16(myReader["Length"].ToString()));
                                // A bill dated before the agreement's EndDate is still inside the
                                // term, and KeepBilling set to true means billing goes on. Either
                                // one means this is not the last bill.
                                if (Convert.ToDateTime(myReader["BillDate"].ToString()) < EndDate || Convert.ToBoolean(myReader["KeepBilling"].ToString()) == goodResult)
                                {
                                    billID[i] = "";
                                }

                            }
                        }
                    }
                    //catch any errries in executing the SQL commands
                    catch (SqlException SQLexep)
                    {
                        SqlExceptionError(SQLexep);
                        return error;
                    }
                    finally
                    {
                        //close the database
                        myConnection.Close();
                    }
                }
            }


            //----------------------Updating
            DateTime timeNow = DateTime.Now;
            for (i = 0; i < billID.Length; i++)
            {
                if (!string.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        //open a connection to the database
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;

                        string strSQLStatement = "";
                        strSQLStatement = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        myCommand.CommandText = String.Format(strSQLStatement, Name);
                        myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                        // A null user name is stored as SQL NULL instead of failing the parameter.
                        myCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        myCommand.Parameters.AddWithValue("@BillID", billID[i]);
                        //Open the connection to the SQL database
                        myConnection.Open();

                        //Execute the SQL statement
                        int anotherInt = myCommand.ExecuteNonQuery();

                    }
                    //catch any errries in executing the SQL commands
                    catch (SqlException SQLexep)
                    {
                        SqlExceptionError(SQLexep);
                        return error;
                    }
                    finally
                    {
                        //close the database
                        myConnection.Close();
                    }
                    // Runs only after the update succeeds, because any SqlException returns before
                    // it is reached.
                    InsertLogEntry(Campaign.SqlTransactionType.Update, "Bill", billID[i]);
                }
            }
            return goodResult;
        }
        #endregion

        #region NewUpdateLastBills
        ///<summary> Updates the lastbill in bill</summary>
        /// <returns> Returns true if noErrors occured when updating</returns> 
        private bool NewUpdateLastBills()
        {
            //Declare a connection object for the database
            SqlConnection myConnection = new SqlConnection();
            string[] billID;

            DateTime aDate;
            //Open a connection to the database
            myConnection = ConnectToDatabase(databaseConnection2);
            int reader;
            int i;
            int amount = 0;
            //bill but havent been billed and that havent been terminated
            try
            {
                //open a connection to the database
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;


                string strSQLStatement3 = "";
                // Candidates are all active, unbilled, unterminated bills that are not in
                // collection. Agreement conditions are checked per bill below instead of in this
                // query.
                strSQLStatement3 = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                myCommand.CommandText = String.Format(strSQLStatement3, Name);
                //Open the connection to the SQL database
                myConnection.Open();

                //Execute the SQL statement
                SqlDataReader myReader3 = myCommand.ExecuteReader();

                if (myReader3.HasRows)
                {
                    myReader3.Read();
                    amount = Convert.ToInt32(myReader3["COUNT"].ToString());
                }
            }
            catch (SqlException SQLexep)
            {
                SqlExceptionError(SQLexep);
                return false;
            }
            finally
            {
                myConnection.Close();
            }


            //----------------------------------------------------------------
            if (amount == 0)
            {
                return false;
            }
            // An empty string marks a bill as dropped, so the update pass at the end only touches
            // the slots that are still filled.
            billID = new string[amount];
            //set all strings to nothing
            for (i = 0; i < billID.Length; i++)
            {
                billID[i] = "";
            }

            //FIND billID from bills that havent been billed and havent been terminated
            try
            {
                //open a connection to the database
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;


                string strSQLStatement2 = "";
                // Same filter as the count, so the number of rows matches the array size.
                strSQLStatement2 = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                myCommand.CommandText = String.Format(strSQLStatement2, Name);
                //Open the connection to the SQL database
                myConnection.Open();

                //Execute the SQL statement
                SqlDataReader myReader = myCommand.ExecuteReader();
                //Read the results
                i = 0;
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        billID[i] = myReader["BillID"].ToString();
                        i++;
                    }
                }
            }

            catch (SqlException SQLexep)
            {
                SqlExceptionError(SQLexep);
                return false;
            }
            finally
            {
                //close the database
                myConnection.Close();
            }
            //-----------------------
            //CHECK EACH BILLID SO NOTHING HAS BEEN CANCELED
            for (i = 0; i < billID.Length; i++)
            {
                //check if not goodresult so nothing has been canceled
                try
                {
                    //open a connection to the database
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;


                    string strSQLStatement = "";
                    //choose contracts connected to the bill that have not been canceled
                    strSQLStatement = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    myCommand.CommandText = String.Format(strSQLStatement, Name);
                    myCommand.Parameters.AddWithValue("@BillID", billID[i]);
                    //Open the connection to the SQL database
                    myConnection.Open();

                    //Execute the SQL statement
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    //Read the results
                    bool issue = true;
                    string OrderAgreementID = "";

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            OrderAgreementID = myReader["OrderAgreementID"].ToString();
                            billID[i] = "";
                        }
                    }
                }
                //catch any errries in executing the SQL commands

                catch (SqlException SQLexep)
                {
                    SqlExceptionError(SQLexep);
                    return false;
                }
                finally
                {
                    //close the database
                    myConnection.Close();
                }

            }
            //Check EndTime
            DateTime EndDate = DateTime.Now;
            DateTime cancelEndDate;
            DateTime cancelDate1 = DateTime.Now;

            reader = 0;

            //read bill and check if its in time,is billed or not keep billing etc..
            while (reader < billID.Length)
            {
                //go inside if the subscription hasnt been canceled
                if (!string.IsNullOrEmpty(billID[reader]))
                {
                    //get the startdate,length,billdate,canceltime and canceldate from orderagreement
                    try
                    {
                        //open a connection to the database
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSQLStatement = "";
                        //select the active agreements connected to the bill
                        strSQLStatement = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        myCommand.CommandText = String.Format(strSQLStatement, Name);
                        myCommand.Parameters.AddWithValue("@BillID", billID[reader]);
                        //Open the connection to the SQL database
                        myConnection.Open();

                        //Execute the SQL statement
                        SqlDataReader myReader = myCommand.ExecuteReader();
                        //Read the results

                        if (myReader.HasRows)
                        {
                            // Stops reading further agreements as soon as the bill is dropped,
                            // since nothing later can bring it back.
                            while (myReader.Read() && billID[reader] != "")
                            {
                                aDate = Convert.ToDateTime(myReader["StartDate"].ToString());
                                EndDate = aDate.AddMonths(Convert.ToInt16(myReader["Length"].ToString()));
                                cancelDate1 = Convert.ToDateTime(myReader["CancelDate"].ToString());
                                // CancelTime is a number of months added to CancelDate. For
                                // example, a CancelDate in month 11 plus 3 gives month 14, which
                                // is later than an EndDate in month 13.
                                cancelEndDate = cancelDate1.AddMonths(Convert.ToInt16(myReader["CancelTime"].ToString()));

                                //check if bill is in time
                                if (Convert.ToDateTime(myReader["BillDate"].ToString()) < EndDate)
                                {
                                    billID[reader] = "";
                                }
                                // A bill dated at or after the term end is still dropped when the
                                // cancellation period runs past its bill date. It only stays when
                                // the cancellation ends by the bill date.
                                if (Convert.ToDateTime(myReader["BillDate"].ToString()) >= EndDate && cancelEndDate > Convert.ToDateTime(myReader["BillDate"].ToString()))
                                {
                                    billID[reader] = "";
                                }

                            }
                        }
                    }
                    //catch any errries in executing the SQL commands

                    catch (SqlException SQLexep)
                    {
                        SqlExceptionError(SQLexep);
                        return false;
                    }
                    finally
                    {
                        //close the database
                        myConnection.Close();
                    }
                }
                reader++;
            }
            //----------------------UPDATING

            DateTime timeNow = DateTime.Now;

            reader = 0;
            while (reader < billID.Length)
            {
                //only go inside if the bill is still marked for updating
                if (!string.IsNullOrEmpty(billID[reader]))
                {
                    try
                    {
                        //open a connection to the database
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = myConnection;
                        myCommand.CommandType = CommandType.Text;
                        string strSQLStatement = "";
                        //diff from OLD is "AND LastBill = 'False'" in the end
                        //chose bill to update
                        strSQLStatement = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        myCommand.CommandText = String.Format(strSQLStatement, Name);
                        myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                        myCommand.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        myCommand.Parameters.AddWithValue("@BillID", billID[reader]);
                        //Open the connection to the SQL database
                        myConnection.Open();

                        //Execute the SQL statement
                        int anotherInt = myCommand.ExecuteNonQuery();
                    }
                    //catch any errries in executing the SQL commands

                    catch (SqlException SQLexep)
                    {
                        SqlExceptionError(SQLexep);
                        return false;
                    }
                    finally
                    {
                        //close the database
                        myConnection.Close();
                    }
                    // The log entry is written even when the update matched no row because the
                    // bill was already flagged.
                    InsertLogEntry(Campaign.SqlTransactionType.Update, "Bill", billID[reader]);
                }
                reader++;
            }
            return true;
        }
        #endregion
        #region GetBillAmount
        /// <summary> Calls GetBillAmountArray to get bill amount</summary>
        /// <returns> Returns a double from the GetBillAmountArray function</returns> 
        private double GetBillAmount(string billID, short type)
        {
            double[] tempArray;

            tempArray = GetBillAmountArray(billID, type);

            // type is used both as the selector passed on and as the index into the returned
            // array, so it must be within that array's length.
            return tempArray[type];
        }
        #endregion
    }
}
