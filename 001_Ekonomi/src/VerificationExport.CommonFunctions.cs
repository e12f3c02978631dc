/*
 * Implements the database, file and progress-window helpers of the verification export form, each
 * opening and closing its own SqlConnection from ConnectToDatabase(databaseConnection2). Fee posts
 * are copied onto a bill, stock quantities are aligned with order amounts, active rows are
 * counted, and files are stored as binaries in FileTable or referenced by path in FileLink, then
 * written back to disk on request. A shared wait window (WaitForm) is shown, advanced and hidden
 * around slow work, and connection retries use it to pause between attempts, counted in the
 * connectionAttempt field. LoadAtFirstRun sets up the form's lists, decimal separator and save
 * dialog exactly once.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Globalization;
using System.Threading;
using System.Security.Cryptography;
using System.Linq;
using System.Data;

using BarcodeLib;

namespace Ekonomi
{
    public partial class VerificationExport : System.Windows.Forms.Form
    {
        /// <summary>
        /// Copies one active FeePost row onto another bill in two steps: a select narrowed by
        /// searchString, then an insert tied to newBillID. Both steps reuse one connection, closing
        /// it in each finally block so the next step can open it again. Nothing is inserted if the
        /// select finds no row or fails, and insert errors are only reported through
        /// SqlExceptionError, so the caller gets no sign of success.
        /// </summary>
        private void CopyFeePostToBill
            (string searchString,
            string newBillID)
        {
            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand, myCommand2;
            SqlDataReader myReader;
            string sqlCommand;
            string orderFeeID, templateFeeID, price, vatText, vatPercent, description;
            orderFeeID = templateFeeID = price = vatText = vatPercent = description = "";

            myConnection = ConnectToDatabase(databaseConnection2);

            // The post number for the new row is fetched before any query runs, so it is taken
            // even when no source row is found later.
            string feeNumber = GetNewPostNumber();

            //First, get orderFee
            string billDate = "";
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";

                // searchString is appended directly after the Active filter, so it must begin with
                // its own connector, for example " AND FeePost.OrderFeeID = 12". String.Format
                // then puts the form's Name in place of any {0} in the text.
                sqlCommand =
                    "SELECT " +
                    "FeePost.OrderFeeID," +
                    "FeePost.TemplateFeeID," +
                    "FeePost.Price," +
                    "FeePost.Description,FeePost.BillDate," +
                    "FeePost.VatPercent," +
                    "FeePost.VatText " +
                    "FROM FeePost " +
                    "WHERE FeePost.Active = 'True'" +
                    searchString;

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, this.Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    // Only the first matching row is read, so a searchString that matches several
                    // posts copies just one of them.
                    myReader.Read();

                    orderFeeID = myReader["OrderFeeID"].ToString();
                    templateFeeID = myReader["TemplateFeeID"].ToString();
                    price = myReader["Price"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    description = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post means no copy. The finally block still closes the
                    // connection before the method returns.
                    return;
                }

            }
            catch (SqlException e)
            {
                // The select failed, so the method returns before the insert step and the bill
                // gets no new post.
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }


            // Then, insert the fee post on the new bill.
            DateTime dtmDateTimeNow = DateTime.Now;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";

                // The copy is always Active, has BillRemindID -1 and BillFee False, and keeps the
                // source post's price, VAT, description and BillDate. Only BillID, Number,
                // creation and modification data are new.
                sqlCommand =
                    "INSERT INTO " +
                    "[FeePost] " +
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
                    "[UserModified])" +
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
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified)";

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                myCommand.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                myCommand.Parameters.AddWithValue("@Number", feeNumber ?? "");
                // The values were read back with the current culture's ToString, so a comma
                // decimal is changed to a point before it is sent, for example "125,50" becomes
                // "125.50". VatPercent gets the same treatment.
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                // BillDate is copied as the text form of the source value, not today's date, so
                // the copy keeps the original bill date.
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                // ExecuteReader runs the INSERT. It returns no rows, and the reader is never read.
                myReader = myCommand.ExecuteReader();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Sets every linked Stock row's Quantity to the negative of its OrderService.Amount and
        /// returns how many rows changed. It returns 0 both when nothing differed and when the
        /// update failed, after SqlExceptionError has reported the failure.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            int numberOfRows = 0;
            string sqlCommand;

            myConnection = ConnectToDatabase(databaseConnection2);

            DateTime dtmDateTimeNow = DateTime.Now;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";

                // The inequality limits the update to rows that are out of line. With Amount 3, a
                // Stock row holding -3 is left alone, while one holding 0 becomes -3 and counts
                // toward the result.
                sqlCommand =
                    "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, " +
                    "DateModified = @DateModified, " +
                    "UserModified = @UserModified  " +
                    "FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID " +
                    "AND Stock.Quantity != - OrderService.Amount";

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, Name);
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                numberOfRows = myCommand.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            // A single MultiUpdate log entry with id "-1" stands for the whole batch, and it is
            // written only when at least one row changed.
            if (numberOfRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numberOfRows;
        }

        /// <summary>
        /// Counts the rows in the given table whose Active column is 'True'. It returns -1 after an
        /// SQL error, so callers can tell a failure apart from an empty table.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader myReader;
            string sqlCommand;

            myConnection = ConnectToDatabase(databaseConnection2);

            long count = 0;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";

                // The key column is derived from the table name, for example "Stock" gives
                // COUNT(StockID) FROM Stock. The table must therefore have a column named after
                // itself plus "ID".
                sqlCommand =
                    "SELECT COUNT (" + table + "ID) AS 'COUNT' " +
                    "FROM " + table + " " +
                    "WHERE Active = 'True'";

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, this.Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                // COUNT without GROUP BY always yields one row, so this branch runs whenever the
                // query succeeds.
                if (myReader.HasRows == true)
                {
                    myReader.Read();

                    count = Convert.ToInt64(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }
            return count;
        }

        /// <summary>
        /// Stores a disk file in FileTable and links it to a customer and a table row. It returns
        /// the new FileTableID as a string, or "" when the path is not a file or either database
        /// step fails. The binary is inserted first and its identity read back, then a second
        /// statement fills in the metadata for that id.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // check only filename and extension if it seems to be a full path.
            if (fileNameOnly.Trim() == "")
            {
                // With an empty fileNameOnly, the stored name comes from the path, for example
                // "C:\Docs\a.pdf" gives "a.pdf", and the extension below becomes ".pdf".
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // The path is checked before any database work. A directory and a missing or
            // unreadable path get different messages, and both return "".
            if (!File.Exists(fullPath))
            {
                string messageText;

                // The file does not exist; check whether it is a directory.
                if (Directory.Exists(fullPath))
                {
                    // The message language follows selectedLanguage, and the last branch is the
                    // fallback for any other value.
                    if (selectedLanguage == "en")
                    {
                        messageText =
                            "\'" + fullPath + "\' is a directory and not a file.\r\n\r\n" +
                            "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText =
                            "\'" + fullPath + "\' er en katalog og ikke en fil.\r\n\r\n" +
                            "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText =
                            "\'" + fullPath + "\' er en mappe og ikke en fil.\r\n\r\n" +
                            "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText =
                            "\'" + fullPath + "\' on hakemisto eikä tiedosto.\r\n\r\n" +
                            "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        messageText =
                            "\'" + fullPath + "\' är en katalog och inte en fil.\r\n\r\n" +
                            "Endast filer kan läggas till.";
                    }
                    // A directory is shown as a warning, while an invalid path below is shown as
                    // an error with the error caption.
                    MessageBox.Show(messageText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        messageText = "\'" + fullPath + "\' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "\'" + fullPath + "\' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "\'" + fullPath + "\' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "\'" + fullPath + "\' on virheellinen tiedosto.";
                    }
                    else
                    {
                        messageText = "\'" + fullPath + "\' är en ogiltig fil.";
                    }
                    MessageBox.Show(messageText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand, myCommand2;
            SqlDataReader myReader;
            string sqlCommand;
            string fileTableID = "";

            myConnection = ConnectToDatabase(databaseConnection2);

            // Update timeout
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                sqlCommand = "";

                // The INSERT carries only the binary, and the trailing select returns the identity
                // of the row just added through the same command.
                sqlCommand = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                // Replace one tag with something else.
                myCommand.CommandText = sqlCommand;
                // Size -1 maps the parameter to varbinary(max). The whole file is read into memory
                // before the command is sent.
                myCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();

                string fileId = "";
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    // The identity arrives as a numeric column and is kept as text, because the
                    // update and the caller both use it as a string.
                    fileTableID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // update table record.
            DateTime dtmDateTimeNow = DateTime.Now;

            try
            {
                myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection;
                myCommand2.CommandType = System.Data.CommandType.Text;

                // The file name and extension go through ProperSqlString with lengths 100 and 9
                // and are placed inside the SQL text. All other values are bound as parameters.
                sqlCommand =
                    "UPDATE FileTable SET " +
                    "Active = 'True', " +
                    "CustomerID = @CustomerID, " +
                    "TableName = @TableName, " +
                    "TableID = @TableID, " +
                    "FileName = '" + ProperSqlString(fileNameOnly, 100) + "', " +
                    "FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', " +
                    "Comment = '" + "" + "', " +
                    "DateCreated = @DateCreated, " +
                    "DateModified = @DateModified, " +
                    "UserCreated = @UserCreated, " +
                    "UserModified = @UserModified " +
                    "WHERE FileTableID = @FileTableID";

                // Replace one tag with something else.
                myCommand2.CommandText = String.Format(sqlCommand, this.Name);
                myCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
                myCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // The WHERE key is the identity returned by the first step, so the update reaches
                // only the row that was just inserted.
                myCommand2.Parameters.AddWithValue("@FileTableID", fileTableID);
                myConnection.Open();
                int column2;
                column2 = myCommand2.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            return fileTableID;
        }

        /// <summary>
        /// Lets the stored file name be taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }



        /// <summary>
        /// Finds an active FileTable row by file name, optionally narrowed by customer and by table
        /// row, and writes its binary to fileName. It returns true only when a row was found and
        /// the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool result = true;

            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader myReader;
            string sqlCommand;
            string whereCustomerID = "";
            string whereTable = "";

            // An empty customerID leaves out the customer filter, so files of every customer
            // match.
            if (customerID != "")
            {
                whereCustomerID = " AND CustomerID = @CustomerID";
            }

            // The table filter is added only when both tableName and tableID are given. With just
            // one of them, neither is used.
            if (tableName != "" && tableID != "")
            {
                whereTable = " AND TableName = @TableName AND TableID = @TableID";
            }

            myConnection = ConnectToDatabase(databaseConnection2);
            byte[] retrievedBuff = null;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";

                sqlCommand =
                    "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + whereCustomerID + whereTable +
                    " AND FileName = @FileName";

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, this.Name);
                // All four parameters are always added. Those not named in the final SQL text are
                // simply unused by the query.
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the name part of fileName is compared, so "C:\Temp\a.pdf" matches a stored
                // "a.pdf", and the file is then written to C:\Temp\a.pdf.
                myCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    // With several matches, the first row returned is the one saved.
                    myReader.Read();
                    retrievedBuff = (byte[])myReader["FileBinary"];
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                retrievedBuff = null;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            // When no row was found the buffer is still null, so SaveFileFromByteArray returns
            // false and so does this method.
            result = false;
            if (SaveFileFromByteArray(retrievedBuff, fileName) == true)
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Searches without a customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Writes the FileTable binary with the given FileTableID to fileName and returns whether
        /// the file was written. A missing id is recorded with SaveErrorLogEntry and gives false.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool result = true;

            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader myReader;
            string sqlCommand;

            myConnection = ConnectToDatabase(databaseConnection2);
            byte[] retrievedBuff = null;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                sqlCommand = "";
                sqlCommand = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, this.Name);
                myCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    retrievedBuff = (byte[])myReader["FileBinary"];
                }
                else
                {
                    // Unlike the name-based lookup, a missing row here is written to the error log
                    // before false is returned.
                    DateTime errorTime = DateTime.Now;
                    SaveErrorLogEntry(errorTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                retrievedBuff = null;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            result = false;
            if (SaveFileFromByteArray(retrievedBuff, fileName) == true)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Writes the buffer to fileName and returns true on success. A null buffer returns false
        /// without logging, and any write error is logged with its message before returning false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                // FileMode.Create replaces an existing file at that path, and the stream is closed
                // only on the success path.
                try
                {
                    // Create file from buffer.
                    FileStream fs = new FileStream(fileName, FileMode.Create);
                    fs.Write(byteArray, 0, byteArray.Length);
                    fs.Close();
                    return true;
                }
                catch (Exception e)
                {
                    DateTime errorTime = DateTime.Now;
                    SaveErrorLogEntry(errorTime, "Could not create the file fetched from database.", e.Message);
                    return false;
                }
            }
            else
            {
                // A null buffer is how the select methods report that no row was found.
                return false;
            }
        }

        /// <summary>
        /// Replaces %...% date tokens in text with parts of dateTime, formatted by the current
        /// culture. Each token is delimited by percent signs, so "%DATE%" never matches inside
        /// "%DATETIME%" or "%DATENOW%", and the order of replacements does not matter.
        /// </summary>
        private System.String ReplaceWithCommonDateStrings(string text, System.DateTime dateTime)
        {
            // Each NOW token and its plain twin give the same output, so old and new template
            // spellings both work.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Month, year and day of year are unpadded numbers, for example month 3 gives "3" and
            // not "03".
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            // Month and day names come from the current thread culture, so the same template
            // yields different words on differently set up machines.
            System.Globalization.DateTimeFormatInfo dateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeFormat.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormat.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormat.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormat.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Fills the date tokens with the current local time.
        /// </summary>
        private System.String ReplaceWithCommonDateStrings(string text)
        {
            System.DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Records a path in FileLink for a customer and table row without copying the file itself.
        /// It returns the new FileLinkID as text, or "" for an empty path or a failed insert.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns at once, without opening a connection.
            if (path == "")
            {
                return "";
            }

            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader myReader;
            string sqlCommand;

            myConnection = ConnectToDatabase(databaseConnection2);

            string fileLinkID = "";

            DateTime dtmDateTimeNow = DateTime.Now;

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                sqlCommand = "";

                // The row is inserted Active with an empty comment, and the trailing select
                // returns its identity in the same round trip.
                sqlCommand =
                    "INSERT INTO " +
                    "[FileLink] " +
                    "([Active]," +
                    "[CustomerID]," +
                    "[TableName]," +
                    "[TableID]," +
                    "[Path]," +
                    "[Comment]," +
                    "[DateCreated]," +
                    "[DateModified]," +
                    "[UserCreated]," +
                    "[UserModified])" +
                    "VALUES(" +
                    "'" + "True" + "', " +
                    "@CustomerID, " +
                    "@TableName, " +
                    "@TableID, " +
                    "@Path, " +
                    "'" + "" + "', " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo";

                // Replace one tag with something else.
                myCommand.CommandText = String.Format(sqlCommand, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.Parameters.AddWithValue("@Path", path ?? "");
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtmDateTimeNow) ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    fileLinkID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // An SQL error gives the same "" as an empty path, so callers cannot tell the two
                // cases apart.
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            return fileLinkID;
        }

        /// <summary>
        /// Maps a table's display name to its database name. The text-document label maps to
        /// "TextDocument", every other name is looked up in mainDatabaseTable, an empty name gives
        /// "", and an unknown one gives "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }
            else if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }

            // The first entry whose ShowName matches wins, so duplicate display names always
            // resolve to the earlier table.
            for (int counter = 0; counter < mainDatabaseTable.Length; counter++)
            {
                if (mainDatabaseTable[counter].ShowName == name)
                {
                    return mainDatabaseTable[counter].Name;
                }
            }

            return "?";
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName, from database name to display name, with the
        /// same "" and "?" results.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
                return "";
            }
            else if (table == "TextDocument")
            {
                return strStandard_TextDocument;
            }

            for (int counter = 0; counter < mainDatabaseTable.Length; counter++)
            {
                if (mainDatabaseTable[counter].Name == table)
                {
                    return mainDatabaseTable[counter].ShowName;
                }
            }

            return "?";
        }

        /// <summary>
        /// Advances the wait window's progress bar and optionally changes its caption, pausing
        /// briefly so the change can be seen. In normal mode the increment is multiplied by 1000
        /// before it reaches the bar, while millionBar callers pass values already on that scale.
        /// </summary>
        private void WaitFormUpdate(int increment, string text, bool millionBar)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            short speedVar;
            // The pause length is derived from the increment. In millionBar mode it is first
            // divided by 1000, so 20000 gives 20 ms.
            if (millionBar == false)
            {
                speedVar = (short)increment;
            }
            else
            {
                speedVar = (short)(increment / 1000);
            }

            // The pause is clamped to 1 to 50 ms, so an increment of 5 sleeps 5 ms, 500 in
            // millionBar mode sleeps 1 ms, and 200 sleeps 50 ms. It happens twice per call.
            if (speedVar < 1)
            {
                speedVar = 1;
            }
            else if (speedVar > 50)
            {
                speedVar = 50;
            }
            System.Threading.Thread.Sleep((int)speedVar);
            // An increment of 5 in normal mode adds 5000 to the bar. The same 5000 in millionBar
            // mode adds 5000.
            if (millionBar == false)
            {
                WaitForm.IncrementProgressBar(increment * 1000);
            }
            else
            {
                WaitForm.IncrementProgressBar(increment);
            }

            System.Threading.Thread.Sleep((int)speedVar);

            // An empty or null text keeps the current caption, which lets callers advance the bar
            // without retitling it.
            if (!string.IsNullOrEmpty(text))
            {
                WaitForm.Text = text;
            }
            // Refresh repaints at once instead of waiting for the message loop, so the bar moves
            // while the caller is still busy.
            WaitForm.Focus();
            WaitForm.Refresh();
            WaitForm.progressBar.Refresh();
        }

        private void WaitFormUpdate(int increment, string text)
        {
            WaitFormUpdate(increment, text, false);
        }

        /// <summary>
        /// Shows the wait window, with the cancel button visible only when cancelOption is true,
        /// and sets the hourglass cursor on this form.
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
            /*
             * Before a long process, usually longer than a second. 
             * This form must be shown to inform the user that the process has started.
             * Only the hourglass icon will appear.
             */
            WaitFormShow(false);
        }

        /// <summary>
        /// Hides the wait window and restores the default cursor. When the window is visible, the
        /// bar first gets a short closing advance and is reset afterwards, so the next WaitFormShow
        /// starts from empty.
        /// </summary>
        private void WaitFormHide()
        {
            bool boolTrue = true;

            try
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;

                // include Progress bar development for better view to user
                if (WaitForm.Visible == boolTrue)
                {
                    // The sleeps and repaints around the increment let the user see the bar move
                    // before the window disappears, adding about 600 ms.
                    System.Threading.Thread.Sleep((int)200);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();

                    System.Threading.Thread.Sleep((int)100);
                    // A fixed 1500 is added, on the same scale as the values WaitFormUpdate sends
                    // to IncrementProgressBar.
                    WaitForm.IncrementProgressBar(1500);

                    System.Threading.Thread.Sleep((int)100);
                    WaitForm.Focus();
                    WaitForm.Refresh();
                    WaitForm.progressBar.Refresh();

                    System.Threading.Thread.Sleep((int)200);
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
            catch (Exception)
            {
                // Any error during the closing sequence still ends with the window hidden.
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

            // second call to hide
            if (WaitForm.Visible == boolTrue)
            {
                // If the window is still visible after the first attempt, it is hidden again after
                // a 500 ms wait.
                System.Threading.Thread.Sleep((int)500);
                WaitForm.Hide();
                WaitForm.Visible = false;
            }
        }

        /// <summary>
        /// Handles one failed connection attempt by pausing with a numbered status text. The pause
        /// grows with the attempt number, and past the fourth attempt an error message with the SQL
        /// error number and text is also shown. The critical flag is accepted but does not change
        /// the outcome.
        /// </summary>
        private void SqlConnectionError(SqlException e, short attempt, bool critical)
        {
            // Decide if you should try to connect again or
            // if the error is critical.
            if (attempt == 0)
            {
                // The pauses are 500 ms for attempt 0, 2000 ms for 1 and 2, 4000 ms for 3 and 4,
                // and 5000 ms plus a message box after that.
                WaitFormPause(500, "0: Provar att ansluta till databasen...");
            }
            else if (attempt >= 1 && attempt <= 2)
            {
                WaitFormPause(2000, attempt.ToString() + ": Provar att ansluta till databasen...");
            }
            else if (attempt >= 3 && attempt <= 4)
            {
                WaitFormPause(4000, attempt.ToString() + ": Provar att ansluta till databasen...");
            }
            else
            {
                string errorMessage = "";
                // Only attempts above 4 build the message. A negative attempt reaches the message
                // box with an empty text.
                if (attempt > 4)
                {
                    WaitFormPause(5000, attempt.ToString() + ": Provar att ansluta till databasen...");
                    System.String errorVar = e.Message;
                    // Error number 4064 gets the longer message, which names another program using
                    // the database as the likely cause. Every error number is appended to the
                    // message.
                    if (e.Number == 4064)
                    {
                        errorMessage = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + e.Number.ToString();
                    }
                    else
                    {
                        errorMessage = "Kunde inte ansluta till databasen." + e.Number.ToString();
                    }
                    errorMessage = errorMessage + "\n\r\n\rSQL felmeddelande:\n\r\"" + errorVar + "\"";
                }
                MessageBox.Show(errorMessage, attempt.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void SqlExceptionMessage(SqlException e)
        {
        }


        /// <summary>
        /// Keeps the wait window on screen for a pause with the given status text, showing it first
        /// and hiding it at the end. The bar advances once per 10 ms of the requested time.
        /// </summary>
        private void WaitFormPause(int milliseconds, string text)
        {
            int loop;
            // The pause is split into centisecond steps, for example 500 ms gives 50 passes. Each
            // pass adds 5000 to the bar, sleeps in WaitFormUpdate, and sleeps another 10 ms here.
            int centiSeconds = milliseconds / 10;

            WaitFormShow();
            WaitFormUpdate(1, text);

            for (loop = centiSeconds; loop > 0; loop--)
            {
                WaitFormUpdate(5, "", false);
                System.Threading.Thread.Sleep(10);
            }

            WaitFormHide();
        }

        /// <summary>
        /// Opens the connection, retrying after each SqlException until connectionAttempt reaches
        /// maxConnectionAttempt. It returns true on the first successful open and false once the
        /// attempts run out. connectionAttempt is a form field shared by all calls, and it is set
        /// back to 0 only after a successful open.
        /// </summary>
        private bool TryToConnect(SqlConnection connection, bool critical)
        {
            while (connectionAttempt < maxConnectionAttempt)
            {
                try
                {
                    // Try to open.
                    connection.Open();
                    // Clearing the counter on success gives the next connection its full number of
                    // attempts.
                    connectionAttempt = 0;
                    return true;
                }
                catch (SqlException e)
                {
                    // The counter is raised before SqlConnectionError runs, so the first failure
                    // is reported as attempt 1 and waits 2000 ms.
                    connectionAttempt = (short)(connectionAttempt + 1);		// increment attempts
                    // make sure that is is closed
                    try
                    {
                        // The connection is closed before the retry so the next Open starts from a
                        // closed state. A failure while closing is ignored so it cannot end the
                        // retry loop.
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
        /// Sets the wait window's label and repaints it at once, so the text shows during work that
        /// holds up the message loop.
        /// </summary>
        private void WaitFormUpdateText(string text)
        {
            WaitForm.label.Text = text;
            WaitForm.label.Refresh();
        }

        /// <summary>
        /// Passes WaitForm as the owner, so the message box belongs to the wait window.
        /// </summary>
        private DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            DialogResult returnValue = MessageBox.Show(WaitForm, message, title, button, icon);

            return returnValue;
        }


        /// <summary>
        /// boolLoadFinished makes the first-run setup happen only once, even if Load is raised
        /// again.
        /// </summary>
        private void VerificationExport_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// One-time setup of the form's defaults, lists, decimal separator and export dialog,
        /// ending with a lower bound on the end-date picker.
        /// </summary>
        private void LoadAtFirstRun()
        {
            bool boolTrue = true;
            // The flag is set before any other setup, so a Load event raised during setup does not
            // start it a second time.
            boolLoadFinished = true;

            // This call comes before any strStandard_ value is read below.
            DeclareCommonParameters();

            radioButtonKeepNumber.Checked = true;

            formOpen = false;

            currentColumn = -1;
            currentSortAscending = true;

            // The transaction labels are taken from the current strStandard_ texts. The fourth one
            // wraps the payment label, so with a payment label "X" it reads "OCR (X)".
            transaction = new string[4];

            transaction[0] = strStandard_Bill;
            transaction[1] = strStandard_CreditBill;
            transaction[2] = strStandard_Payment;
            transaction[3] = "OCR (" + strStandard_Payment + ")";

            // get decimal separator
            strDecimal = "";
            // Formatting 1.2 with the current culture shows which decimal separator the machine
            // uses, for example "1,2" sets strDecimal to ",". If neither sign appears, strDecimal
            // stays "".
            string test = Convert.ToString(1.2);
            if (test.Contains(",") == boolTrue)
            {
                strDecimal = ",";
            }
            if (test.Contains(".") == boolTrue)
            {
                strDecimal = ".";
            }
            textBoxNumber.Text = "1";

            LoadVerificationExportForm();
            ResizeVerificationExportForm();
            CheckFormValues(this);

            // Only the dialog title depends on the language. Every branch sets the same SIE 4 and
            // SIE 5 filter.
            if (selectedLanguage == "en")
            {
                saveFileDialog.Filter = "SIE 4|*.si|SIE 5|*.sie";
                saveFileDialog.Title = "Export to file";
            }
            else if (selectedLanguage == "no")
            {
                saveFileDialog.Filter = "SIE 4|*.si|SIE 5|*.sie";
                saveFileDialog.Title = "Eksporter til fil";
            }
            else if (selectedLanguage == "de")
            {
                saveFileDialog.Filter = "SIE 4|*.si|SIE 5|*.sie";
                saveFileDialog.Title = "Eksporter til fil";
            }
            else if (selectedLanguage == "fi")
            {
                saveFileDialog.Filter = "SIE 4|*.si|SIE 5|*.sie";
                saveFileDialog.Title = "Vie tiedostoon";
            }
            else
            {
                saveFileDialog.Filter = "SIE 4|*.si|SIE 5|*.sie";
                saveFileDialog.Title = "Exportera till fil";
            }
            // FilterIndex counts from 1, so 2 preselects the second entry, "SIE 5|*.sie".
            saveFileDialog.FilterIndex = 2;

            DateTime dateFrom = dateTimePickerFrom.Value;
            // Using the From date as the To picker's MinDate stops the user from choosing an end
            // date before the start date.
            dateTimePickerTo.MinDate = dateFrom;
        }
    }
}
