/*
 * Gives a label-printing form its database helpers, file storage, date-tag substitution,
 * formatting converters and form lifecycle handlers. Every SQL helper builds a connection with
 * ConnectToDatabase(databaseConnection2) and runs its command inside try/catch/finally. It reports
 * a SqlException through SqlExceptionError, closes the connection in finally, and then returns a
 * neutral value such as "", 0, -1 or false. Files are stored in FileTable in two steps: the binary
 * is inserted and its identity read back, then the metadata is written with an update;
 * SelectFileFromDatabase reads the binary back and writes it to disk through
 * SaveFileFromByteArray. Load runs the one-time setup, guarded by boolLoadFinished; Activated
 * reloads settings, connection and user once per opening, guarded by formOpen; closing only hides
 * the form and resets formOpen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace Ekonomi
{
    public partial class PrintCustomerLabels : Form
    {
        #region Private Methods

        #region SQL-Methods

        /// <summary>
        /// Copies the first active FeePost row matching searchString into a new FeePost row bound
        /// to newBillID, with a fresh post number. searchString is appended as is after the Active
        /// filter, so it must start with a connector such as " AND ...". It must also contain no
        /// braces, because the text then goes through String.Format. The insert phase runs only
        /// when the select phase read a row.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // This is a method that copies parameters from FeePost to a new bill with specified value.

            bool transactionCompleted = false;
            // The copied values are kept as the strings that reader ToString produced, so any
            // numbers carry the current culture's formatting.
            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            // The post number is fetched before the select, so it is requested even when no row
            // matches and nothing is inserted.
            string postNumber = GetNewPostNumber();

            SqlCommand sqlCommand;
            string sqlQuery;
            sqlQuery = "";

            string billDate = "";
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";

                sqlQuery = @"SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                databaseConnection.Open();
                SqlDataReader readerData = sqlCommand.ExecuteReader();

                if (readerData.HasRows == true)
                {
                    // Only the first row is read; any other rows matching searchString are
                    // ignored.
                    readerData.Read();
                    orderFeeID = readerData["OrderFeeID"].ToString();
                    templateFeeID = readerData["TemplateFeeID"].ToString();
                    price = readerData["Price"].ToString();
                    vatText = readerData["VatText"].ToString();
                    vatPercent = readerData["VatPercent"].ToString();
                    description = readerData["Description"].ToString();
                    billDate = readerData["BillDate"].ToString();
                    transactionCompleted = true;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
            }
            finally
            {
                databaseConnection.Close();
            }

            if (transactionCompleted == false)
            {
                return;
            }

            DateTime rightNow = DateTime.Now;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                // Active is 'True', BillRemindID is '-1' and BillFee is 'False' as literals;
                // DateCreated and DateModified both come from the same rightNow value.
                sqlQuery = "INSERT INTO [FeePost] " +
                                "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                "VALUES('" + "True" + "', " +
                                            "@BillID, " +
                                            "'" + "-1" + "', " +
                                            "@OrderFeeID, " +
                                            "@TemplateFeeID, " +
                                            "@Number, " +
                                            "@Price, " +
                                            "@VatText, " +
                                            "@VatPercent, " +
                                            "@Description, " +
                                            "'" + "False" + "', " +
                                            "@BillDate, " +
                                            "'" + ConvertToSqlDateTime(rightNow) + "', " +
                                            "'" + ConvertToSqlDateTime(rightNow) + "', " +
                                            "@UserCreated, " +
                                            "@UserModified)";

                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                sqlCommand.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Under a culture with a comma decimal separator, Price reads back as e.g.
                // "125,50"; the replace turns it into "125.50" before it is bound as a string
                // parameter.
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                // VatPercent gets the same treatment as Price, e.g. "25,00" becomes "25.00".
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                // BillDate is bound in the text form produced by ToString on the value that was
                // read, not as a DateTime.
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();
                SqlDataReader readerData = sqlCommand.ExecuteReader();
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
        /// Sets each Stock row's Quantity to the negated Amount of the OrderService row it links
        /// to, so an order amount of 5 gives a quantity of -5. Rows that already hold that value
        /// are excluded by the WHERE clause. The returned count is therefore the number of rows
        /// actually changed, or 0 on an SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        { 
            // This method syncs stock-table with order.

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            int rowsAffected = 0;
            SqlCommand sqlCommand;
            string sqlQuery;
            sqlQuery = "";

            DateTime rightNow = DateTime.Now;
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                // Uses SQL Server's UPDATE ... FROM join form: Stock and OrderService are matched
                // on OrderServiceID, and the last condition skips rows that are already in sync.
                sqlQuery = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, " +
                            "DateModified = '" + ConvertToSqlDateTime(rightNow) + "', " +
                            "UserModified = @UserModified " +
                            " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                databaseConnection.Open();
                rowsAffected = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                // The error path returns 0, which callers see the same way as "nothing needed
                // syncing"; finally still closes the connection before the return takes effect.
                return 0;
            }
            finally
            {
                databaseConnection.Close();
            }

            // A single MultiUpdate log entry with ID "-1" covers all changed rows, and it is
            // written only when at least one row changed.
            if (rowsAffected > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            
            return rowsAffected;
        }

        /// <summary>
        /// Counts active rows by counting the column named after the table plus "ID"; for table
        /// "Customer" the query counts [CustomerID] in [Customer]. Returns -1 on an SQL error so
        /// the caller can tell a failure from an empty table (0).
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            // This is a method that counts the number of Active records in specified table

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            string sqlQuery;
            long tempNumber = 0;

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";

                // Any "]" in the name is doubled so that it stays inside the bracketed identifier;
                // COUNT on the ID column skips rows whose ID is NULL.
                sqlQuery = "SELECT COUNT ([" + (table + "ID").Replace("]", "]]") + "]) " + "AS 'COUNT' FROM [" + table.Replace("]", "]]") + "] WHERE Active = 'True'";
                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                databaseConnection.Open();
                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // COUNT always yields one row; its value is converted through its string form
                    // into a long.
                    tempNumber = Convert.ToInt64(reader["COUNT"].ToString());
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

            return tempNumber;
        }

        /// <summary>
        /// Stores a local file in FileTable and returns the new FileTableID as a string, or "" when
        /// the path is not a file or either SQL step fails. The binary is inserted first and the
        /// identity read back; a second statement then fills in the owner, name, extension and
        /// audit columns for that ID.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // This is a method that inserts a file into table FileTable from given path

            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // File.Exists is also false for directories, so the nested check separates "this is a
            // folder" (a warning) from "nothing usable here" (an error).
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string messageString;
                    // Only "en", "no", "de" and "fi" are matched; any other language code gets the
                    // text of the final branch.
                    if (selectedLanguage == "en")
                    {
                        messageString = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageString = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageString = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageString = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        messageString = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
                    }

                    MessageBox.Show(messageString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    string messageString;
                    if (selectedLanguage == "en")
                    {
                        messageString = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageString = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageString = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageString = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        messageString = "'" + fullPath + "' är en ogiltig fil.";
                    }

                    MessageBox.Show(messageString, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            string sqlQuery;
            sqlQuery = "";
            databaseConnection2.ConnectTimeOut = 0;
            string newID;
            newID = "";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                // Two statements run in one batch: the insert, then a select that returns the new
                // identity as IdentityNo, which the reader below picks up.
                sqlQuery = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = sqlQuery;
                // A size of -1 declares varbinary(max); the whole file is read into memory before
                // the command runs.
                sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                databaseConnection.Open();
                SqlDataReader readerData = sqlCommand.ExecuteReader();
                
                if (readerData.HasRows == true)
                {
                    readerData.Read();
                    // newID stays "" if no identity row comes back, and the update below then
                    // targets an empty ID.
                    newID = readerData["IdentityNo"].ToString();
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
            
            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;

                DateTime rightNow = DateTime.Now;
                DateTime fileTableDateCreated = rightNow;
                sqlQuery = "";
                // The file name and extension pass through ProperSqlString with limits 100 and 9;
                // the extension keeps its dot, so "invoice.pdf" stores ".pdf".
                sqlQuery = "UPDATE " +
                            "FileTable " +
                            "SET Active = 'True', " +
                            "CustomerID = @CustomerID, " +
                            "TableName = @TableName, " +
                            "TableID = @TableID, " +
                            "FileName = '" + ProperSqlString(fileNameOnly, 100) + "', " +
                            "FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', " +
                            "Comment = '" + "" + "', " +
                            "DateCreated = '" + ConvertToSqlDateTime(fileTableDateCreated) + "', " +
                            "DateModified = '" + ConvertToSqlDateTime(rightNow) + "', " +
                            "UserCreated = @UserCreated, " +
                            "UserModified = @UserModified " +
                            "WHERE FileTableID = @FileTableID";

                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@FileTableID", newID);
                databaseConnection.Open();
                int rowsAffected = sqlCommand.ExecuteNonQuery();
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
            return newID;
        }

        /// <summary>
        /// Passing "" as the display name makes the main overload derive it from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            // This is an alternative method that inserts a file into table FileTable from given path

            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds one active FileTable row by file name and writes its binary to fileName on disk.
        /// Returns true only when a row was found and the file was written. Only the name part of
        /// fileName is matched, e.g. "C:\tmp\a.pdf" looks for "a.pdf", while the bytes are written
        /// to the full path.
        /// </summary>
        private Boolean SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // This is a method that selects one file from FileTable and creates a local file

            bool returnOK = true;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            string sqlQuery;
            bool bReturn = false;
            
            string tempCustomerID = "";
            string tempString = "";
            string tempString2 = "";
            
            // tempString is "", so the customer filter is added only for a non-empty customerID.
            if (customerID != tempString)
            {
                tempCustomerID = " AND CustomerID = @CustomerID";
            }

            // The table filter needs both tableName and tableID; if either one is "", rows from
            // every table are searched.
            if (tableName != "" && tableID != "")
            {
                tempString2 = " AND TableName = @TableName AND TableID = @TableID";
            }
            
            byte[] localBinary = null;

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                // If several rows match, only the first one returned is used.
                sqlQuery = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + tempCustomerID + tempString2 + " AND FileName = @FileName";
                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                if (tempCustomerID != "")
                {
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }
                if (tempString2 != "")
                {
                    sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                    sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                databaseConnection.Open();
                SqlDataReader readerData = sqlCommand.ExecuteReader();

                if (readerData.HasRows == true)
                {
                    readerData.Read();
                    localBinary = (byte[])readerData["FileBinary"];
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                localBinary = null;
                bReturn = false;
                return bReturn;
            }
            finally
            {
                databaseConnection.Close();
            }
			
			// localBinary is still null when no row matched, and SaveFileFromByteArray returns
			// false for null, so the method returns false.
			bReturn = false;
            if (SaveFileFromByteArray(localBinary, fileName) == returnOK)
            {
                bReturn = true;
            }
			return bReturn;
        }

        /// <summary>
        /// Same lookup without the customer filter, since an empty customerID adds no CustomerID
        /// condition.
        /// </summary>
        private Boolean SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // This is a method that selects one file from FileTable and creates a local file

            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a single file by its FileTableID and writes it to fileName; a missing row is
        /// logged and results in false.
        /// </summary>
        private Boolean SelectFileFromDatabase(string id, string fileName)
        {
            // This is a method that selects one file from FileTable and creates a local file

            bool returnOK = true;
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            string sqlQuery;

            bool bReturn = false;
            byte[] localBinary = null;

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlQuery = "";
                sqlQuery = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                // The ID is bound as a string, and a null id becomes "".
                sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
                databaseConnection.Open();
                SqlDataReader readerData = sqlCommand.ExecuteReader();

                if (readerData.HasRows == true)
                {
                    readerData.Read();
                    localBinary = (byte[])readerData["FileBinary"];
                }
                else
                {
                    DateTime rightNow1 = DateTime.Now;
                    SaveErrorLogEntry(rightNow1, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                localBinary = null;
                bReturn = false;
                return bReturn;
            }
            finally
            {
                databaseConnection.Close();
            }

            bReturn = false;
            if (SaveFileFromByteArray(localBinary, fileName) == returnOK)
            {
                bReturn = true;
            }
            return bReturn;
        }
        #endregion
        #region Input-Methods

        /// <summary>
        /// Writes byteArray to fileName, replacing any existing file (FileMode.Create). Returns
        /// false without logging when byteArray is null. Any exception while creating or writing
        /// the file is logged, and the method then returns false.
        /// </summary>
        private Boolean SaveFileFromByteArray(Byte[] byteArray, string fileName)
        {
            // This method creates a local file from specified ByteArray.

            if (byteArray != null)
            {
                try
                {
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                    return true;
                }
                catch (Exception Ex)
                {
                    DateTime rightNow1 = DateTime.Now;
                    SaveErrorLogEntry(rightNow1, "Could not create the file fetched from database.", Ex.Message);
                    return false;
                }
            }
            return false;
        }
        #endregion
        #region Misc-Methods
        /// <summary>
        /// Replaces %...% tags in text with parts of dateTime, formatted by the current culture.
        /// The "NOW" tags and the plain tags give the same values. Matching is case-sensitive.
        /// Numbers are not zero-padded: for 5 March, %MONTH% becomes "3" and %DAYOFYEAR% becomes
        /// "64" in a non-leap year.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // This method replaces some tags in string with dateString and return string

            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            int yearNow = (int)dateTime.Year;
            text = text.Replace("%YEARNOW%", yearNow.ToString());
            int monthNow = (int)dateTime.Month;
            text = text.Replace("%MONTHNOW%", monthNow.ToString());

            // These plain tags cannot collide with the "NOW" forms replaced above, because
            // "%DATE%" is not a substring of "%DATENOW%", so the order of the two groups does not
            // matter.
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            int year = (int)dateTime.Year;
            text = text.Replace("%YEAR%", year.ToString());
            int month = (int)dateTime.Month;
            text = text.Replace("%MONTH%", month.ToString());
            // DayOfYear runs from 1 to 366; for example, 1 February gives 32.
            int dayYear = (int)dateTime.DayOfYear;
            text = text.Replace("%DAYOFYEAR%", dayYear.ToString());
            // Month and day names follow the current thread culture, so the same date can give
            // different text on differently configured machines.
            System.Globalization.DateTimeFormatInfo dateFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateFormat.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateFormat.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateFormat.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateFormat.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Convenience overload that stamps the tags with the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            // This method replaces some tags in string with dateString and return string

            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        #region FileLink-methods
        #region SQL-methods
        /// <summary>
        /// Inserts one active FileLink row pointing at path and returns its new ID as a string. It
        /// returns "" for an empty path (before any connection is made), on an SQL error, or when
        /// no identity row comes back. A null path is not caught by the first check and is stored
        /// as "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // This method adds one instance in FileLink-table.

            if (path == "")
            {
                return "";
            }

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand sqlCommand;
            string sqlQuery;
            string newLinkID = "";

            try
            {
                sqlCommand = new SqlCommand();
                sqlCommand.Connection = databaseConnection;
                sqlCommand.CommandType = CommandType.Text;

                DateTime rightNow1 = DateTime.Now;
                DateTime fileLinkDateCreated = rightNow1;

                sqlQuery = "";
                sqlQuery = "INSERT INTO [FileLink] " +
                            "( [Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                            "VALUES('" + "True" + "', " +
                                        "@CustomerID, " +
                                        "@TableName, " +
                                        "@TableID, " +
                                        "@Path, " +
                                        "'" + "" + "', " +
                                        "'" + ConvertToSqlDateTime(fileLinkDateCreated) + "', " +
                                        "'" + ConvertToSqlDateTime(rightNow1) + "', " +
                                        "@UserCreated, " +
                                        "@UserModified); " +
                            "select @@identity as IdentityNo";

                sqlCommand.CommandText = String.Format(sqlQuery, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                databaseConnection.Open();
                SqlDataReader readerData = sqlCommand.ExecuteReader();

                if (readerData.HasRows == true)
                {
                    readerData.Read();
                    newLinkID = readerData["IdentityNo"].ToString();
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
            return newLinkID;
        }
        #endregion
        #endregion FileLink-methods
        #endregion
        #region Formatting Methods

        /// <summary>
        /// Maps a table's display name, as shown in the combo box, to its database name by scanning
        /// mainDatabaseTable; the first matching ShowName wins. "" maps to "",
        /// strStandard_TextDocument maps to "TextDocument", and an unknown name gives "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            // This method take the name of table that is selected in combo box and return the name of database table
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
        /// Inverse of GetDatabaseTableFromName: a database table name gives its display name,
        /// "TextDocument" gives strStandard_TextDocument, and anything unmatched gives "?".
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            // This method take the name of database table and return the name of user table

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
        /// Encodes the selection alignment as Left = 0, Center = 1, Right = 2; any other value also
        /// gives 0. SetAlignmentFromInt reverses this mapping.
        /// </summary>
        private int GetAlignmentAsInt(RichTextBox richTextBox)
        {
            // This method simply converts alignment to int

            if (richTextBox.SelectionAlignment == HorizontalAlignment.Left)
            {
                return 0;
            }

            if (richTextBox.SelectionAlignment == HorizontalAlignment.Center)
            {
                return 1;
            }

            if (richTextBox.SelectionAlignment == HorizontalAlignment.Right)
            {
                return 2;
            }

            return 0;
        }

        /// <summary>
        /// Decodes 0, 1 and 2 back to Left, Center and Right; any other number becomes Left, so a
        /// stored value out of range still yields usable alignment.
        /// </summary>
        private HorizontalAlignment SetAlignmentFromInt(int value)
        {
            // This method simply converts int to alignment

            if (value == 0)
            {
                return HorizontalAlignment.Left;
            }

            if (value == 1)
            {
                return HorizontalAlignment.Center;
            }

            if (value == 2)
            {
                return HorizontalAlignment.Right;
            }

            return HorizontalAlignment.Left;
        }

        /// <summary>
        /// Color.FromArgb throws when any component lies outside 0–255; in that case the values are
        /// logged and Black is returned, so (255, 300, 0, 0) gives Black.
        /// </summary>
        private Color GetColorFromArgb(int A, int R, int G, int B)
        {
            // This is a simple method that returns a color from four integers

            Color localColor = new Color();
            try
            {
                localColor = Color.FromArgb(A, R, G, B);
            }
            catch (Exception ex)
            {
                DateTime rightNow1 = DateTime.Now;
                SaveErrorLogEntry(rightNow1, "Error when converting int (" + A.ToString() + "," + R.ToString() + "," + G.ToString() + "," + B.ToString() + ") to color.", ex.Message);
                localColor = Color.Black;
            }

            return localColor;
        }

        /// <summary>
        /// Serialises a font with FontConverter's invariant form, e.g. "Arial, 10pt". A conversion
        /// error is logged and yields "". Results longer than 200 characters are cut to 200.
        /// </summary>
        private string GetStringFromFont(Font font)
        {
            // This is a simple method that returns a string from a font

            string returnString;
            FontConverter converter = new FontConverter();

            returnString = "";
            try
            {
                returnString = converter.ConvertToInvariantString(font);
            }
            catch (Exception ex)
            {
                DateTime rightNow1 = DateTime.Now;
                SaveErrorLogEntry(rightNow1, "Error when converting font to string.", ex.Message);
            }

            // A string cut at 200 characters may no longer parse, in which case GetFontFromString
            // falls back to the default font.
            if (returnString.Length > 200)
            {
                returnString = returnString.Substring(0, 200);
            }
            return returnString;
        }

        /// <summary>
        /// Parses a string produced by GetStringFromFont; any parse exception is logged and the
        /// system default font is returned instead.
        /// </summary>
        private Font GetFontFromString(string str)
        {
            // This is a simple method that returns a font from a string

            Font returnFont;
            FontConverter converter = new FontConverter();

            returnFont = null;
            try
            {
                returnFont = (Font)converter.ConvertFromInvariantString(str);
            }
            catch (Exception ex)
            {
                DateTime rightNow1 = DateTime.Now;
                SaveErrorLogEntry(rightNow1, "Error when converting string (" + str + ") to font.", ex.Message);
                return SystemFonts.DefaultFont;
            }
            return returnFont;
        }
        #endregion
        #region Events
        /// <summary>
        /// Load can fire again on a form that was hidden and shown, so boolLoadFinished limits the
        /// setup to the first load.
        /// </summary>
        private void PrintLabel_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// One-time setup: it sets the flag first, prepares the preview form and its localized
        /// title, allocates the per-row arrays, resets the start position, then loads, sizes and
        /// checks the form.
        /// </summary>
        private void LoadAtFirstRun()
        {
            // This method is run only the first time the form is loaded

            boolLoadFinished = true;
            DeclareCommonParameters();
            formOpen = false;
            strSavedDocumentSize = "";

            ImageViewerForm.boolLoadFinished = false;
            ImageViewerForm.mainDirectory = mainDirectory;
            if (selectedLanguage == "en")
            {
                ImageViewerForm.Text = "Preview";
            }
            else if (selectedLanguage == "no")
            {
                ImageViewerForm.Text = "Forhåndsvisning";
            }
            else if (selectedLanguage == "de")
            {
                ImageViewerForm.Text = "Eksempel";
            }
            else if (selectedLanguage == "fi")
            {
                ImageViewerForm.Text = "Esikatselu";
            }
            else
            {
                ImageViewerForm.Text = "Förhandsvisning";
            }

            // Each label has up to 10 text rows, and row texts are kept for up to 1000 labels, so
            // allLabelRowText is 1000 by 10.
            arrayLabelLength = 1000;
            RowVisible = new Boolean[10];
            RowText = new String[10];
            RowFont = new Font[10];
            RowTextPosition = new StringFormat[10];
            RowColor = new Color[10];
            allLabelRowText = new string[arrayLabelLength, 10];

            startX = 0;
            startY = 0;

            LoadPrintLabelForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
        }

        /// <summary>
        /// Runs on every activation. While the preview window is visible, focus is handed back to
        /// it. Otherwise the full setup runs only once per opening, because formOpen stays true
        /// until CloseForm clears it.
        /// </summary>
        private void PrintLabel_Activated(object sender, EventArgs e)
        {
            // This method is run everytime the form is Activated

            if (ImageViewerForm.Visible == true)
            {
                ImageViewerForm.Focus();
                return;
            }
            if (formOpen == true)
            {
                return;
            }
            // formOpen is set before the loads; if a server or user check below returns early, it
            // remains true, so later activations skip setup until the form is closed.
            formOpen = true;

            // Settings, server, connection and user are loaded first, because the database lookup
            // and the user check below depend on them.
            LoadFileSettings();
            LoadSettings();
            LoadCurrentServer();
            LoadCurrentConnection();
            LoadCurrentUser();
            if (GetDatabaseFromServer(this.currentConnectionName) != true)
            {
                NoConnectionToServerMessage();
                return;
            }

            if (LoadUserSettings(currentUserName, currentUserPassword) != true)
            {
                NoConnectionToServerMessage();
                return;
            }

            // Check authorization
            if (loggedInUser.CustomerRead == 0)
            {
                NoUserAccessMessage();
                CloseForm();
            }

            // The size list is rebuilt on each opening: "Custom" first, then every documentSize
            // name. A saved size is applied once and then cleared; otherwise the previous text is
            // kept, and an empty result falls back to "A4".
            string oldString = comboBoxDocumentSize.Text;
            comboBoxDocumentSize.Items.Clear();
            comboBoxDocumentSize.Items.Add(strStandard_Custom);
            for (int i = 0; i < documentSize.Length; i++)
            {
                comboBoxDocumentSize.Items.Add(documentSize[i].Name);
            }
            if (strSavedDocumentSize != "")
            {
                comboBoxDocumentSize.Text = strSavedDocumentSize;
                strSavedDocumentSize = "";
            }
            else
            {
                comboBoxDocumentSize.Text = oldString;
            }

            if (comboBoxDocumentSize.Text == "")
            {
                comboBoxDocumentSize.Text = "A4";
            }
            // Runs after the combo box text is final, so the size fields match the chosen entry.
            UpdateDocumentSizeFromComboBox();

            // Only empty boxes get defaults: 3 labels across and 8 down (24 per sheet), and all
            // margins 0. Values the user entered are kept between openings.
            if (textBoxNumberOfLabelsX.Text.Trim() == "")
            {
                textBoxNumberOfLabelsX.Text = "3";
            }
            if (textBoxNumberOfLabelsY.Text.Trim() == "")
            {
                textBoxNumberOfLabelsY.Text = "8";
            }
            if (textBoxDocumentMarginXLeft.Text.Trim() == "")
            {
                textBoxDocumentMarginXLeft.Text = "0";
            }
            if (textBoxDocumentMarginXRight.Text.Trim() == "")
            {
                textBoxDocumentMarginXRight.Text = "0";
            }
            if (textBoxDocumentMarginYUpper.Text.Trim() == "")
            {
                textBoxDocumentMarginYUpper.Text = "0";
            }
            if (textBoxDocumentMarginYLower.Text.Trim() == "")
            {
                textBoxDocumentMarginYLower.Text = "0";
            }
            if (textBoxLabelMarginXLeft.Text.Trim() == "")
            {
                textBoxLabelMarginXLeft.Text = "0";
            }
            if (textBoxLabelMarginXRight.Text.Trim() == "")
            {
                textBoxLabelMarginXRight.Text = "0";
            }
            if (textBoxLabelMarginYUpper.Text.Trim() == "")
            {
                textBoxLabelMarginYUpper.Text = "0";
            }
            if (textBoxLabelMarginYLower.Text.Trim() == "")
            {
                textBoxLabelMarginYLower.Text = "0";
            }
            // The start position is always reset to the first column and row on each opening,
            // unlike the grid and margin values.
            textBoxStartX.Text = "1";
            textBoxStartY.Text = "1";

            // Recalculates only after every input box holds a value, so the calculation does not
            // see empty fields.
            RecalculateLabelsAndSheets();

            ValidateForm();
            textBoxMaxTextLength.Enabled = checkBoxMaxTextLength.Checked;

            ProcessStop();
        }

        /// <summary>
        /// A user close is cancelled and the form is only hidden, so the same instance and its
        /// state are reused next time. Other close reasons go ahead, but CloseForm still saves
        /// first.
        /// </summary>
        private void PrintLabel_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Saves the form settings, then clears formOpen so the next activation reloads everything,
        /// and hides the window.
        /// </summary>
        void CloseForm()
        {
            SavePrintLabelForm();
            formOpen = false;
            this.Visible = false;
        }

        #endregion
        #endregion
    }
}
