/*
 * Copies database rows and files between SQL Server tables and local disk, and turns free-text
 * values into codes used when building structured invoice data. Every database method follows the
 * same pattern: it gets a connection from ConnectToDatabase, builds a text command, opens the
 * connection, reads or writes, and closes the connection in a finally block. SQL errors go to
 * SqlExceptionError and end the method with a neutral result such as "", 0, -1 or false. Country,
 * scheme and unit lookups all query the shared xmlDocumentData through GetDataFromXmlDocument and
 * treat an empty answer as "not found". The two file methods chain together:
 * InsertFileIntoDatabase stores bytes and returns the new FileTable id, which
 * SelectFileFromDatabase can later use to write the bytes back to disk through
 * SaveFileFromByteArray.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class PrintBill : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies one active FeePost row into a new FeePost row tied to newBillID, using two
        /// separate connection sessions: one read, then one insert. Only the first row the query
        /// returns is copied, even when searchString matches several rows.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {

            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string orderFeeID = "";
            string templateFeeID = "";
            string priceActual = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            // The new post number is fetched before the lookup, so it is requested even when no
            // source row is found and nothing is inserted.
            string newPostNumber = GetNewPostNumber();
            string billDate = "";
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string mySqlSearchText = "";
                // searchString is appended directly after the Active filter, so it must begin with
                // a connector such as " AND OrderFeeID = 5"; an empty string selects the first
                // active FeePost of any kind.
                mySqlSearchText = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // The text is passed through string.Format with Name, so any {0} in it becomes
                // Name, and braces in searchString take part in the formatting.
                mySqlCommand.CommandText = string.Format(mySqlSearchText, Name);

                myConnection.Open();
                SqlDataReader reader = mySqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    orderFeeID = reader["OrderFeeID"].ToString();
                    templateFeeID = reader["TemplateFeeID"].ToString();
                    priceActual = reader["Price"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // No matching row ends the method quietly with no insert and no message; the
                    // finally block still closes the connection.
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
                myConnection.Close();
            }

            DateTime dateTimeNow = DateTime.Now;

            try
            {
                SqlCommand mySqlCommand2 = new SqlCommand();
                mySqlCommand2.Connection = myConnection;
                mySqlCommand2.CommandType = CommandType.Text;

                string mySqlText2 = "";
                // The copy is active, has BillRemindID '-1' and BillFee 'False', and gets the same
                // timestamp for DateCreated and DateModified; the logged-in user is recorded as
                // both creator and modifier.
                mySqlText2 = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                                "'True', " +
                                "@BillID, " +
                                "'-1', " +
                                "@OrderFeeID, " +
                                "@TemplateFeeID, " +
                                "@Number, " +
                                "@Price, " +
                                "@VatText, " +
                                "@VatPercent, " +
                                "@Description, " +
                                "'False', " +
                                "@BillDate, '" +
                                ConvertToSqlDateTime(dateTimeNow) + "', '" +
                                ConvertToSqlDateTime(dateTimeNow) + "', " +
                                "@UserCreated, " +
                                "@UserModified)";
                mySqlCommand2.CommandText = string.Format(mySqlText2, Name);
                mySqlCommand2.Parameters.AddWithValue("@BillID", newBillID);
                mySqlCommand2.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                mySqlCommand2.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                mySqlCommand2.Parameters.AddWithValue("@Number", newPostNumber);
                // Price and VatPercent were read as strings in the current culture, so a decimal
                // comma is turned into a dot before binding, for example "12,50" becomes "12.50".
                mySqlCommand2.Parameters.AddWithValue("@Price", priceActual.Replace(",", "."));
                mySqlCommand2.Parameters.AddWithValue("@VatText", vatText);
                mySqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                mySqlCommand2.Parameters.AddWithValue("@Description", description);
                mySqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
                mySqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                mySqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                myConnection.Open();
                // The INSERT is run through ExecuteReader, and the returned reader is never read.
                SqlDataReader reader2 = mySqlCommand2.ExecuteReader();

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            return;
        }

        /// <summary>
        /// Sets each linked Stock row's Quantity to the negative of its OrderService.Amount and
        /// returns how many rows changed, or 0 after a SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        {

            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);


            int numberOfRows = 0;
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string mySqlText = "";
                // Only rows that differ are touched: an Amount of 5 sets Quantity to -5, and a
                // Stock row that already holds -5 is skipped and not counted.
                mySqlText = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" +
                            ConvertToSqlDateTime(System.DateTime.Now) + 
                            "', UserModified = @UserModified" +
                            "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                mySqlCommand.CommandText = string.Format(mySqlText, Name);
                mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                myConnection.Open();
                numberOfRows = mySqlCommand.ExecuteNonQuery();

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            // A log entry is written only when at least one row changed, as a multi-row update on
            // Stock with "-1" in place of a single row id.
            if (numberOfRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numberOfRows;
        }

        /// <summary>
        /// Counts the active rows of a table and returns -1 on a SQL error. This lets callers tell
        /// a failed count apart from an empty table, which returns 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            long numberOfRows = 0;
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;

                // Any ']' is doubled so that the name stays inside its brackets. The key column is
                // assumed to be the table name plus "ID", so "Customer" gives COUNT([CustomerID])
                // FROM [Customer].
                string quotedTable = table.Replace("]", "]]");
                string mySqlText = "";
                mySqlText = "SELECT COUNT ([" + quotedTable + "ID]) AS 'COUNT' FROM [" + quotedTable + "] WHERE Active = 'True'";
                mySqlCommand.CommandText = string.Format(mySqlText, Name);

                myConnection.Open();
                SqlDataReader reader = mySqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // COUNT always returns one row, so the value is read through ToString and
                    // converted to a long; if no row arrived, the initial 0 is returned.
                    numberOfRows = System.Convert.ToInt64(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }

            return numberOfRows;
        }

        /// <summary>
        /// Stores a file in FileTable in two steps and returns the new FileTableID as a string. The
        /// first step inserts only the bytes and reads back the identity; the second fills in
        /// owner, name and audit columns on that row. It returns "" when the path is not a file or
        /// either step fails.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // A blank display name falls back to the last segment of fullPath, so "docs\a.pdf" is
            // stored as "a.pdf".
            if (fileNameOnly.Trim() == "")
                fileNameOnly = System.IO.Path.GetFileName(fullPath);

            // A directory path and a path that does not exist get different messages; both return
            // "" before any database access.
            if (!System.IO.File.Exists(fullPath))
            {
                string fileText;
                if (System.IO.Directory.Exists(fullPath))
                {
                    // The message text is picked by selectedLanguage, and any code not listed
                    // falls to the final branch.
                    if (selectedLanguage == "en")
                        fileText = '\'' + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    else if (selectedLanguage == "no")
                        fileText = '\'' + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    else if (selectedLanguage == "de")
                        fileText = '\'' + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    else if (selectedLanguage == "fi")
                        fileText = '\'' + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    else
                        fileText = '\'' + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";

                    MessageBox.Show(fileText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                else
                {
                    if (selectedLanguage == "en")
                        fileText = '\'' + fullPath + "' is an invalid file.";
                    else if (selectedLanguage == "no")
                        fileText = '\'' + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "de")
                        fileText = '\'' + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "fi")
                        fileText = '\'' + fullPath + "' on virheellinen tiedosto.";
                    else
                        fileText = '\'' + fullPath + "' är en ogiltig fil.";

                    MessageBox.Show(fileText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }

                return "";
            }


            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);


            SqlCommand mySqlCommand;
            string mySqlText;

            string lastId = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;

                mySqlText = "";
                // The binary is inserted alone, and the identity of that row is selected in the
                // same batch so that the second step can update it.
                mySqlText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                mySqlCommand.CommandText = mySqlText;
                // A size of -1 binds the parameter as varbinary(max), and the whole file is read
                // into memory before it is sent.
                mySqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                myConnection.Open();
                SqlDataReader reader = mySqlCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    lastId = reader["IdentityNo"].ToString();
                }

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // Update inserted row with correct values.
            try
            {
                // If this update fails, the row from the first step stays in FileTable with only
                // its binary set, and the method still returns "".
                SqlCommand mySqlCommand2 = new SqlCommand();
                mySqlCommand2.Connection = myConnection;
                mySqlCommand2.CommandType = CommandType.Text;
                DateTime dateTimeNow = DateTime.Now;
                DateTime myDateTime = dateTimeNow;

                string mySqlText2 = "";
                mySqlText2 = "UPDATE FileTable SET " +
                                 "Active = '" + "True" +
                                 "', CustomerID = @CustomerID" +
                                 ", TableName = @TableName" +
                                 ", TableID = @TableID" +
                                 ", FileName = '" + ProperSqlString(fileNameOnly, 100) + 
                                 "', FileExtension = '" + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) +
                                 "', Comment = '" + "" +
                                 "', DateCreated = '" + ConvertToSqlDateTime(myDateTime) +
                                 "', DateModified = '" + ConvertToSqlDateTime(myDateTime) +
                                 "', UserCreated = @UserCreated" +
                                 ", UserModified = @UserModified" +
                                 " WHERE " +
                                 "FileTableID = @FileTableID";
                mySqlCommand2.CommandText = string.Format(mySqlText2, Name);
                mySqlCommand2.Parameters.AddWithValue("@CustomerID", customerID);
                mySqlCommand2.Parameters.AddWithValue("@TableName", tableName);
                mySqlCommand2.Parameters.AddWithValue("@TableID", tableId);
                mySqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                mySqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                // lastId is the identity read above; if no identity row came back it is "", and
                // the update then matches no row.
                mySqlCommand2.Parameters.AddWithValue("@FileTableID", lastId);

                myConnection.Open();
                int numberOfUpdatedRows = mySqlCommand2.ExecuteNonQuery();

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            return lastId;
        }

        /// <summary>
        /// Convenience overload that lets the stored name default to the file name taken from
        /// fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by name, optionally narrowed by customer and by table
        /// link, and writes its bytes to fileName. It returns true only when a row was found and
        /// the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool ok = true;

            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            string searchString = "";
            string searchString2 = "";

            // Each filter is added only when its values are non-empty. The table filter needs both
            // tableName and tableID; if either is empty, the other is ignored too.
            if (customerID != "")
                searchString = " AND CustomerID = @CustomerID";

            if (tableName != "" && tableID != "")
                searchString2 = " AND TableName = @TableName AND TableID = @TableID";


            byte[] fileData = null;
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string mySqlText = "";
                mySqlText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + searchString + searchString2 +
                            " AND FileName = @FileName";
                mySqlCommand.CommandText = string.Format(mySqlText, Name);
                // All four parameters are always bound; a parameter whose filter was not added to
                // the text is simply not referenced.
                mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
                mySqlCommand.Parameters.AddWithValue("@TableName", tableName);
                mySqlCommand.Parameters.AddWithValue("@TableID", tableID);
                // Only the name part is matched, while the full fileName is used as the write
                // target, so "temp\a.pdf" finds a row named "a.pdf" and writes to "temp\a.pdf".
                mySqlCommand.Parameters.AddWithValue("@FileName", System.IO.Path.GetFileName(fileName));

                myConnection.Open();
                SqlDataReader reader = mySqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // Only the first matching row is used. With no match, fileData stays null and
                    // the save below returns false.
                    fileData = (byte[])reader["FileBinary"];
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                fileData = null;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            ok = false;
            if (SaveFileFromByteArray(fileData, fileName) == true)
            {
                ok = true;
            }

            return ok;
        }

        /// <summary>
        /// Same search with no customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by its FileTableID and writes it to fileName; a missing id is recorded in
        /// the error log and returns false.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool ok = true;

            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);


            byte[] fileData = null;
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;

                string mySqlText = "";
                mySqlText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                mySqlCommand.CommandText = string.Format(mySqlText, Name);
                mySqlCommand.Parameters.AddWithValue("@FileTableID", id);

                myConnection.Open();
                SqlDataReader reader = mySqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    fileData = (byte[])reader["FileBinary"];
                }
                else
                {
                    DateTime dateTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dateTimeNow, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                fileData = null;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            ok = false;
            if (SaveFileFromByteArray(fileData, fileName) == true)
            {
                ok = true;
            }

            return ok;
        }

        /// <summary>
        /// Writes the bytes to fileName and reports success. A null array returns false without
        /// logging, while a failed write is logged and returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    // FileMode.Create replaces an existing file at that path, so an older file
                    // with that name is overwritten.
                    FileStream stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);

                    stream.Close();
                    return true;
                }
                catch (Exception e)
                {
                    DateTime dateTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dateTimeNow, "Could not create the file fetched from database.", e.Message);

                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Expands date placeholders in text using the given moment. Formats follow the current
        /// culture, and month and year are plain numbers, so month 3 gives "3", not "03".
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

            // Each token ends with '%', so shorter tokens such as %DATE% do not match inside
            // %DATETIME% or %DATENOW%.
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names come from the current thread culture, so the same template
            // yields different words under different UI languages.
            System.Globalization.DateTimeFormatInfo dateTimeInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", dateTimeInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }
        /// <summary>
        /// Overload that expands the placeholders for the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTimeNow = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTimeNow);
        }

        /// <summary>
        /// Records a link to a file path in FileLink without storing any file contents, and returns
        /// the new row's identity or "". An empty path returns "" without touching the database.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
                return "";

            SqlConnection connection = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string lastId = "";
            try
            {
                SqlCommand mySqlCommand = new SqlCommand();
                mySqlCommand.Connection = myConnection;
                mySqlCommand.CommandType = CommandType.Text;
                DateTime dateTimeNow = DateTime.Now ;
                DateTime myDateTime = dateTimeNow;

                string mySqlText = "";
                // The row is inserted with an empty comment and matching create and modify
                // timestamps, and its identity is selected in the same batch.
                mySqlText = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                                "'True', " +
                                "@CustomerID, " +
                                "@TableName, " +
                                "@TableID, " +
                                "@Path, " +
                                "'', '" +
                                ConvertToSqlDateTime(myDateTime) + "', '" +
                                ConvertToSqlDateTime(myDateTime) + "', " +
                                "@UserCreated, " +
                                "@UserModified); select @@identity as IdentityNo";
                mySqlCommand.CommandText = string.Format(mySqlText, Name);
                mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
                mySqlCommand.Parameters.AddWithValue("@TableName", tableName);
                mySqlCommand.Parameters.AddWithValue("@TableID", tableID);
                mySqlCommand.Parameters.AddWithValue("@Path", path);
                mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                myConnection.Open();
                SqlDataReader reader = mySqlCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    lastId = reader["IdentityNo"].ToString()  ;
                }

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            return lastId;
         }


        /// <summary>
        /// Maps a display name back to its database table name. The text-document label maps to
        /// "TextDocument", an empty name gives "", and an unknown name gives "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") 
                return "";

            if (name == strStandard_TextDocument)
                return "TextDocument";

            int i = 0;
            // i tracks the position of row in mainDatabaseTable, so that the matching entry can be
            // read by index.
            foreach (MainDatabaseTables row in mainDatabaseTable)
            {
                if (row.ShowName == name)
                {
                    return  mainDatabaseTable[i].Name;
                }
                i += 1;
            }

            return "?";
        }

        /// <summary>
        /// Reverse of GetDatabaseTableFromName: it returns the display name for a table, "" for
        /// empty input, and "?" when no entry matches.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
                return "";

            if (table == "TextDocument")
                return strStandard_TextDocument;

            int i = 0;
            foreach (MainDatabaseTables row in mainDatabaseTable)
            {
                if (row.Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
                i += 1;
            }

            return "?";
        }
        
        
        /// <summary>
        /// Accepts a VAT number by its shape only: spaces and hyphens are removed, then Swedish and
        /// Danish numbers are checked by length, and any other prefix just has to be a country code
        /// in xmlDocumentData.
        /// </summary>
        private bool CheckValidVatNumber(string vatNumber)
        {
            string removeTheseStrings = "";
            // For example, "SE 5560-1234 5601" becomes "SE556012345601", which has 14 characters
            // and passes the SE rule. Anything of 4 characters or fewer returns false.
            vatNumber = vatNumber.Trim().Replace(" ", removeTheseStrings).Replace("-", removeTheseStrings);

            if (vatNumber.Length > 4)
            {
                // The prefix check is case-sensitive, so "se…" skips these rules and goes to the
                // XML lookup instead.
                if (vatNumber.Substring(0, 2) == "SE")
                {
                    return vatNumber.Length == 14 && RemoveAllNumbers(vatNumber) == "SE";
                }
                if (vatNumber.Substring(0, 2) == "DK")
                {
                    // Danish company
                    return vatNumber.Length == 10 && RemoveAllNumbers(vatNumber) == "DK";
                }
                
                // For any other prefix, only the two leading characters are checked against the
                // country list; the rest of the number is not examined.
                string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + vatNumber.Substring(0, 2) + ";return Alpha2");
                if (myNewText != "")
                    return true;

            }

            return false;
        }

        /// <summary>
        /// Picks a two-letter country code, trying in order the VAT number prefix, the organisation
        /// number prefix, the country name, and letters in the zip code. If none of these gives a
        /// code, it returns "SE".
        /// </summary>
        private string GetCountryIdentificationCode(string vatNumber, string orgNumber, string countryName, string zipCode)
        {
            vatNumber = vatNumber.Trim();
            orgNumber = orgNumber.Trim();     
                   
            if (vatNumber.Length > 4)
            {
                // Identify country from the VAT number prefix.
                string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + vatNumber.Substring(0, 2).ToUpper() + ";return Alpha2");

                // A lookup counts as a hit only when it returns exactly two characters; any other
                // result falls through to the next source.
                if (myNewText.Length == 2)
                {
                    // Country code succesfully identified.
                    return myNewText;
                }
            }

            if (orgNumber.Length > 4)
            {
                // Identify country from the organisation number prefix.
                string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + orgNumber.Substring(0, 2).ToUpper() + ";return Alpha2");

                if (myNewText.Length == 2)
                {
                    // Country code succesfully identified.
                    return myNewText;
                }
            }

            // Identify language or SWEDEN by default.
            if (countryName.Trim() != "")
            {
                string countryNameLower = countryName.ToLower();
                // Common names in several languages are matched by substring, case-insensitively,
                // before the XML list is searched; for example, "Kongeriket Norge" contains
                // "norge" and returns "NO".
                if (countryNameLower.Contains("sverige") || countryNameLower.Contains("ruotsi") || countryNameLower.Contains("suede") || countryNameLower.Contains("suède") || countryNameLower.Contains("suéde"))
                    return "SE";
                else if (countryNameLower.Contains("norge") || countryNameLower.Contains("noreg") ||countryNameLower.Contains("norja") || countryNameLower.Contains("norvege") || countryNameLower.Contains("norvége") || countryNameLower.Contains("norvège"))
                    return "NO";
                else if (countryNameLower.Contains("finland") || countryNameLower.Contains("finlande") || countryNameLower.Contains("suomi"))
                    return "FI";
                else if (countryNameLower.Contains("danmark") || countryNameLower.Contains("danemark") || countryNameLower.Contains("denmark") || countryNameLower.Contains("tanska"))
                        return "DK";
                else if (countryNameLower.Contains("tysk"))
                    return "DE";
                else if (countryNameLower.Contains("island") || countryNameLower.Contains("ísland"))
                    return "IS";

                // Search the XML document for the correct country.
                string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Name =" + countryName.Trim() + ";return Alpha2");
                if (myNewText.Length == 2)
                {
                    return myNewText;
                }

                // The name is tried with the =, ?= and %= match forms of GetDataFromXmlDocument in
                // that order, and the first two-character answer wins.
                myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Name ?=" + countryName.Trim() + ";return Alpha2");
                if (myNewText.Length == 2)
                {
                    return myNewText;
                }

                myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Name %=" + countryName.Trim() + ";return Alpha2");
                if (myNewText.Length == 2)
                {
                    return myNewText;
                }
            }

            if (zipCode.Trim() != "")
            {
                string removeThis = "";
                // Digits, hyphens and spaces are removed, so "NO-0150" leaves "NO", which is kept
                // only if the country list has a name for it.
                zipCode = zipCode.Replace("1", removeThis).Replace("2", removeThis).Replace("3", removeThis).Replace("4", removeThis).Replace("5", removeThis).Replace("6", removeThis).Replace("7", removeThis).Replace("8", removeThis).Replace("9", removeThis).Replace("0", removeThis).Replace("-", removeThis).Replace(" ", removeThis).Trim();
                if (zipCode.Length == 2)
                {
                    string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 CountryInfo; node2 Country;Alpha2 =" + zipCode.ToUpper() + ";return Name");
                    if (myNewText != "")
                        return zipCode.ToUpper();
                }
            }

            // Returned when no rule above produced a code, including when every input is empty.
            return "SE";
        }

        /// <summary>
        /// Chooses a scheme id for an organisation or VAT number. A VAT scheme is looked up from a
        /// letter prefix, then an ORGNR scheme from countryCode; if neither is found, "0007" is
        /// returned.
        /// </summary>
        private string GetXmlSchemeID(string orgnr, string countryCode)
        {
            // From PEPPOL you can find scheme id:s.
            string removeTheseStrings = "";
            orgnr = orgnr.Replace("-", removeTheseStrings).Replace(" ", removeTheseStrings).Trim();
            string schemeID = "0007";

            if (orgnr.Length >= 5)
            {
                // Lookups run only when RemoveAllNumbers changes the cleaned number and it has at
                // least 5 characters; otherwise the default is returned at once.
                if (RemoveAllNumbers(orgnr) != orgnr)
                {
                    // The first two characters count as a country prefix only when
                    // RemoveAllNumbers leaves them unchanged, as with "SE" in "SE556012345601".
                    if (orgnr.Substring(0, 2) == RemoveAllNumbers(orgnr.Substring(0, 2)))
                    {
                        // Check for correct VAT number.
                        string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 SchemeInfo; node2 Scheme; Country =" + orgnr.Substring(0, 2).ToUpper() + " ; Type=VAT; return schemeID");
                        if (myNewText != "")
                            return myNewText;
                    }

                    // The country fallback needs a two-character code after trimming, and it is
                    // tried only when no VAT scheme was found.
                    if (countryCode.Trim().Length == 2)
                    {
                        // Check for correct orgnr.
                        string myNewText = GetDataFromXmlDocument(xmlDocumentData, "node1 SchemeInfo; node2 Scheme; Country =" + countryCode + " ; Type=ORGNR; return schemeID");
                        if (myNewText != "")
                            return myNewText;
                    }

                }
            }

            return schemeID;
        }

        /// <summary>
        /// Normalises a price string to a dot decimal with at most two decimals and no trailing
        /// zeros. Extra decimals are cut off, not rounded.
        /// </summary>
        private string ConvertToXmlPrice(string price)
        {
            price = price.Replace(",", ".");

            if (price.Contains("."))
            {
                // Only the first two parts are used, so "1.234.5" becomes "1.23".
                string[] priceParts = price.Split('.');
                // For example, "12,349" becomes "12.349", then "12.34", which is returned as is.
                if (priceParts[1].Length > 2)
                {
                    // Cut to 2 decimal
                    priceParts[1] = priceParts[1].Substring(0, 2);
                }
                if (priceParts[1].Length == 2)
                {
                    // Two zero decimals drop entirely, so "12.00" gives "12".
                    if (priceParts[1].Substring(0, 2) == "00")
                        return priceParts[0];

                    // A trailing zero is dropped, so "12.50" gives "12.5", while "12.05" stays
                    // "12.05".
                    if (priceParts[1].Substring(1, 1) == "0")
                    {
                        // Cut to 1 decimal
                        priceParts[1] = priceParts[1].Substring(0, 1);
                    }

                    return priceParts[0] + '.' + priceParts[1];
                }

                if (priceParts[1].Length == 1)
                {
                    // A single zero decimal also drops, so "12.0" gives "12".
                    if (priceParts[1].Substring(0, 1) == "0")
                        return priceParts[0];

                    return priceParts[0] + '.' + priceParts[1];
                }
            }
            // Reached with no separator, as in "12", and also when nothing follows the dot, as in
            // "12.", which comes back unchanged.
            return price;
        }

        /// <summary>
        /// Maps a free-text unit to a unit code, first by using the whole text as a code and then
        /// by trying each part of it. An empty or unmatched unit gives "XUN".
        /// </summary>
        private string GetValidUnitCode(string unitString)
        {
            unitString = unitString.Trim();
            if (unitString == "")
                return "XUN";

            // Search for unit

            string id;

            id = GetDataFromXmlDocument(xmlDocumentData, "node1 UnitCodeInfo; node2 UnitCode;Code =" + unitString + ";return Id");

            // The returned Id decides the form: with Id "20", a 2- or 3-character code is kept;
            // with Id "21", a 2-character code gets an 'X' prefix and a 3-character code is kept.
            if (id == "20" && (unitString.Length == 2 || unitString.Length == 3))
                return unitString;

            if (id == "21" && unitString.Length == 2)
                return 'X' + unitString;

            if (id == "21" && unitString.Length == 3)
                return unitString;

            // Search in UnitCodeInfo for correct UnitCommonCode
            string unitString2;
            unitString2 = "|";
            string[] unitList;
            char[] splitChar;
            string text;
            splitChar = new char[] { '|' };
            // Brackets, commas and semicolons become separators, so "kg (KGM)" splits into "kg ",
            // "KGM" and "", and each trimmed part is looked up in order until one fits the same
            // rules.
            text = unitString;
            text = text.Replace("(", unitString2);
            text = text.Replace(")", unitString2);
            text = text.Replace(",", unitString2);
            text = text.Replace(";", unitString2);
            text = text.Replace("[", unitString2);
            text = text.Replace("]", unitString2);
            unitList = text.Split(splitChar);

            int i = 0;
            foreach (string myUnitString in unitList)
            {
                id = GetDataFromXmlDocument(xmlDocumentData, "node1 UnitCodeInfo; node2 UnitCode;Code =" + myUnitString.Trim() + ";return Id");
                if (id == "20" && (myUnitString.Trim().Length == 2 || myUnitString.Trim().Length == 3))
                {
                    return myUnitString.Trim();
                }
                else if (id == "21" && myUnitString.Trim().Length == 2)
                    return 'X' + myUnitString.Trim();

                else if (id == "21" && myUnitString.Trim().Length == 3)
                    return myUnitString.Trim();

                i += 1;
            }

            // Fallback when no part of the text matched the unit list.
            return "XUN"; // Last resort
        }

    }
}
