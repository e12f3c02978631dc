/*
 * Gives the Bill form its helpers for database rows, stored files, date placeholders and a
 * progress "wait" form. Each database method gets its own connection from
 * ConnectToDatabase(databaseConnection2), runs one command, closes the connection in a finally
 * block, and on SqlException calls SqlExceptionError and returns a sentinel value ("", 0, -1 or
 * false) instead of throwing. A file is stored in two steps: its bytes are inserted and the new
 * identity read back, then that row's metadata is filled in. The wait form is driven by
 * WaitFormShow, WaitFormUpdate and WaitFormHide. TryToConnect retries through SqlConnectionError
 * and WaitFormPause, and keeps its count in the shared connectionAttempt field.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Data.SqlClient;
using System.IO;
using System.Security.Permissions;
using System.Management;
using BarcodeLib;
using System.Globalization;

namespace Ekonomi
{
    public partial class Bill : System.Windows.Forms.Form
    {

        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new active FeePost
        /// row that belongs to newBillID and gets a fresh post number. searchString is appended
        /// directly after the Active condition, so it must start with its own connector, e.g. " AND
        /// FeePost.BillID = 12". If no row matches, nothing is inserted and the method returns
        /// quietly.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            // The post number is taken before any query runs, so one is drawn even when no row is
            // found and nothing is copied.
            string newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = connection;
                sqlCommandSelect.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                sqlStatement = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                // String.Format runs over the whole statement, including searchString, so any
                // brace in searchString is read as a format item and throws FormatException, which
                // the SqlException handler does not catch.
                sqlCommandSelect.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();
                SqlDataReader sqlDataReaderRowsSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderRowsSelect.HasRows)
                {
                    // Only the first row is read even if several match. Each column goes through
                    // ToString, so a NULL column becomes "".
                    sqlDataReaderRowsSelect.Read();
                    orderFeeID = sqlDataReaderRowsSelect["OrderFeeID"].ToString();
                    templateFeeID = sqlDataReaderRowsSelect["TemplateFeeID"].ToString();
                    price = sqlDataReaderRowsSelect["Price"].ToString();
                    vatText = sqlDataReaderRowsSelect["VatText"].ToString();
                    vatPercent = sqlDataReaderRowsSelect["VatPercent"].ToString();
                    description = sqlDataReaderRowsSelect["Description"].ToString();
                    billDate = sqlDataReaderRowsSelect["BillDate"].ToString();
                }
                else
                {
                    // Returning here still runs the finally block, which closes the connection.
                    return;
                }
            }
            catch (SqlException Se)
            {
                SqlExceptionError(Se);
                return;
            }
            finally
            {
                connection.Close();
            }//END TRY


            // One timestamp is used for both DateCreated and DateModified, so the two are equal on
            // the new row.
            DateTime timeNow = DateTime.Now;
            try
            {
                SqlCommand sqlCommandInsertValues = new SqlCommand();
                sqlCommandInsertValues.Connection = connection;
                sqlCommandInsertValues.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                // Active, BillRemindID (-1) and BillFee (False) are fixed literals. All copied
                // values and the new bill and number come in as parameters.
                sqlStatement = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNow) + "', @UserCreated, @UserModified)";
                sqlCommandInsertValues.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                sqlCommandInsertValues.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                sqlCommandInsertValues.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Price and VAT percent come back as culture-formatted text, so a comma decimal is
                // turned into a dot, e.g. "125,50" becomes "125.50", before SQL Server converts
                // the value.
                sqlCommandInsertValues.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommandInsertValues.Parameters.AddWithValue("@VatText", vatText);
                sqlCommandInsertValues.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommandInsertValues.Parameters.AddWithValue("@Description", description);
                sqlCommandInsertValues.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommandInsertValues.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlCommandInsertValues.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();

                // The insert is run through ExecuteReader. No result is read from it.
                SqlDataReader sqlDataReaderRowsInsert = sqlCommandInsertValues.ExecuteReader();
            }
            catch (SqlException Me)
            {
                // A failed insert is only reported. The caller gets no return value and cannot
                // tell that the copy failed.
                SqlExceptionError(Me);
            }
            finally
            {
                connection.Close();
            }//END TRY
        }

        /// <summary>
        /// Sets the Quantity of every Stock row linked to an OrderService row to minus that order's
        /// Amount. Rows that already hold that value are skipped, so the return value counts only
        /// real changes: with Amount 3 and Quantity 0 the row becomes -3, and a second call returns
        /// 0.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            int amountAffected = 0;
            DateTime timeNow = DateTime.Now;
            try
            {
                SqlCommand sqlCommandInsertValues = new SqlCommand();
                sqlCommandInsertValues.Connection = connection;
                sqlCommandInsertValues.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                sqlStatement = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(timeNow) + "', UserModified = @UserModified " + " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                sqlCommandInsertValues.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCommandInsertValues.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();

                amountAffected = sqlCommandInsertValues.ExecuteNonQuery();
            }
            catch (SqlException Me)
            {
                SqlExceptionError(Me);
                // A database error also returns 0, the same value as "nothing needed syncing".
                return 0;
            }
            finally
            {
                connection.Close();
            }//END TRY

            // One log entry covers the whole multi-row update. "-1" stands in the row-id position
            // because no single Stock row is meant.
            if (amountAffected > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return amountAffected;
        }

        /// <summary>
        /// Counts the active rows in a table. The table must have a key column named after the
        /// table plus "ID" and an Active column, e.g. "Customer" counts CustomerID in Customer.
        /// Returns -1 on a database error, so callers must tell -1 apart from a real count of 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            long nr = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                // The table name is concatenated into the SQL text, so it must be an exact table
                // name taken from the program's own list.
                sqlStatement = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // COUNT without GROUP BY always yields one row, so the read here normally happens
                // and an empty table gives 0.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    nr = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException Se)
            {
                SqlExceptionError(Se);
                return -1;
            }
            finally
            {
                connection.Close();
            }//END TRY

            return nr;
        }

        /// <summary>
        /// Stores a file's bytes in FileTable, links the row to a customer and to a record
        /// (tableName/tableId), and returns the new FileTableID as text, or "" on any failure.
        /// fileNameOnly must not be null because it is trimmed at once. A blank name is taken from
        /// the path, e.g. "C:\docs\a.pdf" gives "a.pdf".
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            if (fileNameOnly.Trim() == "") fileNameOnly = System.IO.Path.GetFileName(fullPath);

            // A path that names a directory gets its own warning. Any other missing path gets an
            // error. Both messages follow selectedLanguage, with Swedish as the fallback, and both
            // end the method before the database is touched.
            if (!System.IO.File.Exists(fullPath))
            {
                if (System.IO.Directory.Exists(fullPath))
                {
                    String sTemp;
                    if (selectedLanguage == "en") sTemp = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    else if (selectedLanguage == "no") sTemp = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    else if (selectedLanguage == "de") sTemp = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    else if (selectedLanguage == "fi") sTemp = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    else sTemp = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    MessageBox.Show(sTemp, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    String sTemp;
                    if (selectedLanguage == "en") sTemp = "'" + fullPath + "' is an invalid file.";
                    else if (selectedLanguage == "no") sTemp = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "de") sTemp = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "fi") sTemp = "'" + fullPath + "' on virheellinen tiedosto.";
                    else sTemp = "'" + fullPath + "' är en ogiltig fil.";
                    MessageBox.Show(sTemp, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return ""; //File does not exist.
            }


            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string fileTableID = "";
            // This changes the shared databaseConnection2 object, so the value stays in place
            // after the method returns.
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                // 1
                SqlCommand sqlCommandInsertValues = new SqlCommand();
                sqlCommandInsertValues.Connection = connection;
                sqlCommandInsertValues.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                // Step 1 inserts only the bytes. The SELECT in the same batch returns @@identity,
                // the last identity value made on this connection, which is the new row's key.
                sqlStatement = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                sqlCommandInsertValues.CommandText = sqlStatement;
                // Size -1 maps to varbinary(max). The whole file is read into memory before it is
                // sent.
                sqlCommandInsertValues.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                connection.Open();

                SqlDataReader sqlDataReaderRowsInsert = sqlCommandInsertValues.ExecuteReader();
                if (sqlDataReaderRowsInsert.HasRows)
                {
                    sqlDataReaderRowsInsert.Read();
                    // If no row comes back, fileTableID stays "" and step 2 updates nothing.
                    fileTableID = sqlDataReaderRowsInsert["IdentityNo"].ToString();
                }
            }
            catch (SqlException Me)
            {
                SqlExceptionError(Me);
                return "";
            }
            finally
            {
                connection.Close();
            }//END TRY

            // Step 2 reopens the same connection object, which was closed in step 1's finally
            // block, and fills in the metadata on the row created in step 1.
            try
            {
                // 2
                SqlCommand sqlCommandUpdateValues = new SqlCommand();
                sqlCommandUpdateValues.Connection = connection;
                sqlCommandUpdateValues.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                DateTime timeWhenFileEnterdDB = DateTime.Now;
                DateTime timeWhenFileEnterdDB2 = timeWhenFileEnterdDB;

                // FileName and FileExtension are passed through ProperSqlString with limits of 100
                // and 9. GetExtension keeps the dot, so "a.pdf" stores ".pdf".
                sqlStatement = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = '" + ConvertToSqlDateTime(timeWhenFileEnterdDB) + "', DateModified = '" + ConvertToSqlDateTime(timeWhenFileEnterdDB2) + "', UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                sqlCommandUpdateValues.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommandUpdateValues.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommandUpdateValues.Parameters.AddWithValue("@TableID", tableId ?? "");
                sqlCommandUpdateValues.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommandUpdateValues.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlCommandUpdateValues.Parameters.AddWithValue("@FileTableID", fileTableID);

                sqlCommandUpdateValues.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();

                int iRowAffected = sqlCommandUpdateValues.ExecuteNonQuery();
            }
            catch (SqlException Me)
            {
                SqlExceptionError(Me);
                // If step 2 fails, the row from step 1 stays in FileTable with only its bytes set,
                // and the caller gets "".
                return "";
            }
            finally
            {
                connection.Close();
            }//END TRY

            return fileTableID;
        }

        /// <summary>
        /// Lets InsertFileIntoDatabase take the stored name from the path itself.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active stored file by name, optionally narrowed to a customer and to a linked
        /// record, and writes its bytes to fileName. The customer filter is used whenever
        /// customerID is not "", including null, which then filters on "". The record filter needs
        /// both tableName and tableID to be non-empty.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool success = true;

            string sqlSecondPart = "";

            if (customerID != "")
            {
                sqlSecondPart += " AND CustomerID = @CustomerID";
            }

            if (tableName != "" && tableID != "")
            {
                sqlSecondPart += " AND TableName = @TableName AND TableID = @TableID";
            }

            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);


            Byte[] fileBytes = null;

            try
            {
                // 2
                SqlCommand sqlCommandFetch = new SqlCommand();
                sqlCommandFetch.Connection = connection;
                sqlCommandFetch.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                sqlStatement = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + sqlSecondPart + " AND FileName = @FileName";

                if (customerID != "")
                {
                    sqlCommandFetch.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }

                if (tableName != "" && tableID != "")
                {
                    sqlCommandFetch.Parameters.AddWithValue("@TableName", tableName ?? "");
                    sqlCommandFetch.Parameters.AddWithValue("@TableID", tableID ?? "");
                }

                // Only the name part of fileName is matched, so the caller can pass the full
                // target path: "C:\tmp\a.pdf" looks up "a.pdf" and writes it back to C:\tmp\a.pdf.
                sqlCommandFetch.Parameters.AddWithValue("@FileName", System.IO.Path.GetFileName(fileName) ?? "");

                sqlCommandFetch.CommandText = String.Format(sqlStatement, this.Name);

                connection.Open();
                SqlDataReader sqlDataReaderRowsFetch = sqlCommandFetch.ExecuteReader();
                // If several rows match, only the first returned is used. If none match, fileBytes
                // stays null and the save below returns false.
                if (sqlDataReaderRowsFetch.HasRows)
                {
                    sqlDataReaderRowsFetch.Read();
                    fileBytes = (Byte[])(sqlDataReaderRowsFetch["FileBinary"]);
                }
            }
            catch (SqlException Me)
            {
                SqlExceptionError(Me);
                fileBytes = null;
                return false;
            }
            finally
            {
                connection.Close();
            }//END TRY

            // Because success is true, this returns exactly what SaveFileFromByteArray returns.
            return !(SaveFileFromByteArray(fileBytes, fileName) == success) ? false : true;
        }

        /// <summary>
        /// Same lookup with no customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a stored file by its FileTableID and writes it to fileName. Unlike the name
        /// lookup, Active is not checked, so inactive rows are returned too.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool success = true;

            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            Byte[] fileBytes = null;

            try
            {
                SqlCommand sqlCommandFetch = new SqlCommand();
                sqlCommandFetch.Connection = connection;
                sqlCommandFetch.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                sqlStatement = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommandFetch.Parameters.AddWithValue("@FileTableID", id ?? "");

                sqlCommandFetch.CommandText = String.Format(sqlStatement, this.Name);

                connection.Open();
                SqlDataReader sqlDataReaderRowsFetch = sqlCommandFetch.ExecuteReader();
                if (sqlDataReaderRowsFetch.HasRows)
                {
                    sqlDataReaderRowsFetch.Read();
                    fileBytes = (Byte[])(sqlDataReaderRowsFetch["FileBinary"]);
                }
                else
                {
                    // A missing id is written to the error log. The null bytes then make the save
                    // below return false.
                    DateTime timeNow = DateTime.Now;
                    SaveErrorLogEntry(timeNow, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException Me)
            {
                SqlExceptionError(Me);
                fileBytes = null;
                return false;
            }
            finally
            {
                connection.Close();
            }//END TRY

            return !(SaveFileFromByteArray(fileBytes, fileName) == success) ? false : true;
        }

        /// <summary>
        /// Writes the bytes to fileName and returns true, or false when the array is null or the
        /// write throws. FileMode.Create replaces an existing file. A null array returns false
        /// without any log entry, while IO errors are logged with their message.
        /// </summary>
        private bool SaveFileFromByteArray(Byte[] byteArray, string fileName)
        {
            bool success = true;

            if (byteArray != null)
            {
                try
                {
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();

                    return success;
                }
                catch (Exception exc)
                {
                    DateTime timeNow = DateTime.Now;
                    SaveErrorLogEntry(timeNow, "Could not create the file fetched from database.", exc.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces %...% date tokens in text with parts of dateTime in the current culture. Every
        /// token carries % on both sides, so %DATE% never matches inside %DATENOW% or %DATETIME%,
        /// and the replace order does not matter. Each *NOW token gives the same value as its plain
        /// form. %MONTH% has no leading zero, so March gives "3".
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", (dateTime.Year).ToString());
            text = text.Replace("%MONTHNOW%", (dateTime.Month).ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", (dateTime.Year).ToString());
            text = text.Replace("%MONTH%", (dateTime.Month).ToString());
            text = text.Replace("%DAYOFYEAR%", (dateTime.DayOfYear).ToString());
            // Month and day names come from the current culture, so the same template gives
            // different words on machines with different language settings.
            DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Fills the date tokens using the local time at the moment of the call.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime timeNow = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, timeNow);
        }

        /// <summary>
        /// Records a path reference (not file content) against a customer and record in FileLink
        /// and returns the new row's identity, or "" on error. An empty path returns "" without a
        /// database call. A null path passes that check and is stored as "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "") return "";

            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string fileTableID = "";
            try
            {
                SqlCommand sqlCommandInsertValues = new SqlCommand();
                sqlCommandInsertValues.Connection = connection;
                sqlCommandInsertValues.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";
                DateTime timeNow = DateTime.Now;
                DateTime timeNow2 = timeNow;
                sqlStatement = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNow2) + "', @UserCreated, @UserModified); " + "select @@identity as IdentityNo";
                sqlCommandInsertValues.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@Path", path ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlCommandInsertValues.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();

                SqlDataReader sqlDataReaderRowsInsert = sqlCommandInsertValues.ExecuteReader();
                if (sqlDataReaderRowsInsert.HasRows)
                {
                    sqlDataReaderRowsInsert.Read();
                    fileTableID = sqlDataReaderRowsInsert["IdentityNo"].ToString();
                }
            }
            catch (SqlException Me)
            {
                SqlExceptionError(Me);
                return "";
            }
            finally
            {
                connection.Close();
            }//END TRY

            return fileTableID;
        }

        /// <summary>
        /// Turns a display name into its table name by linear search of mainDatabaseTable. The
        /// text-document name is matched first and maps to "TextDocument". If display names repeat,
        /// the first entry wins. Empty input gives "" and an unknown name gives "?", so callers can
        /// tell the two apart.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") return "";

            if (name == (strStandard_TextDocument)) return "TextDocument";

            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].ShowName == name) return (mainDatabaseTable[i].Name);
            }

            return "?";
        }

        /// <summary>
        /// Reverse of GetDatabaseTableFromName, with the same "" and "?" results.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") return "";

            if (table == "TextDocument") return strStandard_TextDocument;

            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].Name == table) return (mainDatabaseTable[i].ShowName);
            }

            return "?";
        }

        /// <summary>
        /// Advances the wait form's progress bar and optionally sets its title. In normal mode the
        /// bar moves by increment*1000. In millionBar mode it moves by the raw increment. The pause
        /// before and after is incr milliseconds, clamped to 1..50: normal increment 5 gives 5 ms
        /// twice and +5000, millionBar increment 20000 gives 20 ms twice and +20000.
        /// </summary>
        private void WaitFormUpdate(int increment, string text, bool millionBar)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            short incr;

            if (!millionBar) incr = (short)increment;
            else incr = (short)(increment / 1000);

            if (incr < 1) incr = 1;
            else if (incr > 50) incr = 50;
            Thread.Sleep(incr);

            if (!millionBar) WaitForm.IncrementProgressBar(increment * 1000);
            else WaitForm.IncrementProgressBar(increment);
            Thread.Sleep(incr);

            // An empty or null text keeps the current title.
            if (!string.IsNullOrEmpty(text)) WaitForm.Text = text;

            // Refresh repaints the form and bar at once instead of waiting for the message loop,
            // so progress shows while the calling code keeps the thread busy.
            WaitForm.Focus();
            WaitForm.Refresh();
            WaitForm.progressBar.Refresh();
        }

        private void WaitFormUpdate(int increment, string text)
        {
            WaitFormUpdate(increment, text, false);
        }

        /// <summary>
        /// Shows the wait form, with its cancel button shown only when cancelOption is true, and
        /// sets this form's cursor to busy.
        /// </summary>
        private void WaitFormShow(bool cancelOption)
        {
            if (cancelOption == true)
            {
                WaitForm.buttonCancel.Visible = true;
            }
            else
            {
                WaitForm.buttonCancel.Visible = false;
            }

            WaitForm.Show();
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        private void WaitFormShow()
        {
            WaitFormShow(false);
        }

        /// <summary>
        /// Hides the wait form and restores the cursor. Any exception still ends in a hide.
        /// </summary>
        private void WaitFormHide()
        {
            try
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;

                // When the form is visible, the bar gets a final +1500 step with repaints and
                // about 600 ms of pauses so it can be seen filling before it disappears. The bar
                // is reset only on this path, so the next show starts at zero.
                if (WaitForm.Visible == true)
                {
                    System.Threading.Thread.Sleep(200);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();
                    System.Threading.Thread.Sleep(100);
                    WaitForm.IncrementProgressBar(1500);
                    System.Threading.Thread.Sleep(100);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();
                    System.Threading.Thread.Sleep(200);

                    WaitForm.Hide();
                    WaitForm.Visible = false;
                    this.Cursor = System.Windows.Forms.Cursors.Default;

                    WaitForm.ResetProgressBar();
                }
                else
                {
                    WaitForm.Hide();
                    WaitForm.Visible = false;
                }
            }
            catch (Exception Ne)
            {
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

            // A last check in case the form is still visible: wait 500 ms and hide again.
            if (WaitForm.Visible == true)
            {
                Thread.Sleep(500);
                WaitForm.Hide();
                WaitForm.Visible = false;
            }
        }

        /// <summary>
        /// Shows a retry status on the wait form for connection attempt number attempt, with a
        /// longer pause each time: 0 gives 0.5 s, 1 and 2 give 2 s, 3 and 4 give 4 s. Above 4 it
        /// pauses 5 s and then shows an error box with the SQL message, captioned with the attempt
        /// number. The status texts are in Swedish.
        /// </summary>
        private void SqlConnectionError(SqlException e, short attempt, bool critical)
        {
            //Attempt to connect to SQL Server
            if (attempt == 0)
            {
                WaitFormPause(500, 0 + "" + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 1)
            {
                WaitFormPause(2000, 1 + "" + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 2)
            {
                WaitFormPause(2000, 2 + "" + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 3 || attempt == 4)
            {
                WaitFormPause(4000, attempt + "" + ": Provar att ansluta till databasen...");
            }
            else
            {
                string message = "";

                // A negative attempt also reaches this branch but skips the block, so the box then
                // shows an empty message.
                if (attempt > 4)
                {
                    WaitFormPause(5000, attempt + "" + ": Provar att ansluta till databasen...");
                    string description = e.Message;
                    // Error number 4064 gets its own longer wording. Every other number gets the
                    // general text with the number appended.
                    if (e.Number == 4064)
                        message = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + e.Number;
                    else
                        message = "Kunde inte ansluta till databasen." + e.Number;

                    message += "\n\r\n\rSQL felmeddelande:\n\r\"" + description + "\"";
                }

                string caption = attempt + "";
                System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        private void SqlExceptionMessage(SqlException e)
        {
        }

        /// <summary>
        /// Shows the wait form with text, moves the bar in steps for roughly the given time, then
        /// hides it. The real time is longer: each loop step also sleeps inside WaitFormUpdate, so
        /// 2000 ms gives 200 steps of about 20 ms, around 4 s, plus the ~600 ms hide sequence.
        /// Values under 10 ms give no steps at all.
        /// </summary>
        private void WaitFormPause(int milliseconds, string text)
        {
            int i;

            int portion = milliseconds / 10;

            WaitFormShow();
            WaitFormUpdate(1, text);

            if (portion > 0)
            {
                for (i = portion; i > 0; i--)
                {
                    WaitFormUpdate(5, "");
                    Thread.Sleep(10); //About 10 milliseconds
                }
            }

            WaitFormHide();
        }

        /// <summary>
        /// Tries to open connection until connectionAttempt reaches maxConnectionAttempt. Each
        /// failure raises the shared counter before SqlConnectionError runs, so the first retry
        /// uses the attempt-1 pause of 2 s. Success resets the counter to 0. After failures it
        /// keeps its value, so a later call goes on from that count, and once it equals the maximum
        /// the method returns false without trying.
        /// </summary>
        private bool TryToConnect(SqlConnection connection, bool critical)
        {
            while (connectionAttempt < maxConnectionAttempt)
            {
                try
                {
                    connection.Open();
                    connectionAttempt = 0;
                    return true;
                }
                catch (SqlException Se)
                {
                    connectionAttempt += 1;
                    try
                    {
                        // The failed connection is closed before the next Open. A further
                        // SqlException from the close is swallowed so the retry loop continues.
                        connection.Close();
                    }
                    catch (SqlException Se2) { } //Do nothing
                    SqlConnectionError(Se, connectionAttempt, critical);
                }
            }

            return false;
        }

        private void WaitFormTopMost(bool topMost)
        {
        }

        /// <summary>
        /// Sets the wait form's label and repaints it at once.
        /// </summary>
        private void WaitFormUpdateText(string text)
        {
            WaitForm.label.Text = text;
            WaitForm.label.Refresh();
        }

        /// <summary>
        /// WaitForm is passed as the owner, so the message box belongs to the wait form and shows
        /// in front of it.
        /// </summary>
        private DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            return MessageBox.Show(WaitForm, message, title, button, icon);
        }

        /// <summary>
        /// Loads bill exception settings from "BillException.frm" in formDirectory. Every value is
        /// a BinaryReader length-prefixed string: a header string, the record count, then per
        /// record Name, Number, LastBill, FirstBill, StartBill, BoolIncreaseBillDate,
        /// IntIncreaseBillDate and IgnoreCustomer, parsed with Convert. There are up to two tries.
        /// A missing file stops at once, and any other error waits 500 ms and tries again. Returns
        /// true only when all records were read.
        /// </summary>
        private bool LoadBillException()
        {
            int i;
            BinaryReader binaryReader;
            System.IO.FileStream FileStream_label = null;
            int ii = 0;

            while (ii < 2)
            {
                try
                {
                    FileStream_label = new System.IO.FileStream(formDirectory + "BillException.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    binaryReader = new BinaryReader(FileStream_label);

                    string text = binaryReader.ReadString();
                    short amountInFile = Convert.ToInt16(binaryReader.ReadString());
                    try
                    {
                        billException = null;
                    }
                    catch (Exception Ne) { } //Do nothing


                    // The old array is replaced before any record is read, so a parse error
                    // partway through leaves billException filled with default entries.
                    billException = new BillExceptions[amountInFile];
                    for (i = 0; i < billException.Length; i++)
                    {
                        billException[i] = new BillExceptions();
                    }


                    for (i = 0; i < billException.Length; i++)
                    {
                        billException[i].Name = binaryReader.ReadString();
                        billException[i].Number = binaryReader.ReadString();

                        // Convert.ToBoolean accepts "True"/"False" in any letter case. Any other
                        // text throws and counts as a failed try.
                        billException[i].LastBill = Convert.ToBoolean(binaryReader.ReadString());
                        billException[i].FirstBill = Convert.ToBoolean(binaryReader.ReadString());
                        billException[i].StartBill = Convert.ToBoolean(binaryReader.ReadString());
                        billException[i].BoolIncreaseBillDate = Convert.ToBoolean(binaryReader.ReadString());
                        billException[i].IntIncreaseBillDate = Convert.ToInt16(binaryReader.ReadString());
                        billException[i].IgnoreCustomer = Convert.ToBoolean(binaryReader.ReadString());
                    }

                    FileStream_label.Close();
                    return true;
                }
                catch (Exception Ae)
                {
                    try
                    {
                        // If the open itself failed, FileStream_label is still null. The
                        // NullReferenceException from Close is swallowed here.
                        FileStream_label.Close();
                    }
                    catch (Exception Ne) { } //Do nothing
                    // A missing file will not appear on a retry, so the loop ends at once and
                    // false is returned.
                    if (Ae is System.IO.FileNotFoundException)
                    {
                        break;
                    }
                    else
                        Thread.Sleep(500);
                }

                ii = ii + 1;
            }

            return false;
        }
    }
}
