/*
 * Handles several database jobs for the form: copying fee posts, syncing stock with orders,
 * counting rows, storing files and file links, and filling the company list. It also handles the
 * form's startup, activation, closing, layout and saved layout file. Each database method builds
 * its connection from databaseConnection2, runs one SqlCommand, and closes the connection in
 * finally. An SqlException goes to SqlExceptionError, and the method then returns an empty or
 * sentinel value. The form runs its one-time setup on Load, reloads settings and companies when it
 * becomes active while not open, and hides itself rather than closing when the user closes it.
 */
namespace Ekonomi {
    using BarcodeLib;
    using Microsoft.Win32;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Management;
    using System.Net.Mail;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class EmailCompanyAddress : Form {
        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new active row tied
        /// to newBillID, with a fresh post number, BillRemindID '-1' and BillFee 'False'.
        /// searchString is appended straight after the Active filter, so it has to begin with its
        /// own connector, for example " AND OrderFeeID = 7". If no row matches or the read fails,
        /// nothing is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID) {
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            string strOrderFeeID = "";
            string strTemplateFeeID = "";
            string strPrice = "";
            string strVatText = "";
            string strVatPercent = "";
            string strDescription = "";
            // GetNewPostNumber is called before the read, so it runs even when no row is found and
            // the method returns early.
            string strNumber = this.GetNewPostNumber();
            bool rowFound = false;
            string billDate = "";
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                string fmt = "";
                fmt = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                command.CommandText = string.Format(fmt, this.Name);
                openConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    // Only the first row is read, even when searchString matches several.
                    reader.Read();
                    strOrderFeeID = reader["OrderFeeID"].ToString();
                    strTemplateFeeID = reader["TemplateFeeID"].ToString();
                    strPrice = reader["Price"].ToString();
                    strVatText = reader["VatText"].ToString();
                    strVatPercent = reader["VatPercent"].ToString();
                    strDescription = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                    rowFound = true;
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
            } finally {
                openConnection.Close();
            }
            // rowFound stays false both when nothing matched and when the read raised
            // SqlException, so the insert runs only after a successful read.
            if (!rowFound) {
                return;
            }
            // One timestamp is used for both DateCreated and DateModified, so the two values are
            // identical on the new row.
            DateTime now = DateTime.Now;
            try {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = openConnection;
                command2.CommandType = CommandType.Text;
                string str2 = "";
                str2 = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                command2.CommandText = string.Format(str2, this.Name);
                command2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command2.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
                command2.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                command2.Parameters.AddWithValue("@Number", strNumber ?? "");
                // Price and VatPercent were read back as culture-formatted strings, so a decimal
                // comma is turned into a dot before being passed on, e.g. "12,50" becomes "12.50".
                command2.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                command2.Parameters.AddWithValue("@VatText", strVatText);
                command2.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                command2.Parameters.AddWithValue("@Description", strDescription);
                // BillDate is passed on exactly as the string read from the source row.
                command2.Parameters.AddWithValue("@BillDate", billDate);
                command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                openConnection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
            } catch (SqlException exception2) {
                this.SqlExceptionError(exception2);
            } finally {
                openConnection.Close();
            }
        }

        /// <summary>
        /// Sets every Stock row's Quantity to the negative of its linked OrderService.Amount
        /// wherever the two disagree, and returns how many rows changed. For example, Amount 5 with
        /// Quantity 0 becomes -5, while a row already at -5 is neither touched nor counted.
        /// </summary>
        private int SyncStockWithOrder() {
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            int num = 0;
            DateTime now = DateTime.Now;
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                command.CommandText = string.Format(cmdString, this.Name);
                command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                openConnection.Open();
                num = command.ExecuteNonQuery();
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                // On a database error it returns 0, the same value as "nothing to change", and
                // writes no log entry.
                return 0;
            } finally {
                openConnection.Close();
            }
            // A single log entry covers the whole multi-row update, with "-1" as its record id,
            // and is written only when at least one row changed.
            if (num > 0) {
                this.InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return num;
        }

        /// <summary>
        /// Counts active rows by counting the non-null "&lt;table&gt;ID" column. For example,
        /// "Customer" counts [CustomerID] in [Customer]. Returns -1 on a database error, so callers
        /// can tell a failure apart from an empty table (0).
        /// </summary>
        private long GetNumberOfActiveRows(string table) {
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            long num = 0L;
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                string cmdString = "";
                // Both the table and the column name go through QuoteSqlIdentifier, because
                // identifiers cannot be passed as command parameters.
                cmdString = "SELECT COUNT (" + this.QuoteSqlIdentifier(table + "ID") + ") AS 'COUNT' FROM " + this.QuoteSqlIdentifier(table) + " WHERE Active = 'True'";
                command.CommandText = string.Format(cmdString, this.Name);
                openConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    // COUNT always returns one row, so num ends up as the count, or 0 when no
                    // active rows exist.
                    num = Convert.ToInt64(reader["COUNT"].ToString());
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return -1L;
            } finally {
                openConnection.Close();
            }
            return num;
        }

        /// <summary>
        /// Wraps the name in brackets and doubles any closing bracket inside it, so "a]b" becomes
        /// "[a]]b]". A null becomes "[]".
        /// </summary>
        private string QuoteSqlIdentifier(string identifier) {
            return "[" + (identifier ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Stores the file at fullPath in FileTable and returns the new FileTableID as a string.
        /// Returns "" when the path is not an existing file or when either database step fails.
        /// fileNameOnly is the name saved with the row, and its extension is taken from it as well.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly) {
            // A blank or whitespace-only name falls back to the last part of fullPath, so
            // C:\docs\bill.pdf gives bill.pdf.
            if (fileNameOnly.Trim() == "") {
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // A directory path gets its own exclamation message, and any other missing path gets
            // an error message. Both return "" before any database work.
            if (!File.Exists(fullPath)) {
                string str2;
                if (Directory.Exists(fullPath)) {
                    if (this.selectedLanguage == "en") {
                        str2 = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    } else if (this.selectedLanguage == "no") {
                        str2 = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    } else if (this.selectedLanguage == "de") {
                        str2 = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilf\x00f8jes.";
                    } else if (this.selectedLanguage == "fi") {
                        str2 = "'" + fullPath + "' on hakemisto eik\x00e4 tiedosto.\r\n\r\nVain tiedostoja voidaan lis\x00e4t\x00e4.";
                    } else {
                        str2 = "'" + fullPath + "' \x00e4r en katalog och inte en fil.\r\n\r\nEndast filer kan l\x00e4ggas till.";
                    }
                    MessageBox.Show(str2, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
                if (this.selectedLanguage == "en") {
                    str2 = "'" + fullPath + "' is an invalid file.";
                } else if (this.selectedLanguage == "no") {
                    str2 = "'" + fullPath + "' er en ugyldig fil.";
                } else if (this.selectedLanguage == "de") {
                    str2 = "'" + fullPath + "' er en ugyldig fil.";
                } else if (this.selectedLanguage == "fi") {
                    str2 = "'" + fullPath + "' on virheellinen tiedosto.";
                } else {
                    str2 = "'" + fullPath + "' \x00e4r en ogiltig fil.";
                }
                MessageBox.Show(str2, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
            SqlConnection connection2 = this.ConnectToDatabase(this.databaseConnection2);
            string str3 = "";
            // This is set on the shared databaseConnection2 after this method's connection was
            // already built, and it stays set for later calls.
            this.databaseConnection2.ConnectTimeOut = 0;
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                string str4 = "";
                // The row is created with only the binary data, and the key comes back from
                // @@identity in the same batch. The metadata is written afterwards by a separate
                // UPDATE on that key.
                str4 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                command.CommandText = str4;
                // Size -1 makes the parameter varbinary(max). The whole file is read into memory
                // and sent as one value. Only SqlException is caught here, so an error while
                // reading the file reaches the caller.
                command.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);
                connection2.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str3 = reader["IdentityNo"].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return "";
            } finally {
                connection2.Close();
            }
            try {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection2;
                command2.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                string str6 = "";
                // FileName and FileExtension are built into the text through ProperSqlString with
                // lengths 100 and 9. Every other value is a parameter.
                str6 = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + this.ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + this.ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                command2.CommandText = string.Format(str6, this.Name);
                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command2.Parameters.AddWithValue("@TableName", tableName ?? "");
                command2.Parameters.AddWithValue("@TableID", tableId ?? "");
                command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                // str3 is the identity from the first step, which ties the metadata to the row
                // that holds the bytes.
                command2.Parameters.AddWithValue("@FileTableID", str3);
                connection2.Open();
                int num = command2.ExecuteNonQuery();
            } catch (SqlException exception2) {
                this.SqlExceptionError(exception2);
                return "";
            } finally {
                connection2.Close();
            }
            return str3;
        }

        /// <summary>
        /// Passes an empty name, so the stored name is derived from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath) {
            return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Looks up an active file by name and writes its bytes to fileName, returning true only
        /// when a row was found and the file was written. The customer filter is added only for a
        /// non-empty customerID, and the table filter only when both tableName and tableID are
        /// non-empty. fileName serves as the destination path, and only its last part is used as
        /// the lookup key. For example, C:\temp\bill.pdf searches for FileName 'bill.pdf' and
        /// writes to C:\temp\bill.pdf.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName) {
            bool flag = true;
            string str = "";
            if (customerID != "") {
                str = " AND CustomerID = @CustomerID";
            }
            string str2 = "";
            if ((tableName != "") && (tableID != "")) {
                str2 = " AND TableName = @TableName AND TableID = @TableID";
            }
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            byte[] buffer = null;
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + str + str2 + " AND FileName = @FileName";
                command.CommandText = string.Format(cmdString, this.Name);
                if (str != "") {
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }
                if (str2 != "") {
                    command.Parameters.AddWithValue("@TableName", tableName ?? "");
                    command.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                openConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    // When several rows match, only the first returned is saved.
                    buffer = (byte[])reader["FileBinary"];
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                buffer = null;
                return false;
            } finally {
                openConnection.Close();
            }
            // A missing row leaves buffer null, so SaveFileFromByteArray returns false and so does
            // this method.
            if (this.SaveFileFromByteArray(buffer, fileName) != flag) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes an empty customerID, so no customer filter is applied.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName) {
            return this.SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches the file by FileTableID, with no Active filter, so inactive rows are returned
        /// too. A missing row is recorded in the error log. It then yields false through
        /// SaveFileFromByteArray receiving null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string id, string fileName) {
            bool flag = true;
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            byte[] buffer = null;
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                command.CommandText = string.Format(cmdString, this.Name);
                command.Parameters.AddWithValue("@FileTableID", id ?? "");
                openConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    buffer = (byte[])reader["FileBinary"];
                } else {
                    DateTime now = DateTime.Now;
                    this.SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                buffer = null;
                return false;
            } finally {
                openConnection.Close();
            }
            if (this.SaveFileFromByteArray(buffer, fileName) != flag) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes byteArray to fileName, replacing any existing file, and returns true on success.
        /// A null array returns false without touching the disk. An empty array creates an empty
        /// file and returns true. Any exception while writing is logged and gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName) {
            if (byteArray != null) {
                try {
                    FileStream stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                    return true;
                } catch (Exception exception) {
                    DateTime now5 = DateTime.Now;
                    this.SaveErrorLogEntry(now5, "Could not create the file fetched from database.", exception.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces fixed uppercase tokens in text with parts of dateTime, formatted by the current
        /// culture. Each token with the NOW suffix yields the same value as its plain form. Year,
        /// month and day of year are written without padding, so month 3 gives "3", not "03". The
        /// replacement is case-sensitive, so "%date%" is left as it is.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime) {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            int num = dateTime.Year;
            text = text.Replace("%YEARNOW%", num.ToString());
            int num2 = dateTime.Month;
            text = text.Replace("%MONTHNOW%", num2.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            int num3 = dateTime.Year;
            text = text.Replace("%YEAR%", num3.ToString());
            int num4 = dateTime.Month;
            text = text.Replace("%MONTH%", num4.ToString());
            int num5 = dateTime.DayOfYear;
            text = text.Replace("%DAYOFYEAR%", num5.ToString());
            // Month and day names come from the current culture's DateTimeFormatInfo, so they
            // follow the thread's language setting.
            DateTimeFormatInfo info = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", info.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", info.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", info.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", info.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }

        /// <summary>
        /// Uses the local current time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text) {
            DateTime time = DateTime.Now;
            return this.ReplaceWithCommonDateStrings(text, time);
        }

        /// <summary>
        /// Records a reference to a path, not the file's contents, in FileLink and returns the new
        /// FileLinkID. An empty path returns "" without touching the database, and so does a
        /// database error.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path) {
            if (path == "") {
                return "";
            }
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            string cmdString = "";
            string str2 = "";
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                cmdString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                command.CommandText = string.Format(cmdString, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@Path", path ?? "");
                command.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                openConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    reader.Read();
                    str2 = reader["IdentityNo"].ToString();
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return "";
            } finally {
                openConnection.Close();
            }
            return str2;
        }

        /// <summary>
        /// Maps a display name back to its table name by a linear search of mainDatabaseTable, with
        /// the text document name handled first. Returns "" for an empty name and "?" when nothing
        /// matches. If two entries share a ShowName, the first one wins.
        /// </summary>
        private string GetDatabaseTableFromName(string name) {
            if (name == "") {
                return "";
            }
            if (name == this.strStandard_TextDocument) {
                return "TextDocument";
            }
            int index = 0;
            MainDatabaseTables[] tablesArray = this.mainDatabaseTable;
            int length = tablesArray.Length;
            while (index < length) {
                if (tablesArray[index].ShowName == name) {
                    return this.mainDatabaseTable[index].Name;
                }
                index++;
            }
            return "?";
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName. It maps a table name to its display name, with
        /// the same "" and "?" results for empty and unknown input.
        /// </summary>
        private string GetNameForDatabaseTable(string table) {
            if (table == "") {
                return "";
            }
            if (table == "TextDocument") {
                return this.strStandard_TextDocument;
            }
            int index = 0;
            MainDatabaseTables[] tablesArray = this.mainDatabaseTable;
            int length = tablesArray.Length;
            while (index < length) {
                if (tablesArray[index].Name == table) {
                    return this.mainDatabaseTable[index].ShowName;
                }
                index++;
            }
            return "?";
        }

        /// <summary>
        /// boolLoadFinished ensures the one-time setup runs only on the first Load.
        /// </summary>
        private void EmailCompanyAddress_Load(object sender, EventArgs e) {
            if (!this.boolLoadFinished) {
                this.LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Sets the guard flag first, then declares parameters, loads the saved form layout, checks
        /// the form values and applies the resize layout. formOpen is left false so that the next
        /// Activated does a full reload. The list sort fields are reset to column -1 and ascending.
        /// </summary>
        private void LoadAtFirstRun() {
            this.boolLoadFinished = true;
            this.DeclareCommonParameters();
            this.LoadEmailCompanyAddressForm();
            this.CheckFormValues(this);
            this.EmailCompanyAddressResizeForm();
            this.formOpen = false;
            this.currentColumn = -1;
            this.currentSortAscending = true;
        }

        /// <summary>
        /// The reload runs only while formOpen is false, that is, on the first activation after
        /// Load or after Close has hidden the form. Later activations while the form stays open do
        /// nothing. Settings, server, connection and user are loaded in order before the database
        /// is opened. A failure to reach the database or to load the user settings shows a message
        /// and leaves the company list as it was.
        /// </summary>
        private void EmailCompanyAddress_Activated(object sender, EventArgs e) {
            bool flag = true;
            if (this.formOpen != flag) {
                this.formOpen = true;
                this.LoadFileSettings();
                this.LoadSettings();
                this.LoadCurrentServer();
                this.LoadCurrentConnection();
                this.LoadCurrentUser();
                if (!this.GetDatabaseFromServer(this.currentConnectionName)) {
                    this.NoConnectionToServerMessage();
                } else if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword)) {
                    this.NoConnectionToServerMessage();
                } else {
                    // The current company text is kept across LoadCompany, which clears the list.
                    // If nothing was chosen, the text falls back to the "all" entry.
                    string str = "";
                    if (!string.IsNullOrEmpty(this.comboBoxCompany.Text)) {
                        str = this.comboBoxCompany.Text;
                    }
                    this.LoadCompany();
                    this.comboBoxCompany.Text = str;
                    if (string.IsNullOrEmpty(this.comboBoxCompany.Text)) {
                        this.comboBoxCompany.Text = this.strStandard_All;
                    }
                }
            }
        }

        /// <summary>
        /// A close started by the user is cancelled, so the form is only hidden and can be shown
        /// again. Any other close reason goes ahead, but the layout is still saved first.
        /// </summary>
        private void EmailCompanyAddress_FormClosing(object sender, FormClosingEventArgs e) {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Close();
        }

        /// <summary>
        /// Because this private Close hides Form.Close, this.Close() inside the class saves the
        /// layout and hides the form instead of closing it. Clearing formOpen makes the next
        /// activation reload everything.
        /// </summary>
        private void Close() {
            this.SaveEmailCompanyAddressForm();
            this.formOpen = false;
            base.Visible = false;
        }

        private void EmailCompanyAddress_Resize(object sender, EventArgs e) {
            this.EmailCompanyAddressResizeForm();
        }

        /// <summary>
        /// num and num2 are how much wider and taller the form is than its scaled design size of
        /// 498 by 489, minus half of the extra scale margin. Stretching controls add num or num2 to
        /// their scaled design size, bottom controls add num2 to Y, and the OK and Cancel buttons
        /// also add num to X. For example, with ratio 1, extra 0 and width 600, num is 102, so
        /// listView becomes 446 + 102 = 548 wide.
        /// </summary>
        private void EmailCompanyAddressResizeForm() {
            int num = ((this.Size.Width - Convert.ToInt32((double)(this.autoScaleRatioX * 498.0))) - Convert.ToInt32((double)(this.autoScaleExtraX * 0.5)));
            int num2 = ((this.Size.Height - Convert.ToInt32((double)(this.autoScaleRatioY * 489.0))) - Convert.ToInt32((double)(this.autoScaleExtraY * 0.5)));
            this.groupBoxEmail.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 458.0)) + num), (Convert.ToInt32((double)(this.autoScaleRatioY * 236.0)) + num2));
            this.listView.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 446.0)) + num), (Convert.ToInt32((double)(this.autoScaleRatioY * 182.0)) + num2));
            this.buttonFrom.Location = new Point(Convert.ToInt32((double)(this.autoScaleRatioX * 6.0)), (Convert.ToInt32((double)(this.autoScaleRatioY * 207.0)) + num2));
            this.buttonEmailTo.Location = new Point(Convert.ToInt32((double)(this.autoScaleRatioX * 119.0)), (Convert.ToInt32((double)(this.autoScaleRatioY * 207.0)) + num2));
            this.buttonEmailCc.Location = new Point(Convert.ToInt32((double)(this.autoScaleRatioX * 232.0)), (Convert.ToInt32((double)(this.autoScaleRatioY * 207.0)) + num2));
            this.buttonEmailBcc.Location = new Point(Convert.ToInt32((double)(this.autoScaleRatioX * 345.0)), (Convert.ToInt32((double)(this.autoScaleRatioY * 207.0)) + num2));
            // groupBoxMain grows only in width and keeps its scaled height of 127, while moving
            // down with num2.
            this.groupBoxMain.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 458.0)) + num), Convert.ToInt32((double)(this.autoScaleRatioY * 127.0)));
            this.groupBoxMain.Location = new Point(Convert.ToInt32((double)(this.autoScaleRatioX * 12.0)), (Convert.ToInt32((double)(this.autoScaleRatioY * 281.0)) + num2));
            this.textBoxFrom.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 345.0)) + num), Convert.ToInt32((double)(this.autoScaleRatioY * 20.0)));
            this.textBoxTo.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 345.0)) + num), Convert.ToInt32((double)(this.autoScaleRatioY * 20.0)));
            this.textBoxCc.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 345.0)) + num), Convert.ToInt32((double)(this.autoScaleRatioY * 20.0)));
            this.textBoxBcc.Size = new Size((Convert.ToInt32((double)(this.autoScaleRatioX * 345.0)) + num), Convert.ToInt32((double)(this.autoScaleRatioY * 20.0)));
            this.buttonOK.Location = new Point((Convert.ToInt32((double)(this.autoScaleRatioX * 314.0)) + num), (Convert.ToInt32((double)(this.autoScaleRatioY * 416.0)) + num2));
            this.buttonCancel.Location = new Point((Convert.ToInt32((double)(this.autoScaleRatioX * 395.0)) + num), (Convert.ToInt32((double)(this.autoScaleRatioY * 416.0)) + num2));
        }

        /// <summary>
        /// Rebuilds the company list with the "all" entry first, then the names of active companies
        /// in the order the query returns them. ProcessStart is called before the query and
        /// ProcessStop after it.
        /// </summary>
        private void LoadCompany() {
            SqlConnection openConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.comboBoxCompany.Items.Clear();
            this.comboBoxCompany.Items.Add(this.strStandard_All);
            this.ProcessStart();
            try {
                SqlCommand command = new SqlCommand();
                command.Connection = openConnection;
                command.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "SELECT Name FROM Company WHERE Active = 'True'";
                command.CommandText = string.Format(cmdString, this.Name);
                openConnection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows) {
                    while (reader.Read()) {
                        this.comboBoxCompany.Items.Add(reader["Name"].ToString());
                    }
                }
            } catch (SqlException exception) {
                this.SqlExceptionError(exception);
                return;
            } finally {
                openConnection.Close();
            }
            this.ProcessStop();
        }

        /// <summary>
        /// Saves the form's position, size and two column widths to EmailCompAddr.frm in
        /// formDirectory, replacing the old file. BinaryWriter writes them as seven length-prefixed
        /// strings, starting with the "EmailCompAddr" header. Anything reading the file must read
        /// the same strings in the same order.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveEmailCompanyAddressForm() {
            BinaryWriter writer;
            FileStream output = null;
            int num = 0;
            // A failed attempt sleeps for timeBetweenSaveLoad and tries again, up to
            // maxSaveAttempts times. It returns false when every attempt fails, or at once when
            // maxSaveAttempts is 0 or less.
            while (num < this.maxSaveAttempts) {
                try {
                    output = new FileStream(this.formDirectory + "EmailCompAddr.frm", FileMode.Create);
                    writer = new BinaryWriter(output);
                    writer.Write("EmailCompAddr");
                    Point location = this.Location;
                    writer.Write(location.X.ToString());
                    location = this.Location;
                    writer.Write(location.Y.ToString());
                    Size size = this.Size;
                    writer.Write(size.Width.ToString());
                    size = this.Size;
                    writer.Write(size.Height.ToString());
                    int width = this.columnHeader1.Width;
                    writer.Write(width.ToString());
                    width = this.columnHeader2.Width;
                    writer.Write(width.ToString());
                    output.Close();
                    return true;
                } catch (Exception) {
                    // output may still be null or already closed when the constructor or a write
                    // fails, so errors from closing it are ignored.
                    try {
                        output.Close();
                    } catch (Exception) {
                    }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
                num++;
            }
            // After the last failed attempt, the stream is closed once more, again ignoring any
            // error.
            try {
                output.Close();
            } catch (Exception) {
            }
            return false;
        }
    }
}
