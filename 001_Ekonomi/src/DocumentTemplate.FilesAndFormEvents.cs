/*
 * Holds the database helpers and form events behind the document template window. The helpers copy
 * fee posts, sync stock quantities with order amounts, count active rows, store files in FileTable
 * or as FileLink paths, fill date placeholders and map display names to table names. Each database
 * helper opens a connection for one statement and closes it in a finally block. A failed call goes
 * to SqlExceptionError and is signalled by "", -1, 0 or false. Load runs the one-time setup,
 * Activated reloads settings and the template list while formOpen is false, and closing only hides
 * the form and clears formOpen again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Management;
using System.DirectoryServices;

namespace Ekonomi
{
    public partial class DocumentTemplate : System.Windows.Forms.Form
    {
        #region Common Methods
        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new FeePost tied to
        /// newBillID. searchString is appended directly after the Active condition, so it must
        /// begin with its own " AND ...". The copy gets a fresh number, BillRemindID -1, BillFee
        /// False and new audit fields. OrderFeeID, TemplateFeeID, price, VAT, description and bill
        /// date carry over unchanged.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string commandText = "";
            // The empty string is the starting value for every copied field until the reader fills
            // it.
            string orderFeeID = commandText;
            string templateFeeID = commandText;
            string price = commandText;
            string vatText = commandText;
            string vatPercent = commandText;
            string description = commandText;
            //get number
            string newPostNumber = GetNewPostNumber();
            //get fee data           
            string billDate = "";
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                sqlCommand1.CommandText = String.Format(commandText, this.Name);

                sqlConnection.Open();
                SqlDataReader reader = sqlCommand1.ExecuteReader();
                // Only the first matching row is read; any further matches are ignored.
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
                    // With no source row the method returns before the insert, so no bill post is
                    // created.
                    return;
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return;
            }
            finally
            {
                // The finally block also runs on the early returns, and closing here lets the same
                // connection object be opened again for the insert.
                sqlConnection.Close();
            }
            //save bill
            DateTime dateTime;
            dateTime = DateTime.Now;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                commandText = "";
                // Active True, BillRemindID -1 and BillFee False are fixed literals in the text;
                // every other value is passed as a parameter.
                commandText = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand1.CommandText = String.Format(commandText, this.Name);
                sqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand1.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                sqlCommand1.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                sqlCommand1.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Price was read back as text in the current culture, so a decimal comma becomes a
                // point before SQL Server converts it; 12,50 is sent as 12.50. VatPercent is
                // treated the same way.
                sqlCommand1.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand1.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand1.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand1.Parameters.AddWithValue("@Description", description);
                sqlCommand1.Parameters.AddWithValue("@BillDate", billDate);
                // Created and modified stamps share the single moment taken before the insert.
                sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                SqlDataReader reader = sqlCommand1.ExecuteReader();
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
            }
            finally
            {
                sqlConnection.Close();
            }
        }
        /// <summary>
        /// Sets each Stock row's Quantity to the negative of the Amount on its linked OrderService
        /// row, matched on OrderServiceID; an Amount of 3 gives Quantity -3. Returns how many rows
        /// changed. That count is 0 when all rows already agree and also 0 after an SqlException.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string commandText = "";
            int count = 0;
            DateTime dateTime;
            dateTime = DateTime.Now;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                commandText = "";
                // The inequality test keeps rows that already match out of the update, so their
                // DateModified and UserModified stay as they were and the count reflects only real
                // changes.
                commandText = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" + " " + " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                sqlCommand1.CommandText = String.Format(commandText, this.Name);
                sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                // ExecuteNonQuery returns the number of rows the UPDATE touched.
                count = sqlCommand1.ExecuteNonQuery();
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return 0;
            }
            finally
            {
                sqlConnection.Close();
            }
            // A log entry is written only when something changed, as a MultiUpdate on Stock with
            // -1 in place of a single row id.
            if (count > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return count;
        }
        /// <summary>
        /// Counts the active rows of the named table through its key column, whose name must be the
        /// table name plus ID, so FileTable is counted by FileTableID. The table name is
        /// concatenated into the SQL text. Returns -1 after an SqlException and 0 when no row is
        /// read.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string commandText = "";
            long count = 0;
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                sqlCommand1.CommandText = String.Format(commandText, this.Name);

                sqlConnection.Open();
                SqlDataReader reader = sqlCommand1.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // COUNT always yields one row, and its value passes through its string form
                    // into a long.
                    count = Convert.ToInt64(reader["COUNT"].ToString());
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return -1;
            }
            finally
            {
                sqlConnection.Close();
            }
            return count;
        }
        // File in database methods
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            //Put file into database
            if (fileNameOnly.Trim() == "")
            {
                // With no separate name given, the stored name is the last part of fullPath, e.g.
                // a.pdf for a path ending in \docs\a.pdf.
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // A path that is not an existing file is reported in the selected language and returns
            // "" before any database access; a directory gets a warning, anything else an error.
            if (!(File.Exists(fullPath)))
            { // Did not find file or is not a file
                if (Directory.Exists(fullPath))
                {
                    string messageText;
                    // en, no, de and fi each pick a fixed text; any other language code falls
                    // through to the last branch.
                    if (selectedLanguage == "en")
                    {
                        messageText = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        messageText = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
                    }
                    MessageBox.Show(messageText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    string messageText;
                    if (selectedLanguage == "en")
                    {
                        messageText = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        messageText = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    MessageBox.Show(messageText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }
            // The file is stored in two statements. The first inserts the bytes alone and reads
            // back the new identity; the second updates that row with owner, name and audit data.
            // The returned id is that identity as text, or "" if either step raises an
            // SqlException.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd;
            DateTime dateTime;
            SqlDataReader reader;
            string id = "";
            databaseConnection2.ConnectTimeOut = 0; // Always because of large files
            string commandText = "";
            int count;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                // @@identity gives the last identity created on this connection, and it is read in
                // the same batch before the connection closes.
                commandText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                cmd.CommandText = commandText;
                // Size -1 maps to varbinary(max), and the whole file is read into memory in one
                // call.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                sqlConnection.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();
                    id = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                dateTime = DateTime.Now;
                DateTime convDateTime;

                commandText = "";
                convDateTime = dateTime;
                // Name and extension are passed through ProperSqlString and written as literals.
                // The extension is taken from the stored name, not from fullPath, so a name
                // without an extension stores an empty one.
                commandText = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                cmd.CommandText = String.Format(commandText, this.Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableId ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(convDateTime));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(convDateTime));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // The row is located by the identity read in the first step.
                cmd.Parameters.AddWithValue("@FileTableID", id);

                sqlConnection.Open();
                count = cmd.ExecuteNonQuery();
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return id;
        }
        /// <summary>
        /// Lets the stored name default to the file name in fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }
        /// <summary>
        /// Finds an active stored file by name and writes its bytes to fileName on disk. Only the
        /// last part of fileName is compared with FileName, so the caller may give a full target
        /// path. The customer filter applies only when customerID is not empty, and the table
        /// filter only when both tableName and tableID are non-empty. Returns true only when a row
        /// was found and the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool success = true;
            string searchString = "";
            string tableSearchString = "";
            if (customerID != searchString)
            {
                searchString = " AND CustomerID = @CustomerID";
            }
            // The non-short-circuit & evaluates both sides but gives the same result as &&.
            if (tableName != "" & tableID != "")
            {
                tableSearchString = " AND TableName = @TableName AND TableID = @TableID";
            }
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd;
            SqlDataReader reader;
            byte[] byteArray = null;
            string commandText = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + searchString + tableSearchString + " AND FileName = @FileName";
                cmd.CommandText = String.Format(commandText, this.Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                sqlConnection.Open();
                reader = cmd.ExecuteReader();
                // When several rows match, only the first one's bytes are used.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    byteArray = (Byte[])reader["FileBinary"];
                }
            }

            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                byteArray = null;
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // success is reused as the value to compare against: a false from
            // SaveFileFromByteArray returns false, otherwise true. A missing row leaves byteArray
            // null, which also ends in false.
            success = false;
            if (SaveFileFromByteArray(byteArray, fileName) == success)
            {
                return success;
            }
            success = true;
            return success;
        }
        /// <summary>
        /// An empty customerID drops the customer filter, so the search is by table, row and name
        /// only.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /// <summary>
        /// Fetches a stored file by its FileTableID, whatever its Active flag, and writes it to
        /// fileName. A missing row is written to the error log and, like a failed write, returns
        /// false.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool success = true;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd;
            SqlDataReader reader;
            byte[] byteArray = null;
            string commandText;
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                cmd.CommandText = String.Format(commandText, this.Name);
                cmd.Parameters.AddWithValue("@FileTableID", id ?? "");

                sqlConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    byteArray = (Byte[])reader["FileBinary"];
                }
                else
                {
                    DateTime dateTime;
                    dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                byteArray = null;
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            success = false;
            if (SaveFileFromByteArray(byteArray, fileName) == success)
            {
                return success;
            }
            success = true;
            return success;
        }
        /// <summary>
        /// Writes the bytes to fileName. Null input returns false without touching the disk, and
        /// any exception while writing is logged and also returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so earlier content is replaced
                    // rather than appended to.
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                }
                catch (Exception e)
                {
                    DateTime dateTime;
                    dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not create the file fetched from database.", e.Message);
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Replaces percent-delimited placeholders in text with parts of dateTime, formatted in the
        /// current culture. Each token ending in NOW and its twin without NOW get the same value.
        /// Numbers are unpadded, so month three becomes 3, not 03, and %DAYOFYEAR% runs from 1 to
        /// 366.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            int intYear = dateTime.Year;
            text = text.Replace("%YEARNOW%", intYear.ToString());
            int intMonth = dateTime.Month;
            text = text.Replace("%MONTHNOW%", intMonth.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            intYear = dateTime.Year;
            text = text.Replace("%YEAR%", intYear.ToString());
            intMonth = dateTime.Month;
            text = text.Replace("%MONTH%", intMonth.ToString());
            int intDay = dateTime.DayOfYear;
            text = text.Replace("%DAYOFYEAR%", intDay.ToString());
            // Month and day names come from the current culture, so the same template produces
            // different words under another locale.
            System.Globalization.DateTimeFormatInfo caltype = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", caltype.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", caltype.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", caltype.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", caltype.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }
        /// <summary>
        /// Fills every placeholder from the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime;
            dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }
        /// <summary>
        /// Records a link to a path for a row of tableName and returns the new FileLink id as text.
        /// An empty path returns "" with no database access, and so does an SqlException. Only the
        /// path is stored; the file itself is not read or checked.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
                return "";
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd;
            DateTime dateTime;
            SqlDataReader reader;
            string commandText = "";
            string id = "";
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                dateTime = DateTime.Now;
                DateTime convDateTime;

                commandText = "";
                convDateTime = dateTime;
                // Comment is stored empty, and the identity is read back in the same batch as the
                // insert.
                commandText = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                cmd.CommandText = String.Format(commandText, this.Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@Path", path ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(convDateTime));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(convDateTime));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();
                    id = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return id;
        }
        #endregion Common Methods
        //------------------------------------------------------------------------------------Database table methods below
        private string GetDatabaseTableFromName(string name)
        {
            // Maps a display name to its table name. Empty stays empty and the text document label
            // maps to TextDocument. Otherwise the first mainDatabaseTable entry with that ShowName
            // wins, and no match gives "?".
            if (name == "")
            {
                return "";
            }
            if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }
            int intCounter = 0;
            // The loop variable is not used; entries are read through intCounter, which advances
            // in step with the enumeration.
            foreach (MainDatabaseTables table in mainDatabaseTable)
            {
                if (mainDatabaseTable[intCounter].ShowName == name)
                {
                    return mainDatabaseTable[intCounter].Name;
                }
                intCounter = intCounter + 1;
            }
            return "?";
        }
        /// <summary>
        /// Reverses the mapping above, from table name to display name, with the same "" and "?"
        /// results.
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
            int intCounter = 0;
            foreach (MainDatabaseTables item in mainDatabaseTable)
            {
                if (mainDatabaseTable[intCounter].Name == table)
                {
                    return mainDatabaseTable[intCounter].ShowName;
                }
                intCounter = intCounter + 1;
            }
            return "?";
        }
        //------------------------------------------------------------------------------------From here and down FORM methods
        private void DocumentTemplate_Load(object sender, System.EventArgs e)
        {
            // Detect code when loading Form completely
            if (boolLoadFinished == false)
            {
                // LoadAtFirstRun sets boolLoadFinished itself, so this runs once per form
                // instance.
                LoadAtFirstRun();
            }
        }
        /// <summary>
        /// Sets the flag first, so a repeated Load does not run the setup again. Common parameters
        /// are declared before the form is loaded and laid out, and formOpen is cleared so the next
        /// activation does the full data load.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            DeclareCommonParameters();
            formOpen = false;
            currentColumn = 0;
            currentSortAscending = true;
            LoadDocumentTemplateForm();
            DocumentTemplateResizeForm();
            CheckFormValues(this);
        }
        private void DocumentTemplate_Activated(object sender, System.EventArgs e)
        {
            // Control occurs each time program is loaded and form activated
            bool success = true;
            // formOpen is false on the first activation and again after CloseForm, so every reopen
            // reloads settings, server, connection and user before the list is filled.
            if (formOpen != success)
            { // Load first time
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // The template list is read only when both the server database and the user
                // settings load. Either failure shows the same no-connection message and leaves
                // the list empty.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    // Filling the list and then clearing the fields opens the form with names
                    // shown but no template loaded and OK disabled.
                    UpdateDocumentTemplateList();
                    DocumentTemplateClear();
                    ProcessStop();
                }
            }
        }
        private void DocumentTemplate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // A close by the user is cancelled and becomes a hide, so the form instance is kept
            // for reuse. Closes for other reasons, such as application exit, go ahead after the
            // same save.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            CloseForm();
        }
        /// <summary>
        /// Saves the form's state, marks it closed so the next activation reloads its data, and
        /// hides it.
        /// </summary>
        public void CloseForm()
        {
            SaveDocumentTemplateForm();
            formOpen = false;
            Visible = false;
        }
        private void DocumentTemplate_Resize(object sender, System.EventArgs e)
        {
            DocumentTemplateResizeForm();
        }
        /// <summary>
        /// Lays out the controls from the current size; panelWidth and panelHeight are the room
        /// left beyond a base of 390 by 203 scaled units. With both ratios 1, both extras 0 and a
        /// 700 by 400 form, panelWidth is 310 and panelHeight 197. Then half is 155, halfLabel is
        /// capped at 150, rightSide is 160 and halfTextBox is capped at 100.
        /// </summary>
        private void DocumentTemplateResizeForm()
        {
            int panelWidth = this.Size.Width - Convert.ToInt32(autoScaleRatioX * 390) - Convert.ToInt32(autoScaleExtraX * 0.5);
            int panelHeight = this.Size.Height - Convert.ToInt32(autoScaleRatioY * 203) - Convert.ToInt32(autoScaleExtraY * 0.5);

            // Labels and the list grow by halfLabel and the name box by halfTextBox, while the
            // title and text boxes take the remainder, rightSide.
            int half = panelWidth / 2;
            int halfLabel = half;
            if (halfLabel > Convert.ToInt32(autoScaleRatioX * 150))
            {
                halfLabel = Convert.ToInt32(autoScaleRatioX * 150);
            }

            int rightSide = panelWidth - halfLabel;

            int halfTextBox = half;
            if (halfTextBox > Convert.ToInt32(autoScaleRatioX * 100))
            {
                halfTextBox = Convert.ToInt32(autoScaleRatioX * 100);
            }

            // Buttons first
            buttonOK.Location = new Point(Convert.ToInt32(autoScaleRatioX * 206) + panelWidth, Convert.ToInt32(autoScaleRatioY * 130) + panelHeight);
            // In the example above, OK lands at x 516 and Cancel at x 597, both at y 327, so the
            // buttons stay anchored to the lower right corner.
            buttonCancel.Location = new Point(Convert.ToInt32(autoScaleRatioX * 287) + panelWidth, Convert.ToInt32(autoScaleRatioY * 130) + panelHeight);
            // Below sorted right to left
            listView.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 150) + halfLabel, Convert.ToInt32(autoScaleRatioY * 111) + panelHeight));
            // The list is 150 plus halfLabel wide and 111 plus panelHeight high, 300 by 308 in the
            // example, and the labels start just to its right at 168 plus halfLabel.
            labelName.Location = new Point(Convert.ToInt32(autoScaleRatioX * 168) + halfLabel, Convert.ToInt32(autoScaleRatioY * 15));

            textBoxName.Location = new Point(Convert.ToInt32(autoScaleRatioX * 230) + halfLabel, Convert.ToInt32(autoScaleRatioY * 12));
            textBoxName.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 132) + halfTextBox, Convert.ToInt32(autoScaleRatioY * 20)));

            labelTitle.Location = new Point(Convert.ToInt32(autoScaleRatioX * 168) + halfLabel, Convert.ToInt32(autoScaleRatioY * 41));

            textBoxTitle.Location = new Point(Convert.ToInt32(autoScaleRatioX * 230) + halfLabel, Convert.ToInt32(autoScaleRatioY * 38));
            textBoxTitle.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 132) + rightSide, Convert.ToInt32(autoScaleRatioY * 20)));

            labelText.Location = new Point(Convert.ToInt32(autoScaleRatioX * 168) + halfLabel, Convert.ToInt32(autoScaleRatioY * 67));

            textBoxText.Location = new Point(Convert.ToInt32(autoScaleRatioX * 230) + halfLabel, Convert.ToInt32(autoScaleRatioY * 64));
            // Only the text box also grows in height with panelHeight; it is 256 high in the
            // example.
            textBoxText.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 132) + rightSide, Convert.ToInt32(autoScaleRatioY * 59) + panelHeight));
        }
        /// <summary>
        /// Empties the three fields and revalidates, which leaves OK disabled.
        /// </summary>
        private void DocumentTemplateClear()
        {
            textBoxName.Text = "";
            textBoxTitle.Text = "";
            textBoxText.Text = "";
            ValidateForm();
        }
        /// <summary>
        /// OK is enabled only when the name has non-blank text; the title and text may stay empty.
        /// </summary>
        private void ValidateForm()
        {
            if (textBoxName.Text.Trim() == "")
            {
                buttonOK.Enabled = false;
            }
            else
            {
                buttonOK.Enabled = true;
            }
        }
        /// <summary>
        /// Cancel takes the same path as closing the window: the state is saved and the form
        /// hidden.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }
        //************* ListView on LEFT side begin************************       
        private void UpdateDocumentTemplateList()
        {
            // Rebuilds the list from scratch with the active template names in ascending order,
            // with ProcessStart and ProcessStop around the read.
            listView.Items.Clear();
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand cmd;
            SqlDataReader reader;
            ProcessStart();
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                string commandText = "";
                commandText = "SELECT Name FROM DocumentTemplate WHERE Active = 'True' ORDER BY Name ASC";
                cmd.CommandText = String.Format(commandText, this.Name);

                sqlConnection.Open();
                reader = cmd.ExecuteReader();

                if (reader.HasRows == true)
                {
                    while (reader.Read())
                    {
                        DocumentTemplateListAddItem(reader["Name"].ToString());
                    }
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            ProcessStop();
        }
        /// <summary>
        /// Adds one item showing the template name. The item carries no other data, so a selection
        /// is later resolved by its name.
        /// </summary>
        private void DocumentTemplateListAddItem(string name)
        {
            ListViewItem lvw = new ListViewItem();
            lvw.Text = name;
            listView.Items.Add(lvw);
            IDisposable disposable = lvw as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }
        /// <summary>
        /// Finds the first selected item and loads the template with that name. With no items or no
        /// selection it returns and leaves the fields unchanged. Single quotes in the name are
        /// doubled for the SQL literal, so it's becomes it''s.
        /// </summary>
        private void SelectDocumentTemplate()
        {
            bool success = true;
            int count = 0;
            if (count < listView.Items.Count)
            {
                do
                {
                    if (listView.Items[count].Selected == success)
                    {
                        break;
                    }
                    count = count + 1;
                } while (count < listView.Items.Count);
                if (count >= listView.Items.Count)
                {
                    return;
                }
            }
            else
            {
                return;
            }
            LoadSelectedDocumentTemplate("Name = '" + listView.Items[count].Text.Replace("'", "''") + "'");
        }
        /// <summary>
        /// sqlString is a complete SQL condition appended after the Active test. Only the first
        /// matching row fills the name, title and text boxes, and no match shows an error box and
        /// keeps the current text.
        /// </summary>
        private void LoadSelectedDocumentTemplate(string sqlString)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            SqlDataReader reader;
            SqlCommand cmd;
            ProcessStart();
            try
            {
                cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;

                string commandText = "";
                commandText = "SELECT Name,Title,Text FROM DocumentTemplate WHERE  Active = 'True' AND " + sqlString;
                cmd.CommandText = String.Format(commandText, this.Name);

                sqlConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {

                    reader.Read();
                    textBoxName.Text = reader["Name"].ToString();
                    textBoxTitle.Text = reader["Title"].ToString();
                    textBoxText.Text = reader["Text"].ToString();
                }
                else
                {
                    MessageBox.Show("Could not find the selected Column", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException e2)
            {
                SqlExceptionError(e2);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Revalidating after the load enables OK whenever the loaded name is not blank.
            ValidateForm();
            ProcessStop();
        }
    }
}
