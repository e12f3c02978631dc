/*
 * Handles the data and window work behind a form where agreements are moved between a not-added
 * list and an added list. It copies a fee row onto a bill, forces stock quantities to mirror order
 * amounts, counts active rows, and stores files in FileTable or reads them back to disk. It also
 * records path-only file links, fills date placeholders in text, and maps between table names and
 * display names. Every database method gets its connection from
 * ConnectToDatabase(databaseConnection2), stamps audit columns with loggedInUser.UserName, and
 * hands SQL errors to SqlExceptionError. The form is hidden rather than disposed on a user close,
 * and formOpen makes the load chain run on the first activation after each show. Window and column
 * layout is saved to a binary file when the form closes.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {
        /// <summary>
        /// Copies one active FeePost row onto a bill in two steps: a SELECT reads the row's fee,
        /// price, VAT, description and bill date, then an INSERT writes a new active row. The new
        /// row gets BillID newBillID, BillRemindID -1, BillFee False, a fresh Number from
        /// GetNewPostNumber and the current time. Nothing is inserted when no row matches or when
        /// the SELECT fails, and nothing is returned to the caller.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            var sqlConnection = new SqlConnection();
            string strFeePost;

            // The same connection object serves both commands; each try block opens it and its
            // finally closes it, so the second Open works on a closed connection.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            strFeePost = "";
            string strOrderFeeID = strFeePost;
            string strTemplateFeeID = strFeePost;
            string strPrice = strFeePost;
            string strVatText = strFeePost;
            string strVatPercent = strFeePost;
            string strDescription = strFeePost;
            string strNumber;

            // The post number is requested before the lookup, so it is taken even when no row
            // matches and the method returns early.
            strNumber = GetNewPostNumber();
            string billDate = "";
            try
            {
                string strSQL;
                var sqlCommand = new SqlCommand();
                var myReader = default(SqlDataReader);

                sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                strSQL = "";
                // searchString is appended straight after the Active filter, so it must begin with
                // a connector such as " AND ..." to form valid SQL. An empty string selects among
                // all active rows, and with no ORDER BY it is not fixed which one is read.
                strSQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText " +
                         "FROM FeePost WHERE FeePost.Active = 'True'" + searchString + "";
                // The text has no placeholders, so string.Format leaves it unchanged. A brace in
                // searchString would throw FormatException, which the SqlException handler below
                // does not catch.
                sqlCommand.CommandText = string.Format(strSQL, Name);

                sqlConnection.Open();
                myReader = sqlCommand.ExecuteReader();
                // Only the first returned row is used. With no rows the method returns at once,
                // and the finally block still closes the connection.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // Every column is read with ToString, so a NULL arrives as an empty string.
                    // Numbers and the date come back in the current culture's text form.
                    strOrderFeeID = myReader["OrderFeeID"].ToString();
                    strTemplateFeeID = myReader["TemplateFeeID"].ToString();
                    strPrice = myReader["Price"].ToString();
                    strVatText = myReader["VatText"].ToString();
                    strVatPercent = myReader["VatPercent"].ToString();
                    strDescription = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException SQLexc)
            {
                // On a read error the error is reported and no insert is attempted.
                SqlExceptionError(SQLexc);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }

            var dateTime = DateTime.Now;

            try
            {
                string strSQL;
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                strSQL = "";
                // Active, BillRemindID, BillFee and both timestamps are written into the SQL text
                // as literals, and all other values go in as parameters. DateCreated and
                // DateModified share one DateTime.Now value, so they are equal.
                strSQL = "INSERT INTO [FeePost] " +
                         "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price]," +
                         "[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                         "VALUES('" + "True', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, " +
                         "@Description, '" + "False" + "', @BillDate, '" + ConvertToSqlDateTime(dateTime) + "', '" + ConvertToSqlDateTime(dateTime) +
                         "', @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(strSQL, Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
                sqlCommand.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                sqlCommand.Parameters.AddWithValue("@Number", strNumber ?? "");
                // Price and VatPercent were read as culture-formatted text, so a comma decimal
                // separator is swapped for a dot before sending. For example, "125,50" becomes
                // "125.50" and "25,00" becomes "25.00".
                sqlCommand.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", strVatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", strDescription);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                // The INSERT runs when the command executes; the returned reader is never read,
                // and the connection is closed in finally.
                SqlDataReader myReader = sqlCommand.ExecuteReader();
            }
            catch (SqlException SQLexc)
            {
                // An insert error is only reported; the caller gets no sign that the copy failed.
                SqlExceptionError(SQLexc);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negated Amount of the OrderService row it is
        /// linked to; an Amount of 3 gives a Quantity of -3. It returns the number of rows changed,
        /// or 0 when the update fails. A MultiUpdate log entry with id "-1" is written only when at
        /// least one row changed.
        /// </summary>
        private int SyncStockWithOrder()
        {
            var sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);
            var affectedRows = 0;

            try
            {
                string strSQL;
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                strSQL = "";
                // The != filter limits the update to rows that are out of step. A second run right
                // after a successful one changes nothing, keeps DateModified as it was, and writes
                // no log entry.
                strSQL = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(DateTime.Now) +
                         "', UserModified = @UserModified " +
                         " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                sqlCommand.CommandText = string.Format(strSQL, Name);
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                affectedRows = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return 0;
            }
            finally
            {
                sqlConnection.Close();
            }

            // A zero count, whether from no changes or from an error, skips logging.
            if (affectedRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return affectedRows;
        }

        /// <summary>
        /// Counts the active rows of a table whose key column is the table name plus "ID";
        /// "FeePost" gives COUNT(FeePostID) FROM FeePost. It returns -1 on a SQL error, so callers
        /// can tell a failure from an empty table. COUNT on a column skips rows where that key is
        /// NULL.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            var sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);
            string strSQL;
            long count = 0;

            try
            {
                var sqlCommand = new SqlCommand();
                var myReader = default(SqlDataReader);
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                strSQL = "";
                // The table name is joined into the SQL text for both the column and the FROM
                // clause, so it must be an exact table name.
                strSQL = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(strSQL, Name);

                sqlConnection.Open();
                myReader = sqlCommand.ExecuteReader();
                // An aggregate query always returns one row, so the count is read here. The value
                // goes through its string form before Convert.ToInt64.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    count = Convert.ToInt64(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return -1;
            }
            finally
            {
                sqlConnection.Close();
            }

            return count;
        }

        /// <summary>
        /// Stores a file's bytes in FileTable and returns the new FileTableID as text, or "" on any
        /// failure. It runs in two steps: insert the bytes alone to get the identity, then update
        /// that row with owner, table, name, extension and audit data. A missing path or a
        /// directory is rejected with a message box before any database work.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // When no display name is given, the file-name part of fullPath is used;
            // "docs\report.pdf" gives "report.pdf". A null fileNameOnly would throw here, so the
            // four-argument overload passes "".
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // File.Exists is false for a directory, so the inner Directory.Exists check picks the
            // warning text for directories and the error text for other invalid paths.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string strText;
                    // The text follows selectedLanguage; any code other than en, no, de or fi
                    // falls to the last branch.
                    if (selectedLanguage == "en")
                    {
                        strText =
                            "'" + fullPath + "' is a directory and not a file.\r\n\r\n" + "Only files can be added."
                            ;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strText = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\n" + "Bare filer kan legges til."
                            ;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strText =
                            "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\n" + "Kun filer kan tilføjes."
                            ;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strText =
                            "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\n" + "Vain tiedostoja voidaan lisätä."
                            ;
                    }
                    else
                    {
                        strText =
                            "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\n" + "Endast filer kan läggas till."
                            ;
                    }

                    // A directory is shown as a warning under strStandard_Message and the method
                    // returns "" without touching the database.
                    MessageBox.Show(strText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }

                string strText2;
                if (selectedLanguage == "en")
                {
                    strText2 = "'" + fullPath + "' is an invalid file.";
                }
                else if (selectedLanguage == "no")
                {
                    strText2 = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "de")
                {
                    strText2 = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "fi")
                {
                    strText2 = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else
                {
                    strText2 = "'" + fullPath + "' är en ogiltig fil.";
                }

                // Any other non-existent path is shown as an error under strStandard_ErrorMessage
                // and also returns "".
                MessageBox.Show(strText2, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }

            var sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string strSQL;
            string strID = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                var sqlCommand = new SqlCommand();
                var myReader = default(SqlDataReader);
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                strSQL = "";
                // The INSERT and the identity SELECT run as one batch on one connection, so the
                // same reader returns the id generated by that insert.
                strSQL = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = strSQL;
                // Size -1 makes the parameter varbinary(max). The whole file is read into memory
                // at once, so very large files need that much free memory.
                sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                sqlConnection.Open();
                myReader = sqlCommand.ExecuteReader();
                var id = "";
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // If no identity row comes back, strID stays "", and the update below then
                    // targets FileTableID ''.
                    strID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                // When the binary insert fails, the method returns before any metadata is written.
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            try
            {
                var sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                var dateTime = DateTime.Now;
                var date = dateTime;

                strSQL = "";
                // The file name and extension are passed through ProperSqlString and joined into
                // the SQL text. Path.GetExtension keeps the dot, so "report.pdf" stores ".pdf".
                // Comment is always written empty, and both timestamps share one DateTime.Now
                // value.
                strSQL = "UPDATE FileTable SET Active = 'True', " +
                         "CustomerID = @CustomerID, " + "TableName = @TableName, " + "TableID = @TableID, " + "FileName = '" +
                         ProperSqlString(fileNameOnly, 100) + "', " + "FileExtension = '" +
                         ProperSqlString(Path.GetExtension(fileNameOnly), 9) +
                         "', " + "Comment = '" + "" + "', " +
                         "DateCreated = '" + ConvertToSqlDateTime(dateTime) + "', " + "DateModified = '" +
                         ConvertToSqlDateTime(dateTime) + "', " +
                         "UserCreated = @UserCreated, " + "UserModified = @UserModified " + "WHERE FileTableID = '" + strID + "'";

                sqlCommand.CommandText = string.Format(strSQL, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                var rowsAffected = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException SQLexc)
            {
                // If this update fails, the method returns "" but the binary row from the first
                // step stays in FileTable with only FileBinary set.
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return strID;
        }

        /// <summary>
        /// Passes an empty display name, so the stored name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            string fileNameOnly = "";

            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, fileNameOnly);
        }

        /// <summary>
        /// Finds an active stored file by name and writes its bytes to fileName, returning true
        /// only when a row was found and the file was written. The customer filter is added only
        /// for a non-empty customerID. The table filter is added only when tableName and tableID
        /// are both non-empty, so giving just one of them does not filter by table.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool returnValue = true;
            byte[] dataBuffer;

            var sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string strWhereCustomerID = "";
            string strWhereTable = "";

            // A null customerID is not equal to "", so it still adds the filter, and the parameter
            // below is then bound to "".
            if (customerID != "")
            {
                strWhereCustomerID = " AND CustomerID = @CustomerID";
            }

            if (tableName != "" && tableID != "")
            {
                strWhereTable = " AND TableName = @TableName AND TableID = @TableID";
            }

            dataBuffer = null;
            try
            {
                var sqlCommand = new SqlCommand();
                var myReader = default(SqlDataReader);
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + strWhereCustomerID + strWhereTable +
                         " AND FileName = @FileName";
                sqlCommand.CommandText = string.Format(strSQL, Name);
                // All four parameters are always added, including ones the built SQL may not use;
                // SQL Server accepts unused parameters.
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the name part of fileName is matched against the stored FileName, while the
                // full fileName is used as the save target. For example, "out\a.pdf" looks up
                // "a.pdf" and writes to "out\a.pdf".
                sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                sqlConnection.Open();
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // When several rows match, only the first returned is used; there is no ORDER
                    // BY.
                    dataBuffer = (byte[])myReader["FileBinary"];
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                dataBuffer = null;
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            var returnBool = false;

            // With no matching row dataBuffer is still null, so SaveFileFromByteArray returns
            // false and so does this method.
            if (SaveFileFromByteArray(dataBuffer, fileName) == returnValue)
            {
                returnBool = true;
            }

            return returnBool;
        }

        /// <summary>
        /// Matches by table and name only, with no customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a stored file by its FileTableID and writes it to fileName. A missing id is
        /// written to the error log and gives false, just as a failed save does.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool returnValue = true;
            byte[] dataBuffer;

            var sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            dataBuffer = null;
            try
            {
                var sqlCommand = new SqlCommand();
                var myReader = default(SqlDataReader);
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = string.Format(strSQL, Name);
                sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                sqlConnection.Open();
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    dataBuffer = (byte[])myReader["FileBinary"];
                }
                else
                {
                    // Only the not-found case is logged here; SQL errors go to SqlExceptionError
                    // instead.
                    var now = DateTime.Now;
                    SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                dataBuffer = null;
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            var returnBool = false;

            if (SaveFileFromByteArray(dataBuffer, fileName) == returnValue)
            {
                returnBool = true;
            }

            return returnBool;
        }

        /// <summary>
        /// Writes the bytes to fileName, replacing any existing file because of FileMode.Create. It
        /// returns false without logging when the array is null. Any exception while creating or
        /// writing is logged with its message and also gives false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    var stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();

                    return true;
                }
                catch (Exception exc)
                {
                    var now = DateTime.Now;
                    SaveErrorLogEntry(now, "Could not create the file fetched from database.", exc.Message);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces date tokens in text with parts of dateTime formatted by the current culture.
        /// Each NOW token gives the same output as its plain twin; %DATENOW% and %DATE% are both
        /// ToShortDateString. Month and year numbers are not zero-padded, so month 3 becomes "3".
        /// Tokens are case-sensitive, and unknown tokens are left in place.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names come from the current culture, so the same date gives names in
            // whatever language the thread's culture uses.
            var dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Uses one DateTime.Now value for all tokens, so every field in the text refers to the
        /// same instant.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            var dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Records a link to a file by its path only; no file content is stored. It returns the new
        /// FileLink id, or "" when path is empty or the insert fails. The insert and the identity
        /// SELECT run as one batch, so the id comes from this insert.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns before any database work. A null path passes this check and is
            // stored as "" by the parameter below.
            if (path == "")
            {
                return "";
            }

            var sqlConnection = new SqlConnection();

            sqlConnection = ConnectToDatabase(databaseConnection2);
            string strSQL;
            var strID = "";

            try
            {
                var sqlCommand = new SqlCommand();
                var myReader = default(SqlDataReader);
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                var dateTime = DateTime.Now;
                DateTime dateTimeNow = dateTime;

                strSQL = "";
                strSQL = "INSERT INTO [FileLink] " +
                         "([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                         "VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" + ConvertToSqlDateTime(dateTime) + "', '" +
                         ConvertToSqlDateTime(dateTime) + "', @UserCreated, @UserModified" +
                         "); select @@identity as IdentityNo";
                sqlCommand.CommandText = string.Format(strSQL, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                myReader = sqlCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    strID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return strID;
        }

        /// <summary>
        /// Maps a display name back to its table name. An empty name returns "" and an unknown name
        /// returns "?". strStandard_TextDocument is checked first and maps to "TextDocument".
        /// Otherwise the first entry in mainDatabaseTable with that ShowName wins.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }

            if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }

            foreach (MainDatabaseTables t in mainDatabaseTable)
            {
                if (t.ShowName == name)
                {
                    return t.Name;
                }
            }

            return "?";
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName: it maps a table name to its display name, with
        /// "" for empty and "?" for unknown. "TextDocument" is handled before the list is searched.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
                return "";
            }

            if (table == "TextDocument")
            {
                return strStandard_TextDocument;
            }

            foreach (MainDatabaseTables t in mainDatabaseTable)
            {
                if (t.Name == table)
                {
                    return t.ShowName;
                }
            }

            return "?";
        }

        private void CancelConfirmAgreement_Load(object sender, EventArgs e)
        {
            // boolLoadFinished keeps the one-time setup from running again if Load fires a second
            // time.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// The flag is set first so the setup cannot re-enter. Both lists' sort state is then reset
        /// to column 0 ascending before the saved form values are loaded, the controls are resized
        /// and CheckFormValues runs.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            DeclareCommonParameters();

            formOpen = false;
            currentColumnNotAdded = 0;
            currentColumnAdded = 0;
            currentSortAscendingNotAdded = true;
            currentSortAscendingAdded = true;

            LoadCancelConfirmAgreementForm();
            CancelConfirmAgreementResizeForm();
            CheckFormValues(this);
        }

        private void CancelConfirmAgreement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user close is cancelled so the instance survives and can be shown again. Other
            // close reasons let the form close, but CloseForm still saves the layout first.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Saves the layout and hides the form. Clearing formOpen makes the next activation reload
        /// everything, and setting currentPost to None means a caller must set the post type again
        /// before the next show.
        /// </summary>
        private void CloseForm()
        {
            SaveCancelConfirmAgreementForm();
            formOpen = false;
            currentPost = Post.None;
            Visible = false;
        }

        /// <summary>
        /// Activated fires each time the form gets focus; formOpen limits the load chain to the
        /// first activation after the form is shown. Settings, server, connection and user are
        /// loaded before the database is looked up and the user is checked, and agreements are
        /// loaded only after both succeed.
        /// </summary>
        private void CancelConfirmAgreement_Activated(object sender, EventArgs e)
        {
            if (currentPost == Post.None)
            {
                // CloseForm sets currentPost to None, so showing the form again without setting a
                // post type ends here and hides it at once.
                MessageBox.Show("Post type cannot be set to None", "Error", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                CloseForm();
            }
            else if (formOpen == false)
            {
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    // The current user's name and password are checked against the server; a
                    // failure is reported the same way as a missing database.
                    if (!LoadUserSettings(currentUserName, currentUserPassword))
                    {
                        NoConnectionToServerMessage();
                    }
                    else
                    {
                        if (loggedInUser.DocumentSaveChanges == UserAccess.None)
                        {
                            NoUserAccessMessage();
                            CloseForm();
                        }

                        LoadCancelConfirmAgreement();
                        ProcessStop();
                    }
                }
            }
        }

        private void listViewNotAdded_ItemActivate(object sender, EventArgs e)
        {
            // Only the first selected item is moved per activation; the loop stops after it.
            for (var i = 0; i < listViewNotAdded.Items.Count; i++)
            {
                if (listViewNotAdded.Items[i].Selected == true)
                {
                    SwitchItem(i, listViewNotAdded, listViewAdded);
                    break;
                }
            }
        }

        private void listViewAdded_ItemActivate(object sender, EventArgs e)
        {
            for (var i = 0; i < listViewAdded.Items.Count; i++)
            {
                if (listViewAdded.Items[i].Selected == true)
                {
                    SwitchItem(i, listViewAdded, listViewNotAdded);
                    break;
                }
            }
        }

        /// <summary>
        /// Moves one row from listViewFrom to the end of listViewTo, carrying columns 0 to 3 and
        /// dropping any further subitems. It then selects the item that now sits at the removed
        /// index, so removing index 2 of 5 selects the item that was at 3. Removing the last row
        /// selects nothing but still focuses the list.
        /// </summary>
        private void SwitchItem(int itemNumber, ListView listViewFrom, ListView listViewTo)
        {
            var strAgrNo = listViewFrom.Items[itemNumber].SubItems[0].Text;
            var strNr = listViewFrom.Items[itemNumber].SubItems[1].Text;
            var strName = listViewFrom.Items[itemNumber].SubItems[2].Text;
            var strDesc = listViewFrom.Items[itemNumber].SubItems[3].Text;
            listViewFrom.Items.RemoveAt(itemNumber);

            AddItemToList(listViewTo, strAgrNo, strNr, strName, strDesc);

            if (listViewFrom.Items.Count >= 1)
            {
                if (listViewFrom.Items.Count > itemNumber)
                {
                    listViewFrom.Items[itemNumber].Selected = true;
                }

                listViewFrom.Select();
            }
        }

        /// <summary>
        /// Builds a row with agreementNumber as the first column and number, name and description
        /// as subitems 1 to 3, the same order SwitchItem reads back. The row is appended after any
        /// existing rows.
        /// </summary>
        private void AddItemToList(ListView listView, string agreementNumber, string number, string name,
            string description)
        {
            var listItem = new ListViewItem();
            listItem.Text = agreementNumber;
            listItem.SubItems.Add(number);
            listItem.SubItems.Add(name);
            listItem.SubItems.Add(description);
            listView.Items.Add(listItem);
        }

        private void listViewNotAdded_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current sort column flips the direction; clicking any other column
            // starts ascending. For example, clicks on column 2, 2 and then 1 sort descending on 2
            // after the second click and ascending on 1 after the third.
            if (e.Column == currentColumnNotAdded)
            {
                if (currentSortAscendingNotAdded == true)
                {
                    currentSortAscendingNotAdded = false;
                }
                else if (currentSortAscendingNotAdded == false)
                {
                    currentSortAscendingNotAdded = true;
                }
            }
            else
            {
                currentSortAscendingNotAdded = true;
            }

            currentColumnNotAdded = (short)e.Column;
            SortListView(listViewNotAdded, (short)e.Column, currentSortAscendingNotAdded);
        }

        private void listViewAdded_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Same toggle rule as for the not-added list, but with its own column and direction
            // fields, so each list keeps its own sort.
            if (e.Column == currentColumnAdded)
            {
                if (currentSortAscendingAdded == true)
                {
                    currentSortAscendingAdded = false;
                }
                else if (currentSortAscendingAdded == false)
                {
                    currentSortAscendingAdded = true;
                }
            }
            else
            {
                currentSortAscendingAdded = true;
            }

            currentColumnAdded = (short)e.Column;
            SortListView(listViewAdded, (short)e.Column, currentSortAscendingAdded);
        }

        /// <summary>
        /// Saves the window layout to formDirectory + "CnclConfAgr.frm", which means formDirectory
        /// must end with a path separator. The file is the tag "CnclConfAgr", then X, Y, width,
        /// height and the widths of eight column headers, each written as a length-prefixed string.
        /// A loader must read them back in this order. Any failure is retried up to maxSaveAttempts
        /// times with timeBetweenSaveLoad between tries, and the method returns false if every try
        /// fails.
        /// </summary>
        private bool SaveCancelConfirmAgreementForm()
        {
            var stream = default(FileStream);
            short i;
            for (i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    stream = new FileStream(formDirectory + "CnclConfAgr.frm", FileMode.Create);
                    var writer = new BinaryWriter(stream);

                    //Store form values in 'writer' here.
                    writer.Write("CnclConfAgr");
                    writer.Write(Location.X.ToString());
                    writer.Write(Location.Y.ToString());
                    writer.Write(Size.Width.ToString());
                    writer.Write(Size.Height.ToString());
                    writer.Write(columnHeader1.Width.ToString());
                    writer.Write(columnHeader2.Width.ToString());
                    writer.Write(columnHeader3.Width.ToString());
                    writer.Write(columnHeader4.Width.ToString());
                    writer.Write(columnHeader5.Width.ToString());
                    writer.Write(columnHeader6.Width.ToString());
                    writer.Write(columnHeader7.Width.ToString());
                    writer.Write(columnHeader8.Width.ToString());

                    stream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // stream is null when the FileStream constructor failed, so this Close can
                    // throw; the empty catch ignores that before the pause and retry.
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // A last Close after all tries have failed; closing an already closed stream does no
            // harm, and a null stream's exception is ignored.
            try
            {
                stream.Close();
            }
            catch (Exception)
            {
            }

            return false;
        }
    }
}
