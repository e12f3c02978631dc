/*
 * Gives the Verification form its shared database, file, date-text and progress-window helpers,
 * plus its load, activate and close handlers. Each database helper builds a connection with
 * ConnectToDatabase(databaseConnection2) and opens it only around one command. It closes it in a
 * finally block, so a method that runs two statements reopens the same connection object for the
 * second. SQL errors go to SqlExceptionError and become an empty, false, zero or -1 result instead
 * of being rethrown. The WaitForm helpers share the window and the form cursor: WaitFormShow sets
 * the wait cursor, WaitFormUpdate advances and repaints the bar, and WaitFormHide restores the
 * default cursor. TryToConnect and SqlConnectionError use the connectionAttempt field to wait
 * longer after each failed open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using System.Data.SqlClient;
using System.IO;


namespace Ekonomi
{
    public partial class Verification : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the first active FeePost row that matches searchString and inserts a copy of it as
        /// a new active post on bill newBillID, with a new post number. searchString is appended
        /// right after the Active filter, so it must begin with a clause continuation such as " AND
        /// ...". The copy always gets BillRemindID -1 and BillFee 'False', and its created and
        /// modified stamps come from now and loggedInUser. If nothing matches, it returns without
        /// inserting.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            string returnID;
            returnID = "";

            string orderFeeID, templateFeeID, price, description, vatPercent, vatText;

            orderFeeID = returnID;
            templateFeeID = returnID;
            price = returnID;
            vatText = returnID;
            vatPercent = returnID;
            description = returnID;

            // This runs before the lookup, so a post number is requested even when no source row
            // is found and nothing is inserted.
            string newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                string SQLcommand = "";
                SQLcommand = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                // The text has no {0} placeholder, so string.Format returns it unchanged.
                command.CommandText = string.Format(SQLcommand, this.Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows == true)
                {
                    // Only the first row is copied. With several matches and no ORDER BY, the
                    // server decides which row comes first.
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
                    // Returning here still runs the finally block, so the connection is closed
                    // before the method exits.
                    return;
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                connection.Close();
            }

            // One captured time feeds both DateCreated and DateModified, so the two values are
            // identical on the new row.
            DateTime now = DateTime.Now;

            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;

                string SQLcommand2 = "";
                SQLcommand2 = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                command2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command2.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                command2.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                command2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Price and VatPercent come back through ToString in the current culture and may
                // use a comma. For example, "12,50" is sent as "12.50" so the server reads it as a
                // decimal.
                command2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command2.Parameters.AddWithValue("@VatText", vatText);
                command2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command2.Parameters.AddWithValue("@Description", description);
                command2.Parameters.AddWithValue("@BillDate", billDate);
                command2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                command2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                command2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                command2.CommandText = string.Format(SQLcommand2, this.Name);

                connection.Open();

                // ExecuteReader carries out the INSERT even though no rows are read back.
                SqlDataReader reader2 = command2.ExecuteReader();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Sets every Stock row's Quantity to the negative of its linked OrderService.Amount where
        /// the two differ, and stamps the modification date and user. For example, Amount 5 with
        /// Quantity -3 becomes -5. A row already at -5 is excluded by the != filter and is not
        /// counted. Returns the number of rows changed, or 0 on a SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            int numberOfRows;
            numberOfRows = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                string SQLcommand = "";
                SQLcommand = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                command.CommandText = string.Format(SQLcommand, this.Name);

                connection.Open();
                numberOfRows = command.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return 0;
            }
            finally
            {
                connection.Close();
            }

            // One MultiUpdate log entry with id "-1" stands for the whole batch, and it is written
            // only when at least one row changed.
            if (numberOfRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numberOfRows;
        }

        /// <summary>
        /// Counts active rows in table, assuming its key column is the table name plus "ID". For
        /// example, "Customer" gives COUNT(CustomerID) FROM Customer. Returns -1 on a SQL error so
        /// callers can tell a failure from an empty table. table is placed straight into the SQL
        /// text, so it must be an existing table name.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                string SQLcommand = "";
                SQLcommand = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                command.CommandText = string.Format(SQLcommand, this.Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();

                long count;
                count = 0;

                if (reader.HasRows == true)
                {
                    reader.Read();

                    // COUNT without GROUP BY always returns exactly one row, so this read normally
                    // happens. The value is parsed from its string form into a long.
                    count = System.Convert.ToInt64(reader["COUNT"].ToString());
                }

                // Returning from inside try still runs finally, which closes the connection after
                // the count is read.
                return count;
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return -1;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Stores a file's bytes in FileTable in two steps. First it inserts the binary and reads
        /// back the new identity, then it updates that row with the owner, table link, name,
        /// extension and stamps. Returns the new FileTableID as text. It returns "" when the path
        /// is not an existing file or either SQL step fails. A failure in the second step still
        /// leaves the binary row from the first step stored.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // An empty or blank name is taken from the path, so "reports\a.pdf" gives "a.pdf".
            if (fileNameOnly.Trim() == "") fileNameOnly = Path.GetFileName(fullPath);

            // CHECK FOR FILE OR DIRECTORY
            if (File.Exists(fullPath) == false)
            {
                string message = "";
                // A path that fails File.Exists is either a directory, which gets a warning, or
                // something else, which gets an error. The message language follows
                // selectedLanguage, and any code not listed falls through to the last, Swedish
                // branch.
                if (Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else
                        if (selectedLanguage == "no")
                        {
                            message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                        }
                        else
                            if (selectedLanguage == "de")
                            {
                                message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                            }
                            else
                                if (selectedLanguage == "fi")
                                {
                                    message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                                }
                                else
                                {
                                    message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                                }
                    MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is an invalid file.";
                    }
                    else
                        if (selectedLanguage == "no")
                        {
                            message = "'" + fullPath + "' er en ugyldig fil.";
                        }
                        else
                            if (selectedLanguage == "de")
                            {
                                message = "'" + fullPath + "' er en ugyldig fil.";
                            }
                            else
                                if (selectedLanguage == "fi")
                                {
                                    message = "'" + fullPath + "' on virheellinen tiedosto.";
                                }
                                else
                                {
                                    message = "'" + fullPath + "' är en ogiltig fil.";
                                }
                    MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return "";
                }
            }

            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            string returnID = "";

            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                string SQLcommand = "";
                // The INSERT and SELECT @@identity run as one batch on one connection, so the
                // identity read back comes from this insert. @@identity can also report an
                // identity created by a trigger on FileTable.
                SQLcommand = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";


                command.CommandText = SQLcommand;
                // Size -1 maps to varbinary(max). The whole file is read into memory in one call
                // before the command runs.
                command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                connection.Open();
                SqlDataReader readerInsert = command.ExecuteReader();

                string returnString = "";
                if (readerInsert.HasRows == true)
                {
                    readerInsert.Read();
                    returnString = readerInsert["IdentityNo"].ToString();
                }

                // If the batch returned no row, returnID stays "" and the later UPDATE matches
                // nothing.
                returnID = returnString;
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }


            try
            {
                SqlCommand command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = CommandType.Text;

                DateTime now = DateTime.Now;
                DateTime fileDate;

                fileDate = now;

                string SQLcommand2 = "";

                // Name and extension are written into the text through ProperSqlString with limits
                // 100 and 9, not as parameters. Path.GetExtension keeps the dot, so "a.pdf" stores
                // ".pdf".
                SQLcommand2 = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";

                command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command2.Parameters.AddWithValue("@TableName", tableName ?? "");
                command2.Parameters.AddWithValue("@TableID", tableId ?? "");
                command2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                command2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                command2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@FileTableID", returnID);

                command2.CommandText = string.Format(SQLcommand2, this.Name);

                connection.Open();
                int rows = command2.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }

            return returnID;
        }

        /// <summary>
        /// Uses an empty name so the stored name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by file name and writes its bytes to fileName on disk. It
        /// returns true only when bytes were found and written. The customer filter applies only
        /// for a non-empty customerID. The table filter applies only when both tableName and
        /// tableID are non-empty, so giving just one of them drops both. The lookup uses
        /// Path.GetFileName(fileName), so a target of "out\a.pdf" searches for "a.pdf" but writes
        /// to the full path.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool returnBool = true;

            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            byte[] file = null;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                string where = "";

                // A null customerID is not equal to "", so it still adds the filter, matched
                // against an empty string.
                if (customerID != "")
                {
                    where = " AND CustomerID = @CustomerID";
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }

                string where2 = "";

                if (tableName != "" && tableID != "")
                {
                    where2 = " AND TableName = @TableName AND TableID = @TableID";
                    command.Parameters.AddWithValue("@TableName", tableName ?? "");
                    command.Parameters.AddWithValue("@TableID", tableID ?? "");
                }

                string SQLcommand = "";
                SQLcommand = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + where + where2 + " AND FileName = @FileName";

                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                command.CommandText = string.Format(SQLcommand, this.Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();

                // When several rows share the name, only the first one returned is used.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    file = (byte[])reader["FileBinary"];
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                file = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            // A missing row leaves file null, and SaveFileFromByteArray then returns false without
            // touching the disk.
            returnBool = false;
            if (SaveFileFromByteArray(file, fileName) == true) returnBool = true;

            return returnBool;
        }

        /// <summary>
        /// Passing "" for the customer skips the customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by FileTableID alone, whether or not it is Active, and writes it to
        /// fileName. If no row has that id, it logs an error entry and returns false, because file
        /// stays null.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool returnBool = true;

            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            byte[] file = null;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                string SQLcommand = "";
                SQLcommand = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                command.Parameters.AddWithValue("@FileTableID", id ?? "");

                command.CommandText = string.Format(SQLcommand, this.Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();
                    file = (byte[])reader["FileBinary"];
                }
                else
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                file = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            returnBool = false;
            if (SaveFileFromByteArray(file, fileName) == true) returnBool = true;

            return returnBool;
        }

        /// <summary>
        /// Writes byteArray to fileName with FileMode.Create, which replaces any existing file. A
        /// null array returns false and creates nothing. An empty array creates an empty file and
        /// returns true. Any exception, such as a missing folder or denied access, is logged and
        /// returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                }
                catch (System.Exception e)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, "Could not create the file fetched from database.", e.Message);
                    return false;
                }

                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime, using the current culture's
        /// formats. Each "NOW" token produces the same text as its plain twin, such as %DATENOW%
        /// and %DATE%. No token is a substring of another with its closing %, so the order of the
        /// calls does not change the result. Replace is case-sensitive, and numbers have no
        /// padding: month 3 gives "3", not "03". %DAYOFYEAR% runs from 1 to 366.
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

            // CurrentInfo follows the current thread culture, so month and day names appear in
            // that culture's language.
            System.Globalization.DateTimeFormatInfo info = System.Globalization.DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", info.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", info.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", info.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", info.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Fills the same placeholders from the local current time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime today = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, today);
        }

        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "") return "";

            SqlConnection connection = new System.Data.SqlClient.SqlConnection();

            connection = ConnectToDatabase(databaseConnection2);

            string returnID;
            returnID = "";

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                DateTime today = DateTime.Now;

                string SQLcommand = "";

                SQLcommand = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@Path", path ?? "");
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(today));
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(today));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                command.CommandText = string.Format(SQLcommand, this.Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();
                    returnID = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                connection.Close();
            }

            return returnID;
        }

        /// <summary>
        /// Maps a display name to its table name through mainDatabaseTable, with the text-document
        /// label handled before the array is searched. If nothing matches, the loop ends with
        /// counter equal to Length and the method returns "?". A match at index 2 leaves counter at
        /// 2 and returns that entry's Name.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") return "";

            if (name == strStandard_TextDocument) return "TextDocument";

            int counter;
            counter = 0;
            foreach (MainDatabaseTables tmpMainDatabaseTable in mainDatabaseTable)
            {
                if (tmpMainDatabaseTable.ShowName == name)
                {
                    break;
                }
                counter++;
            }

            if (counter >= mainDatabaseTable.Length) return "?";

            return mainDatabaseTable[counter].Name;
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName. It maps a table name to its ShowName, returns
        /// "?" for an unknown table and "" for an empty one.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") return "";

            if (table == "TextDocument") return strStandard_TextDocument;

            int counter;
            counter = 0;
            foreach (MainDatabaseTables tmpMainDatabaseTable in mainDatabaseTable)
            {
                if (tmpMainDatabaseTable.Name == table)
                {
                    break;
                }
                counter++;
            }

            if (counter >= mainDatabaseTable.Length) return "?";

            return mainDatabaseTable[counter].ShowName;
        }

        /// <summary>
        /// Advances the wait bar and sleeps twice for a pause derived from increment, clamped to 1
        /// through 50 ms so the window gets time to repaint. In normal mode, increment 5 gives a 5
        /// ms pause and adds 5000 to the bar. In million mode, increment 3000 gives a 3 ms pause
        /// and adds 3000. The short cast wraps before clamping, so 70000 becomes 4464 and then 50.
        /// </summary>
        private void WaitFormUpdate(int increment, string text, bool millionBar)
        {
            this.Cursor = Cursors.WaitCursor;

            short pause;
            if (millionBar == false)
            {
                pause = (short)increment;
            }
            else
            {
                pause = (short)(increment / 1000);
            }

            if (pause < 1)
            {
                pause = 1;
            }
            else if (pause > 50)
            {
                pause = 50;
            }

            System.Threading.Thread.Sleep(pause);

            if (millionBar == false)
            {
                // In normal mode the increment is multiplied by 1000 before it reaches the bar. In
                // million mode it is passed unchanged.
                WaitForm.IncrementProgressBar(increment * 1000);
            }
            else
            {
                WaitForm.IncrementProgressBar(increment);
            }

            System.Threading.Thread.Sleep(pause);

            // A null or empty text keeps the window's current caption.
            if (string.IsNullOrEmpty(text) == false)
            {
                WaitForm.Text = text;
            }

            // Refresh paints right away, because this runs on the UI thread between sleeps and
            // would otherwise not repaint until the caller returns.
            WaitForm.Focus();
            WaitForm.Refresh();
            WaitForm.progressBar.Refresh();
        }

        private void WaitFormUpdate(int increment, string text)
        {
            WaitFormUpdate(increment, text, false);
        }

        /// <summary>
        /// Shows WaitForm without blocking, with the Cancel button visible only when cancelOption
        /// is true, and switches this form to the wait cursor.
        /// </summary>
        private void WaitFormShow(bool cancelOption)
        {
            bool boolYes;
            boolYes = true;
            if (cancelOption == boolYes)
                WaitForm.buttonCancel.Visible = true;
            else
                WaitForm.buttonCancel.Visible = false;
            WaitForm.Show();
            this.Cursor = Cursors.WaitCursor;
        }

        private void WaitFormShow()
        {
            WaitFormShow(false);
        }

        /// <summary>
        /// Restores the default cursor and hides WaitForm. If it was visible, it first plays a
        /// short finishing step: about 600 ms of sleeps around a final 1500 added to the bar and
        /// repaints, then a bar reset. Any exception in that step falls back to a plain hide. A
        /// last check waits 500 ms and hides again if the window is still visible.
        /// </summary>
        private void WaitFormHide()
        {
            bool boolYes;
            boolYes = true;

            try
            {
                this.Cursor = Cursors.Default;

                if (WaitForm.Visible == false)
                {
                    WaitForm.Hide();
                    WaitForm.Visible = false;
                }
                else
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

                    this.Cursor = Cursors.Default;

                    WaitForm.ResetProgressBar();
                }
            }
            catch (Exception)
            {
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

            if (WaitForm.Visible == boolYes)
            {
                System.Threading.Thread.Sleep(500);

                WaitForm.Hide();
                WaitForm.Visible = false;
            }
        }

        /// <summary>
        /// Waits longer after each failed connection attempt through WaitFormPause. Attempt 0 waits
        /// 500 ms, 1 or 2 wait 2000 ms, 3 or 4 wait 4000 ms, and above 4 wait 5000 ms and then show
        /// an error box captioned with the attempt number. Error number 4064 gets its own text. A
        /// negative attempt skips the wait and shows a box with an empty message.
        /// </summary>
        private void SqlConnectionError(SqlException e, short attempt, bool critical)
        {
            string errorMessage;

            if (attempt == 0)
            {
                WaitFormPause(500, attempt + ": Provar att ansluta till databasen...");
            }
            else
                if (attempt == 1 || attempt == 2)
                {
                    WaitFormPause(2000, attempt + ": Provar att ansluta till databasen...");
                }
                else
                    if (attempt == 3 || attempt == 4)
                    {
                        WaitFormPause(4000, attempt + ": Provar att ansluta till databasen...");
                    }
                    else
                    {
                        errorMessage = "";
                        if (attempt > 4)
                        {
                            WaitFormPause(5000, attempt + ": Provar att ansluta till databasen...");

                            string originalErrorMessage = e.Message;

                            if (e.Number == 4064)
                            {
                                errorMessage = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + e.Number;
                            }
                            else
                            {
                                errorMessage = "Kunde inte ansluta till databasen." + e.Number;
                            }

                            // The server's own message is appended in quotes after the summary
                            // line.
                            errorMessage = errorMessage + "\n\r" + "\n\r" + "SQL felmeddelande:" + "\n\r" + "\"" + originalErrorMessage + "\"";
                        }

                        System.Windows.Forms.MessageBox.Show(errorMessage, attempt.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
        }

        private void SqlExceptionMessage(SqlException e)
        {
        }

        /// <summary>
        /// Shows the wait window, then calls WaitFormUpdate(5, "") once per 10 ms of milliseconds
        /// before hiding it. Each step also sleeps about 10 ms inside WaitFormUpdate, so 500 ms
        /// gives 50 steps, about one second of waiting and 250000 added to the bar. Values under 10
        /// skip the loop.
        /// </summary>
        private void WaitFormPause(int milliseconds, string text)
        {
            WaitFormShow();
            WaitFormUpdate(1, text);

            int counter;
            int pause = milliseconds / 10;
            if (0 < pause)
            {
                counter = pause;
                while (counter > 0)
                {
                    WaitFormUpdate(5, "");

                    System.Threading.Thread.Sleep(10);
                    counter = counter - 1;
                }
            }

            WaitFormHide();
        }

        /// <summary>
        /// Tries to open connection until connectionAttempt reaches maxConnectionAttempt, pausing
        /// through SqlConnectionError after each failure. connectionAttempt is a field that is
        /// reset only on success. After a call that used up all attempts, later calls return false
        /// at once without trying.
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
                catch (SqlException e)
                {
                    connectionAttempt += 1;

                    try
                    {
                        // Close is wrapped so that a second SqlException here does not hide the
                        // original failure being reported.
                        connection.Close();
                    }
                    catch (SqlException)
                    {
                    }

                    SqlConnectionError(e, connectionAttempt, critical);
                }
            }

            return false;
        }

        private void WaitFormTopMost(bool topMost)
        {
        }

        /// <summary>
        /// Sets the label and refreshes it at once so the new text shows even while the UI thread
        /// is busy.
        /// </summary>
        private void WaitFormUpdateText(string text)
        {
            WaitForm.label.Text = text;
            WaitForm.label.Refresh();
        }

        /// <summary>
        /// WaitForm is the owner, so the box appears above the wait window instead of behind it.
        /// </summary>
        private DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            return System.Windows.Forms.MessageBox.Show(WaitForm, message, title, button, icon);
        }



        private void Verification_Load(object sender, EventArgs e)
        {
            // Load can fire again, so the flag makes sure the first-run setup happens once.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Runs one-time setup, marking loading finished first so a repeat call is skipped. It
        /// resets the template, type and sort state, with column -1 meaning no sort column. It
        /// keeps the To date from going below the current From date and sets strDecimal to the
        /// current culture's separator. It enables the date pickers only when checkBoxDate is
        /// checked, then loads, resizes and checks the form.
        /// </summary>
        private void LoadAtFirstRun()
        {
            bool boolYes;
            boolYes = true;

            boolLoadFinished = true;

            DeclareCommonParameters();

            SetCommonLanguageStrings();

            formOpen = false;

            currentVerificationTemplate = "";
            currentVerificationType = VerificationType.None;
            currentColumn = -1; // NO COLUMN SELECTED!!!!
            currentSortAscending = true;

            DateTime min = dateTimePickerFrom.Value;

            dateTimePickerTo.MinDate = min;

            ValidateForm();

            strDecimal = "";

            string numberTest;
            // 1.2 prints as "1,2" or "1.2" depending on the current culture, giving "," or "."
            // here. A culture using neither leaves strDecimal as "".
            numberTest = System.Convert.ToString(1.2);
            if (numberTest.Contains(",") == true)
            {
                strDecimal = ",";
            }
            else
                if (numberTest.Contains(".") == true)
                {
                    strDecimal = ".";
                }

            if (checkBoxDate.Checked == boolYes)
            {
                dateTimePickerFrom.Enabled = true;
                dateTimePickerTo.Enabled = true;
            }
            else
            {
                dateTimePickerFrom.Enabled = false;
                dateTimePickerTo.Enabled = false;
            }

            buttonClear.Enabled = false;

            LoadVerificationForm();

            VerificationResizeForm();

            CheckFormValues(this);
        }

        /// <summary>
        /// Nothing happens before first-run loading is done, and while the wait window is visible
        /// it only gets focus back. Because the inner check requires formOpen to be false, the
        /// minimized test has no effect: settings, server, connection and user are loaded only on
        /// the first activation after opening. If the server or user login fails, a no-connection
        /// message is shown. Otherwise currencies are refreshed and buttonCreate is disabled.
        /// </summary>
        private void Verification_Activated(object sender, EventArgs e)
        {
            bool boolYes;
            boolYes = true;

            if (boolLoadFinished == false)
            {
            }
            else
                if (WaitForm.Visible == boolYes)
                {
                    WaitForm.Focus();
                }
                else
                {
                    if (this.WindowState != FormWindowState.Minimized || formOpen == false)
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
                            }
                            else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                            {
                                NoConnectionToServerMessage();
                            }
                            else
                            {
                                UpdateCurrenciesFromDatabase();

                                ValidateForm();

                                buttonCreate.Enabled = false;
                            }
                        }
                    }
                }
        }

        private void Verification_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled so the form stays alive and is only hidden. Other
            // reasons, such as application exit, let the close go ahead, and the cleanup below
            // runs in both cases.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            
            CloseVerificationForm();            
        }

        /// <summary>
        /// Hides the wait window, saves the form's state, then clears formOpen and hides the form
        /// so the next activation reloads settings and reconnects.
        /// </summary>
        private void CloseVerificationForm()
        {
            WaitFormHide();

            SaveVerificationForm();

            formOpen = false;
            this.Visible = false;
        }
    }
}
