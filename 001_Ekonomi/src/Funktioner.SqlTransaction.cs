/*
 * Records a row in SqlTransactionLog for an action on a table row, unless the logged-in user's
 * settings turn logging off for that kind of action. InsertLogEntry maps the enum's numeric value
 * to one of the loggedInUser flags. It then inserts the table name, row ID, action number, current
 * time and user name, and returns the new identity.
 */
namespace Ekonomi
{
    using System;
    using System.Data.SqlClient;

    public partial class VerificationList : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns an empty string when logging is off for the action or the insert raises a
        /// SqlException, and otherwise the identity as text. An empty id is logged as "-1", while a
        /// null id reaches the parameter as an empty string.
        /// </summary>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            if (id == "")
            {
                id = "-1";
            }
            // The enum is converted to its numeric value. Values 1 to 10 each consult one
            // loggedInUser flag, and any other value always logs.
            short transactionType = Convert.ToInt16(sqlTransactionType);
            bool logEnabled;
            switch (transactionType)
            {
                case 1:
                    logEnabled = loggedInUser.LogSelect;
                    break;
                case 2:
                    logEnabled = loggedInUser.LogMultiSelect;
                    break;
                case 3:
                    logEnabled = loggedInUser.LogUpdate;
                    break;
                case 4:
                    logEnabled = loggedInUser.LogMultiUpdate;
                    break;
                case 5:
                    logEnabled = loggedInUser.LogInsert;
                    break;
                case 6:
                    logEnabled = loggedInUser.LogMultiInsert;
                    break;
                case 7:
                    logEnabled = loggedInUser.LogDelete;
                    break;
                case 8:
                    logEnabled = loggedInUser.LogMultiDelete;
                    break;
                case 9:
                    logEnabled = loggedInUser.LogExport;
                    break;
                case 10:
                    logEnabled = loggedInUser.LogPrint;
                    break;
                default:
                    logEnabled = true;
                    break;
            }
            if (!logEnabled)
            {
                return "";
            }
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string identity = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string sql = "";
                // The action number and the timestamp from ConvertToSqlDateTime are spliced into
                // the SQL as quoted literals, while table, ID and user name go in as parameters.
                string[] parts = new string[] { "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '", transactionType.ToString(), "', '", ConvertToSqlDateTime(DateTime.Now), "', @UserName", "); select @@identity as IdentityNo7" };
                sql = string.Concat(parts);
                command.CommandText = string.Format(sql, Name);
                command.Parameters.AddWithValue("@TableName", table ?? "");
                command.Parameters.AddWithValue("@TableID", id ?? "");
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    identity = reader["IdentityNo7"].ToString();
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
            return identity;
        }
    }
}
