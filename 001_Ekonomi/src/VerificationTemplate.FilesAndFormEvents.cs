/*
 * Provides the database helpers and window event handlers of the verification template form. Every
 * database helper follows one pattern: it gets a SqlConnection from
 * ConnectToDatabase(databaseConnection2), runs one or two statements, and closes the connection in
 * finally. A SqlException is passed to SqlExceptionError instead of being thrown, and failure is
 * signalled by an empty string, false, 0 or -1. A stored file is written in two steps: a row
 * holding only the binary is inserted and its identity read back, then that row is updated with
 * its metadata. Load prepares the language-dependent lists once, Activated connects and fills the
 * combos once per opening, and closing by the user saves and hides the form instead of disposing
 * it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Data.SqlClient;





namespace Ekonomi
{
    public partial class VerificationTemplate : Form
    {
        #region PostSettings

        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new FeePost row
        /// attached to newBillID. searchString is appended directly after the Active filter, so it
        /// must start with its own connector, for example " AND FeePost.FeePostID = 5". It must
        /// also contain no curly braces, because the text passes through String.Format. If nothing
        /// matches, the method returns without inserting anything.
        /// </summary>
        private void CopyFeePostToBill(String searchString, String newBillID)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            string templateFeeID = "";
            string description = "";
            string price = "";
            string vatPercent = "";
            string vatText = "";
            string orderFeeID = "";
            // The new post number is taken before the source row is read, so GetNewPostNumber runs
            // even when no row matches and nothing is inserted.
            string number = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand command;
                SqlDataReader dataReader;

                string sqlString = "";

                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                command.CommandText = String.Format(sqlString, this.Name);

                connection.Open();
                dataReader = command.ExecuteReader();
                // Only the first row is read. The query has no ORDER BY, so when the filter
                // matches several rows, which one is copied depends on the database.
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    orderFeeID = dataReader["OrderFeeID"].ToString();
                    templateFeeID = dataReader["TemplateFeeID"].ToString();
                    price = dataReader["Price"].ToString();
                    vatText = dataReader["VatText"].ToString();
                    vatPercent = dataReader["VatPercent"].ToString();
                    description = dataReader["Description"].ToString();
                    billDate = dataReader["BillDate"].ToString();
                }
                else
                {
                    // Returning here still runs the finally block, so the connection is closed on
                    // this path too.
                    return;
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                // The same connection object is reused for the insert below, so it must be closed
                // here before the second Open can succeed.
                connection.Close();
            }


            // One timestamp is captured and used for both DateCreated and DateModified, so the new
            // row starts with the two values equal.
            DateTime insertDate = DateTime.Now;

            SqlDataReader dataReader2;

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                    String sqlString = "";
                    // The copy always gets BillRemindID '-1' and BillFee 'False', whatever the
                    // source row held. It also gets its own Number and fresh creation and
                    // modification stamps.
                    sqlString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @billID, '-1', @orderFeeID, @templateFeeID, @number, @price, @vatText, @vatPercent, @description, 'False', @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

                    command.CommandText = String.Format(sqlString, this.Name);
                    command.Parameters.AddWithValue("@billID", newBillID ?? "");
                    command.Parameters.AddWithValue("@orderFeeID", orderFeeID);
                    command.Parameters.AddWithValue("@templateFeeID", templateFeeID);
                    command.Parameters.AddWithValue("@number", number ?? "");
                    // Values read through ToString follow the current culture, so a price can come
                    // back as "12,50". Replacing the comma sends "12.50", which SQL Server can
                    // convert to a number.
                    command.Parameters.AddWithValue("@price", price.Replace(",", "."));
                    command.Parameters.AddWithValue("@vatText", vatText);
                    command.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                    command.Parameters.AddWithValue("@description", description);
                    // BillDate is passed on as the culture-formatted text produced by the reader,
                    // not through ConvertToSqlDateTime as the creation stamps are.
                    command.Parameters.AddWithValue("@billDate", billDate);
                    command.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(insertDate));
                    command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(insertDate));
                    command.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    dataReader2 = command.ExecuteReader();
            }
            catch (SqlException sqlExeption)
            {
                // An insert error is only reported here. The method returns void, so callers get
                // no signal that the copy failed.
                SqlExceptionError(sqlExeption);
            }
            finally
            {
                connection.Close();
            }
        }
        #endregion



        #region StockSettings

        /// <summary>
        /// Sets each Stock row's Quantity to the negated Amount of the OrderService row it points
        /// to. For example, Amount 3 gives Quantity -3. Only rows where the two differ are touched,
        /// so a second run on consistent data updates nothing and returns 0. The result is the
        /// number of updated rows, or 0 on a SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new SqlConnection();

            int iRet = 0;

            try
            {
                connection = ConnectToDatabase(databaseConnection2);

                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                    sqlString = "";
                    // UPDATE ... FROM joins the two tables in SQL Server syntax. Stock rows with
                    // no matching OrderServiceID are left unchanged, and the Active flag of either
                    // table is not considered.
                    sqlString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @dateModified, UserModified = @userModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                    command.CommandText = String.Format(sqlString, this.Name);
                    command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    // ExecuteNonQuery returns the number of rows the UPDATE changed, and that
                    // count becomes the method's result.
                    iRet = command.ExecuteNonQuery();
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                // Returning from the catch still closes the connection in finally, and it skips
                // the log entry below.
                return 0;
            }
            finally
            {
                connection.Close();
            }

            // One MultiUpdate log entry with id "-1" covers all changed rows, and it is written
            // only when at least one row changed.
            if (iRet > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return iRet;
        }

        #endregion

        #region General Database Utilities

        /// <summary>
        /// Counts the active rows of the named table. It assumes that table has an Active column
        /// and a key column named table + "ID". For example, "Stock" builds SELECT COUNT (StockID)
        /// ... FROM Stock WHERE Active = 'True'. A name that does not fit this pattern raises a
        /// SqlException, and the method returns -1.
        /// </summary>
        private Int64 GetNumberOfActiveRows(String table)
        {


            SqlConnection connection = new SqlConnection();

            try
            {
                connection = ConnectToDatabase(databaseConnection2);

                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                // The table name is joined into the text because SQL parameters cannot stand for
                // identifiers. COUNT of a column skips rows where that column is NULL.
                sqlString = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                    command.CommandText = String.Format(sqlString, this.Name);

                    connection.Open();
                    SqlDataReader dataReader = command.ExecuteReader();
                    // COUNT without GROUP BY always returns one row, so the final return 0 is
                    // reached only if the reader unexpectedly has no row.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        return Convert.ToInt64(dataReader["COUNT"].ToString());
                    }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                return -1;
            }
            finally
            {
                connection.Close();
            }

            return 0;
        }

        #endregion

        #region FileTable

        /// <summary>
        /// Stores a file's bytes in FileTable, links the row to a customer and to a table row, and
        /// returns the new FileTableID as a string. It returns "" if the path is not an existing
        /// file or if either SQL step fails. The messages are chosen by selectedLanguage, and any
        /// code other than en, no, de or fi falls through to the last branch.
        /// </summary>
        private String InsertFileIntoDatabase(String customerID, String tableName, String tableId, String fullPath, String fileNameOnly)
        {
            // A blank or whitespace name is replaced by the last segment of the path, for example
            // C:\docs\bill.pdf gives bill.pdf. A null name throws at Trim. The four-argument
            // overload passes "" for the name.
            if (fileNameOnly.Trim() == "")
            {
                // Try to find the filename in path.
                fileNameOnly = System.IO.Path.GetFileName(fullPath);
            }

            // File.Exists is also false for a directory, so the Directory.Exists check below is
            // what tells the directory message apart from the invalid-file message.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en")
                    {
                        MessageBox.Show("'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (selectedLanguage == "no")
                    {
                        MessageBox.Show("'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (selectedLanguage == "de")
                    {
                        MessageBox.Show("'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (selectedLanguage == "fi")
                    {
                        MessageBox.Show("'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.", this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    return "";
                }

                if (selectedLanguage == "en")
                {
                    MessageBox.Show("'" + fullPath + "' is an invalid file.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (selectedLanguage == "no")
                {
                    MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (selectedLanguage == "de")
                {
                    MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (selectedLanguage == "fi")
                {
                    MessageBox.Show("'" + fullPath + "' on virheellinen tiedosto.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("'" + fullPath + "' är en ogiltig fil.", this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return "";
            }

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            String id = "";
            // This changes the shared databaseConnection2 object, so the zero timeout stays in
            // place for every later helper that uses it.
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                // The insert and the identity query run as one batch, so the reader's single row
                // carries the new key as IdentityNo.
                sqlString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                    command.CommandText = sqlString;
                    // Size -1 declares varbinary(max). File.ReadAllBytes loads the whole file into
                    // memory. Its IO errors are not SqlExceptions, so they pass out of this
                    // method.
                    command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                    connection.Open();
                    SqlDataReader dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        id = dataReader["IdentityNo"].ToString();
                    }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                return "";
            }
            finally
            {
                connection.Close();
            }

            // Second step: the row created above receives its metadata. This code sets Active to
            // 'True' only here, so a file counts as active only after this update.
            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                DateTime now = DateTime.Now;

                    sqlString = "";
                    // FileName and FileExtension are placed in the text through ProperSqlString,
                    // capped at 100 and 9 characters. GetExtension keeps the dot, so "bill.pdf"
                    // stores ".pdf". Comment is always empty.
                    sqlString = "UPDATE FileTable SET Active = 'True', CustomerID = @customerID, TableName = @tableName, TableID = @tableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @dateCreated, DateModified = @dateModified, UserCreated = @userCreated, UserModified = @userModified WHERE FileTableID = @fileTableID";

                    command.CommandText = String.Format(sqlString, this.Name);
                    command.Parameters.AddWithValue("@customerID", customerID ?? "");
                    command.Parameters.AddWithValue("@tableName", tableName ?? "");
                    command.Parameters.AddWithValue("@tableID", tableId ?? "");
                    command.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
                    command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
                    command.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@fileTableID", id);

                    connection.Open();
                    Int16 iRet = Convert.ToInt16(command.ExecuteNonQuery());

                    // The id is returned once the update has run, whatever row count
                    // ExecuteNonQuery reported.
                    return id;
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                // If the update fails, the row from the first step stays as that insert left it,
                // holding only the binary.
                return "";
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Passing "" makes the main overload take the stored file name from the path.
        /// </summary>
        private String InsertFileIntoDatabase(String customerID, String tableName, String tableId, String fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Writes the first active FileTable row with a matching FileName to the path fileName.
        /// Returns true only when a row was found and the file was written. For example, ("",
        /// "Bill", "12", @"C:\tmp\a.pdf") matches TableName Bill, TableID 12 and FileName a.pdf for
        /// any customer, then writes C:\tmp\a.pdf.
        /// </summary>
        private Boolean SelectFileFromDatabase(String customerID, String tableName, String tableID, String fileName)
        {
            Boolean iRet = true;

            String customerStringParam = "";
            String tableStringParam = "";

            // The customer filter is added whenever customerID is not "". That includes null,
            // which is then sent as "".
            if (customerID != customerStringParam)
            {
                customerStringParam = " AND CustomerID = @customerID";
            }

            // The table filter needs both tableName and tableID to be non-empty. With only one of
            // them given, the rows are not narrowed by table.
            if ((tableName != "") && (tableID != ""))
            {
                tableStringParam = " AND TableName = @tableName AND TableID = @tableID";
            }

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            Byte[] byteArray = null;

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                sqlString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerStringParam + tableStringParam + " AND FileName = @fileName";
                command.CommandText = String.Format(sqlString, this.Name);
                // All parameters are always added, even when their filters were left out. SQL
                // Server ignores parameters the text does not reference.
                command.Parameters.AddWithValue("@customerID", customerID ?? "");
                command.Parameters.AddWithValue("@tableName", tableName ?? "");
                command.Parameters.AddWithValue("@tableID", tableID ?? "");
                // Only the last path segment is compared with FileName, so a full destination path
                // can be passed in fileName.
                command.Parameters.AddWithValue("@fileName", System.IO.Path.GetFileName(fileName) ?? "");

                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // If FileBinary is NULL, this cast throws InvalidCastException, which the
                    // SqlException handler below does not catch.
                    byteArray = (Byte[])dataReader["FileBinary"];
                }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                byteArray = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            // When no row matched, byteArray is still null, and SaveFileFromByteArray then returns
            // false, so the method returns false.
            iRet = false;

            if (!(SaveFileFromByteArray(byteArray, fileName)))
            {
                return iRet;
            }

            iRet = true;

            return iRet;
        }

        /// <summary>
        /// Same lookup without the customer filter, because "" for customerID leaves that condition
        /// out.
        /// </summary>
        private Boolean SelectFileFromDatabase(String tableName, String tableId, String fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a stored file by FileTableID and writes it to fileName, which is used as given
        /// as the destination path. This lookup ignores Active, so rows left inactive can be read.
        /// A missing id is written to the error log and gives false.
        /// </summary>
        private Boolean SelectFileFromDatabase(String id, String fileName)
        {
            Boolean iRet = true;

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            Byte[] byteArray = null;

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                sqlString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @fileTableID";
                command.CommandText = String.Format(sqlString, this.Name);
                command.Parameters.AddWithValue("@fileTableID", id ?? "");

                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    byteArray = (Byte[])dataReader["FileBinary"];
                }
                else
                {
                    DateTime errorDateTime = DateTime.Now;
                    SaveErrorLogEntry(errorDateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                byteArray = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            iRet = false;

            if (!(SaveFileFromByteArray(byteArray, fileName)))
            {
                return iRet;
            }

            iRet = true;

            return iRet;
        }

        /// <summary>
        /// Writes byteArray to fileName, creating the file or truncating an existing one through
        /// FileMode.Create. A null array returns false without logging. Any write exception is
        /// logged with its message and returns false. An empty array produces an empty file and
        /// returns true.
        /// </summary>
        private Boolean SaveFileFromByteArray(Byte[] byteArray, String fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    FileStream fStream = new FileStream(fileName, FileMode.Create);
                    fStream.Write(byteArray, 0, byteArray.Length);
                    fStream.Close();
                    return true;
                }
                catch (Exception Exp)
                {
                    DateTime errorDateTime = DateTime.Now;
                    SaveErrorLogEntry(errorDateTime, "Could not create the file fetched from database.", Exp.Message);
                    return false;
                }
            }
            return false;
        }
        #endregion

        #region General TextConverter (Basic AE & DE)

        /// <summary>
        /// Replaces the fixed %...% placeholders in text with parts of dateTime, formatted by the
        /// current culture. Matching is case-sensitive, so "%date%" stays as it is. None of the
        /// placeholders is a substring of another, because each ends with %, so the order of the
        /// replacements does not change the result.
        /// </summary>
        private String ReplaceWithCommonDateStrings(String text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

            // Year and month are not padded, so March gives "3" and not "03".
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            // Fix old style Text file support
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());

            // Day of year runs from 1 to 366. Month and day names come from the current thread
            // culture's DateTimeFormatInfo.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            System.Globalization.DateTimeFormatInfo f1 = System.Globalization.DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", f1.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", f1.GetDayName(dateTime.DayOfWeek));

            text = text.Replace("%ABBREVIATEDMONTHNAME%", f1.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", f1.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// DateTime.Now is read once, so every placeholder in the text reflects the same instant.
        /// </summary>
        private String ReplaceWithCommonDateStrings(String text)
        {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        #endregion

        #region General File Link

        /// <summary>
        /// Records a path reference, not file content, as an active FileLink row and returns the
        /// new FileLinkID from the same batch. It returns "" for an empty path or a SQL error. A
        /// null path passes the check and is stored as "".
        /// </summary>
        private String AddFileLink(String tableName, String tableID, String customerID, String path)
        {
            if (path == "")
            {
                return "";
            }

            // Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            String id = "";

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                DateTime now = DateTime.Now;

                    sqlString = "";
                    sqlString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @customerID, @tableName, @tableID, @path, '', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo";
                    command.CommandText = String.Format(sqlString, this.Name);
                    command.Parameters.AddWithValue("@customerID", customerID ?? "");
                    command.Parameters.AddWithValue("@tableName", tableName ?? "");
                    command.Parameters.AddWithValue("@tableID", tableID ?? "");
                    command.Parameters.AddWithValue("@path", path ?? "");
                    command.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
                    command.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
                    command.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    SqlDataReader dataReader = command.ExecuteReader();

                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        id = dataReader["IdentityNo"].ToString();
                    }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                return "";
            }
            finally
            {
                connection.Close();
            }

            return id;
        }

        #endregion

        #region General Table Utilities

        /// <summary>
        /// Maps a table's display name to its database name by a linear search of
        /// mainDatabaseTable, where the first match wins. "" maps to "", an unknown name to "?",
        /// and the localized text-document label to the pseudo-table "TextDocument".
        /// </summary>
        private String GetDatabaseTableFromName(String name)
        {
            // Test for all tables.
            if (name == "") return "";

            // Text Document is not really a table (there exist no such table in the database) but is
            // supported for convenience.
            if (name == this.strStandard_TextDocument) return "TextDocument";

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
        /// The reverse of GetDatabaseTableFromName: it searches by Name and returns ShowName, using
        /// the same "" and "?" results and the same "TextDocument" special case.
        /// </summary>
        private String GetNameForDatabaseTable(String table)
        {
            // Test for all tables.
            if (table == "") return "";

            // Text Document is not really a table (there exist no such table in the database) but is
            // supported for convenience.
            if (table == "TextDocument") return this.strStandard_TextDocument;

            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
            }

            return "?";
        }
        #endregion

        #region "Form routines"

        /// <summary>
        /// boolLoadFinished keeps the one-time setup from running again if Load is raised more than
        /// once.
        /// </summary>
        private void VerificationTemplate_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any work, so a Load raised during the setup below does not
            // start it a second time.
            boolLoadFinished = true;

            DeclareCommonParameters();
            // The language strings must be set before the transaction and side labels below are
            // built from them.
            SetCommonLanguageStrings();

            formOpen = false;
            currentVerificationTemplate = "";

            // Six labels built from the language strings. Array position is the only way to tell
            // them apart here, so the order matters to any code that reads them by index.
            transactionType = new String[6];
            transactionType[0] = strCommon_TotalPrice + " (" + strCommon_InclVat.ToLower() + ")";
            transactionType[1] = strCommon_TotalPrice + " (" + strCommon_ExclVat.ToLower() + ")";
            transactionType[2] = strCommon_Vat;
            transactionType[3] = strCommon_Amount;
            transactionType[4] = strCommon_TotalPrice;
            transactionType[5] = strCommon_RoundAmount;


            currentColumn = -1;
            currentSortAscending = true;

            transactionSide = new String[2];
            transactionSide[0] = strCommon_Debit;
            transactionSide[1] = strCommon_Credit;

            // Debit is added first and Credit second, so SelectedIndex 0 means debit and 1 means
            // credit. Because this runs once, the items are never added twice.
            for (short i = 0; i < transactionSide.Length; i++)
            {
                comboBoxSide.Items.Add(transactionSide[i]);
            }



            ValidateForm();
            ValidateVerificationForm();
            boolChangeText = true;

            LoadVerificationTemplateForm();
            VerificationTemplateResizeForm();

            CheckFormValues(this);
        }

        /// <summary>
        /// Does the full connection and setup only on the first activation after each opening.
        /// formOpen is set here and cleared by VerificationTemplateClose, so the next time the form
        /// is shown it reloads. If the connection or login fails, formOpen stays true, so switching
        /// back to the window does not retry until the form is closed.
        /// </summary>
        private void VerificationTemplate_Activated(object sender, EventArgs e)
        {
            // ABC is always true, so the test amounts to checking whether formOpen is already set.
            Boolean ABC = true;

            if (formOpen == ABC)
            {
                return;
            }

            formOpen = true;

            // Settings, server, connection and user are loaded in this order because
            // GetDatabaseFromServer and LoadUserSettings use currentConnectionName and the current
            // user's credentials.
            LoadFileSettings();
            LoadSettings();

            LoadCurrentServer();
            LoadCurrentConnection();
            LoadCurrentUser();

            if (!GetDatabaseFromServer(currentConnectionName))
            {
                NoConnectionToServerMessage();
                return;
            }

            if (!LoadUserSettings(currentUserName, currentUserPassword))
            {
                NoConnectionToServerMessage();
                return;
            }

            UpdateCurrenciesFromDatabase();
            UpdateAccountList();
            ValidateForm();
            ValidateVerificationForm();

            colorChangedText = Color.DarkBlue;
            colorSavedText = Color.Black;
            colorInvalidText = Color.DarkRed;

            ProcessStop();
        }

        /// <summary>
        /// Rebuilds the currency, company and transaction combos. Currencies with no International
        /// code are skipped. The transaction text is saved before Items.Clear and restored
        /// afterwards, so the user's current choice survives the refill behind a blank first entry.
        /// </summary>
        private void UpdateForm()
        {
            // Currency
            comboBoxCurrency.Items.Clear();

            for (int i = 0; i < currency.Length; i++)
            {
                if (!(String.IsNullOrEmpty(currency[i].International)))
                {
                    comboBoxCurrency.Items.Add(currency[i].International);
                }
            }

            // Companys
            UpdateCompanyList();

            // Transactions
            String text = comboBoxTransaction.Text;
            comboBoxTransaction.Items.Clear();
            comboBoxTransaction.Items.Add("");
            for (int i = 0; i < transaction.Length; i++)
            {
                comboBoxTransaction.Items.Add(transaction[i]);
            }
            comboBoxTransaction.Text = text;

        }

        /// <summary>
        /// Cancels the close only when the user closes the window, so the form is hidden and kept
        /// for reuse. Other close reasons, such as application exit, let the close go ahead. The
        /// template is saved in both cases.
        /// </summary>
        private void VerificationTemplate_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.VerificationTemplateClose();
        }

        /// <summary>
        /// Saves the form first, then clears formOpen so the next Activated reloads the data, then
        /// hides the window.
        /// </summary>
        private void VerificationTemplateClose()
        {
            SaveVerificationTemplateForm();

            formOpen = false;
            this.Visible = false;
        }

        #endregion

        #region "Settings"
        #endregion

        #region "Company Settings"

        private void comboBoxTransactionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            ValidateVerificationForm();
        }

        private void comboBoxSide_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBox3_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        #endregion

        #region "Months"
        #endregion

        /// <summary>
        /// SelectionChangeCommitted is raised only for a selection made by the user, so filling the
        /// combos from code does not trigger validation.
        /// </summary>
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void comboBoxTransaction_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// Fills the company combo with a blank first entry followed by the names of active
        /// companies, in the order the database returns them.
        /// </summary>
        private void UpdateCompanyList()
        {
            comboBoxCompany.Items.Clear();
            comboBoxCompany.Items.Add("");

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                    sqlString = "";
                    sqlString = "SELECT Company.Name FROM Company WHERE Company.Active = 'True'";
                    command.CommandText = String.Format(sqlString, this.Name);

                    connection.Open();
                    SqlDataReader dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            comboBoxCompany.Items.Add(dataReader["Name"].ToString());
                        }

                    }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                return;
            }
            finally
            {
                connection.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Returns the text before the first "(", which is the number part of the "Number (Name)"
        /// entries built by UpdateAccountList. For example, "1930 (Bank)" gives "1930 " with its
        /// trailing space. Text with no parenthesis gives "".
        /// </summary>
        private String GetAccountNumber(String @string)
        {
            for (short i = 0; i < @string.Length; i++)
            {
                if (@string.Substring(i, 1) == "(")
                {
                    return @string.Substring(0, i);
                }
            }
            return "";
        }


        #region "Account Settings"

        /// <summary>
        /// Lists active accounts as "Number (Name)" with no blank entry. Setting Sorted afterwards
        /// sorts them as text, so "1000 (...)" comes before "200 (...)".
        /// </summary>
        private void UpdateAccountList()
        {
            comboBoxAccount.Items.Clear();

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();

            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                String sqlString = "";

                    sqlString = "";
                    sqlString = "SELECT VerificationAccount.Number,VerificationAccount.Name FROM VerificationAccount WHERE VerificationAccount.Active = 'True'";
                    command.CommandText = String.Format(sqlString, this.Name);

                    connection.Open();
                    SqlDataReader dataReader = command.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            comboBoxAccount.Items.Add(dataReader["Number"].ToString() + " (" + dataReader["Name"].ToString() + ")");
                        }
                    }
            }
            catch (SqlException sqlExeption)
            {
                SqlExceptionError(sqlExeption);
                return;
            }
            finally
            {
                connection.Close();
            }

            comboBoxAccount.Sorted = true;
            ProcessStop();
        }

        #endregion
    }
}
