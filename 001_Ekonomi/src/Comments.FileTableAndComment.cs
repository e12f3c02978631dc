/*
 * Shows and saves the Comment column of one row in a table chosen through Module1.g_int and
 * Module1.g_int2, and holds database helpers for stored files, file links, fee post copies, stock
 * quantities, row counts and date placeholders. Each database helper makes a fresh connection with
 * ConnectToDatabase(databaseConnection2), runs its command, closes the connection in a finally
 * block and reports any SqlException through SqlExceptionError, usually returning a fallback
 * value. The form loads once through Comments_Load and LoadAtFirstRun, then reloads on each
 * Activated while formOpen is false. The private Close hides the form instead of disposing it and
 * resets formOpen and currentID, so the same instance can be shown again for another row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace Ekonomi
{
    public partial class Comments : Form
    {
        /// <summary>
        /// Copies one existing FeePost, selected by searchString, into a new FeePost row tied to
        /// newBillID. It reads the row first on one connection, then opens the same connection
        /// again for the INSERT; if the read finds nothing or fails, no row is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "";
            String strOrderFeeID = "", strTemplateFeeID = "", strPrice = "", strVatText = "", strVatPercent = "", strDescription = "";
            // The post number is fetched before the read, so it is taken even when no row is found
            // and nothing gets copied.
            String strNumber = GetNewPostNumber();
            // Find all information about the FeePost
            string billDate = "";
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                strSql = "";
                // searchString is appended right after the Active test with no connective of its
                // own, so it must start with one, for example " AND ...", or the SQL will not
                // parse.
                strSql = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText"
                        + " FROM FeePost WHERE FeePost.Active = 'True'" + searchString; // All values
                command2.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                SqlDataReader rdr3 = command2.ExecuteReader();
                if (rdr3.HasRows == true)
                {
                    // Only the first matching row is read; if searchString matches several fee
                    // posts, only one copy is made.
                    rdr3.Read();
                    strOrderFeeID = rdr3["OrderFeeID"].ToString();
                    strTemplateFeeID = rdr3["TemplateFeeID"].ToString();
                    strPrice = rdr3["Price"].ToString();
                    strVatText = rdr3["VatText"].ToString();
                    strVatPercent = rdr3["VatPercent"].ToString();
                    strDescription = rdr3["Description"].ToString();
                    billDate = rdr3["BillDate"].ToString();
                }
                else
                {
                    // No rows selected
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException exception1)
            {
                // A failed read ends the method here, before any INSERT, and the finally block
                // still closes the connection.
                SqlExceptionError(exception1);
                return;
            }
            finally
            {
                connection.Close();
            }
            // -----------------
            DateTime dateTime1 = DateTime.Now;
            try
            {
                SqlCommand commandInsert = new SqlCommand();
                commandInsert.Connection = connection;
                commandInsert.CommandType = CommandType.Text;
                strSql = "";
                // The copy is tied to the bill only: BillRemindID is '-1', BillFee is 'False' and
                // the BillDate and other fee values are copied as read.
                strSql = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description]"
                    + ",[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])"
                    + " VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description"
                        + ", 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                commandInsert.Parameters.AddWithValue("@BillID", newBillID ?? "");
                commandInsert.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
                commandInsert.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                commandInsert.Parameters.AddWithValue("@Number", strNumber ?? "");
                // Decimal commas become points before the value is sent, so "125,50" is passed as
                // "125.50"; VatPercent below gets the same change.
                commandInsert.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                commandInsert.Parameters.AddWithValue("@VatText", strVatText);
                commandInsert.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                commandInsert.Parameters.AddWithValue("@Description", strDescription);
                commandInsert.Parameters.AddWithValue("@BillDate", billDate);
                commandInsert.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime1));
                commandInsert.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime1));
                commandInsert.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                commandInsert.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                commandInsert.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                // ExecuteReader still runs the INSERT; the returned reader is never read.
                SqlDataReader rdrInsert = commandInsert.ExecuteReader(); // Execute the INSERT
            }
            catch (System.Data.SqlClient.SqlException exception1)
            {
                SqlExceptionError(exception1);
            }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Sets every linked Stock quantity to the negative of its OrderService amount and returns
        /// how many Stock rows changed, or 0 on an SQL error, so a failure and a run with nothing
        /// to change both return 0.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "";
            int k = 0;
            DateTime dateTime1 = DateTime.Now;
            try
            {
                SqlCommand command1 = new SqlCommand();
                command1.Connection = connection;
                command1.CommandType = CommandType.Text;
                strSql = "";
                // Rows are matched on OrderServiceID; an Amount of 5 sets Quantity to -5, and the
                // != test skips rows that already hold -5, so only rows out of step are counted in
                // k.
                strSql = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified " + " FROM Stock, OrderService"
                    + " WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                command1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime1));
                command1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                command1.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                k = command1.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return 0; }
            finally
            {
                connection.Close();
            }
            // A single log entry covers all changed rows, with "-1" as the row id, and it is
            // written only when at least one row changed.
            if (k > 0) InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            return k;
        }
        /// <summary>
        /// Counts the rows whose Active column is 'True' in the named table; the count is 0 when no
        /// row comes back and -1 after an SQL error, so callers can tell the two apart.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "";
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                strSql = "";
                // The counted column is the table name plus "ID", so "Bill" gives "SELECT COUNT
                // (BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'"; the table must follow that
                // naming.
                strSql = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                command2.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                SqlDataReader rdr3 = command2.ExecuteReader();
                long c = 0;
                if (rdr3.HasRows == true)
                {
                    rdr3.Read();
                    c = Convert.ToInt64(rdr3["COUNT"].ToString());
                }
                return c;
            }
            catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return -1; }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Stores a file from disk in FileTable in two steps: first the bytes alone, which returns
        /// the new FileTableID, then an UPDATE that fills in the owner and name columns for that
        /// id. Returns the new id as a string, or "" when the path is not a file or either step
        /// fails.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Get the name of the file
            if (fileNameOnly.Trim() == "") fileNameOnly = System.IO.Path.GetFileName(fullPath);
            // ------
            if (!System.IO.File.Exists(fullPath))
            {
                String message = "";
                // File.Exists is false for a directory as well as for a missing file, so this
                // check picks the warning text; the default branch covers any language other than
                // the four listed.
                if (System.IO.Directory.Exists(fullPath))
                {
                    // Is a directory
                    if (selectedLanguage == "en") message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    else if (selectedLanguage == "no") message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    else if (selectedLanguage == "de") message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    else if (selectedLanguage == "fi") message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    else message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Invalid file
                    if (selectedLanguage == "en") message = "'" + fullPath + "' is an invalid file.";
                    else if (selectedLanguage == "no") message = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "de") message = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "fi") message = "'" + fullPath + "' on virheellinen tiedosto.";
                    else message = "'" + fullPath + "' är en ogiltig fil.";
                    MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return "";
            }
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "";
            string strIdentityNo = "";
            databaseConnection2.ConnectTimeOut = 0; // Set the timeout to zero
            try
            {
                // 1. Insert bin file in the temp table
                SqlCommand commandInsert1 = new SqlCommand();
                commandInsert1.Connection = connection;
                commandInsert1.CommandType = CommandType.Text;
                strSql = "";
                // fullPath is read on the client and its bytes are passed as a parameter.
                // @@identity returns the id of the row just inserted.
                strSql = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                commandInsert1.CommandText = strSql;
                // The whole file is read into memory and sent as one VarBinary parameter; size -1
                // makes it a max-length parameter, so large files are not cut off.
                commandInsert1.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                connection.Open();
                SqlDataReader rdr3 = commandInsert1.ExecuteReader(); // Execute the INSERT
                if (rdr3.HasRows == true)
                {
                    rdr3.Read();
                    // strIdentityNo stays "" if the insert returns no identity row.
                    strIdentityNo = rdr3["IdentityNo"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return ""; }
            finally
            {
                connection.Close();
            }
            try
            {
                // 2. Update table with correct data
                SqlCommand commandInsert1 = new SqlCommand();
                commandInsert1.Connection = connection;
                commandInsert1.CommandType = CommandType.Text;
                DateTime dateTime1 = DateTime.Now;
                strSql = "";
                // Step two targets the row made in step one through strIdentityNo; it is reached
                // only when step one raised no SQL error, and it also sets Active to 'True'.
                strSql = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = @FileName"
                        + ", FileExtension = @FileExtension, Comment = ''"
                        + ", DateCreated = @DateCreated, DateModified = @DateModified"
                        + ", UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                commandInsert1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                commandInsert1.Parameters.AddWithValue("@TableName", tableName ?? "");
                commandInsert1.Parameters.AddWithValue("@TableID", tableId ?? "");
                commandInsert1.Parameters.AddWithValue("@FileName", ProperSqlString(fileNameOnly, 100) ?? "");
                // The extension is taken from fileNameOnly, not fullPath, so a name given by the
                // caller sets the stored extension, for example ".pdf".
                commandInsert1.Parameters.AddWithValue("@FileExtension", ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) ?? "");
                commandInsert1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime1));
                commandInsert1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime1));
                commandInsert1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                commandInsert1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                commandInsert1.Parameters.AddWithValue("@FileTableID", strIdentityNo);
                commandInsert1.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                int j = commandInsert1.ExecuteNonQuery(); // Execute the UPDATE
            }
            catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return ""; }
            finally
            {
                connection.Close();
            }
            return strIdentityNo;
        }
        /// <summary>
        /// Stores the file under the name taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath) // Overload
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }
        /// <summary>
        /// Finds an active FileTable row by file name, optionally narrowed by customer and by owner
        /// table and id, and writes its bytes to fileName on disk. Returns false on an SQL error,
        /// when no row matches or when the file cannot be written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool resultOK = true; // Result, define default value   
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "", strWhere1 = "", strWhere2 = "";
            // An empty customerID drops the customer filter, and the table filter is added only
            // when both tableName and tableID are non-empty; a null customerID still adds the
            // filter, with "" as its value.
            if (customerID != "") strWhere1 = " AND CustomerID = @CustomerID";
            if (tableName != "" && tableID != "") strWhere2 = " AND TableName = @TableName AND TableID = @TableID";
            byte[] fileBytes = null;
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                strSql = "";
                strSql = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + strWhere1 + strWhere2 + " AND FileName = @FileName";
                if (strWhere1 != "") command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                if (strWhere2 != "")
                {
                    command2.Parameters.AddWithValue("@TableName", tableName);
                    command2.Parameters.AddWithValue("@TableID", tableID);
                }
                // Only the name part of fileName is matched, so a full target path such as
                // "out\a.pdf" looks for "a.pdf" while the bytes are written to the full path.
                command2.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                command2.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                SqlDataReader rdr3 = command2.ExecuteReader();
                if (rdr3.HasRows == true)
                {
                    rdr3.Read();
                    // If several rows match, only the first one returned is used.
                    fileBytes = (byte[])rdr3["FileBinary"];
                }
            }
            catch (System.Data.SqlClient.SqlException exception1)
            {
                SqlExceptionError(exception1);
                return false;
            }
            finally
            {
                connection.Close();
            }
            resultOK = false; // Result, define default value   
            // fileBytes is still null when no row matched, and SaveFileFromByteArray then returns
            // false.
            if (SaveFileFromByteArray(fileBytes, fileName) == true) resultOK = true;
            return resultOK;
        }
        /// <summary>
        /// Searches without the customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /// <summary>
        /// Fetches a stored file straight by its FileTableID, whatever its Active value, and writes
        /// it to fileName; a missing row is written to the error log and then gives false.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName) // OverLoad for FileTableID
        {
            bool resultOK = true; // Result, define default value   
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "";
            byte[] fileBytes = null;
            try
            {
                // 1. Select the file
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                strSql = "";
                strSql = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                command2.Parameters.AddWithValue("@FileTableID", id ?? "");
                command2.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                SqlDataReader rdr3 = command2.ExecuteReader();
                if (rdr3.HasRows == true)
                {
                    rdr3.Read();
                    fileBytes = (byte[])rdr3["FileBinary"];
                }
                else
                {
                    DateTime errorTime = System.DateTime.Now;
                    SaveErrorLogEntry(errorTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (System.Data.SqlClient.SqlException exception1)
            {
                SqlExceptionError(exception1);
                return false;
            }
            finally
            {
                connection.Close();
            }
            resultOK = false; // Result, define default value   
            if (SaveFileFromByteArray(fileBytes, fileName) == true) resultOK = true;
            return resultOK;
        }
        /// <summary>
        /// Writes byteArray to fileName and returns true; a null array gives false without a log
        /// entry, and a write exception is logged and gives false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    // Write to disk
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception1)
                {
                    DateTime errorTime = System.DateTime.Now;
                    SaveErrorLogEntry(errorTime, "Could not create the file fetched from database.", exception1.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Replaces the fixed %...% tokens in text with parts of dateTime formatted by the current
        /// culture. Each token is closed by %, so %DATE% does not match inside %DATETIME% or
        /// %DATENOW%, and the NOW and plain forms of a token give the same value.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            int year = dateTime.Year;
            text = text.Replace("%YEARNOW%", year.ToString());
            int month = dateTime.Month;
            text = text.Replace("%MONTHNOW%", month.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            int year2 = dateTime.Year;
            text = text.Replace("%YEAR%", year2.ToString());
            int month2 = dateTime.Month;
            text = text.Replace("%MONTH%", month2.ToString());
            int dayOfYear = dateTime.DayOfYear;
            // DayOfYear runs from 1 to 366, so the first day of February gives "32".
            text = text.Replace("%DAYOFYEAR%", dayOfYear.ToString());
            // Month and day names follow the current culture, as the dates above do.
            System.Globalization.DateTimeFormatInfo DT = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", DT.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", DT.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", DT.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", DT.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }
        /// <summary>
        /// Uses the current local time for every token.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text) // Overload using current time
        {
            DateTime dateTime1 = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime1);
        }
        /// <summary>
        /// Records a path in FileLink, so the file stays on disk and only its location is stored,
        /// unlike FileTable which holds the bytes. Returns the new FileLinkID, or "" when path is
        /// empty or the insert fails.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "") return "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            String strSql = "", strInsertID = "";
            try
            {
                SqlCommand commandInsert1 = new SqlCommand();
                commandInsert1.Connection = connection;
                commandInsert1.CommandType = CommandType.Text;
                DateTime dateTime1 = DateTime.Now;
                DateTime dateCreated = dateTime1;
                DateTime dateModified = dateTime1;
                strSql = "";
                strSql = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified])"
                    + " VALUES('True', @CustomerID, @TableName, @TableID, @Path, ''"
                        + ", @DateCreated, @DateModified"
                        + ", @UserCreated, @UserModified); select @@identity as IdentityNo";
                commandInsert1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                commandInsert1.Parameters.AddWithValue("@TableName", tableName ?? "");
                commandInsert1.Parameters.AddWithValue("@TableID", tableID ?? "");
                commandInsert1.Parameters.AddWithValue("@Path", path ?? "");
                commandInsert1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                commandInsert1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                commandInsert1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                commandInsert1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                commandInsert1.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                SqlDataReader rdr3 = commandInsert1.ExecuteReader(); // Execute the query
                if (rdr3.HasRows == true)
                {
                    rdr3.Read();
                    strInsertID = rdr3["IdentityNo"].ToString();
                }
                // strInsertID stays "" if no identity row comes back.
                return strInsertID;
            }
            catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return ""; }
            finally
            {
                connection.Close();
            }
        }
        /// <summary>
        /// Maps a shown table name to its database table name through mainDatabaseTable, with
        /// strStandard_TextDocument mapped to "TextDocument"; the first match wins, "" gives "" and
        /// an unknown name gives "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") return "";
            if (name == strStandard_TextDocument) return "TextDocument"; // Standard value
            for (int k = 0; k < mainDatabaseTable.Length; k++)
            {
                if (mainDatabaseTable[k].ShowName == name)
                {
                    return mainDatabaseTable[k].Name;
                }
            }
            return "?"; // Unknown
        }
        /// <summary>
        /// Reverse of GetDatabaseTableFromName: database name to shown name, with the same "" and
        /// "?" results.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") return "";
            if (table == "TextDocument") return strStandard_TextDocument; // Standard value
            for (int k = 0; k < mainDatabaseTable.Length; k++)
            {
                if (mainDatabaseTable[k].Name == table)
                {
                    return mainDatabaseTable[k].ShowName;
                }
            }
            return "?"; // Unknown
        }
        /// <summary>
        /// boolLoadFinished makes the first-run setup happen once per instance, even when the
        /// hidden form is shown again.
        /// </summary>
        private void Comments_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished) LoadAtFirstRun();
        }
        /// <summary>
        /// Sets boolLoadFinished first and clears currentID and currentTable, so nothing is loaded
        /// until Comments_Activated reads the Module1 values.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            DeclareCommonParameters();
            formOpen = false; // Has to be set before LoadForm() in order to avoid infinite loop
            currentID = "";
            currentTable = "";
            LoadCommentsForm();
            ResizeForm();
            CheckFormValues(this);
        }
        /// <summary>
        /// Loads settings, server, connection and user in this order, then the comment of the
        /// requested row; formOpen limits this to the first activation after each Close.
        /// </summary>
        private void Comments_Activated(object sender, EventArgs e)
        {
            bool boolTrue = true;
            if (formOpen != boolTrue) // Is invoked only once!
            {
                formOpen = true; // Has to be set before LoadForm() in order to avoid infinite loop
                LoadFileSettings(); // To get the right Server
                LoadSettings(); // To get languages
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // If the database or user settings cannot be loaded, only a message is shown and
                // no row is loaded, so currentID stays "" and SaveComment will refuse to save.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                    {
                        NoConnectionToServerMessage();
                    }
                    else
                    {
                        // ----
                        long intID = Module1.g_int;
                        currentID = intID.ToString();
                        // g_int2 picks the table and g_int the row id, so g_int2 = 4 with g_int =
                        // 17 loads the Comment of Payment row 17.
                        if (Module1.g_int2 == 1) currentTable = "Bill";
                        else if (Module1.g_int2 == 2) currentTable = "BillRemind";
                        else if (Module1.g_int2 == 3) currentTable = "CreditBill";
                        else if (Module1.g_int2 == 4) currentTable = "Payment";
                        else if (Module1.g_int2 == 5) currentTable = "DocumentCancel";
                        else if (Module1.g_int2 == 6) currentTable = "DocumentCustomer";
                        else if (Module1.g_int2 == 7) currentTable = "DocumentAgreement";
                        else if (Module1.g_int2 == 8) currentTable = "Offer";
                        else if (Module1.g_int2 == 9) currentTable = "Stock";
                        else
                        {
                            // Any other value, -1 after a reset included, ends here and hides the
                            // form through the class's own Close.
                            MessageBox.Show("g_int2 has an invalid value", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.Close(); // Close this form
                            return;
                        }
                        // Reset these so they don't affect next use of the Comments form:
                        Module1.g_int = -1;
                        Module1.g_int2 = -1;
                        // ---
                        LoadComment(); // Load data
                        buttonSave.Enabled = false; // Disable button
                        // resultOK stays false until SaveComment succeeds, which lets the opening
                        // form know whether to re-read its data.
                        resultOK = false;
                        ProcessStop();
                    }
                }
            }
        }
        /// <summary>
        /// A user's close is cancelled and the form only hidden through the class's own Close, so
        /// this instance is kept and reused.
        /// </summary>
        private void Comments_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled; for other close reasons the close goes ahead, and in
            // both cases this.Close runs the class's own Close, which saves the form settings and
            // hides the form.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Close();
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close(); // Close this form
        }
        /// <summary>
        /// Replaces the text of the left control with the ProperSqlString result.
        /// </summary>
        private void controlBox_Leave(object sender, EventArgs e)
        {
            Control control1 = (Control)sender;
            control1.Text = ProperSqlString(control1.Text);
        }
        /// <summary>
        /// Hides the form rather than closing it, which is why this Close is declared on the class;
        /// it saves the form settings before hiding.
        /// </summary>
        private void Close()
        {
            SaveCommentsForm();
            formOpen = false; // So data will be loaded when form is activated again
            // With currentID empty, SaveComment refuses to save until the next activation loads an
            // id.
            currentID = "";
            this.Visible = false;
        }
        private void buttonSave_Click(object sender, EventArgs e)
        {
            SaveComment();
        }
        /// <summary>
        /// Reads the Comment of row currentID from currentTable into the text box; currentTable
        /// comes only from the fixed list in Comments_Activated.
        /// </summary>
        private void LoadComment()
        {
            this.textBoxComment.Text = "";
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            String strSql;
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;
                // Read the data...
                strSql = "";
                // The id column name is the table name plus "ID", so "Payment" reads PaymentID.
                strSql = "SELECT Comment FROM " + currentTable + " WHERE " + this.currentTable + "ID = @ID";
                command2.Parameters.AddWithValue("@ID", currentID ?? "");
                command2.CommandText = String.Format(strSql, this.Name);
                connection.Open();
                SqlDataReader rdr3 = command2.ExecuteReader();
                if (rdr3.HasRows == true)
                {
                    rdr3.Read();
                    // With focus moved away from textBoxComment, the text set below does not count
                    // as a user change in textBoxComment_TextChanged.
                    buttonCancel.Focus(); // Gives the validating event of the Bill Number (if changed) time to finish!
                    textBoxComment.Text = rdr3["Comment"].ToString();
                }
                else
                {
                    MessageBox.Show("Could not find the selected ID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return; }
            finally
            {
                connection.Close();
            }
            ProcessStop();
            // colorSavedText marks the text as matching the database; an edit by the user switches
            // it to colorChangedText.
            textBoxComment.ForeColor = colorSavedText;
            textBoxComment.Focus();
            buttonSave.Enabled = false; // Disable button
        }
        /// <summary>
        /// Writes the edited comment back to the loaded row, records history for it, sets resultOK
        /// and hides the form; without a loaded id and table it shows an error and saves nothing.
        /// </summary>
        private void SaveComment()
        {
            if (!String.IsNullOrEmpty(currentID) && !String.IsNullOrEmpty(currentTable))
            {
                ProcessStart();
                SqlConnection connection = new SqlConnection();             
                DateTime dateTime1 = DateTime.Now;
                // The history entries are written before the UPDATE; HistoryAdd returns the new
                // history row id, which HistoryAddNvarchar needs to attach the Comment value.
                string strInsertID = HistoryAdd(dateTime1, currentTable, currentID); // A new row
                HistoryAddNvarchar(strInsertID, dateTime1, currentTable, currentID, "Comment", this.textBoxComment.Text);
                connection = ConnectToDatabase(databaseConnection2);
                String strSql;
                try
                {
                    // Update the row...
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = connection;
                    command2.CommandType = CommandType.Text;
                    strSql = "";
                    strSql = "UPDATE " + currentTable + " SET Comment = @Comment"
                            + ", DateModified = @DateModified"
                            + ",UserModified = @UserModified"
                            + "  WHERE " + this.currentTable + "ID = @ID";
                    command2.Parameters.AddWithValue("@Comment", textBoxComment.Text ?? "");
                    command2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime1));
                    command2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    command2.Parameters.AddWithValue("@ID", currentID);
                    command2.CommandText = String.Format(strSql, this.Name);
                    connection.Open();
                    int x = command2.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException exception1) { SqlExceptionError(exception1); return; }
                finally
                {
                    connection.Close();
                }
                resultOK = true; // For the form that opened this form, will re-read the data from database after closing
                HistoryInsertSqlQuery();
                ProcessStop();
                // Hiding through Close also clears currentID, so the same row cannot be saved
                // twice without reloading.
                this.Close(); // Close this form     
            }
            else
            {
                MessageBox.Show("Could not find the selected ID or Table", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void textBoxComment_TextChanged(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // Only changes made while the box has focus mark the text as changed and enable Save,
            // so text set by code while focus is elsewhere leaves Save disabled.
            if (this.textBoxComment.Focused == boolTrue)
            {
                textBoxComment.ForeColor = colorChangedText;
                buttonSave.Enabled = true;
            }
            // The tooltip is refreshed on every change, whether or not the box has focus.
            SetControlToolTip(toolTip, textBoxComment);
        }
        private void Comments_SizeChanged(object sender, EventArgs e)
        {
            ResizeForm();
        }
        /// <summary>
        /// Keeps the buttons anchored to the bottom right and stretches the text box with the form,
        /// using the design sizes scaled by autoScaleRatioX and autoScaleRatioY.
        /// </summary>
        private void ResizeForm()
        {
            int positionX, positionY;
            // positionX is how far the form is wider than its scaled design width of 348; at ratio
            // 1 and width 400 it is 52, which puts buttonSave at X 216 and buttonCancel at X 297.
            positionX = this.Size.Width - Convert.ToInt32(autoScaleRatioX * 348);
            positionY = this.Size.Height - Convert.ToInt32(autoScaleRatioY * 166);
            // Move controls in Form
            Point buttonSaveDraftPoint = new Point(Convert.ToInt32(autoScaleRatioX * 164) + positionX, Convert.ToInt32(autoScaleRatioY * 93) + positionY);
            buttonSave.Location = buttonSaveDraftPoint;
            Point buttonCancelPoint = new Point(Convert.ToInt32(autoScaleRatioX * 245) + positionX, Convert.ToInt32(autoScaleRatioY * 93) + positionY);
            buttonCancel.Location = buttonCancelPoint;
            // Resize controls
            Point labelControlSize1point = new Point(Convert.ToInt32(autoScaleRatioX * 308) + positionX, Convert.ToInt32(autoScaleRatioY * 75) + positionY);
            Size labelSize1 = new Size(labelControlSize1point);
            textBoxComment.Size = labelSize1;
        }
    }
}
