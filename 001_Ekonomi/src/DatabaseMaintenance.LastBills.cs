/*
 * Marks unbilled bills as last bills after narrowing a list of candidate BillIDs through a chain
 * of SQL queries, in two variants that differ in how candidates and agreements are selected. Each
 * variant counts the candidates, sizes a string array to that count, fills it with BillIDs, and
 * then blanks out entries that fail each check in turn; an empty string means "excluded" and later
 * loops skip it. The same SqlConnection from ConnectToDatabase is opened and closed around every
 * single query. The surviving BillIDs are updated with LastBill set and a log entry each. A small
 * helper picks one amount out of the array built by GetBillAmountArray.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;

namespace Ekonomi
{
    public partial class DatabaseMaintenance : Form
    {
        /// <summary>
        /// Returns false when there are no candidates, when any query raises a SqlException, or
        /// when a surviving bill has no Bill row; otherwise true, even if every candidate was
        /// excluded and nothing was updated. No transaction is used, so each update stands on its
        /// own.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // b stays true and is only used in the KeepBilling comparison below, so that test
            // passes when KeepBilling is true.
            bool b = true;

            //sets the connection properties for the database
            SqlConnection sqlconnection = new SqlConnection();
            // The new SqlConnection is replaced by the one ConnectToDatabase returns; that one
            // object is reopened and closed for every query in this method.
            sqlconnection = ConnectToDatabase(databaseConnection2);

            // b_length first holds the row count and is later reused as the write index while the
            // array is filled.
            int b_length = 0;
            try
            {
                // Table get all unbilled bills to a string array for further check
                SqlCommand sqlcommand = new SqlCommand();
                sqlcommand.Connection = sqlconnection;
                sqlcommand.CommandType = CommandType.Text;
                string sql = "";
                // COUNT runs over join rows, so a bill linked to two matching AgreementPost rows
                // counts twice; the BillID query below uses the same WHERE clause so it returns
                // the same number of rows to fill the array.
                sql = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' " +
                "AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND " +
                "AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND " +
                "OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR " +
                "OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";                                                                         

                // The SQL text has no {0} placeholder, so String.Format returns it unchanged and
                // this.Name is not inserted; the same holds for every String.Format call in this
                // document.
                sqlcommand.CommandText = String.Format(sql, this.Name);

                sqlconnection.Open();
                SqlDataReader sqldatareader = sqlcommand.ExecuteReader();
                // A COUNT without GROUP BY always yields one row, so this branch is taken whenever
                // the query succeeds.
                if (sqldatareader.HasRows)
                {
                    sqldatareader.Read();
                    b_length = Convert.ToInt32(sqldatareader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlexception)
            {
                SqlExceptionError(sqlexception);
                return false;
            }
            finally
            {
                sqlconnection.Close();
            }

            // No candidates ends the run with false, the same result the caller gets from a SQL
            // error.
            if (b_length == 0)
            {
                return false;
            }

            // Every slot starts as an empty string, which the later loops read as "excluded", so a
            // slot left unfilled is simply skipped.
            string[] b_string = new string[b_length];
            for (int i = 0; i < b_string.Length; i++)
            {
                b_string[i] = "";
            }

            try
            {
                // Table get all unbilled bills to a string array for further check
                SqlCommand sqlcommand = new SqlCommand();
                sqlcommand.Connection = sqlconnection;
                sqlcommand.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' " +
                "AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND " +
                "AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND " +
                "OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR " +
                "OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";                                                                         

                sqlcommand.CommandText = String.Format(sql, this.Name);

                sqlconnection.Open();
                SqlDataReader sqldatareader = sqlcommand.ExecuteReader();
                // Reset so the count can serve as the next free array index.
                b_length = 0;
                if (sqldatareader.HasRows)
                {
                    while (sqldatareader.Read())
                    {
                        b_string[b_length] = sqldatareader["BillID"].ToString();
                        b_length++;
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                SqlExceptionError(sqlexception);
                return false;
            }
            finally
            {
                sqlconnection.Close();
            }

            // ****** Remove all bills that still have an active, not canceled agreement

            for (int u = 0; u < b_string.Length; u++)
            {
                // Every candidate is checked here; the bill drops out if any agreement linked to
                // it through AgreementPost is active, uncanceled, renewing and unterminated.
                try
                {
                    SqlCommand sqlcommand = new SqlCommand();
                    sqlcommand.Connection = sqlconnection;
                    sqlcommand.CommandType = CommandType.Text;
                    string sql = "";
                    sql = "SELECT OrderAgreement.OrderAgreementID" +
                                        " FROM Bill, OrderAgreement, AgreementPost WHERE" +
                                        " Bill.BillID = @BillID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND" +
                                        " OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    sqlcommand.CommandText = String.Format(sql, this.Name);
                    sqlcommand.Parameters.AddWithValue("@BillID", b_string[u]);

                    sqlconnection.Open();
                    SqlDataReader sqldatareader = sqlcommand.ExecuteReader();
                    string b_customerID = "";
                    if (sqldatareader.HasRows)
                    {
                        while (sqldatareader.Read())
                        {
                            string orderAgreementID = sqldatareader["OrderAgreementID"].ToString();
                            // Any active, renewing, uncancelled, unterminated agreement on the bill removes
                            // it, however many rows come back.
                            b_string[u] = "";
                        }
                    }
                }
                catch (SqlException sqlexception)
                {
                    SqlExceptionError(sqlexception);
                    return false;
                }
                finally
                {
                    sqlconnection.Close();
                }
            }

            // Both dates are overwritten for each agreement row before use; these initial values
            // never reach a decision.
            DateTime dateFrom = DateTime.Now;
            DateTime dateTo = DateTime.Now;

            // Carries the customer found for a bill into the time-limit query for that same bill.
            string customerID2 = "";
            for (int u = 0; u < b_string.Length; u++)
            {

                // Only bills that survived the agreement check go on to the customer and
                // time-limit checks.
                if (!String.IsNullOrEmpty(b_string[u]))
                {

                    //**** Remove the bills of customers which still has time left in the agreement

                    try
                    {
                        SqlCommand sqlcommand = new SqlCommand();
                        sqlcommand.Connection = sqlconnection;
                        sqlcommand.CommandType = CommandType.Text;
                        string sql = "";
                        sql = "SELECT CustomerID" +
                                        " FROM Bill WHERE" +
                                        " Bill.BillID = @BillID";
                        sqlcommand.CommandText = String.Format(sql, this.Name);
                        sqlcommand.Parameters.AddWithValue("@BillID", b_string[u]);

                        sqlconnection.Open();
                        SqlDataReader sqldatareader = sqlcommand.ExecuteReader();


                        // A surviving bill with no Bill row aborts the whole run; since marking
                        // happens in a later loop, no bill has been changed at this point.
                        if (sqldatareader.HasRows)
                        {
                            sqldatareader.Read();
                            customerID2 = sqldatareader["CustomerID"].ToString();

                        }
                        else
                        {
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }                        
                    }
                    catch (SqlException sqlexception)
                    {
                        SqlExceptionError(sqlexception);
                        return false;
                    }
                    finally
                    {
                        sqlconnection.Close();
                    }

                    // ***** Timelimit check for billing
                    
                    try
                    {
                        //check if there is any timelimit for billing this particular agreement
                        SqlCommand sqlcommand = new SqlCommand();
                        sqlcommand.Connection = sqlconnection;
                        sqlcommand.CommandType = CommandType.Text;
                        string sql = "";
                        // This reads every active, unterminated agreement of the customer, not
                        // only those linked to the bill, so any one of them can exclude the bill.
                        sql = "SELECT StartDate,Length,BillDate,KeepBilling" +
                                        " FROM OrderAgreement WHERE" +
                                        " CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlcommand.CommandText = String.Format(sql, this.Name);
                        sqlcommand.Parameters.AddWithValue("@CustomerID", customerID2);

                        sqlconnection.Open();
                        SqlDataReader sqldatareader = sqlcommand.ExecuteReader();

                        if (sqldatareader.HasRows)
                        {
                            while (sqldatareader.Read())
                            {
                                dateFrom = Convert.ToDateTime(sqldatareader["StartDate"].ToString());
                                // The contract end is StartDate plus Length months; AddMonths
                                // clamps the day, so a start on the 31st plus one month into a
                                // 30-day month lands on the 30th. Length must parse as a 16-bit
                                // integer.
                                dateTo = dateFrom.AddMonths(Convert.ToInt16(sqldatareader["Length"].ToString()));
                                DateTime stopDate = dateTo;

                                // The bill is excluded if any of the customer's agreements is
                                // billed before its contract end or has KeepBilling true. Example:
                                // Length 12 and BillDate 5 months after StartDate gives BillDate <
                                // dateTo, so the bill is excluded.
                                if (Convert.ToDateTime(sqldatareader["BillDate"].ToString()) < dateTo || Convert.ToBoolean(sqldatareader["KeepBilling"].ToString()) == b) // if true, then the billing date is lower than the length end date
                                {
                                    b_string[u] = "";
                                }
                                               
                            }
                        }
                        
                       
                    }
                    catch (SqlException sqlexception)
                    {
                        SqlExceptionError(sqlexception);
                        return false;
                    }
                    finally
                    {
                        sqlconnection.Close();
                    }
                    
                }
            }

            
            // One timestamp is taken before the loop and shared by every update in this run.
            DateTime dateModified = DateTime.Now;
            // ***** Mark as lastbilled 
            for (int u = 0; u < b_string.Length; u++)
            {
                if (!String.IsNullOrEmpty(b_string[u]))
                {
                    try
                    {

                        SqlCommand sqlcommand = new SqlCommand();
                        sqlcommand.Connection = sqlconnection;
                        sqlcommand.CommandType = CommandType.Text;
                        string sql = "";
                        // DateModified is concatenated into the text from ConvertToSqlDateTime,
                        // while UserModified and BillID are parameters; a null user name is sent
                        // as an empty string.
                        sql = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(dateModified) + "', UserModified = @UserModified WHERE " +
                        "BillID = @BillID";



                        sqlcommand.CommandText = String.Format(sql, this.Name);
                        sqlcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlcommand.Parameters.AddWithValue("@BillID", b_string[u]);

                        sqlconnection.Open();
                        int noofrows = sqlcommand.ExecuteNonQuery();
                    }
                    catch (SqlException sqlexception)
                    {
                        SqlExceptionError(sqlexception);
                        return false;
                    }
                    finally
                    {
                        sqlconnection.Close();
                    }

                    // Logged only after the update ran without a SqlException; this UPDATE has no
                    // LastBill condition, so a bill already marked is written and logged again.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", b_string[u]);
                }
            }

            return true;
        }

        /// <summary>
        /// Same return rules as the first variant, but candidates come from Bill alone (active,
        /// unbilled, not terminated, not Collect), and agreements are matched through the bill's
        /// CustomerID rather than through AgreementPost.
        /// </summary>
        private bool NewUpdateLastBills()
        {

            //sets the connection properties for the database
            SqlConnection sqlconnection = new SqlConnection();
            sqlconnection = ConnectToDatabase(databaseConnection2);

            int b_length = 0;
            try
            {
                // Table get all unbilled bills to a string array for further check
                SqlCommand sqlcommand = new SqlCommand();
                sqlcommand.Connection = sqlconnection;
                sqlcommand.CommandType = CommandType.Text;
                string sql = "";
                // Counted with the same WHERE clause as the BillID query below, so the array is
                // sized for exactly those rows.
                sql = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                sqlcommand.CommandText = String.Format(sql, this.Name);

                sqlconnection.Open();
                SqlDataReader sqldatareader = sqlcommand.ExecuteReader();
                if (sqldatareader.HasRows)
                {
                    sqldatareader.Read();
                    b_length = Convert.ToInt32(sqldatareader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlexception)
            {
                SqlExceptionError(sqlexception);
                return false;
            }
            finally
            {
                sqlconnection.Close();
            }

            if (b_length == 0)
            {
                return false;
            }

            // Empty slots mean "excluded" for all the loops that follow.
            string[] b_string = new string[b_length];
            for (int i = 0; i < b_string.Length; i++)
            {
                b_string[i] = "";
            }

            try
            {
                // Table get all unbilled bills to a string array for further check
                SqlCommand sqlcommand = new SqlCommand();
                sqlcommand.Connection = sqlconnection;
                sqlcommand.CommandType = CommandType.Text;
                string sql = "";
                sql = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";

                sqlcommand.CommandText = String.Format(sql, this.Name);

                sqlconnection.Open();
                SqlDataReader sqldatareader = sqlcommand.ExecuteReader();
                // Reset so the count can serve as the next free array index.
                b_length = 0;
                if (sqldatareader.HasRows)
                {
                    while (sqldatareader.Read())
                    {
                        b_string[b_length] = sqldatareader["BillID"].ToString();
                        b_length++;
                    }
                }
            }
            catch (SqlException sqlexception)
            {
                SqlExceptionError(sqlexception);
                return false;
            }
            finally
            {
                sqlconnection.Close();
            }

            // ****** Remove all bills that still have an active, not canceled agreement

            // Gets OrderAgreementID
            for (int u = 0; u < b_string.Length; u++)
            {
                // A bill drops out if its customer has any active, uncanceled, unterminated
                // agreement, whatever its Renew flag, so only customers whose active agreements
                // are all canceled or terminated stay in.
                try
                {
                    SqlCommand sqlcommand = new SqlCommand();
                    sqlcommand.Connection = sqlconnection;
                    sqlcommand.CommandType = CommandType.Text;
                    string sql = "";
                    sql = "SELECT OrderAgreement.OrderAgreementID" +
                                        " FROM Bill, OrderAgreement WHERE" +
                                        " Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND" +
                                        " OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    sqlcommand.CommandText = String.Format(sql, this.Name);
                    sqlcommand.Parameters.AddWithValue("@BillID", b_string[u]);

                    sqlconnection.Open();
                    SqlDataReader sqldatareader = sqlcommand.ExecuteReader();
                    string b_customerID = "";
                    if (sqldatareader.HasRows)
                    {
                        while (sqldatareader.Read())
                        {

                            // Only the presence of a row matters here; the value read is an
                            // OrderAgreementID and is not used further.
                            string customerID = sqldatareader["OrderAgreementID"].ToString();
                            b_string[u] = "";
                        }
                    }
                }
                catch (SqlException sqlexception)
                {
                    SqlExceptionError(sqlexception);
                    return false;
                }
                finally
                {
                    sqlconnection.Close();
                }
            }

            DateTime dateFrom = DateTime.Now;
            // Left unassigned because each row assigns it before the comparisons that read it.
            DateTime dateTo;
            DateTime dateTo2 = DateTime.Now;

            // ***** Timelimit check for billing

            for (int u = 0; u < b_string.Length; u++)
            {
                // Only bills that passed the agreement check get the time-limit check.
                if (!String.IsNullOrEmpty(b_string[u]))
                {
                    try
                    {
                        //check if there is any timelimit for billing this particular agreement
                        SqlCommand sqlcommand = new SqlCommand();
                        sqlcommand.Connection = sqlconnection;
                        sqlcommand.CommandType = CommandType.Text;
                        string sql = "";
                        // Canceled agreements are included here, since only they can remain for a
                        // surviving bill's customer; each row supplies both the contract window
                        // and the notice window.
                        sql = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                                    "FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID AND Bill.CustomerID = OrderAgreement.CustomerID AND " +
                                    "OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        sqlcommand.CommandText = String.Format(sql, this.Name);
                        sqlcommand.Parameters.AddWithValue("@BillID", b_string[u]);

                        sqlconnection.Open();
                        SqlDataReader sqldatareader = sqlcommand.ExecuteReader();

                        if (sqldatareader.HasRows)
                        {
                            // Reading stops at the first row that excludes the bill, so the
                            // remaining agreements of that customer are not examined.
                            while (sqldatareader.Read() && b_string[u] != "")
                            {
                                dateFrom = Convert.ToDateTime(sqldatareader["StartDate"].ToString());
                                dateTo = dateFrom.AddMonths(Convert.ToInt16(sqldatareader["Length"].ToString()));                                                            


                                // dateFrom is reused for CancelDate; dateTo2 is CancelDate plus
                                // CancelTime months, the end of the notice period.
                                dateFrom = Convert.ToDateTime(sqldatareader["CancelDate"].ToString());
                                dateTo2 = dateFrom.AddMonths(Convert.ToInt16(sqldatareader["CancelTime"].ToString()));
                                DateTime stopDate = dateTo2;

                                // A BillDate before the contract end means the agreement is still
                                // running at that bill, so the bill is not a last bill.
                                if (Convert.ToDateTime(sqldatareader["BillDate"].ToString()) < dateTo) { // if true, then the billing date is lower than the length end date
                                    b_string[u] = "";
                                }

                                // if true, then the cancelation date is later than the bill date, bills for agreements which bill date is longer than the length date is removed
                                if (Convert.ToDateTime(sqldatareader["BillDate"].ToString()) >= dateTo && dateTo2 > Convert.ToDateTime(sqldatareader["BillDate"].ToString()))
                                {
                                    // Example: Length 12, CancelTime 3, BillDate 14 months after
                                    // StartDate. If CancelDate plus 3 months falls after BillDate,
                                    // the bill is excluded; if it falls on or before BillDate, the
                                    // bill survives. A bill is marked only when every row read has
                                    // BillDate at or past both ends.
                                    b_string[u] = "";
                                }
                            }
                        }


                    }
                    catch (SqlException sqlexception)
                    {
                        SqlExceptionError(sqlexception);
                        return false;
                    }
                    finally
                    {
                        sqlconnection.Close();
                    }
                }
            }

            // One timestamp is taken before the loop and shared by every update in this run.
            DateTime dateModified = DateTime.Now;
            // ***** Mark as lastbilled 
            for (int u = 0; u < b_string.Length; u++)
            {
                if (!String.IsNullOrEmpty(b_string[u]))
                {
                    try
                    {

                        SqlCommand sqlcommand = new SqlCommand();
                        sqlcommand.Connection = sqlconnection;
                        sqlcommand.CommandType = CommandType.Text;
                        string sql = "";
                        // The LastBill = 'False' condition leaves an already marked bill
                        // unchanged; the affected row count is not checked, so the log entry below
                        // is still written for it.
                        sql = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(dateModified) + "', UserModified = @UserModified WHERE " +
                        "BillID = @BillID AND LastBill = 'False'";

                        sqlcommand.CommandText = String.Format(sql, this.Name);
                        sqlcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlcommand.Parameters.AddWithValue("@BillID", b_string[u]);

                        sqlconnection.Open();
                        int noofrows = sqlcommand.ExecuteNonQuery();
                    }
                    catch (SqlException sqlexception)
                    {
                        SqlExceptionError(sqlexception);
                        return false;
                    }
                    finally
                    {
                        sqlconnection.Close();
                    }

                    // Logged after the connection is closed, once per bill whose update did not
                    // throw.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", b_string[u]);
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the amount array for the bill from GetBillAmountArray and returns the element at
        /// position type, so type must be a valid index into that array or an
        /// IndexOutOfRangeException follows.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] s = GetBillAmountArray(billID, type);
            return s[Convert.ToInt16(type)];
        }
    }
}
