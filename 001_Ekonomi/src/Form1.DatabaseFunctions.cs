/*
 * Wraps the form's SQL Server work for stock syncing, row counts, stored files, file links,
 * table-name lookup and credit bills. Each method gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for one command and closes it in a finally
 * block. A method that runs several commands therefore reopens the same connection object for each
 * step. A SqlException goes to SqlExceptionError and becomes an empty string, 0, -1 or false
 * instead of propagating. Writes stamp dates with DateTime.Now through ConvertToSqlDateTime, take
 * the user from loggedInUser.UserName, and several successful changes are recorded through
 * InsertLogEntry.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading;
using System.Globalization;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region Database functions

        /// <summary>
        /// Sets every Stock row linked to an OrderService row to the negated order amount and
        /// returns how many rows changed. For example, an OrderService.Amount of 3 leaves
        /// Stock.Quantity at -3. A SqlException also returns 0, so the caller cannot tell a failure
        /// from having nothing to change.
        /// </summary>
        private int SyncStockWithOrder()
        {
            int numberOfAffectedRows = 0;

            // The SqlConnection created here is replaced by the one ConnectToDatabase returns
            // before it is ever opened.
            SqlConnection conn = new SqlConnection();

            string sqlQuery = "";

            conn = ConnectToDatabase(databaseConnection2);

            numberOfAffectedRows = 0;

            DateTime dateTimeNow = DateTime.Now;

            try
            {
                SqlCommand updateCommand = new SqlCommand();
                updateCommand.Connection = conn;
                updateCommand.CommandType = System.Data.CommandType.Text;
                sqlQuery = "";

                // Rows are matched on OrderServiceID through a comma join, so a Stock row with no
                // matching OrderService row is left alone. The last condition skips rows that
                // already hold the right value, so a second call with no order changes returns 0.
                sqlQuery = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, " +
                            "DateModified = @dateModified, " +
                            "UserModified = @userModified " +
                            " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID " +
                            "AND Stock.Quantity != - OrderService.Amount";

                // String.Format runs over the SQL text with this.Name. The text has no {0}
                // placeholder, so it passes through unchanged, but any literal brace added to the
                // query must be doubled or the call throws.
                updateCommand.CommandText = String.Format(sqlQuery, this.Name);
                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTimeNow));
                // A null user name is stored as an empty string rather than as DBNull.
                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                conn.Open();
                // ExecuteNonQuery returns the number of rows the UPDATE changed, and that count
                // becomes the method's result.
                numberOfAffectedRows = updateCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0;
            }
            finally
            {
                // The finally block runs on both paths, including before the catch's return 0, so
                // the connection is always closed.
                conn.Close();
            }

            if (numberOfAffectedRows > 0)
            {
                // One log entry covers the whole multi-row update, with "-1" passed where a single
                // row's ID would go. Nothing is logged when no row changed.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numberOfAffectedRows;
        }

        /// <summary>
        /// Counts the rows whose Active column is 'True', expecting the key column to be named
        /// after the table plus "ID". For example, "Customer" counts CustomerID in Customer. It
        /// returns -1 on a SqlException, so a failed query can be told apart from an empty table,
        /// which gives 0.
        /// </summary>
        private Int64 GetNumberOfActiveRows(string table)
        {
            SqlConnection conn = new SqlConnection();

            string sqlQuery = "";
            Int64 numberOfRows = 0;

            conn = ConnectToDatabase(databaseConnection2);


            try
            {
                SqlCommand searchCommand = new SqlCommand();
                searchCommand.Connection = conn;
                searchCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                // The table name is built into the statement text because a SQL parameter cannot
                // stand for a table or column name. The named table must have both an <table>ID
                // column and an Active column.
                sqlQuery = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                searchCommand.CommandText = String.Format(sqlQuery, this.Name);
                conn.Open();
                SqlDataReader reader = searchCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // COUNT always returns exactly one row, which is read through its string form
                    // and converted to Int64.
                    numberOfRows = Convert.ToInt64 (reader["COUNT"].ToString());
                }
                // Returning from inside the try still runs the finally block, so the connection is
                // closed before the caller gets the count.
                return numberOfRows;
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return -1;
            }
            finally
            {
                conn.Close();

            }
        }

    // File handling

        // Insert a file into the database by first inserting its binary content and then updating the other fields
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Stores a file in two database steps and returns the new FileTableID as a string. It
            // returns an empty string if fullPath is a directory or not an existing file, or if
            // either step raises a SqlException. The two path cases each show their own message
            // box and end before any database call.
            string errorMessage;
            string resultString;
            string shortInfo = "";
            string longInfo = "";

            // An empty or whitespace-only fileNameOnly falls back to the file-name part of
            // fullPath. A caller-supplied name is stored instead of the name on disk.
            if (fileNameOnly.Trim() == "")
                fileNameOnly = System.IO.Path.GetFileName(fullPath);

            // A path that does not name an existing file is split into two cases. A directory gets
            // a warning box, and anything else gets an error box.
            if (!System.IO.File.Exists(fullPath))
            {
                if (System.IO.Directory.Exists(fullPath) == true)
                {
                    // The text is chosen by selectedLanguage. Any code other than "en", "no", "de"
                    // or "fi" falls through to the final branch.
                    if (selectedLanguage == "en") shortInfo = "'" + fullPath + "' is a directory and not a file.";
                    else if (selectedLanguage == "no") shortInfo = "'" + fullPath + "' er en katalog og ikke en fil.";
                    else if (selectedLanguage == "de") shortInfo = "'" + fullPath + "' er en mappe og ikke en fil.";
                    else if (selectedLanguage == "fi") shortInfo = "'" + fullPath + "' on hakemisto eikä tiedosto.";
                    else shortInfo = "'" + fullPath + "' är en katalog och inte en fil.";

                    // longInfo starts empty, so the shown text is shortInfo, then a blank line,
                    // then the hint.
                    if (selectedLanguage == "en") longInfo = longInfo + "\r\n" + "\r\n" +
                                                        "Only files can be added.";
                    else if (selectedLanguage == "no") longInfo = longInfo + "\r\n" + "\r\n" +
                                                        "Bare filer kan legges til.";
                    else if (selectedLanguage == "de") longInfo = longInfo + "\r\n" + "\r\n" +
                                                        "Kun filer kan tilføjes.";
                    else if (selectedLanguage == "fi") longInfo = longInfo + "\r\n" + "\r\n" +
                                                        "Vain tiedostoja voidaan lisätä.";
                    else longInfo = longInfo + "\r\n" + "\r\n" +
                                                        "Endast filer kan läggas till.";

                    resultString = shortInfo + longInfo;

                    MessageBox.Show(resultString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }

                // Reached only when fullPath is neither an existing file nor an existing
                // directory.
                if (selectedLanguage == "en") errorMessage = "'" + fullPath + "' is an invalid file.";
                else if (selectedLanguage == "no") errorMessage = "'" + fullPath + "' er en ugyldig fil.";
                else if (selectedLanguage == "de") errorMessage = "'" + fullPath + "' er en ugyldig fil.";
                else if (selectedLanguage == "fi") errorMessage = "'" + fullPath + "' on virheellinen tiedosto.";
                else errorMessage = "'" + fullPath + "' är en ogiltig fil.";

                MessageBox.Show(errorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }

            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);

            string sqlQuery = "";
            int numberOfAffectedRows;
            String result = "";

            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand insertCommand = new SqlCommand();
                insertCommand.Connection = conn;
                insertCommand.CommandType = System.Data.CommandType.Text;

                // The insert and "select @@identity" run as one batch, so the new row's identity
                // comes back as a result set for the reader. The row holds only FileBinary until
                // the update below runs.
                sqlQuery = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                insertCommand.CommandText = sqlQuery;
                // The whole file is read into memory and sent as varbinary with size -1, which
                // means max length. A large file is therefore held in memory in full during the
                // insert.
                insertCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                conn.Open();
                SqlDataReader reader = insertCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // If no identity row comes back, result stays empty, and that empty string is
                    // what the method finally returns.
                    result = reader["IdentityNo"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                conn.Close();
            }

            DateTime dateTimeNow;
            try
            {
                SqlCommand updateCommand = new SqlCommand();
                updateCommand.Connection = conn;
                updateCommand.CommandType = System.Data.CommandType.Text;

                // Created and modified times share this one DateTime.Now value, so a new file's
                // two timestamps are identical.
                dateTimeNow = DateTime.Now;

                sqlQuery = "";
                // Active is set to 'True' and Comment to an empty string only in this second step.
                sqlQuery = "UPDATE FileTable SET Active = 'True', CustomerID = @customerID, TableName = " +
                                                          "@tableName, TableID = " +
                                                          "@tableID, FileName = " +
                                                          "@fileName, FileExtension = " +
                                                          "@fileExtension, Comment = " +
                                                          "'', DateCreated = " +
                                                          "@dateCreated, DateModified = " +
                                                          "@dateModified, UserCreated = " +
                                                          "@userCreated, UserModified = " +
                                                          "@userModified " +
                                                              "WHERE FileTableID = @fileTableID";

                updateCommand.CommandText = String.Format(sqlQuery, this.Name);
                updateCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                updateCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                updateCommand.Parameters.AddWithValue("@tableID", tableId ?? "");
                updateCommand.Parameters.AddWithValue("@fileName", ProperSqlString(fileNameOnly, 100) ?? "");
                // Path.GetExtension keeps the leading dot, so "report.pdf" gives ".pdf", and a
                // name with no extension gives an empty string.
                updateCommand.Parameters.AddWithValue("@fileExtension", ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) ?? "");
                updateCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTimeNow));
                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTimeNow));
                updateCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                // result is the identity read in the first step, so this update targets only the
                // row just inserted.
                updateCommand.Parameters.AddWithValue("@fileTableID", result);

                conn.Open();
                // The returned identity does not depend on how many rows this update changed.
                numberOfAffectedRows = updateCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                conn.Close();
            }

            return result;
        }

        // Insert a file into the database by first inserting its binary content and then updating the other fields
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            // An empty fileNameOnly makes the full overload take the stored name from fullPath.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        // Fetch a file from the database by tableName, tableId and fileName
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // Finds an active file by name, narrowed by customer and by table link when those are
            // given, and writes its bytes to fileName on disk. It returns false on a SqlException,
            // when no row matches, or when writing the file fails.
            bool returnSuccess = true;

            SqlConnection conn = new SqlConnection();
            string sqlQuery = "";

            conn = ConnectToDatabase(databaseConnection2);
            byte[] blob = null;

            string customerExpression = "";
            // An empty customerID drops the customer filter, so any customer's file with that name
            // can match. A null customerID is not equal to "", so it adds the filter and searches
            // for an empty CustomerID.
            if (customerID != "") customerExpression = " AND CustomerID = @customerID";

            string tableExpression = "";
            // The table filter needs both tableName and tableID. If either is empty, neither
            // condition is added.
            if (tableName != "" && tableID != "") tableExpression = " AND TableName = @tableName AND TableID = @tableID";

            try
            {
                SqlCommand fetchCommand = new SqlCommand();
                fetchCommand.Connection = conn;
                fetchCommand.CommandType = System.Data.CommandType.Text;
                sqlQuery = "";
                sqlQuery = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerExpression +
                            tableExpression +
                            " AND FileName = @fileName";
                fetchCommand.CommandText = String.Format(sqlQuery, this.Name);
                if (customerExpression != "") fetchCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                // Parameters are added only for conditions that made it into the SQL text, so the
                // statement and its parameters always agree.
                if (tableExpression != "")
                {
                    fetchCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                    fetchCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                }
                // Only the name part of fileName is matched against the stored FileName, while the
                // full fileName is the destination path. For example, C:\temp\a.pdf searches for
                // a.pdf and writes to C:\temp\a.pdf.
                fetchCommand.Parameters.AddWithValue("@fileName", Path.GetFileName(fileName) ?? "");

                conn.Open();
                SqlDataReader reader = fetchCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // When several rows match, only the first is read.
                    blob = (byte[])reader["FileBinary"];
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                blob = null;
                return false;
            }
            finally
            {
                conn.Close();
            }

            // blob stays null when no row matched, and SaveFileFromByteArray returns false for
            // null, so a missing file reports false without a separate check.
            returnSuccess = false;
            if (SaveFileFromByteArray(blob, fileName) == true) returnSuccess = true;

            return returnSuccess;
        }

        // Fetch a file from the database by tableName, tableId and fileName
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Passing an empty customerID removes the customer filter, so files from all customers
            // are searched.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }


        // Fetch a file from the database by its Id (Primary key)
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Looks up the file by its primary key only, with no Active filter, so an inactive
            // file can still be fetched. The bytes are written to fileName, and the method returns
            // false on a SqlException, when no row exists, or when the write fails.
            bool returnSuccess = true;

            SqlConnection conn = new SqlConnection();
            string sqlQuery = "";

            conn = ConnectToDatabase(databaseConnection2);
            byte[] blob = null;

            try
            {
                SqlCommand fetchCommand = new SqlCommand();
                fetchCommand.Connection = conn;
                fetchCommand.CommandType = System.Data.CommandType.Text;
                sqlQuery = "";
                sqlQuery = "SELECT FileBinary FROM FileTable WHERE FileTableID = @id";

                fetchCommand.CommandText = String.Format(sqlQuery, this.Name);
                // A null id is sent as an empty string.
                fetchCommand.Parameters.AddWithValue("@id", id ?? "");
                conn.Open();
                SqlDataReader reader = fetchCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    blob = (byte[])reader["FileBinary"];
                }
                else
                {
                    // A missing row is written to the error log here, which the name-based lookup
                    // does not do. The method then returns false because blob is still null.
                    DateTime currentDateTime = DateTime.Now;
                    SaveErrorLogEntry(currentDateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                blob = null;
                return false;
            }
            finally
            {
                conn.Close();
            }

            returnSuccess = false;
            if (SaveFileFromByteArray(blob, fileName) == true) returnSuccess = true;

            return returnSuccess;
        }

        // Generate a file from a byte array using the FileStream
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            // FileMode.Create creates the file or overwrites one already at fileName. A null array
            // returns false without logging, while an empty array creates a zero-length file and
            // returns true. Any exception, such as a missing folder or denied access, is logged
            // through SaveErrorLogEntry and turned into false.
            try
            {
                if (byteArray != null)
                {
                    FileStream stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                DateTime currentDateTime = DateTime.Now;
                SaveErrorLogEntry(currentDateTime, "Could not create the file fetched from database.", e.Message);
                return false;
            }

        }

    // File links - start

        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Replaces %...% tokens in text with parts of dateTime, formatted by the current
            // culture. Each %...NOW% token has a twin without NOW that gives the same value. Every
            // token ends with %, so replacing %DATE% leaves %DATETIME% and %DATENOW% intact. The
            // matching is case-sensitive.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

            // Year and month are plain numbers. The month is not zero-padded, so March gives "3",
            // not "03".
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // %DAYOFYEAR% gives a number from 1 up to 366.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // DateTimeFormatInfo.CurrentInfo follows the current thread's culture, so month and
            // day names come out in that culture's language.
            DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", format.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", format.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", format.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", format.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            // Uses the local time at the moment of the call.
            DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        // Add a new arbitrary link to be used by other functions
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // Inserts one FileLink row and returns its new ID, or an empty string when path is
            // empty or a SqlException occurs. An empty path writes nothing. A null path passes
            // this check and is stored as an empty string.
            if (path == "") return "";

            SqlConnection conn = new SqlConnection();

            string sqlQuery = "";
            DateTime dateTime;
            string result = "";

            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand insertCommand = new SqlCommand();
                insertCommand.Connection = conn;
                insertCommand.CommandType = System.Data.CommandType.Text;
                dateTime = DateTime.Now;

                sqlQuery = "";
                // Active and Comment are fixed literals in the statement, and every
                // caller-supplied value goes through a parameter. The trailing select returns the
                // new identity in the same round trip.
                sqlQuery = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path]" +
                            ",[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES(" +
                            "'True', " +
                            "@customerID, " +
                            "@tableName, " +
                            "@tableID, " +
                            "@path, " +
                            "'', " +
                            "@dateCreated, " +
                            "@dateModified, " +
                            "@userCreated, " +
                            "@userModified" +
                            "); select @@identity as IdentityNo";
                insertCommand.CommandText = String.Format(sqlQuery, this.Name);
                insertCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                insertCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                insertCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                insertCommand.Parameters.AddWithValue("@path", path ?? "");
                insertCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTime));
                insertCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTime));
                insertCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                insertCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                conn.Open();
                SqlDataReader reader = insertCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // The identity is returned as text. It stays empty if the batch returned no
                    // row.
                    result = reader["IdentityNo"].ToString();
                }
                return result;
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }

        // File links - end

        private string GetDatabaseTableFromName(string name)
        {
            // Maps a display name to its database table name by searching mainDatabaseTable.
            // strStandard_TextDocument maps to "TextDocument" before the array is searched. An
            // empty name gives "", no match gives "?", and if display names repeat, the first
            // match wins.
            if (name == "") return "";

            if (name == strStandard_TextDocument) return "TextDocument";

            // Search for the table by its shown name
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].ShowName == name)
                {
                    return mainDatabaseTable[i].Name;
                }
            }
            return "?";
        }

        private string GetNameForDatabaseTable(string table)
        {
            // Does the reverse mapping, from database table name to display name, with the same ""
            // and "?" results. The comparisons are exact and case-sensitive, so "customer" does
            // not match "Customer".
            if (table == "") return "";
            if (table == "TextDocument") return strStandard_TextDocument;

            // Search for the table by its database name
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
            }
            return "?";
        }

        /// <summary>
        /// Returns the ID of an open credit bill for this customer and currency, creating one if
        /// none exists. It returns an empty string if any database call raises a SqlException.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            // Runs up to three commands on one connection object, opened and closed in turn: look
            // for an open bill, read the customer's billing address, and insert the bill. When an
            // open bill is found, billDate and finaliseCreditBill are ignored, and that bill keeps
            // its own date and Billed value.
            SqlConnection mssqlDatabaseConnection;
            mssqlDatabaseConnection = new SqlConnection();
            mssqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            // creditBillID also acts as the flag that decides whether a new bill has to be made.
            string creditBillID = "";

            try
            {
                SqlCommand CreditBillExistsCommand = new SqlCommand();
                CreditBillExistsCommand.Connection = mssqlDatabaseConnection;
                CreditBillExistsCommand.CommandType = CommandType.Text;
                string strCreditBillExistsSQL = "";
                // A bill counts as open only if it is active, not billed, not accounted and not
                // terminated. If one matches, it is reused and no new bill or bill number is made.
                strCreditBillExistsSQL = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The SQL text goes through string.Format, so any literal brace added to it must
                // be doubled or the call throws.
                CreditBillExistsCommand.CommandText = string.Format(strCreditBillExistsSQL, this.Name);
                // Currency is part of the lookup, so the same customer gets a separate open bill
                // for each currency.
                CreditBillExistsCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                CreditBillExistsCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                mssqlDatabaseConnection.Open();
                SqlDataReader CreditBillExistsReader = CreditBillExistsCommand.ExecuteReader();
                if (CreditBillExistsReader.HasRows)
                {
                    // Only the first matching row is used if several open bills exist.
                    CreditBillExistsReader.Read();
                    creditBillID = CreditBillExistsReader["CreditBillID"].ToString();
                }
            }
            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                // The same connection object is opened again in later steps, so it has to be
                // closed here first. Closing it also ends the open reader.
                mssqlDatabaseConnection.Close();
            }

            // Everything below runs only when no open bill matched. Otherwise the found ID is
            // returned at once with no log entry.
            if (string.IsNullOrEmpty(creditBillID))
            {
                DateTime dateTimeNow = DateTime.Now;
                // The new bill number is the highest existing BillNumber plus the increment. For
                // example, if the highest is 1005 and the increment is 1, the result is 1006. An
                // empty table gives "0", so the first number is just the increment. A value that
                // is not numeric makes Convert.ToInt32 throw, and that exception is not caught
                // here.
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // An empty result from GetLatestValue ends the method with an empty string before
                // any address read or insert.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber);
                // Numbers below the minimum are raised to it. For example, with a minimum of 5000
                // and a computed 1006, the bill gets 5000.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    long generic = minimumCreditBillNumber;
                    billNumber = generic.ToString();

                }
                // These stay empty if the customer row is missing, so the bill is then created
                // with a blank address.
                string credNameFetch = "";
                string credAddress1Fetch = "";
                string credAddress2Fetch = "";
                string credZipCodeFetch = "";
                string credCityFetch = "";
                string credCountryFetch = "";

                try
                {
                    SqlCommand fetActingBillRecords = new SqlCommand();
                    fetActingBillRecords.Connection = mssqlDatabaseConnection;
                    fetActingBillRecords.CommandType = CommandType.Text;
                    string fetchInfo = "";
                    // The billing address is copied onto the bill, so later changes to the
                    // customer do not alter bills already made.
                    fetchInfo = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    fetActingBillRecords.CommandText = string.Format(fetchInfo, this.Name);
                    fetActingBillRecords.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    mssqlDatabaseConnection.Open();
                    SqlDataReader fetBillRecordsReader = fetActingBillRecords.ExecuteReader();
                    if (fetBillRecordsReader.HasRows)
                    {
                        fetBillRecordsReader.Read();
                        // Each column goes through ToString, so a NULL address part becomes an
                        // empty string.
                        credNameFetch = fetBillRecordsReader["BillName"].ToString();
                        credAddress1Fetch = fetBillRecordsReader["BillAddress1"].ToString();
                        credAddress2Fetch = fetBillRecordsReader["BillAddress2"].ToString();
                        credZipCodeFetch = fetBillRecordsReader["BillZipCode"].ToString();
                        credCityFetch = fetBillRecordsReader["BillCity"].ToString();
                        credCountryFetch = fetBillRecordsReader["BillCountry"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                try
                {
                    SqlCommand creditBillCommand = new SqlCommand();
                    creditBillCommand.Connection = mssqlDatabaseConnection;
                    creditBillCommand.CommandType = CommandType.Text;
                    string strCreditBillSQL = "";
                    // finaliseCreditBill is written into the Billed column as the text of the bool
                    // ("True" or "False"). A bill created with true no longer matches the
                    // open-bill lookup above.
                    strCreditBillSQL = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', '" + billNumber + "', @CustomerID, '" + ConvertToSqlDate(billDate) + "', '" + finaliseCreditBill + "', @Currency, '" + "False" + "', '" + "" + "', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserName, @UserName); select @@identity as IdentityNo1";
                    // The bill number, bill date and the fixed Active, Accounted, SuspectedLoss,
                    // ActualLoss and Terminated values are built into the text. BillDate uses
                    // ConvertToSqlDate, while both timestamps use ConvertToSqlDateTime with one
                    // shared value. Customer, currency, address parts and user go through
                    // parameters.
                    creditBillCommand.CommandText = string.Format(strCreditBillSQL, this.Name);
                    creditBillCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    creditBillCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillName", credNameFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillAddress1", credAddress1Fetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillAddress2", credAddress2Fetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillZipCode", credZipCodeFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillCity", credCityFetch ?? "");
                    creditBillCommand.Parameters.AddWithValue("@BillCountry", credCountryFetch ?? "");
                    // The logged-in user is recorded as both creator and last modifier.
                    creditBillCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                    mssqlDatabaseConnection.Open();

                    SqlDataReader CreditBillReader = creditBillCommand.ExecuteReader();

                    if (CreditBillReader.HasRows)
                    {
                        CreditBillReader.Read();
                        // The ID comes from the "select @@identity" run after the insert, read as
                        // column IdentityNo1.
                        creditBillID = CreditBillReader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                // Logging happens only after a new bill is inserted. It still runs when the insert
                // returned no identity row, and creditBillID is then empty.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Returns either the reused open bill's ID or the newly created one.
            return creditBillID;
        }


        /// <summary>
        /// Creates or reuses an open credit bill that is left unfinalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // A reused open bill keeps its own date, so billDate applies only when a new bill is
            // made.
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Same as above, but the bill date is now.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            // The current local time becomes the bill date for a new bill and is stored through
            // ConvertToSqlDate.
            DateTime dateTimeNow = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, dateTimeNow, false);
        }

        /// <summary>
        /// Links a service post to a credit bill unless it is already linked. Returns the link
        /// ID, or an empty string on a SqlException.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            // Runs a lookup and, only if needed, an insert on the same connection object, closing
            // it between the two steps. It returns the CreditServicePostID that was found or
            // created.
            SqlConnection mssqlDatabaseConnection;
            mssqlDatabaseConnection = new SqlConnection();
            mssqlDatabaseConnection = ConnectToDatabase(databaseConnection2);
            string creditServicePostID = "";

            try
            {
                SqlCommand CreditServicePostExistsCommand = new SqlCommand();
                CreditServicePostExistsCommand.Connection = mssqlDatabaseConnection;
                CreditServicePostExistsCommand.CommandType = CommandType.Text;
                string strCreditServicePostExistsSQL = "";
                // The check looks across every active, non-terminated credit bill, not only
                // creditBillID. So a service post is linked to at most one live credit bill, and
                // an ID from another bill may be returned.
                strCreditServicePostExistsSQL = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                CreditServicePostExistsCommand.CommandText = string.Format(strCreditServicePostExistsSQL, this.Name);
                // A null servicePostID is sent as an empty string, which matches no link, so an
                // insert follows.
                CreditServicePostExistsCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                mssqlDatabaseConnection.Open();
                SqlDataReader CreditServicePostExistsReader = CreditServicePostExistsCommand.ExecuteReader();
                if (CreditServicePostExistsReader.HasRows)
                {
                    CreditServicePostExistsReader.Read();
                    creditServicePostID = CreditServicePostExistsReader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                return "";
            }
            finally
            {
                mssqlDatabaseConnection.Close();
            }

            // A new link is inserted only when no live link was found.
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                DateTime dateTimeNow = DateTime.Now;

                try
                {
                    SqlCommand creditServicePostCommand = new SqlCommand();
                    creditServicePostCommand.Connection = mssqlDatabaseConnection;
                    creditServicePostCommand.CommandType = CommandType.Text;
                    string strCreditServicePostSQL = "";
                    strCreditServicePostSQL = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CreditBillID, @ServicePostID, '" + "False" + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', '" + ConvertToSqlDateTime(dateTimeNow) + "', @UserName, @UserName); select @@identity as IdentityNo2";
                    // The Active and Terminated flags and both timestamps are built into the text,
                    // while the bill, post and user go through parameters. @UserName fills both
                    // UserCreated and UserModified.
                    creditServicePostCommand.CommandText = string.Format(strCreditServicePostSQL, this.Name);
                    creditServicePostCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    creditServicePostCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    creditServicePostCommand.Parameters.AddWithValue("@UserName", this.loggedInUser.UserName ?? "");
                    mssqlDatabaseConnection.Open();

                    SqlDataReader CreditServicePostReader = creditServicePostCommand.ExecuteReader();

                    if (CreditServicePostReader.HasRows)
                    {
                        CreditServicePostReader.Read();
                        // The new link's ID is read from the "select @@identity" column
                        // IdentityNo2.
                        creditServicePostID = CreditServicePostReader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException SqlDbbEx)
                {
                    SqlExceptionError(SqlDbbEx);
                    return "";
                }
                finally
                {
                    mssqlDatabaseConnection.Close();
                }

                // The change is logged as an Update of the credit bill, and only when a new link
                // was made.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // An empty return means a SqlException, or an insert that returned no identity row.
            return creditServicePostID;
        }

        #endregion Database functions
    }
}
