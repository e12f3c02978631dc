/*
 * Reads and writes fee, stock and file records in SQL Server through connections built by
 * ConnectToDatabase(databaseConnection2), and runs the e-mail dialog's load, activation and
 * closing. Each database method opens its connection, runs one command and closes it in finally. A
 * SqlException goes to SqlExceptionError and the method returns an empty or sentinel value instead
 * of throwing. A file is stored in two steps: the bytes are inserted first to get an identity,
 * then the metadata row is updated by that identity. Control states persist in EmailAdd.frm in one
 * fixed field order that saving and loading must share, and activation reloads settings only while
 * formOpen is false, which Close resets.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Net.Mail;
using System.Net.Mime;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Threading;

namespace Ekonomi {
    public partial class EmailAdd : Form {

        /// <summary>
        /// Copies the first active FeePost row matching searchString to the bill newBillID, with a
        /// new number, BillRemindID '-1' and BillFee 'False'. searchString is appended straight
        /// after the Active test, so it must start with its own connector such as " AND ...".
        /// Nothing is inserted when no row matches or the read fails.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);
            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string feeDate = "";

            // The number is fetched before the source row is read, so GetNewPostNumber runs even
            // when the method later returns early because no row matched.
            string newFeeNumber = GetNewPostNumber();

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                sqlQuery = "";
                sqlQuery = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // string.Format with Name only replaces {0} placeholders. This query has none and
                // passes unchanged, but any literal brace added to the SQL would have to be
                // doubled or Format throws.
                cmd.CommandText = string.Format(sqlQuery, Name);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // Only the first matching row is read; any further matches are ignored.
                if (dr.HasRows) {
                    dr.Read();
                    orderFeeID = dr["OrderFeeID"].ToString();
                    templateFeeID = dr["TemplateFeeID"].ToString();
                    price = dr["Price"].ToString();
                    vatText = dr["VatText"].ToString();
                    vatPercent = dr["VatPercent"].ToString();
                    description = dr["Description"].ToString();
                    feeDate = dr["BillDate"].ToString();
                }
                else {
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed on this path too.
                    return;
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return;
            }
            finally {
                cn.Close();
            }

            // One timestamp feeds both DateCreated and DateModified, so the new row's two dates
            // are identical.
            DateTime dt = DateTime.Now;

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                sqlQuery = "";
                // Active, BillRemindID and BillFee are written as fixed literals; every copied or
                // computed value goes in as a parameter.
                sqlQuery = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                cmd.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                cmd.Parameters.AddWithValue("@Number", newFeeNumber ?? "");
                // The values were read back as text with ToString, which under a comma-decimal
                // culture gives "12,50". Swapping in a dot gives "12.50", the form the server
                // parses as a number; VatPercent is handled the same way.
                cmd.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                cmd.Parameters.AddWithValue("@VatText", vatText);
                cmd.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Description", description);
                // The bill date is passed as the reader's ToString text, not through
                // ConvertToSqlDateTime like the two audit dates below.
                cmd.Parameters.AddWithValue("@BillDate", feeDate);
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dt) ?? "");
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt) ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cn.Open();
                SqlDataReader insertedOrderDataReader = cmd.ExecuteReader();
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
            }
            finally {
                cn.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negation of the linked OrderService.Amount, joined
        /// on OrderServiceID. For example, Amount 5 with Quantity 0 becomes Quantity -5. Returns
        /// the number of rows changed, 0 on a SQL error, and adds a log entry only when something
        /// changed.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);

            int affectedRows = 0;

            DateTime dateModified = DateTime.Now;
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                sqlQuery = "";
                // The != test limits the update to rows that are out of step. The affected count
                // therefore counts real corrections only, and a second run right after returns 0.
                sqlQuery = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" + "  " +
                "FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime((dateModified)) ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cn.Open();
                int numberOfAffectedRows = cmd.ExecuteNonQuery();
                affectedRows = numberOfAffectedRows;
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return 0;
            }
            finally {
                cn.Close();
            }
            if (affectedRows > 0) {
                // "-1" stands in for a row ID because this entry covers many Stock rows at once.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return affectedRows;
        }


        /// <summary>
        /// Counts the active rows of a table, using the table name plus "ID" as the counted column:
        /// "Stock" gives COUNT(StockID) FROM Stock. COUNT skips NULL IDs. Returns -1 on a SQL
        /// error, so callers can tell failure apart from an empty table.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);

            long numberOfRows = 0;

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                sqlQuery = "";
                // The table name is built into the SQL text, so it must be an existing table that
                // has a column named after it with "ID" appended.
                sqlQuery = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows) {
                    dr.Read();
                    // The count is read as text and parsed back to a long.
                    numberOfRows = Convert.ToInt64(dr["COUNT"].ToString());
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                cn.Close();
            }
            return numberOfRows;
        }

        /// <summary>
        /// Stores a disk file in FileTable, tags it with customer, owning table and row, and
        /// returns the new FileTableID. It returns "" after a warning or error box for a bad path,
        /// or after any SQL error. A blank fileNameOnly is taken from the path, so "...\a.pdf"
        /// stores "a.pdf".
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            if (fileNameOnly.Trim() == "") {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // A path that is a directory gets a warning and a path that does not exist gets an
            // error. Both return "" before the database is touched.
            if (File.Exists(fullPath) == false) {
                string message;
                if (Directory.Exists(fullPath)) {
                    // The message text is picked by selectedLanguage; any code not listed falls
                    // through to the final branch.
                    if (selectedLanguage == "en") {
                        message = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no") {
                        message = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de") {
                        message = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi") {
                        message = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else {
                        message = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
                    }

                    string caption = strStandard_Message;
                    MessageBoxButtons buttons = MessageBoxButtons.OK;
                    DialogResult result;

                    result = MessageBox.Show(message, caption, buttons, MessageBoxIcon.Warning);
                    return "";
                }

                if (selectedLanguage == "en") {
                    message = "'" + fullPath + "' is an invalid file.";
                }
                else if (selectedLanguage == "no") {
                    message = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "de") {
                    message = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "fi") {
                    message = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else {
                    message = "'" + fullPath + "' är en ogiltig fil.";
                }

                string caption2 = strStandard_ErrorMessage;
                MessageBoxButtons buttons2 = MessageBoxButtons.OK;
                DialogResult result2;

                result2 = MessageBox.Show(message, caption2, buttons2, MessageBoxIcon.Hand);
                return "";
            }
            
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);

            string id = "";
            databaseConnection2.ConnectTimeOut = 0;
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                sqlQuery = "";
                // The binary goes in alone and @@identity is selected in the same batch. That
                // returns the new row's key, which is the only link to the metadata update that
                // follows.
                sqlQuery = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                cmd.CommandText = sqlQuery;
                // Size -1 declares the parameter as varbinary(max), and the whole file is read
                // into memory first.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                cn.Open();
                SqlDataReader insertedOrderDataReader = cmd.ExecuteReader();
                // When no identity row comes back, id stays "" and the UPDATE below matches no
                // row.
                if (insertedOrderDataReader.HasRows) {
                    insertedOrderDataReader.Read();
                    id = insertedOrderDataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            }
            finally {
                cn.Close();
            }

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;
                sqlQuery = "";
                // File name and extension pass through ProperSqlString with 100 and 9 as length
                // arguments. The extension is taken from fileNameOnly, so "report.pdf" gives
                // ".pdf".
                sqlQuery = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableId ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // The key returned by the insert ties this metadata to the binary row just
                // created.
                cmd.Parameters.AddWithValue("@FileTableID", id);
                cn.Open();
                int numberOfAffectedRows;
                numberOfAffectedRows = cmd.ExecuteNonQuery();
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            }
            finally {
                cn.Close();
            }

            // The id is returned once both commands have run without a SqlException.
            return id;
        }

        /// <summary>
        /// Passing "" makes the main overload derive the stored file name from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            // Filnamnet hämtas i InsertFileIntoDataBase() från sökvägen
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by file name, optionally narrowed by customer and by
        /// owning table and row, then writes its bytes to fileName on disk. Returns false on a SQL
        /// error, when no row matches, or when the write fails. MarshalAs(U1) marshals the bool as
        /// one byte.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool boolReturn = true;
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);

            byte[] byteArray = null;

            string customerIDCondition = "";
            // An empty customerID drops the customer filter. The table filter is added only when
            // both tableName and tableID are given.
            if (customerID != "") {
                customerIDCondition = " AND CustomerID = @CustomerID";
            }

            string tableIdCondition = "";
            if (tableName != "" && tableID != "") {
                tableIdCondition = " AND TableName = @TableName AND TableID = @TableID";
            }

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;
                sqlQuery = "";
                sqlQuery = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerIDCondition + tableIdCondition + " AND FileName = @FileName";
                cmd.CommandText = string.Format(sqlQuery, Name);
                // Each parameter is added only when its condition text was added, so the command's
                // parameters always match the placeholders in the query.
                if (customerIDCondition != "") {
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }
                if (tableIdCondition != "") {
                    cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                    cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                // Only the name part is matched, so fileName can be a full target path:
                // "...\a.pdf" searches for "a.pdf" and writes to the full path.
                cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // The first matching row wins; the query has no ORDER BY, so with duplicate names
                // the server decides which one that is.
                if (dr.HasRows) {
                    dr.Read();
                    byteArray = (byte[])dr["FileBinary"];
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                byteArray = null;
                return false;
            }
            finally {
                cn.Close();
            }
            // When no row matched, byteArray is still null and SaveFileFromByteArray returns
            // false, so the method returns false.
            boolReturn = false;
            if (SaveFileFromByteArray(byteArray, fileName) != true) {
                return boolReturn;
            }
            boolReturn = true;
            return boolReturn;
        }

        /// <summary>
        /// Searches by table and row only, with no customer filter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by its FileTableID alone, without the Active test the other overloads
        /// apply, and writes it to fileName. A missing row is recorded in the error log.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool boolReturn = true;
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);

            byte[] byteArray = null;

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                sqlQuery = "";
                sqlQuery = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cmd.Parameters.AddWithValue("@FileTableID", id ?? "");
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows) {
                    dr.Read();
                    byteArray = (byte[])dr["FileBinary"];
                }
                else {
                    // With no row, byteArray stays null, so the save below fails and the method
                    // returns false.
                    DateTime dt = DateTime.Now;
                    SaveErrorLogEntry(dt, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                byteArray = null;
                return false;
            }
            finally {
                cn.Close();
            }
            boolReturn = false;
            if (SaveFileFromByteArray(byteArray, fileName) != true) {
                return boolReturn;
            }
            boolReturn = true;
            return boolReturn;
        }

        /// <summary>
        /// Writes the bytes to fileName with FileMode.Create, which overwrites an existing file. A
        /// null array returns false without touching the disk. A write exception is logged and
        /// reported as false rather than thrown.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null) {
                FileStream stream;
                try {
                    stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                    return true;
                }
                catch (Exception ex) {
                    DateTime dt = DateTime.Now;
                    SaveErrorLogEntry(dt, "Could not create the file fetched from database.", ex.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces date tokens in text with values from dateTime formatted by the current culture.
        /// Each "NOW" token and its plain twin give the same value, for example %DATE% and
        /// %DATENOW%. %MONTH% gives the month number without padding, such as 3 rather than 03. No
        /// token text contains another token, so the order of the Replace calls does not change the
        /// result.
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

            // Month and day names come from the current culture's DateTimeFormatInfo, so their
            // language follows the thread culture.
            System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dtfi.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dtfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dtfi.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dtfi.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }

        /// <summary>
        /// Same replacement, using the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Records a path in FileLink rather than file content, and returns the new FileLinkID. An
        /// empty path returns "" without a database call, and a SQL error also returns "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "") {
                return "";
            }
            SqlConnection cn = new SqlConnection();
            string sqlQuery = "";
            cn = ConnectToDatabase(databaseConnection2);

            string id = "";

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;
                sqlQuery = "";
                // Selecting @@identity in the same batch returns the key of the FileLink row just
                // inserted.
                sqlQuery = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@Path", path ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cn.Open();
                SqlDataReader insertedOrderDataReader = cmd.ExecuteReader();
                if (insertedOrderDataReader.HasRows) {
                    insertedOrderDataReader.Read();
                    id = insertedOrderDataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
                return "";
            }
            finally {
                cn.Close();
            }

            return id;
        }

        /// <summary>
        /// Maps a display name to its table name. "" maps to "", strStandard_TextDocument maps to
        /// "TextDocument", and otherwise the first mainDatabaseTable entry whose ShowName matches
        /// wins. An unknown name returns "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") {
                return "";
            }
            if (name == strStandard_TextDocument) {
                return "TextDocument";
            }
            for (int i = 0; i < mainDatabaseTable.Length; i++) {
                if (mainDatabaseTable[i].ShowName == name) {
                    return mainDatabaseTable[i].Name;
                }
            }
            return "?";
        }

        /// <summary>
        /// Reverse of GetDatabaseTableFromName, with the same "" and "?" results for empty and
        /// unknown input.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") {
                return "";
            }
            if (table == "TextDocument") {
                return strStandard_TextDocument;
            }
            for (int i = 0; i < mainDatabaseTable.Length; i++) {
                if (mainDatabaseTable[i].Name == table) {
                    return mainDatabaseTable[i].ShowName;
                }
            }
            return "?";
        }

        /// <summary>
        /// Load can fire again if the form's handle is recreated; boolLoadFinished keeps the
        /// first-run setup to a single pass.
        /// </summary>
        private void EmailAdd_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false) {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// The flag is set first, so a nested Load during setup does not repeat it. Defaults are
        /// set, then LoadEmailAddForm restores saved control states, and only then does
        /// ResizeFormOnce size the form and CheckFormValues run on it.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            DeclareCommonParameters();
            formOpen = false;
            insertWithoutFrom = false;
            insertWithoutTo = false;
            insertAsk = true;

            LoadEmailAddForm();
            ResizeFormOnce(this);
            CheckFormValues(this);

        }

        /// <summary>
        /// Activated fires every time the form gains focus. The formOpen guard limits the reload of
        /// settings, connection, user and templates to the first activation after the form is
        /// shown. Because formOpen is set true before the connection checks, a failure shows the
        /// message and later activations skip the reload until Close resets it.
        /// </summary>
        private void EmailAdd_Activated(object sender, EventArgs e)
        {
            bool boolReturn = true;
            if (formOpen != boolReturn) {
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                if (GetDatabaseFromServer(currentConnectionName) == false) {
                    NoConnectionToServerMessage();
                    return;
                }

                if (LoadUserSettings(currentUserName, currentUserPassword) == false) {
                    NoConnectionToServerMessage();
                    return;
                }

                // The chosen template text is kept because Items.Clear resets a drop-down list.
                // Setting Text afterwards reselects that template if it still appears in the new
                // list.
                string templateText = comboBoxTemplate.Text;
                UpdateTemplateList();
                comboBoxTemplate.Text = templateText;
                ValidateSelectedTemplate();
                ValidateForm();
            }
        }

        /// <summary>
        /// A close started by the user is cancelled and the form is only hidden through Close, so
        /// the same instance can be shown again. Other close reasons, such as application shutdown,
        /// go ahead after state is saved.
        /// </summary>
        private void EmailAdd_FormClosing(object sender, FormClosingEventArgs e)
        {
            {
                e.Cancel = e.CloseReason == CloseReason.UserClosing;
                this.Close();
            }
        }

        /// <summary>
        /// Hides the form instead of disposing it, after saving the control states. Because this
        /// member uses new rather than override, a call through a Form reference runs the base
        /// Close instead.
        /// </summary>
        public new void Close()
        {
            SaveEmailAddForm();
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Writes the control states to EmailAdd.frm, trying up to maxSaveAttempts times with a
        /// timeBetweenSaveLoad pause between tries. Every value is written as a length-prefixed
        /// string, including positions and booleans. The write order must stay the same as the read
        /// order in LoadEmailAddForm.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        private bool SaveEmailAddForm()
        {
            FileStream stream = null;
            for (int i = 0; i < maxSaveAttempts; i++) {
                try {
                    stream = new FileStream(formDirectory + "EmailAdd.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(stream);

                    // A header string comes first; the loader reads it and discards it.
                    binaryWriter.Write("EmailAdd");

                    binaryWriter.Write(Location.X.ToString());
                    binaryWriter.Write(Location.Y.ToString());

                    binaryWriter.Write(comboBoxTemplate.Text);
                    binaryWriter.Write(radioButtonFromTemplate.Checked.ToString());
                    binaryWriter.Write(radioButtonFromCustom.Checked.ToString());
                    binaryWriter.Write(radioButtonFromCompany.Checked.ToString());
                    binaryWriter.Write(textBoxFromCustom.Text);
                    binaryWriter.Write(checkBoxToBillReference.Checked.ToString());
                    binaryWriter.Write(checkBoxToAllReferences.Checked.ToString());
                    binaryWriter.Write(checkBoxToCustomer.Checked.ToString());
                    binaryWriter.Write(checkBoxToSpecificReference.Checked.ToString());
                    binaryWriter.Write(textBoxToSpecificReference.Text);
                    binaryWriter.Write(checkBoxCcBillReference.Checked.ToString());
                    binaryWriter.Write(checkBoxCcAllReferences.Checked.ToString());
                    binaryWriter.Write(checkBoxCcCustomer.Checked.ToString());
                    binaryWriter.Write(checkBoxCcSpecificReference.Checked.ToString());
                    binaryWriter.Write(textBoxCcSpecificReference.Text);
                    binaryWriter.Write(checkBoxScheduled.Checked.ToString());

                    stream.Close();

                    return true;
                }
                catch (Exception ex) {
                    // The stream is closed after a failure so the next attempt can reopen the
                    // file. stream may still be null if the constructor threw, which the empty
                    // catch absorbs.
                    try {
                        stream.Close();
                    }
                    catch (Exception ex2) {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            try {
                stream.Close();
            }
            catch (Exception ex) {
            }
            return false;
        }

        /// <summary>
        /// Restores control states from EmailAdd.frm. A missing file returns false at once and the
        /// designer defaults stay; other errors, such as a locked file, are retried up to
        /// maxLoadAttempts times.
        /// </summary>
        [return:MarshalAs(UnmanagedType.U1)]
        private bool LoadEmailAddForm()
        {
            FileStream stream = null;
            for (int i = 0; i < maxLoadAttempts; i++) {
                try {
                    stream = new FileStream(formDirectory + "EmailAdd.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(stream);

                    binaryReader.ReadString();

                    // The coordinates are parsed with ToInt16, so a saved value outside -32768 to
                    // 32767 throws and counts as a failed attempt.
                    Location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));

                    comboBoxTemplate.Text = binaryReader.ReadString();
                    // All three radio buttons sit in groupBoxFrom, so setting one to true clears
                    // the others. Their CheckedChanged handlers run during this load.
                    radioButtonFromTemplate.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    radioButtonFromCustom.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    radioButtonFromCompany.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    textBoxFromCustom.Text = binaryReader.ReadString();
                    checkBoxToBillReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    checkBoxToAllReferences.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    checkBoxToCustomer.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    checkBoxToSpecificReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    textBoxToSpecificReference.Text = binaryReader.ReadString();
                    checkBoxCcBillReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    checkBoxCcAllReferences.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    checkBoxCcCustomer.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    checkBoxCcSpecificReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    textBoxCcSpecificReference.Text = binaryReader.ReadString();
                    // If the file ends early, ReadString throws. The controls already set keep
                    // their new values, and the attempt is retried.
                    checkBoxScheduled.Checked = Convert.ToBoolean(binaryReader.ReadString());

                    stream.Close();

                    return true;
                }
                catch (Exception ex) {
                    try {
                        stream.Close();
                    }
                    catch (Exception ex2) {
                    }
                    if (ex is FileNotFoundException) {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the template list from the names of active EmailTemplate rows, in the order the
        /// server returns them. After a SQL error the list stays empty.
        /// </summary>
        private void UpdateTemplateList()
        {
            comboBoxTemplate.Items.Clear();

            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;
                string sqlQuery = "";
                sqlQuery = "";
                sqlQuery = "SELECT Name FROM EmailTemplate WHERE Active = 'True'";
                cmd.CommandText = string.Format(sqlQuery, Name);
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.HasRows) {
                    while (dr.Read()) {
                        comboBoxTemplate.Items.Add(dr["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex) {
                SqlExceptionError(ex);
            }
            finally {
                cn.Close();
            }
        }

        /// <summary>
        /// SelectionChangeCommitted fires only when the user picks an item, not when code sets
        /// Text. That is why the activation path calls ValidateSelectedTemplate itself.
        /// </summary>
        private void comboBoxTemplate_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateSelectedTemplate();
        }

    }
}
