/*
 * Marks bills as the last bill of their agreement by setting Bill.LastBill, and reads one amount
 * of a bill. Each of the two update methods works in stages. It counts the candidate bills, sizes
 * a string array to that count and fills it with their BillIDs. It then runs filtering passes
 * against OrderAgreement that blank out entries, and finally updates and logs every entry still
 * non-empty. A single SqlConnection from ConnectToDatabase is opened and closed around every
 * command. Any SqlException goes to SqlExceptionError and ends the run with false, and an empty
 * candidate set also returns false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using System.Management;
using BarcodeLib;
using System.IO.Compression;
using System.Drawing.Drawing2D;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
    public partial class DocumentTemplate : Form
    {
        /// <summary>
        /// LastBill / ÄSR er sidste fakturering af aftalen inden opsigelsesfristens løb er ovre
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Compared with each agreement's KeepBilling value in the customer pass below, so an
            // agreement whose KeepBilling is true drops the bill.
            bool test1 = true;
            // The new connection is replaced at once by ConnectToDatabase's result, and that one
            // object is reopened and closed for every command in the method.
            SqlConnection myConnection = new SqlConnection();

            //Initialize sql connection
            myConnection = ConnectToDatabase(databaseConnection2);

            // Holds the row count that sizes the array, then is reset and reused as the write
            // index while the BillIDs are read.
            int numberOfBillIDs = 0;

            try
            {
                //Count how many items there is
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string commandString = null;
                // The FROM and WHERE match the BillID query below, so the array sized from this
                // count fits the rows read there. Because COUNT counts joined rows, a bill linked
                // through several matching agreement posts counts once per link and also appears
                // once per link in the ID list. Candidates are active, unbilled bills on an
                // active, non-terminated agreement that is canceled or not renewing and has
                // KeepBilling false.
                commandString = @"SELECT COUNT (Bill.BillID) AS 'COUNT'
                                FROM Bill, OrderAgreement, AgreementPost
                                WHERE Bill.Active = 'True' AND
	                                Bill.Billed = 'False' AND
	                                Bill.BillID = AgreementPost.BillID AND
	                                AgreementPost.Active = 'True' AND
	                                AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND
	                                OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' And (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False') AND 
                                    OrderAgreement.KeepBilling = 'False'";

                // The SQL text has no {0} placeholder, so String.Format returns it unchanged and
                // this.Name does not reach the query.
                myCommand1.CommandText = String.Format(commandString, this.Name);
                myConnection.Open();
                SqlDataReader dr = myCommand1.ExecuteReader();
                //set numberOfBillIDs
                if (dr.HasRows)
                {
                    dr.Read();
                    // COUNT yields a single row, so one Read is enough. The value is converted
                    // through its string form.
                    numberOfBillIDs = Convert.ToInt32(dr["COUNT"].ToString());
                }
            }
            catch (SqlException sx)
            {
                SqlExceptionError(sx);
                // Returning here means no bill has been updated yet, because every update happens
                // in the last loop.
                return false;
            }
            finally
            {
                // The finally block closes the connection even after the catch returns, so the
                // next block can call Open again.
                myConnection.Close();
            }

            //If no rows return, do not run the rest of the code
            if (numberOfBillIDs == 0) { return false; }
            
            // One slot per counted row. Slots are only written sequentially by the reader loop
            // below.
            string[] billIDs = new string[numberOfBillIDs];

            //insert empty string in each value
            for (int i = 0; i < billIDs.Length; i++)
            {
                // An empty string marks a slot with no bill or a bill that has been filtered out.
                // Every later pass skips or updates entries by that marker.
                billIDs[i] = "";
            }
            //LOG: FETCH ALL RELEVANT BILLS FROM DATABASE
            try
            {
                //Fetch all the BillIDs
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection;
                myCommand2.CommandType = CommandType.Text;

                string commandString = null;
                commandString = @"SELECT Bill.BillID
                                FROM Bill, OrderAgreement, AgreementPost
                                WHERE Bill.Active = 'True' AND
	                                Bill.Billed = 'False' AND
	                                Bill.BillID = AgreementPost.BillID AND
	                                AgreementPost.Active = 'True' AND
	                                AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND
	                                OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' And (OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False') AND 
                                    OrderAgreement.KeepBilling = 'False'";

                myCommand2.CommandText = String.Format(commandString, this.Name);
                myConnection.Open();
                SqlDataReader dr = myCommand2.ExecuteReader();
                // Reset so it serves as the next free index while rows are copied into billIDs.
                numberOfBillIDs = 0;

                //set numberOfBillIDs
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        billIDs[numberOfBillIDs] = dr["BillID"].ToString();
                        numberOfBillIDs++;
                    }
                }
            }
            catch (SqlException sx)
            {
                SqlExceptionError(sx);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
           

            //LOG: Check for Restarts
            //Clear on active & terminated
            //aktiverede aftaler (aktive), alle ikke opsagte aftaler (terminated) og aftaler hvor der ikke har været et restart
           
            for (int i = 0; i < billIDs.Length; i++)
            {
                // Runs one query per bill, opening and closing the connection each time. A failure
                // for any bill aborts the whole run before any update is made.
                try
                {
                    SqlCommand myCommand3 = new SqlCommand();
                    myCommand3.Connection = myConnection;
                    myCommand3.CommandType = CommandType.Text;

                    string commandString = null;
                    // Any active, renewing, non-cancelled, non-terminated agreement on the same agreement
                    // post counts as a restart. The bill is then dropped, however many such
                    // agreements match.
                    commandString = @"SELECT OrderAgreement.OrderAgreementID
                                    FROM Bill, OrderAgreement, AgreementPost
                                    WHERE Bill.BillID = @BillID AND
	                                    Bill.BillID = AgreementPost.BillID AND
	                                    AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND
	                                    OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";

                    myCommand3.CommandText = String.Format(commandString, this.Name);
                    // The ?? "" guard sends an empty string if a slot is null.
                    myCommand3.Parameters.AddWithValue("@BillID", billIDs[i] ?? "");
                    myConnection.Open();
                    SqlDataReader dr = myCommand3.ExecuteReader();
                    String restartID = "";
                    bool test = true;
                   
                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            restartID = dr["OrderAgreementID"].ToString();

                            //remove bills with restart
                            billIDs[i] = "";
                        }
                    }
                }
                catch (SqlException sx)
                {
                    SqlExceptionError(sx);
                    return false;
                }
                finally
                {
                    myConnection.Close();
                }
            }
            DateTime billDate = DateTime.Now;
            DateTime orderDate = DateTime.Now;
            // Carries the current bill's customer from the first query into the agreement query.
            // It is overwritten for every surviving bill.
            String customerId = "";

            for (int i = 0; i < billIDs.Length; i++)
            {
                // Only bills that passed the restart check get the two customer queries.
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand myCommand4 = new SqlCommand();
                        myCommand4.Connection = myConnection;
                        myCommand4.CommandType = CommandType.Text;

                        string commandString = null;
                        commandString = @"SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";

                        myCommand4.CommandText = String.Format(commandString, this.Name);
                        myCommand4.Parameters.AddWithValue("@BillID", billIDs[i]);
                        myConnection.Open();
                        SqlDataReader dr = myCommand4.ExecuteReader();

                        // A bill without a Bill row shows a message and stops the whole run with
                        // false, so no bill in this run is flagged.
                        if (dr.HasRows)
                        {
                            dr.Read();
                            customerId = dr["CustomerID"].ToString();
                            
                        } else
                        {
                            // Display an error message
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException sx)
                    {
                        SqlExceptionError(sx);
                        return false;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                    try
                    {
                        SqlCommand myCommand5 = new SqlCommand();
                        myCommand5.Connection = myConnection;
                        myCommand5.CommandType = CommandType.Text;

                        string commandString = null;
                        // Reads every active, non-terminated agreement of the customer, not only
                        // the one linked to this bill. Any one of them still within its term, or
                        // with KeepBilling true, drops the bill.
                        commandString = @"SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";

                        myCommand5.CommandText = String.Format(commandString, this.Name);
                        myCommand5.Parameters.AddWithValue("@CustomerID", customerId ?? "");
                        myConnection.Open();
                        SqlDataReader dr = myCommand5.ExecuteReader();

                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                orderDate = Convert.ToDateTime(dr["StartDate"].ToString());
                                // endDate is StartDate plus Length months. For example, Length 12
                                // from the 15th of a month gives the 15th of that month a year
                                // later. A BillDate one day earlier is before endDate and drops
                                // the bill. A BillDate on that day is not strictly earlier, so the
                                // bill is kept unless KeepBilling is true.
                                DateTime tempDate = orderDate.AddMonths(Convert.ToInt16(dr["Length"].ToString()));
                                DateTime endDate = tempDate;

                                //check if the BillDate is before endDate or has a "keepbilling" flag
                                if (Convert.ToDateTime(dr["BillDate"].ToString()) < endDate || Convert.ToBoolean(dr["KeepBilling"].ToString()) == test1)
                                {
                                    //Remove the current billID from the list
                                    billIDs[i] = ""; 
                                }
                            }
                        }
                    }
                    catch (SqlException sx)
                    {
                        SqlExceptionError(sx);
                        return false;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                }
            }

            // Read once, so every bill flagged in this run gets the same DateModified.
            DateTime now = DateTime.Now;

            //this line updates data      
            //Run through and update the items
            for (int i = 0; i < billIDs.Length; i++)
            {
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand myCommand1 = new SqlCommand();
                        myCommand1.Connection = myConnection;
                        myCommand1.CommandType = CommandType.Text;

                        string commandString = null;
                        // The timestamp is embedded as text through ConvertToSqlDateTime, while
                        // the user name and BillID are passed as parameters.
                        commandString = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = @UserModified WHERE BillID = @BillID";
                        
                        myCommand1.CommandText = String.Format(commandString, this.Name);
                        myCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        myCommand1.Parameters.AddWithValue("@BillID", billIDs[i]);

                        myConnection.Open();
                        int numberOfRecords = myCommand1.ExecuteNonQuery();
                    }
                    catch (SqlException sx)
                    {
                        SqlExceptionError(sx);
                        return false;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                    // Written after the connection is closed, for each bill the UPDATE was sent
                    // for. The affected-row count in numberOfRecords is not checked first.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[i]);
                }     
            }

            // True only means the last loop finished. It is also returned when every candidate was
            // filtered out and nothing was updated.
            return true;
        }

        /// <summary>
        /// Same stages as the method above, but candidates come from Bill alone: active, unbilled,
        /// not terminated and not Collect. Each bill therefore appears once. Agreements are matched
        /// through the bill's CustomerID instead of AgreementPost. The final UPDATE only touches
        /// bills whose LastBill is still 'False'. Returns false on an SqlException or when there
        /// are no candidates, and true otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            //Initialize sql connection
            SqlConnection myConnection = new SqlConnection();

            myConnection = ConnectToDatabase(databaseConnection2);
            int numberOfBillIDs = 0;

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string commandString = null;
                // The WHERE clause matches the BillID query below, so the count sizes the array
                // for exactly the rows read there.
                commandString = @"SELECT COUNT (Bill.BillID) AS 'COUNT'
                FROM Bill                
                WHERE Bill.Active = 'True' AND
	                Bill.Billed = 'False' AND
	                Bill.Terminated = 'False' AND
	                Bill.Collect = 'False'"; 

                myCommand1.CommandText = String.Format(commandString, this.Name);
                myConnection.Open();
                SqlDataReader dr = myCommand1.ExecuteReader();
                //set numberOfBillIDs
                if (dr.HasRows)
                {
                    dr.Read();
                    numberOfBillIDs = Convert.ToInt32(dr["COUNT"].ToString());
                }
            }
            catch (SqlException sx)
            {
                SqlExceptionError(sx);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            
            // Nothing to mark. The caller gets the same false as on a database error.
            if (numberOfBillIDs == 0) { return false; }

            
            string[] billIDs = new string[numberOfBillIDs];

            //insert empty string in each value
            for (int i = 0; i < billIDs.Length; i++)
            {
                billIDs[i] = "";                
            }
            //LOG: FETCH ALL RELEVANT BILLS FROM DATABASE
            try
            {
                //Fetch all the BillIDs
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection;
                myCommand2.CommandType = CommandType.Text;

                string commandString = null;
                commandString = @"SELECT Bill.BillID
                                FROM Bill                               
                                WHERE Bill.Active = 'True' AND
                                    Bill.Billed = 'False' AND
                                    Bill.Terminated = 'False' AND
                                    Bill.Collect = 'False'";

                myCommand2.CommandText = String.Format(commandString, this.Name);
                myConnection.Open();
                SqlDataReader dr = myCommand2.ExecuteReader();
                // Reset so it serves as the write index while the IDs are copied into the array.
                numberOfBillIDs = 0;

                //set numberOfBillIDs
                if (dr.HasRows)
                {
                    while (dr.Read())
                    {
                        billIDs[numberOfBillIDs] = dr["BillID"].ToString();
                        numberOfBillIDs++;
                    }
                }
            }
            catch (SqlException sx)
            {
                SqlExceptionError(sx);
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            //LOG: Check for Restarts
            //Clear on active & terminated
            //aktiverede aftaler (aktive), alle ikke opsagte aftaler (terminated) og aftaler hvor der ikke har været et restart

            for (int i = 0; i < billIDs.Length; i++)
            {
                try
                {
                    SqlCommand myCommand3 = new SqlCommand();
                    myCommand3.Connection = myConnection;
                    myCommand3.CommandType = CommandType.Text;

                    string commandString = null;
                    // Any active, non-canceled, non-terminated agreement of the bill's customer
                    // drops the bill. Unlike the join-based check, Renew is not tested, so a
                    // customer with any ongoing, uncanceled agreement keeps no bill in the list.
                    commandString = @"SELECT OrderAgreement.OrderAgreementID
                                    FROM Bill, OrderAgreement
                                    WHERE Bill.BillID = @BillID AND
	                                    Bill.CustomerID = OrderAgreement.CustomerID AND
	                                    OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";

                    myCommand3.CommandText = String.Format(commandString, this.Name);
                    myCommand3.Parameters.AddWithValue("@BillID", billIDs[i] ?? "");
                    myConnection.Open();
                    SqlDataReader dr = myCommand3.ExecuteReader();
                    String restartID = "";
                    bool test = true;

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            restartID = dr["OrderAgreementID"].ToString();

                            //remove bills with restart
                            billIDs[i] = "";
                        }
                    }
                }
                catch (SqlException sx)
                {
                    SqlExceptionError(sx);
                    return false;
                }
                finally
                {
                    myConnection.Close();
                }
            }
            
            // Holds the StartDate of the agreement row currently being read. The value from the
            // previous row or bill is overwritten before use.
            DateTime orderDate = DateTime.Now;
            DateTime now = DateTime.Now;

            //Run through and remove bills where there is a start- and end date from the last bill
            for (int i = 0; i < billIDs.Length; i++)
            {
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand myCommand5 = new SqlCommand();
                        myCommand5.Connection = myConnection;
                        myCommand5.CommandType = CommandType.Text;

                        string commandString = null;
                        // Covers every active, non-terminated agreement of the customer. After the
                        // previous pass, these are only agreements that query did not match on
                        // Canceled = 'False'. If the customer has no such row, HasRows is false
                        // and the bill stays in the list.
                        commandString = @"SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND
	                                    Bill.CustomerID = OrderAgreement.CustomerID AND
	                                    OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";

                        myCommand5.CommandText = String.Format(commandString, this.Name);
                        myCommand5.Parameters.AddWithValue("@BillID", billIDs[i]);
                        myConnection.Open();
                        SqlDataReader dr = myCommand5.ExecuteReader();

                        if (dr.HasRows)
                        {
                            while (dr.Read())
                            {
                                // Once one agreement row blanks the bill, the remaining rows are
                                // still read but ignored.
                                if (billIDs[i] != "")
                                {
                                    orderDate = Convert.ToDateTime(dr["StartDate"].ToString());
                                    DateTime tempDate = orderDate.AddMonths(Convert.ToInt16(dr["Length"].ToString()));
                                    DateTime endDate = tempDate;
                                    //cancelDate
                                    DateTime temp = Convert.ToDateTime(dr["CancelDate"].ToString()).AddMonths(Convert.ToInt16(dr["CancelTime"].ToString()));
                                    // cancelDate is CancelDate plus CancelTime months, the point
                                    // where the notice period ends.
                                    DateTime cancelDate = temp;

                                    // Worked case: StartDate in month 0 with Length 12 gives
                                    // endDate in month 12. A BillDate in month 13 is not before
                                    // endDate. With CancelDate in month 11 and CancelTime 3,
                                    // cancelDate falls in month 14, which is after month 13, so
                                    // the next check drops the bill. With CancelDate in month 9,
                                    // cancelDate falls in month 12 and the bill stays to be
                                    // flagged.
                                    if (Convert.ToDateTime(dr["BillDate"].ToString()) < endDate)
                                    {
                                        billIDs[i] = "";

                                    }

                                    // Past the term, the bill is still dropped when the notice
                                    // period runs beyond its bill date. Only bills past both the
                                    // term and the notice period stay in the list.
                                    if (Convert.ToDateTime(dr["BillDate"].ToString()) >= endDate && cancelDate > Convert.ToDateTime(dr["BillDate"].ToString()))
                                    {
                                        //Remove the current billID from the list
                                        billIDs[i] = "";
                                    }                                   
                                }
                            }
                        }
                    }
                    catch (SqlException sx)
                    {
                        SqlExceptionError(sx);
                        return false;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                }
            }
                            
            // Read once, so all bills updated in this run share one DateModified value.
            DateTime updateTime = DateTime.Now;

            //this line updates data      
            //Run through and update the items
            for (int i = 0; i < billIDs.Length; i++)
            {
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand myCommand1 = new SqlCommand();
                        myCommand1.Connection = myConnection;
                        myCommand1.CommandType = CommandType.Text;

                        string commandString = null;
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // untouched, so their DateModified and UserModified keep their earlier
                        // values.
                        commandString = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(updateTime) + "', UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";

                        myCommand1.CommandText = String.Format(commandString, this.Name);
                        myCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        myCommand1.Parameters.AddWithValue("@BillID", billIDs[i]);

                        myConnection.Open();
                        int numberOfRecords = myCommand1.ExecuteNonQuery();                        
                    }
                    catch (SqlException sx)
                    {
                        SqlExceptionError(sx);
                        return false;
                    }
                    finally
                    {
                        myConnection.Close();
                    }
                    // Runs for every non-empty entry after the UPDATE, including bills the WHERE
                    // clause skipped because LastBill was already 'True'.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[i]);
                }
            }

            // True once every remaining bill has had its UPDATE sent, including the case where
            // filtering left none.
            return true;
        }



        /// <summary>
        /// Returns one amount for a bill. The type value is used both as an argument and as an
        /// index into the result.
        /// </summary>
        private double GetBillAmount(string billID, Int16 type)
        {            
            // The same type value is passed to GetBillAmountArray and then used as the index into
            // what it returns, so it must be a valid position in that result.
            return GetBillAmountArray(billID, type)[type];
        }
    }
}
