/*
 * Backs an administrator form that shows database tables in a grid, along with helpers that store
 * files, file links and fee posts in SQL Server. Each data helper gets a connection from
 * ConnectToDatabase(databaseConnection2), runs one command, reads at most the first row and closes
 * the connection in a finally block. SQL errors go to SqlExceptionError, and the helper then
 * returns an empty string, zero, -1 or false. A file is stored in two steps: its bytes are
 * inserted into FileTable and the new identity is read back, then that row is updated with its
 * metadata; reading a file writes the stored bytes to disk through SaveFileFromByteArray. Load
 * does one-time setup, and Activated loads settings, connects and checks admin rights once per
 * showing, guarded by formOpen. Closing the form hides it and saves its position to a .frm file,
 * which the first load reads back.
 */
using System;
using System.Web;
using System.Net.Security;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Management.Instrumentation;
using System.Globalization;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Data.OleDb;
using System.Timers;
using System.Security.AccessControl;
using System.Threading;
using System.DirectoryServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;

namespace Ekonomi
{
    public partial class DatabaseEdit: System.Windows.Forms.Form
    {
        #region FormDatabaseEdit

        /// <summary>
        /// Copies the first active FeePost that matches searchString into a new post on newBillID.
        /// searchString is appended straight after "Active = 'True'", so it must be an empty string
        /// or a clause that starts with " AND ...". Nothing is inserted when no row matches or when
        /// the lookup fails. The copy gets a fresh number, BillRemindID '-1', BillFee 'False', and
        /// the current time and user as both the created and the modified stamp.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlDataReader dataReader;

            string commandText = "";
            string id1 = "";
            string id2 = "";
            string sqlPrice = "";
            string sqlVatText = "";
            string sqlVatPercent = "";
            string text = "";

            // The number is fetched before the lookup, so it is requested even when no row matches
            // and the method returns without inserting.
            string newPostNumber = GetNewPostNumber();

            //First search for similar transaction in the database
            string billDate = "";
            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT " +
                    "FeePost.OrderFeeID," +
                    "FeePost.TemplateFeeID," +
                    "FeePost.Price," +
                    "FeePost.Description,FeePost.BillDate," +
                    "FeePost.VatPercent," +
                    "FeePost.VatText" +
                    " FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                cmd.CommandText = String.Format(commandText, this.Name);

                cn.Open();

                dataReader = cmd.ExecuteReader();

                // Only the first matching row is read; any further matches are ignored.
                if (dataReader.HasRows == true)
                {
                    {
                        dataReader.Read();
                        id1 = dataReader["OrderFeeID"].ToString();
                        id2 = dataReader["TemplateFeeID"].ToString();
                        sqlPrice = dataReader["Price"].ToString();
                        sqlVatText = dataReader["VatText"].ToString();
                        sqlVatPercent = dataReader["VatPercent"].ToString();
                        text = dataReader["Description"].ToString();
                        billDate = dataReader["BillDate"].ToString();
                    }
                }
                else
                {
                    // Returning inside the try still runs the finally block, so the connection is
                    // closed on this path too.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return;
            }
            finally { cn.Close(); }

            // One timestamp feeds both DateCreated and DateModified, so the two values are
            // identical on the new row.
            DateTime dateTime1 = System.DateTime.Now;

            //Then if everything turnet out alright, insert a new FeePost into the database
            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = System.Data.CommandType.Text;

                commandText = "";
                commandText = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                cmd.CommandText = String.Format(commandText, this.Name);

                cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@OrderFeeID", id1);
                cmd.Parameters.AddWithValue("@TemplateFeeID", id2);
                cmd.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Price and VatPercent come back as culture-formatted text; replacing the comma
                // turns, for example, "12,50" into "12.50", which SQL Server converts to a number
                // under its decimal-point format.
                cmd.Parameters.AddWithValue("@Price", sqlPrice.Replace(",", "."));
                cmd.Parameters.AddWithValue("@VatText", sqlVatText);
                cmd.Parameters.AddWithValue("@VatPercent", sqlVatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Description", text);
                // BillDate is passed in the reader's string form, and the server converts it back
                // when it is stored.
                cmd.Parameters.AddWithValue("@BillDate", billDate);
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime1));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime1));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();

                {
                    // The reader only executes the INSERT and no rows are read from it; the
                    // finally block closes the connection afterwards.
                    SqlDataReader dataReader2 = cmd.ExecuteReader();
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
            }
            finally { cn.Close(); }


            return;
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negated Amount of its linked OrderService row, so
        /// an order amount of 3 gives a quantity of -3. Only rows whose quantity differs are
        /// updated, so the returned count is the number of rows that actually changed: 0 when stock
        /// is already in sync, and also 0 on an SQL error. One MultiUpdate log entry with id "-1"
        /// covers the whole batch.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;

            string commandText;
            int result = 0;

            DateTime dateTime = System.DateTime.Now;

            //Sync Stock-table with OrderService
            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = System.Data.CommandType.Text;

                commandText = "";
                // The UPDATE ... FROM form joins Stock to OrderService. The != filter keeps rows
                // that are already correct out of the affected count and leaves their DateModified
                // and UserModified as they were.
                commandText = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                cmd.CommandText = String.Format(commandText, this.Name);

                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();

                result = cmd.ExecuteNonQuery();


            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return 0;
            }
            finally { cn.Close(); }

            //Logg this massupdate in the log-tabel
            if (result > 0)
            {
                // The log entry is written after the connection is closed, and only when at least
                // one row changed.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return result;
        }

        /// <summary>
        /// Counts the active rows of a table by counting its table-name-plus-"ID" column, so
        /// "Stock" counts StockID; the table must follow that key naming. COUNT of a column skips
        /// NULLs in it. Returns -1 on an SQL error, which keeps an error apart from a table with
        /// zero active rows.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlDataReader dataReader;

            string commandText;

            long numberOfRows = 0;

            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                // Both names pass through QuoteSqlIdentifier, so table names that contain spaces
                // or match reserved words still form valid SQL.
                commandText = "SELECT COUNT (" + QuoteSqlIdentifier(table + "ID") + ") AS 'COUNT' FROM " + QuoteSqlIdentifier(table) + " WHERE Active = 'True'";

                cmd.CommandText = String.Format(commandText, this.Name);

                cn.Open();

                dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    {
                        dataReader.Read();
                        // An aggregate without GROUP BY always returns one row, so this branch
                        // runs whenever the query succeeds.
                        numberOfRows = Convert.ToInt64(dataReader["COUNT"].ToString());
                    }
                }

                // Returning from inside the try still runs the finally block, so the connection is
                // always closed.
                return numberOfRows;

            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return -1;
            }
            finally { cn.Close(); }
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles every closing bracket inside it, so "a]b"
        /// becomes "[a]]b]" and cannot end the quoted name early; null is treated as "" and gives
        /// "[]".
        /// </summary>
        private static string QuoteSqlIdentifier(string identifier)
        {
            return "[" + (identifier ?? "").Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Stores the bytes of a file on disk in FileTable and tags the new row with a customer,
        /// the owning table and row, a file name and an extension. Returns the new FileTableID as a
        /// string, or "" when the path is not an existing file or either SQL step fails. A
        /// directory path and any other invalid path each show a message box in the selected
        /// language, with Swedish used for any unlisted language code.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            //Ifall man vill använda sig utav fullPath så
            if (fileNameOnly.Trim() == "")
            {
                // With no name given, the name is taken from the path, so "C:\docs\a.pdf" gives
                // "a.pdf".
                fileNameOnly = Path.GetFileName(fullPath);
            }

            if (!File.Exists(fullPath))
            {
                // File.Exists returns false for a directory, so a directory path reaches this
                // branch and gets its own message instead of the generic invalid-file one.
                if (Directory.Exists(fullPath) == true)
                {
                    string directoryNotFile;

                    if (selectedLanguage == "en")
                    {
                        directoryNotFile = "'" + fullPath + "' is a directory and not a file." + "\r\n" + "\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        directoryNotFile = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n" + "\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        directoryNotFile = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n" + "\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        directoryNotFile = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n" + "\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        directoryNotFile = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n" + "\r\n" + "Endast filer kan läggas till.";
                    }
                    MessageBox.Show(directoryNotFile, strStandard_Message, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);

                    return "";
                }

                string message;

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
                MessageBox.Show(message, strStandard_ErrorMessage, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlCommand cmd2;

            DateTime dateNow;
            SqlDataReader dataReader2;

            //Select id from table
            string commandText2 = "";

            // The value is set on the shared databaseConnection2 object, so it remains in place
            // for every later call that builds a connection from it.
            databaseConnection2.ConnectTimeOut = 0;

            //First insert the file in the database
            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = System.Data.CommandType.Text;

                string commandText = "";
                // The insert and the identity query run as one batch on one connection, which
                // makes @@identity refer to the row just inserted; the value is returned as
                // IdentityNo.
                commandText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                cmd.CommandText = commandText;
                // A size of -1 maps the parameter to varbinary(max), so the whole file is sent
                // whatever its length; ReadAllBytes loads the entire file into memory first.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                cn.Open();
                dataReader2 = cmd.ExecuteReader();

                string sqlMessage = "";
                if (dataReader2.HasRows == true)
                {
                    {
                        dataReader2.Read();
                        // If no row comes back, the id stays "": the update below then matches no
                        // row, and "" is returned.
                        commandText2 = dataReader2["IdentityNo"].ToString();

                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return "";
            }
            finally { cn.Close(); }


            //Then if everything turnet out alright, update information about the file
            try
            {
                // The second command writes the metadata onto the row just inserted, found by the
                // id read back in the first step.
                cmd2 = new SqlCommand();

                cmd2.Connection = cn;
                cmd2.CommandType = System.Data.CommandType.Text;


                dateNow = System.DateTime.Now;
                DateTime dateTime = dateNow;

                string commandText = "";
                // ProperSqlString gets a limit of 100 for the name and 9 for the extension.
                // Path.GetExtension keeps the leading dot, so "a.pdf" gives ".pdf", and a name
                // with no dot gives "".
                commandText = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = '" + commandText2 + "'";
                cmd2.CommandText = String.Format(commandText, this.Name);

                cmd2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd2.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd2.Parameters.AddWithValue("@TableID", tableId ?? "");
                cmd2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                cmd2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                cmd2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();
                // The affected-row count is not checked; the id is returned whenever the update
                // runs without an SQL error.
                int result = cmd2.ExecuteNonQuery();

                return commandText2;
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return "";
            }
            finally { cn.Close(); }
        }

        /// <summary>
        /// Uses the name part of fullPath as the stored file name.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds the first active FileTable row whose FileName equals the name part of fileName and
        /// writes its bytes to fileName. The customer filter is added when customerID differs from
        /// ""; the table filter is added only when both tableName and tableID are non-empty.
        /// Returns true only when a row was found and the file was written, and false for no match,
        /// an SQL error or a failed write.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool result = true;

            string str1 = "";
            string str2 = "";

            string customerText = str1;
            string tableText = str2;

            // str1 is "", so any other value adds the customer filter; a null customerID also
            // differs from "" and ends up filtering on an empty CustomerID.
            if (customerID != str1)
            {
                customerText = " AND CustomerID = @CustomerID";
            }

            if (tableName != "" && tableID != "")
            {
                tableText = " AND TableName = @TableName AND TableID = @TableID";
            }


            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlDataReader dataReader;

            byte[] bytes = null;

            string commandText;

            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerText + tableText + " AND FileName = @FileName";

                cmd.CommandText = String.Format(commandText, this.Name);

                // All four parameters are always added, even when their clauses were left out; SQL
                // Server ignores parameters the query text does not use.
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the name part is compared, so fileName can be the full target path:
                // "C:\tmp\a.pdf" matches a stored FileName of "a.pdf", and the bytes are written
                // to C:\tmp\a.pdf.
                cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                cn.Open();

                dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    {
                        dataReader.Read();
                        bytes = (byte[])dataReader["FileBinary"];
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                bytes = null;
                SqlExceptionError(err);
                return false;
            }
            finally { cn.Close(); }

            // result is set back to false so that only a successful write below can return true.
            result = false;



            if (SaveFileFromByteArray(bytes, fileName) == true)
            {
                result = true;
                return result;
            }

            return result;
        }

        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Passing "" as the customer leaves out the customer filter.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Fetches a file by its FileTableID regardless of its Active flag and writes it to
            // fileName. When no row has that id, an error log entry is saved, bytes stays null,
            // and SaveFileFromByteArray then makes the method return false.
            bool result = true;

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlDataReader dataReader;
            byte[] bytes = null;

            string commandText;

            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                cmd.CommandText = String.Format(commandText, this.Name);

                cmd.Parameters.AddWithValue("@FileTableID", id ?? "");

                cn.Open();

                dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    {
                        dataReader.Read();
                        bytes = (byte[])dataReader["FileBinary"];
                    }
                }
                else
                {
                    DateTime dateTime1 = System.DateTime.Now;
                    // The missing row is only logged here; the caller learns of it through the
                    // false return value.
                    SaveErrorLogEntry(dateTime1, "Could not select FileBinary from database.", "Error entry.");
                }

            }
            catch (System.Data.SqlClient.SqlException err)
            {
                bytes = null;
                SqlExceptionError(err);
                return false;
            }
            finally { cn.Close(); }

            result = false;


            if (SaveFileFromByteArray(bytes, fileName) == true)
            {
                result = true;
                return result;
            }

            return result;
        }

        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            // FileMode.Create makes a new file or truncates an existing one, so earlier content at
            // fileName is replaced. A null array returns false without touching the disk, and an
            // empty array produces an empty file and returns true. IO errors are logged and return
            // false.
            if (byteArray != null)
            {
                try
                {
                    FileStream fs = new FileStream(fileName, FileMode.Create);
                    fs.Write(byteArray, 0, byteArray.Length);
                    fs.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    DateTime dateTime1 = System.DateTime.Now;
                    SaveErrorLogEntry(dateTime1, "Could not create the file fetched from database.", ex.Message);
                    return false;
                }
            }
            return false;
        }


        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Each token is replaced only as a whole, with both percent signs included, so %DATE%
            // leaves %DATETIME% and %DATENOW% intact, and %MONTH% leaves %MONTHNAME% intact.
            // Matching is case-sensitive, and every occurrence of a token is replaced.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year and month are written without padding, so month 3 gives "3", not "03".
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // DayOfYear runs from 1 to 366.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // CurrentInfo follows the current thread culture, so month and day names appear in the
            // user's language.
            DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            // Fills the placeholders from the current local time.
            DateTime dateTime = System.DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // Records a FileLink row that points to a path, not the file's contents, and returns
            // the new id from @@identity. An empty path returns "" without touching the database;
            // a null path passes this check and is stored as "". An SQL error also returns "".
            if (path == "") return "";

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlDataReader dataReader;

            string commandText;

            string id = "";

            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = System.Data.CommandType.Text;

                DateTime dateTime = System.DateTime.Now;

                commandText = "";
                commandText = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                cmd.CommandText = String.Format(commandText, this.Name);

                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@Path", path ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();

                dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    {
                        dataReader.Read();
                        id = dataReader["IdentityNo"].ToString();
                    }
                }

                return id;

            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return "";
            }
            finally { cn.Close(); }
        }

        /// <summary>
        /// Gets the database table for the specific name
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            // Maps a display name to its table name by scanning mainDatabaseTable, and the first
            // matching entry wins. The text-document name is checked first because it maps to
            // TextDocument without an entry in the array. "" maps to "", and an unknown name gives
            // "?".
            if (name == "") return "";
            if (name == strStandard_TextDocument) return "TextDocument";

            for (int i = 0; i < mainDatabaseTable.Length;)
            {
                if (mainDatabaseTable[i].ShowName == name) return mainDatabaseTable[i].Name;
                ++i;
            }
            return "?";
        }

        /// <summary>
        /// Gets the current name for the specific table
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            // The reverse of GetDatabaseTableFromName: table name to the current display name,
            // with the same "" and "?" results.
            if (table == "") return "";
            if (table == "TextDocument") return strStandard_TextDocument;

            for (int i = 0; i < mainDatabaseTable.Length;)
            {
                if (mainDatabaseTable[i].Name == table) return mainDatabaseTable[i].ShowName;
                ++i;
            }
            return "?";
        }

        private void DatabaseEdit_Load(object sender, System.EventArgs e)
        {
            // Load can fire more than once, but the first-run setup runs only until
            // boolLoadFinished is set.
            if (!boolLoadFinished) LoadAtFirstRun();
        }

        /// <summary>
        /// Loads form at first run of the program
        /// </summary>
        private void LoadAtFirstRun()
        {
            // The flag is set before any other step, so a Load raised during setup does not start
            // the setup again.
            boolLoadFinished = true;

            dataAdapter = new System.Data.SqlClient.SqlDataAdapter();

            DeclareCommonParameters();

            //Make sure that the form isn't set to open
            formOpen = false;

            //Set this forms position and size
            LoadDatabaseEditForm();
            // The layout is recomputed for whatever size was restored, and also when no saved size
            // existed and the designer size remains.
            DatabaseEditResizeForm();

            CheckFormValues(this);
        }

        /// <summary>
        /// DatabaseEdit  activated
        /// </summary>
        private void DatabaseEdit_Activated(object sender, System.EventArgs e)
        {
            // Does the full setup each time the form becomes visible again, because CloseForm
            // resets formOpen; activations while the form is already open skip it. The steps
            // depend on their order: the server, connection and user are read from file before
            // connecting, and user settings are read only after a connection exists. When
            // connecting fails, the method returns with formOpen still true, so later activations
            // do nothing until the form is closed.
            bool boolOpen = true;

            //If the form isn't open...
            if (formOpen != boolOpen)
            {
                // formOpen is set before the loading starts, so a message box shown during setup
                // reactivates the form without running the setup a second time.
                formOpen = true;

                //Load File Settings
                LoadFileSettings();

                //Load some program settings
                LoadSettings();

                //Get database server from file
                LoadCurrentServer();

                //Get database from file
                LoadCurrentConnection();

                //Name and password from file
                LoadCurrentUser();

                //Connect to the database
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }


                //Get User settings
                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                // Only admin users may use this form; any other user sees a message and the form
                // is hidden.
                if (loggedInUser.Admin == false)
                {
                    NoUserAccessMessage();
                    CloseForm();
                }

                //Get all tables in the database
                GetAllTables();
            }
        }

        /// <summary>
        /// Form is closing
        /// </summary>
        private void DatabaseEdit_FormClosing(object sender, FormClosingEventArgs e)
        {
            //Don't close but just hide
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Only a close started by the user is cancelled, which keeps the instance alive for
            // reuse; other reasons, such as a Windows shutdown, let the form close. CloseForm runs
            // in both cases, so the position is always saved.
            CloseForm();
        }

        /// <summary>
        /// Close form
        /// </summary>
        private void CloseForm()
        {
            //Save properties for this form to file
            SaveDatabaseEditForm();

            // Resetting formOpen makes the next activation reload settings and reconnect.
            formOpen = false;

            //Hide this form
            Visible = false;
        }

        /// <summary>
        /// Form resized
        /// </summary>
        private void DatabaseEdit_SizeChanged(object sender, System.EventArgs e)
        {
            DatabaseEditResizeForm();
        }

        /// <summary>
        /// Get all the tables in the database
        /// </summary>
        private void GetAllTables()
        {
            // The list is cleared first so that repeated activations do not add the same names
            // again.
            comboBoxTables.Items.Clear();

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd;
            SqlDataReader dataReader;

            try
            {
                cmd = new SqlCommand();

                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                // information_schema.tables lists views as well as base tables, so both appear in
                // the combo box.
                string commandText = ("SELECT table_name FROM information_schema.tables ");

                cmd.CommandText = String.Format(commandText, this.Name);

                cn.Open();

                dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows == true)
                {
                    while (dataReader.Read() == true)
                    {
                        comboBoxTables.Items.Add(((string)(dataReader["table_name"]).ToString()));
                    }
                }
                // Sorted after filling, so the list order does not depend on the order the server
                // returns.
                SortComboBox(comboBoxTables, true);
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
            }
            finally { cn.Close(); }
        }

        /// <summary>
        /// Resize the database edit form
        /// </summary>
        private void DatabaseEditResizeForm()
        {
            // varX and varY are how far the form exceeds its scaled design size of 429 by 183,
            // less half the extra scale margin. The grid grows by that amount, the save button
            // keeps its left position and moves down, and the close button moves right and down.
            // With both ratios at 1, no extra margin and a width of 529, varX is 100, the grid is
            // 489 wide and the close button sits at x 426.
            short varX;
            short varY;

            varX = System.Convert.ToInt16(Size.Width - System.Convert.ToInt32(autoScaleRatioX * 429) - System.Convert.ToInt32(autoScaleExtraX * 0.5));
            varY = System.Convert.ToInt16(Size.Height - System.Convert.ToInt32(autoScaleRatioY * 183) - System.Convert.ToInt32(autoScaleExtraY * 0.5));

            dataGridView.Size = new System.Drawing.Size(new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 389) + varX, System.Convert.ToInt32(autoScaleRatioY * 63) + varY));

            buttonSave.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 12), System.Convert.ToInt32(autoScaleRatioY * 110) + varY);
            buttonClose.Location = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 326) + varX, System.Convert.ToInt32(autoScaleRatioY * 110) + varY);
        }

        private void GetData(string selectCommand, string connectionString)
        {
            // Loads the whole result of selectCommand into a new DataTable and binds it to the
            // grid through bindingSource, replacing any earlier columns.
            this.Cursor = Cursors.WaitCursor;

            dataGridView.Columns.Clear();

            SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter(selectCommand, connectionString);
            dataAdapter = adapter;

            // The command builder attaches itself to the adapter and generates insert, update and
            // delete commands from the select. This lets the stored dataAdapter write grid edits
            // back with Update, and it needs a select on a single table that has a primary key.
            new System.Data.SqlClient.SqlCommandBuilder(adapter);

            System.Data.DataTable table;
            table = new System.Data.DataTable();
            dataAdapter.Fill(table);
            bindingSource.DataSource = table;
            // Bound again, as Mono's grid builds its columns only when it is bound, not when the source's data changes.
            dataGridView.DataSource = null;
            dataGridView.DataSource = bindingSource;

            // Resize the DataGridView columns to fit the newly loaded content.
            dataGridView.AutoResizeColumns(
                DataGridViewAutoSizeColumnsMode.AllCells);

            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Save DatabaseEdit form position and size to file
        /// </summary>
        private bool SaveDatabaseEditForm()
        {
            // Writes the marker "DbEd" and then X, Y, width and height, each as a length-prefixed
            // string; LoadDatabaseEditForm reads them back in this exact order. A failed attempt,
            // such as a locked file, is retried up to maxSaveAttempts times with a pause of
            // timeBetweenSaveLoad between tries. Returns true on the first successful write.
            FileStream myStream = null;

            int i = 0;

            while (i < maxSaveAttempts)
            {
                try
                {
                    myStream = new FileStream(formDirectory + "DbEd" + ".frm", FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(myStream);
                    binWriter.Write("DbEd");
                    binWriter.Write(Convert.ToString(this.Location.X));
                    binWriter.Write(Convert.ToString(this.Location.Y));
                    binWriter.Write(Convert.ToString(this.Size.Width));
                    binWriter.Write(Convert.ToString(this.Size.Height));
                    myStream.Close();

                    return true;
                }
                catch (Exception)
                {
                    // The inner try also covers the case where the stream was never opened and
                    // myStream is still null or the earlier stream.
                    try { myStream.Close(); }
                    catch (Exception) { }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++i;
            }
            //After saveAttempt is thrown always try to close the filestream
            try { myStream.Close(); }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Load DatabaseEdit form position and size from file
        /// </summary>
        private bool LoadDatabaseEditForm()
        {
            // Restores the position and size saved by SaveDatabaseEditForm, parsing each value as
            // a 16-bit integer. A missing file returns false at once, with no retries. Other
            // failures, such as a locked file or unreadable content, are retried up to
            // maxLoadAttempts times before the method returns false.
            FileStream myStream = null;

            int i = 0;

            while (i < maxLoadAttempts)
            {
                try
                {
                    myStream = new FileStream(formDirectory + "DbEd" + ".frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binReader = new BinaryReader(myStream);

                    // The marker string is read only to move past it; its value is not checked.
                    binReader.ReadString();

                    Point _Location = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
                    this.Location = _Location;
                    Point _Size = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
                    Size _Sz = new Size(_Size);
                    this.Size = _Sz;
                    myStream.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    try { myStream.Close(); }
                    catch (Exception) { }

                    // A missing file will not appear between attempts, so it ends the loop without
                    // waiting.
                    if (ex is FileNotFoundException) return false;

                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++i;
            }
            return false;
        }

        #endregion FormDatabaseEdit
    }
}
