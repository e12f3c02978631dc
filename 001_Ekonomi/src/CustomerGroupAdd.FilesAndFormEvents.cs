/*
 * Backs the customer group form. It copies fee posts onto bills, resets stock quantities from
 * order amounts and counts active rows. It stores files as binary rows in FileTable, writes them
 * back to disk and records path-only file links. It also fills date placeholders in text and maps
 * table names to display names. Every database method builds its connection from
 * databaseConnection2, opens it once per command and closes it in a finally block, and stamps
 * audit columns with loggedInUser. The form events share formOpen and boolLoadFinished to decide
 * when settings reload, and they save and restore window geometry through a binary file.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using BarcodeLib;
using System.Globalization;
using System.Management;
using System.DirectoryServices;

namespace Ekonomi
{    
    public partial class CustomerGroupAdd : Form
    {
        /// <summary>
        /// Reads the first active FeePost row that matches the extra filter and inserts a copy of
        /// it attached to newBillID under a fresh post number. searchString is appended directly
        /// after the Active condition, so it has to begin with its own connector, such as " AND
        /// BillID = 5". If no row matches or the select fails, nothing is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            // The same connection object serves both the select and the insert; it is closed after
            // the first command and opened again for the second.
            myConnection = ConnectToDatabase(databaseConnection2);

            string mySQL;
            mySQL = "";


            string orderFeeID, templateFeeID, pris, vatText, vatPercent, beskrivning;
            // mySQL is still empty at this point, so every copied field starts as an empty string.
            orderFeeID = mySQL;
            templateFeeID = mySQL;
            pris = mySQL;
            vatText = mySQL;
            vatPercent = mySQL;
            beskrivning = mySQL;

            string newNr;
            // The post number is requested before the lookup, so GetNewPostNumber runs even when
            // the method later returns without inserting.
            newNr = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                mySQL = "";
                mySQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                myCommand.CommandText = String.Format(mySQL, Name);

                myConnection.Open();

                SqlDataReader myReader;

                myReader = myCommand.ExecuteReader();

                // Only the first returned row is copied; with no ORDER BY, which row comes first
                // among several matches is up to the server.
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    orderFeeID = myReader["OrderFeeID"].ToString();
                    templateFeeID = myReader["TemplateFeeID"].ToString();
                    pris = myReader["Price"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    beskrivning = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside the try still runs the finally block, so the connection is
                    // closed on this path too.
                    return;
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            DateTime myDateTime;
            myDateTime = DateTime.Now;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                mySQL = "";
                // The copy is always inserted as active, with BillRemindID fixed to '-1' and
                // BillFee to 'False', whatever the source row held.
                mySQL = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                + "'True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, "
                + "'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                myCommand.CommandText = String.Format(mySQL, Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                myCommand.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                myCommand.Parameters.AddWithValue("@Number", newNr ?? "");
                // The price is read back through ToString, which follows the current culture;
                // under a comma-decimal culture "12,5" becomes "12.5" before the server converts
                // it. VatPercent is treated the same way.
                myCommand.Parameters.AddWithValue("@Price", pris.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", beskrivning);
                // The bill date is passed on as the text read from the source row, without being
                // converted back to a DateTime.
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                // Created and modified stamps share one DateTime.Now value, so both columns of the
                // new row are identical.
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();

                SqlDataReader myReader;

                // The insert runs through ExecuteReader; no rows are read from it, and the finally
                // block closes the connection.
                myReader = myCommand.ExecuteReader();
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Sets each Stock row's Quantity to the negated Amount of its linked OrderService row. For
        /// example, Amount 5 gives Quantity -5. The != condition skips rows that already agree, so
        /// the returned count covers only rows that actually changed. The method returns 0 after
        /// reporting an SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            myConnection = ConnectToDatabase(databaseConnection2);
 
            int i;
            i = 0;

            try
            {
                string mySQL;
                DateTime myDateTime = DateTime.Now;
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                mySQL = "";
                mySQL = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified"
                + "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                myCommand.CommandText = String.Format(mySQL, Name);
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();

                i = myCommand.ExecuteNonQuery();
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                if (1 > 0)
                {
                    return 0;
                }
            }
            finally
            {
                myConnection.Close();
            }

            if (i > 0)
            {
                // A single log entry covers the whole multi-row update, so "-1" is passed in place
                // of one row ID.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return i;
        }

        /// <summary>
        /// Counts active rows, assuming the key column is the table name plus "ID". For example,
        /// "Customer" gives COUNT(CustomerID) FROM Customer. It returns 0 when no row comes back
        /// and -1 after an SQL error, so callers can tell a failure apart from an empty table.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            myConnection = ConnectToDatabase(databaseConnection2);

            string mySQL;
            long result = 0;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                mySQL = "";
                mySQL = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                myCommand.CommandText = String.Format(mySQL, Name);

                myConnection.Open();

                SqlDataReader myReader;

                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    // COUNT ignores NULL keys; the value is turned into text and then parsed as a
                    // 64-bit number.
                    result = Convert.ToInt64(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                if (1 > 0)
                {
                    return -1;
                }
            }
            finally
            {
                myConnection.Close();
            }

            return result;
        }



        /// <summary>
        /// Stores a file in two steps: it first inserts the raw bytes and reads back the new
        /// identity, then fills in that row's metadata. It returns the new FileTableID as a string,
        /// or "" when validation or either SQL step fails. A blank fileNameOnly is replaced by the
        /// name part of fullPath, so the stored name can differ from the name on disk.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            string messageText;
            // A path that is not a file is split into two cases, a directory or something that
            // does not exist, so each gets its own message. The text is chosen by
            // selectedLanguage, and any unlisted code gets the last (Swedish) text.
            if (File.Exists(fullPath) == false)
            {
                if (Directory.Exists(fullPath) == true)
                {                    
                    if (selectedLanguage == "en")
                    {
                        messageText = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        messageText = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    MessageBox.Show(messageText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        messageText = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageText = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageText = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageText = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        messageText = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    MessageBox.Show(messageText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            myConnection = ConnectToDatabase(databaseConnection2);

            string lastID = "";
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string selectSQL = "";
                // Both statements run as one batch, so @@identity returns the identity generated
                // by this insert on the same session and comes back as the reader's single row.
                selectSQL = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                myCommand.CommandText = selectSQL;
                // Size -1 maps the parameter to varbinary(max); the whole file is read into memory
                // before the command is sent.
                myCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                myConnection.Open();

                SqlDataReader myReader;

                myReader = myCommand.ExecuteReader();
                string myText = "";
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    lastID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                if (1 > 0)
                {
                    return "";
                }
            }
            finally
            {
                myConnection.Close();
            }

            //Update this inserted record
            try
            {
                // The second command fills in Active, owner and naming columns on the row created
                // above, matched by the identity just read.
                string mySQL;
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                DateTime myDateTime;
                myDateTime = DateTime.Now;
                DateTime myCreateDateTime;
                myCreateDateTime = myDateTime;
                mySQL = "";
                mySQL = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID"
                + ", FileName = @FileName, FileExtension = @FileExtension, Comment = '', DateCreated = @DateCreated"
                + ", DateModified = @DateModified, "
                + "UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";

                myCommand.CommandText = String.Format(mySQL, Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                myCommand.Parameters.AddWithValue("@FileName", ProperSqlString(fileNameOnly, 100) ?? "");
                // The extension is taken from fileNameOnly, not fullPath, and keeps its dot. For
                // example, "report.pdf" gives ".pdf".
                myCommand.Parameters.AddWithValue("@FileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9) ?? "");
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // lastID stays "" if the first step returned no row, in which case this update
                // matches nothing.
                myCommand.Parameters.AddWithValue("@FileTableID", lastID);

                myConnection.Open();

                int result;
                result = myCommand.ExecuteNonQuery();
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                if (1 > 0)
                {
                    return "";
                }
            }
            finally
            {
                myConnection.Close();
            }

            return lastID;
        }
        /// <summary>
        /// Passes an empty stored name, so the name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath,"");
        }

        /// <summary>
        /// Finds an active FileTable row by file name and writes its bytes to fileName on disk. An
        /// empty customerID drops the customer filter, and the table filter is added only when both
        /// tableName and tableID are non-empty. It returns true only when a row was found and the
        /// file was written. The MarshalAs attribute only sets how the bool is marshalled as one
        /// byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool result = true;
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            myConnection = ConnectToDatabase(databaseConnection2);

            byte[] blob = null;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string mySQL;
                mySQL = "";
                string optionalPart = "";
                string optionalPart2 = "";

                if (customerID != "")
                {
                    optionalPart = " AND CustomerID = @CustomerID";
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }
                if ((tableName != "") && (tableID != ""))
                {
                    optionalPart2 = " AND TableName = @TableName AND TableID = @TableID";
                    myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                    myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                }

                mySQL = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + optionalPart + optionalPart2 + " AND FileName = @FileName";

                myCommand.CommandText = String.Format(mySQL, Name);
                // Only the name part is matched. For example, "C:\temp\a.pdf" is searched as
                // "a.pdf", while the full path is still used as the destination when saving.
                myCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                myConnection.Open();

                SqlDataReader dataReader;

                dataReader = myCommand.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    // With no ORDER BY, the first of several rows sharing a name is whichever the
                    // server returns first.
                    blob = (byte[])(dataReader["FileBinary"]);
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                blob = null;

                if (1 > 0)
                {
                    return false;
                }
            }
            finally
            {
                myConnection.Close();
            }

            // result is always true here, so this returns exactly what SaveFileFromByteArray
            // returns; a null blob (no row found) gives false.
            if (SaveFileFromByteArray(blob, fileName) == result)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Passes an empty customer ID, so rows from any customer with the given table and name can
        /// match.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /// <summary>
        /// Fetches a file by its FileTableID and writes it to fileName. It does not check Active,
        /// so inactive rows are returned as well. When no row is found, an error log entry is
        /// written and the method returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool result = true;
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            myConnection = ConnectToDatabase(databaseConnection2);

            byte[] blob = null;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string selectSQL;
                selectSQL = "";

               selectSQL = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
 
                myCommand.CommandText = String.Format(selectSQL, Name);
                myCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                myConnection.Open();

                SqlDataReader dataReader;

                dataReader = myCommand.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    dataReader.Read();
                    blob = (byte[])(dataReader["FileBinary"]);
                }
                else
                {
                    DateTime myTime = DateTime.Now;
                    SaveErrorLogEntry(myTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                blob = null;

                if (1 > 0)
                {
                    return false;
                }
            }
            finally
            {
                myConnection.Close();
            }

            if (SaveFileFromByteArray(blob, fileName) == result)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the bytes to fileName using FileMode.Create, which overwrites any existing file.
        /// A null array returns false without logging, while a zero-length array still creates an
        /// empty file and returns true. Write failures are logged and return false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {        
            if (byteArray != null)
            {
                try
                {
                    FileStream imgFile = new FileStream(fileName, FileMode.Create);
                    imgFile.Write(byteArray, 0, byteArray.Length);
                    imgFile.Close();
                    return true;        
                }
                catch (Exception myException)
                {
                    DateTime myTime = DateTime.Now;
                    SaveErrorLogEntry(myTime, "Could not create the file fetched from database.", myException.Message);
                    return false;
                }
            }
            else
            {
                return false;
           }
        }

        /// <summary>
        /// Replaces date placeholders in text with values formatted by the current culture. The NOW
        /// and plain forms of a placeholder give the same output for the same dateTime. Month and
        /// year come out as plain numbers without padding; for example, March gives "3" for
        /// %MONTH%.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            //Make replaces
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

            // Month and day names come from the current culture's formatting info, so the language
            // of %MONTHNAME% and %DAYNAME% follows the thread culture.
            System.Globalization.DateTimeFormatInfo dateTimeformatInfo =
                        System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeformatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeformatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeformatInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeformatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }
        /// <summary>
        /// Uses the current local time as the date for every placeholder.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            //Get the current date and time
            DateTime dateTime = DateTime.Now;
           
            return ReplaceWithCommonDateStrings(text, dateTime);

        }

        /// <summary>
        /// Records a reference to a path instead of storing the file's bytes. It returns the new
        /// FileLink identity, or "" when path is empty or the insert fails. Comment is always
        /// stored empty.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {

            if (path == "")
            {
                return "";
            }
            
            SqlConnection sqlConnection1 = new SqlConnection();

            SqlConnection myConnection;

            myConnection = ConnectToDatabase(databaseConnection2);

            string lastID = "";
            string mySQL;
            DateTime myDateTime;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                myDateTime = DateTime.Now;
                DateTime myCreateDateTime;
                myCreateDateTime = myDateTime;
                mySQL = "";
                mySQL = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                + "'True', @CustomerID, @TableName, @TableID, "
                + "@Path, '', @DateCreated"
                + ", @DateModified, @UserCreated, " 
                + "@UserModified); " + "select @@identity as IdentityNo";

                 myCommand.CommandText = String.Format(mySQL, Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.Parameters.AddWithValue("@Path", path ?? "");
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();

                SqlDataReader myReader;

                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    lastID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException myException)
            { 
                SqlExceptionError(myException);
                if (1 > 0)
                {
                    return "";
                }
            }
            finally
            {
                myConnection.Close();
            }

            //return the last inserted ID
            return lastID;
 
        }

        /// <summary>
        /// Maps a display name to its table name by a linear scan of mainDatabaseTable, where the
        /// first match wins. The text-document name is checked first because it is handled outside
        /// the table list. It returns "" for empty input and "?" when nothing matches.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }


            if (name == strStandard_TextDocument)
            {
                return "TextDocument"; ;
            }
            
            int i = 0;
            MainDatabaseTables[] tables = mainDatabaseTable;
            while(i < tables.Length)
            {
                if (tables[i].ShowName == name)
                {
                    return mainDatabaseTable[i].Name;
                }
            i = i + 1;
            }               

            return "?";
        }
        /// <summary>
        /// The reverse of GetDatabaseTableFromName: it maps a table name to its display name, with
        /// the same special case, the same "" and "?" results, and the same first-match rule.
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

            int i = 0;
            MainDatabaseTables[] tables = mainDatabaseTable;
            while(i < tables.Length)
            {
                if (tables[i].Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
                i = i + 1;
            }               

            return "?";
        }



























        /// <summary>
        /// Setup runs only once. Closing the form just hides it, so a later Load on the same
        /// instance does not reload.
        /// </summary>
        private void CustomerGroupAdd_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }
        private void LoadAtFirstRun()
        {
            // The flag is set before any setup work, so a failure later in setup does not cause a
            // second attempt.
            boolLoadFinished = true;

            //Set common variables
            DeclareCommonParameters();

            formOpen = false;

            currentColumnAll = 0;
            currentColumnAdded = 0;
            currentSortAscendingAll = true;
            currentSortAscendingAdded = true;

            // Saved geometry is restored before the layout pass, so CustomerGroupResizeForm lays
            // out controls for the restored size.
            LoadCustomerGroupForm();
            CustomerGroupResizeForm();
            CheckFormValues(this);
        }

        /// <summary>
        /// Runs on every activation but reloads only while formOpen is false. finished == false
        /// evaluates to false, so the condition is formOpen == false, which holds after first load
        /// and after each CloseForm. The settings loaders run in this fixed order before the server
        /// connection is checked.
        /// </summary>
        private void CustomerGroupAdd_Activated(object sender, EventArgs e)
        {
            bool finished = true;
            if (formOpen == (finished == false))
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
                else
                {
                    if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                    {
                        NoConnectionToServerMessage();
                    }
                    else
                    {
                        //Does user have access to change customers?
                        if (loggedInUser.CustomerSaveChanges == 0)
                        {
                            NoUserAccessMessage();
                            CloseForm();
                        }

                        LoadCustomerGroups();
                    }
                }                
            }                            
        }

        /// <summary>
        /// The close is cancelled only when the user closes the window, so the instance survives as
        /// a hidden form; closes for other reasons go through. CloseForm runs either way, so
        /// geometry is saved in both cases.
        /// </summary>
        private void CustomerGroupAdd_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Cancel the closing so that the form is only hidden
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            //Close and save form
            CloseForm();
        }
        /// <summary>
        /// Clearing formOpen makes the next Activated event reload settings and data.
        /// </summary>
        private void CloseForm()
        {
            //Save form locations and sizes as configuration files
            SaveCustomerGroupForm();

            //Set to false
            formOpen = false;

            //Hide the form
            Visible = false;
        }

        private void CustomerGroupAdd_SizeChanged(object sender, EventArgs e)
        {
            CustomerGroupResizeForm();
        }

        /// <summary>
        /// Writes the form name followed by location, size and both column widths as
        /// length-prefixed strings. LoadCustomerGroupForm reads the same fields in the same order,
        /// so both methods must change together. Failed attempts sleep timeBetweenSaveLoad and
        /// retry up to maxSaveAttempts, then the method returns false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveCustomerGroupForm()
        {
            //the file
            FileStream myFile = null;

            //Save the current location of the configuration of the form to file
            //First a new file is created
            int saveNr;
            for (saveNr = 0; saveNr < maxSaveAttempts; saveNr++)
            {
                try
                {
                    myFile = new FileStream(formDirectory + "CustomerGroupAdd.frm", FileMode.Create);
                    BinaryWriter bw = new BinaryWriter(myFile);
                    bw.Write("CustomerGroupAdd");

                    bw.Write(Location.X.ToString());
                    bw.Write(Location.Y.ToString());
                    bw.Write(Size.Width.ToString());
                    bw.Write(Size.Height.ToString());

                    bw.Write(columnHeader1.Width.ToString());
                    bw.Write(columnHeader2.Width.ToString());

                    myFile.Close();

                    return true;
                }
                catch
                {
                    //Close file
                    try
                    {
                        // myFile is null when the FileStream constructor itself threw; the empty
                        // catch absorbs that case.
                        myFile.Close();
                    }
                    catch
                    {
                        //Do nothing
                    }

                    //The error may occur after every other attempt.
                    //Just wait and try again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }


            //Close file
            try
            {
                myFile.Close();
            }
            catch
            {
                //Do nothing
            }

            return false;
        }
        /// <summary>
        /// Restores location, size and column widths written by SaveCustomerGroupForm. A missing
        /// file ends the retries at once because the file only appears after the first save. Other
        /// errors, including parse failures, sleep and retry up to maxLoadAttempts. The method
        /// returns true only on a full read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCustomerGroupForm()
        {
            //the file
            FileStream myFile = null;

            //Load the last location and size of the form from file
            //First open the file
            int loadNr;
            for (loadNr = 0; loadNr < maxLoadAttempts; loadNr++)
            {
                try
                {
                    myFile = new FileStream(formDirectory + "CustomerGroupAdd.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader br = new BinaryReader(myFile);

                    br.ReadString(); //Form name

                    // Each value is parsed as Int16, so anything outside -32768 to 32767 throws,
                    // and the load counts as a failed attempt.
                    Location = new Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString()));
                    // The Size is built from a Point whose X is the width and Y the height.
                    Size = new Size(new Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString())));

                    columnHeader1.Width = Convert.ToInt16(br.ReadString());
                    columnHeader2.Width = Convert.ToInt16(br.ReadString());

                    myFile.Close();

                    return true;
                }
                catch (Exception myException)
                {
                    //Close the file
                    try
                    {
                        myFile.Close();
                    }
                    catch
                    {
                        //Do nothing
                    }

                    //Check if the file is missing
                    //Then no more tries are made or file will never exists
                    //Simple because it has not been created yet
                    if (myException is FileNotFoundException)
                    {
                        break; //A file will only be missing the first time this form is loaded.
                    }
                    else
                    {
                        //The error may occur after every other attempt.
                        //Just wait and try again.
                        Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                }
            }

            return false; //A file could not be found after max attempts
        }

        /// <summary>
        /// Lays out controls against a design size of 262 by 257 scaled by autoScaleRatio, plus
        /// half of autoScaleExtra. sizeChange0w and sizeChange0h are the growth beyond that size,
        /// and half of the width growth goes to each list. For example, with ratio 1 and extra 0, a
        /// width of 462 gives sizeChange0w 200, so each group box widens by 100 and the Added box
        /// shifts right by 100. A window smaller than the design size gives negative changes.
        /// </summary>
        private void CustomerGroupResizeForm()
        {
            Int16 sizeWidthChange;
            Int16 sizeHeightChange;

            Int16 sizeChange0w;
            Int16 sizeChange0h;
            Int16 moveChange0h;

            sizeChange0w = (short)(Size.Width - Convert.ToInt32(autoScaleRatioX * 262) - Convert.ToInt32(autoScaleExtraX * 0.5));
            sizeChange0h = (short)(Size.Height - Convert.ToInt32(autoScaleRatioY * 257) - Convert.ToInt32(autoScaleExtraY * 0.5));

            sizeWidthChange = (short)(sizeChange0w / 2);
            sizeHeightChange = (short)(sizeChange0h / 2);

            moveChange0h = 0;
            // The top "Other" box gets half the height growth but at most 100 scaled units; beyond
            // that the rest goes to the lists. For example, with ratio 1 a height of 657 gives
            // sizeChange0h 400 and half 200, so moveChange0h becomes 200 and sizeHeightChange 100.
            // The top box then grows by 100 and the lists by 300, using all 400.
            if (sizeHeightChange > Convert.ToInt32(autoScaleRatioY * 100))
            {
                moveChange0h = (short)(sizeChange0h - Convert.ToInt32(autoScaleRatioY * 200));
                sizeHeightChange = (short)Convert.ToInt32(autoScaleRatioY * 100);
            }

            // The close button follows the bottom-right corner by the full width and height
            // change.
            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 159) + sizeChange0w, Convert.ToInt32(autoScaleRatioY * 184) + sizeChange0h);

            groupBoxOther.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 222) + sizeChange0w, Convert.ToInt32(autoScaleRatioY * 59) + sizeHeightChange));
            textBoxOther.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 210) + sizeChange0w, Convert.ToInt32(autoScaleRatioY * 34) + sizeHeightChange));

            // Both list groups start below the top box, so they move down by the same
            // sizeHeightChange the top box grew.
            groupBoxAll.Location = new Point(Convert.ToInt32(autoScaleRatioX * 12), Convert.ToInt32(autoScaleRatioY * 77) + sizeHeightChange);
            groupBoxAll.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 108) + sizeWidthChange, Convert.ToInt32(autoScaleRatioY * 101) + moveChange0h + sizeHeightChange));
            listViewAll.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 96) + sizeWidthChange, Convert.ToInt32(autoScaleRatioY * 76) + moveChange0h + sizeHeightChange));

            groupBoxAdded.Location = new Point(Convert.ToInt32(autoScaleRatioX * 126) + sizeWidthChange, Convert.ToInt32(autoScaleRatioY * 77) + sizeHeightChange);
            groupBoxAdded.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 108) + sizeWidthChange, Convert.ToInt32(autoScaleRatioY * 96) + moveChange0h + sizeHeightChange));
            listViewAdded.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 96) + sizeWidthChange, Convert.ToInt32(autoScaleRatioY * 76) + moveChange0h + sizeHeightChange));
        }
    }

}
