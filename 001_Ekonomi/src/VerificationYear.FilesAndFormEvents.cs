/*
 * Holds the verification-year form's database helpers and its lifecycle handlers. Most helpers get
 * a connection from ConnectToDatabase(databaseConnection2), run one command, close the connection
 * in a finally block and pass any SqlException to SqlExceptionError; they report failure with an
 * empty string, false, 0 or -1. Files are stored as bytes in FileTable by an insert followed by an
 * update keyed on the new identity, and SaveFileFromByteArray writes them back to disk; FileLink
 * rows hold only a path. The form runs its one-time setup on Load and connects on its first
 * activation after each opening. When the user closes it, it saves its layout to
 * VerificationYear.frm and hides instead of closing, while buttonAdd_Click and ValidateForm drive
 * the year list and the date dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Net.Mail;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using System.Drawing.Drawing2D;
using System.Media;
using System.Management;
using ZXing;

namespace Ekonomi
{
    public partial class VerificationYear : Form
    {
        /// <summary>
        /// Copies one active FeePost row onto the bill newBillID as a new row. searchString is
        /// appended directly after the Active test in the WHERE clause, so it must begin with its
        /// own connective, for example " AND FeePost.BillID = 12". When several rows match, only
        /// the first one read is copied. If nothing matches or the read fails, the method returns
        /// without inserting anything.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            SqlDataReader myReader;
            string orderFeeID, templateFeeID, price, vatText, vatPercent, description;
            orderFeeID = "";
            templateFeeID = "";
            price = "";
            vatText = "";
            vatPercent = "";
            description = "";

            string sqlString;
            // The new post number is fetched before the read, so one is requested even when no
            // source row is found and nothing is inserted.
            string newFeePostNumber = GetNewPostNumber();

            // Read
            string billDate = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText ";
                sqlString += "FROM FeePost ";
                sqlString += "WHERE FeePost.Active = 'True'";
                sqlString += searchString;
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myConnection.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    orderFeeID = myReader["OrderFeeID"].ToString();
                    templateFeeID = myReader["TemplateFeeID"].ToString();
                    price = myReader["Price"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    description = myReader["Description"].ToString();
                    // Every value is kept as the string from ToString, so a decimal Price comes
                    // back in the current culture's format, for example 125,50 under a culture
                    // that uses a decimal comma.
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                // The same connection object is closed here and reopened for the insert below;
                // this finally block also runs on the early returns above.
                myConnection.Close();
            }

            // Insert new row
            DateTime dateTimeNow = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
                sqlString += "VALUES(";
                // The copy gets BillRemindID '-1', BillFee 'False' and the source's BillDate.
                // OrderFeeID and TemplateFeeID carry over so the copy keeps its link to its
                // source.
                sqlString += "'True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, '";
                // DateCreated and DateModified both come from the single DateTime.Now taken above,
                // so the new row gets identical creation and modification times.
                sqlString += ConvertToSqlDateTime(dateTimeNow);
                sqlString += "', '";
                sqlString += ConvertToSqlDateTime(dateTimeNow);
                sqlString += "', @UserCreated, @UserModified)";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                myCommand.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                myCommand.Parameters.AddWithValue("@Number", newFeePostNumber ?? "");
                // Commas are replaced by dots, so a culture-formatted 125,50 is sent as 125.50.
                // The parameter is a string, so SQL Server converts it to the column's type.
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                // An insert failure is passed to SqlExceptionError and the method then ends
                // normally; being void, it gives the caller no signal of whether the copy was
                // made.
                myReader = myCommand.ExecuteReader();
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
            }
            finally
            {
                myConnection.Close();
            }

            return;
        }

        /// <summary>
        /// Sets each Stock row that is linked to an OrderService to the negative of that order
        /// line's Amount, using SQL Server's UPDATE ... FROM join. The inequality in the WHERE
        /// clause limits the update to rows that differ, so the returned count is the number
        /// actually changed. With Amount 5, a Quantity of 0 becomes -5 and is counted, while a
        /// Quantity already at -5 is left alone and not counted. A SqlException also returns 0.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            int numberOfAffectedRows = 0;

            string sqlString;

            // Update
            DateTime dateTimeNow = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, ";
                sqlString += "DateModified = '";
                sqlString += ConvertToSqlDateTime(dateTimeNow);
                sqlString += "', ";
                sqlString += "UserModified = @UserModified  ";
                sqlString += "FROM Stock, OrderService ";
                sqlString += "WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                numberOfAffectedRows = myCommand.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }

            // One MultiUpdate log entry covers the whole batch, with "-1" in place of a row ID.
            // Nothing is logged when no row changed.
            if (numberOfAffectedRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numberOfAffectedRows;
        }

        /// <summary>
        /// Counts the active rows of the named table, taking its key column to be the table name
        /// plus "ID". For example, "Stock" gives SELECT COUNT (StockID) AS 'COUNT' FROM Stock WHERE
        /// Active = 'True'. COUNT skips NULLs in that column. The name is concatenated into the
        /// text because SQL parameters cannot stand for identifiers. A SqlException returns -1,
        /// which keeps failure apart from an empty table's 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string sqlString;
            long numberOfActiveRows = 0;

            // Read
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT COUNT (";
                sqlString += table;
                sqlString += "ID) AS 'COUNT' ";
                sqlString += "FROM ";
                sqlString += table;
                sqlString += " WHERE Active = 'True'";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    // An aggregate COUNT always returns exactly one row, so the count is read from
                    // that row's string form.
                    numberOfActiveRows = Convert.ToInt64(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }

            return numberOfActiveRows;
        }

        /// <summary>
        /// Stores the file at fullPath in FileTable and returns the new FileTableID as a string, or
        /// "" after any of the failures handled here. fileNameOnly sets the stored name, so it can
        /// differ from the name on disk. A blank or whitespace-only value falls back to the file
        /// name taken from fullPath. fileNameOnly must not be null, because Trim is called on it
        /// first.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            if (fileNameOnly.Trim()=="")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }
            // Check for valid file
            string message;
            // File.Exists is false for a directory as well as for a missing path, so the directory
            // case is checked first to get its own message. Each message follows selectedLanguage,
            // and the last branch serves any other value.
            if (File.Exists(fullPath) != true)
            {
                // Directory
                if (Directory.Exists(fullPath) == true)
                {
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    // The directory case shows the exclamation icon under strStandard_Message. The
                    // not-a-file case below shows the error icon under strStandard_ErrorMessage.
                    MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }

                // Invalid file
                if (selectedLanguage == "en")
                {
                    message = "'" + fullPath + "' is an invalid file.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else
                {
                    message = "'" + fullPath + "' är en ogiltig fil.";
                }
                MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return "";
            }

            string sqlString;

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            string sqlID = "";

            // Read back new index
            databaseConnection2.ConnectTimeOut = 0;
            // The upload takes two commands. This one inserts only the bytes and reads back the
            // session's new identity through @@identity; the second fills in the other columns for
            // that ID. They run on separate openings of the connection with no shared transaction,
            // so a failure in the second step leaves a row holding only FileBinary, and "" is
            // returned.
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "INSERT INTO FileTable(FileBinary) ";
                // The file is read on this client and its bytes are sent as a parameter, so the
                // SQL Server machine need not reach fullPath.
                sqlString += "VALUES (@FileBinary) ; ";
                sqlString += "select @@identity as IdentityNo";
                myCommand.CommandText = sqlString;
                // Size -1 makes the parameter varbinary(max), so the bytes are not cut to a fixed
                // length. File.ReadAllBytes loads the whole file into memory before the command
                // runs.
                myCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                string newID = "";
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    // @@identity comes back as a numeric value, so ToString gives the ID as plain
                    // digits, for example "57".
                    sqlID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // Update other data
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                DateTime dateTimeNow = DateTime.Now;
                sqlString = "";
                sqlString = "UPDATE FileTable SET ";
                sqlString += "Active = 'True', ";
                sqlString += "CustomerID = @CustomerID, ";
                sqlString += "TableName = @TableName, ";
                sqlString += "TableID = @TableID, ";
                sqlString += "FileName = '";
                // The name is concatenated into the text after passing through ProperSqlString
                // with 100 as its limit argument. Path.GetExtension keeps the dot, so "report.pdf"
                // gives ".pdf", which is passed with 9. A name without an extension stores an
                // empty FileExtension.
                sqlString += ProperSqlString(fileNameOnly, 100);
                sqlString += "', ";
                sqlString += "FileExtension = '";
                sqlString += ProperSqlString(Path.GetExtension(fileNameOnly), 9);
                sqlString += "', ";
                sqlString += "Comment = '";
                sqlString += "";
                sqlString += "', ";
                sqlString += "DateCreated = '";
                sqlString += ConvertToSqlDateTime(dateTimeNow);
                sqlString += "', ";
                sqlString += "DateModified = '";
                sqlString += ConvertToSqlDateTime(dateTimeNow);
                sqlString += "', ";
                sqlString += "UserCreated = @UserCreated, ";
                sqlString += "UserModified = @UserModified ";
                sqlString += "WHERE FileTableID = @FileTableID";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // The ID read back by the insert ties this update to the row just created.
                myCommand.Parameters.AddWithValue("@FileTableID", sqlID);
                myConnection.Open();
                int x = myCommand.ExecuteNonQuery();
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            return sqlID;
        }

        /// <summary>
        /// Stores the file under its own name from fullPath by passing an empty fileNameOnly.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by file name, optionally narrowed, and writes its bytes to
        /// fileName. The customer filter applies when customerID is not "". The table filter
        /// applies only when both tableName and tableID are not "". A null argument is not "", so
        /// it still adds its filter and is compared against "" through the ?? fallbacks. Returns
        /// false on a SqlException, when no row matches, or when the file cannot be written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            string sqlString;
            string restrictionString1 = "";
            string restrictionString2 = "";
            if (customerID != "")
            {
                restrictionString1 = " AND CustomerID = @CustomerID";
            }
            if ((tableName != "") && (tableID != ""))
            {
                restrictionString2 = " AND TableName = @TableName AND TableID = @TableID";
            }

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            byte[] fileData = null;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT FileBinary ";
                sqlString += "FROM FileTable ";
                sqlString += "WHERE Active = 'True'" + restrictionString1 + restrictionString2 + " AND FileName = @FileName";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                // All four parameters are added whichever filters were chosen; a parameter the
                // text does not reference does not narrow the query.
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the name part of fileName is matched, so a full target path ending in
                // offer.pdf looks up "offer.pdf", while the bytes are written to the full path. If
                // several rows match, the first one read wins.
                myCommand.Parameters.AddWithValue("@FileName", System.IO.Path.GetFileName(fileName) ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    fileData = (byte[])myReader["FileBinary"];
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            // With no matching row fileData stays null, and SaveFileFromByteArray turns that into
            // false without touching the disk.
            if (SaveFileFromByteArray(fileData, fileName) != true) return false;
            return true;
        }

        /// <summary>
        /// Same lookup without a customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches one FileTable row by its ID, with no Active test, and writes its bytes to
        /// fileName.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            string sqlString;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            byte[] fileData = null;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                sqlString = "";
                sqlString = "SELECT FileBinary ";
                sqlString += "FROM FileTable ";
                sqlString += "WHERE FileTableID = @FileTableID";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    fileData = (byte[])myReader["FileBinary"];
                }
                else
                {
                    DateTime logEntryTime = DateTime.Now;
                    // An unknown ID is written to the error log, and false follows because
                    // fileData stays null.
                    SaveErrorLogEntry(logEntryTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            if (SaveFileFromByteArray(fileData, fileName) != true) return false;
            return true;
        }

        /// <summary>
        /// Writes byteArray to fileName, creating the file or overwriting an existing one. A null
        /// array returns false without writing; an empty array creates an empty file and returns
        /// true. Any exception while opening or writing is logged through SaveErrorLogEntry and
        /// returns false.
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
                catch (Exception exc)
                {
                    DateTime logEntryTime = DateTime.Now;
                    SaveErrorLogEntry(logEntryTime, "Could not create the file fetched from database.", exc.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces each %TOKEN% placeholder in text with a part of dateTime formatted for the
        /// current culture. Each ...NOW token gives the same value as its plain twin, so %DATENOW%
        /// and %DATE% both become the short date. String.Replace matches case-sensitively, so
        /// %date% stays as it is.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Returnerar och ersätter med aktuellt datum och annan aktuell information
            DateTimeFormatInfo myDTFI = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year and month are written without padding, so the third month gives "3", not "03".
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // DayOfYear counts from 1, so the first day of February gives "32".
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            text = text.Replace("%MONTHNAME%", myDTFI.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", myDTFI.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", myDTFI.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", myDTFI.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }
        /// <summary>
        /// Same substitution, using the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            // Returnerar och ersätter med aktuellt datum och annan aktuell information
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Records a link to path in FileLink, storing the path text rather than the file's
        /// contents, and returns the new row's identity as a string. An empty path returns ""
        /// without touching the database. A null path is not "", so it is stored as "" through the
        /// ?? fallback.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }

            string sqlString;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            DateTime myDateTime;
            string sqlID = "";

            // Insert
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                myDateTime = DateTime.Now;

                DateTime created = myDateTime;
                sqlString = "";
                sqlString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
                sqlString += "VALUES(";
                sqlString += "'True', @CustomerID, @TableName, @TableID, @Path, '', '";
                sqlString += ConvertToSqlDateTime(myDateTime);
                sqlString += "', '";
                sqlString += ConvertToSqlDateTime(myDateTime);
                sqlString += "', @UserCreated, @UserModified";
                sqlString += "); select @@identity as IdentityNo";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.Parameters.AddWithValue("@Path", path ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    sqlID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            return sqlID;
        }

        /// <summary>
        /// Maps a shown name to its table name, the inverse of GetNameForDatabaseTable. The
        /// text-document name is handled before the mainDatabaseTable search, and the first entry
        /// whose ShowName matches wins. "" maps to "", and an unknown name maps to "?".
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
            for (int i = 0; i < mainDatabaseTable.Length; ++i)
            {
                if (mainDatabaseTable[i].ShowName == name)
                {
                    return mainDatabaseTable[i].Name;
                }
            }
            return "?";
        }

        /// <summary>
        /// Maps a table name to its shown name, with the same special case for TextDocument and the
        /// same "" and "?" results as GetDatabaseTableFromName.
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
            for (int i = 0; i < mainDatabaseTable.Length; ++i)
            {
                if (mainDatabaseTable[i].Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
            }
            return "?";
        }

        /// <summary>
        /// The boolLoadFinished guard lets LoadAtFirstRun run only once, even if Load is raised
        /// again.
        /// </summary>
        private void VerificationYear_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished==false)
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set first, so the guard holds even if a later step throws. The dialog
            // button handlers below are attached only in this one-time path; attaching them a
            // second time would run each handler twice per click.
            boolLoadFinished = true;

            // Declare other form's varaibles and instances
            DeclareCommonParameters();

            formOpen = false;

            currentVerificationYear = "";
            currentColumn = -1;
            currentSortAscending = true;

            // Event handlers
            VerificationYearDateForm.buttonOK.Click += new EventHandler(this.VerificationYearDate_buttonOK_Click);
            VerificationYearDateForm.buttonCancel.Click += new EventHandler(this.VerificationYearDate_buttonCancel_Click);

            // The saved layout is applied before VerificationYearResizeForm, so the resize starts
            // from the restored size. With no saved file, the designer layout stays.
            LoadVerificationYearForm();
            VerificationYearResizeForm();

            CheckFormValues(this);
        }

        /// <summary>
        /// While the date dialog is visible, activating this form gives focus back to the dialog.
        /// Otherwise, the first activation after each opening loads the settings, connects and
        /// fills the form, and formOpen blocks repeats until CloseForm clears it. If the server or
        /// user settings fail, the method returns after the message with formOpen already true, so
        /// later activations do not retry until the form is closed and opened again.
        /// </summary>
        private void VerificationYear_Activated(object sender, EventArgs e)
        {
            if (VerificationYearDateForm.Visible == true)
            {
                VerificationYearDateForm.Focus();
            }
            else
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
                    ValidateForm();
                    ProcessStop();
                }
            }
        }

        private void VerificationYear_FormClosing(object sender, FormClosingEventArgs e)
        {
            // This event occurs before the FormClosed.
            // Cancel the closing event and instead close the form to make it invisible.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Only a close by the user is cancelled; closes for other reasons, such as the
            // application exiting, go ahead. CloseForm runs in both cases, so the layout is always
            // saved.
            CloseForm();
        }

        /// <summary>
        /// Saves the layout, then clears formOpen so the next activation reloads the settings and
        /// reconnects, and hides the form.
        /// </summary>
        private void CloseForm()
        {
            SaveVerificationYearForm();
            formOpen = false;
            Visible = false;
        }

        /// <summary>
        /// Writes the form's position, size and two column widths to VerificationYear.frm in
        /// formDirectory. It tries up to maxSaveAttempts times with a pause of timeBetweenSaveLoad
        /// between tries, and returns false if every try fails. BinaryWriter stores each value as a
        /// length-prefixed string after a leading "VerificationYear" marker.
        /// LoadVerificationYearForm reads them back in the same order, so any change here must be
        /// matched there.
        /// </summary>
        private bool SaveVerificationYearForm()
        {
            FileStream myFileStream = null;
            for (int i = 0; i < maxSaveAttempts; ++i)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so each save replaces the whole
                    // layout.
                    myFileStream = new FileStream(formDirectory + "VerificationYear.frm", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(myFileStream);
                    writer.Write("VerificationYear");
                    writer.Write(Location.X.ToString());
                    writer.Write(Location.Y.ToString());
                    writer.Write(Size.Width.ToString());
                    writer.Write(Size.Height.ToString());
                    writer.Write(columnHeader1.Width.ToString());
                    writer.Write(columnHeader2.Width.ToString());
                    myFileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // myFileStream is still null when the constructor itself failed; the empty
                        // catch absorbs that as well as any error from closing.
                        myFileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // After the loop the stream is either already closed or was never opened, so this last
            // close is guarded the same way.
            try
            {
                myFileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Reads the layout written by SaveVerificationYearForm and applies it to the form,
        /// returning true on success. The leading marker is read and discarded without being
        /// checked. Each value goes through Convert.ToInt16, so it must lie between -32768 and
        /// 32767.
        /// </summary>
        private bool LoadVerificationYearForm()
        {
            FileStream myFileStream = null;
            for (int i = 0; i < maxLoadAttempts; ++i)
            {
                try
                {
                    myFileStream = new FileStream(formDirectory + "VerificationYear.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(myFileStream);
                    reader.ReadString();
                    Point location = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    Location = location;
                    // The Size is built from a Point whose X and Y are the saved width and height.
                    Size size = new Size(new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString())));
                    Size = size;
                    columnHeader1.Width = Convert.ToInt16(reader.ReadString());
                    columnHeader2.Width = Convert.ToInt16(reader.ReadString());
                    myFileStream.Close();
                    return true;
                }
                catch (Exception exc)
                {
                    try
                    {
                        myFileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file, as before the first save, ends the attempts at once. Any
                    // other error, including a malformed or truncated file or a missing
                    // formDirectory, is retried up to maxLoadAttempts times. Values applied before
                    // the error, such as Location, stay applied.
                    if (exc is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                    continue;
                }
            }
            return false;
        }

        private void VerificationYear_SizeChanged(object sender, EventArgs e)
        {
            VerificationYearResizeForm();
        }

        /// <summary>
        /// Proposes the date range of the next verification year for the chosen company and
        /// currency, then opens VerificationYearDateForm with it and sets the action to SaveNew.
        /// Nothing happens unless both combo boxes have text.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Validate from
            if ((comboBoxCurrency.Text == "") ||
                (comboBoxCompany.Text == ""))
            {
                return;
            }

            DateTime dateTimeFortoday = DateTime.Now;

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();

            // Latest date
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string sqlString = "";
                // MAX over no matching rows still returns one row holding NULL, which reads back
                // as an empty string. The IsNullOrEmpty test below handles that case, and the
                // HasRows else branch covers an empty result.
                sqlString = "SELECT MAX(VerificationYear.DateEnd) AS MaxDate ";
                sqlString += "FROM VerificationYear, Company ";
                sqlString += "WHERE VerificationYear.Active = 'True' AND VerificationYear.Currency = @Currency";
                sqlString += " AND VerificationYear.CompanyID = Company.CompanyID AND Company.Name = @CompanyName";
                myCommand.CommandText = string.Format(sqlString, this.Name);
                myCommand.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                myCommand.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    if (String.IsNullOrEmpty(myReader["MaxDate"].ToString()) == true)
                    {
                        // With no earlier year, the range starts on the first of January of the
                        // current year. "01/01/" reads the same whether the culture puts the day
                        // or the month first.
                        dateTimeFortoday = DateTime.Parse("01/01/" + dateTimeFortoday.Year.ToString());
                    }
                    else
                    {
                        dateTimeFortoday = Convert.ToDateTime(myReader["MaxDate"].ToString());
                        // The new year starts the day after the latest end date, so an earlier
                        // year ending on the 30th of June gives a start on the 1st of July.
                        dateTimeFortoday = dateTimeFortoday.AddDays(1);
                    }
                }
                else
                {
                    dateTimeFortoday = DateTime.Parse("01/01/" + dateTimeFortoday.Year.ToString());
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            VerificationYearDateForm.dateTimePickerFrom.Value = dateTimeFortoday;
            // The proposed end is one year later, less a day. A start on the 1st of July gives an
            // end on the 30th of June of the next year, and a start on the 1st of January gives
            // the 31st of December of the same year.
            DateTime dateTime2 = dateTimeFortoday.AddYears(1);
            DateTime dateTime3 = dateTime2.AddDays(-1);
            VerificationYearDateForm.dateTimePickerTo.Value = dateTime3;

            currentAction = Action.SaveNew;
            // currentAction is set before the dialog is shown; the dialog's OK and Cancel buttons
            // were wired to this form's handlers in LoadAtFirstRun.
            VerificationYearDateForm.Visible = true;
            ProcessStop();
        }

        /// <summary>
        /// Keeps the list and buttons in line with the two combo boxes. With no company or no
        /// currency, the list is emptied and both buttons are disabled. Otherwise the list is
        /// reloaded through UpdateListView, Add is enabled, and Delete is enabled only when the
        /// list has items.
        /// </summary>
        private void ValidateForm()
        {
            if ((comboBoxCompany.Text == "") ||
                (comboBoxCurrency.Text == ""))
            {
                listView.Items.Clear();
                buttonAdd.Enabled = false;
                buttonDelete.Enabled = false;
            }
            else
            {
                UpdateListView();
                buttonAdd.Enabled = true;
                if (listView.Items.Count == 0)
                {
                    buttonDelete.Enabled = false;
                }
                else
                {
                    buttonDelete.Enabled = true;
                }
            }
        }
    }
}
