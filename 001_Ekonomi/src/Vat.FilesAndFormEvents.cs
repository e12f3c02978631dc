/*
 * Manages VAT rates and the shared database and file helpers of the form: copying fee posts onto
 * bills, syncing stock with orders, counting rows, storing files and file links, filling date
 * placeholders, mapping table names, and handling the form's lifecycle and button events. Every
 * database helper builds its own connection with ConnectToDatabase(databaseConnection2), opens it
 * for one command, closes it in finally, and reports SqlException through SqlExceptionError before
 * returning an empty string, -1, 0 or false. Files go into FileTable in two steps: first the
 * bytes, which yield a new identity, then the metadata keyed by that identity. They come back out
 * through SaveFileFromByteArray. The flags boolLoadFinished, formOpen, currentVat and
 * boolChangeText are shared between Load, Activated, closing and the edit buttons, so first-run
 * setup happens once and the data reload happens on each activation after the form was hidden.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace Ekonomi
{
    public partial class Vat : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the first active FeePost row matching searchString and inserts a copy of it tied
        /// to newBillID. The copy gets a new post number, BillRemindID -1, BillFee False and the
        /// current time as created and modified stamps. searchString is appended directly after
        /// "Active = 'True'", so it must start with a joiner such as " AND ...". If no row matches
        /// or the select fails, nothing is inserted and the caller is not told.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            string orderFeeID = "";
            string templateFeeID = "";
            string newPrice = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string newBillFee = "";
            // GetNewPostNumber is called before the lookup, so it runs even when no source row
            // exists and no insert follows.
            string newPostNumber = GetNewPostNumber();

            SqlCommand cmdEst = new SqlCommand();
            string selectCommandText = "";
            selectCommandText = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
            // The text has no format items, but any brace in searchString would be read as one by
            // string.Format, and the resulting FormatException is not caught here.
            cmdEst.CommandText = string.Format(selectCommandText, this.Name);
            cmdEst.Connection = con;
            cmdEst.CommandType = CommandType.Text;
            try
            {
                con.Open();
                SqlDataReader reader = cmdEst.ExecuteReader();
                if (reader.HasRows == true)
                {
                    // Only the first row is read. Without an ORDER BY, the server decides which
                    // row that is when searchString matches several.
                    reader.Read();
                    orderFeeID = reader["OrderFeeID"].ToString();
                    templateFeeID = reader["TemplateFeeID"].ToString();
                    newPrice = reader["Price"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    newBillFee = reader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside try still runs finally, so the connection is closed on this
                    // path too.
                    return;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                // Closing the connection also closes the reader, which lets the same connection
                // object be reopened for the insert below.
                con.Close();
            }

            // One timestamp feeds both DateCreated and DateModified, so the new row's two stamps
            // are identical.
            DateTime timeNow = DateTime.Now;

            //Skriv över alla värden

            SqlCommand cmd = new SqlCommand();
            string commandText = "";
            // Price and VatPercent were read back as culture-formatted strings. They are inlined
            // after replacing the comma with a period, so a price read as "125,50" is written as
            // '125.50'. The BillDate value travels in newBillFee and is bound as @BillDate, while
            // BillFee itself is always the literal False.
            commandText = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, '" + newPostNumber + "', '" + newPrice.Replace(",", ".") + "', @VatText, '" + vatPercent.Replace(",", ".") + "', @Description, '" + "False" + "', @BillDate, '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNow) + "', @UserName, @UserName)";

            cmd.CommandText = string.Format(commandText, this.Name);
            cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
            cmd.Parameters.AddWithValue("@OrderFeeID", orderFeeID ?? "");
            cmd.Parameters.AddWithValue("@TemplateFeeID", templateFeeID ?? "");
            cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
            cmd.Parameters.AddWithValue("@VatText", vatText ?? "");
            cmd.Parameters.AddWithValue("@Description", description ?? "");
            // No null fallback is needed here: newBillFee starts as "" and is only ever set from
            // ToString.
            cmd.Parameters.AddWithValue("@BillDate", newBillFee);
            cmd.Connection = con;
            cmd.CommandType = CommandType.Text;
            try
            {
                con.Open();
                // ExecuteReader only executes the INSERT, which returns no rows. The reader is
                // closed together with the connection in finally.
                SqlDataReader reader2 = cmd.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // The error is reported but not passed back, because the method returns void
                // whether the copy succeeded or not.
                SqlExceptionError(ex);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Sets every Stock row's Quantity to the negated Amount of its linked OrderService.
        /// Returns the number of rows changed, or 0 on a SQL error. For example, an order Amount of
        /// 3 makes the stock Quantity -3.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            string commandText = "";
            int result = 0;
            try
            {
                DateTime timeNow = DateTime.Now;

                //Skriv över alla värden
                cmd = new SqlCommand();

                commandText = "";
                // The Quantity != -Amount condition skips rows that already match. As a result,
                // their DateModified is left alone and they are not counted in the result.
                commandText = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(timeNow) + "', UserModified = @UserName  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                cmd.CommandText = string.Format(commandText, this.Name);
                cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                con.Open();
                result = cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                con.Close();
            }
            //Loggpost
            if (result > 0)
            {
                // A single MultiUpdate log entry with ID "-1" stands for all changed rows. Nothing
                // is logged when no row changed.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return result;
        }

        /// <summary>
        /// Counts active rows, assuming the key column is named after the table plus "ID". For
        /// example, "Vat" gives COUNT(VatID) FROM Vat, which counts only non-null key values.
        /// Returns -1 on a SQL error. The table name is placed into the SQL text, so it must be an
        /// actual table name.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            string commandText = "";
            long result = 0;
            try
            {
                cmd = new SqlCommand();

                commandText = "";
                commandText = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                cmd.CommandText = string.Format(commandText, this.Name);
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;

                con.Open();

                // COUNT always yields exactly one row, so a successful query always sets result,
                // with 0 for an empty table.
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    result = Convert.ToInt64(reader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                con.Close();
            }

            return result;
        }

        /// <summary>
        /// Stores a file from disk in FileTable and returns the new FileTableID as text, or "" when
        /// the path is not a file or either command fails. The whole file is read into memory in
        /// one piece. The binary insert and the metadata update are separate commands, so a failure
        /// in the second leaves the binary row without the values set below.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // fileNameOnly must not be null because Trim is called on it; the shorter overload
            // passes "". An empty or blank name falls back to the name part of fullPath, so
            // C:\docs\a.pdf gives a.pdf.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            if (File.Exists(fullPath) == false)
            {
                // A directory gets its own message, so the user sees why it was refused rather
                // than a generic invalid-file error.
                if (Directory.Exists(fullPath) == true)
                {
                    string strFullPathIsDirectory = "";
                    // The language is chosen from selectedLanguage. Any value other than en, no,
                    // de and fi falls through to the final branch.
                    if (selectedLanguage == "en")
                    {
                        strFullPathIsDirectory = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strFullPathIsDirectory = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strFullPathIsDirectory = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strFullPathIsDirectory = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        strFullPathIsDirectory = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
                    }
                    MessageBox.Show(strFullPathIsDirectory, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    return "";
                }
                else
                {
                    // Reached for paths that are neither an existing file nor a directory, such as
                    // a missing file.
                    string strInvalidFile = "";
                    if (selectedLanguage == "en")
                    {
                        strInvalidFile = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strInvalidFile = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strInvalidFile = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strInvalidFile = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        strInvalidFile = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    MessageBox.Show(strInvalidFile, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "";
                }
            }

            SqlConnection conInsertFile = new SqlConnection();
            conInsertFile = ConnectToDatabase(databaseConnection2);

            SqlCommand cmdInsertFile = new SqlCommand();
            string commandText = "";
            string id = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                cmdInsertFile = new SqlCommand();
                cmdInsertFile.Connection = conInsertFile;
                cmdInsertFile.CommandType = CommandType.Text;

                commandText = "";
                // The batch inserts the bytes and then selects @@identity, so the reader's only
                // row carries the identity just created on this connection.
                commandText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                cmdInsertFile.CommandText = commandText;
                // A size of -1 makes the parameter varbinary(max), so files larger than 8000 bytes
                // fit. An I/O error from ReadAllBytes is not a SqlException and propagates to the
                // caller.
                cmdInsertFile.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                conInsertFile.Open();
                SqlDataReader readerInsertFile = cmdInsertFile.ExecuteReader();
                string identityNo = "";
                if (readerInsertFile.HasRows == true)
                {
                    readerInsertFile.Read();
                    // If the batch returns no row, id stays "", and the update below then looks
                    // for FileTableID equal to "".
                    id = readerInsertFile["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conInsertFile.Close();
            }

            SqlConnection conUpdateFileTable = new SqlConnection();
            conUpdateFileTable = ConnectToDatabase(databaseConnection2);

            SqlCommand cmdUpdate = new SqlCommand();
            try
            {
                cmdUpdate = new SqlCommand();
                cmdUpdate.Connection = conUpdateFileTable;
                cmdUpdate.CommandType = CommandType.Text;

                DateTime timeNow = DateTime.Now;
                commandText = "";
                // The row is activated and given its owner and metadata in this step.
                // ProperSqlString receives limits of 100 for the name and 9 for the extension.
                // Path.GetExtension keeps the dot, so "a.pdf" gives ".pdf". Comment is set to an
                // empty string.
                commandText = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = '" + ConvertToSqlDateTime(timeNow) + "', DateModified = '" + ConvertToSqlDateTime(timeNow) + "', UserCreated = @UserName, UserModified = @UserName WHERE FileTableID = @FileTableID";
                cmdUpdate.CommandText = string.Format(commandText, this.Name);
                cmdUpdate.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmdUpdate.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmdUpdate.Parameters.AddWithValue("@TableID", tableId ?? "");
                cmdUpdate.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                cmdUpdate.Parameters.AddWithValue("@FileTableID", id ?? "");
                conUpdateFileTable.Open();

                int result = cmdUpdate.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);

                return "";
            }
            finally
            {
                conUpdateFileTable.Close();
            }

            // The identity is returned as text, for example "42". Callers treat "" as failure.
            return id;
        }

        /// <summary>
        /// Passing "" makes the main overload take the stored name from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by file name, optionally narrowed to a customer and to a
        /// table row, and writes its bytes to fileName. Returns true only when a row was found and
        /// the file was written.
        /// </summary>
        private Boolean SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            Boolean boolOK = true;

            SqlConnection conSelect = new SqlConnection();
            conSelect = ConnectToDatabase(databaseConnection2);

            SqlCommand cmdSelect = new SqlCommand();
            string commandText = "";

            string customerCondition = "";
            // customerCondition is still "" at this point, so the test really is customerID != "".
            // Any non-empty customerID adds the filter, and so does null, which is then bound as
            // "".
            if (customerID != customerCondition)
            {
                customerCondition = " AND CustomerID = @CustomerID";
            }
            string rowCondition = "";
            // The row filter is added only when both tableName and tableID are non-empty. If only
            // one is given, the search ignores both.
            if (tableName != "" && tableID != "")
            {
                rowCondition = " AND TableName = @TableName AND TableID = @TableID";
            }

            byte[] array = null;
            try
            {
                cmdSelect = new SqlCommand();
                cmdSelect.Connection = conSelect;
                cmdSelect.CommandType = CommandType.Text;

                commandText = "";
                // Only the name part of fileName is matched. For example, C:\temp\a.pdf is looked
                // up as a.pdf, which is how InsertFileIntoDatabase stores names, while the full
                // path is where the bytes are written. Only the first match is used.
                commandText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerCondition + rowCondition + " AND FileName = @FileName";

                cmdSelect.CommandText = string.Format(commandText, this.Name);
                cmdSelect.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                if (customerCondition != "")
                {
                    cmdSelect.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }
                if (rowCondition != "")
                {
                    cmdSelect.Parameters.AddWithValue("@TableName", tableName ?? "");
                    cmdSelect.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                conSelect.Open();
                SqlDataReader readerSelect = cmdSelect.ExecuteReader();
                if (readerSelect.HasRows == true)
                {
                    readerSelect.Read();
                    // The cast expects binary data. A NULL FileBinary is a DBNull, and casting it
                    // throws InvalidCastException, which the catch below does not handle.
                    array = (byte[])readerSelect["FileBinary"];
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                array = null;
                return false;
            }
            finally
            {
                conSelect.Close();
            }

            // When no row matched, array is still null, so SaveFileFromByteArray returns false and
            // no file is created.
            boolOK = false;
            if (SaveFileFromByteArray(array, fileName) == true)
            {
                boolOK = true;
            }
            return boolOK;
        }

        /// <summary>
        /// Passing "" as the customer leaves out the CustomerID condition.
        /// </summary>
        private Boolean SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by its FileTableID alone, without checking Active, and writes it to
        /// fileName. A missing row is written to the error log and results in false.
        /// </summary>
        private Boolean SelectFileFromDatabase(string id, string fileName)
        {
            Boolean boolOK = true;

            SqlConnection conSelect = new SqlConnection();
            conSelect = ConnectToDatabase(databaseConnection2);

            SqlCommand cmdSelect = new SqlCommand();
            string selectCommandText = "";

            string rowCondition = "";
            // The leading space is needed because this string is appended straight after "WHERE".
            rowCondition = " FileTableID = @FileTableID";

            byte[] array = null;
            try
            {
                cmdSelect = new SqlCommand();
                cmdSelect.Connection = conSelect;
                cmdSelect.CommandType = CommandType.Text;

                selectCommandText = "";
                selectCommandText = "SELECT FileBinary FROM FileTable WHERE" + rowCondition;

                cmdSelect.CommandText = string.Format(selectCommandText, this.Name);
                cmdSelect.Parameters.AddWithValue("@FileTableID", id ?? "");
                conSelect.Open();
                SqlDataReader readerSelect = cmdSelect.ExecuteReader();
                if (readerSelect.HasRows == true)
                {
                    readerSelect.Read();
                    array = (byte[])readerSelect["FileBinary"];
                }
                else
                {
                    DateTime timeNow = DateTime.Now;
                    SaveErrorLogEntry(timeNow, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                array = null;
                return false;
            }
            finally
            {
                conSelect.Close();
            }

            boolOK = false;
            if (SaveFileFromByteArray(array, fileName) == true)
            {
                boolOK = true;
            }
            return boolOK;
        }

        /// <summary>
        /// Writes byteArray to fileName and returns true on success. A null array returns false
        /// without touching the disk. An empty array creates an empty file. Any exception is
        /// written to the error log and results in false.
        /// </summary>
        private Boolean SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            //Array måste finnas
            if (byteArray != null)
            {
                // FileMode.Create creates the file or truncates an existing one, so a file already
                // at that path is overwritten.
                try
                {
                    // Create the file
                    FileStream _FileStream = new FileStream(fileName, System.IO.FileMode.Create);
                    // Writes a block of bytes to this stream using data from a byte array.
                    _FileStream.Write(byteArray, 0, byteArray.Length);
                    // close file stream
                    _FileStream.Close();

                    return true;
                }
                catch (Exception _Exception)
                {
                    DateTime timeNow = DateTime.Now;
                    SaveErrorLogEntry(timeNow, "Could not create the file fetched from database.", _Exception.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime, formatted with the current
        /// culture. The matching is case-sensitive, so %date% stays as it is. Numbers have no
        /// padding: May gives "5" for %MONTH%, and February 1 gives "32" for %DAYOFYEAR%. text must
        /// not be null.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            //Vanliga datumsträngar
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            // dateTime.ToString() gives the culture's short date plus long time pattern.
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", Convert.ToString(dateTime.Year));
            text = text.Replace("%MONTHNOW%", Convert.ToString(dateTime.Month));

            //Alternativa vanliga "mini"-strängar
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", Convert.ToString(dateTime.Year));
            text = text.Replace("%MONTH%", Convert.ToString(dateTime.Month));
            text = text.Replace("%DAYOFYEAR%", Convert.ToString(dateTime.DayOfYear));

            //Namn för datum
            DateTimeFormatInfo mfi = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", mfi.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", mfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", mfi.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", mfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Uses local time at the moment of the call.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime timeNow = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, timeNow);
        }

        /// <summary>
        /// Records a path reference, not the file's content, in FileLink. Returns the new
        /// FileLinkID as text, or "" for an empty path or a SQL error. A null path passes the empty
        /// check and is stored as "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            //Kontrollera om länken är tom

            string id = "";
            if (path == "")
            {
                return id;
            }

            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            try
            {
                DateTime timeNow = DateTime.Now;

                cmd = new SqlCommand();

                string commandText = "";
                // @@identity is selected in the same batch, so the reader's single row carries the
                // new link's ID.
                commandText = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNow) + "', @UserName, @UserName); select @@identity as IdentityNo";
                cmd.CommandText = string.Format(commandText, this.Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@Path", path ?? "");
                cmd.Connection = con;
                cmd.CommandType = CommandType.Text;
                con.Open();

                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    id = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                con.Close();
            }

            return id;
        }

        /// <summary>
        /// Maps a display name to its database table name. It checks the TextDocument special case
        /// first, then searches mainDatabaseTable by ShowName. Returns "" for an empty name and "?"
        /// when nothing matches. If several entries share a ShowName, the first one wins.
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
            else
            {
                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (mainDatabaseTable[i].ShowName == name)
                    {
                        return mainDatabaseTable[i].Name;
                    }
                }
            }
            return "?";
        }

        /// <summary>
        /// The inverse of GetDatabaseTableFromName: maps a table name to its ShowName, with the
        /// same "" and "?" results for empty and unknown input.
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
            else
            {
                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (mainDatabaseTable[i].Name == table)
                    {
                        return mainDatabaseTable[i].ShowName;
                    }
                }
            }
            return "?";
        }

        //
        // Standardmässiga
        //
        private void Vat_Load(object sender, EventArgs e)
        {
            // The guard ensures the first-run setup below runs only once for this form instance.
            if (!boolLoadFinished)
                LoadAtFirstRun();
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any setup work, so a repeated Load event cannot start the
            // setup a second time.
            boolLoadFinished = true;

            DeclareCommonParameters();

            // formOpen false makes the next Activated event perform the full settings and data
            // load.
            formOpen = false;
            currentColumnVat = 0;
            currentSortAscendingVat = true;
            currentVat = "";
            // boolChangeText must be true for VatTextBoxChanged to ever enable the save-changes
            // button.
            boolChangeText = true;

            //Ladda formulär
            LoadVatForm();
            VatResizeForm();

            //Kontrollera storlek för alla komponenter
            CheckFormValues(this);
        }

        /// <summary>
        /// Runs the full load only when formOpen is false, meaning on first display or after
        /// CloseForm. The settings, server, connection and user are loaded before the database
        /// lookup and the user check, which depend on them. On a connection failure it returns with
        /// formOpen already true, so later activations do not retry until the form is closed again.
        /// </summary>
        private void Vat_Activated(object sender, EventArgs e)
        {
            if (formOpen == false)
            {
                formOpen = true;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                // Users without CustomerRead access are shown a message and the form is hidden
                // through CloseForm.
                if (loggedInUser.CustomerRead == UserAccess.None)
                {
                    NoUserAccessMessage();
                    CloseForm();
                }

                UpdateVatList();
                VatClear();
                ProcessStop();
            }
        }

        private void Vat_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user-initiated closes are cancelled, which turns them into hiding so the
            // instance can be shown again. Other close reasons proceed. CloseForm runs in both
            // cases, so the form settings are saved either way.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void CloseForm()
        {
            // Saving comes first, then formOpen is reset, so the next activation reloads settings
            // and the list.
            SaveVatForm();
            formOpen = false;
            this.Visible = false;
        }

        private void controlBox_Leave(object sender, EventArgs e)
        {
            Control box = (Control)sender;

            // Shared Leave handler: the control's text is replaced with ProperSqlString's result
            // once focus leaves it.
            box.Text = ProperSqlString(box.Text);
        }

        private void buttonSaveNew_Click(object sender, EventArgs e)
        {
            VatSaveNew();
        }

        private void buttonSaveChanges_Click(object sender, EventArgs e)
        {
            VatSaveChanges();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            VatDelete();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            VatClear();
        }

        private void textBoxText_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxText);
            VatTextBoxChanged();
        }

        private void textBoxVat_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxVat);
            VatTextBoxChanged();
        }

        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            VatTextBoxChanged();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void listViewVat_ItemActivate(object sender, EventArgs e)
        {
            SelectVat();
        }

        private void listViewVat_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the same column flips the direction, while a new column starts ascending.
            // For example, two clicks on column 2 sort it ascending, then descending.
            if (e.Column == currentColumnVat)
            {
                if (currentSortAscendingVat == true)
                {
                    currentSortAscendingVat = false;
                }
                else if (currentSortAscendingVat == false)
                {
                    currentSortAscendingVat = true;
                }
            }
            else
            {
                currentSortAscendingVat = true;
            }

            currentColumnVat = (short)e.Column;
            SortListView(this.listViewVat, (short)e.Column, currentSortAscendingVat);
        }

        //
        // Textbox ändras
        //
        private void VatTextBoxChanged()
        {
            // Save changes needs a selected VAT (non-empty currentVat), editing allowed, and
            // non-empty Text. Save new needs no selection and non-empty Text. Both conditions
            // require Text, so at most one button is enabled at a time. The rate box is not
            // checked.
            if (!string.IsNullOrEmpty(currentVat) && boolChangeText == true && !string.IsNullOrEmpty(textBoxText.Text))
            {
                buttonSaveChanges.Enabled = true;
            }
            else
            {
                buttonSaveChanges.Enabled = false;
            }

            if (string.IsNullOrEmpty(currentVat) && !string.IsNullOrEmpty(textBoxText.Text))
            {
                buttonSaveNew.Enabled = true;
            }
            else
            {
                buttonSaveNew.Enabled = false;
            }
        }

        //
        // Spara ny
        //
        private void VatSaveNew()
        {
            //Kolla om Vat redan finns
            if (CheckIfExistVat("Vat.Text = '" + textBoxText.Text.Trim().Replace("'", "''") + "'") == true)
            {
                string strVatExist = "";
                if (selectedLanguage == "en")
                {
                    strVatExist = "A VAT rate with the same name already exists.";
                }
                else if (selectedLanguage == "no")
                {
                    strVatExist = "En momssats med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de")
                {
                    strVatExist = "En momssats med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "fi")
                {
                    strVatExist = "Yhtä samaa arvonlisäverokantaa on jo olemassa.";
                }
                else
                {
                    strVatExist = "En momssats med samma benämning existerar redan.";
                }
                // A duplicate only shows a message; nothing is inserted and the list is unchanged.
                MessageBox.Show(strVatExist, GetMessageTitle(strVatExist), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                //Om ej existerar
                SqlConnection conInsert = new SqlConnection();
                conInsert = ConnectToDatabase(databaseConnection2);

                ProcessStart();
                try
                {
                    SqlCommand cmdInsert = new SqlCommand();
                    cmdInsert.Connection = conInsert;
                    cmdInsert.CommandType = CommandType.Text;

                    string commandText = "";
                    DateTime timeNow = DateTime.Now;
                    DateTime timeNow2 = DateTime.Now;
                    commandText = "";
                    // Each account combo box is resolved to an ID by its own query while this
                    // string is being built. An empty or unknown account number becomes -1. The
                    // ROT and RUT check boxes become 'True' or 'False'.
                    commandText = "INSERT INTO [Vat] ([Active],[Text],[Vat],[AccountID_Sale],[AccountID_Vat],[AccountID_SaleVatFree],[AccountID_SaleVatFreeEU],[AccountID_SaleVatFreeNotEU],[ROT],[RUT],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @Text, @Vat, '" + GetVerificationAccountIDFromNumber(comboBoxAccountSale.Text) + "', '" + GetVerificationAccountIDFromNumber(comboBoxAccountVat.Text) + "', '" + GetVerificationAccountIDFromNumber(comboBoxAccountSaleVatFree.Text) + "', '" + GetVerificationAccountIDFromNumber(comboBoxAccountSaleVatFreeEU.Text) + "', '" + GetVerificationAccountIDFromNumber(comboBoxAccountSaleVatFreeNotEU.Text) + "', '" + checkBoxRot.Checked.ToString() + "', '" + checkBoxRut.Checked.ToString() + "', '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNow2) + "', @UserName, @UserName); select @@identity as IdentityNo";

                    cmdInsert.CommandText = string.Format(commandText, this.Name);
                    cmdInsert.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    cmdInsert.Parameters.AddWithValue("@Text", textBoxText.Text);
                    // Only the decimal comma is changed, so "12,5" is sent as "12.5" and left for
                    // the server to convert.
                    cmdInsert.Parameters.AddWithValue("@Vat", textBoxVat.Text.Replace(",", "."));
                    conInsert.Open();
                    SqlDataReader readerInsert = cmdInsert.ExecuteReader();
                    string id = "";
                    if (readerInsert.HasRows == true)
                    {
                        readerInsert.Read();
                        // currentVat becomes the new row's ID, so the log entry and later edits
                        // refer to that row.
                        currentVat = readerInsert["IdentityNo"].ToString();
                    }
                    VatSaved();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    conInsert.Close();
                }

                //Lägg till i listan
                VatAddItem(textBoxText.Text);
                InsertLogEntry(SqlTransactionType.Insert, "Vat", currentVat);

                ProcessStop();
            }
        }

        /// <summary>
        /// Looks up an active VerificationAccount by its number and returns its ID as text. Returns
        /// "-1" for an empty number, no match or a SQL error. For an empty number the connection is
        /// created but never opened.
        /// </summary>
        private string GetVerificationAccountIDFromNumber(string number)
        {
            SqlConnection con = new SqlConnection();
            con = ConnectToDatabase(databaseConnection2);

            if (number != "")
            {
                SqlCommand cmdTypeOfVat = new SqlCommand();
                string commandText = "";
                try
                {
                    cmdTypeOfVat = new SqlCommand();
                    cmdTypeOfVat.Connection = con;
                    cmdTypeOfVat.CommandType = CommandType.Text;

                    commandText = "";
                    commandText = "SELECT VerificationAccountID FROM VerificationAccount WHERE Active = 'True' AND Number = @Number";

                    cmdTypeOfVat.CommandText = string.Format(commandText, this.Name);
                    cmdTypeOfVat.Parameters.AddWithValue("@Number", number ?? "");
                    con.Open();
                    SqlDataReader readerCustomer = cmdTypeOfVat.ExecuteReader();
                    if (readerCustomer.HasRows == true)
                    {
                        readerCustomer.Read();
                        // Returning inside try still runs finally, which closes the connection and
                        // with it the reader.
                        return readerCustomer["VerificationAccountID"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                }
                finally
                {
                    con.Close();
                }
            }
            return "-1";
        }
    }
}
