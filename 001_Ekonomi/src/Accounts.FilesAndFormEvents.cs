/*
 * Gives the Accounts form its database helpers for fee posts, stock levels, row counts and stored
 * files, plus its load, activate and close handling and the account list. Every database method
 * follows one pattern: get a connection from ConnectToDatabase(databaseConnection2), build a text
 * SqlCommand, open it, read or write, report any SqlException through SqlExceptionError, and close
 * the connection in finally. Files go into FileTable in two steps, first the binary insert and
 * then a metadata update keyed by the returned identity. SaveFileFromByteArray writes them back to
 * disk. On the form side, Load runs one-time setup, Activated does a full reload whenever formOpen
 * is false, and FormClosing hides the form through CloseForm instead of disposing it. Account type
 * names live in strAccountType, whose index matches the stored Type value.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Globalization;

namespace Ekonomi
{
    public partial class Accounts : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies one active FeePost row onto a new bill: it reads the first row matching
        /// searchString and inserts it again as a new FeePost tied to newBillID with a fresh post
        /// number. searchString is appended straight after the Active test, so it must start with
        /// its own " AND ..." clause or be empty. An empty string copies the first active fee post
        /// in the whole table. When several rows match, only the first row read is copied.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            //Copy fee posts to bill fee posts

            //Connect to database
            SqlConnection connection = new SqlConnection();
            // The same connection object serves the read and then the insert; the finally blocks
            // close it between the two, so it can be opened a second time.
            connection = ConnectToDatabase(databaseConnection2);

            string StrOrderFeeId;
            string StrTemplateFeeId;
            string StrPrice;
            string StrVatText;
            string StrVatPercent;
            string StrDescription;

            StrOrderFeeId = "";
            StrTemplateFeeId = "";
            StrPrice = "";
            StrVatText = "";
            StrVatPercent = "";
            StrDescription = "";

            // The post number is fetched before anything is read, so it is requested even when no
            // fee post matches and the method returns early.
            string StrNumber = GetNewPostNumber();
            string StrBillFee = "";

            try
            {
                //Read data from database
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = connection;
                sqlCommand2.CommandType = CommandType.Text;

                string mySqlCommand2 = "";
                // There is no ORDER BY, so when several rows match, the database decides which one
                // is read first.
                mySqlCommand2 = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                sqlCommand2.CommandText = System.String.Format(mySqlCommand2, this.Name);

                //Add connection
                connection.Open();

                SqlDataReader readerFeePost = sqlCommand2.ExecuteReader();
                // When nothing matches, the return still runs the finally block: the connection is
                // closed and no insert is attempted.
                if (readerFeePost.HasRows)
                {
                    readerFeePost.Read();
                    StrOrderFeeId = readerFeePost["OrderFeeID"].ToString();
                    StrTemplateFeeId = readerFeePost["TemplateFeeID"].ToString();
                    StrPrice = readerFeePost["Price"].ToString();
                    StrVatText = readerFeePost["VatText"].ToString();
                    StrVatPercent = readerFeePost["VatPercent"].ToString();
                    StrDescription = readerFeePost["Description"].ToString();
                    // StrBillFee holds the source row's BillDate and is written into BillDate of
                    // the new row. The new row's BillFee column is fixed to False in the insert
                    // instead.
                    StrBillFee = readerFeePost["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                // A read error stops the method before the insert, so a failed read never produces
                // a partly copied post.
                return;
            }
            finally
            {
                connection.Close();
            }

            //Write data to database
            //Date
            DateTime dateTimeNow = System.DateTime.Now;
            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for bill
                string mySqlCommand = "";
                // The new row is active and linked to newBillID, with BillRemindID fixed to -1. It
                // keeps the order fee, template fee, price, VAT and description of the source row.
                // It gets the current time as both the created and modified stamp, and the
                // logged-in user as both creator and modifier.
                mySqlCommand = "INSERT INTO [FeePost] " +
                    "([Active]," +
                    "[BillID]," +
                    "[BillRemindID]," +
                    "[OrderFeeID]," +
                    "[TemplateFeeID]," +
                    "[Number]," +
                    "[Price]," +
                    "[VatText]," +
                    "[VatPercent]," +
                    "[Description]," +
                    "[BillFee]," +
                    "[BillDate]," +
                    "[DateCreated]," +
                    "[DateModified]," +
                    "[UserCreated]," +
                    "[UserModified]" +
                    ") " +
                    "VALUES(" +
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
                    "'" + "False" + "', " +
                    "@BillDate, " +
                    "'" + ConvertToSqlDateTime(dateTimeNow) + "', " +
                    "'" + ConvertToSqlDateTime(dateTimeNow) + "', " +
                    "@UserName, " +
                    "@UserName" +
                    ")";

                sqlCommand.CommandText = String.Format(mySqlCommand, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderFeeID", StrOrderFeeId);
                sqlCommand.Parameters.AddWithValue("@TemplateFeeID", StrTemplateFeeId);
                sqlCommand.Parameters.AddWithValue("@Number", StrNumber ?? "");
                // The values were read back as strings, so a decimal comma such as "12,50" is
                // turned into "12.50" before it reaches the database. VatPercent gets the same
                // change, for example "25,00" becomes "25.00".
                sqlCommand.Parameters.AddWithValue("@Price", StrPrice.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", StrVatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", StrVatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", StrDescription);
                sqlCommand.Parameters.AddWithValue("@BillDate", StrBillFee);
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                //Add connection for fee post
                connection.Open();

                // The insert runs through ExecuteReader and nothing is read from the result. The
                // method is void, so an error here is only shown through SqlExceptionError.
                sqlCommand.ExecuteReader();
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Makes each Stock row mirror its order line. Every stock row joined to an OrderService
        /// row through OrderServiceID gets Quantity set to the negative of that row's Amount, so
        /// Amount 5 gives Quantity -5. Returns the number of rows changed, or 0 on a database
        /// error.
        /// </summary>
        private int SyncStockWithOrder()
        {
            //Copy stocklevels from order
            int row = 0;

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Write Stock data to database
            //Date
            DateTime dateTimeNow = System.DateTime.Now;
            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for stock
                string mySqlCommand = "";
                // The last condition skips rows that already hold the right value. The
                // affected-row count therefore counts only real changes, DateModified and
                // UserModified are touched only on those rows, and a second call straight after
                // the first returns 0.
                mySqlCommand = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, " +
                    "DateModified = '" + ConvertToSqlDateTime(dateTimeNow) + "', UserModified = @UserName " +
                    " FROM Stock, OrderService" +
                    " WHERE Stock.OrderServiceID = OrderService.OrderServiceID" +
                    " AND Stock.Quantity != - OrderService.Amount";

                sqlCommand.CommandText = String.Format(mySqlCommand, this.Name);
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                //Add connection for stock
                connection.Open();

                //Update database
                row = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                // Returning 0 here also means the log entry below is not written.
                return 0;
            }
            finally
            {
                connection.Close();
            }

            //Write log the one and only log entry for this transaction
            if (row > 0) InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");

            // row is the ExecuteNonQuery count, so a positive result tells the caller both that
            // stock changed and that one MultiUpdate log entry with ID -1 was written for all the
            // changed rows together.
            return row;

        }

        /// <summary>
        /// Counts the active rows of the given table. The counted column is the table name with
        /// "ID" appended, so the table needs a key column named that way; for example, "Customer"
        /// counts CustomerID. Returns -1 when the query fails, which lets callers tell an error
        /// apart from an empty table (0).
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            long rows = 0;

            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for count
                string mySqlCommand = "";
                // COUNT on a column skips NULLs, so only rows with a non-NULL ID column and Active
                // set to 'True' are counted.
                mySqlCommand = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                sqlCommand.CommandText = String.Format(mySqlCommand, this.Name);

                //Add connection
                connection.Open();

                SqlDataReader reader1 = sqlCommand.ExecuteReader();
                if (reader1.HasRows)
                {
                    reader1.Read();
                    // An aggregate COUNT always yields exactly one row. HasRows is therefore true
                    // whenever the query runs, and the count is read as text and parsed into a
                    // long.
                    rows = Convert.ToInt64(reader1["COUNT"].ToString());
                }
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                return -1;
            }
            finally
            {
                connection.Close();
            }

            return rows;

        }

        /// <summary>
        /// Stores a file from disk in FileTable and returns the new FileTableID as text. It returns
        /// "" when the path is a directory, File.Exists cannot find it, or a database step fails.
        /// The binary content is inserted first to obtain an identity; a second statement then
        /// writes the owning customer, table name, table ID, file name and extension onto that row.
        /// fileNameOnly is the name recorded in the database, while fullPath only supplies the
        /// bytes and the fallback name.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            //Empty name all-together is wrong
            if (fileNameOnly.Trim() == "")
            {
                // A blank name such as "  " falls back to the last part of fullPath, so
                // Docs\offer.pdf is stored under the name offer.pdf.
                fileNameOnly = Path.GetFileName(fullPath);
            }

            //Local variables
            string sqlString = "";

            //Check if file is a directory
            if (!File.Exists(fullPath))
            {
                //Check if directory
                if (Directory.Exists(fullPath))
                {
                    // sqlString is reused here for the message text. The language code picks the
                    // wording, and any code other than the four tested ones gets the last branch.
                    if (selectedLanguage == "en")
                    {
                        sqlString = "'" + fullPath + "'" + " is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlString = "'" + fullPath + "'" + " er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlString = "'" + fullPath + "'" + " er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlString = "'" + fullPath + "'" + " on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        sqlString = "'" + fullPath + "'" + " är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    // A directory is reported as a warning, and a path that is neither a file nor
                    // a directory as an error. Both cases return "" without touching the database.
                    MessageBox.Show(sqlString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        sqlString = "'" + fullPath + "'" + " is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        sqlString = "'" + fullPath + "'" + " er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        sqlString = "'" + fullPath + "'" + " er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        sqlString = "'" + fullPath + "'" + " on virheellinen tiedosto.";
                    }
                    else
                    {
                        sqlString = "'" + fullPath + "'" + " är en ogiltig fil.";
                    }

                    MessageBox.Show(sqlString, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }
            //End of directory or invalid file

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            // The timeout is set on the shared databaseConnection2 object after ConnectToDatabase
            // has already been called for this method. The change stays on that object for later
            // calls.
            databaseConnection2.ConnectTimeOut = 0;

            //Write to database
            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for new file
                sqlString = "";
                // Both statements run as one batch, so the reader returns the identity created by
                // the insert as IdentityNo. At this point the binary row has no metadata.
                // @@identity is the last identity made in the session, which includes any made by
                // triggers.
                sqlString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                sqlCommand.CommandText = sqlString;
                // Size -1 maps to varbinary(max). The whole file is read into memory in one piece
                // before the command runs.
                sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                //Add connection for file
                connection.Open();

                //Read back new ID-number
                SqlDataReader reader = sqlCommand.ExecuteReader();

                //Get the new ID-number
                string generatedID = "";

                // If no row comes back, generatedID stays "" and the update below matches no row.
                if (reader.HasRows)
                {
                    reader.Read();
                    generatedID = reader["IdentityNo"].ToString();
                }

                // Closing here also ends the open reader, which lets the same connection object be
                // opened again for the update.
                connection.Close();

                //Date
                DateTime dateTimeNow = System.DateTime.Now;

                //Write status and text for the file
                try
                {
                    //Create an SqlCommand
                    SqlCommand sqlCommand2 = new SqlCommand();

                    //Connection
                    sqlCommand2.Connection = connection;
                    sqlCommand2.CommandType = CommandType.Text;

                    //Write SQL data for file
                    sqlString = "";
                    // The file name and extension are written as literals through ProperSqlString,
                    // with 100 and 9 as its second argument, while the owner fields use
                    // parameters. Path.GetExtension keeps the leading dot, so "offer.pdf" stores
                    // ".pdf" and a name without a dot stores "".
                    sqlString = "UPDATE FileTable SET Active = 'True'" +
                        ", CustomerID = @CustomerID" +
                        ", TableName = @TableName" +
                        ", TableID = @TableID" +
                        ", FileName ='" + ProperSqlString(fileNameOnly, 100) + "'" +
                        ", FileExtension ='" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "'" +
                        ", Comment ='" + "" + "'" +
                        ", DateCreated = '" + ConvertToSqlDateTime(dateTimeNow) + "'" +
                        ", DateModified = '" + ConvertToSqlDateTime(dateTimeNow) + "'" +
                        ", UserCreated = @UserName" +
                        ", UserModified = @UserName" +
                        " WHERE FileTableID = @FileTableID";

                    sqlCommand2.CommandText = String.Format(sqlString, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
                    sqlCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    sqlCommand2.Parameters.AddWithValue("@FileTableID", generatedID);

                    //Add connection
                    connection.Open();

                    int updateRows = sqlCommand2.ExecuteNonQuery();
                }
                catch (SqlException exc)
                {
                    //Error
                    SqlExceptionError(exc);
                    // When the update fails the method returns "", and the row inserted by the
                    // first statement stays in FileTable without its metadata.
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                // The finally blocks of both try statements still run on this return, so Close is
                // called twice. Closing an already closed SqlConnection is allowed.
                return generatedID;
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Overload that passes "" as the name, so the stored name always comes from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Looks up an active file by name and writes its bytes to fileName on disk, returning true
        /// only when a row was found and the file was written. The customer filter is added only
        /// when customerID is not "". The table filter is added only when both tableName and
        /// tableID are given, so passing "" makes the search wider. All four parameters are added
        /// in every case; the ones for skipped clauses are simply not referenced in the text.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            //Local variables
            byte[] fileContent = null;

            string sqlString2 = "";
            string sqlString3 = "";

            // A null customerID is not equal to "", so it still adds the filter and then matches
            // CustomerID against "" through the ?? below.
            if (customerID != "") sqlString3 = " AND CustomerID = @CustomerID";

            if (tableName != "" && tableID != "")
            {
                sqlString2 = " AND TableName = @TableName AND TableID = @TableID";
            }

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Read from database
            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for file select
                string sqlCommandString = "";
                // Without ORDER BY, when several rows share the name under the same filters, the
                // first row the database returns is the one saved.
                sqlCommandString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + sqlString3 + sqlString2 + " AND FileName = @FileName";
                sqlCommand.CommandText = String.Format(sqlCommandString, this.Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the file-name part is compared, while fileName itself is the write target.
                // For example, Temp\offer.pdf matches the stored name offer.pdf and is saved to
                // Temp\offer.pdf.
                sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                //Add connection on customer to fileTable
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    fileContent = (byte[])reader["FileBinary"];
                }
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                // Leaving fileContent null makes SaveFileFromByteArray return false, so a database
                // error and a missing row both end as false.
                fileContent = null;
            }
            finally
            {
                //Close connection
                connection.Close();
            }

            //Save file with name
            if (SaveFileFromByteArray(fileContent, fileName) == true) return true;

            return false;
        }

        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Same lookup with no customer filter, because an empty customerID skips that clause.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a stored file by its FileTableID and writes it to fileName. Unlike the
        /// name-based lookup, a missing row is also written to the error log before false is
        /// returned.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Read from database
            //Local variables
            byte[] fileContent = null;

            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for file select
                string sqlCommandString = "";
                sqlCommandString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = String.Format(sqlCommandString, this.Name);
                // id is the FileTableID as text, for example the value returned by
                // InsertFileIntoDatabase. It is passed as a string parameter for SQL Server to
                // compare with the key.
                sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                //Add connection on customer to fileTable
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    fileContent = (byte[])reader["FileBinary"];
                }
                else
                {
                    DateTime errorDateTime = System.DateTime.Now;
                    // The error log receives only this fixed text, not the ID that was requested.
                    SaveErrorLogEntry(errorDateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                fileContent = null;
            }
            finally
            {
                //Close connection
                connection.Close();
            }

            //Save file with name
            if (SaveFileFromByteArray(fileContent, fileName) == true) return true;

            return false;
        }

        /// <summary>
        /// Writes byteArray to fileName, replacing any existing file, and returns true on success.
        /// A null array returns false without logging. Any exception while creating or writing the
        /// file is logged through SaveErrorLogEntry and returns false. An empty array creates an
        /// empty file and returns true.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    FileStream fileStreamReturn = new FileStream(fileName, FileMode.Create);
                    fileStreamReturn.Write(byteArray, 0, byteArray.Length);
                    fileStreamReturn.Close();
                    return true;
                }
                catch (Exception exc)
                {
                    DateTime errorDateTime = System.DateTime.Now;
                    SaveErrorLogEntry(errorDateTime, "Could not create the file fetched from database.", exc.Message);
                    return false;
                }
            }
            else
            {
                //Error
                return false;
            }
        }

        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime, formatted by the current
        /// culture. Each *NOW* token and its generic twin give the same value for the given
        /// dateTime. Tokens must match exactly, including case, and any others are left as they
        /// are.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            //Text with strings replaced using now or generic
            //Special holder for today
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            // DateTime.ToString() with no format gives the culture's short date followed by its
            // long time.
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Year and month are plain numbers without padding, so month 3 gives "3", not "03".
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
            //Special holder for this day generic
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // DayOfYear runs from 1 to 366; 366 appears only in leap years.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            //Names
            DateTimeFormatInfo dtfi = DateTimeFormatInfo.CurrentInfo;
            // Names come from the current thread culture, so the same template gives different
            // month and day names on machines with different regional settings.
            text = text.Replace("%MONTHNAME%", dtfi.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dtfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dtfi.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dtfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTimeNow = System.DateTime.Now;

            // Same replacement, using the moment of the call as the date.
            return ReplaceWithCommonDateStrings(text, dateTimeNow);
        }

        /// <summary>
        /// Adds a FileLink row that records a path rather than file content, and returns the new ID
        /// as text. It returns "" when path is "" (nothing is written) or when the insert fails. A
        /// null path passes the first check and is stored as "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            //Allows empty path and does not write anything
            if (path == "") return "";

            //Connect to database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Write status and text to database
            try
            {
                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //DateTimeNow
                DateTime dateTimeNow = System.DateTime.Now;

                //Write SQL data for new file link
                string sqlCommandString = "";

                // The insert and the identity select run as one batch, so the reader's only row
                // carries the new key as IdentityNo.
                sqlCommandString = "INSERT INTO [FileLink] " +
                    "([Active]," +
                    "[CustomerID]," +
                    "[TableName]," +
                    "[TableID]," +
                    "[Path]," +
                    "[Comment]," +
                    "[DateCreated]," +
                    "[DateModified]," +
                    "[UserCreated]," +
                    "[UserModified]" +
                    ") " +
                    "VALUES(" +
                    "'" + "True" + "', " +
                    "@CustomerID, " +
                    "@TableName, " +
                    "@TableID, " +
                    "@Path, " +
                    "'" + "" + "', " +
                    "'" + ConvertToSqlDateTime(dateTimeNow) + "', " +
                    "'" + ConvertToSqlDateTime(dateTimeNow) + "', " +
                    "@UserName, " +
                    "@UserName" +
                    "); select @@identity as IdentityNo";

                sqlCommand.CommandText = String.Format(sqlCommandString, this.Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
                sqlCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                //Add connection for file link
                connection.Open();

                //return row
                SqlDataReader reader = sqlCommand.ExecuteReader();

                //Get the new ID-number
                string generatedID = "";

                if (reader.HasRows)
                {
                    reader.Read();
                    generatedID = reader["IdentityNo"].ToString();
                }

                // Returning from inside try still runs finally, which closes the connection and
                // the reader with it.
                return generatedID;
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Maps a display name to its table name by searching mainDatabaseTable for a matching
        /// ShowName, and the first match wins. "" gives "", the text-document label maps to
        /// "TextDocument" without a search, and a name not found gives "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") return "";
            if (name == strStandard_TextDocument) return "TextDocument";
            foreach (MainDatabaseTables mainDatabaseTables in mainDatabaseTable)
            {
                if (mainDatabaseTables.ShowName == name)
                {
                    return mainDatabaseTables.Name;
                }
            }
            return "?";
        }

        /// <summary>
        /// Reverse of GetDatabaseTableFromName: maps a table name to its ShowName with the same
        /// special cases. A "?" result means the table is not in mainDatabaseTable.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") return "";
            if (table == "TextDocument") return strStandard_TextDocument;
            foreach (MainDatabaseTables mainDatabaseTables in mainDatabaseTable)
            {
                if (mainDatabaseTables.Name == table)
                {
                    return mainDatabaseTables.ShowName;
                }
            }
            return "?";
        }

        private void Accounts_Load(object sender, EventArgs e)
        {
            // boolLoadFinished limits LoadAtFirstRun to the first Load event this instance
            // handles.
            if (boolLoadFinished == false) LoadAtFirstRun();
        }

        /// <summary>
        /// One-time setup. The flag is set first, so the setup is not repeated even if a later step
        /// throws. Clearing formOpen makes the next Activated event run the full load, which does
        /// the database work.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;

            DeclareCommonParameters();

            formOpen = false;

            AccountsImportForm.mainDirectory = mainDirectory;

            currentColumnAccounts = 0;
            currentSortAscendingAccounts = true;
            // currentAccount holds the selected VerificationAccountID as text, and "" means no
            // account is selected.
            if (currentAccount == null) currentAccount = "";

            boolChangeText = true;

            LoadAccountForm();

            CheckFormValues(this);

            AccountsResizeForm();

            currentAction = Action.None;

            // strAccountType gets five slots. Index 0 stays "", and Accounts_Activated fills
            // indexes 1 to 4 with localized names that match the Type values stored for accounts.
            // The array is created only when null, so names already filled are kept.
            if (strAccountType == null)
            {
                strAccountType = new string[5];
                strAccountType[0] = "";
                strAccountType[1] = "";
                strAccountType[2] = "";
                strAccountType[3] = "";
                strAccountType[4] = "";
            }
        }

        /// <summary>
        /// Cancelling only when the reason is UserClosing keeps the form instance alive, hidden by
        /// CloseForm, so it can be shown and reloaded later. For other reasons, such as Windows
        /// shutting down or the application exiting, the close goes ahead after CloseForm has
        /// saved.
        /// </summary>
        private void Accounts_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Avoid closing down the application - Kills all references
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            //Close form
            CloseForm();
        }

        /// <summary>
        /// Saves the form state through SaveAccountForm, then hides the form instead of disposing
        /// it. formOpen false makes the next activation reload settings, connection and user as if
        /// the form were newly opened.
        /// </summary>
        private void CloseForm()
        {
            //Save everything
            SaveAccountForm();

            //Close
            formOpen = false;
            this.Visible = false;
        }

        private void Accounts_Activated(object sender, EventArgs e)
        {
            // While the import form is shown, activating this form gives focus back to the import
            // form.
            if (AccountsImportForm.Visible == true)
            {
                AccountsImportForm.Focus();
            }
            else if (currentAction == Action.Import)
            {
                // Coming back from an import resets the action, then reloads the list and sorts it
                // ascending on column 0 so imported accounts appear. The full reload branch is not
                // reached on this path.
                currentAction = Action.None;
                AccountListUpdate();
                SortListView(listViewAccount, 0, true);
            }

            else if (formOpen == false)
            {
                // formOpen is set before loading, so any further Activated event while it is true
                // skips this branch.
                formOpen = true;

                //Load file and reimport all data from ini-file  
                LoadFileSettings();
                // These loads run before the connection and user checks below, which use
                // currentConnectionName, currentUserName and currentUserPassword.
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                //Load
                //If wrong connection -> close
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    // A failed check shows the message and calls Close, which goes through
                    // Accounts_FormClosing and CloseForm.
                    NoConnectionToServerMessage();
                    this.Close();
                }
                //User not loaded from user table -> close
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    this.Close();
                }
                else
                {
                    //Update list
                    AccountListUpdate();

                    currentAction = Action.None;

                    //User rights
                    ValidateFormForAccounts();

                    //Clear any filter
                    AccountClear();

                    //No access to read
                    if (loggedInUser.VerificationRead == UserAccess.None)
                    {
                        // Without read access the form is hidden through CloseForm rather than
                        // closed.
                        NoUserAccessMessage();
                        CloseForm();
                    }

                    //No access to add -> cannot save at all
                    if (loggedInUser.VerificationSaveNew != UserAccess.Full)
                    {
                        // Import creates new records, so only Full save-new access enables the
                        // button; any lower level disables it.
                        buttonImport.Enabled = false;
                    }
                    else
                    {
                        buttonImport.Enabled = true;
                    }

                    //Language for text reportages
                    selectedLanguage = GetSelectedLanguage();
                    // Index 0 keeps the "" set in LoadAtFirstRun. The combo therefore gets an
                    // empty first entry, and entries 1 to 4 line up with the stored Type values.
                    if (selectedLanguage == "en")
                    {
                        strAccountType[1] = "Asset";
                        strAccountType[2] = "Liability";
                        strAccountType[3] = "Cost";
                        strAccountType[4] = "Income";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strAccountType[1] = "Eiendel";
                        strAccountType[2] = "Gjeld";
                        strAccountType[3] = "Kostnad";
                        strAccountType[4] = "Inntekt";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strAccountType[1] = "Eiendel";
                        strAccountType[2] = "Gæld";
                        strAccountType[3] = "Kostnad";
                        strAccountType[4] = "Indtægt";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strAccountType[1] = "Varat";
                        strAccountType[2] = "Osasto";
                        strAccountType[3] = "Kustannus";
                        strAccountType[4] = "Tulot";
                    }
                    else
                    {
                        strAccountType[1] = "Tillgång";
                        strAccountType[2] = "Skuld";
                        strAccountType[3] = "Kostnad";
                        strAccountType[4] = "Intäkt";
                    }

                    // Items are cleared and refilled on every full load, so a language change
                    // shows the next time the form is opened. Item index equals Type, so Type 2 is
                    // the liability entry.
                    comboBoxType.Items.Clear();
                    for (int lcv = 0; lcv < strAccountType.Length; lcv++)
                    {
                        comboBoxType.Items.Add(strAccountType[lcv]);
                    }
                }
            }
        }

        /// <summary>
        /// Handles Leave for any control it is attached to: when focus leaves, the control's text
        /// is replaced by what ProperSqlString returns for it.
        /// </summary>
        private void controlBox_Leave(object sender, EventArgs e)
        {
            //Every control when left gets sql protected
            Control control = (Control)sender;
            control.Text = ProperSqlString(control.Text);
        }

        /// <summary>
        /// Loads the first selected row of listViewAccount by its account number. If nothing is
        /// selected or the list is empty, nothing is loaded.
        /// </summary>
        private void SelectAccount()
        {
            bool boolReadResult = true;

            int i = 0;
            if (listViewAccount.Items.Count > 0)
            {
                // The scan stops at the first item whose Selected is true. The break covers the
                // case where no item is selected, which leaves i equal to Count.
                while (listViewAccount.Items[i].Selected != boolReadResult)
                {
                    i++;
                    if (i >= listViewAccount.Items.Count) break;
                }
                if (i < listViewAccount.Items.Count)
                {
                    // The number is placed in the WHERE text as a literal with each apostrophe
                    // doubled, so 19'0 becomes '19''0'.
                    LoadSelectedAccount("VerificationAccount.Number = '" + listViewAccount.Items[i].Text.Replace("'", "''") + "'");
                }
            }
        }

        /// <summary>
        /// Fills the edit fields from the first active account matching sqlString, which is
        /// appended after "AND" and so must be a complete condition. currentAccount takes the
        /// account's ID, and boolChangeText is false while the fields are filled. The delete button
        /// is enabled before the lookup, whether or not a row is found. ProcessStart and
        /// ProcessStop bracket the work.
        /// </summary>
        private void LoadSelectedAccount(string sqlString)
        {
            //Can select, update or delete
            buttonDelete.Enabled = true;

            //Connect to Database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Read in textcells
            boolChangeText = false;

            //Start monitoring processes
            ProcessStart();

            try
            {
                //Initialize readers
                SqlDataReader readerVerificationAccount;

                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for select
                string mySqlCommand = "";
                mySqlCommand = "SELECT VerificationAccount.VerificationAccountID,VerificationAccount.Number,VerificationAccount.Name,VerificationAccount.Type FROM VerificationAccount WHERE VerificationAccount.Active = 'True' AND " + sqlString;

                sqlCommand.CommandText = System.String.Format(mySqlCommand, this.Name);

                //Select account
                connection.Open();

                readerVerificationAccount = sqlCommand.ExecuteReader();
                if (readerVerificationAccount.HasRows)
                {
                    readerVerificationAccount.Read();
                    currentAccount = readerVerificationAccount["VerificationAccountID"].ToString();
                    textBoxNumber.Text = readerVerificationAccount["Number"].ToString();
                    textBoxName.Text = readerVerificationAccount["Name"].ToString();
                    // Type must be between 0 and 4 because it indexes strAccountType; for example,
                    // Type 3 shows the cost entry.
                    short typeIndex = Convert.ToInt16(readerVerificationAccount["Type"].ToString());
                    comboBoxType.Text = strAccountType[typeIndex];
                    AccountSaved();
                }
                else
                {
                    // A missing account only shows this message, and currentAccount and the fields
                    // keep their previous values.
                    MessageBox.Show("Could not find the selected Account", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                //Close connection
                connection.Close();
            }

            //Allow text to update again
            boolChangeText = true;

            //Write log entry
            InsertLogEntry(SqlTransactionType.Select, "VerificationAccount", currentAccount);

            //Stop monitoring processes
            ProcessStop();
        }

        /// <summary>
        /// Returns true when at least one active account matches sqlString, a complete condition
        /// appended after "AND". False means either no match or a database error that
        /// SqlExceptionError has already reported.
        /// </summary>
        private bool CheckIfExistAccount(string sqlString)
        {

            //Connect to Database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            try
            {

                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for account check
                string sqlCommandString = "";
                sqlCommandString = "SELECT VerificationAccount.Number FROM VerificationAccount WHERE VerificationAccount.Active = 'True' AND " + sqlString;

                sqlCommand.CommandText = String.Format(sqlCommandString, this.Name);

                //Use, select, insert values
                connection.Open();

                SqlDataReader reader = sqlCommand.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    string number = reader["Number"].ToString();
                    connection.Close();

                    return true;
                }
                else
                {
                    connection.Close();
                    return false;
                }
            }
            catch (SqlException exc)
            {
                //Error
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Rebuilds listViewAccount from all active accounts in number order, adding one item per
        /// account with its number and name through AccountsAddItem. The list is cleared first, so
        /// it stays empty after a database error.
        /// </summary>
        private void AccountListUpdate()
        {

            listViewAccount.Items.Clear();

            //Connect to Database
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            //Start monitoring processes
            ProcessStart();

            try
            {
                //Initialize readers
                SqlDataReader readerCustomer;

                //Create an SqlCommand
                SqlCommand sqlCommand = new SqlCommand();

                //Connection
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;

                //Write SQL data for select
                string mySqlCommand = "";
                // ORDER BY sets only the initial order; Accounts_Activated sorts the list again on
                // column 0 after an import.
                mySqlCommand = "SELECT VerificationAccount.Number,VerificationAccount.Name FROM VerificationAccount WHERE VerificationAccount.Active = 'True' ORDER BY VerificationAccount.Number ASC";

                sqlCommand.CommandText = String.Format(mySqlCommand, this.Name);

                //Add accounts
                connection.Open();

                readerCustomer = sqlCommand.ExecuteReader();

                if (readerCustomer.HasRows)
                {
                    while (readerCustomer.Read())
                    {
                        AccountsAddItem(readerCustomer["Number"].ToString(), readerCustomer["Name"].ToString());
                    }
                }
            }
            catch (SqlException exc)
            {

                //Error
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                connection.Close();
            }

            //Stop monitoring processes
            ProcessStop();
        }

    }
}
