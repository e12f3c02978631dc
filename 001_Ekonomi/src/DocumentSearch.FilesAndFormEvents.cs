/*
 * Backs a document search window with database and file routines and handles the window's
 * lifecycle events. The database methods each get a connection from
 * ConnectToDatabase(databaseConnection2), open it for one command and close it in a finally block,
 * so no connection stays open between calls. They stamp audit columns from loggedInUser and report
 * SQL failures through SqlExceptionError instead of throwing. Files are stored as binaries in
 * FileTable and written back to disk through SaveFileFromByteArray. On the form side, Load runs
 * one-time setup, the first Activated after opening reloads settings, connects and checks access,
 * and closing by the user only hides the window after saving its position to a small binary file.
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
    public partial class DocumentSearch : Form
    {
        /// <summary>
        /// Copies the first active FeePost row that matches searchString onto the bill newBillID as
        /// a new post. The new post gets a fresh post number, BillRemindID '-1', BillFee 'False'
        /// and new created and modified stamps. The method returns without inserting when no row
        /// matches or when the lookup raises a SQL error.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection conn = new SqlConnection();

            string sqlQuery = "";
            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string newPostNumber = "";

            // One connection object serves both commands below; it is opened and closed separately
            // for the read and for the insert.
            conn = ConnectToDatabase(databaseConnection2);

            description = "";
            orderFeeID = "";
            templateFeeID = "";
            price = "";
            vatText = "";
            vatPercent = "";

            newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand searchCommand = new SqlCommand();
                searchCommand.Connection = conn;
                searchCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                // searchString is appended right after the Active condition, so it must start with
                // a space and a connector such as " AND ...", or the statement will not parse.
                sqlQuery = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost " +
                            "WHERE FeePost.Active = 'True'" + searchString;
                // The query has no {0} placeholder, so Format returns it unchanged; braces inside
                // searchString would be read as format items, so searchString must not contain
                // them.
                searchCommand.CommandText = String.Format(sqlQuery, this.Name);

                conn.Open();
                SqlDataReader reader = searchCommand.ExecuteReader();
                // Only the first matching row is copied; any further matches are ignored.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    orderFeeID = reader["OrderFeeID"].ToString();
                    templateFeeID = reader["TemplateFeeID"].ToString();
                    price = reader["Price"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside the try still runs the finally block, so the connection is
                    // closed on this path too.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                // The error is reported and no insert is attempted, so the bill gets no copied
                // post.
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                conn.Close();
            }

            // One timestamp feeds both DateCreated and DateModified, so the new row starts with
            // equal values.
            DateTime dateTimeNow = DateTime.Now;
            try
            {
                SqlCommand insertCommand = new SqlCommand();
                insertCommand.Connection = conn;
                insertCommand.CommandType = System.Data.CommandType.Text;
                sqlQuery = "";
                sqlQuery = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent]," +
                            "[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES(" +
                            "'True', " +
                            "@billID, " +
                            "'-1', " +
                            "@orderFeeID, " +
                            "@templateFeeID, " +
                            "@number, " +
                            "@price, " +
                            "@vatText, " +
                            "@vatPercent, " +
                            "@description, " +
                            "'False', " +
                            "@billDate, " +
                            "@dateCreated, " +
                            "@dateModified, " +
                            "@userCreated, " +
                            "@userModified)";
                insertCommand.CommandText = String.Format(sqlQuery, this.Name);
                insertCommand.Parameters.AddWithValue("@billID", newBillID ?? "");
                insertCommand.Parameters.AddWithValue("@orderFeeID", orderFeeID);
                insertCommand.Parameters.AddWithValue("@templateFeeID", templateFeeID);
                insertCommand.Parameters.AddWithValue("@number", newPostNumber ?? "");
                // Values read back through ToString follow the current culture and may use a comma
                // as the decimal mark, for example "25,00", which is sent as "25.00". VatPercent
                // gets the same treatment below.
                insertCommand.Parameters.AddWithValue("@price", price.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@vatText", vatText);
                insertCommand.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                insertCommand.Parameters.AddWithValue("@description", description);
                // billDate is passed as the culture-formatted string read from the source row, not
                // as a DateTime.
                insertCommand.Parameters.AddWithValue("@billDate", billDate);
                insertCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTimeNow));
                insertCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTimeNow));
                insertCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                insertCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                conn.Open();
                // The INSERT runs when the command executes; nothing is read back, so the new
                // FeePost id is not returned.
                SqlDataReader reader = insertCommand.ExecuteReader();
            }

            catch (System.Data.SqlClient.SqlException sqlError)
            {
                // An insert failure is only reported; the method is void, so the caller gets no
                // sign that no post was created.
                SqlExceptionError(sqlError);
            }

            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negative of its linked OrderService Amount in a
        /// single joined UPDATE. For example, Amount 5 gives Quantity -5. Rows already at -5 are
        /// excluded by the != condition, so they are neither counted nor restamped. The method
        /// returns the number of rows changed, or 0 on a SQL error, and writes one MultiUpdate log
        /// entry only when at least one row changed.
        /// </summary>
        private int SyncStockWithOrder()
        {
            int numberOfAffectedRows = 0;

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

                // The comma join in FROM plus the WHERE equality on OrderServiceID pairs each
                // Stock row with its OrderService row.
                sqlQuery = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, " +
                            "DateModified = @dateModified, " +
                            "UserModified = @userModified " +
                            " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID " +
                            "AND Stock.Quantity != - OrderService.Amount";

                updateCommand.CommandText = String.Format(sqlQuery, this.Name);
                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTimeNow));
                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                conn.Open();
                // ExecuteNonQuery returns only the rows the WHERE clause let through, so the count
                // reflects real changes rather than all linked rows.
                numberOfAffectedRows = updateCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                // A SQL error returns 0, the same value as "nothing to sync", so callers cannot
                // tell the two apart by the result.
                return 0;
            }
            finally
            {
                conn.Close();
            }

            if (numberOfAffectedRows > 0)
            {
                // The log entry is written after the connection has closed, and only when the
                // update changed something.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numberOfAffectedRows;
        }

        /// <summary>
        /// Counts the active rows of a table by counting its key column, whose name is the table
        /// name plus "ID". For example, "Stock" yields COUNT (StockID) FROM Stock. The table name
        /// is concatenated into the SQL, so it must be an existing table with that key column. The
        /// method returns -1 on a SQL error, which keeps failures apart from an empty table's 0.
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
                sqlQuery = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                searchCommand.CommandText = String.Format(sqlQuery, this.Name);
                conn.Open();
                SqlDataReader reader = searchCommand.ExecuteReader();
                // COUNT always yields exactly one row, so on success this branch is always taken.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // The count goes through its string form and is parsed back with
                    // Convert.ToInt64.
                    numberOfRows = Convert.ToInt64 (reader["COUNT"].ToString());
                }
                // The value is computed before the finally block closes the connection, so closing
                // does not affect the result.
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
            // Returns the new FileTableID as a string, or "" after any failure. Failures are shown
            // to the user in a message box or through SqlExceptionError.
            string errorMessage;
            string resultString;
            string shortInfo = "";
            string longInfo = "";

            // A blank or whitespace name falls back to the name part of fullPath, so
            // "C:\docs\a.pdf" gives "a.pdf". A non-blank name is kept as given, including its
            // spaces.
            if (fileNameOnly.Trim() == "")
                fileNameOnly = System.IO.Path.GetFileName(fullPath);

            // File.Exists is false both for missing paths and for directories, so Directory.Exists
            // is checked next to choose which message to show.
            if (!System.IO.File.Exists(fullPath))
            {
                if (System.IO.Directory.Exists(fullPath) == true)
                {
                    // Message texts are picked by selectedLanguage. Any code other than en, no, de
                    // or fi, including an empty one, gets the text of the final else branch.
                    if (selectedLanguage == "en") shortInfo = "'" + fullPath + "' is a directory and not a file.";
                    else if (selectedLanguage == "no") shortInfo = "'" + fullPath + "' er en katalog og ikke en fil.";
                    else if (selectedLanguage == "de") shortInfo = "'" + fullPath + "' er en mappe og ikke en fil.";
                    else if (selectedLanguage == "fi") shortInfo = "'" + fullPath + "' on hakemisto eikä tiedosto.";
                    else shortInfo = "'" + fullPath + "' är en katalog och inte en fil.";

                    // longInfo is still empty here, so the result is two line breaks followed by
                    // the hint, which shows the path line, a blank line and then the hint.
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

            // This assignment changes the shared databaseConnection2 object, and the value stays
            // set for every later call that uses it.
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand insertCommand = new SqlCommand();
                insertCommand.Connection = conn;
                insertCommand.CommandType = System.Data.CommandType.Text;

                // One batch inserts the binary and then selects @@identity, the last identity
                // value generated on this connection, as IdentityNo.
                sqlQuery = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                insertCommand.CommandText = sqlQuery;
                // A size of -1 maps the parameter to varbinary(max); the whole file is read into
                // memory before it is sent.
                insertCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                conn.Open();
                SqlDataReader reader = insertCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // If no row comes back, result stays "", and the update below then targets
                    // FileTableID "".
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

            // The second step fills in the metadata of the row inserted above. If it fails, the
            // method returns "" even though the binary row from the first step stays in the table.
            DateTime dateTimeNow;
            try
            {
                SqlCommand updateCommand = new SqlCommand();
                updateCommand.Connection = conn;
                updateCommand.CommandType = System.Data.CommandType.Text;

                dateTimeNow = DateTime.Now;

                sqlQuery = "";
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
                // The name and its extension both pass through ProperSqlString with the limits 100
                // and 9. Path.GetExtension keeps the dot, so "a.pdf" gives ".pdf", and a name
                // without a dot gives "".
                updateCommand.Parameters.AddWithValue("@fileName", ProperSqlString(fileNameOnly, 100) ?? "");
                updateCommand.Parameters.AddWithValue("@fileExtension", ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) ?? "");
                updateCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateTimeNow));
                updateCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateTimeNow));
                updateCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                updateCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                // The new row is located by the id string read back from the insert batch.
                updateCommand.Parameters.AddWithValue("@fileTableID", result);

                conn.Open();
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
            // Passing an empty name makes the full overload take the file name from fullPath.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        // Fetch a file from the database by tableName, tableId and fileName
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // Finds the first active FileTable row that matches the non-empty filters and the file
            // name, and writes its binary to fileName on disk. Returns false on a SQL error, when
            // no row matches, or when the file cannot be written.
            bool returnSuccess = true;

            SqlConnection conn = new SqlConnection();
            string sqlQuery = "";

            conn = ConnectToDatabase(databaseConnection2);
            byte[] blob = null;

            string customerExpression = "";
            // An empty customerID drops the customer filter entirely rather than matching rows
            // with an empty CustomerID.
            if (customerID != "") customerExpression = " AND CustomerID = @customerID";

            string tableExpression = "";
            // The table filter applies only when both parts are given; with only tableName or only
            // tableID set, both are ignored and any table matches.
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
                // Parameters are added only for the expressions included in the SQL, so the
                // parameter list always matches the placeholders.
                if (customerExpression != "") fetchCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                if (tableExpression != "")
                {
                    fetchCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                    fetchCommand.Parameters.AddWithValue("@tableID", tableID ?? "");
                }
                // Only the name part is matched, while the full fileName is the output path:
                // "C:\temp\a.pdf" looks up FileName 'a.pdf' and writes to C:\temp\a.pdf.
                fetchCommand.Parameters.AddWithValue("@fileName", Path.GetFileName(fileName) ?? "");

                conn.Open();
                SqlDataReader reader = fetchCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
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
            // null, so no file is created in that case.
            returnSuccess = false;
            if (SaveFileFromByteArray(blob, fileName) == true) returnSuccess = true;

            return returnSuccess;
        }

        // Fetch a file from the database by tableName, tableId and fileName
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Searches across all customers, because an empty customerID drops that filter.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }


        // Fetch a file from the database by its Id (Primary key)
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Looks up the file by FileTableID alone, without checking the Active flag, and writes
            // it to fileName. Unlike the overload that searches by name, it writes an error log
            // entry when the id has no row.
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
                // The id is sent as a string parameter; SQL Server converts it when comparing it
                // with FileTableID.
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
                    DateTime currentDateTime = DateTime.Now;
                    // The missing row is logged, and blob stays null, so the method goes on to
                    // return false.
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
            // Writes the whole array to fileName, and FileMode.Create replaces any existing file
            // of that name. A null array returns false without touching the disk. Any exception,
            // such as a missing folder or a denied path, is logged and turned into false.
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
            // Placeholders are matched case-sensitively, and each form is distinct, so the order
            // of the calls does not change the result. The NOW and plain forms give identical text
            // from the same dateTime. Formats follow the current culture, and numbers are not
            // padded, so March gives %MONTH% = "3".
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

            // CurrentInfo follows the current thread's culture, so the month and day names are in
            // that culture's language.
            DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", format.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", format.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", format.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", format.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            // Uses the local current time as the value for every placeholder.
            DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        // Add a new arbitrary link to be used by other functions
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // Inserts an active FileLink row tying a path to a table row and customer, and returns
            // the new FileLinkID read through @@identity. An empty path returns "" without
            // touching the database, and so does a SQL error.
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
                    result = reader["IdentityNo"].ToString();
                }
                // The id is returned from inside the try block, and the finally block still closes
                // the connection.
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
            // Maps a display name back to its table name, checking the text-document name before
            // the mainDatabaseTable array. Empty input gives "", and an unknown name gives "?".
            // Matching is exact and case-sensitive, and if two entries share a ShowName the first
            // one wins.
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
            // Inverse of GetDatabaseTableFromName: "" for empty input, the text-document name for
            // "TextDocument", the first matching ShowName, and "?" when there is no match.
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

        private void DocumentSearch_Load(object sender, EventArgs e)
        {
            // boolLoadFinished makes the one-time setup run only once, even if Load fires again.
            if (boolLoadFinished == false) LoadAtFirstRun();
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any setup work, so a re-entrant Load during setup does not
            // start the setup a second time.
            boolLoadFinished = true;

            DeclareCommonParameters();

            // Resetting formOpen lets the next Activated event run its full setup.
            formOpen = false;

            // Restores the saved window position before the one-time resize and the value checks.
            LoadDocumentSearchForm();
            ResizeFormOnce(this);

            CheckFormValues(this);
        }

        private void DocumentSearch_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the window gains focus. The formOpen guard limits the
            // setup to the first activation after loading or after CloseForm has reset the flag.
            bool isTrue = true;
            if (formOpen != isTrue)
            {
                formOpen = true;

                // Settings are loaded first, then server, connection and user, because the
                // connection and login steps below use currentConnectionName, currentUserName and
                // currentUserPassword.
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // When the database cannot be reached, only a message is shown, and the window
                // stays open without user settings loaded.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                    {
                        NoConnectionToServerMessage();
                        return;
                    }

                    // A user who has neither offer-read nor document-read access is told so, and
                    // the window is hidden through CloseForm.
                    if (loggedInUser.OfferRead == (short)AccessLevel.No && loggedInUser.DocumentRead == (short)AccessLevel.No)
                    {
                        NoUserAccessMessage();
                        CloseForm();
                    }

                    // firstLoad makes the criteria reset happen once per form instance, so later
                    // activations keep what the user entered.
                    if (firstLoad == false)
                    {
                        ClearForm();
                        firstLoad = true;
                    }
                    string currency = comboBoxCurrency.Text;
                }
            }
        }

        private void DocumentSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close started by the user is cancelled so the window is only hidden and can be
            // shown again; other close reasons go ahead. Both paths save the position through
            // CloseForm.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        public void CloseForm()
        {
            // Saves the position, then clears formOpen so the next activation reloads settings and
            // reconnects, and finally hides the window without disposing it.
            SaveDocumentSearchForm();
            formOpen = false;
            this.Visible = false;
        }

        private bool SaveDocumentSearchForm()
        {
            // Writes the marker "DocSrch" and the X and Y coordinates as length-prefixed strings
            // to DocSrch.frm in formDirectory, which must end with a separator because the path is
            // joined by concatenation. A failed attempt, such as on a locked file, waits
            // timeBetweenSaveLoad milliseconds and retries, up to maxSaveAttempts times. Returns
            // true on the first successful write.
            FileStream stream = null;

            int attempts = 0;

            while (attempts < maxSaveAttempts)
            {
                try
                {
                    stream = new FileStream(formDirectory + "DocSrch.frm", FileMode.Create);

                    BinaryWriter writer = new BinaryWriter(stream);

                    writer.Write("DocSrch");
                    writer.Write(Location.X.ToString());
                    writer.Write(Location.Y.ToString());

                    // Closing the FileStream flushes whatever the BinaryWriter wrote; the writer
                    // itself is not closed.
                    stream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // stream is null if the constructor threw. The resulting exception from
                        // Close is swallowed by the empty inner catch.
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                attempts++;
            }

            try
            {
                // Reached only after every attempt failed. The stream is then already closed or
                // null, and the empty catch absorbs either case.
                stream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        private bool LoadDocumentSearchForm()
        {
            // Reads back the three strings in the same order SaveDocumentSearchForm writes them;
            // the marker is read but not compared. A missing file returns false at once. Other
            // errors, including a corrupt file, are retried up to maxLoadAttempts times and leave
            // Location unchanged.
            FileStream stream = null;
            int attempts = 0;

            while (attempts < maxLoadAttempts)
            {
                try
                {
                    stream = new FileStream(formDirectory + "DocSrch.frm", FileMode.Open, FileAccess.Read);

                    BinaryReader reader = new BinaryReader(stream);

                    string form = reader.ReadString();
                    // Coordinates go through Convert.ToInt16, so each must fit -32768 to 32767;
                    // saved "120" and "80" give the point (120, 80).
                    Location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));

                    stream.Close();

                    return true;
                }
                catch (Exception e)
                {
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // A missing file just means no position was saved yet, so retrying would not
                    // help.
                    if (e is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                attempts++;
            }
            return false;
        }

        private void ClearForm()
        {
            // Resets every search criterion: the yes/no pairs are unchecked, the range checkboxes
            // are off with their pickers disabled, and the text and combo fields are emptied.
            checkBoxFinalisedYes.Checked = false; checkBoxFinalisedNo.Checked = false;
            checkBoxTerminatedYes.Checked = false; checkBoxTerminatedNo.Checked = false;
            checkBoxAcceptedYes.Checked = false; checkBoxAcceptedNo.Checked = false;
            checkBoxCreated.Checked = false;
            // Each From picker is set before its To picker, and DateTime.Now only moves forward,
            // so each To value is never earlier than its From value. The MinDate assignments below
            // therefore do not shift those values.
            dateTimePickerCreatedFrom.Value = DateTime.Now;
            dateTimePickerCreatedTo.Value = DateTime.Now;
            checkBoxModified.Checked = false;
            dateTimePickerModifiedFrom.Value = DateTime.Now;
            dateTimePickerModifiedTo.Value = DateTime.Now;
            checkBoxDate.Checked = false;
            dateTimePickerDateFrom.Value = DateTime.Now;
            dateTimePickerDateTo.Value = DateTime.Now;
            checkBoxDueDate.Checked = false;
            dateTimePickerDueDateFrom.Value = DateTime.Now;
            dateTimePickerDueDateTo.Value = DateTime.Now;
            checkBoxCurrency.Checked = false; comboBoxCurrency.Enabled = false;

            // Each To picker's MinDate is set after the values above, so the minimum equals the
            // fresh From value.
            dateTimePickerDateTo.MinDate = dateTimePickerDateFrom.Value;

            dateTimePickerCreatedTo.MinDate = dateTimePickerCreatedFrom.Value;
            dateTimePickerModifiedTo.MinDate = dateTimePickerModifiedFrom.Value;
            dateTimePickerDueDateTo.MinDate = dateTimePickerModifiedFrom.Value;

            dateTimePickerCreatedFrom.Enabled = false; dateTimePickerCreatedTo.Enabled = false;
            dateTimePickerModifiedFrom.Enabled = false; dateTimePickerModifiedTo.Enabled = false;
            dateTimePickerDateFrom.Enabled = false; dateTimePickerDateTo.Enabled = false;
            dateTimePickerDueDateFrom.Enabled = false; dateTimePickerDueDateTo.Enabled = false;

            textBoxCustomer.Text = "";
            textBoxComment.Text = "";
            textBoxTitle.Text = "";
            textBoxText.Text = "";

            comboBoxCompany.Text = "";
            comboBoxCustomerGroup.Text = "";
        }

        // Common form events

        private void controlBox_Leave(object sender, EventArgs e)
        {
            // Shared Leave handler: when focus leaves a control, its text is rewritten through
            // ProperSqlString. The sender must be a Control, or the cast throws.
            Control currentControl = (Control)sender;
            currentControl.Text = ProperSqlString(currentControl.Text);
        }

        private void checkBoxModified_CheckedChanged(object sender, EventArgs e)
        {
            bool isTrue = true;
            // Both range pickers are enabled exactly when the checkbox is checked, so an unchecked
            // box leaves that date range out of the editable criteria.
            if (checkBoxModified.Checked == isTrue)
            {
                dateTimePickerModifiedFrom.Enabled = true;
                dateTimePickerModifiedTo.Enabled = true;
            }
            else
            {
                dateTimePickerModifiedFrom.Enabled = false;
                dateTimePickerModifiedTo.Enabled = false;
            }
        }

        private void checkBoxCreated_CheckedChanged(object sender, EventArgs e)
        {
            bool isTrue = true;
            // Same pairing for the creation-date range: the pickers are usable only while the box
            // is checked.
            if (checkBoxCreated.Checked == isTrue)
            {
                dateTimePickerCreatedFrom.Enabled = true;
                dateTimePickerCreatedTo.Enabled = true;
            }
            else
            {
                dateTimePickerCreatedFrom.Enabled = false;
                dateTimePickerCreatedTo.Enabled = false;
            }
        }

        private void checkBoxDate_CheckedChanged(object sender, EventArgs e)
        {
            bool isTrue = true;
            // Same pairing for the document-date range.
            if (checkBoxDate.Checked == isTrue)
            {
                dateTimePickerDateFrom.Enabled = true;
                dateTimePickerDateTo.Enabled = true;
            }
            else
            {
                dateTimePickerDateFrom.Enabled = false;
                dateTimePickerDateTo.Enabled = false;
            }
        }

        private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
        {
            bool isTrue = true;
            // The currency list is editable only while its checkbox is checked; ClearForm starts
            // both off.
            if (checkBoxCurrency.Checked == isTrue)
            {
                comboBoxCurrency.Enabled = true;
            }
            else
            {
                comboBoxCurrency.Enabled = false;
            }
        }

        private void dateTimePickerCreatedFrom_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the To date from falling before the From date. When MinDate rises above the
            // current To value, the DateTimePicker moves To up to the new minimum.
            dateTimePickerCreatedTo.MinDate = dateTimePickerCreatedFrom.Value;
        }

        private void dateTimePickerModifiedFrom_ValueChanged(object sender, EventArgs e)
        {
            // Same lower bound for the modification-date range.
            dateTimePickerModifiedTo.MinDate = dateTimePickerModifiedFrom.Value;
        }

        private void dateTimePickerDateFrom_ValueChanged(object sender, EventArgs e)
        {
            // Same lower bound for the document-date range.
            dateTimePickerDateTo.MinDate = dateTimePickerDateFrom.Value;
        }

        private void checkBoxFinalisedYes_CheckedChanged(object sender, EventArgs e)
        {
            bool isTrue = true;
            // The Focused test limits the reaction to changes the user makes on this box, so
            // programmatic resets such as ClearForm do not cascade. Checking Yes clears No, while
            // leaving both unchecked stays allowed.
            if (checkBoxFinalisedYes.Focused == isTrue && checkBoxFinalisedYes.Checked == isTrue)
            {
                checkBoxFinalisedNo.Checked = false;
            }
        }

    }
}
