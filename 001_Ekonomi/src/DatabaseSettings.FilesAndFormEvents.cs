/*
 * Part of the database settings form, mixing two jobs: data helpers and the form's own lifecycle.
 * The helpers store file bytes and file links in the database, copy them back to disk, count
 * active rows, align stock quantities with order amounts, copy a fee post onto a new bill, and
 * fill date placeholders in text. Each helper builds its connection from databaseConnection2
 * through ConnectToDatabase, opens it only for its own commands, closes it in a finally block, and
 * passes a SqlException to SqlExceptionError before returning a marker value such as "", false, 0
 * or -1. Audit columns take the time from DateTime.Now and the user from loggedInUser.UserName. On
 * the form side, Load runs setup once, guarded by boolLoadFinished. Each activation after a close
 * reloads the connection, the user and the Settings row into the controls, guarded by formOpen,
 * which CloseForm clears again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using Microsoft.Win32;
using System.Net.Mail;
using System.Net.Mime;
using System.Data.SqlClient;
using ZXing;
using ZXing.Common;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Ekonomi;
using System.DirectoryServices;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        #region PRIVATE - FUNCTIONS - DATABASE MANAGMENT

        /// <summary>
        /// Inserts an active FileLink row tying a path to a customer and to a row of another table,
        /// with an empty comment and audit columns. It returns the new identity as text, or "" when
        /// the path is empty, no row comes back, or a SqlException occurs.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns before any connection is made, so no row is written for it.
            if (path == "") { return ""; }

            SqlConnection databaseConnection = new SqlConnection();
            SqlCommand databaseCommand;
            SqlDataReader databaseReader;
            string queryString;
            string insertID;

            databaseConnection = ConnectToDatabase(databaseConnection2);
            insertID = "";

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                // One timestamp feeds both DateCreated and DateModified, so a new row starts with
                // the two equal.
                DateTime dateTime = DateTime.Now;

                queryString = "";
                // The trailing select @@identity runs in the same batch, so the reader below
                // receives the identity of the row just inserted without a second round trip.
                queryString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', "
                        + "@CustomerID, "
                        + "@TableName, "
                        + "@TableID, "
                        + "@Path, "
                        + "'', "
                        + "'" + ConvertToSqlDateTime(dateTime) + "', "
                        + "'" + ConvertToSqlDateTime(dateTime) + "', "
                        + "@UserName, "
                        + "@UserName); "
                        + "select @@identity as IdentityNo";

                // The query has no {0} placeholder, so string.Format hands it back unchanged and
                // Name never enters the text.
                databaseCommand.CommandText = string.Format(queryString, Name);
                databaseCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                databaseCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                databaseCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                databaseCommand.Parameters.AddWithValue("@Path", path ?? "");
                // The same @UserName parameter fills both UserCreated and UserModified.
                databaseCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                databaseConnection.Open();

                databaseReader = databaseCommand.ExecuteReader();

                // The insert batch yields one row from the select; only that first row is read.
                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    insertID = databaseReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); return ""; }
            finally
            {
                // Runs on success and on the early return from the catch, so the connection is
                // closed on both paths.
                databaseConnection.Close();
            }

            return insertID;
        }

        /// <summary>
        /// Stores a file's bytes in FileTable in two steps: an insert of the bytes creates the row,
        /// then an update fills in the owner, name and audit columns. Returns the new FileTableID,
        /// or "" on any failure.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // With no separate name given, the stored name is the last segment of the full path;
            // for example "C:\Docs\offer.pdf" is stored as "offer.pdf".
            if (fileNameOnly.Trim() == "") { fileNameOnly = Path.GetFileName(fullPath); }

            // The existence check and the read of the file below both run on this machine.
            if (!File.Exists(fullPath))
            {
                // A missing file is reported in one of two ways: as a warning when the path names
                // a folder, or as an error for any other path. Both cases return "" and no
                // database work is done.
                if (Directory.Exists(fullPath))
                {
                    string strText;

                    // The message text is chosen by selectedLanguage; any code other than the four
                    // tested ones falls to the last branch.
                    if (selectedLanguage == "en")
                    { strText = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added."; }
                    else if (selectedLanguage == "no")
                    { strText = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til."; }
                    else if (selectedLanguage == "de")
                    { strText = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes."; }
                    else if (selectedLanguage == "fi")
                    { strText = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä."; }
                    else
                    { strText = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till."; }

                    MessageBox.Show(strText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string strText;

                    if (selectedLanguage == "en")
                    { strText = "'" + fullPath + "' is an invalid file."; }
                    else if (selectedLanguage == "no")
                    { strText = "'" + fullPath + "' er en ugyldig fil."; }
                    else if (selectedLanguage == "de")
                    { strText = "'" + fullPath + "' er en ugyldig fil."; }
                    else if (selectedLanguage == "fi")
                    { strText = "'" + fullPath + "' on virheellinen tiedosto."; }
                    else
                    { strText = "'" + fullPath + "' är en ogiltig fil."; }

                    MessageBox.Show(strText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Reached for both the folder case and the invalid-path case.
                return "";
            }

            SqlConnection databaseConnection = new SqlConnection();
            // This connection serves both steps below; it is opened and closed once for the insert
            // and once more for the update.
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // IMPORT FILE TO DATABASE

            SqlCommand databaseCommand;

            string queryString = "";
            databaseConnection2.ConnectTimeOut = 0;

            string insertID = "";

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                queryString = "";
                // The whole file is read on this client and passed as one varbinary parameter.
                queryString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                databaseCommand.CommandText = queryString;
                // A size of -1 declares varbinary(max). ReadAllBytes loads the whole file into
                // memory before the command is sent.
                databaseCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                databaseConnection.Open();

                SqlDataReader databaseReader = databaseCommand.ExecuteReader();

                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    // The identity from this insert becomes the key that the update step targets.
                    insertID = databaseReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); return ""; }
            finally
            {
                databaseConnection.Close();
            }

            // UPDATE WITH FINAL VALUES

            try
            {
                SqlCommand databaseCommand2;

                databaseCommand2 = new SqlCommand();
                // Reuses the connection closed in the previous finally block; a closed
                // SqlConnection can be opened again.
                databaseCommand2.Connection = databaseConnection;
                databaseCommand2.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                queryString = "";

                // Only the date values are written into the text; every other value goes through a
                // parameter.
                queryString = "UPDATE FileTable SET "
                    + "Active = 'True', "
                    + "CustomerID = @CustomerID, "
                    + "TableName = @TableName, "
                    + "TableID = @TableID, "
                    + "FileName = @FileName, "
                    + "FileExtension = @FileExtension, "
                    + "Comment = '" + "" + "', "
                    + "DateCreated = '" + ConvertToSqlDateTime(dateTime) + "', "
                    + "DateModified = '" + ConvertToSqlDateTime(dateTime) + "', "
                    + "UserCreated = @UserName, "
                    + "UserModified = @UserName"
                    + " WHERE FileTableID = @FileTableID";

                databaseCommand2.CommandText = string.Format(queryString, Name);
                databaseCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                databaseCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
                databaseCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
                // Names longer than 100 characters are cut to their first 100. A 120-character
                // name keeps only characters 1 to 100.
                databaseCommand2.Parameters.AddWithValue("@FileName", LimitLength(fileNameOnly, 100));
                // The extension comes from the stored name and includes the dot, cut to 9
                // characters; "report.xlsx" gives ".xlsx", which has 5 characters.
                databaseCommand2.Parameters.AddWithValue("@FileExtension", LimitLength(Path.GetExtension(fileNameOnly), 9));
                databaseCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                // The identity is passed as text, taken from the insert step.
                databaseCommand2.Parameters.AddWithValue("@FileTableID", insertID);

                databaseConnection.Open();

                // The affected-row count is not checked; success here only means no SqlException
                // was thrown.
                int returnValue = databaseCommand2.ExecuteNonQuery();

            }
            catch (SqlException exception) { SqlExceptionError(exception); return ""; }
            finally
            {
                databaseConnection.Close();
            }

            // A SqlException in this step returns "", while the row inserted in the first step
            // stays in FileTable with only its bytes set.
            return insertID;
        }
        /// <summary>
        /// Cuts text to at most maxLength characters and maps null to "", so the parameters it
        /// feeds always receive a string.
        /// </summary>
        private static string LimitLength(string text, int maxLength)
        {
            if (text == null) { return ""; }
            return text.Length > maxLength ? text.Substring(0, maxLength) : text;
        }
        /// <summary>
        /// Passes "" as the name, so InsertFileIntoDatabase takes the name from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }
        /// <summary>
        /// Reads one active file's bytes, matched by stored name, and writes them to fileName on
        /// disk. Returns true only when a row was found and the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            const bool TRUE = true;

            string query;

            string strCustomerID = "";
            string strTable = "";

            // An empty customerID adds no customer condition, so files of any customer can match.
            if (customerID != "")
            {
                strCustomerID = " AND CustomerID = @CustomerID";
            }
            // The table condition is added only when both tableName and tableID are non-empty; if
            // either is "", files from any table can match.
            if (tableName != "" && tableID != "")
            {
                strTable = " AND TableName = @TableName AND TableID = @TableID";
            }

            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            SqlCommand databaseCommand;
            SqlDataReader databaseReader;

            byte[] fileBinary = null;

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                query = "";
                // When several active rows match, only the first row the reader returns is used.
                query = "SELECT FileBinary FROM FileTable WHERE Active = 'True'"
                        + strCustomerID
                        + strTable
                        + " AND FileName = @FileName";

                databaseCommand.CommandText = string.Format(query, Name);
                databaseCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                databaseCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                databaseCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the file-name part is compared with FileName, while the full fileName is
                // later used as the destination. For "C:\Temp\a.pdf", the method looks for "a.pdf"
                // and writes to C:\Temp\a.pdf.
                databaseCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                databaseConnection.Open();

                databaseReader = databaseCommand.ExecuteReader();

                // With no matching row, fileBinary stays null, and SaveFileFromByteArray then
                // returns false without creating a file.
                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    fileBinary = (byte[])databaseReader["FileBinary"];
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); fileBinary = null; return false; }
            finally
            {
                databaseConnection.Close();
            }

            bool returnValue = false;

            // The result comes straight from the disk write, so false can mean no matching row as
            // well as a failed write.
            if ((SaveFileFromByteArray(fileBinary, fileName)) == TRUE)
            {
                returnValue = true;
            }

            return returnValue;
        }
        /// <summary>
        /// Passes "" as the customer, so the lookup uses only table, row and file name.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /// <summary>
        /// Fetches a file by its FileTableID alone, with no Active filter, and writes it to
        /// fileName.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            const bool TRUE = true;

            SqlConnection databaseConnection = new SqlConnection();
            SqlCommand databaseCommand;
            SqlDataReader databaseReader;

            databaseConnection = ConnectToDatabase(databaseConnection2);

            byte[] binaryV = null;

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string query = "";

                query = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                databaseCommand.CommandText = string.Format(query, Name);
                databaseCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                databaseConnection.Open();

                databaseReader = databaseCommand.ExecuteReader();

                // The key is the table's identity, so at most one row is expected.
                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    binaryV = (byte[])databaseReader["FileBinary"];
                }
                else
                {
                    // A missing row is written to the error log instead of being shown; the caller
                    // then receives false from the null byte array.
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); binaryV = null; return false; }
            finally
            {
                databaseConnection.Close();
            }

            bool returnValue = false;

            if ((SaveFileFromByteArray(binaryV, fileName)) == TRUE)
            {
                returnValue = true;
            }

            return returnValue;
        }
        /// <summary>
        /// Writes byteArray to fileName and reports success. A null array returns false with no log
        /// entry. An empty array creates a zero-length file and returns true.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            const bool SUCCESS = true;
            const bool FAILURE = false;

            if ((byteArray != null))
            {
                try
                {
                    // FileMode.Create replaces an existing file of the same name completely.
                    FileStream fs = new FileStream(fileName, FileMode.Create);
                    fs.Write(byteArray, 0, byteArray.Length);
                    fs.Close();
                    return SUCCESS;
                }
                catch (Exception e)
                {
                    DateTime dateTime = DateTime.Now;
                    // Any exception from creating or writing the file, such as a missing folder or
                    // denied access, is logged with its message.
                    SaveErrorLogEntry(dateTime, "Could not create the file fetched from database.", e.Message);
                    return FAILURE;
                }
            }

            return FAILURE;
        }

        /// <summary>
        /// Counts the active rows of one table, using the column formed from the table name plus
        /// "ID". Returns -1 on a SqlException and 0 when no row is read.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlCommand databaseCommand;
            SqlDataReader databaseReader;

            databaseConnection = ConnectToDatabase(databaseConnection2);

            string queryString;
            long returnValue = 0;

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                queryString = "";
                // A table name cannot be a parameter, so it is placed inside brackets with each
                // "]" doubled; "a]b" becomes "a]]b". A null name becomes "".
                string quotedTable = (table ?? "").Replace("]", "]]");

                queryString = "";
                // For table "Customer" the text is SELECT COUNT ([CustomerID]) AS 'COUNT' FROM
                // [Customer] WHERE Active = 'True'.
                queryString = "SELECT COUNT (["
                                + quotedTable
                                + "ID]) AS 'COUNT' FROM ["
                                + quotedTable
                                + "] WHERE Active = 'True'";

                databaseCommand.CommandText = string.Format(queryString, Name);

                databaseConnection.Open();

                databaseReader = databaseCommand.ExecuteReader();

                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    // The count is converted through its string form into a long.
                    returnValue = Convert.ToInt64(databaseReader["COUNT"].ToString());
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); return -1; }
            finally
            {
                databaseConnection.Close();
            }

            return returnValue;
        }
        /// <summary>
        /// Updates Stock rows linked to an OrderService row whose quantity differs from the negated
        /// order amount. Returns the number of rows changed, or 0 on a SqlException.
        /// </summary>
        private int SyncStockWithOrder()
        {
            // The log entry is written only after the connection is closed, and only when at least
            // one row changed.
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            SqlCommand databaseCommand;

            string queryString = "";

            int returnValue = 0;

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                queryString = "";
                // Stock quantity is set to the negated order amount. An order amount of 5 gives a
                // stock quantity of -5, and rows already at -5 are excluded by the last condition,
                // so the returned count covers only rows that changed.
                queryString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount,"
                        + " DateModified = '"
                        + ConvertToSqlDateTime(dateTime)
                        + "',"
                        + " UserModified = @UserName"
                        + "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID "
                        + "AND Stock.Quantity != - OrderService.Amount";

                databaseCommand.CommandText = string.Format(queryString, Name);
                databaseCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                databaseConnection.Open();

                returnValue = databaseCommand.ExecuteNonQuery();
            }
            catch (SqlException exception) { SqlExceptionError(exception); return 0; }
            finally
            {
                databaseConnection.Close();
            }

            if (returnValue > 0)
            {
                // The update touches many rows, so the log entry is recorded as a multi-update
                // with "-1" as the row ID.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return returnValue;
        }

        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new FeePost row for
        /// newBillID. The copy gets a fresh post number, BillRemindID '-1' and BillFee 'False'. It
        /// returns without inserting when no row matches or a SqlException occurs.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection databaseConnection = new SqlConnection();

            databaseConnection = ConnectToDatabase(databaseConnection2);

            SqlCommand databaseCommand;
            SqlDataReader databaseReader;
            string queryString;

            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";

            // The post number is taken before the lookup, so it is requested even when no fee post
            // is found.
            string newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                queryString = "";
                // searchString is appended straight after the Active condition, so it must begin
                // with its own " AND ..." clause or be empty.
                queryString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,"
                            + "FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText "
                            + "FROM FeePost"
                            + " WHERE FeePost.Active = 'True'"
                            + searchString;

                databaseCommand.CommandText = string.Format(queryString, Name);

                databaseConnection.Open();

                databaseReader = databaseCommand.ExecuteReader();

                // Values are read as strings, and only the first matching row is copied.
                if (databaseReader.HasRows)
                {
                    databaseReader.Read();
                    orderFeeID = databaseReader["OrderFeeID"].ToString();
                    templateFeeID = databaseReader["TemplateFeeID"].ToString();
                    price = databaseReader["Price"].ToString();
                    vatText = databaseReader["VatText"].ToString();
                    vatPercent = databaseReader["VatPercent"].ToString();
                    description = databaseReader["Description"].ToString();
                    billDate = databaseReader["BillDate"].ToString();
                }
                else
                {
                    // This return still passes through the finally block, so the connection is
                    // closed.
                    return;
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); return; }
            finally
            {
                databaseConnection.Close();
            }

            try
            {
                SqlCommand databaseCommand2;

                databaseCommand2 = new SqlCommand();
                // The same connection, closed after the select, is reopened for the insert.
                databaseCommand2.Connection = databaseConnection;
                databaseCommand2.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                queryString = "";
                // BillRemindID '-1' and BillFee 'False' are fixed, so the copy is never marked as
                // a reminder or a bill fee.
                queryString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],"
                        + "[OrderFeeID],[TemplateFeeID],"
                        + "[Number],"
                        + "[Price],[VatText],[VatPercent],"
                        + "[Description],"
                        + "[BillFee],"
                        + "[BillDate],"
                        + "[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                        + "'True', "
                        + "@BillID, "
                        + "'-1', "
                        + "@OrderFeeID, "
                        + "@TemplateFeeID, "
                        + "@Number, "
                        + "@Price, "
                        + "@VatText, "
                        + "@VatPercent, "
                        + "@Description, "
                        + "'False', "
                        + "@BillDate, "
                        + "'" + ConvertToSqlDateTime(dateTime) + "', "
                        + "'" + ConvertToSqlDateTime(dateTime) + "', "
                        + "@UserName, "
                        + "@UserName)";

                databaseCommand2.CommandText = string.Format(queryString, Name);
                databaseCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                databaseCommand2.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                databaseCommand2.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                databaseCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // The price and VAT percent were turned into text using the current culture, so a
                // comma decimal separator is swapped for a dot; "12,50" becomes "12.50".
                databaseCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                databaseCommand2.Parameters.AddWithValue("@VatText", vatText);
                databaseCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                databaseCommand2.Parameters.AddWithValue("@Description", description);
                databaseCommand2.Parameters.AddWithValue("@BillDate", billDate);
                databaseCommand2.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                databaseConnection.Open();

                SqlDataReader databaseReader2 = databaseCommand2.ExecuteReader();
            }
            catch (SqlException exception) { SqlExceptionError(exception); return; }
            finally
            {
                databaseConnection.Close();
            }
        }

        /// <summary>
        /// Maps a display name to its database table name. "" gives "", the text-document label
        /// gives "TextDocument", and otherwise the first entry in mainDatabaseTable whose ShowName
        /// matches wins.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "") { return ""; }

            if (name == strStandard_TextDocument) { return "TextDocument"; }

            for (int index = 0; index < mainDatabaseTable.Length; index++)
            {
                if (mainDatabaseTable[index].ShowName == name)
                {
                    return mainDatabaseTable[index].Name;
                }
            }

            // "?" marks a name with no matching table.
            return "?";
        }

        /// <summary>
        /// The reverse of GetDatabaseTableFromName: maps a table name to its display name, with the
        /// same rules for "", TextDocument, the first match and "?".
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "") { return ""; }

            if (table == "TextDocument") { return strStandard_TextDocument; }

            for (int index = 0; index < mainDatabaseTable.Length; index++)
            {
                if (mainDatabaseTable[index].Name == table)
                {
                    return mainDatabaseTable[index].ShowName;
                }
            }

            return "?";
        }

        private void DatabaseSettings_Load(object sender, EventArgs e)
        {
            // boolLoadFinished limits setup to the first Load.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any other setup, so a Load raised during setup does not run
            // it twice.
            boolLoadFinished = true;

            DeclareCommonParameters();

            formOpen = false;
            // The agreement and fee number fields start disabled; LoadDatabaseSettingsToForm still
            // fills them with values.
            textBoxAgreementNumberMin.Enabled = false;
            numericUpDownAgreementNumberIncreament.Enabled = false;
            textBoxFeeNumberMin.Enabled = false;
            numericUpDownFeeNumberIncreament.Enabled = false;
            LoadDatabaseSettingsForm();
            ResizeFormOnce(this);

            // Form values are checked only after the stored layout is loaded and the form resized.
            CheckFormValues(this);
        }

        /// <summary>
        /// Runs its load sequence only when formOpen is false, which is on the first activation and
        /// after each CloseForm, so repeated focus changes do not reload the data.
        /// </summary>
        private void DatabaseSettings_Activated(object sender, EventArgs e)
        {
            bool TRUE = true;

            if (formOpen != TRUE)
            {
                // formOpen is set before the connection checks; if a check below fails and
                // returns, it stays true, so later activations do not retry until CloseForm clears
                // it.
                formOpen = TRUE;

                LoadFileSettings();
                LoadSettings();

                // The server, the connection and the user must be loaded first, because the two
                // checks below use currentConnectionName and the current user's credentials.
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                bool returnValue = GetDatabaseFromServer(currentConnectionName);
                if (returnValue == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                returnValue = LoadUserSettings(currentUserName, currentUserPassword);
                if (returnValue == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                // Users without the Settings right are told so, and the form is hidden through
                // CloseForm.
                if (loggedInUser.Settings == false)
                {
                    NoUserAccessMessage();
                    CloseForm();
                }

                // The controls are filled from the database only after the connection and the user
                // have been confirmed.
                LoadDatabaseSettingsToForm();

                ProcessStop();
                // OK starts disabled once the stored values have been loaded.
                buttonOK.Enabled = false;

                // The folder dialog prompt follows the same language choice as the messages.
                if (selectedLanguage == "en")
                {
                    folderBrowserDialog.Description = "Select folder";
                }
                else if (selectedLanguage == "no")
                {
                    folderBrowserDialog.Description = "Velg mappe";
                }
                else if (selectedLanguage == "de")
                {
                    folderBrowserDialog.Description = "Vælg mappe";
                }
                else if (selectedLanguage == "fi")
                {
                    folderBrowserDialog.Description = "Valitse kansio";
                }
                else
                {
                    folderBrowserDialog.Description = "Välj katalog";
                }
            }
        }

        private void DatabaseSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close is cancelled and the form only hidden, so it can be shown again with
            // its controls intact; CloseForm saves the layout first.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Saves the form's layout, clears formOpen so the next activation reloads everything, and
        /// hides the form without disposing it.
        /// </summary>
        private void CloseForm()
        {
            SaveDatabaseSettingsForm();

            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Shared Leave handler for integer fields. It casts the sender to Control, so it works for
        /// any control it is attached to, and rewrites the text through ProperSqlString and then
        /// GetIntFromString.
        /// </summary>
        private void controlBoxInt_Leave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            control.Text = ProperSqlString(control.Text);
            control.Text = GetIntFromString(control.Text, false, 9999999999, 1);
        }

        /// <summary>
        /// Shared Leave handler for text fields; it rewrites the text through ProperSqlString only.
        /// </summary>
        private void controlBoxText_Leave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            control.Text = ProperSqlString(control.Text);
        }

        /// <summary>
        /// Uses the current local time for all placeholders.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateNow = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateNow);
        }
 
        /// <summary>
        /// Replaces fixed %NAME% tokens in text with parts of dateTime. Each token is matched
        /// exactly with its closing percent sign, so %DATE% does not match inside %DATENOW% or
        /// %DATETIME%.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // The NOW tokens and the plain tokens below produce the same values for the given
            // dateTime.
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
            // Month and year are not padded; March gives "3".
            text = text.Replace("%MONTH%", dateTime.Month.ToString());

            // The day of the year runs from 1 to 365, or 366 in leap years.
            int dayOfYear = dateTime.DayOfYear;
            text = text.Replace("%DAYOFYEAR%", dayOfYear.ToString());

            // Month and day names follow the current culture, as the dates above do.
            DateTimeFormatInfo dtfi = DateTimeFormatInfo.CurrentInfo;

            // Names come from the current culture's DateTimeFormatInfo, so the same template gives
            // different words on machines with different regional settings.
            text = text.Replace("%MONTHNAME%", dtfi.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dtfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dtfi.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dtfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        #endregion

        #region PRIVATE - FUNCTIONS - LOAD AND SAVE SETTINGS

        /// <summary>
        /// Loads numbering, price groups, reminder rules and file storage options from the first
        /// active Settings row into the controls. With no active row, the controls keep their
        /// current values.
        /// </summary>
        private void LoadDatabaseSettingsToForm()
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlCommand databaseCommand;
            SqlDataReader databaseReader;

            databaseConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;

                string query = "";
                // TOP 1 has no ORDER BY, so with several active Settings rows, which row is used
                // is not fixed.
                query = "SELECT TOP 1 "
                        + "CustomerNumberMin,"
                        + "CustomerNumberIncrement,"
                        + "CustomerNumberGenerate,"

                        + "TicketNumberMin,"
                        + "TicketNumberIncrement,"

                        + "PriceGroupName1,"
                        + "PriceGroupName2,"
                        + "PriceGroupName3,"
                        + "PriceGroupName4,"
                        + "PriceGroupName5,"

                        + "OrderNumberMin,"
                        + "OrderNumberIncrement,"
                        + "OrderNumberUseSeparate,"

                        + "OrderAgreementNumberMin,"
                        + "OrderAgreementNumberIncrement,"

                        + "OrderFeeNumberMin,"
                        + "OrderFeeNumberIncrement,"

                        + "BillNumberMin,"
                        + "BillNumberIncrement,"

                        + "CreditBillNumberMin,"
                        + "CreditBillNumberIncrement,"

                        + "BillRemindMax,"
                        + "BillRemindFee,"
                        + "BillRemindMaxOneFee,"
                        + "BillRemindRebill,"
                        + "BillRemindUpdate,"
                        + "BillRemindUpdateDescription,"
                        + "NoteFileOption,NoteFileFolder,"
                        + "CustomerFileOption,CustomerFileFolder"

                        + " FROM Settings WHERE Active = 'True'"
                        ;

                databaseCommand.CommandText = string.Format(query, Name);

                databaseConnection.Open();

                databaseReader = databaseCommand.ExecuteReader();

                // Only SqlException is caught. A value that fails conversion below, or an
                // increment outside a NumericUpDown's Minimum and Maximum, throws and leaves the
                // controls before it already filled.
                if (databaseReader.HasRows)
                {
                    databaseReader.Read();

                    textBoxCustomerNumberMin.Text = databaseReader["CustomerNumberMin"].ToString();

                    // Each increment is read as text, parsed as Int32 and widened to decimal,
                    // because NumericUpDown.Value is a decimal.
                    decimal num1 = (decimal)Convert.ToInt32(databaseReader["CustomerNumberIncrement"].ToString());
                    numericUpDownCustomerNumberIncreament.Value = num1;

                    textBoxTicketNumberMin.Text = databaseReader["TicketNumberMin"].ToString();
                    decimal num2 = (decimal)Convert.ToInt32(databaseReader["TicketNumberIncrement"].ToString());
                    numericUpDownTicketNumberIncreament.Value = num2;

                    checkBoxCustomerNumberGenerate.Checked = Convert.ToBoolean(databaseReader["CustomerNumberGenerate"].ToString());

                    textBoxPriceGroup1.Text = databaseReader["PriceGroupName1"].ToString();
                    textBoxPriceGroup2.Text = databaseReader["PriceGroupName2"].ToString();
                    textBoxPriceGroup3.Text = databaseReader["PriceGroupName3"].ToString();
                    textBoxPriceGroup4.Text = databaseReader["PriceGroupName4"].ToString();
                    textBoxPriceGroup5.Text = databaseReader["PriceGroupName5"].ToString();

                    textBoxOrderNumberMin.Text = databaseReader["OrderNumberMin"].ToString();
                    decimal num3 = (decimal)Convert.ToInt32(databaseReader["OrderNumberIncrement"].ToString());
                    numericUpDownOrderNumberIncreament.Value = num3;
                    checkBoxOrderNumberSeparate.Checked = Convert.ToBoolean(databaseReader["OrderNumberUseSeparate"].ToString());

                    textBoxAgreementNumberMin.Text = databaseReader["OrderAgreementNumberMin"].ToString();
                    decimal num3a = (decimal)Convert.ToInt32(databaseReader["OrderAgreementNumberIncrement"].ToString());
                    numericUpDownAgreementNumberIncreament.Value = num3a;

                    textBoxFeeNumberMin.Text = databaseReader["OrderFeeNumberMin"].ToString();
                    decimal num3c = (decimal)Convert.ToInt32(databaseReader["OrderFeeNumberIncrement"].ToString());
                    numericUpDownFeeNumberIncreament.Value = num3c;

                    textBoxBillNumberMin.Text = databaseReader["BillNumberMin"].ToString();
                    decimal num3d = (decimal)Convert.ToInt32(databaseReader["BillNumberIncrement"].ToString());
                    numericUpDownBillNumberIncreament.Value = num3d;

                    textBoxCreditBillNumberMin.Text = databaseReader["CreditBillNumberMin"].ToString();
                    decimal num3e = (decimal)Convert.ToInt32(databaseReader["CreditBillNumberIncrement"].ToString());
                    numericUpDownCreditBillNumberIncreament.Value = num3e;

                    // BillRemindMax and BillRemindFee go through the same conversion, so a
                    // fractional fee stored in the database fails Convert.ToInt32.
                    decimal num4 = (decimal)Convert.ToInt32(databaseReader["BillRemindMax"].ToString());
                    numericUpDownBillRemindMax.Value = num4;
                    decimal num5 = (decimal)Convert.ToInt32(databaseReader["BillRemindFee"].ToString());
                    numericUpDownBillRemindFee.Value = num5;
                    checkBoxBillRemind.Checked = Convert.ToBoolean(databaseReader["BillRemindMaxOneFee"].ToString());
                    checkBoxBillRemindRebill.Checked = Convert.ToBoolean(databaseReader["BillRemindRebill"].ToString());
                    checkBoxBillRemindUpdate.Checked = Convert.ToBoolean(databaseReader["BillRemindUpdate"].ToString());
                    textBoxBillRemindUpdate.Text = databaseReader["BillRemindUpdateDescription"].ToString();

                    // NoteFileOption 1 selects database storage and 2 selects folder storage; any
                    // other value, such as 0 or 3, selects no file storage.
                    if (Convert.ToInt16(databaseReader["NoteFileOption"].ToString()) == 1)
                    {
                        radioButtonNoteFileDatabase.Checked = true;
                    }
                    else if (Convert.ToInt16(databaseReader["NoteFileOption"].ToString()) == 2)
                    {
                        radioButtonNoteFileFolder.Checked = true;
                    }
                    else
                    {
                        radioButtonNoteFileNone.Checked = true;
                    }

                    textBoxNoteFileFolder.Text = databaseReader["NoteFileFolder"].ToString();

                    // CustomerFileOption follows the same rule: 1 means database, 2 means folder,
                    // and anything else means none.
                    if (Convert.ToInt16(databaseReader["CustomerFileOption"].ToString()) == 1)
                    {
                        radioButtonCustomerFileDatabase.Checked = true;
                    }
                    else if (Convert.ToInt16(databaseReader["CustomerFileOption"].ToString()) == 2)
                    {
                        radioButtonCustomerFileFolder.Checked = true;
                    }
                    else
                    {
                        radioButtonCustomerFileNone.Checked = true;
                    }

                    textBoxCustomerFileFolder.Text = databaseReader["CustomerFileFolder"].ToString();
                }
            }
            catch (SqlException exception) { SqlExceptionError(exception); }
            finally
            {
                databaseConnection.Close();
            }
        }

        #endregion

    }
}
