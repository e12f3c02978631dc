/*
 * Links credit bills to agreement posts and fee posts, reads a highest or most recent column value
 * from a table, and flags unbilled bills as last bills. Each method gets its connection from
 * ConnectToDatabase and opens it for one command at a time, closing it in a finally block, so the
 * same connection object is reopened for each query. On SqlException they pass the exception to
 * SqlExceptionError and return an empty string or false. The last-bill methods work in stages:
 * count candidate bills, fill an array of that size with their IDs, blank out the IDs that fail
 * each check, then update and log only the IDs still non-empty.
 */
using System;
using System.Data;
using System.Net.Mail;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class CustomerTransaction : Form
    {

        #region Database Connection Strings

        #endregion

        /// <summary>
        /// Connects a credit bill to an agreement post, unless an active connection already exists.
        /// </summary>
        /// <param name="creditBillID"></param>
        /// <param name="agreementPostID"></param>
        /// <returns></returns>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            // Stays empty until the lookup or the insert yields an ID; an empty return means a SQL
            // error or an insert that produced no row.
            string resultID = "";
            SqlConnection con = new SqlConnection();
            // The new SqlConnection is replaced by the one ConnectToDatabase returns; this one
            // object is opened and closed once for the lookup and again for the insert.
            con = ConnectToDatabase(databaseConnection2);
            DateTime now;
            string query;
            try
            {
                SqlCommand selectCreditAgreementPost = new SqlCommand();
                selectCreditAgreementPost.Connection = con;
                selectCreditAgreementPost.CommandType = CommandType.Text;
                query = "";
                // Matches on the agreement post only, not on creditBillID, so an agreement post
                // already linked to any active, unterminated credit bill counts as linked and that
                // existing link's ID is returned.
                query = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCreditAgreementPost.CommandText = String.Format(query, this.Name);
                // A null ID is sent as an empty string, because a parameter added with a null
                // value is treated as not supplied and the command would fail.
                selectCreditAgreementPost.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                con.Open();
                SqlDataReader idReader = selectCreditAgreementPost.ExecuteReader();
                // Only the first matching row is read; if several active links exist, which ID
                // comes back depends on the order SQL Server returns them.
                if (idReader.HasRows)
                {
                    idReader.Read();
                    resultID = idReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // Returning here skips the insert, so a failed lookup never adds a second link.
                return "";
            }
            finally
            {
                con.Close();
            }
            // The insert runs only when no active link was found; when one exists its ID is
            // returned as it is and no log entry is written.
            if (String.IsNullOrEmpty(resultID))
            {
                // One timestamp is taken so DateCreated and DateModified hold the same value.
                now = DateTime.Now;
                try
                {
                    SqlCommand insertCreditAgreementPost = new SqlCommand();
                    insertCreditAgreementPost.Connection = con;
                    insertCreditAgreementPost.CommandType = CommandType.Text;
                    query = "";
                    // The batch ends with select @@identity, so the same ExecuteReader call
                    // returns the new row's identity in column IdentityNo3; @userName fills both
                    // UserCreated and UserModified.
                    query = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @creditBillID, @agreementPostID, '" + "False" + "', '" + ConvertToSqlDateTime(now) + "', '" + ConvertToSqlDateTime(now) + "', @userName, @userName); select @@identity as IdentityNo3";
                    insertCreditAgreementPost.CommandText = String.Format(query, this.Name);
                    insertCreditAgreementPost.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    insertCreditAgreementPost.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    insertCreditAgreementPost.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                    con.Open();
                    SqlDataReader idReader = insertCreditAgreementPost.ExecuteReader();
                    if (idReader.HasRows)
                    {
                        idReader.Read();
                        // The identity comes back as a string, for example "57", which is what the
                        // caller receives.
                        resultID = idReader["IdentityNo3"].ToString();
                    }

                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // Logged against the CreditBill table and creditBillID rather than the new link
                // row; it is reached only after a successful insert, since a failure returns
                // earlier.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return resultID;
        }

        /// <summary>
        /// Works like CreateCreditAgreementPost, but for fee posts: it returns the ID of an active
        /// link whose credit bill is active and not terminated, or inserts a new CreditFeePost row
        /// and returns its identity. Like CreateCreditAgreementPost, it writes a CreditBill log
        /// entry only when it inserts, and it returns an empty string on a SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string resultID = "";
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            DateTime now;
            string query;
            try
            {
                SqlCommand selectCreditFeePost = new SqlCommand();
                selectCreditFeePost.Connection = con;
                selectCreditFeePost.CommandType = CommandType.Text;
                query = "";
                // As with agreement posts, only feePostID is matched, so a fee post already tied
                // to any live credit bill is not linked again to creditBillID.
                query = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCreditFeePost.CommandText = String.Format(query, this.Name);
                selectCreditFeePost.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                con.Open();
                SqlDataReader idReader = selectCreditFeePost.ExecuteReader();
                if (idReader.HasRows)
                {
                    idReader.Read();
                    // Only the first matching row's ID is kept.
                    resultID = idReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }
            // An empty result means no live link was found, so a new link row is created.
            if (String.IsNullOrEmpty(resultID))
            {
                now = DateTime.Now;
                try
                {
                    SqlCommand insertCreditFeePost = new SqlCommand();
                    insertCreditFeePost.Connection = con;
                    insertCreditFeePost.CommandType = CommandType.Text;
                    query = "";
                    // The identity is returned in column IdentityNo4 by the trailing select
                    // @@identity in the same batch.
                    query = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @creditBillID, @feePostID, '" + "False" + "', '" + ConvertToSqlDateTime(now) + "', '" + ConvertToSqlDateTime(now) + "', @userName, @userName); select @@identity as IdentityNo4";
                    insertCreditFeePost.CommandText = String.Format(query, this.Name);
                    insertCreditFeePost.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    insertCreditFeePost.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    insertCreditFeePost.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                    con.Open();
                    SqlDataReader idReader = insertCreditFeePost.ExecuteReader();
                    if (idReader.HasRows)
                    {
                        idReader.Read();
                        resultID = idReader["IdentityNo4"].ToString();
                    }

                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    // A failed insert returns before the log entry, so nothing is logged for it.
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // The log entry names the credit bill, not the CreditFeePost row.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return resultID;
        }
        /// <summary>
        /// OLD METHOD
        /// Search the table for a corresponding value in the specified column. Return this value
        /// </summary>
        /// <param name="table">Table to look in</param>
        /// <param name="column">Desired column</param>
        /// <param name="ID">Identification column marker (Used to only look at the value, and not the name)</param>
        /// <param name="searchOnlyActive">True if only active</param>
        /// <returns></returns>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string result = "";
            // A local flag holding true, used only in the comparison below.
            bool True = true;
            string active = "";
            if (searchOnlyActive == True)
            {
                // Appended after the identity test with AND, so inactive rows are skipped when
                // searchOnlyActive is true.
                active = " AND Active = 'True'";
            }
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            result = "";
            string query;
            try
            {
                SqlCommand selectMyID = new SqlCommand();
                selectMyID.Connection = con;
                selectMyID.CommandType = CommandType.Text;
                query = "";
                // Selects the row whose ID column equals IDENT_CURRENT(table), the last identity
                // value generated for that table. Table, column and ID are placed straight into
                // the SQL text, so they must be valid SQL Server identifiers.
                query = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + active + "";
                selectMyID.CommandText = String.Format(query, this.Name);
                con.Open();
                SqlDataReader myIDReader = selectMyID.ExecuteReader();
                if (myIDReader.HasRows == true)
                {
                    // If several rows share that ID value, the loop keeps the value from the last
                    // row read.
                    while (myIDReader.Read())
                    {
                        result = myIDReader[column].ToString();
                    }
                }
                else
                {
                    // No row means the newest identity row was removed or, with searchOnlyActive,
                    // is inactive; "0" is returned in that case.
                    result = "0";
                }


            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A SQL error returns "" rather than "0", so callers can tell a failure apart from
                // an empty result.
                return "";
            }
            finally
            {
                con.Close();
            }
            if (String.IsNullOrEmpty(result))
            {
                // A NULL column value reads back as "", which is also turned into "0".
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// Search the table for a corresponding value in the specified column. Return this value
        /// </summary>
        /// <param name="table">Table to look in</param>
        /// <param name="column">Desired column</param>
        /// <param name="ID">Identification column marker (Used to only look at the value, and not the name)</param>
        /// <param name="searchOnlyActive">True if only active</param>
        /// <returns></returns>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string result = "";
            bool True = true;
            string active = "";
            if (searchOnlyActive == True)
            {
                // Starts with WHERE because this query has no other condition.
                active = " WHERE Active = 'True'";
            }
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            result = "";
            string query;
            try
            {
                SqlCommand selectMyID = new SqlCommand();
                selectMyID.Connection = con;
                selectMyID.CommandType = CommandType.Text;
                query = "";
                // MAX over the whole table, or over active rows only. For column values 3, 7 and 5
                // the result is "7". On a text column MAX compares strings, so "9" beats "10".
                query = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + " " + active + "";
                selectMyID.CommandText = String.Format(query, this.Name);
                con.Open();
                SqlDataReader myIDReader = selectMyID.ExecuteReader();
                // An aggregate without GROUP BY returns one row even on an empty table, so this
                // branch is taken with a NULL MaxValue.
                if (myIDReader.HasRows == true)
                {
                    myIDReader.Read();
                    // A NULL MAX reads back as "", which the check below turns into "0".
                    result = myIDReader["MaxValue"].ToString();
                }
                else
                {
                    result = "";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A SQL error returns "", the only case where this method does not return a number
                // string.
                return "";
            }
            finally
            {
                con.Close();
            }
            if (String.IsNullOrEmpty(result))
            {
                // For example, an empty table or no active rows gives "0".
                result = "0";
            }
            return result;
        }

        /// <summary>
        /// Disabled method that reports success without updating any bills.
        /// </summary>
        /// <returns></returns>
        private bool UpdateLastBills()
        {
            // Callers receive true, and the body runs no query or update.
            return true;
        }

        /// <summary>
        /// Flags bills as LastBill when they are active and unbilled and tied through agreement
        /// posts to an agreement that is cancelled or not renewing. A bill is then dropped if any
        /// of its agreements still renews, or if the customer's agreements have not reached the end
        /// of their term or keep billing. Returns false on a SQL error, on a missing customer, or
        /// when there are no candidates.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            bool True = true;
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            int count = 0;
            try
            {
                SqlCommand countCommand = new SqlCommand();
                countCommand.Connection = con;
                countCommand.CommandType = CommandType.Text;
                string queryCountCommand = "";
                // Counts join rows, not distinct bills, so a bill with two matching agreement
                // posts is counted twice; the array below is sized to match.
                queryCountCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                countCommand.CommandText = String.Format(queryCountCommand, this.Name);
                con.Open();
                SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows == true)
                {
                    countReader.Read();
                    count = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;

            }
            finally
            {
                con.Close();
            }
            if (count == 0)
            {
                // False here means there was nothing to process, not only an error.
                return false;
            }

            // Every slot starts as "", the marker the later stages use for a bill that has been
            // ruled out.
            string[] billID = new string[count];
            for (int i = 0; i < billID.Length; i++)
            {
                billID[i] = "";
            }

            try
            {
                SqlCommand controlCommand = new SqlCommand();
                controlCommand.Connection = con;
                controlCommand.CommandType = CommandType.Text;
                string queryControlCommand = "";
                // Uses the same filter as the count, so the rows fill the array slot by slot; the
                // same bill ID can occupy several slots.
                queryControlCommand = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                controlCommand.CommandText = String.Format(queryControlCommand, this.Name);
                con.Open();
                SqlDataReader controlReader = controlCommand.ExecuteReader();
                // count is reused as the write index into the array.
                count = 0;
                if (controlReader.HasRows == true)
                {
                    while (controlReader.Read())
                    {
                        billID[count] = controlReader["BillID"].ToString();
                        count = count + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;

            }
            finally
            {
                con.Close();
            }

            // Clears a bill when any of its agreement posts still points to an active,
            // renewing, uncancelled, unterminated agreement. Such a bill is not a last bill.
            for (int i = 0; i < billID.Length; i++)
            {
                try
                {
                    SqlCommand secondControlCommand = new SqlCommand();
                    secondControlCommand.Connection = con;
                    secondControlCommand.CommandType = CommandType.Text;
                    string querySecondControlCommand = "";
                    querySecondControlCommand = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.BillID = @billID AND Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' AND OrderAgreement.Terminated = 'False'";
                    secondControlCommand.CommandText = String.Format(querySecondControlCommand, this.Name);
                    // Slots are queried even when already blank; an empty ID matches no bill and
                    // leaves the slot as it is.
                    secondControlCommand.Parameters.AddWithValue("@billID", billID[i] ?? "");
                    con.Open();
                    SqlDataReader secondControlReader = secondControlCommand.ExecuteReader();
                    string orderAgreementID = "";
                    bool anyPropagation = true;
                    if (secondControlReader.HasRows == true)
                    {
                        while (secondControlReader.Read())
                        {
                            orderAgreementID = secondControlReader["OrderAgreementID"].ToString();
                            // One matching agreement is enough to rule the bill out.
                            billID[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;

                }
                finally
                {
                    con.Close();
                }
            }
            DateTime startDate;
            DateTime oneMonth = DateTime.Now;
            DateTime billDate = DateTime.Now;
            string customerid = "";
            // Third stage: compares the bill's date against the term of each of the customer's
            // agreements.
            for (int i = 0; i < billID.Length; i++)
            {
                if (!String.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand controlCustomerID = new SqlCommand();
                        controlCustomerID.Connection = con;
                        controlCustomerID.CommandType = CommandType.Text;
                        string queryControlCustomerID = "";
                        // The customer is read from the bill itself so that all of that customer's
                        // agreements can be checked next.
                        queryControlCustomerID = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @billID";
                        controlCustomerID.CommandText = String.Format(queryControlCustomerID, this.Name);
                        controlCustomerID.Parameters.AddWithValue("@billID", billID[i]);
                        con.Open();
                        SqlDataReader controlCustomerIDReader = controlCustomerID.ExecuteReader();
                        if (controlCustomerIDReader.HasRows == true)
                        {
                            controlCustomerIDReader.Read();
                            customerid = controlCustomerIDReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill with no customer row stops the whole run; no bill has been
                            // updated yet at this stage.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;

                    }
                    finally
                    {
                        con.Close();
                    }

                    try
                    {
                        SqlCommand checkCommand = new SqlCommand();
                        checkCommand.Connection = con;
                        checkCommand.CommandType = CommandType.Text;
                        string queryCheckCommand = "";
                        // Reads every active, unterminated agreement of the customer, not only the
                        // ones linked to this bill.
                        queryCheckCommand = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @customerID AND Active = 'True' AND Terminated = 'False'";
                        checkCommand.CommandText = String.Format(queryCheckCommand, this.Name);
                        checkCommand.Parameters.AddWithValue("@customerID", customerid ?? "");
                        con.Open();
                        SqlDataReader checkReader = checkCommand.ExecuteReader();
                        if (checkReader.HasRows == true)
                        {
                            while (checkReader.Read())
                            {
                                // The term ends at StartDate plus Length months. With Length 12
                                // and a start at month 0, the term ends at month 12, so a BillDate
                                // at month 11 clears the bill.
                                startDate = Convert.ToDateTime(checkReader["StartDate"].ToString());
                                // Length is converted to a 16-bit integer, so it must be a whole
                                // number that fits that range.
                                oneMonth = startDate.AddMonths(Convert.ToInt16(checkReader["Length"].ToString()));
                                // A single agreement that is still within its term or has
                                // KeepBilling set is enough to clear the bill.
                                if (Convert.ToDateTime(checkReader["BillDate"].ToString()) < oneMonth || Convert.ToBoolean(checkReader["KeepBilling"].ToString()) == True)
                                {
                                    billID[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;

                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            DateTime now = DateTime.Now;
            int update;
            string query;
            for (int r = 0; r < billID.Length; r++)
            {
                if (!String.IsNullOrEmpty(billID[r]))
                {
                    try
                    {
                        SqlCommand updateCommand = new SqlCommand();
                        updateCommand.Connection = con;
                        updateCommand.CommandType = CommandType.Text;
                        query = "";
                        // DateModified is written from the timestamp taken before the loop, so
                        // every bill updated in one run gets the same time.
                        query = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = @userName WHERE BillID = @billID";
                        updateCommand.CommandText = String.Format(query, this.Name);
                        updateCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        updateCommand.Parameters.AddWithValue("@billID", billID[r]);

                        con.Open();

                        update = updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }
                    // Logged after each update; a bill ID held in two slots is updated and logged
                    // twice.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[r]);
                }
            }
            // True once every remaining bill has been updated, including the case where none were
            // left.
            return true;
        }

        /// <summary>
        /// Flags active, unbilled, unterminated, non-collect bills as LastBill when the bill's
        /// customer has no active uncancelled agreement and every one of the customer's active
        /// agreements has reached both its term end and its cancellation end by the bill date.
        /// Candidates are matched to agreements through the customer, not through agreement posts.
        /// Returns false on a SQL error or when there are no candidates.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);
            int count = 0;
            try
            {
                SqlCommand countCommand = new SqlCommand();
                countCommand.Connection = con;
                countCommand.CommandType = CommandType.Text;
                string queryCountCommand = "";
                // No join here, so each bill is counted once and each ID fills exactly one slot.
                queryCountCommand = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                countCommand.CommandText = String.Format(queryCountCommand, this.Name);
                con.Open();
                SqlDataReader countReader = countCommand.ExecuteReader();
                if (countReader.HasRows == true)
                {
                    countReader.Read();
                    count = Convert.ToInt32(countReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;

            }
            finally
            {
                con.Close();
            }
            if (count == 0)
            {
                return false;
            }

            string[] billID = new string[count];
            for (int i = 0; i < billID.Length; i++)
            {
                billID[i] = "";
            }

            try
            {
                SqlCommand controlCommand = new SqlCommand();
                controlCommand.Connection = con;
                controlCommand.CommandType = CommandType.Text;
                string queryControlCommand = "";
                // The same filter as the count, so the reads fill the array in order.
                queryControlCommand = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                controlCommand.CommandText = String.Format(queryControlCommand, this.Name);
                con.Open();
                SqlDataReader controlReader = controlCommand.ExecuteReader();
                // count is reset and used as the write index.
                count = 0;
                if (controlReader.HasRows == true)
                {
                    while (controlReader.Read())
                    {
                        billID[count] = controlReader["BillID"].ToString();
                        count = count + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;

            }
            finally
            {
                con.Close();
            }

            for (int i = 0; i < billID.Length; i++)
            {
                try
                {
                    SqlCommand secondControlCommand = new SqlCommand();
                    secondControlCommand.Connection = con;
                    secondControlCommand.CommandType = CommandType.Text;
                    string querySecondControlCommand = "";
                    // Any active, uncancelled, unterminated agreement of the customer rules the
                    // bill out, whether or not it renews.
                    querySecondControlCommand = "SELECT OrderAgreement.OrderAgreementID FROM Bill, OrderAgreement WHERE Bill.BillID = @billID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Terminated = 'False'";
                    secondControlCommand.CommandText = String.Format(querySecondControlCommand, this.Name);
                    secondControlCommand.Parameters.AddWithValue("@billID", billID[i] ?? "");
                    con.Open();
                    SqlDataReader secondControlReader = secondControlCommand.ExecuteReader();
                    string orderAgreementID = "";
                    bool anyPropagation = true;
                    if (secondControlReader.HasRows == true)
                    {
                        while (secondControlReader.Read())
                        {
                            orderAgreementID = secondControlReader["OrderAgreementID"].ToString();
                            // A single row is enough; later rows only repeat the blanking.
                            billID[i] = "";
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;

                }
                finally
                {
                    con.Close();
                }
            }
            DateTime startDate;
            DateTime endDate;
            DateTime oneMonth = DateTime.Now;
            DateTime canceledMonth = DateTime.Now;
            DateTime billDate = DateTime.Now;
            DateTime cancelDate = DateTime.Now;

            for (int i = 0; i < billID.Length; i++)
            {

                if (!String.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand checkCommand = new SqlCommand();
                        checkCommand.Connection = con;
                        checkCommand.CommandType = CommandType.Text;
                        string queryCheckCommand = "";
                        // Reached only for bills whose customer has no uncancelled active
                        // agreement, so the rows read here are the customer's cancelled active
                        // agreements and carry the cancellation fields.
                        queryCheckCommand = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @billID AND Bill.CustomerID = OrderAgreement.CustomerID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False'";
                        checkCommand.CommandText = String.Format(queryCheckCommand, this.Name);
                        checkCommand.Parameters.AddWithValue("@billID", billID[i]);
                        con.Open();
                        SqlDataReader checkReader = checkCommand.ExecuteReader();
                        if (checkReader.HasRows == true)
                        {
                            // Stops reading agreements as soon as one of them has cleared the
                            // bill.
                            while (checkReader.Read() && billID[i] != "")
                            {
                                startDate = Convert.ToDateTime(checkReader["StartDate"].ToString());
                                // The term ends at StartDate plus Length months; endDate holds the
                                // same value.
                                oneMonth = startDate.AddMonths(Convert.ToInt16(checkReader["Length"].ToString()));
                                endDate = oneMonth;
                                cancelDate = Convert.ToDateTime(checkReader["CancelDate"].ToString());
                                // The cancellation takes effect CancelTime months after
                                // CancelDate.
                                canceledMonth = cancelDate.AddMonths(Convert.ToInt16(checkReader["CancelTime"].ToString()));
                                // A bill dated before the term end is inside the term and is not
                                // the last bill.
                                if (Convert.ToDateTime(checkReader["BillDate"].ToString()) < oneMonth)
                                {
                                    billID[i] = "";
                                }
                                // A bill dated after the term is still not the last bill if the
                                // cancellation notice runs past its bill date. With Length 12 and
                                // an effective cancel end at month 13, a bill at month 12 is cleared.
                                if (Convert.ToDateTime(checkReader["BillDate"].ToString()) >= oneMonth && canceledMonth > Convert.ToDateTime(checkReader["BillDate"].ToString()))
                                {
                                    billID[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }
                }
            }
            DateTime now = DateTime.Now;
            int update;
            string query;
            for (int i = 0; i < billID.Length; i++)
            {
                if (!String.IsNullOrEmpty(billID[i]))
                {
                    try
                    {
                        SqlCommand updateCommand = new SqlCommand();
                        updateCommand.Connection = con;
                        updateCommand.CommandType = CommandType.Text;
                        query = "";
                        // The LastBill = 'False' condition leaves bills that are already flagged
                        // unchanged; such an update affects 0 rows.
                        query = "UPDATE Bill SET LastBill = 'True', DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = @userName WHERE BillID = @billID AND LastBill = 'False'";
                        updateCommand.CommandText = String.Format(query, this.Name);
                        updateCommand.Parameters.AddWithValue("@userName", loggedInUser.UserName ?? "");
                        updateCommand.Parameters.AddWithValue("@billID", billID[i]);

                        con.Open();

                        update = updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        con.Close();
                    }

                    // The log entry is written for every bill ID reaching this point, whether or
                    // not the update changed a row.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billID[i]);
                }
            }
            return true;
        }
        /// <summary>
        /// The amount array for the bill is built for the given type, and the element at index type
        /// is returned. For example, type 2 returns element 2, so type must be non-negative and
        /// less than the array's length.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return (GetBillAmountArray(billID, type))[type];
        }
    }
}
