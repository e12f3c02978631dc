/*
 * Moves data between the form and the SQL database through databaseConnection2: it copies a fee
 * post onto a bill, aligns stock quantities with order amounts, counts active rows, stores files
 * as binary rows and writes them back to disk, and records file links. Every database method
 * follows one pattern: open the connection from ConnectToDatabase, run one command, pass any
 * SqlException to SqlExceptionError and return a fallback value, then close in finally. A method
 * that needs two commands therefore reopens the same connection. File storage has two phases: the
 * bytes are inserted first, then the metadata is written to the row with the returned identity.
 * The remaining helpers fill date placeholders in text and translate between table names and their
 * display names in mainDatabaseTable.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;

    public partial class History : Form
    {
        /// <summary>
        /// Copies the first active FeePost row matching searchString into a new FeePost row
        /// attached to newBillID, with a fresh post number, BillRemindID '-1' and BillFee 'False'.
        /// searchString is appended right after the Active condition, so it must begin with a
        /// connector such as ' AND ...'. Nothing is inserted when no row matches or the select
        /// fails.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            string billDate = "";
            string orderFeeID = billDate;
            string templateFeeID = billDate;
            string price = billDate;
            string vatText = billDate;
            string vatPercent = billDate;
            string description = billDate;
            // The post number is fetched before the select, so GetNewPostNumber is called even
            // when no row matches and nothing is copied.
            string postNumber = this.GetNewPostNumber();
            try
            {
                // The select text passes through string.Format, which leaves it unchanged here but
                // throws FormatException if searchString contains a curly brace; only SqlException
                // is caught below.
                SqlCommand selectCommand = new SqlCommand {
                    Connection = connection2,
                    CommandType = CommandType.Text,
                    CommandText = string.Format("SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString, this.Name)
                };
                connection2.Open();
                SqlDataReader reader = selectCommand.ExecuteReader();
                if (!reader.HasRows)
                {
                    // Returning inside try still runs the finally block, so the connection is
                    // closed before the method leaves.
                    return;
                }
                // Only the first matching row is read and any further matches are ignored, so
                // searchString should pick out a single post.
                reader.Read();
                orderFeeID = reader["OrderFeeID"].ToString();
                templateFeeID = reader["TemplateFeeID"].ToString();
                price = reader["Price"].ToString();
                vatText = reader["VatText"].ToString();
                vatPercent = reader["VatPercent"].ToString();
                description = reader["Description"].ToString();
                // Every value is kept as the text from ToString, so the insert binds them all as
                // string parameters for SQL Server to convert.
                billDate = reader["BillDate"].ToString();
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return;
            }
            finally
            {
                connection2.Close();
            }
            // One timestamp feeds both DateCreated and DateModified, so the new row starts with
            // the two equal.
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection2,
                    CommandType = CommandType.Text
                };
                string insertText = "";
                // Active, BillRemindID and BillFee are fixed literals; every other column comes
                // from the copied row, the new post number or the current user.
                insertText = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, '-1', @orderFeeID, @templateFeeID, @number, @price, @vatText, @vatPercent, @description, 'False', @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                command.CommandText = string.Format(insertText, this.Name);
                command.Parameters.AddWithValue("@billID", newBillID ?? "");
                command.Parameters.AddWithValue("@orderFeeID", orderFeeID);
                command.Parameters.AddWithValue("@templateFeeID", templateFeeID);
                command.Parameters.AddWithValue("@number", postNumber ?? "");
                // Commas become dots because the text from ToString can carry a culture decimal
                // comma; for example '125,50' is sent as '125.50'. VatPercent gets the same
                // treatment.
                command.Parameters.AddWithValue("@price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@vatText", vatText);
                command.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@description", description);
                command.Parameters.AddWithValue("@billDate", billDate);
                command.Parameters.AddWithValue("@dateCreated", this.ConvertToSqlDateTime(now));
                command.Parameters.AddWithValue("@dateModified", this.ConvertToSqlDateTime(now));
                command.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                connection2.Open();
                // The insert returns no rows, so the reader serves only to execute the command and
                // is never read.
                command.ExecuteReader();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
            }
            finally
            {
                connection2.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row linked to an OrderService row to the negated order Amount, and
        /// returns how many rows changed, or 0 on a SQL error. The WHERE clause skips rows that
        /// already match: with Amount 5, a Quantity of -3 becomes -5 and is counted, while a
        /// Quantity of -5 is untouched and not counted.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            int num = 0;
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection2,
                    CommandType = CommandType.Text
                };
                string text = "";
                text = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @dateModified, UserModified = @userModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@dateModified", this.ConvertToSqlDateTime(now));
                command.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                connection2.Open();
                num = command.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return 0;
            }
            finally
            {
                connection2.Close();
            }
            // One MultiUpdate log entry with id '-1' covers the whole batch, and it is written
            // only when at least one row changed.
            if (num > 0)
            {
                this.InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return num;
        }

        /// <summary>
        /// Counts the active rows of table by counting its key column, whose name is the table name
        /// plus 'ID'; for 'Customer' the text becomes SELECT COUNT (CustomerID) ... FROM Customer.
        /// Returns -1 on a SQL error, which keeps failure apart from an empty table's 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            long num = 0L;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection2,
                    CommandType = CommandType.Text
                };
                string text = "";
                // table goes straight into the SQL text, so it must be an existing table name that
                // follows the Name+ID key pattern and has no braces, since string.Format runs
                // next.
                text = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                command.CommandText = string.Format(text, this.Name);
                connection2.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The COUNT value is converted to long through its text form; with no row the
                    // result stays 0.
                    num = Convert.ToInt64(reader["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return -1L;
            }
            finally
            {
                connection2.Close();
            }
            return num;
        }

        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // fileNameOnly must not be null because Trim is called on it. A blank or whitespace
            // value makes the stored name the last segment of fullPath, so a path ending in
            // report.pdf stores report.pdf.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // A missing file is checked against Directory.Exists so that a directory gets its own
            // warning; anything else gets an invalid-file error. The message text follows
            // selectedLanguage, and any value not listed falls through to the final else branch.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    if (this.selectedLanguage == "en")
                    {
                        MessageBox.Show("'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        MessageBox.Show("'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        MessageBox.Show("'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        MessageBox.Show("'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show("'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // An empty return is the only failure signal to the caller; no database row
                    // has been written at this point.
                    return "";
                }
                if (this.selectedLanguage == "en")
                {
                    MessageBox.Show("'" + fullPath + "' is an invalid file.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.selectedLanguage == "no")
                {
                    MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.selectedLanguage == "de")
                {
                    MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else if (this.selectedLanguage == "fi")
                {
                    MessageBox.Show("'" + fullPath + "' on virheellinen tiedosto.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    MessageBox.Show("'" + fullPath + "' är en ogiltig fil.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                return "";
            }
            SqlConnection connection = new SqlConnection();
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            string identityNo = "";
            // The timeout is set on the shared databaseConnection2 object after ConnectToDatabase
            // has already been called, so the value stays on that object for later calls that use
            // it.
            this.databaseConnection2.ConnectTimeOut = 0;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection2,
                    CommandType = CommandType.Text
                };
                string text = "";
                text = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                command.CommandText = text;
                // Size -1 declares varbinary(max), so the whole file is read into memory and sent
                // in one parameter. An IOException from ReadAllBytes is not handled by the
                // SqlException catch and propagates to the caller.
                command.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);
                connection2.Open();
                SqlDataReader reader = command.ExecuteReader();
                string unused = "";
                if (reader.HasRows)
                {
                    reader.Read();
                    // @@identity is read back as text, for example '42', and that same string is
                    // bound later as @fileTableID.
                    identityNo = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                // The connection is closed here and reopened below, so the insert and the update
                // run as two separate commands. If the update fails, the row holding the bytes
                // stays without its metadata and '' is returned.
                connection2.Close();
            }
            try
            {
                SqlCommand updateCommand = new SqlCommand {
                    Connection = connection2,
                    CommandType = CommandType.Text
                };
                DateTime now = DateTime.Now;
                DateTime dateTime = now;
                string updateText = "";
                // FileName and FileExtension are built into the text through ProperSqlString with
                // lengths 100 and 9. Path.GetExtension keeps the dot, so 'report.pdf' gives
                // '.pdf', and a name without a dot gives ''.
                updateText = "UPDATE FileTable SET Active = 'True', CustomerID = @customerID, TableName = @tableName, TableID = @tableID, FileName = '" + this.ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + this.ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @dateCreated, DateModified = @dateModified, UserCreated = @userCreated, UserModified = @userModified WHERE FileTableID = @fileTableID";
                updateCommand.CommandText = string.Format(updateText, this.Name);
                updateCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                updateCommand.Parameters.AddWithValue("@tableName", tableName ?? "");
                updateCommand.Parameters.AddWithValue("@tableID", tableId ?? "");
                updateCommand.Parameters.AddWithValue("@dateCreated", this.ConvertToSqlDateTime(now));
                updateCommand.Parameters.AddWithValue("@dateModified", this.ConvertToSqlDateTime(dateTime));
                updateCommand.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                updateCommand.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                updateCommand.Parameters.AddWithValue("@fileTableID", identityNo);
                connection2.Open();
                updateCommand.ExecuteNonQuery();
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return "";
            }
            finally
            {
                connection2.Close();
            }
            return identityNo;
        }

        /// <summary>
        /// Passes '' as fileNameOnly, so the stored name is always taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds one active FileTable row by file name, optionally narrowed by customer and by
        /// table, and writes its bytes to fileName on disk. Returns true only when that write
        /// succeeds. Only the last path segment of fileName is matched in the database, while the
        /// full fileName is where the copy is written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool flag = true;
            string tableFilter = "";
            string customerFilter = tableFilter;
            // tableFilter is still '' here, so this compares customerID with the empty string. A
            // null customerID also adds the filter and is then matched as ''.
            if (customerID != tableFilter)
            {
                customerFilter = " AND CustomerID = @customerID";
            }
            // The table filter is added only when both values are non-empty. For ('', 'Order',
            // '15', path) the query becomes Active = 'True' AND TableName = @tableName AND TableID
            // = @tableID AND FileName = @fileName.
            if ((tableName != "") && (tableID != ""))
            {
                tableFilter = " AND TableName = @tableName AND TableID = @tableID";
            }
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            byte[] byteArray = null;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string selectText = "";
                selectText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerFilter + tableFilter + " AND FileName = @fileName";
                command.CommandText = string.Format(selectText, this.Name);
                // All four parameters are always bound; the ones the text does not reference have
                // no effect.
                command.Parameters.AddWithValue("@customerID", customerID ?? "");
                command.Parameters.AddWithValue("@tableName", tableName ?? "");
                command.Parameters.AddWithValue("@tableID", tableID ?? "");
                command.Parameters.AddWithValue("@fileName", Path.GetFileName(fileName) ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Only the first matching row is used. With no match, byteArray stays null and
                    // the save below returns false.
                    byteArray = (byte[]) reader["FileBinary"];
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            bool flag2 = false;
            // flag is always true, so this simply passes on the result of the save.
            if (this.SaveFileFromByteArray(byteArray, fileName) == flag)
            {
                flag2 = flag;
            }
            return flag2;
        }

        /// <summary>
        /// Same lookup without a customer filter, since an empty customerID skips that condition.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return this.SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by its FileTableID and writes it to fileName, returning true only if the
        /// write succeeds. A missing row is recorded with SaveErrorLogEntry and then yields false
        /// through the null byte array.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool flag = true;
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            byte[] byteArray = null;
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string text = "";
                text = "SELECT FileBinary FROM FileTable WHERE FileTableID = @fileTableID";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@fileTableID", id ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    byteArray = (byte[]) reader["FileBinary"];
                }
                else
                {
                    DateTime timeNow = DateTime.Now;
                    this.SaveErrorLogEntry(timeNow, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return false;
            }
            finally
            {
                connection.Close();
            }
            bool flag2 = false;
            if (this.SaveFileFromByteArray(byteArray, fileName) == flag)
            {
                flag2 = flag;
            }
            return flag2;
        }

        /// <summary>
        /// Writes byteArray to fileName; FileMode.Create replaces any existing file. A null array
        /// returns false without logging. An empty array creates an empty file and returns true.
        /// Any exception while creating or writing is logged and gives false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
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
                    DateTime timeNow = DateTime.Now;
                    this.SaveErrorLogEntry(timeNow, "Could not create the file fetched from database.", exception.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime, formatted by the current
        /// culture. Each token is matched with both percent signs, so %MONTH% does not touch
        /// %MONTHNAME%, and each NOW form gives the same output as its plain form. Year, month and
        /// day of year have no padding, so month 3 gives '3', not '03'.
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
            // Month and day names come from the current thread culture's DateTimeFormatInfo, not
            // from selectedLanguage.
            DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", info.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", info.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", info.GetAbbreviatedMonthName(dateTime.Month));
            return text.Replace("%ABBREVIATEDDAYNAME%", info.GetAbbreviatedDayName(dateTime.DayOfWeek));
        }

        /// <summary>
        /// Uses the current local time for every placeholder.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;
            return this.ReplaceWithCommonDateStrings(text, dateTime);
        }

        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns before any database access; a null path passes this check and
            // is stored as ''.
            if (path == "")
            {
                return "";
            }
            new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str = "";
            try
            {
                SqlCommand command = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                DateTime now = DateTime.Now;
                DateTime dateTime = now;
                string text = "";
                text = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @customerID, @tableName, @tableID, @path, '', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo";
                command.CommandText = string.Format(text, this.Name);
                command.Parameters.AddWithValue("@customerID", customerID ?? "");
                command.Parameters.AddWithValue("@tableName", tableName ?? "");
                command.Parameters.AddWithValue("@tableID", tableID ?? "");
                command.Parameters.AddWithValue("@path", path ?? "");
                command.Parameters.AddWithValue("@dateCreated", this.ConvertToSqlDateTime(now));
                command.Parameters.AddWithValue("@dateModified", this.ConvertToSqlDateTime(now));
                command.Parameters.AddWithValue("@userCreated", this.loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@userModified", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return str;
        }

        /// <summary>
        /// Maps a display name to its table name. '' stays '', the text-document label maps to
        /// 'TextDocument', and otherwise the first mainDatabaseTable entry whose ShowName equals
        /// name gives its Name. No match gives '?'.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }
            if (name == this.strStandard_TextDocument)
            {
                return "TextDocument";
            }
            MainDatabaseTables[] tablesArray = this.mainDatabaseTable;
            for (int i = 0; i < tablesArray.Length; i++)
            {
                if (tablesArray[i].ShowName == name)
                {
                    return this.mainDatabaseTable[i].Name;
                }
            }
            return "?";
        }

        /// <summary>
        /// Does the reverse of GetDatabaseTableFromName, mapping a table Name to its ShowName with
        /// the same '', 'TextDocument' and '?' cases. When names repeat, the first entry wins in
        /// both directions.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
                return "";
            }
            if (table == "TextDocument")
            {
                return this.strStandard_TextDocument;
            }
            MainDatabaseTables[] tablesArray = this.mainDatabaseTable;
            for (int i = 0; i < tablesArray.Length; i++)
            {
                if (tablesArray[i].Name == table)
                {
                    return this.mainDatabaseTable[i].ShowName;
                }
            }
            return "?";
        }

        /// <summary>
        /// Runs LoadAtFirstRun only while boolLoadFinished is false, so a repeated Load event does
        /// not load everything again.
        /// </summary>
        private void History_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                this.LoadAtFirstRun();
            }
        }
    }
}
