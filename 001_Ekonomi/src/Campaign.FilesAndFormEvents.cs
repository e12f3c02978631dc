/*
 * Database helpers and event handlers for the Campaign form. The helpers copy a fee post onto a
 * bill, align stock quantities with order amounts, count active rows, store files as binary rows
 * in FileTable and write them back to disk, add file links, fill date placeholders in text, and
 * map between table names and display names. Each database helper builds its own connection from
 * the shared databaseConnection2, closes it in a finally block, passes any SqlException to
 * SqlExceptionError, and returns a fixed value on failure ("", false, 0 or -1). The form events
 * run LoadAtFirstRun once on Load and reload settings, connection and lists on Activated whenever
 * formOpen is false. Closing only hides the form, and CloseForm resets formOpen so the next
 * activation reloads. Campaign saving depends on shared state (currentCampaign, boolChangeText,
 * loggedInUser) that the button-enabling logic also reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Drawing.Printing;

namespace Ekonomi
{
    public partial class Campaign : System.Windows.Forms.Form
    {
        #region Common Methods
        //----------------------------------------------------------------------------
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // Reads the first active FeePost row that matches searchString and inserts a copy of
            // it attached to newBillID. searchString is appended straight after the Active test,
            // so it must begin with its own " AND ...". For example " AND FeePost.FeePostID =
            // '12'" gives "... WHERE FeePost.Active = 'True' AND FeePost.FeePostID = '12'".
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            string getOrderFeeID = "";
            string getTemplateFeeID = "";
            string getPrice = "";
            string getVatText = "";
            string getVatPercent = "";
            string getDescription = "";
            string getBillDate = "";
            // The post number is requested before the query runs, so it is fetched even when no
            // row matches and the method returns early.
            string newPostNumber = GetNewPostNumber();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                string databaseString = "";
                databaseString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // The command text contains no {0} placeholder, so String.Format returns it
                // unchanged and this.Name does not appear in the SQL.
                command.CommandText = String.Format(databaseString, this.Name);
                connect.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows == true)
                {
                    // Only the first matching row is read. Any further rows that match
                    // searchString are ignored.
                    reader.Read();
                    getOrderFeeID = reader["OrderFeeID"].ToString();
                    getTemplateFeeID = reader["TemplateFeeID"].ToString();
                    getPrice = reader["Price"].ToString();
                    getVatText = reader["VatText"].ToString();
                    getVatPercent = reader["VatPercent"].ToString();
                    getDescription = reader["Description"].ToString();
                    getBillDate = reader["BillDate"].ToString();
                }
                else
                {
                    // When no row matches, nothing is inserted. The finally block still closes the
                    // connection before the method returns.
                    return;
                }
            }
            catch (SqlException exception)
            {
                // After a read error the method returns at once, so no copy is inserted.
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                // The same connection object is closed here and opened again for the INSERT below.
                // Each phase therefore runs on its own open and close.
                connect.Close();
            }
            // ==================================================================
            // INSERT INTO BillFee
            // ==================================================================
            DateTime moment = DateTime.Now;

            // The copy gets the new BillID, BillRemindID -1 and BillFee False. Price and
            // VatPercent were read as current-culture strings, so commas are replaced with dots to
            // make SQL numeric literals. For example, "125,50" becomes "125.50".
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                string databaseString = "";
                databaseString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                    "True" + "', '" +
                    newBillID + "', '" +
                    "-1" + "', '" +
                    getOrderFeeID + "', '" +
                    getTemplateFeeID + "', '" +
                    newPostNumber + "', '" +
                    getPrice.Replace(",", ".") + "', '" +
                    getVatText + "', '" +
                    getVatPercent.Replace(",", ".") + "', '" +
                    getDescription + "', '" +
                    "False" + "', " +
                    "@BillDate, '" +
                    ConvertToSqlDateTime(moment) + "', '" +
                    ConvertToSqlDateTime(moment) + "', '" +
                    loggedInUser.UserName + "', '" +
                    loggedInUser.UserName + "')";
                command.CommandText = String.Format(databaseString, this.Name);
                // BillDate is sent as a parameter holding the string read above, and the server
                // converts it back into a date. A NULL BillDate has already become an empty string
                // by this point.
                command.Parameters.AddWithValue("@BillDate", getBillDate);
                connect.Open();
                // The INSERT runs through ExecuteReader. No rows are read back, and closing the
                // connection in the finally block ends the command.
                SqlDataReader reader = command.ExecuteReader();
            }
            catch (SqlException exception)
            {
                // Errors are reported here, and the method then returns with no further action.
                SqlExceptionError(exception);
            }
            finally
            {
                connect.Close();
            }
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private int SyncStockWithOrder()
        {
            // Sets every Stock row's Quantity to the negated Amount of its OrderService row, and
            // returns how many rows changed. For example, Amount 5 with Quantity 3 becomes -5. A
            // row already holding -5 fails the != test, so it is not touched and not counted.
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            int rows = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                string databaseString = "";
                DateTime moment = DateTime.Now;
                // ==================================================================
                // SYNC STOCK WITH ORDER
                // ==================================================================
                databaseString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" +
                    ConvertToSqlDateTime(moment) + "', UserModified = '" +
                    loggedInUser.UserName + "'" +
                    "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                command.CommandText = String.Format(databaseString, this.Name);
                connect.Open();
                // ExecuteNonQuery returns the number of Stock rows the UPDATE changed. Because of
                // the != filter, that count covers only rows that really differed.
                rows = command.ExecuteNonQuery();
                // ==================================================================
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // A database error also returns 0, the same value as "nothing needed syncing".
                // Callers cannot tell the two apart from the return value.
                return 0;
            }
            finally
            {
                connect.Close();
            }
            // ------------------------------------------------------------------
            if (rows > 0)
            {
                // A single MultiUpdate log entry with ID "-1" covers the whole batch. It is
                // written only when at least one row changed.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return (rows);
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private Int64 GetNumberOfActiveRows(string table)
        {
            // Counts active rows by building the key column name from the table name. For example,
            // "Campaign" gives "SELECT COUNT (CampaignID) ... FROM Campaign WHERE Active =
            // 'True'". The table must have a column named <table>ID, and COUNT on a column skips
            // NULL values in it.
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            string databaseString = "";
            Int64 count = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                databaseString = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                command.CommandText = String.Format(databaseString, this.Name);
                connect.Open();
                SqlDataReader sqlReader = command.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // COUNT returns exactly one row, even for an empty table. That value is
                    // converted through its string form into an Int64.
                    count = Convert.ToInt64(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // -1 signals a database error, so it is distinct from a valid count of 0.
                return -1;
            }
            finally
            {
                connect.Close();
            }
            return count;
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Stores a file in two steps: an INSERT of the raw bytes, then an UPDATE that fills in
            // the metadata for the new identity. It returns the new FileTableID, or "" on any
            // failure. A blank stored name falls back to the name part of fullPath, so
            // "C:\Docs\offer.pdf" is stored as "offer.pdf".
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // File.Exists is false both for a missing path and for a directory. Directory.Exists
            // then separates the two cases so each gets its own message.
            if (File.Exists(fullPath) == false)
            {
                string message;
                if (Directory.Exists(fullPath) == true)
                {
                    // The message text is chosen by the selectedLanguage code. Any code not tested
                    // here falls through to the final else branch.
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        message = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
                    }
                    // In the directory case the user sees an exclamation dialog titled
                    // strStandard_Message. Nothing is written to the database.
                    MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        message = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    // Any other invalid path shows an error dialog titled
                    // strStandard_ErrorMessage, and the method returns "".
                    MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string file_ID = "";
            // This property is changed on the shared databaseConnection2 object after this call's
            // connection was already built from it. It is not restored afterwards, so later
            // ConnectToDatabase calls start from this value.
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                string databaseString = "";
                // The INSERT and the identity query run in one batch. @@identity returns the
                // identity value generated in this session, which is read back as IdentityNo.
                databaseString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                command.CommandText = databaseString;
                // A size of -1 maps the parameter to varbinary(max). The whole file is read into
                // memory in one call before being sent.
                command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                sqlConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    file_ID = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // If the byte insert fails, the metadata step is skipped and "" is returned.
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            // The second step fills in the metadata by matching FileTableID to the identity read
            // above. If no identity was returned, file_ID is "", no row matches, and the method
            // still returns that "".
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = sqlConnection;
                command.CommandType = CommandType.Text;
                DateTime moment = DateTime.Now;
                string databaseString = "";
                // Convert.ToDateTime on a DateTime returns the same value. Created and modified
                // therefore carry the identical timestamp.
                DateTime transactionDate = Convert.ToDateTime(moment);
                // Path.GetExtension keeps the leading dot, so "offer.pdf" stores ".pdf" as its
                // extension. The name and the extension are passed to ProperSqlString with 100 and
                // 9 as their second arguments.
                databaseString = "UPDATE FileTable SET Active = 'True', CustomerID = '" + customerID + "', TableName = '" + tableName + "', TableID = '" + tableId + "', FileName = '" +
                    ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', " +
                    "DateCreated = '" + ConvertToSqlDateTime(transactionDate) + "', DateModified = '" + ConvertToSqlDateTime(transactionDate) + "', UserCreated = '" + loggedInUser.UserName + "', UserModified = '" + loggedInUser.UserName + "' WHERE FileTableID = '" + file_ID + "'";
                command.CommandText = String.Format(databaseString, this.Name);
                sqlConnection.Open();
                int rows = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return file_ID;
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            // Passes an empty stored name, so the overload above takes the name from fullPath.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // Fetches a stored file by name and writes it to fileName on disk. The customer filter
            // is added only for a non-empty customerID. The table filter is added only when both
            // tableName and tableID are non-empty; one without the other is ignored.
            string databaseString = "";
            string customerSearch = "";
            if (customerID != "")
            {
                customerSearch = " AND CustomerID = '" + customerID + "'";
            }
            string tableSearch = "";
            if (tableName != "" && tableID != "")
            {
                // For example, ("", "Campaign", "7", "C:\tmp\a.pdf") gives "... WHERE Active =
                // 'True' AND TableName = 'Campaign' AND TableID = '7' AND FileName = @FileName"
                // with @FileName set to "a.pdf".
                tableSearch = " AND TableName = '" + tableName + "'" + " AND TableID = '" + tableID + "'";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            byte[] fileData = null;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                databaseString = "";
                databaseString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerSearch + tableSearch + " AND FileName = @FileName";
                command.CommandText = String.Format(databaseString, this.Name);
                // Only the name part of fileName is matched against the stored FileName. The full
                // fileName is still the path the bytes are written to.
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName));
                connect.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Only the first matching row is used. The FileBinary value is cast straight
                    // to a byte array.
                    fileData = (Byte[])reader["FileBinary"];
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                fileData = null;
                return false;
            }
            finally
            {
                connect.Close();
            }
            // If no row matched, fileData is still null. SaveFileFromByteArray then returns false,
            // so a missing file and a failed write both produce false.
            bool result = SaveFileFromByteArray(fileData, fileName);
            if (result == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // An empty customerID means no customer filter is applied. Only the table pair and the
            // file name narrow the search.
            bool result = SelectFileFromDatabase("", tableName, tableId, fileName);
            return result;
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Fetches a stored file by its FileTableID and writes it to fileName. A missing row is
            // written to the error log, and false is then returned through SaveFileFromByteArray
            // receiving null.
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            byte[] fileData = null;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                string databaseString = "";
                databaseString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                command.CommandText = String.Format(databaseString, this.Name);
                command.Parameters.AddWithValue("@FileTableID", id);
                connect.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    fileData = (Byte[])reader["FileBinary"];
                }
                else
                {
                    DateTime moment = DateTime.Now;
                    // The log entry is written only when the ID matches no row. Database
                    // exceptions go to SqlExceptionError instead.
                    SaveErrorLogEntry(moment, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                fileData = null;
                return false;
            }
            finally
            {
                connect.Close();
            }
            bool result = SaveFileFromByteArray(fileData, fileName);
            if (result == false)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileFromByteArray(Byte[] byteArray, string fileName)
        {
            // Writes byteArray to fileName, replacing any existing file because of
            // FileMode.Create. Null input returns false without logging. Any exception during the
            // write is logged with its message and also returns false.
            if (byteArray != null)
            {
                try
                {
                    FileStream stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    DateTime moment = DateTime.Now;
                    SaveErrorLogEntry(moment, "Could not create the file fetched from database.", exception.Message);
                    return false;
                }
            }
            return false;
        }
        #endregion
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Replaces date tokens with values formatted for the current culture. Each "NOW" token
            // gives the same value as its plain counterpart; for example, %YEARNOW% and %YEAR%
            // both become the four-digit year. No token occurs inside another, so the order of
            // replacements does not change the result.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Month and year are inserted as plain integers with no padding. For example, the
            // third month becomes "3", not "03".
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            // CurrentInfo follows the current thread's culture, so month and day names come out in
            // that culture's language.
            DateTimeFormatInfo dayMonthInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dayMonthInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dayMonthInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dayMonthInfo.GetAbbreviatedMonthName(dateTime.Month));
            return text.Replace("%ABBREVIATEDDAYNAME%", dayMonthInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private string ReplaceWithCommonDateStrings(string text)
        {
            // This overload fills the tokens from the current local time.
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // Inserts a FileLink row for a path and returns its new identity as a string. An empty
            // path returns "" without touching the database. A database error also returns "".
            if (path == "")
            {
                return "";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            string newFileLink_ID = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                DateTime transactionDate = DateTime.Now;
                string databaseString = "";
                databaseString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                    "True" + "', '" +
                    customerID + "', '" +
                    tableName + "', '" +
                    tableID + "', @Path, '" +
                    "" + "', '" +
                    ConvertToSqlDateTime(transactionDate) + "', '" +
                    ConvertToSqlDateTime(transactionDate) + "', '" +
                    loggedInUser.UserName + "', '" +
                    loggedInUser.UserName + "'); select @@identity as IdentityNo";
                command.CommandText = String.Format(databaseString, this.Name);
                // The path is sent as a parameter. The other values are joined into the SQL text
                // as they are.
                command.Parameters.AddWithValue("@Path", path);
                connect.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    newFileLink_ID = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connect.Close();
            }
            return newFileLink_ID;
        }
        //-------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------
        private string GetDatabaseTableFromName(string name)
        {
            // Maps a display name to its table name by searching mainDatabaseTable; the first
            // match wins. An empty name returns "" and an unknown name returns "?".
            // strStandard_TextDocument is handled before the loop and always maps to
            // "TextDocument".
            if (name == "")
            {
                return "";
            }
            if (name == strStandard_TextDocument)
            {
                // This is a a exception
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
        //-------------------------------------------------------------------------------
        //-------------------------------------------------------------------------------
        private string GetNameForDatabaseTable(string table)
        {
            // This is the reverse of GetDatabaseTableFromName, with the same empty, "?" and
            // TextDocument rules. The first entry whose Name matches supplies the ShowName.
            if (table == "")
            {
                return "";
            }
            if (table == "TextDocument")
            {
                // This is a a exception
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
        //-------------------------------------------------------------------------------


        #region Events
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        #region triggersCampaign
        private void Campaign_Load(object sender, System.EventArgs e)
        {
            // boolLoadFinished ensures the first-run setup happens once, even if Load is raised
            // again.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void LoadAtFirstRun()
        {
            // The flag is set first, so the guard in Campaign_Load already holds while the rest of
            // the setup runs.
            boolLoadFinished = true;
            DeclareCommonParameters();
            // ------------------------------------------------------------------

            formOpen = false;
            // The sort resets to the first column, ascending, and no campaign is selected.
            // Resetting boolChangeText to true allows Save changes once a campaign is chosen.
            currentColumnCampaign = 0;
            currentSortAscendingCampaign = true;
            currentCampaign = "";
            boolChangeText = true;
            // The saved form state is loaded before the layout is resized and the field values are
            // checked.
            LoadCampaignForm();
            CampaignResizeForm();
            CheckFormValues(this);
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void Campaign_Activated(object sender, System.EventArgs e)
        {
            // Runs only while formOpen is false, which means on the first activation and after
            // each CloseForm. Later activations of a form that is already open skip the reload.
            bool allreadyOpen = true;

            if (formOpen != allreadyOpen)
            {
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // If the server or the user settings cannot be loaded, the user sees a connection
                // message and the lists are not refreshed.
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
                        // --------------------------------------------------
                        if (loggedInUser.CustomerRead == 0)
                        {
                            // A user whose CustomerRead is 0 is told they have no access, and
                            // CloseForm saves the form and hides it.
                            NoUserAccessMessage();
                            CloseForm();
                        }
                        // --------------------------------------------------
                        UpdateCompanyList();
                        UpdateCampaignList();
                        CampaignClear();
                        ProcessStop();
                    }
                }
            }
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void Campaign_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Only a close started by the user is cancelled, so the form is hidden and kept for
            // reuse. Other close reasons still close it. CloseForm runs in both cases, so the form
            // state is saved either way.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            CloseForm();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void CloseForm()
        {
            // The form state is saved before hiding. formOpen is reset so the next Activated event
            // reloads settings and lists.
            SaveCampaignForm();
            formOpen = false;
            this.Visible = false;
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void controlBox_Leave(object sender, System.EventArgs e)
        {
            Control senderControl = (Control)sender;
            // When focus leaves a control, its text is replaced with the result of
            // ProperSqlString.
            senderControl.Text = ProperSqlString(senderControl.Text);
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void buttonSaveNew_Click(object sender, System.EventArgs e)
        {
            CampaignSaveNew();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void buttonSaveChanges_Click(object sender, System.EventArgs e)
        {
            CampaignSaveChanges();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void buttonDelete_Click(object sender, System.EventArgs e)
        {
            CampaignDelete();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            CampaignClear();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void textBoxName_TextChanged(object sender, System.EventArgs e)
        {
            // The text change is validated first, and the save buttons are then re-enabled or
            // disabled from the new text.
            ValidateTextBoxChange(textBoxName);
            CampaignTextBoxChanged();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void textBoxOther_TextChanged(object sender, System.EventArgs e)
        {
            ValidateTextBoxChange(textBoxOther);
            CampaignTextBoxChanged();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void comboBoxCompany_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            // Changing the company does not validate any text. It only re-checks which save
            // buttons should be enabled.
            CampaignTextBoxChanged();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void buttonClose_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void listViewCampaign_ItemActivate(object sender, System.EventArgs e)
        {
            // Activating a list item selects that campaign into the form.
            SelectCampaign();
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void listViewCampaign_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Clicking the current sort column toggles the direction, and clicking a different
            // column starts ascending. For example, column 2 ascending clicked again becomes
            // descending; a later click on column 0 sorts column 0 ascending.
            bool ascending = true;
            if (e.Column == currentColumnCampaign)
            {
                bool isAscending = currentSortAscendingCampaign;
                if (isAscending == ascending)
                {
                    currentSortAscendingCampaign = false;
                }
                else if (isAscending == !ascending)
                {
                    currentSortAscendingCampaign = true;
                }
            }
            else
            {
                currentSortAscendingCampaign = true;
            }
            // The clicked column is stored so the next click can tell whether it is the same
            // column.
            currentColumnCampaign = (short)e.Column;
            SortListView(listViewCampaign, (short)e.Column, currentSortAscendingCampaign);
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void CampaignTextBoxChanged()
        {
            bool isOn = true;
            // Save changes is enabled only when a campaign is selected, boolChangeText is true and
            // the name is not empty. Save new is enabled only when no campaign is selected and a
            // name is given. For example, currentCampaign "" with the name "Spring" enables Save
            // new and disables Save changes.
            if (string.IsNullOrEmpty(currentCampaign) == false && boolChangeText == isOn && string.IsNullOrEmpty(textBoxName.Text) == false)
            {
                buttonSaveChanges.Enabled = true;
            }
            else
            {
                buttonSaveChanges.Enabled = false;
            }
            if (string.IsNullOrEmpty(currentCampaign) == true && string.IsNullOrEmpty(textBoxName.Text) == false)
            {
                buttonSaveNew.Enabled = true;
            }
            else
            {
                buttonSaveNew.Enabled = false;
            }
        }
        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
        private void CampaignSaveNew()
        {
            bool existsValue = true;
            // The duplicate check uses the trimmed name with single quotes doubled, so O'Brien is
            // searched as 'O''Brien'.
            if (CheckIfExistCampaign("Campaign.Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "'") == existsValue)
            {
                string message;
                if (selectedLanguage == "en")
                {
                    message = "A campaign with the same name already exists.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "En kampanje med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Der findes allerede en kampagne med samme navn.";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Saman nimen omaava kampanja on jo olemassa.";
                }
                else
                {
                    message = "En kampanj med samma namn finns redan.";
                }
                // A duplicate name shows an information message and returns before any database
                // work or ProcessStart.
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // ------------------------------------------------------------------
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connect = ConnectToDatabase(databaseConnection2);
            string databaseString = "";
            // The company ID is resolved from the combo box text before the busy state begins.
            string tempID = GetCompanyID(comboBoxCompany.Text);
            ProcessStart();
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connect;
                command.CommandType = CommandType.Text;
                DateTime moment = DateTime.Now;
                // ==================================================================
                // INSERT INTO CAMPAIGN
                // ==================================================================
                DateTime transferDate = DateTime.Now;
                databaseString = "";
                databaseString = "INSERT INTO [Campaign] ([Active],[Name],[CompanyID],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                    "True" + "', @Name, '" +
                    tempID + "', @Other, '" +
                    ConvertToSqlDateTime(moment) + "', '" +
                    ConvertToSqlDateTime(transferDate) + "', '" +
                    loggedInUser.UserName + "', '" +
                    loggedInUser.UserName + "'); select @@identity as IdentityNo";
                command.CommandText = String.Format(databaseString, this.Name);
                // The name and other text are sent as parameters. The company ID and the user name
                // are joined into the SQL text.
                command.Parameters.AddWithValue("@Name", textBoxName.Text);
                command.Parameters.AddWithValue("@Other", textBoxOther.Text);
                connect.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // The new identity becomes currentCampaign. From now on the form treats the
                    // new campaign as selected, so CampaignTextBoxChanged enables Save changes
                    // instead of Save new.
                    currentCampaign = reader["IdentityNo"].ToString();
                }
                // ------------------------------------------------------------------
                CampaignSaved();
                // ==================================================================
            }
            catch (SqlException exception)
            {
                // On a database error the method returns here. The list item and the log entry
                // below are not added.
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                connect.Close();
            }
            // The list item is added only after the connection is closed and the insert has
            // succeeded. The log entry then records the new campaign's ID.
            CampaignAddItem(textBoxName.Text);

            // ==================================================================
            // INSERT INTO LOG
            // ==================================================================
            InsertLogEntry(SqlTransactionType.Insert, "Campaign", currentCampaign);
            // ==================================================================
            ProcessStop();
        }
        #endregion
        #endregion events

        //----------------------------------------------------------------------------
        //----------------------------------------------------------------------------
    }
}
