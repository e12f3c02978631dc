/*
 * Backs the order agreement info form with database helpers and with its load, activate and close
 * events. Each database method gets a connection from ConnectToDatabase(databaseConnection2) and
 * opens it for one statement. It closes the connection in finally, hands any SqlException to
 * SqlExceptionError and returns a sentinel such as "", 0, -1 or false. A file's binary is inserted
 * into FileTable first and the row is then tagged with its owner and name; it is later read back
 * by name or id and written to disk. The first activation after the form is shown clears
 * listViewPost and fills it with billed periods.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO.Compression;
using System.Linq;
using System.Web.UI;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Data.SqlClient;
using System.IO;
using System.Net.Mail;
using System.Management;
using System.Globalization;
using BarcodeLib;
using System.Drawing.Imaging;
using Image = System.Drawing.Image;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class OrderAgreementInfo : Form
    {
        /// <summary>
        /// Copies the first active FeePost row that searchString matches into a new FeePost row
        /// belonging to newBillID. searchString is appended right after the Active test, so it must
        /// begin with its own connector, for example " AND FeePost.OrderFeeID = 7". It also passes
        /// through String.Format, so it must hold no braces.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            string orderFeeID, templateFeeID, price, vatText, vatPercent, description;

            orderFeeID = "";
            templateFeeID ="";
            price = "";
            vatText = "";
            vatPercent = "";
            description = "";

            // The post number is requested before the select, so this call happens even when no
            // fee post is found and nothing is inserted.
            string postNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string temp;

                // Select the fee post

                temp = "";
                temp = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // Name is the form's Name; the text holds no {0} placeholder, so String.Format
                // returns it unchanged.
                comm.CommandText = String.Format(temp, Name);

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();
                // When no row matches, the method returns without inserting anything, and the
                // finally block still closes the connection. With several matches only the first
                // row returned is read; the query has no ORDER BY, so the server's row order
                // decides which one that is.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    orderFeeID = reader["OrderFeeID"].ToString();
                    templateFeeID = reader["TemplateFeeID"].ToString();
                    price = reader["Price"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else return;
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);
                return;
            }
            finally
            {
                conn.Close();
            }

            // The same SqlConnection object is reopened for the insert, which works because a
            // closed SqlConnection can be opened again.
            DateTime dateTime = DateTime.Now;

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string temp;

                // Insert into database, input row into FeePost

                temp = "";
                // BillRemindID is fixed at -1 and BillFee at False. The other values come from the
                // copied row, the new post number, and the current user and time.
                temp = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                comm.CommandText = String.Format(temp, Name);

                comm.Parameters.AddWithValue("@BillID", newBillID ?? "");
                comm.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                comm.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                comm.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Values read through ToString may carry a comma as the decimal sign under the
                // client culture. Replacing it turns, for example, "12,50" into "12.50", a form
                // SQL Server can convert to a number.
                comm.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                comm.Parameters.AddWithValue("@VatText", vatText);
                comm.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                comm.Parameters.AddWithValue("@Description", description);
                comm.Parameters.AddWithValue("@BillDate", billDate);
                // The created and modified stamps share the one DateTime.Now taken before the
                // insert, so both hold the same instant.
                comm.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                comm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                comm.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                comm.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);
            }
            finally
            {
                conn.Close();
            }

        }

        /// <summary>
        /// Sets every Stock row linked to an OrderService row to the negative of that service's
        /// Amount. It returns how many rows changed, or 0 after a SqlException. For example, Amount
        /// 5 with Quantity 0 becomes -5 and counts as one row, while a Quantity already at -5 is
        /// excluded by the WHERE test, so the count covers only rows that were out of step. Active
        /// flags are not tested on either table.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            int changedRows = 0;

            DateTime dateTime = DateTime.Now;

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string temp;

                // Command text

                temp = "";
                temp = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" + "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                comm.CommandText = String.Format(temp, Name);

                comm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                comm.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                conn.Open();

                changedRows = comm.ExecuteNonQuery();
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                return 0;
            }
            finally
            {
                conn.Close();
            }

            // A log entry is written only when at least one row changed, with "-1" passed in place
            // of a single row id.
            if(changedRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return changedRows;
        }

        /// <summary>
        /// Counts the rows whose Active is True in the named table, using table + "ID" as the
        /// counted column, so "Customer" counts CustomerID in Customer. COUNT of a column skips
        /// rows where that column is NULL. The method returns -1 after a SqlException, so callers
        /// can tell a failure from an empty table, which gives 0.
        /// </summary>
        private Int64 GetNumberOfActiveRows(string table)
        {
            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            string temp;

            Int64 returnValue = 0;

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;


                // Count the active rows

                temp = "";
                temp = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                comm.CommandText = String.Format(temp, Name);

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();
                // COUNT without GROUP BY always yields exactly one row, so this test holds
                // whenever the query succeeds.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    returnValue = Convert.ToInt64(reader["COUNT"].ToString());
                }

            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                return -1;
            }
            finally
            {
                conn.Close();
            }

            return returnValue;
        }


        /// <param name="fullPath">Full path with filename and filetype included</param>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Stores a file's bytes in FileTable and returns the new FileTableID as text. It
            // returns "" when the path is not a file or a SqlException occurs. When fileNameOnly
            // is blank it is taken from fullPath, so "docs\offer.pdf" stores the name "offer.pdf"
            // and, further down, the extension ".pdf".
            if (fileNameOnly.Trim() == "") fileNameOnly = Path.GetFileName(fullPath);

            // A directory path gets its own message so the user learns why it was refused, and any
            // other missing path gets an invalid-file error. Any selectedLanguage other than en,
            // no, de or fi falls back to the Swedish text.
            if (!File.Exists(fullPath))
            {
                string temp;

                if (Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en") temp = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
                    else if (selectedLanguage == "no") temp = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
                    else if (selectedLanguage == "de") temp = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
                    else if (selectedLanguage == "fi") temp = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
                    else temp = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";

                    MessageBox.Show(temp, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return "";
                }
                else
                {
                    if (selectedLanguage == "en") temp = "'" + fullPath + "' is an invalid file.";
                    else if (selectedLanguage == "no") temp = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "de") temp = "'" + fullPath + "' er en ugyldig fil.";
                    else if (selectedLanguage == "fi") temp = "'" + fullPath + "' on virheellinen tiedosto.";
                    else temp = "'" + fullPath + "' är en ogiltig fil.";

                    MessageBox.Show(temp, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "";
                }

            }

            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            string identityNo = "";

            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string temp;

                // Insert the file from the hard drive into the database

                temp = "";
                // The row is created with only the binary. @@identity then returns the id that the
                // insert generated, and the second step uses it to fill in the other columns.
                temp = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                comm.CommandText = temp;
                // Size -1 makes the parameter varbinary(max), so files of any length can be sent.
                // The whole file is read into memory before the command runs.
                comm.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();

                string returnvalue = "";

                if (reader.HasRows == true)
                {
                    reader.Read();

                    identityNo = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                return "";
            }
            finally
            {
                conn.Close();
            }

            // Second step, which tags the new row. If it fails, the method returns "" although the
            // row inserted in the first step stays in FileTable with only its binary written by
            // this method.
            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string temp;


                DateTime dateTime = DateTime.Now;
                DateTime date = dateTime;

                // Update row with flags

                temp = "";
                // The file name and its extension are spliced into the text through
                // ProperSqlString with 100 and 9. The other values go in as parameters, and
                // Comment is always set empty.
                temp = "UPDATE FileTable SET " + "Active = 'True', " + "CustomerID = @CustomerID, " + "TableName = @TableName, " + "TableID = @TableID, " + "FileName = '" + ProperSqlString(fileNameOnly, 100) + "', " + "FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', " + "Comment = '" + "" + "', " + "DateCreated = @DateCreated, " + "DateModified = @DateModified, " + "UserCreated = @UserCreated, " + "UserModified = @UserModified WHERE FileTableID = @FileTableID";

                comm.CommandText = String.Format(temp, Name);

                comm.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                comm.Parameters.AddWithValue("@TableName", tableName ?? "");
                comm.Parameters.AddWithValue("@TableID", tableId ?? "");
                comm.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                comm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                comm.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                comm.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // identityNo is the text read back in the first step. If that step returned no
                // row, it is "" and the update matches no row.
                comm.Parameters.AddWithValue("@FileTableID", identityNo);

                conn.Open();

                int numberOfEffectedRows = comm.ExecuteNonQuery();
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                return "";
            }
            finally
            {
                conn.Close();
            }

            return identityNo;
        }
        /// <summary>
        /// Overload for callers that let the stored name come from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Selects the file binary from the database and saves it locally
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // The filters are optional. CustomerID is tested only when customerID is not "", and
            // TableName with TableID only when both are non-empty, so passing just one of the two
            // drops the table filter. The stored FileName is compared with the name part of
            // fileName, while the whole fileName is the target path: "out\offer.pdf" finds
            // "offer.pdf" and writes it to out\offer.pdf.
            bool returnValue = true;

            // Select filename from database

            string temp, temp2;

            temp = "";
            temp2 = "";

            // A null customerID also passes the != "" test and is then sent as "" through the ??
            // fallback below.
            if (customerID != "") temp2 = " AND CustomerID = @CustomerID";
            if (tableName != "" && tableID != "") temp = " AND TableName = @TableName AND TableID = @TableID";

            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            byte[] fileByteArray = null;

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string query;

                // Command text

                query = "";
                // The optional filters appear in the text only when their strings were set, and
                // their parameters are added under the same conditions, so every @ name in the
                // text has a matching parameter.
                query = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + temp2 + temp + " AND FileName = @FileName";
                comm.CommandText = String.Format(query, Name);

                if (temp2 != "") comm.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                if (temp != "")
                {
                    comm.Parameters.AddWithValue("@TableName", tableName ?? "");
                    comm.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                comm.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();

                // Only the first row returned is read when several match. No match leaves
                // fileByteArray null, which SaveFileFromByteArray turns into false.
                if (reader.HasRows == true)
                {
                    reader.Read();

                    fileByteArray = (byte[])reader["FileBinary"];
                }
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                fileByteArray = null;

                return false;
            }
            finally
            {
                conn.Close();
            }

            // The true set at the start is overwritten here, so the result is true only when bytes
            // were found and then written.
            returnValue = false;

            if (SaveFileFromByteArray(fileByteArray, fileName) == true)
            {
                returnValue = true;
            }

            return returnValue;
        }
        /// <summary>
        /// Overload that leaves out the customer filter by passing "" as customerID.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches the file by FileTableID alone, without the Active test, and writes its bytes to
        /// fileName. A missing id is logged through SaveErrorLogEntry and yields false, as do a
        /// SqlException and a failed write.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool returnValue = true;

            // Select filename from database

            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            byte[] fileByteArray = null;

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                string temp;

                // Command text

                temp = "";
                temp = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                comm.CommandText = String.Format(temp, Name);

                comm.Parameters.AddWithValue("@FileTableID", id ?? "");

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();

                    fileByteArray = (byte[])reader["FileBinary"];
                }
                else
                {
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                fileByteArray = null;

                return false;
            }
            finally
            {
                conn.Close();
            }

            returnValue = false;

            if (SaveFileFromByteArray(fileByteArray, fileName) == true)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Writes the bytes to fileName, replacing any existing file, since FileMode.Create
        /// truncates it. Returns false for a null array, and also for any exception, which is
        /// logged with its message instead of being thrown.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    FileStream stream = new FileStream(fileName, FileMode.Create);
                    stream.Write(byteArray, 0, byteArray.Length);
                    stream.Close();

                    return true;
                }
                catch (Exception exp)
                {
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not create the file fetched from database.", exp.Message);

                    return false;
                }
            }
            else return false;
        }

        /// <summary>
        /// Expands date placeholders in text from one DateTime, so every token in a call shows the
        /// same instant. Each token has a NOW spelling and a plain spelling with the same value.
        /// Formats follow the current culture, and the month is not zero-padded: on 1 March 2011,
        /// %YEAR% gives "2011", %MONTH% gives "3" and %DAYOFYEAR% gives "60" (31 + 28 + 1).
        /// Matching is case-sensitive, so %date% is left as it is.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString()); // 11/16/2010
            text = text.Replace("%DATETIMENOW%", dateTime.ToString()); // 11/16/2010 11:48:58 AM
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString()); // 01 mars 2011
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString()); // 13:52:48
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString()); // 13:52
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString()); // 11/16/2010
            text = text.Replace("%DATETIME%", dateTime.ToString()); // 11/16/2010 11:48:58 AM
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString()); // 01 mars 2011
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString()); // 13:52:48
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString()); // 13:52
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // CurrentInfo follows the thread's current culture, so month and day names come out in
            // that culture's language.
            DateTimeFormatInfo dateTimeFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", dateTimeFormat.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormat.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormat.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormat.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }
        /// <summary>
        /// Overload that stamps the text with the current time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Records a path in FileLink for the given table row and customer and returns the new
        /// row's identity as text. It returns "" after a SqlException. Only the path is stored, not
        /// the file's bytes.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns at once without touching the database. A null path passes this
            // test and is stored as "" through the ?? fallback.
            if (path == "") return "";
            
            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            string query = "";
            string identityNo = "";

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                // date and dateTime are the same instant, so the created and modified stamps
                // match.
                DateTime date = DateTime.Now;
                DateTime dateTime = date;

                query = "";

                // Insert

                query = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                comm.CommandText = String.Format(query, Name);

                comm.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                comm.Parameters.AddWithValue("@TableName", tableName ?? "");
                comm.Parameters.AddWithValue("@TableID", tableID ?? "");
                comm.Parameters.AddWithValue("@Path", path ?? "");
                comm.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(date) ?? "");
                comm.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime) ?? "");
                comm.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                comm.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();

                    identityNo = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);

                return "";
            }
            finally
            {
                conn.Close();
            }

            return identityNo;
        }
        /// <summary>
        /// Maps a display name to its table name by searching mainDatabaseTable for a matching
        /// ShowName. The text document name is handled before the search, "" maps to "", and an
        /// unknown name gives "?". With duplicate ShowName values the first match wins. i counts
        /// alongside the foreach, so mainDatabaseTable[i] is the row just matched.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") return "";
             
            if (name == strStandard_TextDocument) return "TextDocument";

            int i = 0;

            foreach (MainDatabaseTables row in mainDatabaseTable)
            {
                if (row.ShowName == name) return mainDatabaseTable[i].Name;

                i = i + 1;
            }

            return "?";
        }
        /// <summary>
        /// Reverse of GetDatabaseTableFromName: it matches on Name and returns ShowName, with the
        /// same "", text document and "?" cases.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") return "";
             
            if (table == "TextDocument") return strStandard_TextDocument; 

            int i = 0; 

            foreach (MainDatabaseTables row in mainDatabaseTable) 
            { 
                if (row.Name == table) return mainDatabaseTable[i].ShowName; 
         
                i = i + 1; 
            }

            return "?";  
        }

        /// <summary>
        /// Load runs LoadAtFirstRun only while boolLoadFinished is false, so the one-time setup
        /// cannot run twice for this instance.
        /// </summary>
        private void OrderAgreementInfo_Load(object sender, EventArgs e)
        {
             if (boolLoadFinished == false) LoadAtFirstRun();
        }

        private void LoadAtFirstRun()
        {
             // The flag is set before any setup call, so it stays set even if a later step throws.
             boolLoadFinished = true;

             // Declare the common parameters

             DeclareCommonParameters();

             currentColumnPost = -1;
             currentSortAscendingPost = true;

             // formOpen starts false so that the first Activated event performs the full load.
             formOpen = false;

             LoadOrderAgreementInfoForm();

             OrderAgreementInfoResizeForm();

             CheckFormValues(this); 
        }

        /// <summary>
        /// Activated fires each time the form gains focus, and formOpen limits the settings,
        /// connection and agreement load to the first activation after the form is shown. formOpen
        /// is set before the checks, so after a failed connection later activations do not retry
        /// until CloseForm resets it.
        /// </summary>
        private void OrderAgreementInfo_Activated(object sender, EventArgs e)
        {
            if (formOpen == false)
            {
                formOpen = true;

                // Load basic settings

                // First initiate settings, then connection to database, that way instant settings is loaded from server

                LoadFileSettings();
                LoadSettings();

                LoadCurrentServer();
                LoadCurrentConnection();

                LoadCurrentUser();

                // User settings are loaded only after the database was found, and each failure
                // stops before the list is touched.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                     NoConnectionToServerMessage();
                     return;
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }
                else
                {
                    // Clear and load the order agreement

                    Clear();

                    // The list was just cleared, so the rows added here replace those from any
                    // earlier showing instead of adding to them.
                    LoadOrderAgreement();
                }
            }
        }

        private void Clear()
        {
            listViewPost.Items.Clear();
        }

        /// <summary>
        /// Reads one agreement by orderAgreementID, joined to its customer and template. It lists
        /// in listViewPost each billing period up to the agreement's end, with totals excluding and
        /// including VAT. Rows are listed only for a canceled agreement; otherwise the end date
        /// shows "Nej" and both totals show 0.
        /// </summary>
        private void LoadOrderAgreement()
        {
            SqlConnection conn2 = new SqlConnection();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;

                comm.CommandType = CommandType.Text;

                // Command text

                string temp = "";
                temp = "SELECT OrderAgreement.YourReference,OrderAgreement.OrderNumber,OrderAgreement.TemplateAgreementID,OrderAgreement.Amount,OrderAgreement.OurReference,OrderAgreement.Price,OrderAgreement.Discount,OrderAgreement.Length,OrderAgreement.BillIntervall,OrderAgreement.CancelTime,OrderAgreement.Renew,OrderAgreement.UpdatePrice,OrderAgreement.Description,OrderAgreement.Campaign,OrderAgreement.Supplier,OrderAgreement.AgreementReference,OrderAgreement.Other,OrderAgreement.OrderDate,OrderAgreement.FirstStartDate,OrderAgreement.StartDate,OrderAgreement.BillDate,OrderAgreement.Canceled,OrderAgreement.CanceledDate,OrderAgreement.Terminated,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name AS 'CustomerName',TemplateAgreement.Number,TemplateAgreement.Name AS 'TemplateAgreementName',TemplateAgreement.Unit,TemplateAgreement.Currency,TemplateAgreement.VatPercent FROM OrderAgreement, Customer, TemplateAgreement  WHERE Customer.CustomerID = OrderAgreement.CustomerID AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND OrderAgreement.OrderAgreementID = @OrderAgreementID";

                comm.CommandText = String.Format(temp, Name);

                comm.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID ?? "");

                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();
            
                double sumPrice = 0;
                double sumIncl = 0;
                double agreementPrice = 0;
                double includedVat = 0;

                if (reader.HasRows == true)
                {
                    reader.Read();

                    Int16 agreementLength;
                    bool endAgreement;
                    // These columns must hold values: each is parsed from its text form, and a
                    // NULL gives "", which Convert rejects with a FormatException rather than a
                    // SqlException.
                    DateTime endDate = Convert.ToDateTime(reader["StartDate"].ToString());
                    agreementLength = Convert.ToInt16(reader["Length"].ToString());

                    endAgreement = Convert.ToBoolean(reader["Canceled"].ToString());
                    DateTime canceledDate = Convert.ToDateTime(reader["CanceledDate"].ToString());
                    Int16 cancelTerm = Convert.ToInt16(reader["CancelTime"].ToString());

                    DateTime billDate = Convert.ToDateTime(reader["BillDate"].ToString());
                    Int16 billInterval = Convert.ToInt16(reader["BillIntervall"].ToString());

                    double price = Convert.ToDouble(reader["Price"].ToString());
                    double vatPercent = Convert.ToDouble(reader["VatPercent"].ToString());
                    double discount = Convert.ToDouble(reader["Discount"].ToString());
                    double amount = Convert.ToDouble(reader["Amount"].ToString());

                    string currency = reader["Currency"].ToString();

                    // Calculate when the agreement should end/had ended

                    if (endAgreement == true)
                    {
                        DateTime lastPeriodEnd;
                        // The last period end is derived from the start date, length, cancel flag,
                        // cancel date and cancel term through GetLastOrderAgreementEndDate.
                        lastPeriodEnd = GetLastOrderAgreementEndDate(endDate, agreementLength, endAgreement, canceledDate, cancelTerm);
                        textBoxEndDate.Text = lastPeriodEnd.ToShortDateString();

                        DateTime startPeriod, endPeriod;
                        startPeriod = billDate;
                        endPeriod = new DateTime();

                        Int16 rowCount = 0;

                        // Walks from BillDate in steps of BillIntervall months. Full steps are
                        // priced with 0 as the day count. The step that would pass lastPeriodEnd
                        // is cut at that date, priced by its day count, and ends the loop. For
                        // example, BillDate 1 Jan, interval 3 and end 15 Aug give two full
                        // periods, 1 Jan - 1 Apr and 1 Apr - 1 Jul, then a 45-day period, 1 Jul -
                        // 15 Aug. When BillIntervall is 0 the start never moves, and the 999 cap
                        // ends the loop.
                        while(rowCount < 999)
                        {
                            // A start on or after the end stops the walk. A BillDate already past
                            // the end lists nothing and leaves both totals at 0, and a step
                            // landing exactly on the end is full, so the next pass stops here.
                            if((startPeriod < lastPeriodEnd) == false)
                            {
                              break;
                            }

                            if(startPeriod.AddMonths(billInterval) > lastPeriodEnd)
                            {
                                // Is shorter than a bill interval

                                TimeSpan timeSpan;
                                timeSpan = lastPeriodEnd.Subtract(startPeriod);                                
                                
                                // timeSpan.Days counts whole days only, dropping any time of day.
                                agreementPrice = CalculateAgreementPrice(price, amount, discount, billInterval, Convert.ToDouble(timeSpan.Days));
                                includedVat = CalculatePriceInclVat(agreementPrice, Convert.ToDouble(reader["VatPercent"].ToString()));

                                double priceWithOutVat, priceWithVat;

                                priceWithVat = includedVat;
                                priceWithOutVat = agreementPrice;

                                PostAddItem(startPeriod.ToShortDateString() + " - " + lastPeriodEnd.ToShortDateString(), ConvertToPrice(currency, priceWithOutVat.ToString(), false, false), ConvertToPrice(currency, priceWithVat.ToString(), false, false));
                                sumPrice = agreementPrice + sumPrice;
                                sumIncl = includedVat + sumIncl;
                                break;
                            }
                            else
                            {
                                agreementPrice = CalculateAgreementPrice(price, amount, discount, billInterval, 0);
                                includedVat = CalculatePriceInclVat(agreementPrice, Convert.ToDouble(reader["VatPercent"].ToString()));

                                double priceWithOutVat, priceWithVat;

                                priceWithVat = includedVat;
                                priceWithOutVat = agreementPrice;

                                endPeriod = startPeriod.AddMonths(billInterval);

                                PostAddItem(startPeriod.ToShortDateString() + " - " + endPeriod.ToShortDateString(), ConvertToPrice(currency, priceWithOutVat.ToString(), false, false), ConvertToPrice(currency, priceWithVat.ToString(), false, false));

                                startPeriod = startPeriod.AddMonths(billInterval);
                                sumPrice = agreementPrice + sumPrice;
                                sumIncl = includedVat + sumIncl;

                                // Only full periods count toward the 999 cap; the partial period
                                // ends the loop by itself.
                                rowCount = (short)(rowCount + 1);
                            }
                        }
                    }
                    else
                    {
                        textBoxEndDate.Text = "Nej";
                    }

                    // Set.
                    double val; 

                    // The totals are the sums of the listed periods, formatted with the
                    // agreement's currency.
                    val = sumPrice;
                    textBoxExcl.Text = ConvertToPrice(currency, val.ToString(), false, false);

                    val = sumIncl;
                    textBoxIncl.Text = ConvertToPrice(currency, val.ToString(), false, false);
                }
                else
                {
                    MessageBox.Show("Could not find the selected Agreement", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException exp)
            {
                // Show SQL Exception
                SqlExceptionError(exp);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Adds one row to listViewPost with the period text in the first column, then the prices
        /// excluding and including VAT as sub-items, so the list's columns must be in that order.
        /// </summary>
        private void PostAddItem(string billPeriod, string priceExcl, string priceIncl)
        {
            ListViewItem row = new ListViewItem();

            row.Text = billPeriod;
            row.SubItems.Add(priceExcl);
            row.SubItems.Add(priceIncl);

            listViewPost.Items.Add(row);

            IDisposable d = row as IDisposable;

            if (d != null)
            {
                d.Dispose();
            }
        }

        /// <summary>
        /// Only a user close is cancelled, so the form hides and the same instance can be shown
        /// again. Other close reasons, such as application exit, let it close. CloseForm runs in
        /// both cases, so the form settings are saved either way.
        /// </summary>
        private void OrderAgreementInfo_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel the close and hide the form instead
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            CloseForm();
        }

        /// <summary>
        /// Saves the form settings, then resets formOpen so that the next Activated event reloads
        /// everything, and hides the form.
        /// </summary>
        private void CloseForm()
        {
            // Save all the setting

            SaveOrderAgreementInfoForm();

            formOpen = false;
            this.Visible = false;
        }

    }
}
