/*
 * Marks open bills as a customer's last bill once the agreements behind them have run out, in an
 * older and a newer variant, and reads one bill amount. Each variant counts candidate bills,
 * fetches their ids into an array of that size, and then runs passes that query each id and blank
 * out those that must not be marked. The bills still non-empty at the end get LastBill = 'True',
 * and a log entry is written for each. A single SqlCommand is shared by every step, so each query
 * sets its own text and clears the parameters of the one before. Both variants return false when
 * there are no candidates or a query fails, and true otherwise.
 */
#define TRACE

using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PrintBillAdd : System.Windows.Forms.Form
    {
        //Markerar de fakturor vars orderavtal har löpt ut som sista faktura
        bool OLD_UpdateLastBills()
        {
            bool update = true;

            // One command object serves every query below: the first two stages use no parameters,
            // and each later stage replaces CommandText and clears Parameters before adding its
            // own.
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = ConnectToDatabase(databaseConnection2);
            sqlComm.CommandType = System.Data.CommandType.Text;

            //Betrakta de senaste fakturorna

            int billRowsCount = 0;

            //Hitta antalet fakturor
            try
            {
                // Picks unbilled, active bills linked through an active AgreementPost to an
                // active, non-terminated agreement that is canceled or not renewing and has
                // KeepBilling false. COUNT counts join rows, so a bill with two such posts is
                // counted twice.
                sqlComm.CommandText = string.Format("SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'", this.Name);

                ConnectToDatabase(databaseConnection2).Open();

                using (SqlDataReader dr = sqlComm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        // The count is read through its string form; with no rows billRowsCount
                        // stays 0 and the method stops below.
                        billRowsCount = Convert.ToInt32(dr["COUNT"].ToString());

                    }
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                //SQL error
                SqlExceptionError(ex);

                update = false;

                return false;
            }
            finally
            {
                // Close runs in finally, so the connection is closed again whether the query
                // succeeded or threw.
                ConnectToDatabase(databaseConnection2).Close();
            }

            // A zero count returns false before any further query, which is the same value an SQL
            // error gives, so the result alone does not tell a caller whether there was nothing to
            // mark or the work failed.
            if (billRowsCount == 0) return false;

            //Hämta fakturorna
            string[] billIds = new string[billRowsCount];

            //Initialize
            for (int i = 0; i < billIds.Length; i++)
            { billIds[i] = ""; }


            //FetchBillIDs
            try
            {
                // Uses the same joins and filters as the count, so the rows line up with the slots
                // sized from it, duplicates included.
                sqlComm.CommandText = string.Format("SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'", this.Name);

                ConnectToDatabase(databaseConnection2).Open();

                using (SqlDataReader dr = sqlComm.ExecuteReader())
                {
                    // billRowsCount is reused here as the write index into billIds.
                    billRowsCount = 0;

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            billIds[billRowsCount] = dr["BillID"].ToString();

                            billRowsCount++;
                        }

                    }
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                //SQL error
                SqlExceptionError(ex);

                update = false;

                return false;
            }
            finally
            {
                ConnectToDatabase(databaseConnection2).Close();
            }

            //Eliminera alla fakturor som har aktiva avtal

            for (int i = 0; i < billIds.Length; i++)
            {
                try
                {
                    // A bill is dropped if any active, renewing, non-canceled, non-terminated agreement is
                    // linked to it through AgreementPost. An empty string in billIds marks a
                    // dropped bill, and every later pass skips empty entries.
                    sqlComm.CommandText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlComm.Parameters.Clear();
                    sqlComm.Parameters.AddWithValue("@BillID", billIds[i]);

                    ConnectToDatabase(databaseConnection2).Open();

                    using (SqlDataReader dr = sqlComm.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            string tmp = "";

                            while (dr.Read())
                            {
                                tmp = dr["OrderAgreementID"].ToString();

                                billIds[i] = "";

                                

                            }
                        }
                    }

                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    //SQL error
                    SqlExceptionError(ex);

                    update = false;

                    return false;
                }
                finally
                {
                    ConnectToDatabase(databaseConnection2).Close();
                }
            }

            DateTime startTime = DateTime.Now;
            DateTime endTime = DateTime.Now;

            string tmpCustomerID = "";

            //Eliminera alla fakturor som inte har löpt ut helt eller som KeepBilling är sant
            for (int i = 0; i < billIds.Length; i++)
            {
                if (!string.IsNullOrEmpty(billIds[i]))
                {
                    try
                    {
                        // Finds the bill's customer, so that the next query checks all of that
                        // customer's agreements, not only those linked to this bill through
                        // AgreementPost.
                        sqlComm.CommandText = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlComm.Parameters.Clear();
                        sqlComm.Parameters.AddWithValue("@BillID", billIds[i]);

                        ConnectToDatabase(databaseConnection2).Open();

                        using (SqlDataReader dr = sqlComm.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                dr.Read();

                                tmpCustomerID = dr["CustomerID"].ToString();
                            }
                            else
                            {
                                // No UPDATE has run yet at this stage, so returning here leaves
                                // every bill unchanged.
                                MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                return false;
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        //SQL error
                        SqlExceptionError(ex);

                        update = false;

                        return false;
                    }
                    finally
                    {
                        ConnectToDatabase(databaseConnection2).Close();
                    }

                    try
                    {
                        // Returns every active, non-terminated agreement of the customer, whether
                        // canceled or not. With no rows the bill is left in the array and is
                        // marked later.
                        sqlComm.CommandText = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlComm.Parameters.Clear();
                        sqlComm.Parameters.AddWithValue("@CustomerID", tmpCustomerID);

                        ConnectToDatabase(databaseConnection2).Open();

                        using (SqlDataReader dr = sqlComm.ExecuteReader())
                        {
                            if (dr.HasRows)
                            {
                                while (dr.Read())
                                {
                                    
                                    // Convert.ToDateTime and Convert.ToInt16 work on the string
                                    // form of each column. A DBNull gives an empty string, which
                                    // throws FormatException, and the catch below only handles
                                    // SqlException.
                                    startTime = Convert.ToDateTime(dr["StartDate"].ToString());
                                    // endTime is StartDate plus Length months. With Length 12 it
                                    // is the same day a year later, and a StartDate on the 31st
                                    // with Length 1 lands on the last day of the next month,
                                    // because AddMonths clamps to the month's end.
                                    endTime = startTime.AddMonths(Convert.ToInt16(dr["Length"].ToString()));

                                    // A single agreement whose BillDate is before its own endTime,
                                    // or whose KeepBilling is true, clears the bill. For the bill
                                    // to stay, every returned agreement of the customer must have
                                    // run its full term and must not keep billing.
                                    if (Convert.ToDateTime(dr["BillDate"].ToString()) < endTime || Convert.ToBoolean(dr["KeepBilling"].ToString()) == true)
                                    {
                                        billIds[i] = "";
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        //SQL error
                        SqlExceptionError(ex);

                        update = false;

                        return false;
                    }
                    finally
                    {
                        ConnectToDatabase(databaseConnection2).Close();
                    }
                }                
            }

            // Taken once, so every bill marked in this run gets the same DateModified.
            DateTime tmpModified = DateTime.Now;

            //Uppdatera de fakturorna som har löpt ut med "LastBill = True"
            for (int i = 0; i < billIds.Length; i++)
            {
                if (!string.IsNullOrEmpty(billIds[i]))
                {
                    try
                    {
                        sqlComm.CommandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        sqlComm.Parameters.Clear();
                        sqlComm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tmpModified));
                        // A null UserName is passed as DBNull.Value, so the parameter is still
                        // supplied and the column gets SQL NULL.
                        sqlComm.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlComm.Parameters.AddWithValue("@BillID", billIds[i]);

                        ConnectToDatabase(databaseConnection2).Open();

                        // No LastBill condition here, so a bill already marked is written again
                        // with a new DateModified and UserModified.
                        sqlComm.ExecuteNonQuery();
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        //SQL error
                        SqlExceptionError(ex);

                        update = false;

                        return false;
                    }
                    finally
                    {
                        ConnectToDatabase(databaseConnection2).Close();
                    }

                    // Logged only after the UPDATE returned without an SqlException. A failure
                    // returns first, leaving bills from earlier iterations already marked and
                    // logged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIds[i]);
                }
                
            }

            return true;
        }

        //NY
        //Modifierar för att inkludera samtliga fakturor bundna till kunden
        bool NewUpdateLastBills()
        {
            // Works like the method above, with two differences. Every open bill is a candidate,
            // not only those with agreement posts, and agreements are matched by the bill's
            // CustomerID instead of through AgreementPost.
            bool update = true;

            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = ConnectToDatabase(databaseConnection2);
            sqlComm.CommandType = System.Data.CommandType.Text;

            //Betrakta de senaste fakturorna

            int billRowsCount = 0;

            //Hitta antalet fakturor
            try
            {
                // Counts active, unbilled bills that are neither terminated nor marked Collect,
                // with no agreement join. The fetch below uses the same WHERE, so the array size
                // matches the rows it reads.
                sqlComm.CommandText = string.Format("SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'", this.Name);

                ConnectToDatabase(databaseConnection2).Open();

                using (SqlDataReader dr = sqlComm.ExecuteReader())
                {
                    if (dr.HasRows)
                    {
                        dr.Read();
                        billRowsCount = Convert.ToInt32(dr["COUNT"].ToString());

                    }
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                //SQL error
                SqlExceptionError(ex);

                update = false;

                return false;
            }
            finally
            {
                ConnectToDatabase(databaseConnection2).Close();
            }

            if (billRowsCount == 0) return false;

            //Hämta fakturorna
            string[] billIds = new string[billRowsCount];

            //Initialisera
            for (int i = 0; i < billIds.Length; i++)
            { billIds[i] = ""; }


            //FetchBillIDs
            try
            {
                sqlComm.CommandText = string.Format("SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'", this.Name);

                ConnectToDatabase(databaseConnection2).Open();

                using (SqlDataReader dr = sqlComm.ExecuteReader())
                {
                    billRowsCount = 0;

                    if (dr.HasRows)
                    {
                        while (dr.Read())
                        {
                            billIds[billRowsCount] = dr["BillID"].ToString();

                            billRowsCount++;
                        }

                    }
                }

            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                //SQL error
                SqlExceptionError(ex);

                update = false;

                return false;
            }
            finally
            {
                ConnectToDatabase(databaseConnection2).Close();
            }

            

            //Eliminera alla fakturor som har aktiva avtal

            for (int i = 0; i < billIds.Length; i++)
            {
                try
                {
                    // No Renew condition here. Any active, non-canceled, non-terminated agreement
                    // of the bill's customer drops the bill, so a customer with one running
                    // agreement has none of their bills marked.
                    sqlComm.CommandText = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    sqlComm.Parameters.Clear();
                    sqlComm.Parameters.AddWithValue("@BillID", billIds[i]);

                    ConnectToDatabase(databaseConnection2).Open();

                    using (SqlDataReader dr = sqlComm.ExecuteReader())
                    {
                        if (dr.HasRows)
                        {
                            string tmp = "";

                            while (dr.Read())
                            {
                                tmp = dr["OrderAgreementID"].ToString();

                                // Clearing on the first row is enough, and later rows only clear
                                // it again.
                                billIds[i] = "";

                                

                            }
                        }
                    }

                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    //SQL error
                    SqlExceptionError(ex);

                    update = false;

                    return false;
                }
                finally
                {
                    ConnectToDatabase(databaseConnection2).Close();
                }
            }

            DateTime startTime = DateTime.Now;
            DateTime midPoint = DateTime.Now;
            DateTime endTime = DateTime.Now;

            //Eliminera alla fakturor som inte har löpt ut helt
            for (int i = 0; i < billIds.Length; i++)
            {
                if (!string.IsNullOrEmpty(billIds[i]))
                {
                    
                    try
                    {
                        // An agreement that is active, non-terminated and has Canceled = 'False'
                        // already removed the bill in the previous pass. So for a bill still
                        // present, every row here has a Canceled value other than 'False'.
                        sqlComm.CommandText = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        sqlComm.Parameters.Clear();
                        sqlComm.Parameters.AddWithValue("@BillID", billIds[i]);

                        ConnectToDatabase(databaseConnection2).Open();

                        using (SqlDataReader dr = sqlComm.ExecuteReader())
                        {
                            // With no rows (the customer has no active, non-terminated
                            // agreements), the bill stays and is marked below.
                            if (dr.HasRows)
                            {
                                // The loop stops reading as soon as the bill has been cleared,
                                // because one failing agreement decides the outcome.
                                while (dr.Read() && billIds[i] != "")
                                {
                                    startTime = Convert.ToDateTime(dr["StartDate"].ToString());
                                    endTime = startTime.AddMonths(Convert.ToInt16(dr["Length"].ToString()));

                                    // midPoint is CancelDate plus CancelTime months, computed for
                                    // every row. Both columns must therefore convert even when the
                                    // first test alone would clear the bill, or Convert throws
                                    // FormatException.
                                    midPoint = Convert.ToDateTime(dr["CancelDate"].ToString()).AddMonths(Convert.ToInt16(dr["CancelTime"].ToString()));

                                    // With Length 24, endTime is StartDate plus 24 months, and a
                                    // BillDate one day before that drops the bill.
                                    if (Convert.ToDateTime(dr["BillDate"].ToString()) < endTime)
                                    {
                                        billIds[i] = "";
                                    }

                                    // Even when the term has run out, the bill is kept back while
                                    // the cancellation period reaches past its bill date. Example:
                                    // endTime 2018-05-01, BillDate 2018-05-10 and midPoint
                                    // 2018-06-01 drop the bill. A midPoint of 2018-05-10 would
                                    // keep it.
                                    if (Convert.ToDateTime(dr["BillDate"].ToString()) >= endTime && midPoint > Convert.ToDateTime(dr["BillDate"].ToString()))
                                    {
                                        billIds[i] = "";
                                    }
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        //SQL error
                        SqlExceptionError(ex);

                        update = false;

                        return false;
                    }
                    finally
                    {
                        ConnectToDatabase(databaseConnection2).Close();
                    }
                }                
            }

            DateTime tmpModified = DateTime.Now;

            //Uppdatera de fakturorna som har löpt ut med "LastBill = True"
            for (int i = 0; i < billIds.Length; i++)
            {
                if (!string.IsNullOrEmpty(billIds[i]))
                {
                    try
                    {
                        // The LastBill = 'False' condition leaves bills that are already marked
                        // untouched. The log entry below is still written for every surviving id,
                        // whatever the affected row count.
                        sqlComm.CommandText = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID AND LastBill = 'False'";
                        sqlComm.Parameters.Clear();
                        sqlComm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tmpModified));
                        sqlComm.Parameters.AddWithValue("@UserModified", (object)loggedInUser.UserName ?? DBNull.Value);
                        sqlComm.Parameters.AddWithValue("@BillID", billIds[i]);

                        ConnectToDatabase(databaseConnection2).Open();

                        // Each bill is its own statement with no transaction, so an SqlException
                        // partway leaves the earlier bills marked and logged.
                        sqlComm.ExecuteNonQuery();
                        
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        //SQL error
                        SqlExceptionError(ex);

                        update = false;

                        return false;
                    }
                    finally
                    {
                        ConnectToDatabase(databaseConnection2).Close();
                    }

                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIds[i]);
                }
                
            }

            return true;
        }

        /// <summary>
        /// type serves twice: GetBillAmountArray is called with it, and then it selects the element
        /// to return. It must be a valid index into that array, or the lookup throws
        /// IndexOutOfRangeException.
        /// </summary>
        double GetBillAmount(string billID, short type)
        {
            double[] tmp = GetBillAmountArray(billID, type);

            return tmp[type];
        }
    }
}
