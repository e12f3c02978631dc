/*
 * Gives the agreement search form its database file handling, fee post copying, stock syncing and
 * form lifecycle events. Every database method builds its own SqlCommand on a connection from
 * ConnectToDatabase(databaseConnection2), opens it, and closes it in a finally block; SQL errors
 * go to SqlExceptionError and the method returns an empty or failure value. Files are stored in
 * two steps: the bytes are inserted into FileTable to get a new ID, then that row is updated with
 * its metadata. Reading a file back fetches its bytes and writes them to disk through
 * SaveFileFromByteArray. Load runs one-time setup, Activated reloads settings and connects each
 * time the form is shown again, and closing or searching hides the form rather than disposing it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement : Form
    {
        /// <summary>
        /// A null value becomes an empty string, so every parameter is always sent with a value.
        /// AddWithValue takes its SQL type from the .NET type, so string values go to the server as
        /// text and the server converts them to each column's type.
        /// </summary>
        private static void AddSqlTextParameter(SqlCommand command, string parameterName, object value)
        {
            command.Parameters.AddWithValue(parameterName, value ?? "");
        }

        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new FeePost row
        /// linked to newBillID. searchString is appended right after the Active test, so it must
        /// begin with its own connector, such as " AND ...". If no row matches, or the read fails,
        /// nothing is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string databaseValue = "";
            SqlCommand command;
            string stringCommand = "";
            string orderFeeID = databaseValue;
            string templateFeeID = databaseValue;
            string price = databaseValue;
            string vatText = databaseValue;
            string vatPercent = databaseValue;
            string description = databaseValue;
            // The new post number is taken before the source row is read, so one is fetched even
            // when no row matches and the method returns early.
            string newFeePostID = GetNewPostNumber();
            string billFee = databaseValue;
            try
            {
                command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                stringCommand = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // String.Format puts the form name in place of any {0}. The fixed part of the
                // query has none, so only searchString could contain a format item.
                command.CommandText = String.Format(stringCommand, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    // Only the first row returned is read. With no ORDER BY, the server decides
                    // which row that is when several match.
                    dataReader.Read();
                    orderFeeID = dataReader["OrderFeeID"].ToString();
                    templateFeeID = dataReader["TemplateFeeID"].ToString();
                    price = dataReader["Price"].ToString();
                    vatText = dataReader["VatText"].ToString();
                    vatPercent = dataReader["VatPercent"].ToString();
                    description = dataReader["Description"].ToString();
                    // billFee holds the source BillDate value and is later written back into
                    // BillDate. The BillFee column of the copy is always set to 'False'.
                    billFee = dataReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return;
            }
            finally
            {
                // The SqlConnection is closed here and opened again for the INSERT. A closed
                // ADO.NET connection can be reopened, so both steps share one object.
                databaseConnection.Close();
            }

            DateTime currentTime = DateTime.Now;
            try
            {
                command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                // The copy is always active, always has BillRemindID '-1' and BillFee 'False', and
                // gets fresh creation and modification stamps for the logged-in user.
                stringCommand = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                command.CommandText = String.Format(stringCommand, this.Name);
                AddSqlTextParameter(command, "@BillID", newBillID);
                AddSqlTextParameter(command, "@OrderFeeID", orderFeeID);
                AddSqlTextParameter(command, "@TemplateFeeID", templateFeeID);
                AddSqlTextParameter(command, "@Number", newFeePostID);
                // Decimal values read back through ToString use the current culture. Replacing the
                // comma lets the server parse them, so "12,50" is sent as "12.50". The same
                // applies to VatPercent below.
                AddSqlTextParameter(command, "@Price", price.Replace(",", "."));
                AddSqlTextParameter(command, "@VatText", vatText);
                AddSqlTextParameter(command, "@VatPercent", vatPercent.Replace(",", "."));
                AddSqlTextParameter(command, "@Description", description);
                AddSqlTextParameter(command, "@BillDate", billFee);
                AddSqlTextParameter(command, "@DateCreated", ConvertToSqlDateTime(currentTime));
                AddSqlTextParameter(command, "@DateModified", ConvertToSqlDateTime(currentTime));
                AddSqlTextParameter(command, "@UserCreated", loggedInUser.UserName);
                AddSqlTextParameter(command, "@UserModified", loggedInUser.UserName);

                databaseConnection.Open();
                // Running the reader carries out the INSERT; no result set comes back and none is
                // read.
                SqlDataReader dataReader = command.ExecuteReader();
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
            }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negative of its linked OrderService.Amount and
        /// returns how many rows changed. For example, Amount 3 gives Quantity -3.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            int rowsAffected = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                string stringCommand = "";
                DateTime currentTime = DateTime.Now;

                // The inequality test leaves rows that already match untouched, so the count
                // covers only rows that really changed and an immediate second call returns 0.
                stringCommand = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified " + " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                command.CommandText = String.Format(stringCommand, this.Name);
                AddSqlTextParameter(command, "@DateModified", ConvertToSqlDateTime(currentTime));
                AddSqlTextParameter(command, "@UserModified", loggedInUser.UserName);

                databaseConnection.Open();
                rowsAffected = command.ExecuteNonQuery();
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                // A SQL error also returns 0, so callers cannot tell a failure from "nothing to
                // change".
                return 0;
            }
            finally
            {
                databaseConnection.Close();
            }

            if (rowsAffected > 0)
            {
                // One log entry covers the whole multi-row update, so "-1" is passed instead of a
                // single row ID. No entry is written when nothing changed.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return rowsAffected;
        }

        /// <summary>
        /// Counts the active rows of a table. The key column name is built from the table name plus
        /// "ID", so for table "FeePost" the query counts FeePostID. The table name is joined
        /// straight into the SQL text. Returns -1 on a SQL error.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string stringCommand = "";
            long antal = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                stringCommand = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                command.CommandText = String.Format(stringCommand, this.Name);

                databaseConnection.Open();
                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // COUNT always returns one row, so on success the value comes from here. A
                    // table with no active rows gives 0.
                    antal = Convert.ToInt64(dataReader["COUNT"].ToString());
                }

            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return -1;
            }
            finally
            {
                databaseConnection.Close();
            }
            return antal;
        }

        /// <summary>
        /// Stores a file from disk in FileTable and returns the new FileTableID as a string, or ""
        /// if validation or either database step fails. The stored name is fileNameOnly, or the
        /// last part of fullPath when that is blank.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            if (fileNameOnly.Trim() == "")
            {
                // For example, "C:\docs\report.pdf" with an empty fileNameOnly gives "report.pdf".
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // File.Exists is false for a directory, so that case is checked again here to give a
            // clearer warning than the generic invalid-file error.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string message;
                    // The message is chosen by selectedLanguage; any code not listed falls back to
                    // the Swedish text.
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    string message;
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
                    MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string returnValue = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = databaseConnection;
                command2.CommandType = CommandType.Text;
                string stringCommand2 = "";

                // The binary is inserted on its own and @@identity returns the new row's ID in the
                // same batch. The metadata is filled in by the UPDATE below.
                stringCommand2 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                command2.CommandText = stringCommand2;
                // A size of -1 maps to varbinary(max). The whole file is read into memory before
                // the command runs.
                command2.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                databaseConnection.Open();
                SqlDataReader dataReader2 = command2.ExecuteReader();

                if (dataReader2.HasRows)
                {
                    dataReader2.Read();
                    // If no identity row comes back, returnValue stays empty, the UPDATE below
                    // matches no row, and the method returns "".
                    returnValue = dataReader2["IdentityNo"].ToString();
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                DateTime currentTime = DateTime.Now;
                string stringCommand = "";
                // The file name and extension are run through ProperSqlString and written into the
                // SQL text, while the other values go in as parameters. Path.GetExtension keeps
                // the dot, so "report.pdf" stores ".pdf".
                stringCommand = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                command.CommandText = String.Format(stringCommand, this.Name);
                AddSqlTextParameter(command, "@CustomerID", customerID);
                AddSqlTextParameter(command, "@TableName", tableName);
                AddSqlTextParameter(command, "@TableID", tableId);
                AddSqlTextParameter(command, "@DateCreated", ConvertToSqlDateTime(currentTime));
                AddSqlTextParameter(command, "@DateModified", ConvertToSqlDateTime(currentTime));
                AddSqlTextParameter(command, "@UserCreated", loggedInUser.UserName);
                AddSqlTextParameter(command, "@UserModified", loggedInUser.UserName);
                AddSqlTextParameter(command, "@FileTableID", returnValue);

                databaseConnection.Open();
                int rowsAffected = command.ExecuteNonQuery();
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Passing an empty name makes the main overload take the stored name from the path.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active file by name, with optional filters, and writes its bytes to fileName on
        /// disk. Returns true only when a row was found and the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool returnValue = true;

            string whereCustomerID = "";
            string whereTableId = "";
            // An empty customerID drops the customer filter. The table filter applies only when
            // both tableName and tableID are non-empty, so giving just one of them means no table
            // filter at all.
            if (customerID != "")
            {
                whereCustomerID = " AND CustomerID = @CustomerID";
            }
            if (tableName != "" && tableID != "")
            {
                whereTableId = " AND TableName = @TableName AND TableID = @TableID";
            }

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            byte[] file = null;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string stringCommand = "";

                stringCommand = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + whereCustomerID + whereTableId + " AND FileName = @FileName";
                command.CommandText = String.Format(stringCommand, this.Name);
                // All four parameters are always added, including those the query text does not
                // use.
                AddSqlTextParameter(command, "@CustomerID", customerID);
                AddSqlTextParameter(command, "@TableName", tableName);
                AddSqlTextParameter(command, "@TableID", tableID);
                // Only the last part of fileName is compared with the stored FileName, while the
                // full value is used as the output path. For example, "C:\temp\a.pdf" looks up
                // "a.pdf" and writes to C:\temp\a.pdf.
                AddSqlTextParameter(command, "@FileName", Path.GetFileName(fileName));

                databaseConnection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // Only the first matching row is read. With no ORDER BY, the server picks it
                    // when several files share a name.
                    file = (Byte[])dataReader["FileBinary"];
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                file = null;
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            // returnValue is still true here, so the result is simply whether
            // SaveFileFromByteArray succeeded. When no row matched, file is null and that call
            // returns false.
            if (SaveFileFromByteArray(file, fileName) == returnValue)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Searches without a customer filter by passing an empty customerID.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by its FileTableID and writes it to fileName. There is no Active test, so
        /// inactive rows are returned as well.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool returnValue = true;

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            byte[] file = null;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;
                string stringCommand = "";

                stringCommand = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                command.CommandText = String.Format(stringCommand, this.Name);
                AddSqlTextParameter(command, "@FileTableID", id);

                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();
                // If there is a recordset then ..
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    file = (Byte[])dataReader["FileBinary"];
                }
                else
                {
                    // A missing row writes an entry to the error log and leaves file null, so the
                    // method ends up returning false.
                    DateTime currentTime = DateTime.Now;
                    SaveErrorLogEntry(currentTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                file = null;
                return false;
            }

            finally
            {
                databaseConnection.Close();
            }

            if (SaveFileFromByteArray(file, fileName) == returnValue)
            {
                returnValue = true;
            }
            else
            {
                returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Writes byteArray to fileName and returns true on success. FileMode.Create replaces an
        /// existing file of the same name.
        /// </summary>
        private bool SaveFileFromByteArray(Byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    // Create a FileStream to save the retrieved data as fileName
                    FileStream fs = new FileStream(fileName, FileMode.Create);

                    // Write byteArray onto the FileStream
                    fs.Write(byteArray, 0, byteArray.Length);
                    // The stream is closed only on the success path, after the write.
                    fs.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Any exception, such as a bad path or missing rights, is logged with its
                    // message and gives false.
                    DateTime currentTime = DateTime.Now;
                    SaveErrorLogEntry(currentTime, "Could not create the file fetched from database.", ex.Message);
                    return false;
                }
            }
            // A null array returns false without logging, which is how a missing database row
            // shows up to the callers.
            return false;
        }

        /// <summary>
        /// Replaces placeholder tokens in text with parts of dateTime. String.Replace is
        /// case-sensitive, so "%date%" is left as it is. Each "NOW" token gives the same value as
        /// its plain twin, for example %DATENOW% and %DATE%.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Short and long date and time forms follow the current thread culture, so the same
            // template reads differently on machines with different regional settings.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Month and year are plain integers with no padding, so month 3 gives "3", not "03".
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names come from the current culture's DateTimeFormatInfo, so they
            // appear in the user's locale language.
            System.Globalization.DateTimeFormatInfo formatinfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", formatinfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", formatinfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", formatinfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", formatinfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }

        /// <summary>
        /// DateTime.Now is read once, so every token in a single call reflects the same instant.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime now = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, now);
        }

        /// <summary>
        /// Adds a FileLink row pointing to a path rather than storing bytes, and returns the new
        /// row ID as a string. An empty path returns "" without touching the database, as does a
        /// SQL error.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);
            string stringCommand = "";
            DateTime tempDateSelected;
            string returnValue = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = CommandType.Text;

                tempDateSelected = DateTime.Now;

                // @@identity in the same batch returns the ID that was just inserted.
                stringCommand = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                command.CommandText = String.Format(stringCommand, this.Name);
                AddSqlTextParameter(command, "@CustomerID", customerID);
                AddSqlTextParameter(command, "@TableName", tableName);
                AddSqlTextParameter(command, "@TableID", tableID);
                AddSqlTextParameter(command, "@Path", path);
                AddSqlTextParameter(command, "@DateCreated", ConvertToSqlDateTime(tempDateSelected));
                AddSqlTextParameter(command, "@DateModified", ConvertToSqlDateTime(tempDateSelected));
                AddSqlTextParameter(command, "@UserCreated", loggedInUser.UserName);
                AddSqlTextParameter(command, "@UserModified", loggedInUser.UserName);

                databaseConnection.Open();
                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    returnValue = dataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException SqlException)
            {
                SqlExceptionError(SqlException);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            return returnValue;
        }

        /// <summary>
        /// Maps a display name to its database table name using mainDatabaseTable.
        /// strStandard_TextDocument is handled before the loop and maps to "TextDocument". The
        /// first matching ShowName wins, an empty name gives "", and an unknown name gives "?".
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
            for (int a = 0; a < mainDatabaseTable.Length; a++)
            {
                if (mainDatabaseTable[a].ShowName == name)
                {
                    return mainDatabaseTable[a].Name;
                }
            }
            return "?";
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName: maps a table name to its display name, with the
        /// same special case for "TextDocument", "" for empty input, and "?" when no entry matches.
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
            for (int a = 0; a < mainDatabaseTable.Length; a++)
            {
                if (mainDatabaseTable[a].Name == table)
                {
                    return mainDatabaseTable[a].ShowName;
                }
            }
            return "?";
        }

        private void AdvancedSearchAgreement_Load(object sender, EventArgs e)
        {
            // Load can fire again for a form that is only hidden, so boolLoadFinished makes the
            // first-run setup happen once.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any setup work, so a repeated Load during setup does not run
            // it again.
            boolLoadFinished = true;

            // Public parameters
            DeclareCommonParameters();

            formOpen = false;

            SearchMonthForm.mainDirectory = mainDirectory;
            // The click handler is attached only here, and this method runs once, so the handler
            // is never subscribed twice.
            SearchMonthForm.buttonOK.Click += new System.EventHandler(SearchMonthForm_buttonOK_Click);

            currentSearchOrderAgreement = "";

            // Index 0 is a blank entry and the combo box is filled from index 1. Combo item i-1
            // therefore matches strSearchFrequency[i]. These are the Swedish defaults; Activated
            // replaces them with the selected language.
            strSearchFrequency = new string[] { "", "vid varje uppstart", "max en gång per dag", "max var tredje dag", "max en gång per vecka", "max en gång per månad" };
            for (short i = 1; i < strSearchFrequency.Length; i++)
            {
                comboBoxSearchFrequency.Items.Add(strSearchFrequency[i]);
            }

            // These values are added as text items to comboBoxInactive.
            comboBoxInactive.Items.Add("5");
            comboBoxInactive.Items.Add("7");
            comboBoxInactive.Items.Add("10");
            comboBoxInactive.Items.Add("30");
            comboBoxInactive.Items.Add("60");
            comboBoxInactive.Items.Add("90");

            LoadAdvancedSearchForm();

            ResizeFormOnce(this);
            CheckFormValues(this);
        }

        /// <summary>
        /// Runs every time the form gains focus, but does the reload work only once per showing
        /// because of formOpen.
        /// </summary>
        private void AdvancedSearchAgreement_Activated(object sender, EventArgs e)
        {
            // While the month search dialog is open, focus goes back to it and nothing else
            // happens.
            if (SearchMonthForm.Visible == true)
            {
                SearchMonthForm.Focus();
                return;
            }
            if (formOpen == true)
            {
                return;
            }
            // formOpen is cleared by CloseForm and buttonSearch_Click, so the next time the form
            // is shown, settings, server, connection and user are loaded again.
            formOpen = true;

            LoadFileSettings();
            LoadSettings();
            LoadCurrentServer();
            LoadCurrentConnection();
            LoadCurrentUser();

            // The database is reached through the current connection, and then the user's settings
            // are loaded. If either step fails, a message is shown and the form is closed.
            if (GetDatabaseFromServer(currentConnectionName) == false)
            {
                NoConnectionToServerMessage();
                this.Close();
                return;
            }
            if (LoadUserSettings(currentUserName, currentUserPassword) == false)
            {
                NoConnectionToServerMessage();
                this.Close();
                return;
            }

            // firstLoad makes ClearForm run only on the first successful activation, so entries
            // the user made remain when the form is reopened.
            if (firstLoad == false)
            {
                ClearForm();
                firstLoad = true;
            }

            // The current text is saved before the items are rebuilt in the selected language,
            // then put back afterwards.
            string tempStr = comboBoxSearchFrequency.Text;
            if (selectedLanguage == "en")
            {
                strSearchFrequency[1] = "at each startup";
                strSearchFrequency[2] = "max. to once a day";
                strSearchFrequency[3] = "max. every third day";
                strSearchFrequency[4] = "max. once a week";
                strSearchFrequency[5] = "max. once a month";
            }
            else if (selectedLanguage == "no")
            {
                strSearchFrequency[1] = "ved hver oppstart";
                strSearchFrequency[2] = "maks en gang om dagen";
                strSearchFrequency[3] = "maks hver tredje dag";
                strSearchFrequency[4] = "maks en gang i uken";
                strSearchFrequency[5] = "maks en gang i måneden";
            }
            else if (selectedLanguage == "de")
            {
                strSearchFrequency[1] = "ved hver opstart";
                strSearchFrequency[2] = "maks en gang om dagen";
                strSearchFrequency[3] = "maks hver tredje dag";
                strSearchFrequency[4] = "maks en gang om ugen";
                strSearchFrequency[5] = "maks en gang om måneden";
            }
            else if (selectedLanguage == "fi")
            {
                strSearchFrequency[1] = "jokaisella käynnistyksellä";
                strSearchFrequency[2] = "enintään kerran päivässä";
                strSearchFrequency[3] = "enintään joka kolmas päivä";
                strSearchFrequency[4] = "enintään kerran viikossa";
                strSearchFrequency[5] = "enintään kerran kuukaudessa";
            }
            else
            {
                strSearchFrequency[1] = "vid varje uppstart";
                strSearchFrequency[2] = "max en gång per dag";
                strSearchFrequency[3] = "max var tredje dag";
                strSearchFrequency[4] = "max en gång per vecka";
                strSearchFrequency[5] = "max en gång per månad";
            }
            // Clearing first stops items from piling up, because this runs on every activation.
            comboBoxSearchFrequency.Items.Clear();
            for (int i = 1; i < strSearchFrequency.Length; i++)
            {
                comboBoxSearchFrequency.Items.Add(strSearchFrequency[i]);
            }
            comboBoxSearchFrequency.Text = tempStr;
        }

        private void AdvancedSearchAgreement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user are cancelled, which turns them into hiding the
            // form. Other reasons, such as application shutdown, close it for real. CloseForm runs
            // in both cases.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void CloseForm()
        {
            // The form's state is saved before it is hidden, and formOpen is cleared so the next
            // activation reloads.
            SaveAdvancedSearchForm();

            formOpen = false;
            this.Visible = false;
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            // Tries to save changes to the current search first. If that returns false, the search
            // is saved as a new one.
            if (SearchSaveChanges(true) == false)
            {
                SearchSaveNew(true);
            }
            // Module1.g_int is set to 1 before the form hides itself.
            Module1.g_int = 1;
            formOpen = false;
            this.Visible = false;
        }

        private void controlBox_Leave(object sender, EventArgs e)
        {
            // The cast to Control lets one handler serve any control wired to its Leave event. The
            // control's Text is replaced with the ProperSqlString result whenever focus leaves it.
            var handle = (Control)sender;

            handle.Text = ProperSqlString(handle.Text);
        }
    }
}
