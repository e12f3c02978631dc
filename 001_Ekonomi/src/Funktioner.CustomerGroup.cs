/*
 * Reads and writes customer-group membership through the database behind databaseConnection2.
 * GetCustomerGroup returns the IDs of active groups as a string array padded with empty strings.
 * AddCustomerGroup walks such an array up to its first empty entry, creating or reactivating one
 * CustomerGroupPost row per group for a customer and logging each through InsertLogEntry.
 * GetCustomerGroupID maps a group name to its ID. Every statement opens the connection just before
 * it runs and closes it in a finally block, so the same connection can be reopened for the next
 * statement.
 */
namespace Ekonomi
{
    using System.Data.SqlClient;

    public partial class VerificationList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Collects CustomerGroupID values of active groups in reader order. Unused slots stay
        /// empty, so three matching rows give a ten-element array of three IDs followed by seven
        /// empty strings. AddCustomerGroup treats the first empty slot as the end of the list. On a
        /// SqlException the IDs read so far are returned with the same padding.
        /// </summary>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string[] groups = new string[10];
            short position;
            // Pre-filling every slot with an empty string keeps unused entries non-null, which the
            // empty-string end marker relies on.
            for (position = 0; position < groups.Length; position = (short)(position + 1))
            {
                groups[(int)position] = "";
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string sql = "";
                // sqlString is appended verbatim after the Active filter, so it must read as a
                // continuation of the WHERE clause, for example further AND conditions. An empty
                // string selects every active group.
                sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                // The combined text goes through string.Format with the form's Name as argument,
                // so any {0} in sqlString becomes that name and any other braces in it must follow
                // format syntax.
                command.CommandText = string.Format(sql, Name);
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                int index = 0;
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Once all slots are filled, the array is handed to IncreaseStringArray
                        // and replaced by its result before the next ID is stored.
                        if (index >= groups.Length)
                        {
                            groups = IncreaseStringArray(groups, 10);
                        }
                        groups[index] = reader["CustomerGroupID"].ToString();
                        index = index + 1;
                    }
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return groups;
            }
            finally
            {
                connection.Close();
            }
            return groups;
        }

        /// <summary>
        /// Returns the ID of the first group whose Name matches, the string "-1" when no row
        /// matches, and an empty string when the query raises a SqlException, so callers can tell
        /// not-found from failure. A null name is sent as an empty string.
        /// </summary>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string companyID = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string sql = "";
                sql = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                // The query has no placeholders, so string.Format leaves it as written.
                command.CommandText = string.Format(sql, Name);
                command.Parameters.AddWithValue("@Name", name ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    companyID = reader["CustomerGroupID"].ToString();
                }
                else
                {
                    companyID = "-1";
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return companyID;
        }

        /// <summary>
        /// For each group ID in order, looks up the CustomerGroupPost row for that group and
        /// customer. If none exists it inserts an active one, otherwise it sets the found row's
        /// Active to True, so repeated calls do not add a second row for a pair already present. A
        /// null array does nothing.
        /// </summary>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection connection = ConnectToDatabase(databaseConnection2);
                int index = 0;
                // The loop stops at the array's end, at the first empty group ID, or at once when
                // customerID is empty. A null customerID or null group entry is not equal to the
                // empty string, so it does not stop the loop and is sent as an empty-string
                // parameter.
                while (index < customerGroupID.Length && !(customerID == "") && !(customerGroupID[index] == ""))
                {
                    string postID = "";
                    try
                    {
                        SqlCommand selectCommand = new SqlCommand();
                        selectCommand.Connection = connection;
                        selectCommand.CommandType = System.Data.CommandType.Text;
                        string selectSql = "";
                        selectSql = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        selectCommand.CommandText = string.Format(selectSql, Name);
                        selectCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                        selectCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                        // The same connection is opened for each statement and closed in the
                        // matching finally. An SqlConnection cannot be opened while already open,
                        // so each Close must come before the next Open.
                        connection.Open();
                        SqlDataReader reader = selectCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            // postID stays empty when no row exists, which selects the insert path
                            // below.
                            postID = reader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException selectException)
                    {
                        SqlExceptionError(selectException);
                        // A SqlException at any step breaks out of the loop. Groups already
                        // processed keep their rows and log entries, while this group's log entry
                        // and all remaining groups are skipped.
                        break;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    if (postID == "")
                    {
                        try
                        {
                            SqlCommand insertCommand = new SqlCommand();
                            insertCommand.Connection = connection;
                            insertCommand.CommandType = System.Data.CommandType.Text;
                            string insertSql = "";
                            insertSql = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('True', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            insertCommand.CommandText = string.Format(insertSql, Name);
                            insertCommand.Parameters.AddWithValue("@CustomerGroupID", customerGroupID[index] ?? "");
                            insertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                            connection.Open();
                            // The identity row the batch returns is not read here.
                            insertCommand.ExecuteReader();
                        }
                        catch (SqlException insertException)
                        {
                            SqlExceptionError(insertException);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    else
                    {
                        try
                        {
                            SqlCommand updateCommand = new SqlCommand();
                            updateCommand.Connection = connection;
                            updateCommand.CommandType = System.Data.CommandType.Text;
                            string updateSql = "";
                            updateSql = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            updateCommand.CommandText = string.Format(updateSql, Name);
                            updateCommand.Parameters.AddWithValue("@CustomerGroupPostID", postID);
                            connection.Open();
                            updateCommand.ExecuteNonQuery();
                        }
                        catch (SqlException updateException)
                        {
                            SqlExceptionError(updateException);
                            break;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    // Writes one log entry per processed group, all against the customer's ID in
                    // table Customer with SqlTransactionType.Update. InsertLogEntry decides from
                    // the user's settings whether the entry is actually written.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                    index = index + 1;
                }
            }
        }
    }
}
