/*
 * Holds data and form code for the Company form: copying a fee post onto a bill, aligning stock
 * quantities with order amounts, counting active rows, storing and fetching file contents in
 * FileTable, adding FileLink rows, filling date tokens in text, and mapping table names to display
 * names, plus the form's start-up, new-company and company-list handlers. Each database method
 * gets a connection from ConnectToDatabase(databaseConnection2), opens it for one command and
 * closes it in finally, reopening the same object when a second command follows. A SqlException
 * goes to SqlExceptionError, after which the method returns early or with an empty string, 0, -1
 * or false. On the form side, Company_Load runs LoadAtFirstRun once, tabControlMain stays disabled
 * until a list item is selected, and currentCompany tracks the open company: buttonNew_Click sets
 * it from the new row's identity, and listViewCompany_MouseClick checks it before switching.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace Ekonomi
{
    public partial class Company : System.Windows.Forms.Form
    {
        #region General Ticket methods, functions and variables.

        #region --- Code for copying fee post to bill------------------------------------------------

        /// <summary>
        /// Copies the active fee post found by searchString to the bill newBillID.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)// searchString, toBillID
        {
            SqlConnection conn = new SqlConnection();
            // conn is the object returned by ConnectToDatabase; the new SqlConnection on the line
            // above is replaced at once. The same object serves the SELECT and, after it is
            // closed, the INSERT.
            conn = ConnectToDatabase(databaseConnection2);

            String orderFeeID = "";
            String templateFeeID = "";
            String price = "";
            String vatText = "";
            String vatPercent = "";
            String description = "";
            // GetNewPostNumber is called before the lookup, so it runs even when no fee post
            // matches and nothing is inserted.
            String postNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                string strCmd = "";
                SqlCommand cn = new SqlCommand();
                SqlDataReader rdr;

                cn.Connection = conn;
                cn.CommandType = CommandType.Text;
                strCmd = "";

                    //----------------- Read the values by which to find the Fee post -----------
                    strCmd = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                    // searchString is appended right after the Active test, so it must start with
                    // its own clause, such as ' AND FeePost.OrderFeeID = 12'. The text has no {0}
                    // placeholder, so String.Format leaves it unchanged as long as searchString
                    // holds no braces, which String.Format would read as format items.
                    cn.CommandText = String.Format(strCmd, this.Name);

                    conn.Open();
                    rdr = cn.ExecuteReader();
                    // When no row matches, the method returns inside try; finally still closes the
                    // connection and no INSERT runs.
                    if (rdr.HasRows)
                    {
                        // When several active posts match, only the first row the reader yields is
                        // copied, and with no ORDER BY that row is whichever the server returns
                        // first.
                        rdr.Read();// Only one post can be read at a time

                        orderFeeID = rdr["OrderFeeID"].ToString();
                        templateFeeID = rdr["TemplateFeeID"].ToString();
                        price = rdr["Price"].ToString();
                        vatText = rdr["VatText"].ToString();
                        vatPercent = rdr["VatPercent"].ToString();
                        description = rdr["Description"].ToString();
                        // Every value is kept as its ToString text and sent back later as a string
                        // parameter, so the server converts it again on insert. A NULL column
                        // becomes an empty string here.
                        billDate = rdr["BillDate"].ToString();
                    }
                    else
                        return;
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // Returning here skips the INSERT, so a failed lookup copies nothing.
                return;
            }
            finally
            {
                // finally closes the connection on every way out of the try, including the early
                // return when nothing matched.
                conn.Close();
            }
                //------------------------------------------------------------------------------------------


                //---------- Prepare to insert the found fee post into the selected bill -------------------


                DateTime now = DateTime.Now;
                // The INSERT reuses conn, which the finally above closed; a SqlConnection can be
                // opened again after Close.
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;
                    String strCommand = "";

                    strCommand = "INSERT INTO [FeePost]" +
                                " ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                                " VALUES('True', @billID, '-1', @orderFeeID, @templateFeeID, @number, @price, @vatText, @vatPercent, @description, 'False', @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

                    cmd.CommandText = String.Format(strCommand, this.Name);
                    // The new row is active, points at newBillID, and gets BillRemindID '-1' and
                    // BillFee 'False' from literals in the command. OrderFeeID, TemplateFeeID,
                    // price, the VAT fields, the description and the bill date come from the
                    // source post, and only Number and the audit columns are new.
                    cmd.Parameters.AddWithValue("@billID", newBillID ?? "");
                    cmd.Parameters.AddWithValue("@orderFeeID", orderFeeID);
                    cmd.Parameters.AddWithValue("@templateFeeID", templateFeeID);
                    cmd.Parameters.AddWithValue("@number", postNumber ?? "");
                    // Under a culture that writes a comma as the decimal separator, the price text
                    // reads like 12,50; replacing the comma sends 12.50. The VAT percent two lines
                    // down gets the same treatment, so 25,00 is sent as 25.00.
                    cmd.Parameters.AddWithValue("@price", price.Replace(",", "."));
                    cmd.Parameters.AddWithValue("@vatText", vatText);
                    cmd.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                    cmd.Parameters.AddWithValue("@description", description);
                    cmd.Parameters.AddWithValue("@billDate", billDate);
                    // Both stamps use the single DateTime.Now value read before this try, so
                    // DateCreated and DateModified are equal.
                    cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
                    cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
                    cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                    cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName);

                    conn.Open();
                    // The INSERT runs through ExecuteReader; nothing from the returned reader is
                    // used.
                    SqlDataReader rdrNew = cmd.ExecuteReader();

                }
                catch (SqlException exc)
                {
                    // A failed INSERT is reported through SqlExceptionError, and the method then
                    // ends normally, so the void return gives callers no sign of it.
                    SqlExceptionError(exc);
                }
                finally
                {
                    conn.Close();
                }
            //-----------------------------------------------------------------------------------------
        }
        #endregion --- Code for copying fee post to bill------------------------------------------------


        #region --- Code for synchronizing hte stock with orders--------------------------------------

        /// <summary>
        /// Sets the stock quantity of each order service row to the negative order amount where they differ.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection conn = new SqlConnection();
            int rowsAffected = 0;
            try
            {
                // The connection is obtained inside the try here, so a SqlException raised while
                // getting it is handled like a query error and gives 0.
                conn = ConnectToDatabase(databaseConnection2);

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                String strCmd = "";

                // Each matched stock row is set to the negated order amount, so an order amount of
                // 5 gives a quantity of -5. Rows are paired on OrderServiceID. The != test
                // compares the current quantity with that negated amount.
                strCmd = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @dateModified, UserModified = @userModified" +
                    "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                cmd.CommandText = String.Format(strCmd, this.Name);
                // Every row changed by this one statement gets the same DateModified and the
                // logged-in user's name as UserModified.
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(DateTime.Now));
                cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName);

                conn.Open();

                // ExecuteNonQuery returns the number of Stock rows changed. Rows whose quantity
                // already equals the negated amount are kept out by the WHERE clause and are not
                // counted: amounts 3 and 7 against quantities -3 and 0 change one row and return
                // 1.
                rowsAffected = cmd.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // 0 is returned on failure, the same value a run with nothing to change gives, so
                // the result alone does not tell the two apart.
                return 0;
            }
            finally
            {
                conn.Close();
            }

            // One MultiUpdate log entry covers all changed rows, with '-1' in place of a single
            // record id. A run that changes nothing writes no log entry.
            if (rowsAffected > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return rowsAffected;
        }


        #endregion --- Code for synchronizing hte stock with orders-------------------------------------



        #region Counting rows. Returns invalid index = -1 at error.

        // Only active rows are counted.
        private long GetNumberOfActiveRows(String table)
        {
            SqlConnection conn = new SqlConnection();
            try
            {
                conn = ConnectToDatabase(databaseConnection2);

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                String strCmd = "";
                long rowsCounted = 0;

                // The counted column is the table name with ID appended, so table 'Company' gives
                // SELECT COUNT ([CompanyID]) ... FROM [Company]; the table must have a column
                // named that way. Both names pass through QuoteSqlIdentifier. COUNT of a column
                // skips NULL values, and only rows with Active 'True' are included.
                strCmd = "SELECT COUNT (" + QuoteSqlIdentifier(table + "ID") + ") AS 'COUNT' FROM " + QuoteSqlIdentifier(table) + " WHERE Active = 'True'";

                cmd.CommandText = String.Format(strCmd, this.Name);

                conn.Open();

                SqlDataReader rdr = cmd.ExecuteReader();

                // An aggregate without GROUP BY returns one row even for an empty table, so this
                // branch runs and an empty table gives 0.
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // The value passes through its string form before conversion to long.
                    rowsCounted = Convert.ToInt64(rdr["COUNT"].ToString());
                }

                return rowsCounted;

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // -1 marks failure. A real count is never negative, so callers can test for it.
                return -1;
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Wraps a name in square brackets and doubles every closing bracket inside it, so
        /// 'Fee]Post' becomes '[Fee]]Post]' and cannot end the identifier early. A null name gives
        /// '[]'.
        /// </summary>
        private static string QuoteSqlIdentifier(String identifier)
        {
            return "[" + (identifier ?? "").Replace("]", "]]") + "]";
        }

        #endregion Counting rows. Returns invalid index = -1 at error.


        #region --- Code for working with File Table ------------------------------------------------------------

        /// <summary>
        /// Inserts file in to database as FileBinary field. 
        /// First, the file is inserted into a new FileTable row.
        /// Then that row is updated with the file information.
        /// </summary>
        private String InsertFileIntoDatabase(String customerID, String tableName, String tableId, String fullPath, String fileNameOnly)
        {

            // fileNameOnly must not be null, since Trim is called on it. An empty or all-blank
            // value takes the name from the path, so docs\a.txt gives a.txt.
            if(fileNameOnly.Trim()=="")
                fileNameOnly = Path.GetFileName(fullPath);// In this case file name with path is in fullPath. Must therefore extract only the file name

            // The path is checked before any database work, so a bad path shows a message, leaves
            // the database untouched and returns an empty string, which callers must treat as
            // failure.
            if (File.Exists(fullPath) == false)
            {
                String message;
                if (File.Exists(fullPath) == false)
                {
                    // A path that names a folder gets a warning with its own text. The message is
                    // chosen by selectedLanguage, and the last else branch covers any value other
                    // than en, no, de or fi.
                    if (Directory.Exists(fullPath) == true)
                    {
                        if (selectedLanguage == "en")
                            message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                        else if (selectedLanguage == "no")
                            message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                        else if (selectedLanguage == "de")
                            message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                        else if (selectedLanguage == "fi")
                            message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                        else
                            message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";

                        MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return "";
                    }
                }

                // Here if not File and not Directory --> Invalid path or file was deleted recently.

                if (selectedLanguage == "en")
                    message = "'" + fullPath + "' is an invalid file.";
                else if (selectedLanguage == "no")
                    message = "'" + fullPath + "' er en ugyldig fil.";
                else if (selectedLanguage == "de")
                    message = "'" + fullPath + "' er en ugyldig fil.";
                else if (selectedLanguage == "fi")
                    message = "'" + fullPath + "' on virheellinen tiedosto.";
                else
                    message = "'" + fullPath + "' är en ogiltig fil.";

                // Any other missing path, such as a mistyped one or a file removed since it was
                // picked, gets an error box instead of a warning.
                MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";

            }

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            String lastIdentityNumber = "";
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                //----------------------- Insert filename and path into FileTable --------------

                String strCmd = "";
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // The file is read on this client and its bytes are passed as a parameter, so the
                // SQL Server need not reach fullPath.
                strCmd = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                // The command text has no placeholder, so it is used as it is.
                cmd.CommandText = strCmd;
                // File.ReadAllBytes loads the whole file into memory and sends it as
                // varbinary(max), which the size -1 selects. An IO error from reading is not a
                // SqlException, so it is not handled by the catch below.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                conn.Open();
                SqlDataReader rdrNew = cmd.ExecuteReader();
                // The INSERT yields no result set, so the reader's first result is the identity
                // from the trailing SELECT, read as IdentityNo.
                if (rdrNew.HasRows)
                {
                    rdrNew.Read();
                    lastIdentityNumber = rdrNew["IdentityNo"].ToString();
                }

            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // A failed insert returns an empty string before the second step, so no UPDATE
                // runs.
                return "";
            }
            finally
            {
                conn.Close();
            }

            //---------------------------------------------------------------------------

            try
            {
                // Second step: the row created above is filled in with its owner and file details
                // and matched by the identity read earlier. Between the two commands the row holds
                // only the binary.
                SqlCommand cmd2 = new SqlCommand();
                cmd2.Connection = conn;
                cmd2.CommandType = CommandType.Text;
                DateTime currentTime = DateTime.Now;
                String strCmd2 = "";

                strCmd2 = "UPDATE FileTable SET Active = 'True', CustomerID = @customerID, TableName = @tableName, TableID = @tableID, FileName = @fileName, FileExtension = @fileExtension, " +
                    "Comment = '', DateCreated = @dateCreated, DateModified = @dateModified, UserCreated = @userCreated, UserModified = @userModified WHERE FileTableID = @fileTableID";


                cmd2.CommandText = string.Format(strCmd2, this.Name);
                // Null arguments are sent as empty strings.
                cmd2.Parameters.AddWithValue("@customerID", customerID ?? "");
                cmd2.Parameters.AddWithValue("@tableName", tableName ?? "");
                cmd2.Parameters.AddWithValue("@tableID", tableId ?? "");
                // ProperSqlString gets the name with 100 and the extension with 9 as its second
                // argument. Path.GetExtension keeps the leading dot, so 'report.pdf' gives '.pdf',
                // and a name without an extension gives an empty string.
                cmd2.Parameters.AddWithValue("@fileName", ProperSqlString(fileNameOnly, 100));
                cmd2.Parameters.AddWithValue("@fileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9));
                cmd2.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(currentTime));
                cmd2.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(currentTime));
                cmd2.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmd2.Parameters.AddWithValue("@userModified", loggedInUser.UserName);
                cmd2.Parameters.AddWithValue("@fileTableID", lastIdentityNumber);

                conn.Open();
                int rowsAffected = cmd2.ExecuteNonQuery();

                // The new FileTableID is returned as text, the form the two-argument
                // SelectFileFromDatabase overload takes as its id.
                return lastIdentityNumber;
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // If the UPDATE fails, the row from the first step stays in FileTable with only
                // its binary set, and an empty string is returned.
                return "";

            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Passes an empty file name, so the stored name is taken from fullPath.
        /// </summary>
        private String InsertFileIntoDatabase(String customerID, String tableName, String tableId, String fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Fetches the first active stored file that matches the filters and writes it to fileName
        /// on disk. Returns true only when a row was found and the file was written.
        /// </summary>
        private Boolean SelectFileFromDatabase(String customerID, String tableName, String tableID, String fileName)
        {
            String extendCmd = "";
            // Filters are added only for the values given. An empty customerID drops the customer
            // test, and the table test is added only when both tableName and tableID are
            // non-empty, so ('', 'Company', '7', 'a.txt') matches on table and name alone.
            if (customerID != "")
                extendCmd = " AND CustomerID = @customerID";

            if (tableName != "" && tableID != "")
                extendCmd += " AND TableName = @tableName AND TableID = @tableID";

            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);


            byte[] buffer = null;

            try
            {
                String strCmd = "";
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                strCmd = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + extendCmd + " AND FileName = @fileName";

                cmd.CommandText = String.Format(strCmd, this.Name);
                // All three parameters are added even when the built text does not use them; only
                // the ones named in extendCmd take part in the match.
                cmd.Parameters.AddWithValue("@customerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@tableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@tableID", tableID ?? "");
                // Only the file-name part is matched against FileName, while the full fileName is
                // the target path: out\a.txt searches for 'a.txt' and writes to out\a.txt.
                cmd.Parameters.AddWithValue("@fileName", Path.GetFileName(fileName) ?? "");

                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // Only the first matching row is read.
                    buffer = (byte[])rdr["FileBinary"];
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                buffer = null;
                return false;
            }
            finally
            {
                conn.Close();
            }

            // A missing row leaves buffer null, and SaveFileFromByteArray then returns false, so
            // "not found" and "write failed" both give false.
            bool noError = false;
            if (SaveFileFromByteArray(buffer, fileName) == true)
                noError = true;
            else
                noError = false;

            return noError;
        }

        /// <summary>
        /// Runs the same search without a customer filter, because an empty customerID skips that
        /// clause.
        /// </summary>
        private Boolean SelectFileFromDatabase(String tableName, String tableId, String fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Looks up one row by FileTableID alone, with no Active test, and writes its binary to
        /// fileName.
        /// </summary>
        private Boolean SelectFileFromDatabase(String id, String fileName)
        {
            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);


            byte[] buffer = null;

            try
            {
                String strCmd = "";
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                //----------------- Read the FileBinary --------------------
                strCmd = "SELECT FileBinary FROM FileTable WHERE FileTableID = @fileTableID";

                cmd.CommandText = String.Format(strCmd, this.Name);
                // id is compared with FileTableID as the text it arrives in, such as the string
                // InsertFileIntoDatabase returns.
                cmd.Parameters.AddWithValue("@fileTableID", id ?? "");

                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    rdr.Read();
                    buffer = (byte[])rdr["FileBinary"];
                }
                else
                {
                    // Unlike the filtered overload, this one writes a missing row to the error log
                    // before false is returned.
                    DateTime currentTime = DateTime.Now;
                    SaveErrorLogEntry(currentTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                buffer = null;
                return false;
            }
            finally
            {
                conn.Close();
            }

            bool noError = false;
            if (SaveFileFromByteArray(buffer, fileName) == true)
                noError = true;
            else
                noError = false;

            return noError;
        }

        /// <summary>
        /// Used by other methods. Takes a binary byte array and converts it to a file 'fileName'. Name 'filename' must not contain '*' characters.
        /// </summary>
        private Boolean SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            // A null array, which the select methods pass when no row was found, returns false
            // without logging.
            if (byteArray != null)
            {
                try
                {
                    // FileMode.Create replaces an existing file of that name or creates a new one.
                    // The directory part of fileName must already exist, or the exception is
                    // caught below.
                    FileStream stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();
                    return true;
                }
                catch (Exception exc)
                {
                    // Any exception type is caught here, logged with its message, and turned into
                    // false.
                    DateTime currentTime = DateTime.Now;
                    SaveErrorLogEntry(currentTime, "Could not create the file fetched from database.", exc.Message);
                    return false;
                }
            }
            return false;
        }

        #endregion --- Code for working with File Table-------------------------------------------

        //--------------- Replace with common date strings -------------

        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // General Date Text
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            // No token in this method contains another token, so the order of these Replace calls
            // does not change the result. Each token is replaced everywhere it occurs, and Replace
            // is case-sensitive, so %datenow% is left as typed.
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

            // Year and month are plain numbers without padding, so month 3 gives '3', not '03'.
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            // These plain tokens give the same output as the NOW forms above; both spellings are
            // accepted.
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // DayOfYear runs from 1 to 366.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names
            DateTimeFormatInfo formatInfo = CultureInfo.CurrentCulture.DateTimeFormat;
            // Month and day names come from the current culture, the same culture the date and
            // time strings above use by default.
            text = text.Replace("%MONTHNAME%", formatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", formatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", formatInfo.GetAbbreviatedMonthName(dateTime.Month));
            return text.Replace("%ABBREVIATEDDAYNAME%", formatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
        }

        /// <summary>
        /// Fills the tokens with the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        #region Link

        /// <summary>
        /// If path == "" No link entry is created.
        /// </summary>
        /// <returns>INSERTED LINKID COLUMN</returns>
        private String AddFileLink(String tableName, String tableID, String customerID, String path)
        {
            // An empty path creates no row and returns an empty string, the same value a SQL
            // failure gives. A null path passes this test and is stored as an empty string.
            if (path == "")
                return "";

            SqlConnection conn = new SqlConnection();

            try
            {
                conn = ConnectToDatabase(databaseConnection2);

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCmd = "";

                DateTime currentTime = DateTime.Now;

                DateTime now = currentTime;
                strCmd = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                            " VALUES('True', @customerID, @tableName, @tableID, @path, '', @dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo";

                cmd.CommandText = string.Format(strCmd, this.Name);
                cmd.Parameters.AddWithValue("@customerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@tableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@tableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@path", path ?? "");
                cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName);

                conn.Open();
                // The INSERT yields no result set, so the reader's first result is the new row's
                // identity from the trailing SELECT.
                SqlDataReader rdr = cmd.ExecuteReader();
                String identityNumber = "";
                if (rdr.HasRows)
                {
                    rdr.Read();
                    identityNumber = rdr["IdentityNo"].ToString();
                }
                // The new FileLink id is returned as text, or an empty string if no identity row
                // came back.
                return identityNumber;
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion Link

        #region --- Table Name and Name handlning ------------------------------------------------


        //----------------------- Getdatabasetablefromname --------------------
        string GetDatabaseTableFromName(String name)
        {
            // Maps a display name to its table name: empty stays empty, the text-document label
            // maps to TextDocument, and other names are looked up by ShowName in
            // mainDatabaseTable. The first match wins, and '?' means no match.
            if (name == "")
                return "";

            if (name == strStandard_TextDocument)
                return "TextDocument";

            // ShowName will alawys be like selected language.
            //-------- Search with Show Name (Name depending on language) -----
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].ShowName == name)
                    return mainDatabaseTable[i].Name;
            }

            return "?";
        }


        /// <summary>
        /// Reverse of GetDatabaseTableFromName: a table name maps to its ShowName, with the same
        /// empty, TextDocument and '?' cases.
        /// </summary>
        string GetNameForDatabaseTable(String table)
        {
            if (table == "")
                return "";

            if (table == "TextDocument")
                return strStandard_TextDocument;


            //--------------------------------------------
            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].Name == table)
                    return mainDatabaseTable[i].ShowName;
            }

            return "?";
        }

        #endregion --- Table Name and Name handlning ------------------------------------------------
        #endregion General Ticket methods, functions and variables.

        #region --- Event methods for start up --------------------------------------------------------

        private void Company_Load(object sender, EventArgs e)
        {
            // The boolLoadFinished test limits the start-up work to one run even if Load is raised
            // again.
            if (boolLoadFinished == false)
                LoadAtFirstRun();
        }

        /// <summary>
        /// Perform form opening tasks once only when running first time. Resize per screen will occur now
        /// </summary>
        private void LoadAtFirstRun()
        {
            // The flag is set first, so a Load raised while the steps below run does not start
            // them a second time.
            boolLoadFinished = true;

            numberPosts = 40;



            // The tab control stays disabled until SelectCompany enables it for a chosen list
            // item.
            tabControlMain.Enabled = false;

            formOpen = false;
            // An empty currentCompany tells listViewCompany_MouseClick that there is no open
            // company whose bill info must be saved.
            currentCompany = "";
            currentOurReference = "";
            textChanged = false;
            textChangedReference = false;

            DeclareCommonParameters();

           
            companyNameChanged = false;


            // DeclareCommonParameters runs before LoadForm, and ResizeFormOnce and CheckFormValues
            // run after it, in that order.
            LoadForm();

            ResizeFormOnce(this);



            CheckFormValues(this);

        }

        #region --- Methods, Functions and Events for start -----------------------------------------

        //--------------------- Control box leave event -----------------------------
        private void controlBox_Leave(object sender, EventArgs e)
        {
            // Serves as a shared Leave handler. sender is cast to Control, so any control wired to
            // it has its Text replaced by the ProperSqlString result when focus leaves; a sender
            // that is not a Control makes the cast throw.
            Control currentControl = (Control)sender;
            currentControl.Text = ProperSqlString(currentControl.Text);//Take away unsuitable parameterss
        }

        #endregion --- Methods, Functions and Events for start ------------------------------------------------


        #region --- Methods, events for adding new ---------------------------------------------------

        private void buttonNew_Click(object sender, EventArgs e)
        {
            // Only one company with the placeholder name '--Ny--' may exist at a time. The check
            // runs before anything is cleared or inserted, and the same text is the name in the
            // INSERT below.
            if (!string.IsNullOrEmpty(CheckIfCompanyExists("--Ny--")))
            {
                MessageBox.Show("Ett nytt företag existerar redan. Namnet på detta måste ändras innan ett nytt företag kan skapas", "Meddelande", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // LoadCompany below reads only some fields, so the last company's other fields are cleared first.
            ClearFields();
            SqlConnection conn = new SqlConnection();

            try
            {
                conn = ConnectToDatabase(databaseConnection2);

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCommand = "";

                DateTime now = DateTime.Now;
                DateTime now2 = DateTime.Now;
                // Company add new entry
                strCommand = "INSERT INTO[Company] ([Active],[OrganisationNumber],[Name],[Address1],[Address2],[ZipCode],[City],[Country],[Domicile],[VatNumber],[Email],[Web],[Phone],[Fax],[Bankgiro],[PlusGiro],[Account],[BIC],[IBAN],[Fskatt],[BillPath1],[BillPath2],[BillPath3],[BillPath4],[BillPath5],[BillPath6],[BillPath7],[DateCreated],[DateModified],[UserCreated],[UserModified])" +
                                    " VALUES('" +
                                    "True" + "', '" +
                                    "" + "', '" +
                                    "--Ny--" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '', '" +
                                    "True" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', '" +
                                    "" + "', " +
                                    "@dateCreated, @dateModified, @userCreated, @userModified); select @@identity as IdentityNo";

                // The new row is active, has the placeholder name and Fskatt 'True', and every
                // other listed text column is empty; only the four audit values are parameters.
                // The text has no {0} placeholder, so String.Format returns it unchanged.
                cmd.CommandText = string.Format(strCommand, this.Name);
                cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(now));
                // now and now2 are read one after the other, so DateCreated and DateModified can
                // differ slightly.
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(now2));
                cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName);
                cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName);

                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    rdr.Read();
                    // currentCompany holds the new identity as text and is the company loaded and
                    // logged below.
                    currentCompany = rdr["IdentityNo"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                // On failure the fields are already cleared, but the list and currentCompany keep
                // their earlier values.
                return;
            }

            finally
            {
                conn.Close();
            }

            // The list is refreshed first so it shows the new entry. The new row is then loaded
            // into the fields, and the name box gets focus with its text selected, so typing
            // replaces the placeholder.
            UpdateList();
            LoadCompany(currentCompany);
            textBoxName.Focus();
            textBoxName.SelectAll();

           
            // Insert Default values for OurReferences
            OurReferenceListUpdate();
            OurReferenceClear();

            // The insert is logged only after the row exists and has been loaded.
            InsertLogEntry(SqlTransactionType.Insert, "Company", currentCompany);
        }


        #endregion --- Methods, events for addning new---------------------


        #region Methods for listview (left) ----------------------------------------

        #region Updates list (left side)

        private void UpdateList()
        {
            SqlConnection conn = new SqlConnection();

            conn = ConnectToDatabase(databaseConnection2);


            // The list is emptied before the query, so a SQL failure leaves it empty rather than
            // showing old entries.
            listViewCompany.Items.Clear();

            try
            {

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCmd = "";


                strCmd = "SELECT Name  FROM Company WHERE Active = 'True'";

                cmd.CommandText = String.Format(strCmd, this.Name);

                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.HasRows)
                {
                    // Sorting is switched off so items keep the order the reader returns them in,
                    // and item positions are what SelectCompany passes on.
                    listViewCompany.Sorting = System.Windows.Forms.SortOrder.None;
                    while (rdr.Read())
                    {
                        // Only the name is stored in each item, so an item is identified by its
                        // position in the list.
                        listViewCompany.Items.Add(rdr["Name"].ToString());//Add Column display
                    }
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
            }

            finally
            {
                conn.Close();
            }
        }


        #endregion Updates list (left side)


        //---------------------- Click select one company item ------------------
        private void listViewCompany_MouseClick(object sender, MouseEventArgs e)
        {

            // The open company's bill info is saved before switching. At start currentCompany is
            // empty and the save is skipped.
            if (!string.IsNullOrEmpty(currentCompany))
                SaveBillInfo();

            SelectCompany();
        }

        //------------ Method for selecting a company
        private void SelectCompany()
        {
            //-------- Get information of which one was selected ------------
            for (int i = 0; i < listViewCompany.Items.Count; i++)
            {
                // The first selected item wins: the tab control is enabled and the item's list
                // position, cast to short, goes to LoadSelectedCompany. With no item selected,
                // nothing changes.
                if (listViewCompany.Items[i].Selected == true)
                {
                    tabControlMain.Enabled = true;
                    LoadSelectedCompany((short)i);
                    break;
                }
            }
        }

        #endregion Methods for listview (left) ----------------------------------------
        #endregion --- Event methods for start up --------------------------------------------------------
    }
}
