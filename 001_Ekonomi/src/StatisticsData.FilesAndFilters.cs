/*
 * Copies fee posts to bills, keeps stock quantities in step with order amounts, counts active
 * rows, stores and fetches files held in the database, and expands date placeholders in text; it
 * also holds the form's first-load setup and some filter check-box handlers. Each database method
 * gets its connection from ConnectToDatabase(databaseConnection2), opens it just before executing,
 * and closes it in a finally block, so no connection stays open between calls. SQL errors go to
 * SqlExceptionError, and the method then returns its failure value ("", 0, -1 or false). Files are
 * stored in two steps, a binary insert and then a metadata update keyed by the new identity. The
 * fetch methods write the bytes to disk through SaveFileFromByteArray.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class StatisticsData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the first active FeePost row matching searchString and inserts a copy that belongs
        /// to newBillID. The copy gets a fresh post number, BillRemindID -1, BillFee False and the
        /// current time as created/modified stamps. If nothing matches or the read fails, nothing
        /// is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string text = "";
            string text2 = "";
            string text3 = "";
            string text4 = "";
            string text5 = "";
            string text6 = "";
            string text8 = "";
            // The new post number is fetched before the search, so it is taken even when no row
            // matches and the method returns early.
            string text7 = GetNewPostNumber();
            string commandText = "";
            DateTime now = DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                commandText = "";
                // searchString is appended right after the Active test with nothing in between, so
                // it must start with its own connector, for example " AND FeePost.OrderFeeID = 5".
                commandText = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // With no matching row the method returns here; the finally block still closes the
                // connection.
                if (!sqlDataReader.HasRows)
                {
                    return;
                }
                // Only the first row is read, so when several fee posts match, only one is copied.
                sqlDataReader.Read();
                text = sqlDataReader["OrderFeeID"].ToString();
                text2 = sqlDataReader["TemplateFeeID"].ToString();
                text3 = sqlDataReader["Price"].ToString();
                text4 = sqlDataReader["VatText"].ToString();
                text5 = sqlDataReader["VatPercent"].ToString();
                text6 = sqlDataReader["Description"].ToString();
                text8 = sqlDataReader["BillDate"].ToString();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }
            now = DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                commandText = "";
                commandText = string.Concat(new string[]
				{
					"INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('",
					"True', ",
					"@billID",
					", '",
					"-1",
					"', ",
					"@orderFeeID",
					", ",
					"@templateFeeID",
					", ",
					"@number",
					", ",
					"@price",
					", ",
					"@vatText",
					", ",
					"@vatPercent",
					", ",
					"@description",
					", '",
					"False",
					"', ",
					"@billDate",
					", '",
					ConvertToSqlDateTime(now),
					"', '",
					ConvertToSqlDateTime(now),
					"', ",
					"@userCreated",
					", ",
					"@userModified",
					")"
				});
                // The INSERT text has no {0} items, so the Format call with Name leaves it
                // unchanged.
                sqlCommand2.CommandText = string.Format(commandText, Name);
                sqlCommand2.Parameters.AddWithValue("@billID", newBillID);
                sqlCommand2.Parameters.AddWithValue("@orderFeeID", text);
                sqlCommand2.Parameters.AddWithValue("@templateFeeID", text2);
                sqlCommand2.Parameters.AddWithValue("@number", text7);
                // Price and VAT percent come back as culture-formatted strings; replacing the
                // comma gives the SQL decimal form, so "12,50" is sent as "12.50".
                sqlCommand2.Parameters.AddWithValue("@price", text3.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@vatText", text4);
                sqlCommand2.Parameters.AddWithValue("@vatPercent", text5.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@description", text6);
                // BillDate is passed as the string the reader produced, so its format follows the
                // current culture's DateTime.ToString.
                sqlCommand2.Parameters.AddWithValue("@billDate", text8);
                sqlCommand2.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                sqlCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException ex2)
            {
                SqlExceptionError(ex2);
            }
            finally
            {
                sqlConnection2.Close();
            }
        }
        /// <summary>
        /// Sets every Stock row's Quantity to the negated Amount of its linked OrderService
        /// wherever the two differ, and returns how many rows changed. For example, Amount 5 with
        /// Quantity -3 becomes -5, while Amount 5 with Quantity -5 is left alone. Returns 0 on an
        /// SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            int result = 0;
            string commandText = "";
            DateTime now = DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                commandText = "";
                // The "!=" test limits the update to rows that are out of step, so the affected
                // count only includes real corrections and DateModified only moves on those rows.
                commandText = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(now) + "', UserModified = @userModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                sqlConnection2.Open();
                result = sqlCommand.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // A log entry is written only when at least one row changed; "-1" is passed as the row
            // id because the update covers many rows.
            if (result > 0)
            {
                InsertLogEntry(StatisticsData.SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return result;
        }
        /// <summary>
        /// Counts active rows in a table whose key column is the table name plus "ID". Returns 0
        /// when the reader has no row and -1 on an SQL error, so callers can tell an error apart
        /// from an empty table.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string commandText = "";
            long result = 0L;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                commandText = "";
                // For table "Bill" this builds: SELECT COUNT (BillID) AS 'COUNT' FROM Bill WHERE
                // Active = 'True'. The table name goes into the text directly, so it must be an
                // exact table name.
                commandText = string.Concat(new string[]
				{
					"SELECT COUNT (",
					table,
					"ID) AS 'COUNT' FROM ",
					table,
					" WHERE Active = 'True'"
				});
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return -1L;
            }
            finally
            {
                sqlConnection2.Close();
            }
            return result;
        }
        /// <summary>
        /// Stores a file from disk in FileTable and returns the new FileTableID as a string, or ""
        /// when the path is not an existing file or a database step fails. The bytes are inserted
        /// first and the identity is read back. A second statement then fills in customer, table
        /// link, name, extension and audit fields on that row.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // A blank display name falls back to the file part of the path, so "C:\docs\a.pdf" is
            // stored as "a.pdf" with extension ".pdf".
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // A missing path is reported to the user in the selected language; a directory gets
            // its own warning before the generic invalid-file error.
            if (!File.Exists(fullPath))
            {
                string text;
                // The localized message texts are chosen by language code, with Swedish as the
                // fallback for any other code.
                if (Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en")
                    {
                        text = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        text = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    MessageBox.Show(text, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
                if (selectedLanguage == "en")
                {
                    text = "'" + fullPath + "' is an invalid file.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else
                {
                    text = "'" + fullPath + "' är en ogiltig fil.";
                }
                MessageBox.Show(text, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string text2 = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                // @@identity returns the last identity made on this connection in this batch,
                // which is why the SELECT shares the INSERT's command text.
                commandText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = commandText;
                // Size -1 makes the parameter varbinary(max). The whole file is read into memory
                // in one call.
                sqlCommand.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text2 = sqlDataReader["IdentityNo"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            // The second step reuses the same connection object, reopened here after the first
            // finally closed it.
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand2 = new System.Data.SqlClient.SqlCommand();
                sqlCommand2.Connection = sqlConnection2;
                sqlCommand2.CommandType = System.Data.CommandType.Text;
                DateTime now = DateTime.Now;
                DateTime value = now;
                string commandText2 = "";
                // File name and extension are cut to 100 and 9 characters by ProperSqlString and
                // written into the text; the other values go in as parameters. The row is found by
                // the identity from the first step.
                commandText2 = string.Concat(new string[]
				{
					"UPDATE FileTable SET Active = 'True', CustomerID = ",
					"@customerID",
					", TableName = ",
					"@tableName",
					", TableID = ",
					"@tableID",
					", FileName = '",
					ProperSqlString(fileNameOnly, 100),
					"', FileExtension = '",
					ProperSqlString(Path.GetExtension(fileNameOnly), 9),
					"', Comment = '",
					"",
					"', DateCreated = '",
					ConvertToSqlDateTime(now),
					"', DateModified = '",
					ConvertToSqlDateTime(now),
					"', UserCreated = ",
					"@userCreated",
					", UserModified = ",
					"@userModified",
					" WHERE FileTableID = '",
					text2,
					"'"
				});
                sqlCommand2.CommandText = commandText2;
                sqlCommand2.Parameters.AddWithValue("@customerID", customerID);
                sqlCommand2.Parameters.AddWithValue("@tableName", tableName);
                sqlCommand2.Parameters.AddWithValue("@tableID", tableId);
                sqlCommand2.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                sqlCommand2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                sqlConnection2.Open();
                int num = sqlCommand2.ExecuteNonQuery();
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            // A failure in the update step returns "", but the binary row from the first step is
            // already stored.
            return text2;
        }
        /// <summary>
        /// Uses the name taken from the path as the stored file name.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }
        /// <summary>
        /// Finds an active stored file by name, optionally narrowed by customer and by table link,
        /// and writes its bytes to fileName. Returns true only when a row was found and the file
        /// was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool result = true;
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            byte[] array = null;
            string text = "";
            string text2 = text;
            string text3 = text;
            // An empty customerID leaves out the customer filter; text is the empty string used as
            // the "no filter" marker.
            if (customerID != text)
            {
                text2 = " AND CustomerID = @customerID";
            }
            // The table filter is added only when both tableName and tableID are given; if just
            // one is set, neither is used.
            if (tableName != "" && tableID != "")
            {
                text3 = " AND TableName = @tableName AND TableID = @tableID";
            }
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string commandText = "";
                commandText = string.Concat(new string[]
				{
					"SELECT FileBinary FROM FileTable WHERE Active = 'True'",
					text2,
					text3,
					" AND FileName = @fileName"
				});
                sqlCommand.CommandText = string.Format(commandText, Name);
                // Parameters are added only for the filters that were put into the text, so each
                // filter's text and its parameters stay in step.
                if (text2 != text)
                {
                    sqlCommand.Parameters.AddWithValue("@customerID", customerID);
                }
                if (text3 != text)
                {
                    sqlCommand.Parameters.AddWithValue("@tableName", tableName);
                    sqlCommand.Parameters.AddWithValue("@tableID", tableID);
                }
                // Only the file-name part of fileName is matched, so a full target path like
                // "C:\out\a.pdf" is looked up as "a.pdf".
                sqlCommand.Parameters.AddWithValue("@fileName", Path.GetFileName(fileName));
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // If several rows match, the first one read is used; with no rows the byte array
                // stays null.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    array = (byte[])sqlDataReader["FileBinary"];
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                array = null;
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // This evaluates to the value SaveFileFromByteArray returned: false stays false and
            // true becomes true. A null array from a missing row therefore gives false.
            bool failed = false;
            bool saved = SaveFileFromByteArray(array, fileName);
            result = failed;
            if (saved == result)
            {
                result = saved;
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Same lookup with no customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /// <summary>
        /// Fetches a stored file by its FileTableID and writes it to fileName. Returns false on an
        /// SQL error, when no row exists, or when writing fails.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool result = true;
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            byte[] array = null;
            string commandText = "";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                commandText = "";
                commandText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @fileTableID";
                sqlCommand.CommandText = string.Format(commandText, Name);
                sqlCommand.Parameters.AddWithValue("@fileTableID", id);
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    array = (byte[])sqlDataReader["FileBinary"];
                }
                else
                {
                    // A missing row is written to the error log; the null array then makes
                    // SaveFileFromByteArray return false.
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                array = null;
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // As in the other overload, the result equals the save result.
            bool failed = false;
            bool saved = SaveFileFromByteArray(array, fileName);
            result = failed;
            if (saved == result)
            {
                result = saved;
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Writes the bytes to fileName, creating or overwriting it. Returns false for a null array
        /// without touching the disk. Any exception while writing is logged and also returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                bool result;
                try
                {
                    FileStream fileStream;
                    (fileStream = new FileStream(fileName, FileMode.Create)).Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                    result = true;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, "Could not create the file fetched from database.", ex.Message);
                    result = false;
                }
                return result;
            }
            return false;
        }
        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime formatted in the current
        /// culture. Each token with NOW and its short twin give the same value, so %YEARNOW% and
        /// %YEAR% both become, for example, "2024". Month and day-of-year numbers are not
        /// zero-padded, so March gives "3".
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
            // No token is a prefix of another once the closing % is counted, so %DATE% never
            // matches inside %DATETIME% and the order of these replacements does not change the
            // result.
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            year = dateTime.Year;
            text = text.Replace("%YEAR%", year.ToString());
            month = dateTime.Month;
            text = text.Replace("%MONTH%", month.ToString());
            int dayOfYear = dateTime.DayOfYear;
            text = text.Replace("%DAYOFYEAR%", dayOfYear.ToString());
            // Month and day names come from the current thread culture, so the same date yields
            // different words under different cultures.
            DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
            return text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
        }
        /// <summary>
        /// Uses the current local time as the date.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime now = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, now);
        }
        /// <summary>
        /// Records a file path as a FileLink row for a customer and table entry, and returns the
        /// new FileLinkID. An empty path returns "" without touching the database, and so does an
        /// SQL error.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string commandText = "";
            string text = "";
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                DateTime now = DateTime.Now;
                DateTime value = now;
                string commandText2 = "";
                // The identity SELECT shares the batch with the INSERT, so the reader's first row
                // holds the new link's id.
                commandText2 = string.Concat(new string[]
				{
					"INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('",
					"True", "', ",
					"@customerID", ", ",
					"@tableName", ", ",
					"@tableID", ", ",
					"@path", ", '",
					"", "', '",
					ConvertToSqlDateTime(now), "', '",
					ConvertToSqlDateTime(now), "', ",
					"@userCreated", ", ",
					"@userModified", "); select @@identity as IdentityNo"
				});
                sqlCommand.CommandText = string.Format(commandText2, Name);
                sqlCommand.Parameters.AddWithValue("@customerID", customerID);
                sqlCommand.Parameters.AddWithValue("@tableName", tableName);
                sqlCommand.Parameters.AddWithValue("@tableID", tableID);
                sqlCommand.Parameters.AddWithValue("@path", path);
                sqlCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                sqlCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                sqlConnection2.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader["IdentityNo"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            return text;
        }
        /// <summary>
        /// Maps a display name to its database table name through mainDatabaseTable. The
        /// text-document name is handled first, "" maps to "", and an unknown name gives "?".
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
            // The first entry whose ShowName matches wins, so duplicate display names always
            // resolve to the earliest table.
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
        /// Reverse of GetDatabaseTableFromName: maps a table name to its display name, giving ""
        /// for "" and "?" when no entry matches.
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
        /// The boolLoadFinished flag makes LoadAtFirstRun run once, even if Load fires again.
        /// </summary>
        private void StatisticsData_Load(object sender, System.EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }
        /// <summary>
        /// Sets up the form's fixed data the first time it loads: localized period and data-type
        /// texts, the transaction type list, grid column indexes and the decimal separator. It then
        /// passes scaling and language settings to every statistics view, makes sure profile
        /// exists, and loads and lays out the form.
        /// </summary>
        private void LoadAtFirstRun()
        {
            bool flag = true;
            // The flag is set first, so a Load event raised during the setup below does not start
            // it again.
            boolLoadFinished = true;
            DeclareCommonParameters();
            // Four period units in fixed order days, weeks, months, years; code that reads
            // strPeriod by index depends on this order.
            strPeriod = new string[]
			{
				"",
				"",
				"",
				""
			};
            if (selectedLanguage == "en")
            {
                strPeriod[0] = "days";
                strPeriod[1] = "weeks";
                strPeriod[2] = "months";
                strPeriod[3] = "years";
            }
            else if (selectedLanguage == "no")
            {
                strPeriod[0] = "dager";
                strPeriod[1] = "uker";
                strPeriod[2] = "måneder";
                strPeriod[3] = "år";
            }
            else if (selectedLanguage == "de")
            {
                strPeriod[0] = "dage";
                strPeriod[1] = "uger";
                strPeriod[2] = "måneder";
                strPeriod[3] = "år";
            }
            else if (selectedLanguage == "fi")
            {
                strPeriod[0] = "päivää";
                strPeriod[1] = "viikkoa";
                strPeriod[2] = "kuukaudet";
                strPeriod[3] = "vuosi";
            }
            else
            {
                strPeriod[0] = "dagar";
                strPeriod[1] = "veckor";
                strPeriod[2] = "månader";
                strPeriod[3] = "år";
            }
            for (short num = 0; num < strPeriod.Length; num += 1)
            {
                comboBoxPeriod.Items.Add(strPeriod[(int)num]);
            }
            // Months, index 2, is the default period.
            comboBoxPeriod.Text = strPeriod[2];
            formOpen = false;
            currentProfile = -1;
            currentCollection = -1;
            transaction = new string[]
			{
				strStandard_Bill,
				strStandard_CreditBill,
				strStandard_Payment,
				strStandard_BillRemind
			};
            // The combo lists Bill, CreditBill, BillRemind, Payment, so its item index differs
            // from the transaction array index for the last two entries: combo index 2 is
            // transaction[3].
            comboBoxType.Items.Add(transaction[0]);
            comboBoxType.Items.Add(transaction[1]);
            comboBoxType.Items.Add(transaction[3]);
            comboBoxType.Items.Add(transaction[2]);
            ValidateComboBoxPeriod();
            // Seven data-type labels; index 0 is the generic "number of" label and 1 to 6 are the
            // specific measures.
            dataType = new string[]
			{
				"",
				"",
				"",
				"",
				"",
				"",
				""
			};
            if (selectedLanguage == "en")
            {
                dataType[0] = "Number of...";
                dataType[1] = "Number of invoices";
                dataType[2] = "Number of items";
                dataType[3] = "Amount";
                dataType[4] = "Amount (excl. VAT)";
                dataType[5] = "Amount (incl. VAT)";
                dataType[6] = "VAT";
            }
            else if (selectedLanguage == "no")
            {
                dataType[0] = "Antall";
                dataType[1] = "Antall fakturaer";
                dataType[2] = "Antall oppføringer";
                dataType[3] = "Beløp";
                dataType[4] = "Beløp (ekskl. MVA)";
                dataType[5] = "Beløp (inkl. MVA)";
                dataType[6] = "MVA";
            }
            else if (selectedLanguage == "de")
            {
                dataType[0] = "Antal";
                dataType[1] = "Antal fakturaer";
                dataType[2] = "Antal elementer";
                dataType[3] = "Beløb";
                dataType[4] = "Beløb (ekskl. moms)";
                dataType[5] = "Beløb (inkl. moms)";
                dataType[6] = "Moms";
            }
            else if (selectedLanguage == "fi")
            {
                dataType[0] = "Numero";
                dataType[1] = "Laskutusten määrä";
                dataType[2] = "kohteiden lukumäärä";
                dataType[3] = "Määrä";
                dataType[4] = "Määrä (ilman ALV)";
                dataType[5] = "Määrä (sis. ALV)";
                dataType[6] = "ALV";
            }
            else
            {
                dataType[0] = "Antal";
                dataType[1] = "Antal fakturor";
                dataType[2] = "Antal poster";
                dataType[3] = "Belopp";
                dataType[4] = "Belopp (exkl moms)";
                dataType[5] = "Belopp (inkl moms)";
                dataType[6] = "Moms";
            }
            checkBoxStrictPeriod.Enabled = false;
            // Fixed grid column positions 0 to 13; code that reads cells by these fields relies on
            // this layout.
            intColumnType = 0;
            intColumnChart = 1;
            intColumnCurrency = 2;
            intColumnData = 3;
            intColumnText = 4;
            intColumnNumber = 5;
            intColumnBilled = 6;
            intColumnPaid = 7;
            intColumnLastBill = 8;
            intColumnCollect = 9;
            intColumnTerminated = 10;
            intColumnAccounted = 11;
            intColumnVerified = 12;
            intColumnBillReference = 13;
            strDecimal = "";
            // Formats 1.2 in the current culture to find its decimal separator: "1,2" gives ","
            // and "1.2" gives ".". If the text has neither, strDecimal stays "".
            string text = Convert.ToString(1.2);
            if (text.Contains(",") == flag)
            {
                strDecimal = ",";
            }
            if (text.Contains(".") == flag)
            {
                strDecimal = ".";
            }
            short num2 = 0;
            // Every statistics view gets the same separator, scaling factors and language, so they
            // format and size like this form.
            while ((int)num2 < StatisticsTableViewForm.Length)
            {
                StatisticsTableViewForm[(int)num2].strDecimal = strDecimal;
                StatisticsTableViewForm[(int)num2].autoScaleRatioX = autoScaleRatioX;
                StatisticsTableViewForm[(int)num2].autoScaleRatioY = autoScaleRatioY;
                StatisticsTableViewForm[(int)num2].autoScaleExtraX = autoScaleExtraX;
                StatisticsTableViewForm[(int)num2].autoScaleExtraY = autoScaleExtraY;
                StatisticsTableViewForm[(int)num2].SetSelectedLanguage(selectedLanguage);
                num2 += 1;
            }
            UpdateChartComboBox();
            // An empty array lets later code loop over profiles without a null check.
            if (profile == null)
            {
                profile = new StatisticsData.Profile[0];
            }
            // Loading runs before the resize, and the value check runs last, on the filled and
            // sized form.
            LoadStatisticsDataForm();
            StatisticsDataResizeForm();
            CheckFormValues(this);
        }
        /// <summary>
        /// Redraws the chart and updates the charts only for views that are visible; hidden ones
        /// keep their old contents.
        /// </summary>
        private void StatisticsTableViewForm_buttonRefresh_Click(object sender, System.EventArgs e)
        {
            bool flag = true;
            short num = 0;
            while (num < StatisticsTableViewForm.Length)
            {
                if (StatisticsTableViewForm[(int)num].Visible == flag)
                {
                    RedrawChart(StatisticsTableViewForm[(int)num]);
                    StatisticsTableViewForm[(int)num].UpdateCharts();
                }
                num += 1;
            }
        }
        /// <summary>
        /// Billed Yes and Billed No are kept exclusive: checking one clears the other, though both
        /// may be clear at once.
        /// </summary>
        private void checkBoxBilledYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            // The Focused test limits the handler to the user's own click. Clearing the partner
            // box raises its handler too, but that box has no focus, so
            // SetCurrentCollectionFromForm runs just once per click.
            if (checkBoxBilledYes.Focused == flag)
            {
                if (checkBoxBilledYes.Checked == flag)
                {
                    checkBoxBilledNo.Checked = false;
                }
                // It also runs when the user unchecks the box, so the current collection follows
                // every state change.
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Same exclusive Yes/No rule for the Paid filter, acting only when this box has focus.
        /// </summary>
        private void checkBoxPaidYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxPaidYes.Focused == flag)
            {
                if (checkBoxPaidYes.Checked == flag)
                {
                    checkBoxPaidNo.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Same exclusive Yes/No rule for the LastBill filter.
        /// </summary>
        private void checkBoxLastBillYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxLastBillYes.Focused == flag)
            {
                if (checkBoxLastBillYes.Checked == flag)
                {
                    checkBoxLastBillNo.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Same exclusive Yes/No rule for the Collect filter.
        /// </summary>
        private void checkBoxCollectYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxCollectYes.Focused == flag)
            {
                if (checkBoxCollectYes.Checked == flag)
                {
                    checkBoxCollectNo.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Same exclusive Yes/No rule for the Terminated filter.
        /// </summary>
        private void checkBoxTerminatedYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxTerminatedYes.Focused == flag)
            {
                if (checkBoxTerminatedYes.Checked == flag)
                {
                    checkBoxTerminatedNo.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Same exclusive Yes/No rule for the Accounted filter.
        /// </summary>
        private void checkBoxAccountedYes_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxAccountedYes.Focused == flag)
            {
                if (checkBoxAccountedYes.Checked == flag)
                {
                    checkBoxAccountedNo.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Mirror of the Billed Yes handler: checking No clears Yes, and only a focused click
        /// updates the collection.
        /// </summary>
        private void checkBoxBilledNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxBilledNo.Focused == flag)
            {
                if (checkBoxBilledNo.Checked == flag)
                {
                    checkBoxBilledYes.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
        /// <summary>
        /// Mirror of the Paid Yes handler, with the same focus test and mutual clearing.
        /// </summary>
        private void checkBoxPaidNo_CheckedChanged(object sender, System.EventArgs e)
        {
            bool flag = true;
            if (checkBoxPaidNo.Focused == flag)
            {
                if (checkBoxPaidNo.Checked == flag)
                {
                    checkBoxPaidYes.Checked = false;
                }
                SetCurrentCollectionFromForm();
            }
        }
    }
}
