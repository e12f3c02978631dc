/*
 * Writes free-text entries to the Log table, stamping each with the current time and the logged-in
 * user, and returns the new row's identity. LimitLogFieldLength first trims the title and the text
 * to the lengths passed here.
 */
namespace Ekonomi
{
    using System;
    using System.Data.SqlClient;

    public partial class VerificationList : System.Windows.Forms.Form
    {
        private string LogSaveNew(string title, string text)
        {
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string identity = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                // The timestamp from ConvertToSqlDateTime is spliced into the SQL between quotes,
                // while title, text and user name go in as parameters.
                string[] parts = new string[] { "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '", ConvertToSqlDateTime(DateTime.Now), "', @UserCreated); select @@identity as IdentityNo5" };
                string sql = "";
                sql = string.Concat(parts);
                command.CommandText = string.Format(sql, Name);
                command.Parameters.AddWithValue("@Title", LimitLogFieldLength(title, 50));
                command.Parameters.AddWithValue("@Text", LimitLogFieldLength(text, 99999));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The identity selected after the insert is returned as text. An empty string
                    // means no row came back or a SqlException was reported.
                    identity = reader["IdentityNo5"].ToString();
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

        /// <summary>
        /// Null becomes an empty string, and longer text keeps its first maxLength characters. For
        /// example, ("abcdef", 4) gives "abcd", and text no longer than the limit is returned
        /// unchanged.
        /// </summary>
        private static string LimitLogFieldLength(string value, int maxLength)
        {
            if (value == null)
            {
                return "";
            }
            return value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }
    }
}
