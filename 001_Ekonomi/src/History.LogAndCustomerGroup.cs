/*
 * Writes audit rows and customer-group memberships through databaseConnection2. LogSaveNew stores
 * free text in Log, while InsertLogEntry writes to SqlTransactionLog only when the logged-in
 * user's flag for that transaction type is set. GetCustomerGroup returns group IDs in an array
 * padded with empty strings, the shape AddCustomerGroup expects, since it stops at the first empty
 * entry. AddCustomerGroup then inserts a CustomerGroupPost row or reactivates the existing one,
 * logging once per group. Each method opens the connection for each command, closes it in finally
 * and reports SqlException through SqlExceptionError.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Management;
using System.Media;
using System.Security.Cryptography;
using System.Xml.Schema;
using System.Web;

namespace Ekonomi
{
    public partial class History : Form
    {
        /// <summary>
        /// Create log entry.
        /// </summary>
        /// <param name="title">Type.</param>
        /// <param name="text">Sql string.</param>
        /// <returns>Id.</returns>
        private string LogSaveNew(string title, string text)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand = new SqlCommand();
            string id = "";
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                
                string str = "";

                DateTime now = new DateTime();
                now = System.DateTime.Now;

                // The creation time is written into the SQL text as a quoted literal from
                // ConvertToSqlDateTime, while title, text and user name are bound as parameters.
                // The new identity comes back under the alias IdentityNo5.
                str = "INSERT INTO [Log] ([Title],[Text],[DateCreated],[UserCreated]) VALUES(@Title, @Text, '" + this.ConvertToSqlDateTime(now) + "', @UserCreated); select @@identity as IdentityNo5";

                sqlCommand.CommandText = String.Format(str, this.Name);
                // Title is cut to 50 characters and text to 99999 before binding, so an over-long
                // value is shortened rather than rejected.
                sqlCommand.Parameters.AddWithValue("@Title", LimitLength(title, 50));
                sqlCommand.Parameters.AddWithValue("@Text", LimitLength(text, 99999));
                sqlCommand.Parameters.AddWithValue("@UserCreated", (object)this.loggedInUser.UserName ?? "");

                sqlConnection.Open();

                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows == true)
                {
                    sqlDataReader.Read();

                    id = sqlDataReader["IdentityNo5"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A SQL error returns '', the same value as when no identity row comes back.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return id;
        }

        /// <summary>
        /// Cut a string to the given maximum length.
        /// </summary>
        /// <param name="value">String value.</param>
        /// <param name="maxLength">Maximum length.</param>
        /// <returns>String of at most maxLength characters.</returns>
        private static string LimitLength(string value, int maxLength)
        {
            // null gives '' so the result can be bound without a null check. For example
            // ('abcdef', 4) gives 'abcd', and ('abc', 4) returns the input unchanged. A negative
            // maxLength makes Substring throw.
            if (value == null)
            {
                return "";
            }

            return (value.Length > maxLength) ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Retrieve customer group information using arguments passed in.
        /// </summary>
        /// <param name="sqlString">Additional SQL condition.</param>
        /// <returns>Customer group IDs.</returns>
        private string[] GetCustomerGroup(string sqlString)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // The array starts with 10 slots, all set to '' by the loop below, so slots after the
            // last ID read hold empty strings.
            string[] str = new string[10];
            sqlConnection = ConnectToDatabase(databaseConnection2);

            short num;


            num = 0;
            if (0 < str.Length)
            {
                do
                {
                    str[(int)num] = "";
                    num = (short)(num + 1);
                } while (num < str.Length);
            }

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                
                string str10 = "";
                // sqlString is appended after the Active condition, so it should begin with a
                // connector such as 'AND ...'. It also passes through string.Format, so a brace in
                // it throws FormatException.
                str10 = "SELECT CustomerGroupID FROM CustomerGroup WHERE Active = 'True' " + sqlString;
                sqlCommand.CommandText = String.Format(str10, this.Name);

                sqlConnection.Open();

                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                int num2 = 0;
                if (sqlDataReader.HasRows == true)
                {
                    while (sqlDataReader.Read())
                    {
                        // When the 11th row arrives, num2 is 10, equal to the length, so the array
                        // goes to IncreaseStringArray with 10 before the write.
                        if (num2 >= str.Length)
                        {
                            str = IncreaseStringArray(str, 10);
                        }

                        str[num2] = sqlDataReader["CustomerGroupID"].ToString();
                        num2++;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // On a SQL error the array is still returned, holding whatever IDs were read
                // before the failure.
                return str;
            }
            finally
            {
                sqlConnection.Close();
            }

            return str;
        }

        /// <summary>
        /// Bring over the customer group ID values.
        /// </summary>
        /// <param name="name">Customer group name.</param>
        /// <returns>Customer group ID, "-1" if not found.</returns>
        private string GetCustomerGroupID(string name)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand = new SqlCommand();
            SqlDataReader sqlDataReader;
            string customerGroupID = "";
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string str = "";
                // The match is by Name with no Active condition, and if several groups share the
                // name only the first row is used.
                str = "SELECT CustomerGroupID FROM CustomerGroup WHERE Name = @Name";
                sqlCommand.CommandText = String.Format(str, this.Name);
                sqlCommand.Parameters.AddWithValue("@Name", (object)name ?? "");
                sqlConnection.Open();
                sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows == true)
                {
                    sqlDataReader.Read();

                    customerGroupID = sqlDataReader["CustomerGroupID"].ToString();
                }
                else
                {
                    // '-1' means no group has that name, while '' below means the query failed, so
                    // callers can tell the two apart.
                    customerGroupID = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return customerGroupID;
        }

        /// <summary>
        /// Create a new record for customer group.
        /// </summary>
        /// <param name="customerGroupID">Customer group IDs.</param>
        /// <param name="customerID">Customer ID.</param>
        private void AddCustomerGroup(string[] customerGroupID, string customerID)
        {
            if (customerGroupID != null)
            {
                SqlConnection sqlConnection = new SqlConnection();
                sqlConnection = ConnectToDatabase(databaseConnection2);

                // The loop runs while customerID is non-empty and stops at the end of the array or
                // at the first '' entry, so ['3','7','',...] handles groups 3 and 7 only. A null
                // entry passes the check and is bound as ''.
                for (short num = 0; ((customerGroupID.Length != 0) && (num < customerGroupID.Length) && (customerID != "")) && (customerGroupID[(int)num] != ""); num = (short)(num + 1))
                {
                    // Get existing record or create new.
                    string customerGroupPostID = "";
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = sqlConnection;
                        sqlCommand.CommandType = CommandType.Text;
                        
                        string str = "";
                        // The lookup ignores Active, so an inactive membership is found and
                        // reactivated below instead of being inserted a second time.
                        str = "SELECT CustomerGroupPostID FROM CustomerGroupPost WHERE  CustomerGroupID = @CustomerGroupID AND CustomerID = @CustomerID";
                        sqlCommand.CommandText = String.Format(str, this.Name);
                        sqlCommand.Parameters.AddWithValue("@CustomerGroupID", (object)customerGroupID[(int)num] ?? "");
                        sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");

                        sqlConnection.Open();

                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();

                        if (sqlDataReader.HasRows == true)
                        {
                            sqlDataReader.Read();

                            customerGroupPostID = sqlDataReader["CustomerGroupPostID"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // break leaves the whole loop, so after a SQL error the remaining groups
                        // are skipped and no log entry is written for the current one.
                        break;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }


                    if (customerGroupPostID == "")
                    {
                        // Create new record.
                        //*******************
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            
                            string str20 = "";
                            // A new membership row gets only Active, CustomerGroupID and
                            // CustomerID.
                            str20 = "INSERT INTO [CustomerGroupPost] ([Active],[CustomerGroupID],[CustomerID]) VALUES('" + "True" + "', @CustomerGroupID, @CustomerID); select @@identity as IdentityNo6";
                            sqlCommand.CommandText = String.Format(str20, this.Name);
                            sqlCommand.Parameters.AddWithValue("@CustomerGroupID", (object)customerGroupID[(int)num] ?? "");
                            sqlCommand.Parameters.AddWithValue("@CustomerID", (object)customerID ?? "");

                            sqlConnection.Open();

                            SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();

                            string str2 = "";
                            if (sqlDataReader2.HasRows == true)
                            {
                                sqlDataReader2.Read();

                                str2 = sqlDataReader2["IdentityNo6"].ToString();
                            }
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }
                    else
                    {
                        // Overwrite old record.
                        //**********************
                        try
                        {
                            SqlCommand sqlCommand = new SqlCommand();
                            sqlCommand = new SqlCommand();
                            sqlCommand.Connection = sqlConnection;
                            sqlCommand.CommandType = CommandType.Text;
                            
                            string str20 = "";
                            // An existing row only has Active set back to 'True'; its other
                            // columns stay as they are.
                            str20 = "UPDATE CustomerGroupPost SET Active = 'True' WHERE CustomerGroupPostID = @CustomerGroupPostID";
                            sqlCommand.CommandText = String.Format(str20, this.Name);
                            sqlCommand.Parameters.AddWithValue("@CustomerGroupPostID", customerGroupPostID);
                            sqlConnection.Open();

                            int num2 = sqlCommand.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            break;
                        }
                        finally
                        {
                            sqlConnection.Close();
                        }
                    }

                    // One Update log entry for the customer is written per group handled, so two
                    // groups give two entries.
                    InsertLogEntry(SqlTransactionType.Update, "Customer", customerID);
                }
            }
        }
    
    
        /// <summary>
        /// Write an entry to the SQL transaction log, if the user logs this transaction type.
        /// </summary>
        /// <param name="sqlTransactionType">Transaction type.</param>
        /// <param name="table">Table name.</param>
        /// <param name="id">Record ID.</param>
        /// <returns>Id of the log entry, or an empty string.</returns>
        private string InsertLogEntry(Enum sqlTransactionType, string table, string id)
        {
            // An empty id is logged as '-1', the same marker SyncStockWithOrder passes for batch
            // changes.
            if (id == "")
            {
                id = "-1";
            }
            
            // Check if logging.
            //******************
            if ((Convert.ToInt16(sqlTransactionType) == 1) && (this.loggedInUser.LogSelect == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 2) && (this.loggedInUser.LogMultiSelect == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 3) && (this.loggedInUser.LogUpdate == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 4) && (this.loggedInUser.LogMultiUpdate == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 5) && (this.loggedInUser.LogInsert == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 6) && (this.loggedInUser.LogMultiInsert == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 7) && (this.loggedInUser.LogDelete == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 8) && (this.loggedInUser.LogMultiDelete == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 9) && (this.loggedInUser.LogExport == false))
            {
                return "";
            }
            else if ((Convert.ToInt16(sqlTransactionType) == 10) && (this.loggedInUser.LogPrint == false))
            {
                return "";
            }
            
            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand = new SqlCommand();
            SqlDataReader sqlDataReader;

            string id2 = "";
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string str = "";
                // The transaction type number and the current time are written into the text as
                // quoted literals. Table, id and user name are parameters, and the new row's
                // identity comes back as IdentityNo7.
                str = "INSERT INTO [SqlTransactionLog] ([TableName],[TableID],[SqlTransactionType],[DateTime],[UserName]) VALUES(@TableName, @TableID, '" + Convert.ToInt16(sqlTransactionType) + "', '" + this.ConvertToSqlDateTime(System.DateTime.Now) + "', @UserName" + "); select @@identity as IdentityNo7";
                
                sqlCommand.CommandText = String.Format(str, this.Name);
                sqlCommand.Parameters.AddWithValue("@TableName", (object)table ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", (object)id ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", (object)this.loggedInUser.UserName ?? "");

                sqlConnection.Open();

                sqlDataReader = sqlCommand.ExecuteReader();

                if (sqlDataReader.HasRows == true)
                {
                    sqlDataReader.Read();

                    id2 = sqlDataReader["IdentityNo7"].ToString();
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);

                // A SQL error returns '', the same value as a skipped type, so the return value
                // alone does not show whether a row was written.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return id2;
        }
    }
}
