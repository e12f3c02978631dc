/*
 * Keeps credit link rows and end-of-billing flags in step with the database for the SearchResults
 * form. The two create methods look up an active link for a post on a live credit bill and insert
 * one only when none is found, returning the link's ID. The helpers read the highest value of a
 * column, or its value in the most recently issued identity row. The update routines narrow a list
 * of unpaid bills through successive queries and mark the bills that remain as the last bill. Each
 * query opens the connection from ConnectToDatabase(databaseConnection2) and closes it in a
 * finally block; on a SqlException it passes the error to SqlExceptionError and returns an empty
 * string or false.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlTypes;

namespace Ekonomi
{
    public partial class SearchResults : Form
    {
        #region Create Payment System
        #region New Index Update
        #region Create and Update Credit
        /// <summary>
        /// Returns the ID of an active CreditAgreementPost for agreementPostID, or inserts one
        /// under creditBillID when none exists and returns the new identity. An empty string comes
        /// back when either query throws a SqlException.
        /// </summary>
        private String CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            // Stays empty unless the lookup finds a row, and an empty value after the lookup is
            // what sends control into the insert step below.
            string result = "";
            // One connection object serves both the lookup and the insert: each step opens it just
            // before executing, and the finally block closes it so the next step can open it
            // again.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";
                // The match is on agreementPostID alone, so a link on any active, non-terminated
                // CreditBill counts as existing, whatever creditBillID was passed. Links on
                // inactive or terminated credit bills are ignored, so a new link is inserted for
                // such a post.
                SQLString = "SELECT CreditAgreementPost.CreditAgreementPostID " +
                            "FROM CreditAgreementPost, CreditBill " +
                            "WHERE CreditAgreementPost.Active = 'True' " +
                            "AND CreditAgreementPost.AgreementPostID = @agreementPostID " +
                            "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID " +
                            "AND CreditBill.Active = 'True' " +
                            "AND CreditBill.Terminated = 'False'";

                // The text holds no format placeholders, so String.Format returns it unchanged.
                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                // A null ID is sent as an empty string rather than as a database NULL.
                sqlCommand.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // Only the first row is read, so if several links match, the one the server
                // returns first is used.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    result = sqlReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                // The empty return lets a caller tell a failed lookup apart from a found ID, and
                // the insert is never attempted after a failure.
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // Reached only when the lookup ran without error and found no active link.
            if (String.IsNullOrEmpty(result))
            {
                // A single timestamp is taken so that DateCreated and DateModified get exactly the
                // same value.
                DateTime dt = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;

                    string SQLString = "";
                    // The new link starts active and not terminated. The trailing SELECT
                    // @@identity in the same batch returns the identity just generated, aliased
                    // IdentityNo3 so the reader can fetch it by name.
                    SQLString = "INSERT INTO [CreditAgreementPost] ([Active]," +
                                "[CreditBillID]," +
                                "[AgreementPostID]," +
                                "[Terminated]," +
                                "[DateCreated]," +
                                "[DateModified]," +
                                "[UserCreated]," +
                                "[UserModified]) " +
                                "VALUES('True', " +
                                "@creditBillID, " +
                                "@agreementPostID, " +
                                "'False', " +
                                "@dateCreated, " +
                                "@dateModified, " +
                                "@userCreated, " +
                                "@userModified); select @@identity as IdentityNo3";

                    sqlCommand.CommandText = String.Format(SQLString, this.Name);
                    // creditBillID is used only here, in the insert, since the lookup above does
                    // not filter on it.
                    sqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dt));
                    sqlCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dt));
                    // Both user columns take the logged-in user's name, or an empty string when
                    // that name is null.
                    sqlCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    // The identity row becomes the method's result; for example, an insert that
                    // generated row 42 returns "42".
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        result = sqlReader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    // An insert failure also returns an empty string, so to the caller it looks
                    // the same as a failed lookup.
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // The log entry records an update on the CreditBill, not on the new link row. It
                // is written only when a link was inserted, so finding an existing link logs
                // nothing.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Holds either the existing link's ID or the identity of the link just inserted.
            return result;
        }
        /// <summary>
        /// Same find-or-create flow as CreateCreditAgreementPost, applied to CreditFeePost and
        /// keyed on feePostID, with the new identity read back through the alias IdentityNo4.
        /// </summary>
        private String CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string result = "";
            // Shared by the lookup and the insert, and opened and closed around each of them.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";
                // As with agreement posts, any active fee link on a live credit bill for this
                // feePostID counts as existing, regardless of creditBillID.
                SQLString = "SELECT CreditFeePost.CreditFeePostID " +
                            "FROM CreditFeePost, CreditBill " +
                            "WHERE CreditFeePost.Active = 'True' " +
                            "AND CreditFeePost.FeePostID = @feePostID " +
                            "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID " +
                            "AND CreditBill.Active = 'True' " +
                            "AND CreditBill.Terminated = 'False'";

                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                sqlCommand.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // A match skips the insert and is returned as is.
                    result = sqlReader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // The insert runs only when the lookup succeeded and found no active fee link.
            if (String.IsNullOrEmpty(result))
            {
                // The same instant is used for both the created and the modified stamp.
                DateTime dt = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;

                    string SQLString = "";
                    // The inserted link starts active and not terminated, and the trailing
                    // @@identity select returns its new key in the same round trip.
                    SQLString = "INSERT INTO [CreditFeePost] ([Active]," +
                                "[CreditBillID]," +
                                "[FeePostID]," +
                                "[Terminated]," +
                                "[DateCreated]," +
                                "[DateModified]," +
                                "[UserCreated]," +
                                "[UserModified]) " +
                                "VALUES('True', " +
                                "@creditBillID, " +
                                "@feePostID, " +
                                "'False', " +
                                "@dateCreated, " +
                                "@dateModified, " +
                                "@userCreated, " +
                                "@userModified); select @@identity as IdentityNo4";

                    sqlCommand.CommandText = String.Format(SQLString, this.Name);
                    // The credit bill ID is stored only here; the lookup above matches on the fee
                    // post alone.
                    sqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    sqlCommand.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    sqlCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dt));
                    sqlCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dt));
                    sqlCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                    if (sqlReader.HasRows)
                    {
                        sqlReader.Read();
                        result = sqlReader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException exc)
                {
                    // A failed insert returns an empty string and writes no log entry.
                    SqlExceptionError(exc);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // Logged against the CreditBill, and only when a new fee link was inserted.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return result;
        }
        #endregion
        #region Database Helpers
        /// <summary>
        /// Returns the value of column in the row whose ID column equals IDENT_CURRENT(table),
        /// meaning the row holding the last identity the server issued for that table. It returns
        /// "0" when no row matches or the value is empty, and an empty string on a SqlException.
        /// </summary>
        private String OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            // RequestOnlyActive is a fixed true used for comparison, so the Active filter is added
            // exactly when searchOnlyActive is true.
            bool RequestOnlyActive = true;
            string result = "";
            string Active = "";
            if (searchOnlyActive == RequestOnlyActive)
            {
                // This condition is appended after the IDENT_CURRENT test, so if the latest row is
                // inactive nothing matches and the method returns "0".
                Active = " AND Active = 'True'";
            }
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";
                // Table, column and ID names are pasted into the text because SQL parameters
                // cannot stand for object names; only the table name handed to IDENT_CURRENT
                // travels as a parameter.
                SQLString = "SELECT  " +
                            column + " " +
                            "FROM " +
                            table + " " +
                            " WHERE " +
                            ID + " " +
                            "= IDENT_CURRENT(@table) " + Active;
                

                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                sqlCommand.Parameters.AddWithValue("@table", table ?? "");

                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    // If several rows carry that ID, the loop keeps the value of the last one
                    // read.
                    while (sqlReader.Read())
                    {
                        result = sqlReader[column].ToString();
                    }
                }
                else
                {
                    // No matching row is reported as "0", the same as an empty value further down.
                    result = "0";
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // A NULL column reads as an empty string through ToString, so it also ends up as "0".
            if (String.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }
        /// <summary>
        /// Returns the largest value of column in table as a string, taken over active rows only
        /// when searchOnlyActive is true. It returns "0" when the rows considered are empty or hold
        /// only NULLs, and an empty string on a SqlException.
        /// </summary>
        private String GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool RequestOnlyActive = true;
            string result = "";
            string Active = "";
            if (searchOnlyActive == RequestOnlyActive)
            {
                // Here the filter is a full WHERE clause, because it is the only condition after
                // the table name.
                Active = " WHERE Active = 'True'";
            }
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";
                // Example: with values 3, 7 and 5 where the row holding 7 is inactive, the result
                // is "7" without the filter and "5" with it.
                SQLString = "SELECT  MAX (" +
                            column + ") as MaxValue FROM " +
                            table + Active;

                sqlCommand.CommandText = String.Format(SQLString, this.Name);

                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // An aggregate without GROUP BY always returns one row; over no rows its value is
                // NULL, which reads as an empty string and becomes "0" below.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    result = sqlReader["MaxValue"].ToString();
                }
                else
                {
                    result = "";
                }
            }
            catch (SqlException exc)
            {
                // Unlike the empty-table case, a database failure returns an empty string, not
                // "0".
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (String.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }

        #endregion
        #region Update Unpaid Bills
        /// <summary>
        /// Reports success at once, without querying or changing any bill.
        /// </summary>
        private bool UpdateLastBills()
        {
            return true;


        }
        /// <summary>
        /// Marks as LastBill each unpaid bill that is tied through its agreement posts to an
        /// agreement that is canceled or not renewing and has KeepBilling off, unless the bill
        /// still lies inside some agreement term of its customer. It works in passes over a string
        /// array of bill IDs; setting an entry to an empty string drops that bill from later
        /// passes. It returns false when there are no candidates, on any SqlException, or when a
        /// bill's customer cannot be found, and true otherwise.
        /// </summary>
        private bool OLD_UpdateLastBills()
        {
            // Compared against KeepBilling below; since it is true, it picks out agreements that
            // have KeepBilling set.
            bool RequestOnlyActive = true;
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string[] billIDs = new string[0];
            int billCount = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";


                // The count runs over the same join as the ID query that follows. A bill linked by
                // two matching agreement posts is therefore counted twice and listed twice, and
                // the array size matches the number of rows read.
                SQLString = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                            "FROM Bill, OrderAgreement, AgreementPost " +
                            "WHERE Bill.Active = 'True' " +
                            "AND Bill.Billed = 'False' " +
                            "AND Bill.BillID = AgreementPost.BillID " +
                            "AND AgreementPost.Active = 'True' " +
                            "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False' " +
                            "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                            "AND OrderAgreement.KeepBilling = 'False'";

                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {

                    sqlReader.Read();
                    billCount = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // With no candidate bills, or a count that could not be read, the method returns false
            // before changing anything.
            if (billCount == 0)
            {
                return false;
            }
            // Each slot starts empty, so any entry the second query leaves unfilled is skipped by
            // the later passes.
            billIDs = new string[billCount];
            for (int i = 0; i < billIDs.Length; i++)
            {
                billIDs[i] = "";
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";


                SQLString = "SELECT Bill.BillID " +
                            "FROM Bill, OrderAgreement, AgreementPost " +
                            "WHERE Bill.Active = 'True' " +
                            "AND Bill.Billed = 'False' " +
                            "AND Bill.BillID = AgreementPost.BillID " +
                            "AND AgreementPost.Active = 'True' " +
                            "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                            "AND OrderAgreement.Active = 'True' " +
                            "AND OrderAgreement.Terminated = 'False' " +
                            "AND ( OrderAgreement.Canceled = 'True' OR OrderAgreement.Renew = 'False' ) " +
                            "AND OrderAgreement.KeepBilling = 'False'";

                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // Reused here as the write index while IDs are copied into the array.
                billCount = 0;
                if (sqlReader.HasRows)
                {

                    while (sqlReader.Read())
                    {
                        billIDs[billCount] = sqlReader["BillID"].ToString();
                        billCount++;
                    }
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Pass three runs one query per bill, and any row it finds clears that bill's entry.
            for (int i = 0; i < billIDs.Length; i++)
            {


                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;

                    string SQLString = "";


                    // If any active, renewing, non-cancelled, non-terminated agreement is linked to this
                    // bill through its agreement posts, the bill is cleared from the list.
                    SQLString = "SELECT OrderAgreement.OrderAgreementID " +
                                "FROM Bill, OrderAgreement, AgreementPost " +
                                "WHERE Bill.BillID = @billID " +
                                "AND Bill.BillID = AgreementPost.BillID " +
                                "AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID " +
                                "AND OrderAgreement.Active = 'True' " +
                                "AND OrderAgreement.Canceled = 'False' AND OrderAgreement.Renew = 'True' " +
                                "AND OrderAgreement.Terminated = 'False'";

                    sqlCommand.CommandText = String.Format(SQLString, this.Name);
                    sqlCommand.Parameters.AddWithValue("@billID", billIDs[i] ?? "");
                    connection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                    string orderAgreementID = "";
                    if (sqlReader.HasRows)
                    {
                        while (sqlReader.Read())
                        {
                            orderAgreementID = sqlReader["OrderAgreementID"].ToString();
                            // Any returned agreement is enough to clear the bill; the agreement ID
                            // is only read from the row.
                            billIDs[i] = "";
                        }
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }


            // Both values are overwritten for each agreement row below, where they hold an
            // agreement's start date and the end of its term.
            DateTime now = DateTime.Now;
            DateTime tempday = DateTime.Now;


            string CustomerID = "";

            for (int i = 0; i < billIDs.Length; i++)
            {
                // Bills cleared by earlier passes are skipped here and in the update pass.
                if (!String.IsNullOrEmpty(billIDs[i]))
                {

                    try
                    {

                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string SQLString = "";
                        SQLString = "SELECT CustomerID " +
                                    "FROM Bill " +
                                    "WHERE Bill.BillID = @billID";

                        sqlCommand.CommandText = String.Format(SQLString, this.Name);
                        // The ID is never empty at this point because of the check above.
                        sqlCommand.Parameters.AddWithValue("@billID", billIDs[i]);
                        connection.Open();
                        SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                        if (sqlReader.HasRows)
                        {
                            sqlReader.Read();
                            CustomerID = sqlReader["CustomerID"].ToString();
                        }
                        else
                        {
                            // A bill without a customer row aborts the whole run; since updates
                            // happen only in the last pass, no bill from this run has been flagged
                            // yet.
                            MessageBox.Show("Could not find the selected CustomerID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string SQLString = "";
                        // Every active, non-terminated agreement of the customer is checked, not
                        // only the agreements linked to this bill.
                        SQLString = "SELECT StartDate,Length,BillDate,KeepBilling " +
                                    "FROM OrderAgreement " +
                                    "WHERE CustomerID = @customerID " +
                                    "AND Active = 'True' " +
                                    "AND Terminated = 'False'";

                        sqlCommand.CommandText = String.Format(SQLString, this.Name);
                        sqlCommand.Parameters.AddWithValue("@customerID", CustomerID ?? "");
                        connection.Open();
                        SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                        if (sqlReader.HasRows)
                        {
                            while (sqlReader.Read())
                            {
                                // The term ends StartDate plus Length months after it begins. For
                                // example, a start in month 1 with Length 12 ends in month 13, so
                                // a BillDate in month 6 is inside the term and the bill is
                                // cleared.
                                now = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                                tempday = now.AddMonths(Convert.ToInt16(sqlReader["Length"].ToString()));
                                // KeepBilling set on any of the customer's agreements also keeps
                                // the bill open, regardless of dates.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString()) < tempday || Convert.ToBoolean(sqlReader["KeepBilling"].ToString()) == RequestOnlyActive)
                                {
                                    billIDs[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            // Every bill flagged in this run receives the same modification time.
            now = DateTime.Now;
            int rowsAffected = 0;
            // The final pass sets LastBill on each remaining bill and logs it, with one update and
            // one log entry per bill.
            for (int i = 0; i < billIDs.Length; i++)
            {
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;
                        string SQLString = "";
                        // The update applies whatever the current LastBill value is, so on a rerun
                        // the modified stamp of an already flagged bill moves forward.
                        SQLString = "UPDATE Bill SET LastBill = 'True', DateModified = @dateModified, UserModified = @userModified " +
                                    "WHERE BillID = @billID";
                        sqlCommand.CommandText = String.Format(SQLString, this.Name);
                        sqlCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@billID", billIDs[i]);

                        connection.Open();
                        rowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Logged after the connection is closed, once for every bill that reached this
                    // pass.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[i]);
                }
            }

            return true;
        }
        /// <summary>
        /// Marks as LastBill the unpaid, non-terminated, non-collection bills whose customer has no
        /// active, non-canceled agreement, once the bill date is past the term and the notice
        /// period of each remaining agreement. It uses the same staged array as
        /// OLD_UpdateLastBills, but reaches agreements through Bill.CustomerID instead of agreement
        /// posts. It returns false when there are no candidates or on a SqlException, and true
        /// otherwise.
        /// </summary>
        private bool NewUpdateLastBills()
        {

            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string[] billIDs = new string[0];
            int billCount = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";


                // Candidates come from Bill alone, so each bill is counted and listed exactly
                // once.
                SQLString = "SELECT COUNT (Bill.BillID) AS 'COUNT' " +
                            "FROM Bill " +
                            "WHERE Bill.Active = 'True' " +
                            "AND Bill.Billed = 'False' " +
                            "AND Bill.Terminated = 'False' " +
                            "AND Bill.Collect = 'False'";

                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {

                    sqlReader.Read();
                    billCount = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Zero candidates yields false, the same value a database failure produces.
            if (billCount == 0)
            {
                return false;
            }
            // Every slot starts empty, so an unfilled slot drops out of all later passes.
            billIDs = new string[billCount];
            for (int i = 0; i < billIDs.Length; i++)
            {
                billIDs[i] = "";
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string SQLString = "";


                SQLString = "SELECT Bill.BillID " +
                            "FROM Bill " +
                            "WHERE Bill.Active = 'True' " +
                            "AND Bill.Billed = 'False' " +
                            "AND Bill.Terminated = 'False' " +
                            "AND Bill.Collect = 'False'";

                sqlCommand.CommandText = String.Format(SQLString, this.Name);
                connection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // Reset so it can serve as the write position while the IDs are copied.
                billCount = 0;
                if (sqlReader.HasRows)
                {
                    while (sqlReader.Read())
                    {
                        billIDs[billCount] = sqlReader["BillID"].ToString();
                        billCount++;
                    }
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // Pass three clears a bill when its customer has a single active, non-canceled,
            // non-terminated agreement, whether that agreement renews or not.
            for (int i = 0; i < billIDs.Length; i++)
            {


                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;

                    string SQLString = "";


                    SQLString = "SELECT OrderAgreement.OrderAgreementID " +
                                "FROM Bill, OrderAgreement " +
                                "WHERE Bill.BillID = @billID " +
                                "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                                "AND OrderAgreement.Active = 'True' " +
                                "AND OrderAgreement.Canceled = 'False' " +
                                "AND OrderAgreement.Terminated = 'False'";

                    sqlCommand.CommandText = String.Format(SQLString, this.Name);
                    sqlCommand.Parameters.AddWithValue("@billID", billIDs[i] ?? "");
                    connection.Open();
                    SqlDataReader sqlReader = sqlCommand.ExecuteReader();

                    string orderAgreementID = "";
                    if (sqlReader.HasRows)
                    {
                        while (sqlReader.Read())
                        {
                            orderAgreementID = sqlReader["OrderAgreementID"].ToString();
                            // The first matching agreement clears the entry; further rows change
                            // nothing.
                            billIDs[i] = "";
                        }
                    }
                }
                catch (SqlException exc)
                {
                    SqlExceptionError(exc);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }


            DateTime now = DateTime.Now; //start
            DateTime tempday = DateTime.Now; //start + length
            DateTime tempday2 = DateTime.Now; //cancel date + cancel time

            for (int i = 0; i < billIDs.Length; i++)
            {
                // Only bills whose customer has no live uncanceled agreement reach this check.
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;

                        string SQLString = "";
                        // After pass three, every active, non-terminated agreement of this
                        // customer is a canceled one, so each row here describes a canceled term
                        // and its notice period.
                        SQLString = "SELECT OrderAgreement.StartDate,OrderAgreement.Length,OrderAgreement.BillDate,OrderAgreement.CancelTime,OrderAgreement.CancelDate " +
                                    "FROM Bill, OrderAgreement " +
                                    "WHERE Bill.BillID = @billID " +
                                    "AND Bill.CustomerID = OrderAgreement.CustomerID " +
                                    "AND OrderAgreement.Active = 'True' " +
                                    "AND OrderAgreement.Terminated = 'False'";

                        sqlCommand.CommandText = String.Format(SQLString, this.Name);
                        sqlCommand.Parameters.AddWithValue("@billID", billIDs[i]);
                        connection.Open();
                        SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                        // A customer with no active, non-terminated agreement returns no rows, so
                        // the bill stays in the list and is flagged.
                        if (sqlReader.HasRows)
                        {
                            // Reading stops as soon as one agreement clears the bill, so later
                            // rows cannot bring it back.
                            while (sqlReader.Read() && billIDs[i] != "")
                            {
                                now = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                                tempday = now.AddMonths(Convert.ToInt16(sqlReader["Length"].ToString()));
                                // The notice period ends CancelTime months after CancelDate.
                                tempday2 = Convert.ToDateTime(sqlReader["CancelDate"].ToString()).AddMonths(Convert.ToInt16(sqlReader["CancelTime"].ToString()));
                                // Example: a start in month 0 with Length 12 ends the term at
                                // month 12, so a BillDate at month 6 falls inside it and clears
                                // the bill.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString()) < tempday)
                                {
                                    billIDs[i] = "";
                                }
                                // Once the term is over, the bill still stays open while the
                                // notice end lies beyond its bill date.
                                if (Convert.ToDateTime(sqlReader["BillDate"].ToString()) >= tempday && tempday2 > Convert.ToDateTime(sqlReader["BillDate"].ToString()))
                                {
                                    // Example: with the term ending at month 12 and 3 months'
                                    // notice given at month 10, the notice ends at month 13. A
                                    // BillDate at month 12 is kept open, while one at month 13
                                    // fails the strict comparison and is flagged.
                                    billIDs[i] = "";
                                }
                            }
                        }
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            // One timestamp is shared by all updates in this run.
            now = DateTime.Now;

            int rowsAffected = 0;

            for (int i = 0; i < billIDs.Length; i++)
            {
                if (!String.IsNullOrEmpty(billIDs[i]))
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = connection;
                        sqlCommand.CommandType = CommandType.Text;
                        string SQLString = "";
                        // The LastBill = 'False' condition means a rerun leaves already flagged
                        // bills and their modification stamps untouched.
                        SQLString = "UPDATE Bill SET LastBill = 'True', DateModified = @dateModified, UserModified = @userModified " +
                                    "WHERE BillID = @billID AND LastBill = 'False'";
                        sqlCommand.CommandText = String.Format(SQLString, this.Name);
                        sqlCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
                        sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                        sqlCommand.Parameters.AddWithValue("@billID", billIDs[i]);

                        connection.Open();
                        rowsAffected = sqlCommand.ExecuteNonQuery();
                    }
                    catch (SqlException exc)
                    {
                        SqlExceptionError(exc);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // The log entry is written even when the update matched no row because the
                    // bill was already flagged.
                    InsertLogEntry(SqlTransactionType.Update, "Bill", billIDs[i]);
                }
            }

            return true;
        }

        #endregion
         
        #endregion

        #region Update Changes
        /// <summary>
        /// Returns one amount for a bill. GetBillAmountArray builds an array of amounts and type
        /// picks the slot, so type must be a valid index into that array or the indexer throws
        /// IndexOutOfRangeException.
        /// </summary>
        private double GetBillAmount(string billID, short type)
        {
            double[] values = GetBillAmountArray(billID, type);
            return values[type];
        }
        #endregion
        #endregion
    }
}
