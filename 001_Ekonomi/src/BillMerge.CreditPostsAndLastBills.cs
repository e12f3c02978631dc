/*
 * Reads and updates billing rows in a SQL Server database for the BillMerge form, using the
 * connection returned by ConnectToDatabase(databaseConnection2). Two find-or-create helpers return
 * the ID of an open credit agreement post or credit fee post, inserting a new row when none
 * exists. GetLatestValue reads the largest value of a column. The last-bill routines build an
 * array of candidate bill IDs, blank out entries in successive per-bill query passes, and set
 * LastBill on whatever is left, logging each update. Every query opens the same connection object
 * and closes it in a finally block before the next one starts; an SqlException goes to
 * SqlExceptionError and ends the method with "" or false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Windows;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Security;
using System.Security.Principal;

namespace Ekonomi
{
    public partial class BillMerge : Form
    {
        #region Methods
        #region CreateCreditAgreementPost
        /// <summary>
        /// Returns the ID of an active credit agreement post for agreementPostID whose credit bill
        /// is active and not terminated; otherwise inserts one linked to creditBillID and returns
        /// its new identity. The lookup filters on agreementPostID alone, so a post already
        /// attached to a different open credit bill is returned as is and creditBillID is not used
        /// in that case. Returns "" when either query raises an SqlException.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string functionReturnValue = "";
            // A one-slot array holds the query text; it is overwritten before each command.
            string[] sqlCommandText = new string[1];

            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            // One connection object serves both the lookup and the insert. Each stage opens it
            // just before executing and closes it in finally, so it is closed whenever the next
            // stage opens it.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Connect to the sql database>
            try
            {
                // Check for open credit agreement post
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                // The comma join ties each post to its CreditBill row, so a post counts as open
                // only if the post is Active and its bill is both Active and not Terminated.
                sqlCommandText[0] = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                // Null IDs are sent as empty strings so the parameter always carries a value.
                sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // -> SQL Transaction [OK]

                if (sqlReader.HasRows == true)
                {
                    // Only the first row is read; if several open posts match, the first row the
                    // server returns decides the result.
                    sqlReader.Read();
                    functionReturnValue = sqlReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                // On a lookup error the method returns "" at once and never tries the insert.
                return "";
            }
            finally
            {
                // Closing the connection also ends the open reader, which lets the same connection
                // object be opened again for the insert.
                sqlConnection.Close();
            }

            // An empty result means no open post matched, so a new one is created.
            if (string.IsNullOrEmpty(functionReturnValue))
            {
                // No active credit agreement post was found
                // Create new credit agreement post
                DateTime dt = DateTime.Now;
                // A single timestamp feeds both DateCreated and DateModified, so the new row gets
                // identical values in the two columns.
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlCommandText[0] = "";
                    // The batch inserts the row and then selects @@identity, so ExecuteReader gets
                    // back a one-row result holding the generated key under the alias IdentityNo3.
                    sqlCommandText[0] = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" + 
                        "'True', " +
                        "@CreditBillID, " +
                        "@AgreementPostID, " +
                        "'False', " +
                        "@DateCreated, " +
                        "@DateModified, " +
                        "@UserCreated, " +
                        "@UserModified); select @@identity as IdentityNo3";
                    sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                    // The new post is attached to creditBillID; a null value becomes an empty
                    // string.
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dt));
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt));
                    // The logged-in user's name is stored as both creator and modifier.
                    sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection.Open();

                    SqlDataReader sqlReader;
                    sqlReader = sqlCommand.ExecuteReader();

                    // -> SQL Transaction [OK]

                    if (sqlReader.HasRows == true)
                    {
                        sqlReader.Read();
                        // The new key comes back as text, for example "57", and becomes the return
                        // value.
                        functionReturnValue = sqlReader["IdentityNo3"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    // If the insert fails, the method returns "" and writes no log entry.
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // The log entry is written only after a successful insert. It records an Update
                // against the CreditBill table with creditBillID, not against the new post row.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Holds either the existing post's ID or the newly inserted one.
            return functionReturnValue;
        }
        #endregion

        #region CreateCreditFeePost
        /// <summary>
        /// Follows the same find-or-create steps as CreateCreditAgreementPost, but for credit fee
        /// posts. It returns the ID of an active fee post for feePostID whose credit bill is active
        /// and not terminated, or inserts one for creditBillID and returns its identity, or returns
        /// "" on an SqlException.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string functionReturnValue = "";
            string[] sqlCommandText = new string[1];

            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Connect to the sql database>
            try
            {
                // Check for open credit fee post
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                // An open fee post must be Active itself and belong to a CreditBill that is Active
                // and not Terminated. Matching is on feePostID only.
                sqlCommandText[0] = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // -> SQL Transaction [OK]

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // If several rows match, the first one returned is used.
                    functionReturnValue = sqlReader["CreditFeePostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // No open fee post was found, so the insert runs.
            if (string.IsNullOrEmpty(functionReturnValue))
            {
                // No active credit fee post was found
                // Create new credit fee post
                DateTime dt = DateTime.Now;
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlCommandText[0] = "";
                    // The trailing select @@identity returns the generated key as IdentityNo4,
                    // which is read back below.
                    sqlCommandText[0] = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', " +
                        "@CreditBillID, " +
                        "@FeePostID, " +
                        "'False', " +
                        "@DateCreated, " +
                        "@DateModified, " +
                        "@UserCreated, " +
                        "@UserModified); select @@identity as IdentityNo4";
                    sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dt));
                    sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt));
                    sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection.Open();

                    SqlDataReader sqlReader;
                    sqlReader = sqlCommand.ExecuteReader();

                    // -> SQL Transaction [OK]

                    if (sqlReader.HasRows == true)
                    {
                        sqlReader.Read();
                        // The new CreditFeePost key, as text, becomes the result.
                        functionReturnValue = sqlReader["IdentityNo4"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }

                // The CreditBill row identified by creditBillID is logged as updated, and only
                // when a fee post was inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            // Returns an existing ID, a new ID, or "" if an error path was taken earlier.
            return functionReturnValue;
        }
        #endregion

        #region GetLatestValue
        /// <summary>
        /// Reads column from the row whose ID column equals IDENT_CURRENT(table), the last identity
        /// value generated for that table. It returns the value as text, "0" when no row matches or
        /// the value is empty, and "" on an SqlException. The table, column and ID arguments are
        /// pasted into the SQL text, so they must be names the server accepts.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string[] sqlCommandText = new string[10];

            bool tTrue = true;
            string activeString = "";
            if (searchOnlyActive == tTrue)
            {
                // This starts with AND because it is appended after the WHERE clause. When the
                // newest row is inactive, no row matches and the method returns "0".
                activeString = " AND Active = 'True'";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Connect to the sql database>
            string lastRecord = "";
            try
            {
                SqlCommand sqlCommand;
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                // With table "Bill", column "BillNo", ID "BillID" and searchOnlyActive set, the
                // text becomes "SELECT  BillNo FROM Bill  WHERE BillID = IDENT_CURRENT('Bill')
                // AND Active = 'True'".
                sqlCommandText[0] = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + activeString;
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // -> SQL Transaction [OK]

                // The newly inserted record will be the only record in the search result
                if (sqlReader.HasRows == true)
                {
                    // Every row is read, so if several rows match, the last one read wins.
                    while (sqlReader.Read())
                    {
                        lastRecord = sqlReader[column].ToString();
                    }
                }
                else
                {
                    // "0" is returned both when there is no matching row and when the table has no
                    // identity row at all.
                    lastRecord = "0";
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Check to see if any thing was returned, or it could be:
            // "COLUMN_NAME_ArrivalTime is invalid column name" please note that it could be any column name not just ArrivalTime
            if (string.IsNullOrEmpty(lastRecord))
            {
                // A NULL value reads back as an empty string and is also turned into "0" here.
                lastRecord = "0";
            }

            return lastRecord;
        }

        /// <summary>
        /// Returns the largest value in column, optionally only over Active rows, as text. The
        /// result is "0" when there are no values and "" on an SqlException. The table and column
        /// names are pasted into the SQL text, so they must be valid names.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string[] sqlCommandText = new string[5];

            bool tTrue = true;
            string activeString = "";
            if (searchOnlyActive == tTrue)
            {
                // Here the filter is a complete WHERE clause, because the query has no other
                // condition.
                activeString = " WHERE Active = 'True'";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Connect to the sql database>
            string lastRecord = "";
            try
            {
                SqlCommand sqlCommand;
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                // With table "Bill", column "BillNo" and searchOnlyActive set, the text becomes
                // "SELECT  MAX (BillNo) as MaxValue FROM Bill WHERE Active = 'True'". MAX without
                // GROUP BY always returns one row, and it is NULL when nothing qualifies.
                sqlCommandText[0] = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + activeString;
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // -> SQL Transaction [OK]

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // A NULL maximum reads as "", which is mapped to "0" further down. A numeric
                    // maximum comes back as its text, for example "1042".
                    lastRecord = sqlReader["MaxValue"].ToString();
                }
                else
                {
                    lastRecord = "";
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            // Check to see if any thing was returned, or it could be:
            // "COLUMN_NAME_ArrivalTime is invalid column name" please note that it could be any column name not just ArrivalTime
            if (string.IsNullOrEmpty(lastRecord))
            {
                // Callers therefore see "0" for an empty table or all-NULL values, and "" only
                // when an SqlException occurred.
                lastRecord = "0";
            }

            return lastRecord;
        }
        #endregion

        #region UpdateLastBills
        /// <summary>
        /// Returns true without running any query. The bill-flagging logic lives in
        /// OLD_UpdateLastBills and NewUpdateLastBills.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;
        }
        
        /// <summary>
        /// Sets LastBill on unbilled bills whose agreements have ended, in four passes: list
        /// candidates, drop bills that still have a renewing agreement, drop bills whose customer's
        /// agreements are still running or keep billing, then update and log the rest. Returns
        /// false when there are no candidates, on an SqlException, or when a bill's row is missing;
        /// otherwise returns true.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            string[] sqlCommandText = new string[1];

            bool tTrue = true;

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Connect to the sql database>
            int count = 0;
            try
            {
                SqlCommand sqlCommand;
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                // Candidates are active, unbilled bills linked through an active AgreementPost to
                // an active, non-terminated agreement that is canceled or not renewing and has
                // KeepBilling off. The count is taken over join rows, so a bill with two matching
                // agreement posts is counted twice.
                sqlCommandText[0] = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // -> SQL Transaction [OK]

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // The count sizes the array filled by the next query. That query uses the same
                    // conditions and joins, so it returns the same number of rows, and duplicate
                    // bill IDs take separate slots.
                    count = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // None to find
            if (count == 0)
            {
                // Having no candidates also returns false, the same value as an error.
                return false;
            }

            string[] bill = new string[count];

            // An empty string marks a slot as removed. Every later pass skips or blanks slots with
            // that value.
            for (int i = 0; i <= bill.Length - 1; i++)
            {
                bill[i] = "";
            }

            // There are Bills to check
            try
            {
                SqlCommand sqlCommand;
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                sqlCommandText[0] = "SELECT Bill.BillID FROM Bill, OrderAgreement, AgreementPost WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.BillID = AgreementPost.BillID AND AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.Active = 'True' AND OrderAgreement.Terminated = 'False' AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) AND OrderAgreement.KeepBilling = 'False'";
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                int int1 = 0;
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        // int1 is the write position; the rows fill the array from index 0 in the
                        // order the server returns them.
                        bill[int1] = sqlReader["BillID"].ToString();
                        int1++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Check if any of the Bills are completly replaced
            int i5 = 0;
            // Pass two runs for every slot, including ones that are already blank.
            while (i5 < bill.Length)
            {
                try
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlCommandText[0] = "";
                    // Any active, renewing agreement that is not canceled or terminated and is linked to the
                    // bill through an agreement item removes the bill from the list.
                    sqlCommandText[0] = "SELECT OrderAgreement.OrderAgreementID" + " FROM Bill, OrderAgreement, AgreementPost" + " WHERE Bill.BillID = @BillID" + " AND Bill.BillID = AgreementPost.BillID" + " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID" + " AND OrderAgreement.Active = 'True'" + " AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True'" + " AND OrderAgreement.Terminated = 'False'";
                    sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", bill[i5]);
                    sqlConnection.Open();

                    SqlDataReader sqlReader;
                    sqlReader = sqlCommand.ExecuteReader();

                    // -> SQL Transaction [OK]

                    string orderAgreementID = "";
                    if (sqlReader.HasRows == true)
                    {
                        while (sqlReader.Read())
                        {
                            // Active agreement was found, skip this Bill
                            orderAgreementID = sqlReader["OrderAgreementID"].ToString();
                            // A single matching agreement is enough to blank the slot; any further
                            // rows only repeat the blanking.
                            bill[i5] = "";
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }

                i5++;
            }

            // Check Bills for signed Agreement

            DateTime startDate = DateTime.Now;

            // Get CustomerID for all Bills
            string customerID = "";
            int i1 = 0;
            // Pass three looks only at bills still in the array and compares them with all active,
            // non-terminated agreements of the bill's customer.
            while (i1 < bill.Length)
            {
                if (!string.IsNullOrEmpty(bill[i1]))
                {
                    try
                    {
                        SqlCommand sqlCommand;
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;

                        sqlCommandText[0] = "";
                        sqlCommandText[0] = "SELECT CustomerID FROM Bill WHERE Bill.BillID = @BillID";
                        sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                        sqlCommand.Parameters.AddWithValue("@BillID", bill[i1]);
                        sqlConnection.Open();

                        SqlDataReader sqlReader;
                        sqlReader = sqlCommand.ExecuteReader();

                        // -> SQL Transaction [OK]

                        if (sqlReader.HasRows == true)
                        {
                            sqlReader.Read();
                            customerID = sqlReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill ID with no Bill row stops the whole run: a message box is
                            // shown, false is returned, and no bill gets flagged.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // Use CustomerID to get OrderAgreement
                    try
                    {
                        SqlCommand sqlCommand;
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;

                        sqlCommandText[0] = "";
                        // The query covers every active, non-terminated agreement of the customer,
                        // not only the ones linked to this bill.
                        sqlCommandText[0] = "SELECT StartDate,Length,BillDate,KeepBilling FROM OrderAgreement WHERE CustomerID = @CustomerID AND Active = 'True' AND Terminated = 'False'";
                        sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
                        sqlConnection.Open();

                        SqlDataReader sqlReader;
                        sqlReader = sqlCommand.ExecuteReader();

                        // -> SQL Transaction [OK]

                        // Get EndDate
                        if (sqlReader.HasRows == true)
                        {
                            while (sqlReader.Read())
                            {
                                startDate = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                                // The end date is StartDate plus Length months. A start on the
                                // 31st plus one month lands on the last day of the shorter month,
                                // because AddMonths clamps the day.
                                DateTime endDate = startDate.AddMonths(Convert.ToInt16(sqlReader["Length"].ToString()));
                                // Any single agreement whose BillDate is before its end date, or
                                // that has KeepBilling set, removes the bill. A bill stays only if
                                // every agreement of its customer is past its end and has
                                // KeepBilling off.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString() + "") < endDate || Convert.ToBoolean(sqlReader["KeepBilling"].ToString()) == tTrue)
                                {
                                    bill[i1] = "";
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }

                i1++;
            }

            // One timestamp is shared by every update in this run.
            DateTime dt = DateTime.Now;

            // Mark the remaining Bills as last Bills
            int i2 = 0;
            while (i2 < bill.Length)
            {
                if (!string.IsNullOrEmpty(bill[i2]))
                {
                    try
                    {
                        SqlCommand sqlCommand;
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;

                        sqlCommandText[0] = "";
                        // The update sets LastBill without checking its current value, so a bill
                        // that is already flagged is rewritten. Each update is followed by a log
                        // entry for that bill, written after the connection is closed.
                        sqlCommandText[0] = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID";
                        sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt));
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@BillID", bill[i2]);
                        sqlConnection.Open();

                        int returnValue = sqlCommand.ExecuteNonQuery();

                        // -> SQL Transaction [OK]
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // Write to Log
                    InsertLogEntry(SqlTransactionType.Update, "Bill", bill[i2]);
                }

                i2++;
            }

            // True means the passes completed, even if every slot was blanked and nothing was
            // updated.
            return true;
        }

        /// <summary>
        /// Sets LastBill on bills that are active, unbilled, not terminated and not in collection,
        /// provided their customer has no running agreement. Bills are dropped if the customer has
        /// any active, non-canceled, non-terminated agreement, or if a remaining agreement's bill
        /// date falls before its end date or within its notice period. Returns false when there are
        /// no candidates or on an SqlException, and true otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {
            string[] sqlCommandText = new string[1];

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Connect to the sql database>
            int count = 0;
            try
            {
                SqlCommand sqlCommand;
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                // The candidate set is read from the Bill table alone, so each bill is counted
                // once and the array holds no duplicate IDs.
                sqlCommandText[0] = "SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'" ;
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // -> SQL Transaction [OK]

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    count = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // None to find
            if (count == 0)
            {
                // No candidates gives false, the same value as an error.
                return false;
            }

            string[] bill = new string[count];

            for (int i = 0; i <= bill.Length - 1; i++)
            {
                bill[i] = "";
            }

            // There are Bills to check
            try
            {
                SqlCommand sqlCommand;
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                sqlCommandText[0] = "";
                sqlCommandText[0] = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.Billed = 'False' AND Bill.Terminated = 'False' AND Bill.Collect = 'False'";
                sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                sqlConnection.Open();

                SqlDataReader sqlReader;
                sqlReader = sqlCommand.ExecuteReader();

                // count is reused as the write index. After the loop it equals the number of rows
                // read.
                count = 0;
                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        bill[count] = sqlReader["BillID"].ToString();
                        count++;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Check if any of the Bills are completly replaced
            int i5 = 0;
            while (i5 < bill.Length)
            {
                try
                {
                    SqlCommand sqlCommand;
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    sqlCommandText[0] = "";
                    // Agreements are found through the bill's CustomerID rather than through
                    // agreement posts, and Renew is not checked. Any active agreement of the
                    // customer that is not canceled and not terminated blanks the bill.
                    sqlCommandText[0] = "SELECT OrderAgreement.OrderAgreementID" + " FROM Bill, OrderAgreement" + " WHERE Bill.BillID = @BillID" + " AND Bill.CustomerID = OrderAgreement.CustomerID" + " AND OrderAgreement.Active = 'True'" + " AND OrderAgreement.Canceled = 'False'" + " AND OrderAgreement.Terminated = 'False'";
                    sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                    sqlCommand.Parameters.AddWithValue("@BillID", bill[i5]);
                    sqlConnection.Open();

                    SqlDataReader sqlReader;
                    sqlReader = sqlCommand.ExecuteReader();

                    // -> SQL Transaction [OK]

                    string orderAgreementID = "";
                    if (sqlReader.HasRows == true)
                    {
                        while (sqlReader.Read())
                        {
                            // Active agreement was found, skip this Bill
                            orderAgreementID = sqlReader["OrderAgreementID"].ToString();
                            // Once blanked, the slot is skipped by the remaining passes.
                            bill[i5] = "";
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }

                i5++;
            }

            // Check Bills for signed Agreement

            DateTime startDate = DateTime.Now;

            // By this point, every active, non-terminated agreement of a remaining bill's customer
            // is canceled, because any non-canceled one removed the bill in the previous pass.
            int i1 = 0;
            while (i1 < bill.Length)
            {
                if (!string.IsNullOrEmpty(bill[i1]))
                {
                    // Use CustomerID to get OrderAgreement
                    try
                    {
                        SqlCommand sqlCommand;
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;

                        sqlCommandText[0] = "";
                        // The query returns the dates needed for both checks: the agreement term
                        // from StartDate and Length, and the notice period from CancelDate and
                        // CancelTime.
                        sqlCommandText[0] = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate FROM Bill, OrderAgreement WHERE Bill.BillID = @BillID" + " AND Bill.CustomerID = OrderAgreement.CustomerID" + " AND OrderAgreement.Active = 'True'" + " AND OrderAgreement.Terminated = 'False'";
                        sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                        sqlCommand.Parameters.AddWithValue("@BillID", bill[i1]);
                        sqlConnection.Open();

                        SqlDataReader sqlReader;
                        sqlReader = sqlCommand.ExecuteReader();

                        // -> SQL Transaction [OK]

                        // Get EndDate
                        if (sqlReader.HasRows == true)
                        {
                            // Reading stops as soon as one agreement has blanked the bill.
                            while (sqlReader.Read() && bill[i1] != "")
                            {
                                startDate = Convert.ToDateTime( sqlReader["StartDate"].ToString());
                                DateTime endDate = startDate.AddMonths(Convert.ToInt16(sqlReader["Length"].ToString()));
                                // The notice period ends CancelTime months after CancelDate. For
                                // example, a CancelDate on the 10th with CancelTime 3 ends on the
                                // 10th three months later.
                                DateTime cancelEndDate = Convert.ToDateTime(sqlReader["CancelDate"].ToString()).AddMonths(Convert.ToInt16(sqlReader["CancelTime"].ToString()));
                                // A bill dated before the agreement's end date is not a last bill.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString() + "") < endDate)
                                {
                                    bill[i1] = "";
                                }
                                // A bill past the agreement end is still kept while the notice
                                // period runs beyond the bill date. Only bills past both dates are
                                // flagged.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString() + "") >= endDate && cancelEndDate > Convert.ToDateTime(sqlReader["BillDate"].ToString() + ""))
                                {
                                    bill[i1] = "";
                                }
                            }
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                }

                i1++;
            }

            // One timestamp is shared by every update in this run.
            DateTime dt = DateTime.Now;

            // Mark the remaining Bills as last Bills
            int i2 = 0;
            while (i2 < bill.Length)
            {
                if (!string.IsNullOrEmpty(bill[i2]))
                {
                    try
                    {
                        SqlCommand sqlCommand;
                        sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;

                        sqlCommandText[0] = "";
                        // The extra LastBill = 'False' condition leaves bills that are already
                        // flagged untouched. A log entry for the bill is still written afterwards
                        // in either case.
                        sqlCommandText[0] = "UPDATE Bill SET LastBill = 'True', DateModified = @DateModified, UserModified = @UserModified WHERE BillID = @BillID" + " AND LastBill = 'False'";
                        sqlCommand.CommandText = string.Format(sqlCommandText[0], this.Name);
                        sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt));
                        sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@BillID", bill[i2]);
                        sqlConnection.Open();

                        int returnValue = sqlCommand.ExecuteNonQuery();

                        // -> SQL Transaction [OK]
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return false;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // Write to Log
                    InsertLogEntry(SqlTransactionType.Update, "Bill", bill[i2]);
                }

                i2++;
            }

            // True means the passes completed, whether or not any row was changed.
            return true;
        }
        #endregion

        #region GetBillAmount
        /// <summary>
        /// Calls GetBillAmountArray(billID, type) and uses type both as the argument and as the
        /// index into the result, so type 2 returns element [2]. The returned array must have more
        /// than type elements.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            return GetBillAmountArray(billID, type)[type];
        }
        #endregion
        #endregion
    }
}
