/*
 * Shared helpers and event handlers for the text-document form. They cover database work on fee
 * posts, stock rows, active-row counts, stored files and file links, plus date placeholder
 * substitution, table/display-name mapping, the wait form and connection retries. Every database
 * helper builds its own SqlCommand on a connection from ConnectToDatabase(databaseConnection2),
 * opens it just before executing and closes it in finally. A SqlException is passed to
 * SqlExceptionError, after which the helper returns early or returns a sentinel value.
 * WaitFormPause chains WaitFormShow, repeated WaitFormUpdate calls and WaitFormHide; TryToConnect
 * uses it through SqlConnectionError to pause between attempts, counted in the connectionAttempt
 * field. The Activated handler loads settings, connection and user only when formOpen is false,
 * and CloseForm clears that flag, so each reopening reloads them.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{

    public partial class TextDocument : System.Windows.Forms.Form
    {
        #region Common functions

        //Datebase and data related

        private void AddTextParameter(SqlCommand sqlCommand, string name, string value)
        {
            // A null value is bound as an empty string, so every parameter added here carries a
            // string. Callers also pass numbers, ids and dates as text.
            sqlCommand.Parameters.AddWithValue(name, value ?? "");
        }

        /// <summary>
        /// Copies the first active FeePost matching searchString into a new FeePost row tied to
        /// newBillID. The copy gets a fresh post number, BillRemindID '-1' and BillFee 'False'.
        /// searchString is appended directly after the Active filter, so it must start with a
        /// connector such as " AND ...". If no row matches or the select fails, nothing is
        /// inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new SqlConnection();
            string orderFeeID;
            string templateFeeID;
            string price;
            string vatPercent;
            string vatText;
            string description;
            string number;


            // The same connection object serves both the select and the insert. It is closed in
            // between, and the insert reopens it.
            connection = ConnectToDatabase(databaseConnection2);
            orderFeeID = "";
            templateFeeID = "";
            price = "";
            vatPercent = "";
            vatText = "";
            description = "";
            // The post number is drawn before the lookup, so GetNewPostNumber is called even when
            // no FeePost matches and the method returns without inserting.
            number = GetNewPostNumber();

            //Fetch FeePost data
            string billDate = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlString = "";
                sqlString = "SELECT FeePost.OrderFeeID," +
                                 "FeePost.TemplateFeeID," +
                                 "FeePost.Price," +
                                 "FeePost.Description,FeePost.BillDate," +
                                 "FeePost.VatPercent," +
                                 "FeePost.VatText " +
                            "FROM FeePost " +
                            "WHERE FeePost.Active = 'True'" + searchString;

                // string.Format substitutes this.Name for any {0} in the text. The fixed query
                // text contains no placeholder.
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    // Only the first returned row is read; any further matches are ignored.
                    reader.Read();

                    orderFeeID = reader["OrderFeeID"].ToString();
                    templateFeeID = reader["TemplateFeeID"].ToString();
                    price = reader["Price"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside try still runs the finally block, so the connection is
                    // closed on this path too.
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
                connection.Close();
            }


            //Insert new FeePost
            DateTime currentDateTime = DateTime.Now;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlString = "";
                sqlString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES(" +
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
                    "@BillDate, " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified" +
                    ")";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                AddTextParameter(sqlCommand, "@BillID", newBillID);
                AddTextParameter(sqlCommand, "@OrderFeeID", orderFeeID);
                AddTextParameter(sqlCommand, "@TemplateFeeID", templateFeeID);
                AddTextParameter(sqlCommand, "@Number", number);
                // Values read through ToString can use a comma as the decimal separator under the
                // current culture. For example "12,50" is sent as "12.50"; VatPercent gets the
                // same treatment below.
                AddTextParameter(sqlCommand, "@Price", price.Replace(",", "."));
                AddTextParameter(sqlCommand, "@VatText", vatText);
                AddTextParameter(sqlCommand, "@VatPercent", vatPercent.Replace(",", "."));
                AddTextParameter(sqlCommand, "@Description", description);
                // BillDate is sent in whatever string form the reader's ToString gave it, not
                // reformatted through ConvertToSqlDateTime.
                AddTextParameter(sqlCommand, "@BillDate", billDate);
                // Created and modified stamps share one DateTime.Now value taken before the
                // insert, so a new row shows identical times.
                AddTextParameter(sqlCommand, "@DateCreated", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@DateModified", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@UserCreated", loggedInUser.UserName);
                AddTextParameter(sqlCommand, "@UserModified", loggedInUser.UserName);
                connection.Open();

                // ExecuteReader runs the INSERT; the returned reader is never read.
                SqlDataReader reader = sqlCommand.ExecuteReader();
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Makes each Stock row's Quantity the negated Amount of its linked OrderService, touching
        /// only rows that differ. It returns the number of rows changed, or 0 on a SqlException. A
        /// MultiUpdate log entry is written only when at least one row changed.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            int number;
            number = 0;

            DateTime currentDateTime = DateTime.Now;
           
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlString = "";
                // The stock quantity is set to the negated order amount, so an order of 5 gives a
                // stock row of -5. The compare below is against the same negated amount, so a row
                // that already holds -5 is left as it is.
                sqlString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified" +
                    ", UserModified = @UserModified " +
                    " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID" +
                    " AND Stock.Quantity != - OrderService.Amount";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                AddTextParameter(sqlCommand, "@DateModified", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@UserModified", loggedInUser.UserName);
                connection.Open();
                // ExecuteNonQuery returns the affected row count. Because the WHERE clause skips
                // rows already in sync, an immediate second call returns 0 and writes no log
                // entry.
                number = sqlCommand.ExecuteNonQuery();
                
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return 0;
            }
            finally
            {
                connection.Close();
            }

            if (number > 0)
            {
                // The log entry names the table with id "-1" because many rows may have changed
                // and no single id applies.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return number;

        }

        /// <summary>
        /// Counts active rows of a table, taking the key column as the table name plus "ID". For
        /// example, "Customer" gives COUNT(CustomerID) FROM Customer. The name goes into the SQL
        /// text, not a parameter, so it must be a bare table name following that pattern. The
        /// method returns -1 on a SqlException, so callers can tell a failure from an empty table.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string sqlString;
            long numberOfActiveRows;
            numberOfActiveRows = 0;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                sqlString = "";
                sqlString = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // COUNT without GROUP BY always yields one row, so an empty table reads 0 here
                    // rather than skipping the branch.
                    numberOfActiveRows = Convert.ToInt64(reader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return -1;
            }
            finally
            {
                connection.Close();
            }

            return numberOfActiveRows;
        }

        /// <summary>
        /// Stores a file's bytes in FileTable and fills in its metadata. It returns the new
        /// FileTableID as a string, or "" when the path is a directory, does not exist, or either
        /// SQL step fails. A blank fileNameOnly is replaced by the name part of fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {

            if (fileNameOnly.Trim() == "")
            {
                // For example, "C:\docs\offer.pdf" gives "offer.pdf", which later also supplies
                // the extension.
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // A directory and a missing or invalid path get different messages and icons. The text
            // follows selectedLanguage, and any unlisted code falls through to the last branch.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string messageString;
                    if (selectedLanguage == "en")
                    {
                        messageString = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageString = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageString = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageString = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        messageString = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    MessageBox.Show(messageString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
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

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string newId = "";

            // This sets the timeout on the databaseConnection2 settings object rather than on
            // connection, and it stays set after this method returns.
            databaseConnection2.ConnectTimeOut = 0;

            //Insert new row to get the identity number
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Insert the file's bytes, read on this client
                string activateOpenRowSetBulk = "";
                // The insert and the @@identity select run in one batch, so the reader returns the
                // id of the row just created. Only FileBinary is set at this point; Active and the
                // other columns come from the update that follows.
                activateOpenRowSetBulk = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = activateOpenRowSetBulk;
                // Size -1 declares varbinary(max). The whole file is read into memory before
                // sending.
                sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                connection.Open();

                SqlDataReader readerOpenRowSet = sqlCommand.ExecuteReader();
                if (readerOpenRowSet.HasRows == true)
                {
                    readerOpenRowSet.Read();

                    newId = readerOpenRowSet["IdentityNo"].ToString();
                }

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                connection.Close();
            }


            // Second step: fills the metadata of the row created above, keyed by newId. If no
            // identity came back, newId stays "", the update matches no row, and the "" returned
            // still signals failure.
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                DateTime currentDateTime = DateTime.Now;

                string sqlString = "";
                sqlString = "UPDATE FileTable SET " +
                    "Active = 'True'" +
                    ", CustomerID = @CustomerID" +
                    ", TableName = @TableName" +
                    ", TableID = @TableID" +
                    ", FileName = @FileName" +
                    ", FileExtension = @FileExtension" +
                    ", Comment = ''" +
                    ", DateCreated = @DateCreated" +
                    ", DateModified = @DateModified" +
                    ", UserCreated = @UserCreated" +
                    ", UserModified = @UserModified" +
                    " WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                AddTextParameter(sqlCommand, "@CustomerID", customerID);
                AddTextParameter(sqlCommand, "@TableName", tableName);
                AddTextParameter(sqlCommand, "@TableID", tableId);
                // The stored extension comes from fileNameOnly including its dot; for example
                // "offer.pdf" gives ".pdf". Both values go through ProperSqlString with 100 and 9
                // as the length arguments.
                AddTextParameter(sqlCommand, "@FileName", ProperSqlString(fileNameOnly, 100));
                AddTextParameter(sqlCommand, "@FileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9));
                AddTextParameter(sqlCommand, "@DateCreated", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@DateModified", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@UserCreated", loggedInUser.UserName);
                AddTextParameter(sqlCommand, "@UserModified", loggedInUser.UserName);
                AddTextParameter(sqlCommand, "@FileTableID", newId);

                connection.Open();

                int number = sqlCommand.ExecuteNonQuery();

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                connection.Close();
            }

            return newId; //Success
        }
        
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {

            // Passes an empty file name, so the stored name is taken from fullPath.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Writes a stored file to the path in fileName. The query always filters on Active and on
        /// the name part of fileName. A CustomerID filter is added only when customerID is
        /// non-empty, and a table filter only when both tableName and tableID are non-empty. It
        /// returns false on a SqlException, when no row matches, or when writing fails.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            //Finds a file with a varbinary and saves it as a file
            bool successFlag = true;

            string argument1 = "";
            string argument2 = "";
            argument1 = "";
            argument2 = "";

            if (customerID != "")
            {
                argument1 = " AND CustomerID = @CustomerID";
            }

            if (tableName != "" && tableID != "")
            {
                argument2 = " AND TableName = @TableName AND TableID = @TableID";
            }

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            byte[] filebinary = null;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Select the file
                string sqlString = "";
                sqlString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + argument1 + argument2 +
                            " AND FileName = @FileName";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                // All four parameters are added whether or not their filter text was appended
                // above.
                AddTextParameter(sqlCommand, "@CustomerID", customerID);
                AddTextParameter(sqlCommand, "@TableName", tableName);
                AddTextParameter(sqlCommand, "@TableID", tableID);
                // Only the name part is matched. For example, fileName "C:\temp\offer.pdf" looks
                // up FileName "offer.pdf", and the bytes are then written to the full
                // "C:\temp\offer.pdf".
                AddTextParameter(sqlCommand, "@FileName", Path.GetFileName(fileName));
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();

                    filebinary = (byte[])reader["FileBinary"];
                }

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                filebinary = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            // successFlag starts true, so this just carries over SaveFileFromByteArray's result.
            // When no row matched, filebinary is still null and the save returns false.
            if (SaveFileFromByteArray(filebinary, fileName) != successFlag)
            {
                successFlag = false;
            }
            return successFlag; //Success
        }

        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Same lookup without the CustomerID filter.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches by FileTableID alone, with no Active filter, and writes the bytes to fileName. A
        /// missing row is recorded with SaveErrorLogEntry and ends in false, because the null array
        /// makes the save fail.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            //Finds a file with a varbinary and saves it as a file
            bool successFlag = true;

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            byte[] filebinary = null;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Select the file
                string sqlString = "";
                sqlString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                AddTextParameter(sqlCommand, "@FileTableID", id);
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();

                    filebinary = (byte[])reader["FileBinary"];


                }
                else
                {
                    DateTime systemTime;
                    systemTime = DateTime.Now;
                    SaveErrorLogEntry(systemTime, "Could not select FileBinary from database.", "Error entry.");
                }

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                filebinary = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            if (SaveFileFromByteArray(filebinary, fileName) != successFlag)
            {
                successFlag = false;
            }
            return successFlag; //Success
        }

        /// <summary>
        /// Writes the whole array to fileName, creating the file or overwriting an existing one. A
        /// null array returns false without touching the disk. An empty array creates an empty file
        /// and returns true. Any exception is written to the error log and returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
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
                catch (Exception exception)
                {
                    DateTime currentDateTime = DateTime.Now;
                    SaveErrorLogEntry(currentDateTime, "Could not create the file fetched from database.", exception.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces date tokens in text with parts of dateTime, formatted by the current culture.
        /// Each token includes both percent signs, so %DATE% does not alter %DATETIME% or
        /// %DATENOW%, and %MONTH% leaves %MONTHNAME% intact. The NOW and plain forms give the same
        /// values.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {

            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year and month are plain integers without padding; March gives "3", not "03".
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // %DAYOFYEAR% has no NOW form and gives 1 to 366.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            // Month and day names follow the current culture, as the dates above do.
            System.Globalization.DateTimeFormatInfo formatInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", formatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", formatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", formatInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", formatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));


            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime;
            dateTime = DateTime.Now;

            // Uses the current local time for every token in one call, so all replaced parts
            // agree.
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string newId = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                DateTime currentDateTime = DateTime.Now;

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
                    ",[UserModified]" +
                    ") VALUES(" +
                    "'True'" +
                    ", @CustomerID" +
                    ", @TableName" +
                    ", @TableID" +
                    ", @Path" +
                    ", ''" +
                    ", @DateCreated" +
                    ", @DateModified" +
                    ", @UserCreated" +
                    ", @UserModified" +
                    "); select @@identity as IdentityNo";
                sqlCommand.CommandText = string.Format(sqlString, this.Name);
                AddTextParameter(sqlCommand, "@CustomerID", customerID);
                AddTextParameter(sqlCommand, "@TableName", tableName);
                AddTextParameter(sqlCommand, "@TableID", tableID);
                AddTextParameter(sqlCommand, "@Path", path);
                AddTextParameter(sqlCommand, "@DateCreated", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@DateModified", ConvertToSqlDateTime(currentDateTime));
                AddTextParameter(sqlCommand, "@UserCreated", loggedInUser.UserName);
                AddTextParameter(sqlCommand, "@UserModified", loggedInUser.UserName);
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();

                    newId = reader["IdentityNo"].ToString();
                }

            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                connection.Close();
            }

            return newId; //Success
        }

        #region Information exchange

        /// <summary>
        /// Maps a display name to its database table name. The standard text-document label maps to
        /// "TextDocument"; otherwise the first mainDatabaseTable entry with a matching ShowName
        /// wins. It returns "" for empty input and "?" when nothing matches.
        /// </summary>
        private string GetDatabaseTableFromName(string name) //Used for information exchange
        {
            if (name == "")
            {
                return "";
            }
            else
            {
                //Get ShowLocalDatabaseTableName
                if (name == strStandard_TextDocument)
                {
                    name = "TextDocument";
                    return name;
                }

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

        #endregion Information exchange

        #region Show text in local language

        /// <summary>
        /// Reverse of GetDatabaseTableFromName. "TextDocument" maps to the local label; otherwise
        /// it returns the ShowName of the first matching Name. It gives "" for empty input and "?"
        /// for an unknown table.
        /// </summary>
        private string GetNameForDatabaseTable(string table) //Used in search results and local language error messages
        {
            if (table == "")
            {
                return "";
            }
            else
            {
                //Get ShowLocalDatabaseTableName
                if (table == "TextDocument")
                {
                    table = strStandard_TextDocument;
                    return table;
                }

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

        #endregion Show text in local language




        #region Wait form

        /// <summary>
        /// Advances the wait form's progress bar and sleeps briefly around the update so the form
        /// can repaint. In normal mode, increment is scaled up by 1000 for the bar; in million
        /// mode, it is already at bar scale. For example, increment 5 in normal mode sleeps 5 ms
        /// twice and adds 5000. Increment 30000 in million mode sleeps 30 ms twice and adds 30000.
        /// </summary>
        private void WaitFormUpdate(int increment, string text, bool millionBar)
        {
            this.Cursor = Cursors.WaitCursor;

            short shortTime;
            if (millionBar == false)
            {
                shortTime = (short)increment;
            }
            else
            {
                shortTime = (short)(increment / 1000);
            }

            // Each sleep is kept between 1 and 50 ms, so small increments still pause and large
            // ones cannot stall the UI for long.
            if (shortTime < 1)
            {
                shortTime = 1;
            }
            else if (shortTime > 50)
            {
                shortTime = 50;
            }

            System.Threading.Thread.Sleep((int)shortTime);

            if (millionBar == false)
            {
                WaitForm.IncrementProgressBar(increment * 1000);
            }
            else
            {
                WaitForm.IncrementProgressBar(increment);
            }
            System.Threading.Thread.Sleep((int)shortTime);

            // Empty text keeps the current caption. This sets the wait form's window text, whereas
            // WaitFormUpdateText sets its label.
            if (!string.IsNullOrEmpty(text))
            {
                WaitForm.Text = text;
            }
            WaitForm.Focus();
            WaitForm.Refresh();

            WaitForm.progressBar.Refresh();
        }

        private void WaitFormUpdate(int increment, string text)
        {
            WaitFormUpdate(increment, text, false);
        }

        /// <summary>
        /// Shows the wait form with the Cancel button visible only when cancelOption is true, and
        /// switches this form to the wait cursor.
        /// </summary>
        private void WaitFormShow(bool cancelOption)
        {
            bool showCancelButton = true;

            if (cancelOption == showCancelButton)
            {
                WaitForm.buttonCancel.Visible = true;
            }
            else
            {
                WaitForm.buttonCancel.Visible = false;
            }

            WaitForm.Show();
            this.Cursor = Cursors.WaitCursor;
        }

        private void WaitFormShow()
        {
            WaitFormShow(false);
        }

        /// <summary>
        /// Restores the cursor and hides the wait form. If the form is visible, the bar gets a
        /// final 1500 increment with short pauses so the user sees it advance, then it is hidden
        /// and reset. The reset happens only on that visible path.
        /// </summary>
        private void WaitFormHide()
        {
            try
            {
                this.Cursor = Cursors.Default;

                if (WaitForm.Visible == false)
                {
                    //Back to normal form
                    WaitForm.Hide();
                    WaitForm.Visible = false;

                }
                else
                {
                    System.Threading.Thread.Sleep(200); //Ok, this is insane...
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

                    //Back to normal form
                    WaitForm.Hide();
                    WaitForm.Visible = false;
                    this.Cursor = Cursors.Default;
                    WaitForm.ResetProgressBar();
                }
            }
            catch (Exception)
            {
                //Back to normal form
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

            // A last check catches a form that is still visible after the steps above, waiting 500
            // ms before hiding it again.
            if (WaitForm.Visible == true)
            {
                //Try again
                System.Threading.Thread.Sleep(500);
                //Back to normal form
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

        }

        /// <summary>
        /// Picks a wait-form pause from the attempt number: 0 gives 500 ms, 1–2 give 2000 ms, 3–4
        /// give 4000 ms. Above 4, it pauses 5000 ms and then shows a message box. The box combines
        /// a Swedish failure text, the SQL error number and the exception message, with the attempt
        /// number as its caption.
        /// </summary>
        private void SqlConnectionError(SqlException exception, short attempt, bool critical)
        {
            if (attempt == 0)
            {
                short temp = 0;
                // temp is always 0 here, so the text starts with "0: ".
                WaitFormPause(500, temp + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 1 || attempt == 2)
            {
                short temp = attempt;
                WaitFormPause(2000, temp + ": Provar att ansluta till databasen...");
            }
            else if (attempt == 3 || attempt == 4)
            {
                short temp = attempt;
                WaitFormPause(4000, temp + ": Provar att ansluta till databasen...");
            }
            else
            {
                string messageString = "";

                if (attempt > 4)
                {
                    short temp2 = attempt;

                    WaitFormPause(5000, temp2 + ": Provar att ansluta till databasen...");

                    string dataBaseErrorString;
                    dataBaseErrorString = exception.Message;

                    string textString;

                    if (exception.Number == 4064)
                    {
                        int temp3;
                        temp3 = exception.Number;
                        textString = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + temp3;
                    }
                    else
                    {
                        int temp3;
                        temp3 = exception.Number;
                        textString = "Kunde inte ansluta till databasen." + temp3;
                    }

                    // The SQL Server message is quoted on its own lines after the local text.
                    messageString = textString + "\n\r\n\rSQL felmeddelande:\n\r\"" + dataBaseErrorString + "\"";
                }

                int dataBaseErrorNumberInteger = attempt;

                MessageBox.Show(messageString, dataBaseErrorNumberInteger.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
        }

        private void SqlExceptionMessage(SqlException exception)
        {
        }

        /// <summary>
        /// Shows the wait form, sets its caption, then loops milliseconds / 10 times. Each pass
        /// calls WaitFormUpdate(5, ""), which sleeps 5 ms twice, then sleeps 10 ms more, so each
        /// pass takes about 20 ms. For example, 500 gives 50 passes, roughly 1 s, adding 250000 to
        /// the bar. Values under 10 skip the loop.
        /// </summary>
        private void WaitFormPause(int milliseconds, string text)
        {
            int time;
            int timeTemp = milliseconds / 10;

            WaitFormShow();
            WaitFormUpdate(1, text);
            if (0 < timeTemp)
            {
                time = timeTemp;
                do
                {
                    WaitFormUpdate(5, "");

                    System.Threading.Thread.Sleep(10);
                    time--;
                } while (time > 0);
            }
            WaitFormHide();
        }

        #endregion Wait form

        /// <summary>
        /// Opens the connection, retrying while the connectionAttempt field is below
        /// maxConnectionAttempt. Success resets the counter to 0 and returns true. Each failure
        /// increments it, closes the connection and calls SqlConnectionError, which pauses by
        /// attempt number. Because the counter is a field and only success resets it here, a call
        /// made after the limit is reached returns false without trying.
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
                catch (SqlException exception)
                {
                    connectionAttempt = (short)(connectionAttempt + 1);
                    try
                    {
                        // Close is attempted before the next try, and any SqlException it throws
                        // is ignored so the retry loop continues.
                        connection.Close();
                    }
                    catch (SqlException)
                    {
                    }
                    SqlConnectionError(exception, connectionAttempt, critical);
                }
            }

            return false;
        }

        private void WaitFormTopMost(bool topMost)
        {
        }

        /// <summary>
        /// Changes the label inside the wait form and repaints it at once, leaving the caption set
        /// by WaitFormUpdate unchanged.
        /// </summary>
        private void WaitFormUpdateText(string text)
        {
            WaitForm.label.Text = text;
            WaitForm.label.Refresh();
        }

        private DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            // The wait form is passed as owner, so the message box opens over it rather than over
            // this form.
            return MessageBox.Show(WaitForm, message, title, button, icon);
        }

        #endregion Common functions

        #region Form

        //Load
        private void TextDocument_Load(object sender, System.EventArgs e)
        {
            // boolLoadFinished keeps the one-time setup from running again when Load fires more
            // than once.
            if (boolLoadFinished == false) //Main load
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any setup runs, so even a failing setup is not repeated on a
            // later Load.
            boolLoadFinished = true;

            DeclareCommonParameters();

            //Common parameters
            formOpen = false;
            currentColumnTextDocument = 0;
            currentSortAscendingTextDocument = true;
            currentTextDocument = "";
            currentAction = Action.None;

            // The editor form gets the same main directory, and its own load flag is cleared so it
            // runs its first-load setup when next shown.
            TextEditorForm.mainDirectory = mainDirectory;
            TextEditorForm.boolLoadFinished = false;

            boolChangeText = true;

            LoadTextDocumentForm();

            TextDocumentResizeForm();

            CheckFormValues(this);
        }

        //Activate
        private void TextDocument_Activated(object sender, System.EventArgs e)
        {
            // Checks three cases in order. If the editor is open, focus moves to it. If the user
            // is returning from the editor, its text is taken back. Otherwise, on the first
            // activation since the form was opened, settings, server, connection and user are
            // loaded and the form is filled.
            bool openForm = true;

            if (TextEditorForm.Visible == openForm)
            {
                TextEditorForm.Focus();
            }
            else if (currentAction == Action.TextEditor)
            {
                //Text is collected in Text Edit
                TextDocumentTextBoxChanged();
                textBoxText.Text = TextEditorForm.richTextBox.Text; //Insert the same text in order to have the same undo
                // The plain text alone would lose formatting, so the RTF is copied into the rich
                // text box as well.
                richTextBoxText.Rtf = TextEditorForm.richTextBox.Rtf;
                currentAction = Action.None;
            }
            else if (formOpen != openForm)
            {
                formOpen = true;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // Loading the user's settings is attempted only after the database is found on the
                // server; either failure shows the same no-connection message.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    // A user with no CustomerRead access is told so and the form is hidden through
                    // CloseForm.
                    if ((short)loggedInUser.CustomerRead == 0)
                    {
                        NoUserAccessMessage();
                        CloseForm();
                    }

                    UpdateTextDocumentList();
                    TextDocumentClear();
                    ValidateForm();

                    // ProcessStop is called only after a successful connection and user load, once
                    // the list, the cleared fields and the form validation are done.
                    ProcessStop();
                }
            }


        }

        //Closing
        private void TextDocument_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            //Do not close the form but hide it
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;

            // CloseForm runs for every close reason. The close is cancelled only when the user
            // closes the form, so temp files are removed and the document is saved even when the
            // close goes ahead for other reasons.
            CloseForm();
        }

        //Close
        private void CloseForm()
        {
            //Delete temporary files
            DeleteFile(tempDirectory + "temp.txt");
            DeleteFile(tempDirectory + "temp.rtf");

            //Try to save
            SaveTextDocumentForm();

            // Clearing formOpen makes the next activation reload settings, connection and user.
            formOpen = false;
            this.Visible = false;
        }

        //ProperSql
        private void controlBox_Leave(object sender, System.EventArgs e)
        {
            // Any control wired to this Leave handler has its text passed through ProperSqlString
            // when focus leaves it, so stored values are normalized at entry time.
            Control box = (Control)sender;
            box.Text = ProperSqlString(box.Text);
        }

        //NewTextDocument
        private void buttonSaveNew_Click(System.Object sender, System.EventArgs e)
        {
            TextDocumentSaveNew();
        }

        //SaveChangesTextDocument
        private void buttonSaveChanges_Click(System.Object sender, System.EventArgs e)
        {
            TextDocumentSaveChanges();
        }

        #endregion Form
	}
}
