/*
 * Supports a database maintenance form with helpers that copy fee posts, sync stock, count rows,
 * store and fetch files, fill date placeholders, map table names and read WMI machine data, plus
 * the form's load, activate and close handlers. Each database helper gets a fresh connection from
 * ConnectToDatabase(databaseConnection2), opens it, runs its command and closes it in finally. On
 * a SqlException it calls SqlExceptionError and returns a sentinel such as "", -1, 0 or false.
 * Files are stored in two steps: the bytes are inserted first, then the metadata is set on the row
 * with the returned identity. The Activated handler does one-time setup, guarded by formOpen;
 * closing resets that flag, saves the layout to DBMntn.frm and hides the form.
 */
using System;
using System.Net.Mail;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Text;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
    {
    public partial class DatabaseMaintenance : Form
        {
        /// <summary>
        /// AddWithValue treats a parameter whose Value is null as not supplied and the command
        /// fails, so null is sent as an empty string instead. The return type is object because
        /// that is what AddWithValue takes.
        /// </summary>
        private static object SqlParameterValue(string value)
            {
            return value ?? "";
            }
        /// <summary>
        /// Copies one active FeePost row onto the bill newBillID. It reads the first row matching
        /// searchString, then inserts a copy with a new post number, BillRemindID '-1', BillFee
        /// 'False' and fresh created/modified stamps. If no row matches or the read fails, nothing
        /// is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
            {
            SqlConnection sqlConnection = new SqlConnection();
            // The one connection object serves both commands; each finally closes it, so the
            // second step can open it again.
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string result = "";
            string orderFeeId = "";
            string templateFeeId = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string newPostNumber = GetNewPostNumber();
            bool postFound = false;
            string billDate = "";
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                result = "";
                // searchString is appended directly after the Active filter, so it must start with
                // a conjunction such as " AND FeePost.FeePostID = 5".
                result = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText "
                    + "FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // The text has no {0}, so Format returns it unchanged; a literal brace in
                // searchString would make Format throw a FormatException.
                sqlCommand.CommandText = String.Format(result, Name);
                sqlConnection.Open();
                SqlDataReader rdr = sqlCommand.ExecuteReader();
                // Only the first row is used; any other rows that match are ignored.
                if (rdr.HasRows)
                    {
                    rdr.Read();
                    // Every column is kept as a string via ToString, so a DBNull value becomes "".
                    orderFeeId = rdr["OrderFeeID"].ToString();
                    templateFeeId = rdr["TemplateFeeID"].ToString();
                    price = rdr["Price"].ToString();
                    vatText = rdr["VatText"].ToString();
                    vatPercent = rdr["VatPercent"].ToString();
                    description = rdr["Description"].ToString();
                    billDate = rdr["BillDate"].ToString();
                    postFound = true;
                    }
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                }
            finally
                {
                sqlConnection.Close();
                }
            // postFound stays false both when no row matched and when the select threw, so both
            // cases end here without an insert.
            if (!postFound)
                {
                return;
                }

            DateTime dateNow = DateTime.Now;
            try
                {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                result = "";
                result = "INSERT INTO [FeePost] "
                    + "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                    + "VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand2.Parameters.AddWithValue("@BillID", SqlParameterValue(newBillID));
                sqlCommand2.Parameters.AddWithValue("@OrderFeeID", orderFeeId);
                sqlCommand2.Parameters.AddWithValue("@TemplateFeeID", templateFeeId);
                sqlCommand2.Parameters.AddWithValue("@Number", SqlParameterValue(newPostNumber));
                // The price was read as culture-formatted text; swapping the comma for a dot turns
                // "125,50" into "125.50" before it goes to the server as a string parameter for
                // conversion.
                sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Description", description);
                // The bill date goes back as the text ToString produced from the read value, in
                // the current culture's format.
                sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand2.Parameters.AddWithValue("@DateCreated", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand2.Parameters.AddWithValue("@DateModified", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand2.Parameters.AddWithValue("@UserCreated", SqlParameterValue(loggedInUser.UserName));
                sqlCommand2.Parameters.AddWithValue("@UserModified", SqlParameterValue(loggedInUser.UserName));
                sqlCommand2.CommandText = String.Format(result, Name);
                sqlConnection.Open();
                // ExecuteReader runs the INSERT; no result set comes back, and the finally block's
                // Close ends the reader with the connection.
                SqlDataReader rdr2 = sqlCommand2.ExecuteReader();
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                }
            finally
                {
                sqlConnection.Close();
                }
            }
        /// <summary>
        /// Sets each Stock row's Quantity to the negative of its linked OrderService.Amount, so an
        /// Amount of 3 gives a Quantity of -3. Returns the number of rows changed, or 0 when the
        /// update fails. A MultiUpdate log entry with id "-1" is written only when at least one row
        /// changed.
        /// </summary>
        private int SyncStockWithOrder()
            {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            int numberOfAffectedRows = 0;
            DateTime dateNow = DateTime.Now;
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = "UPDATE Stock " +
                    "SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified " +
                    "FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID " +
                    "AND Stock.Quantity != - OrderService.Amount";
                sqlCommand.Parameters.AddWithValue("@DateModified", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand.Parameters.AddWithValue("@UserModified", SqlParameterValue(loggedInUser.UserName));
                sqlCommand.CommandText = String.Format(cmdText, Name);
                sqlConnection.Open();
                numberOfAffectedRows = sqlCommand.ExecuteNonQuery();
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                return 0;
                }
            finally
                {
                sqlConnection.Close();
                }
            if (numberOfAffectedRows > 0)
                {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
                }
            return numberOfAffectedRows;
            }
        /// <summary>
        /// Counts the active rows of the given table by counting its "&lt;table&gt;ID" column, so
        /// the table needs both that column and an Active column. Returns -1 when the query fails,
        /// which callers can tell apart from an empty table's 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
            {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string result;
            long numberOfRows = 0;
            // Inside a bracketed identifier a closing bracket is written twice, so "a]b" becomes
            // [a]]b]; null is treated as "".
            string tableIdentifier = (table ?? "").Replace("]", "]]");
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                result = "";
                // For table "Customer" this gives SELECT COUNT ([CustomerID]) AS 'COUNT' FROM
                // [Customer] WHERE Active = 'True'; COUNT of a column skips NULL values in it.
                result = "SELECT COUNT ([" + tableIdentifier + "ID]) AS 'COUNT' FROM [" + tableIdentifier + "] WHERE Active = 'True'";
                sqlCommand.CommandText = String.Format(result, Name);
                sqlConnection.Open();
                SqlDataReader rdr = sqlCommand.ExecuteReader();
                if (rdr.HasRows)
                    {
                    rdr.Read();
                    // COUNT yields exactly one row, so the HasRows branch always runs once the
                    // query succeeds.
                    numberOfRows = Convert.ToInt64(rdr["COUNT"].ToString());
                    }
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                return -1;
                }
            finally
                {
                sqlConnection.Close();
                }
            return numberOfRows;
            }
        /// <summary>
        /// Stores a disk file in FileTable and returns the new FileTableID as a string, or "" on
        /// any failure. The bytes are inserted first to obtain the identity; a second statement
        /// then fills in owner, table link, name, extension and stamps on that row. If that second
        /// step fails, "" is returned while the row holding the bytes from the first step stays in
        /// the table.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
            {
            // A blank display name (empty or only whitespace) falls back to the name part of
            // fullPath, so "C:\Docs\scan.pdf" gives "scan.pdf".
            if (fileNameOnly.Trim() == "")
                {
                fileNameOnly = Path.GetFileName(fullPath);
                }
            // A path that is not an existing file gets one of two localized messages, one for a
            // directory and one for anything else, and "" is returned before any connection is
            // opened.
            if (!File.Exists(fullPath))
                {
                if (Directory.Exists(fullPath))
                    {
                    string directoryMessage;
                    // Any language code not listed here falls through to the final else branch.
                    if (selectedLanguage == "en")
                        {
                        directoryMessage = "'" + fullPath + "' is a directory and not a file." + "\r\n" + "\r\n" + "Only files can be added.";
                        }
                    else if (selectedLanguage == "no")
                        {
                        directoryMessage = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n" + "\r\n" + "Bare filer kan legges til.";
                        }
                    else if (selectedLanguage == "de")
                        {
                        directoryMessage = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n" + "\r\n" + "Kun filer kan tilføjes.";
                        }
                    else if (selectedLanguage == "fi")
                        {
                        directoryMessage = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n" + "\r\n" + "Vain tiedostoja voidaan lisätä.";
                        }
                    else
                        {
                        directoryMessage = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n" + "\r\n" + "Endast filer kan läggas till.";
                        }

                    MessageBox.Show(directoryMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                    }
                string erronousFile;
                if (selectedLanguage == "en")
                    {
                    erronousFile = "'" + fullPath + "' is an invalid file.";
                    }
                else if (selectedLanguage == "no")
                    {
                    erronousFile = "'" + fullPath + "' er en ugyldig fil.";
                    }
                else if (selectedLanguage == "de")
                    {
                    erronousFile = "'" + fullPath + "' er en ugyldig fil.";
                    }
                else if (selectedLanguage == "fi")
                    {
                    erronousFile = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                else
                    {
                    erronousFile = "'" + fullPath + "' är en ogiltig fil.";
                    }

                MessageBox.Show(erronousFile, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
                }
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string propertyID = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string queryProperty = "";
                // The INSERT and the SELECT run as one batch, so the reader's first result set
                // holds @@identity, which is the last identity created in this session.
                queryProperty = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = queryProperty;
                // Size -1 maps to VARBINARY(MAX); the whole file is read into memory in one call.
                sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                sqlConnection.Open();
                SqlDataReader rdr2 = sqlCommand.ExecuteReader();
                if (rdr2.HasRows)
                    {
                    rdr2.Read();
                    propertyID = rdr2["IdentityNo"].ToString();
                    }
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                return "";
                }
            finally
                {
                sqlConnection.Close();
                }
            // Step two reuses the identity from step one; Active is set to 'True' here, together
            // with the rest of the metadata.
            try
                {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                DateTime dateNow = DateTime.Now;
                string queryProperty = "";
                queryProperty = "UPDATE FileTable SET "
                    + "Active = 'True', "
                    + "CustomerID = @CustomerID, "
                    + "TableName = @TableName, "
                    + "TableID = @TableID, "
                    + "FileName = @FileName, "
                    + "FileExtension = @FileExtension, "
                    + "Comment = '" + "" + "', "
                    + "DateCreated = @DateCreated, "
                    + "DateModified = @DateModified, "
                    + "UserCreated = @UserCreated, "
                    + "UserModified = @UserModified "
                    + "WHERE FileTableID = @FileTableID";
                sqlCommand2.Parameters.AddWithValue("@CustomerID", SqlParameterValue(customerID));
                sqlCommand2.Parameters.AddWithValue("@TableName", SqlParameterValue(tableName));
                sqlCommand2.Parameters.AddWithValue("@TableID", SqlParameterValue(tableId));
                sqlCommand2.Parameters.AddWithValue("@FileName", SqlParameterValue(ProperSqlString(fileNameOnly, 100)));
                // The extension is taken from the display name, not from fullPath, and includes
                // the dot, for example ".pdf".
                sqlCommand2.Parameters.AddWithValue("@FileExtension", SqlParameterValue(ProperSqlString(Path.GetExtension(fileNameOnly), 9)));
                sqlCommand2.Parameters.AddWithValue("@DateCreated", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand2.Parameters.AddWithValue("@DateModified", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand2.Parameters.AddWithValue("@UserCreated", SqlParameterValue(loggedInUser.UserName));
                sqlCommand2.Parameters.AddWithValue("@UserModified", SqlParameterValue(loggedInUser.UserName));
                sqlCommand2.Parameters.AddWithValue("@FileTableID", propertyID);
                sqlCommand2.CommandText = String.Format(queryProperty, Name);
                sqlConnection.Open();
                int updatePicture = sqlCommand2.ExecuteNonQuery();
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                return "";
                }
            finally
                {
                sqlConnection.Close();
                }
            return propertyID;
            }
        /// <summary>
        /// Same as the full overload, but the stored name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
            {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
            }
        /// <summary>
        /// Writes the first active stored file whose name matches fileName to the path fileName. A
        /// customer filter is applied only when customerID is non-empty, and a table filter only
        /// when both tableName and tableID are non-empty. Returns true only if a row was found and
        /// the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
            {
            string customerRestriction = "";
            if (customerID != "")
                {
                customerRestriction = " AND CustomerID = @CustomerID";
                }
            string tableRestriction = "";
            if (tableName != "" && tableID != "")
                {
                tableRestriction = " AND TableName = @TableName AND TableID = @TableID";
                }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            byte[] file = null;
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerRestriction + tableRestriction + " AND FileName = @FileName";
                // All four parameters are always added; those whose filter was left out of the SQL
                // text are simply not referenced by it.
                sqlCommand.Parameters.AddWithValue("@CustomerID", SqlParameterValue(customerID));
                sqlCommand.Parameters.AddWithValue("@TableName", SqlParameterValue(tableName));
                sqlCommand.Parameters.AddWithValue("@TableID", SqlParameterValue(tableID));
                // Only the name part is matched, so "C:\Temp\a.pdf" looks up "a.pdf", while the
                // full path is where the bytes are written.
                sqlCommand.Parameters.AddWithValue("@FileName", SqlParameterValue(Path.GetFileName(fileName)));
                sqlCommand.CommandText = String.Format(cmdText, Name);
                sqlConnection.Open();
                SqlDataReader rdr = sqlCommand.ExecuteReader();
                if (rdr.HasRows)
                    {
                    rdr.Read();
                    file = (byte[])rdr["FileBinary"];
                    }
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                file = null;
                return false;
                }
            finally
                {
                sqlConnection.Close();
                }

            bool returnValue = false;
            // When no row matched, file is still null, and SaveFileFromByteArray returns false for
            // it.
            if (SaveFileFromByteArray(file, fileName))
                {
                returnValue = true;
                }
            return returnValue;
            }
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
            {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
            }
        /// <summary>
        /// Fetches a stored file by its FileTableID alone and writes it to fileName. Unlike the
        /// filtered overload, it writes an error log entry when no row exists.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
            {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            byte[] file = null;
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string cmdText = "";
                cmdText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.Parameters.AddWithValue("@FileTableID", SqlParameterValue(id));
                sqlCommand.CommandText = String.Format(cmdText, Name);
                sqlConnection.Open();
                SqlDataReader rdr = sqlCommand.ExecuteReader();
                if (rdr.HasRows)
                    {
                    rdr.Read();
                    file = (byte[])rdr["FileBinary"];
                    }
                else
                    {
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not select FileBinary from database.", "Error entry.");
                    }
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                file = null;
                return false;
                }
            finally
                {
                sqlConnection.Close();
                }

            bool returnValue = false;
            if (SaveFileFromByteArray(file, fileName))
                {
                returnValue = true;
                }
            return returnValue;
            }
        /// <summary>
        /// Writes the bytes to fileName, and FileMode.Create replaces any existing file. Any I/O
        /// exception is logged and gives false; a null array gives false without a log entry.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
            {
            if (byteArray != null)
                {
                try
                    {
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                    return true;
                    }
                catch (Exception err)
                    {
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not create the file fetched from database.", err.Message);
                    return false;
                    }
                }
            return false;
            }
        /// <summary>
        /// Replaces fixed %TOKEN% placeholders with parts of dateTime, formatted by the current
        /// culture. Matching is case-sensitive. Each NOW token gives the same value as its plain
        /// form, so %DATENOW% and %DATE% both become the short date. Month and day-of-year numbers
        /// are not padded, so March gives "3".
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
            // Month and day names come from the current culture, so the same template produces
            // different words on machines set to different languages.
            DateTimeFormatInfo dayAndMonthName = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dayAndMonthName.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dayAndMonthName.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dayAndMonthName.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dayAndMonthName.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
            }
        /// <summary>
        /// Uses the current local time for every placeholder.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
            {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
            }

        /// <summary>
        /// Records a link to a file path rather than the file's contents, and returns the new
        /// FileLink id. An empty path returns "" without touching the database, as does a failed
        /// insert.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
            {
            if (path == "")
                {
                return "";
                }
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string linkID = "";
            try
                {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                DateTime dateNow = DateTime.Now;
                string result = "";
                result = "INSERT INTO [FileLink] "
                    + "([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                    + "VALUES('True', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlCommand.Parameters.AddWithValue("@CustomerID", SqlParameterValue(customerID));
                sqlCommand.Parameters.AddWithValue("@TableName", SqlParameterValue(tableName));
                sqlCommand.Parameters.AddWithValue("@TableID", SqlParameterValue(tableID));
                sqlCommand.Parameters.AddWithValue("@Path", SqlParameterValue(path));
                sqlCommand.Parameters.AddWithValue("@DateCreated", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand.Parameters.AddWithValue("@DateModified", SqlParameterValue(ConvertToSqlDateTime(dateNow)));
                sqlCommand.Parameters.AddWithValue("@UserCreated", SqlParameterValue(loggedInUser.UserName));
                sqlCommand.Parameters.AddWithValue("@UserModified", SqlParameterValue(loggedInUser.UserName));
                sqlCommand.CommandText = String.Format(result, Name);
                sqlConnection.Open();
                SqlDataReader rdr = sqlCommand.ExecuteReader();
                if (rdr.HasRows)
                    {
                    rdr.Read();
                    linkID = rdr["IdentityNo"].ToString();
                    }
                }
            catch (SqlException sqlException)
                {
                SqlExceptionError(sqlException);
                return "";
                }
            finally
                {
                sqlConnection.Close();
                }
            return linkID;
            }
        /// <summary>
        /// Maps a display name to its table name. "" maps to "", the text-document label maps to
        /// "TextDocument" because that entry is not in mainDatabaseTable, the first matching
        /// ShowName gives its Name, and anything else gives "?".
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

            for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                if (mainDatabaseTable[i].ShowName == name)
                    {
                    return mainDatabaseTable[i].Name;
                    }
                }

            return "?";
            }
        /// <summary>
        /// Does the reverse mapping with the same special cases, returning "?" for unknown tables.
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
        /// Runs the WMI query "SELECT &lt;Instance&gt; FROM &lt;Win32Class&gt;" and returns the
        /// first property of the first object found. It returns "" when nothing is found or
        /// anything throws, including ToString on a null property value. With two video
        /// controllers, for example, only the first caption is returned.
        /// </summary>
        private string GetWin32Information(string Win32Class, string Instance)
            {
            try
                {
                using (System.Management.ManagementObjectSearcher moSearch = new System.Management.ManagementObjectSearcher("SELECT " + Instance + " FROM " + Win32Class))
                    {
                    foreach (System.Management.ManagementObject strInfo in moSearch.Get())
                        {
                        System.Management.PropertyDataCollection.PropertyDataEnumerator propertyEnumerator = strInfo.Properties.GetEnumerator();
                        if (propertyEnumerator.MoveNext())
                            {
                            return propertyEnumerator.Current.Value.ToString();
                            }
                        }
                    }
                }
            catch (Exception)
                {
                }
            return "";
            }
        /// <summary>
        /// Each field costs a separate WMI query; a value that cannot be read is left as "".
        /// </summary>
        private ComputerSoftFingerPrint GetComputerSoftFingerPrint()
            {
            ComputerSoftFingerPrint computerSoftFingerPrint = new ComputerSoftFingerPrint();

            computerSoftFingerPrint.NumberOfLogicalProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfLogicalProcessors");
            computerSoftFingerPrint.NumberOfProcessors = GetWin32Information("Win32_ComputerSystem", "NumberOfProcessors");
            computerSoftFingerPrint.SystemType = GetWin32Information("Win32_ComputerSystem", "SystemType");
            computerSoftFingerPrint.TotalPhysicalMemory = GetWin32Information("Win32_ComputerSystem", "TotalPhysicalMemory");

            computerSoftFingerPrint.MBVendor = GetWin32Information("Win32_ComputerSystemProduct", "Vendor");

            computerSoftFingerPrint.VideoCaption = GetWin32Information("Win32_VideoController", "Caption");

            computerSoftFingerPrint.ProcessorId = GetWin32Information("Win32_Processor", "ProcessorId");

            return computerSoftFingerPrint;
            }
        private ComputerHardFingerPrint GetComputerHardFingerPrint()
            {
            ComputerHardFingerPrint computerHardFingerPrint = new ComputerHardFingerPrint();

            computerHardFingerPrint.InstallDate = GetWin32Information("Win32_OperatingSystem", "InstallDate");
            computerHardFingerPrint.SerialNumber = GetWin32Information("Win32_OperatingSystem", "SerialNumber");
            computerHardFingerPrint.OSCaption = GetWin32Information("Win32_OperatingSystem", "Caption");

            // WMI datetime text starts with 14 digits covering year through seconds; cutting there
            // drops the fractional seconds and the time-zone offset.
            if (computerHardFingerPrint.InstallDate.Length > 14)
                {
                computerHardFingerPrint.InstallDate = computerHardFingerPrint.InstallDate.Substring(0, 14);
                }

            return computerHardFingerPrint;
            }
        private OSInformation GetOSInformation()
            {
            OSInformation osInformation = new OSInformation();

            osInformation.Caption = GetWin32Information("Win32_OperatingSystem", "Caption");
            osInformation.CodeSet = GetWin32Information("Win32_OperatingSystem", "CodeSet");
            osInformation.CSDVersion = GetWin32Information("Win32_OperatingSystem", "CSDVersion");
            osInformation.LastBootUpTime = GetWin32Information("Win32_OperatingSystem", "LastBootUpTime");
            osInformation.OSArchitecture = GetWin32Information("Win32_OperatingSystem", "OSArchitecture");
            osInformation.Version = GetWin32Information("Win32_OperatingSystem", "Version");
            osInformation.SystemDirectory = GetWin32Information("Win32_OperatingSystem", "SystemDirectory");
            osInformation.WindowsDirectory = GetWin32Information("Win32_OperatingSystem", "WindowsDirectory");

            // Same 14-character cut as for the install date, for the same datetime text format.
            if (osInformation.LastBootUpTime.Length > 14)
                {
                osInformation.LastBootUpTime = osInformation.LastBootUpTime.Substring(0, 14);
                }

            return osInformation;
            }
        /// <summary>
        /// Pickers start disabled, and formOpen is cleared so the next Activated event runs the
        /// one-time setup; the saved layout is then loaded and the form resized once.
        /// </summary>
        private void DatabaseMaintenance_Load(object sender, EventArgs e)
            {
            DeclareCommonParameters();
            formOpen = false;
            dateTimePickerDeleteHistory.Enabled = false;
            dateTimePickerDeleteEmail.Enabled = false;
            dateTimePickerDeleteLog.Enabled = false;
            dateTimePickerDeleteTransactionLog.Enabled = false;
            dateTimePickerDeleteNotes.Enabled = false;
            dateTimePickerDeleteFiles.Enabled = false;
            LoadDatabaseMaintenanceForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
            }
        /// <summary>
        /// Activated fires each time the form gets focus, and formOpen restricts the setup to the
        /// first activation after opening. Settings, server, connection and user load in that order
        /// before the database is fetched. A failure to get the database or to load user settings
        /// shows the no-connection message and skips ValidateForm.
        /// </summary>
        private void DatabaseMaintenance_Activated(object sender, EventArgs e)
            {
            if (!formOpen)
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
                else if (!LoadUserSettings(currentUserName, currentUserPassword))
                    {
                    NoConnectionToServerMessage();
                    }
                else
                    {
                    ValidateForm();
                    }
                }
            }
        private void DatabaseMaintenance_FormClosing(object sender, FormClosingEventArgs e)
            {
            // A user close is cancelled so the form is only hidden and can be shown again; other
            // close reasons go ahead. CloseForm runs in both cases.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
            }
        /// <summary>
        /// Clearing formOpen makes the next activation reload everything; the layout is saved
        /// before the form is hidden.
        /// </summary>
        public void CloseForm()
            {
            formOpen = false;
            SaveDatabaseMaintenanceForm();
            Visible = false;
            }
        /// <summary>
        /// Writes the form's position, checkbox states and picker dates as length-prefixed strings
        /// after the marker "DBMntn". Whatever reads this file must read the values in the same
        /// order. Dates use the culture's short format. A failed attempt waits timeBetweenSaveLoad
        /// and retries, up to maxSaveAttempts times; false means every attempt failed.
        /// </summary>
        private bool SaveDatabaseMaintenanceForm()
            {
            FileStream fileStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
                {
                try
                    {
                    fileStream = new FileStream(formDirectory + "DBMntn.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write("DBMntn");
                    binaryWriter.Write(Location.X.ToString());
                    binaryWriter.Write(Location.Y.ToString());
                    binaryWriter.Write(checkBoxDeleteNonActive.Checked.ToString());
                    binaryWriter.Write(checkBoxDeleteHistory.Checked.ToString());
                    binaryWriter.Write(checkBoxDeleteFiles.Checked.ToString());
                    binaryWriter.Write(checkBoxDeleteEmail.Checked.ToString());
                    binaryWriter.Write(checkBoxDeleteLog.Checked.ToString());
                    binaryWriter.Write(checkBoxDeleteTransactionLog.Checked.ToString());
                    binaryWriter.Write(checkBoxDeleteNotes.Checked.ToString());
                    binaryWriter.Write(dateTimePickerDeleteHistory.Value.ToShortDateString());
                    binaryWriter.Write(dateTimePickerDeleteFiles.Value.ToShortDateString());
                    binaryWriter.Write(dateTimePickerDeleteEmail.Value.ToShortDateString());
                    binaryWriter.Write(dateTimePickerDeleteLog.Value.ToShortDateString());
                    binaryWriter.Write(dateTimePickerDeleteTransactionLog.Value.ToShortDateString());
                    binaryWriter.Write(dateTimePickerDeleteNotes.Value.ToShortDateString());
                    fileStream.Close();
                    return true;
                    }
                catch (Exception)
                    {
                    // If the FileStream constructor threw, fileStream is still null or the
                    // previous stream, and this inner catch absorbs any error from Close.
                    try
                        {
                        fileStream.Close();
                        }
                    catch (Exception)
                        {
                        }
                    Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
            // One last Close after every attempt has failed, with any error ignored.
            try
                {
                fileStream.Close();
                }
            catch (Exception)
                {
                }
            return false;
            }
        }
    }
