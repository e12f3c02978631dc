/*
 * Backs the verification list form with its database and file work and its load, activate and
 * close handling. The work covers copying a fee row onto a new bill, aligning stock quantities
 * with order amounts, counting active rows, storing and fetching file contents and file links, and
 * filling the account, company and verification lists. Every database method follows one pattern:
 * take a connection from ConnectToDatabase(databaseConnection2), build SQL text, bind parameters,
 * open, execute, then close in a finally block. A SqlException is passed to SqlExceptionError and
 * the method returns an empty or sentinel result. Load runs its setup once, guarded by
 * boolLoadFinished. Activated reloads settings, server, user and lists whenever formOpen is false,
 * and VerificationListClose clears formOpen while hiding rather than closing the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class VerificationList : Form
    {
        /// <summary>
        /// Reads the first active FeePost row that matches searchString and inserts a copy of it
        /// attached to newBillID. If no row matches or the read fails, nothing is inserted. The
        /// copy gets a fresh Number from GetNewPostNumber, BillRemindID -1 and BillFee false. Its
        /// creation and modification stamps are set to now, under the logged-in user.
        /// </summary>
        void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection databaseConnection = new SqlConnection();

            // The SqlConnection created just above is replaced by the one ConnectToDatabase
            // returns. The read and the insert below both use this one object, opening and closing
            // it once each.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            string orderFeeID, templateFeeID, price, vatText, vatPercent, description;
            orderFeeID = "";
            templateFeeID = "";
            price = "";
            vatText = "";
            vatPercent = "";
            description = "";

            // The number is taken before it is known whether a source row exists, so it is fetched
            // even when the method returns early.
            string number = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand readCommand = new SqlCommand();
                readCommand.Connection = databaseConnection;
                readCommand.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost";
                sqlString = sqlString +
                " WHERE FeePost.Active = 'True'";
                // searchString is raw SQL appended after the Active filter, so it must be empty or
                // begin with AND. For example, ' AND FeePost.BillID = 12' yields '... WHERE
                // FeePost.Active = 'True' AND FeePost.BillID = 12'.
                sqlString = sqlString + searchString;

                readCommand.CommandText = string.Format(sqlString, this.Name);
                databaseConnection.Open();

                SqlDataReader dataReader = readCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    // Only the first row is copied, even when the filter matches several. With no
                    // ORDER BY, the server decides which row comes first.
                    dataReader.Read();

                    // Every column is kept as text; a DBNull value becomes an empty string through
                    // ToString.
                    orderFeeID = dataReader["OrderFeeID"].ToString();
                    templateFeeID = dataReader["TemplateFeeID"].ToString();
                    price = dataReader["Price"].ToString();
                    vatText = dataReader["VatText"].ToString();
                    vatPercent = dataReader["VatPercent"].ToString();
                    description = dataReader["Description"].ToString();
                    billDate = dataReader["BillDate"].ToString();
                }
                else
                    return;
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                // Runs on every exit path, including the early returns, so the connection is
                // closed before the insert below opens it again.
                databaseConnection.Close();
            }

            // A single timestamp is taken so that DateCreated and DateModified of the copy are
            // identical.
            DateTime dateTime = DateTime.Now;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "INSERT INTO [FeePost] (" +
                "[Active]" +
                ",[BillID]" +
                ",[BillRemindID]" +
                ",[OrderFeeID]" +
                ",[TemplateFeeID]" +
                ",[Number]" +
                ",[Price]" +
                ",[VatText]" +
                ",[VatPercent]" +
                ",[Description]" +
                ",[BillFee]" +
                ",[BillDate]" +
                ",[DateCreated]" +
                ",[DateModified]" +
                ",[UserCreated]" +
                ",[UserModified])";

                // Active, BillRemindID and BillFee are written as literals: 'True', '-1', and
                // 'False' from bool.ToString. Both date stamps are written as text from
                // ConvertToSqlDateTime; all other values are bound as parameters.
                sqlString = sqlString +
                " VALUES(" +
                "'" + "True" + "', " +
                "@BillID, " +
                "'" + "-1" + "', " +
                "@OrderFeeID, " +
                "@TemplateFeeID, " +
                "@Number, " +
                "@Price, " +
                "@VatText, " +
                "@VatPercent, " +
                "@Description, " +
                "'" + false + "', " +
                "@BillDate, " +
                "'" + ConvertToSqlDateTime(dateTime) + "', " +
                "'" + ConvertToSqlDateTime(dateTime) + "', " +
                "@UserCreated, " +
                "@UserModified)";

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                command.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                command.Parameters.AddWithValue("@Number", number ?? "");
                // Price and VatPercent were read as culture-formatted text, so a comma decimal
                // separator is turned into a dot, for example '125,50' becomes '125.50'. Both are
                // sent as string parameters.
                command.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatText);
                command.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                // BillDate is sent back as the string it was read as, not as a DateTime value.
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();

                // ExecuteReader only runs the INSERT here; no result set is read.
                SqlDataReader dataReader = command.ExecuteReader();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
            }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negated Amount of its linked OrderService row and
        /// returns how many rows changed. For example, an order amount of 5 makes the stock
        /// quantity -5, and a row already at -5 is skipped and not counted. On SQL error the method
        /// returns 0, and a log entry is written only when at least one row changed.
        /// </summary>
        int SyncStockWithOrder()
        {
            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            int numberOfSynchronizedRows = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                // An UPDATE with a FROM join. The != condition leaves DateModified and
                // UserModified untouched on rows already in step, so the affected-row count
                // reflects real changes only.
                sqlString = "UPDATE Stock SET Stock.Quantity = -OrderService.Amount, " +
                "DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', " +
                "UserModified = @UserModified " +

                " FROM Stock, OrderService" +

                " WHERE Stock.OrderServiceID = OrderService.OrderServiceID" +
                " AND Stock.Quantity != -OrderService.Amount";

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();

                // ExecuteNonQuery returns the number of rows the UPDATE affected.
                numberOfSynchronizedRows = command.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0;
            }
            finally
            {
                databaseConnection.Close();
            }

            // Logged as a single MultiUpdate on Stock with -1 as the row id, because many rows may
            // be involved.
            if (numberOfSynchronizedRows > 0)
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");

            return numberOfSynchronizedRows;
        }

        /// <summary>
        /// Counts rows with Active = 'True' in the named table, assuming its key column is the
        /// table name followed by ID. Returns -1 on SQL error, so a caller can tell a failure from
        /// an empty table, which returns 0. The table name is placed directly into the SQL text.
        /// </summary>
        long GetNumberOfActiveRows(string table)
        {
            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            string sqlString;
            long count = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                sqlString = "";
                // For example, table 'Customer' yields "SELECT COUNT (CustomerID) AS 'COUNT' FROM
                // Customer WHERE Active = 'True'". COUNT of a column skips NULL keys.
                sqlString = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table;
                sqlString = sqlString + " WHERE Active = 'True'";

                command.CommandText = string.Format(sqlString, this.Name);
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // An aggregate COUNT always returns one row. Its value is parsed from its
                    // string form into a long.
                    count = Convert.ToInt64(dataReader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return -1;
            }
            finally
            {
                databaseConnection.Close();
            }

            return count;
        }

        string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Whitespace-only counts as blank. For example, fullPath 'C:\docs\a.pdf' with
            // fileNameOnly ' ' stores the name 'a.pdf'. fileNameOnly must not be null, because
            // Trim is called on it.
            if (fileNameOnly.Trim() == "")      //OBS, fileNameOnly används för att ge filen ett annat namn i databasen än vad filen har
                fileNameOnly = Path.GetFileName(fullPath);

            // File.Exists is false for a directory, so the Directory.Exists check separates a
            // folder from a path that does not exist.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string text;
                    // The text is chosen by the selectedLanguage code. Any code other than en, no,
                    // de or fi falls back to the last branch.
                    if (selectedLanguage == "en")
                        text = "'" + fullPath + "' is a directory and not a file.\r\n" + "\r\nOnly files can be added.";
                    else if (selectedLanguage == "no")
                        text = "'" + fullPath + "' er en katalog og ikke en fil.\r\n" + "\r\nBare filer kan legges til.";
                    else if (selectedLanguage == "de")
                        text = "'" + fullPath + "' er en mappe og ikke en fil.\r\n" + "\r\nKun filer kan tilføjes.";
                    else if (selectedLanguage == "fi")
                        text = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n" + "\r\nVain tiedostoja voidaan lisätä.";
                    else
                        text = "'" + fullPath + "' är en katalog och inte en fil.\r\n" + "\r\nEndast filer kan läggas till.";

                    // A directory is reported as a warning under the standard message caption,
                    // while an invalid path is reported as an error under the error caption.
                    MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return "";
                }
                else
                {
                    string text;
                    if (selectedLanguage == "en")
                        text = "'" + fullPath + "' is an invalid file.";
                    else if (selectedLanguage == "no")
                        text = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "de")
                        text = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "fi")
                        text = "'" + fullPath + "' on virheellinen tiedosto.";
                    else
                        text = "'" + fullPath + "' är en ogiltig fil.";

                    MessageBox.Show(text, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            string id = "";

            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                // The INSERT and the identity select run in one batch, so @@identity refers to
                // this insert. The value read becomes both the key for the UPDATE and the return
                // value.
                sqlString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                command.CommandText = sqlString;
                // Size -1 maps the parameter to varbinary(max). The whole file is read into memory
                // in one call.
                command.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    id = dataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }

            // The UPDATE reuses the same connection object, opened again after the finally above
            // closed it. If it fails, the binary row from the first step stays in FileTable with
            // its other columns unset, and an empty string is returned.
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                DateTime dateTime = DateTime.Now;

                string sqlString = "";
                // FileName and FileExtension pass through ProperSqlString with limits 100 and 9
                // and are placed directly into the text. For example, 'report.pdf' gives the
                // extension '.pdf' with its dot, as Path.GetExtension returns it.
                sqlString = "UPDATE FileTable SET " +
                "Active = '" + "True" + "', " +
                "CustomerID = @CustomerID, " +
                "TableName = @TableName, " +
                "TableID = @TableID, " +
                "FileName = '" + ProperSqlString(fileNameOnly, 100) + "', " +
                "FileExtension = '" + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) + "', " +
                "Comment = '" + "" + "', " +
                "DateCreated = '" + ConvertToSqlDateTime(dateTime) + "', " +
                "DateModified = '" + ConvertToSqlDateTime(dateTime) + "', " +
                "UserCreated = @UserCreated, " +
                "UserModified = @UserModified";
                sqlString = sqlString + " WHERE FileTableID = @FileTableID";

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableId ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // id is the string form of @@identity, for example '42'. If the first step
                // returned no row, it is empty.
                command.Parameters.AddWithValue("@FileTableID", id);
                databaseConnection.Open();

                int nr = command.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }

            return id;
        }

        /// <summary>
        /// Stores the file under the name it has on disk.
        /// </summary>
        string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds the first active FileTable row whose FileName matches, optionally narrowed by
        /// customer and by table and row, and writes its bytes to fileName on disk. Only the
        /// file-name part of fileName is compared. So a target 'C:\tmp\a.pdf' matches the stored
        /// name 'a.pdf' and is then written to that full path. Returns false on SQL error, when no
        /// row matches, or when writing fails.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            var success = true;

            string customerConstraint = "";
            string tableConstraint = "";
            // An empty customerID drops the customer filter; a null one is not empty, so it adds
            // the filter with an empty value. The table filter is added only when tableName and
            // tableID are both non-empty, so giving just one of them adds no table filter.
            if (customerID != "")
                customerConstraint = " AND CustomerID = @CustomerID";

            if (tableName != "" && tableID != "")
                tableConstraint = " AND TableName = @TableName AND TableID = @TableID";

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            Byte[] byteArray = null;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" 
                    + customerConstraint + tableConstraint + " AND FileName = @FileName";

                command.CommandText = string.Format(sqlString, this.Name);
                // Parameters are added only for the filters present in the SQL text, keeping the
                // two in step.
                if (customerConstraint != "")
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                if (tableConstraint != "")
                {
                    command.Parameters.AddWithValue("@TableName", tableName ?? "");
                    command.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // Only the first match is used. With no match, byteArray stays null, and
                    // SaveFileFromByteArray then returns false.
                    byteArray = (Byte[])dataReader["FileBinary"];
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                byteArray = null;
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            //Spara file med FileStream:
            success = false;
            // The file is written after the database connection has been closed.
            if (SaveFileFromByteArray(byteArray, fileName) != true)
                return success;

            success = true;
            return success;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches the FileBinary of one FileTable row by its id, whatever its Active flag, and
        /// writes it to fileName. A missing row is recorded in the error log and then yields false
        /// through the null byte array.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SelectFileFromDatabase(string id, string fileName)
        {
            var success = true;
            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            Byte[] byteArray = null;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                command.CommandText = string.Format(sqlString, this.Name);
                // id is bound as a string, for example the '42' that InsertFileIntoDatabase
                // returns.
                command.Parameters.AddWithValue("@FileTableID", id ?? "");
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    byteArray = (Byte[])dataReader["FileBinary"];
                }
                else
                {
                    DateTime dateTimeNowest = DateTime.Now;
                    SaveErrorLogEntry(dateTimeNowest, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                byteArray = null;
                return false;
            }
            finally
            {
                databaseConnection.Close();
            }

            //Spara file med FileStream:
            success = false;
            if (SaveFileFromByteArray(byteArray, fileName) != true)
                return success;

            success = true;
            return success;
        }

        /// <summary>
        /// Writes the bytes to fileName, creating or overwriting it, and returns true on success. A
        /// null array returns false without touching the disk, while an empty array creates an
        /// empty file. Any exception while writing is logged through SaveErrorLogEntry and yields
        /// false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveFileFromByteArray(Byte[] byteArray, string fileName)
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
                catch (Exception writeError)
                {
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not create the file fetched from database.", writeError.Message);
                    return false;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Expands date placeholders in text, using the given moment and the current culture's
        /// formats. Each token is replaced everywhere it occurs, and unknown tokens are left as
        /// they are.
        /// </summary>
        string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            //replace with standard text
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Year, month and day-of-year are plain integers with no padding, so month three gives
            // '3' and not '03'.
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
            
            // These tokens match the NOW forms above and produce identical text; %DAYOFYEAR%
            // exists only in this form.
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names come from the thread's current culture, so the same template
            // renders differently in different cultures.
            DateTimeFormatInfo dtFormat = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dtFormat.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dtFormat.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dtFormat.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dtFormat.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Uses the current local time.
        /// </summary>
        string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Inserts an active FileLink row pointing at path for the given table row and customer,
        /// and returns its new identity as a string. An empty path inserts nothing and returns an
        /// empty string, as does any SQL error. Only the path is stored, not the file's contents.
        /// </summary>
        string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
                return "";

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            DateTime dateTime = DateTime.Now;
            string newIdentity;
            newIdentity = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "INSERT INTO [FileLink] (" +
                "[Active]" +
                ",[CustomerID]" +
                ",[TableName]" +
                ",[TableID]" +
                ",[Path]" +
                ",[Comment]" +
                ",[DateCreated]" +
                ",[DateModified]" +
                ",[UserCreated]" +
                ",[UserModified])";

                // The identity select runs in the same batch, so the single row the reader returns
                // carries the new row's id.
                sqlString = sqlString +
                " VALUES('" +
                "True" + "', " +
                "@CustomerID, " +
                "@TableName, " +
                "@TableID, " +
                "@Path, '" +
                "" + "', '" +
                ConvertToSqlDateTime(dateTime) + "', '" +
                ConvertToSqlDateTime(dateTime) + "', " +
                "@UserCreated, " +
                "@UserModified)" +
                "; select @@identity as IdentityNo";

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@Path", path ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();

                    newIdentity = dataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            return newIdentity;
        }

        /// <summary>
        /// Maps a display name to its table name by scanning mainDatabaseTable for a matching
        /// ShowName. The text-document label is checked first and maps to 'TextDocument'. Empty
        /// input returns an empty string, an unknown name returns '?', and if two entries share a
        /// ShowName the first wins.
        /// </summary>
        string GetDatabaseTableFromName(string name)
        {
            if (name == "")
                return "";

            if (name == strStandard_TextDocument)
                return "TextDocument";

            for (int variableI = 0; variableI < mainDatabaseTable.Length; variableI++)
            {
                if (mainDatabaseTable[variableI].ShowName == name)
                {
                    return mainDatabaseTable[variableI].Name;
                }
            }

            return "?";
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName: a table name is mapped to its ShowName, with
        /// the same handling of empty input, of 'TextDocument' and of unknown names, which give
        /// '?'.
        /// </summary>
        string GetNameForDatabaseTable(string table)
        {
            if (table == "")
                return "";

            if (table == "TextDocument")
                return strStandard_TextDocument;

            for (int variableI = 0; variableI < mainDatabaseTable.Length; variableI++)
            {
                if (mainDatabaseTable[variableI].Name == table)
                {
                    return mainDatabaseTable[variableI].ShowName;
                }
            }

            return "?";
        }

        /// <summary>
        /// Setup runs only once. LoadAtFirstRun sets boolLoadFinished at its start, so later Load
        /// events do nothing.
        /// </summary>
        private void VerificationList_Load(object sender, System.EventArgs e)
        {
            if (boolLoadFinished == false)
                LoadAtFirstRun();
        }

        /// <summary>
        /// Sets the initial form state, then loads the saved layout and sizes the controls. Work
        /// that needs the database is left to Activated.
        /// </summary>
        void LoadAtFirstRun()
        {
            bool boolTemp = true;       //Används istället för true. Missar man att ändra variabeln till false blir allt här false. Ett framtida felsökningstips.

            boolLoadFinished = boolTemp;

            DeclareCommonParameters();

            strCompanyTemp = "";
            formOpen = false;
            boolChangeText = boolTemp;
            
            currentVerification = "";
            currentVerificationPost = "";

            string number;

            // Holds the transaction labels; the fourth is built from the payment label, for
            // example 'OCR (Payment)' if that label is 'Payment'.
            transaction = new[] { strStandard_Bill, strStandard_CreditBill, strStandard_Payment, "OCR (" + strStandard_Payment + ")" };

            // -1 means that no list column is sorted yet.
            currentColumnVerification = -1;
            currentColumnPost = -1;
            currentSortAscendingVerification = boolTemp;
            currentSortAscendingPost = boolTemp;

            strDecimal = "";
            // Finds the current culture's decimal separator by formatting 1.2: '1,2' gives ',' and
            // '1.2' gives '.'. If neither character appears, strDecimal stays empty.
            number = System.Convert.ToString(1.2);
            if (number.Contains(",") == boolTemp)
                strDecimal = ",";
            if (number.Contains(".") == boolTemp)
                strDecimal = ".";

            textBoxSearchText.Enabled = false;
            textBoxSearchNumber.Enabled = false;

            LoadVerificationListForm();
            VerificationListResizeForm();
            CheckFormValues(this);
        }

        /// <summary>
        /// Runs the setup that needs a connection each time the form becomes active while formOpen
        /// is false. Ordinary re-activation therefore does nothing, and VerificationListClose
        /// clears the flag so the next showing reloads. Settings, server, connection and user are
        /// loaded in that order before the database is chosen and the user's settings are checked.
        /// If either check fails, the no-connection message is shown and the lists are not
        /// refreshed.
        /// </summary>
        private void VerificationList_Activated(object sender, System.EventArgs e)
        {
            bool boolTemp = true;   //Används istället för true. Missar man att ändra variabeln till false blir allt här false. Ett framtida felsökningstips.
            
            if(formOpen != boolTemp)
            {
                formOpen = boolTemp;
                LoadFileSettings();

                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                if(GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else if(LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    // Currencies and the account list are refreshed before the form is cleared and
                    // validated, so validation sees current data.
                    UpdateCurrenciesFromDatabase();

                    UpdateAccountList();
                    VerificationClear();

                    ValidateAccount();
                    ValidateForm();
                    ValidateFormForVerification();

                    //Stänger av knappen "Spara förändrade verifikat"
                    buttonSaveChanges.Enabled = false;

                    // ProcessStop runs here however UpdateAccountList ended, including its
                    // SQL-error return, which skips its own ProcessStop.
                    ProcessStop();
                }
            }
        }

        /// <summary>
        /// A close by the user is cancelled and becomes hiding the form, which keeps the instance
        /// for reuse. Closes for other reasons go ahead, and the layout is saved in every case.
        /// </summary>
        private void VerificationList_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Avbryter processen med att stänga av formuläret
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            VerificationListClose();
        }

        /// <summary>
        /// Shared Leave handler for text controls: when focus leaves, it rewrites the text through
        /// ProperSqlString. The cast assumes the handler is attached only to Control senders.
        /// </summary>
        private void controlBox_Leave(object sender, System.EventArgs e)
        {
            Control control = (Control)sender;
            control.Text = ProperSqlString(control.Text);

            // Matches on the designer name, so renaming that control drops the upper-casing.
            if (control.Name == "textBoxSerie")
                control.Text = control.Text.ToUpper();      //Gör alltid Seriefältet till upper-case
        }

        /// <summary>
        /// Saves the form layout and clears formOpen so the next Activated reloads settings and
        /// data. The form is hidden, not disposed.
        /// </summary>
        void VerificationListClose()
        {
            SaveVerificationListForm();
            formOpen = false;

            this.Visible = false;
        }

        /// <summary>
        /// Refills comboBoxAccount with active accounts shown as 'Number (Name)', for example '1930
        /// (Bank)', a format that GetAccountNumber takes apart. Setting Sorted after filling orders
        /// the entries as text, so '10 (X)' comes before '2 (Y)'.
        /// </summary>
        void UpdateAccountList()
        {
            // The list is cleared before connecting, so after a SQL error it stays empty.
            comboBoxAccount.Items.Clear();

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "SELECT VerificationAccount.Number,VerificationAccount.Name FROM VerificationAccount";
                sqlString = sqlString + " WHERE VerificationAccount.Active = 'True'";

                command.CommandText = string.Format(sqlString, this.Name);
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxAccount.Items.Add(dataReader["Number"].ToString() + " (" + dataReader["Name"].ToString() + ")");
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            ProcessStop();
            comboBoxAccount.Sorted = true;
        }

        /// <summary>
        /// Refills comboBoxCompany with an empty first entry, followed by the active company names
        /// in the order the server returns them. Choosing the blank entry leaves no company
        /// selected, which ValidateForm treats as disabling the search and verification groups.
        /// </summary>
        void UpdateCompanyList()
        {
            comboBoxCompany.Items.Clear();
            comboBoxCompany.Items.Add("");

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                string sqlString = "";
                sqlString = "SELECT Company.Name FROM Company";
                sqlString = sqlString + " WHERE Company.Active = 'True'";

                command.CommandText = string.Format(sqlString, this.Name);
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        comboBoxCompany.Items.Add(dataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Returns the text before the first '(' of an account entry, including any trailing space,
        /// so '1930 (Bank)' gives '1930 '. With no '(' the index stays 0 and an empty string is
        /// returned, and a '(' at the start gives an empty string too.
        /// </summary>
        string GetAccountNumber(string @string)
        {
            short chars = 0;

            for (short variableI = 0; variableI < @string.Length; variableI++)
            {
                if (@string.Substring(variableI, 1) == "(")
                {
                    chars = variableI;
                    break;
                }
            }

            return @string.Substring(0, chars);
        }

        /// <summary>
        /// Enables parts of the form according to what is selected. With no company text,
        /// everything is disabled and the verification list is cleared. A company enables the
        /// search group and the list, and a current verification also enables the verification and
        /// post groups. ValidatePost then runs only while textBoxAmount is enabled.
        /// </summary>
        void ValidateForm()
        {
            bool boolTemp = true;       //Används istället för true. Missar man att ändra variabeln till false blir allt här false. Ett framtida felsökningstips.

            if (string.IsNullOrEmpty(comboBoxCompany.Text))
            {
                this.groupBoxSearch.Enabled = false;
                this.groupBoxVerification.Enabled = false;
                this.groupBoxPost.Enabled = false;
                this.listViewVerification.Enabled = false;
                listViewVerification.Items.Clear();
            }
            else
            {
                this.groupBoxSearch.Enabled = boolTemp;
                this.listViewVerification.Enabled = boolTemp;
                if (!string.IsNullOrEmpty(currentVerification))
                {
                    this.groupBoxVerification.Enabled = boolTemp;
                    this.groupBoxPost.Enabled = boolTemp;
                    if (textBoxAmount.Enabled == boolTemp)
                    {
                        ValidatePost();
                    }
                }
                else
                {
                    this.groupBoxVerification.Enabled = false;
                    this.groupBoxPost.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Exactly one of the two post save buttons is enabled: save changes when a post is
        /// selected, save new when currentVerificationPost is null or empty.
        /// </summary>
        void ValidatePost()
        {
            if (!string.IsNullOrEmpty(currentVerificationPost))
            {
                buttonPostSaveChanges.Enabled = true;
                buttonPostSaveNew.Enabled = false;
            }
            else
            {
                buttonPostSaveNew.Enabled = true;
                buttonPostSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Reloads listViewVerification with the active verifications of the company named in
        /// comboBoxCompany. The rows are filtered by the raw searchString and ordered by
        /// VerificationID when sqlOrderResults is set. After a successful load, a MultiSelect log
        /// entry is written. On SQL error the list stays cleared and nothing is logged.
        /// </summary>
        void UpdateVerificationList(string searchString)
        {
            listViewVerification.Items.Clear();

            string sqlString;
            string orderBy = "";

            // sqlOrderResults supplies the sort direction, for example 'DESC' gives ' ORDER BY
            // Verification.VerificationID DESC'. When it is empty, the server's order is kept.
            if (sqlOrderResults != "")
                orderBy = " ORDER BY Verification.VerificationID " + sqlOrderResults;

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseConnection;
                command.CommandType = System.Data.CommandType.Text;

                sqlString = "";

                sqlString = "SELECT Verification.VerificationID,Verification.TableName,Verification.Serie,Verification.Number,Verification.Text,Verification.Date,Verification.Exported" +
                    " FROM Verification, Company" +
                    " WHERE Verification.Active = 'True'" +
                    " AND Verification.CompanyID = Company.CompanyID" +
                    " AND Company.Name = @CompanyName";

                // searchString goes between the company filter and ORDER BY, so it must be empty
                // or an AND fragment.
                sqlString = sqlString + searchString + orderBy;

                command.CommandText = string.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text ?? "");
                databaseConnection.Open();

                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // Date goes to its string form and back through Convert.ToDateTime, and
                        // Exported is read back through Convert.ToBoolean from the text 'True' or
                        // 'False'.
                        DateTime date = Convert.ToDateTime(dataReader["Date"].ToString());
                        VerificationAddItem(dataReader["VerificationID"].ToString(), date, dataReader["Serie"].ToString(),
                            dataReader["Number"].ToString(), dataReader["TableName"].ToString(), dataReader["Text"].ToString(),
                            Convert.ToBoolean(dataReader["Exported"].ToString()));
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                databaseConnection.Close();
            }

            // Logged once for the whole load, with -1 as the row id.
            InsertLogEntry(SqlTransactionType.MultiSelect, "Verification", "-1");

            ProcessStop();
        }
    }
}
