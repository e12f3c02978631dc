/*
 * Stores and fetches file contents in FileTable, copies fee posts onto bills, syncs stock with
 * orders, counts active rows, fills date placeholders, maps table names to display names, and
 * drives the password-change screen's strength meter. Each database method opens its own
 * connection from ConnectToDatabase(databaseConnection2) and runs one or two commands. It passes
 * any SqlException to SqlExceptionError and reports failure by returning "", 0, -1 or false rather
 * than throwing. A file is stored in two steps: the binary is inserted and its identity read back,
 * then the metadata is set by that id; reads write the binary back to disk through
 * SaveFileFromByteArray. The form's Load runs LoadAtFirstRun once, which fills the
 * passwordSecurity labels; textBoxNewPassword1_TextChanged then shows those labels as it scores
 * each typed password into the shared secure field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class Password : Form
    {
        #region Methods
        /// <summary>
        /// Copies the first active FeePost row matching searchString onto bill newBillID as a new
        /// active post with a fresh number, BillRemindID '-1' and BillFee 'False'; order and
        /// template fee ids, price, VAT, description and BillDate are carried over. It returns
        /// without inserting when no row matches or a SQL error occurs.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();

            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            // GetNewPostNumber is called before the lookup, so it runs even when no source row is
            // found and nothing is inserted.
            string newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                // searchString is appended straight after the Active test, so it must be empty or
                // start with a space and a connective, e.g. " AND FeePost.FeePostID = 5"; empty
                // copies the first active row the server returns.
                strSQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                command.CommandText = String.Format(strSQL, this.Name);
                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    // Only the first row is read and further matches are ignored; values are kept
                    // as strings so they can be sent back as parameters.
                    dataReader.Read();
                    orderFeeID = dataReader["OrderFeeID"].ToString();
                    templateFeeID = dataReader["TemplateFeeID"].ToString();
                    price = dataReader["Price"].ToString();
                    vatText = dataReader["VatText"].ToString();
                    vatPercent = dataReader["VatPercent"].ToString();
                    description = dataReader["Description"].ToString();
                    billDate = dataReader["BillDate"].ToString();
                }
                else
                {
                    // With no matching post the finally block still closes the connection before
                    // the method returns.
                    return;
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return;
            }
            finally
            {
                // The same connection object is reused for the insert, so it must be closed here,
                // since opening an already open SqlConnection throws.
                connection.Close();
            }
            DateTime dt = DateTime.Now;
            try
            {
                // A fresh command keeps the insert's parameters apart from the previous command.
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateNow, @DateNow, @UserName, @UserName)";
                command.CommandText = String.Format(strSQL, this.Name);
                command.Parameters.AddWithValue("@BillID", newBillID);
                command.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                command.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                command.Parameters.AddWithValue("@Number", newPostNumber);
                // A decimal read through ToString follows the current culture and may use a comma,
                // e.g. "125,50"; replacing it gives "125.50", which SQL Server converts to a
                // number whatever the client culture. VatPercent is treated the same way below.
                command.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatText);
                command.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                command.Parameters.AddWithValue("@BillDate", billDate);
                // One timestamp and one user name fill both the created and modified columns, so a
                // fresh copy shows identical values.
                command.Parameters.AddWithValue("@DateNow", ConvertToSqlDateTime(dt));
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                connection.Open();
                // ExecuteReader only runs the INSERT; no rows are read back.
                SqlDataReader dataReader = command.ExecuteReader();
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return;
            }
            finally
            {
                connection.Close();
            }
            return;
        }

        /// <summary>
        /// Sets each linked Stock row's Quantity to the negative of its OrderService.Amount,
        /// touching only rows that differ, and returns how many rows changed.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();

            int rowsAffected = 0;

            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                // Example: Amount 3 with Quantity -2 becomes -3 and is counted; a row already at
                // -3 is excluded by the != test, so a repeat call returns 0 once stock is in step.
                strSQL = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                command.CommandText = String.Format(strSQL, this.Name);
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                connection.Open();
                rowsAffected = command.ExecuteNonQuery();
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                // A SQL error also returns 0, so a caller cannot tell it apart from there being
                // nothing to update.
                return 0;
            }
            finally
            {
                connection.Close();
            }
            if (rowsAffected > 0)
            {
                // The log entry is written only when rows changed, with "-1" as the row id because
                // many rows may be involved.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return rowsAffected;
        }

        /// <summary>
        /// Counts the active rows of table, relying on its key column being named table plus "ID"
        /// (Customer gives CustomerID) and on it having an Active column; returns -1 on a SQL
        /// error.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();
            SqlDataReader dataReader;

            long numberOfRows = 0;

            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                // The table name is spliced into the text because identifiers cannot be passed as
                // parameters.
                strSQL = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                command.CommandText = String.Format(strSQL, this.Name);
                connection.Open();

                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // COUNT over a column skips NULLs in it; the value is parsed into a long
                    // through its string form.
                    numberOfRows = System.Convert.ToInt64(dataReader["COUNT"].ToString());
                }
                // Returning inside try still runs finally, so the connection closes on every path.
                return numberOfRows;
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return -1;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Stores the file at fullPath in FileTable, linked to customerID, tableName and tableId,
        /// and returns the new FileTableID as a string. It returns "" when the path is not a file
        /// or a SQL step fails. A non-blank fileNameOnly sets the stored name; when blank, the name
        /// part of fullPath is used.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }
            string messageString;
            // A path that is not an existing file gets a message in the selected language: a
            // warning for a directory, an error for anything else. Any language not matched falls
            // to the last branch.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en")
                    {
                        messageString = "'" + fullPath + "' is a directory and not a file." + Environment.NewLine + Environment.NewLine + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        messageString = "'" + fullPath + "' er en katalog og ikke en fil." + Environment.NewLine + Environment.NewLine + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        messageString = "'" + fullPath + "' er en mappe og ikke en fil." + Environment.NewLine + Environment.NewLine + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        messageString = "'" + fullPath + "' on hakemisto eikä tiedosto." + Environment.NewLine + Environment.NewLine + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        messageString = "'" + fullPath + "' är en katalog och inte en fil." + Environment.NewLine + Environment.NewLine + "Endast filer kan läggas till.";
                    }
                    MessageBox.Show(messageString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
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
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();
            string internalId = "";
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                // The insert and SELECT @@identity run as one batch, so the reader returns the id
                // of the row just added; the metadata is written afterwards by that id.
                strSQL = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                command.CommandText = strSQL;
                // Size -1 makes the parameter varbinary(max), and the whole file is read into
                // memory before sending.
                command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // When the batch returns no row, internalId stays "" and is still used as the
                    // key of the update below.
                    internalId = dataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return "";
            }
            finally
            {
                connection.Close();
            }
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                DateTime timeNow = DateTime.Now;
                DateTime dateNow = timeNow;
                string strSQL = "";
                // Path.GetExtension keeps the leading dot, e.g. ".pdf", and Comment is set to an
                // empty string.
                strSQL = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateNow, DateModified = @DateNow, UserCreated = @UserName, UserModified = @UserName WHERE FileTableID = @FileTableID";
                command.CommandText = String.Format(strSQL, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID);
                command.Parameters.AddWithValue("@TableName", tableName);
                command.Parameters.AddWithValue("@TableID", tableId);
                command.Parameters.AddWithValue("@DateNow", ConvertToSqlDateTime(timeNow));
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                command.Parameters.AddWithValue("@FileTableID", internalId);
                connection.Open();
                // The id is returned whenever neither command throws. If this update throws, "" is
                // returned and the row from the first step stays in FileTable without the values
                // set here.
                int rowsAffected = command.ExecuteNonQuery();
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return internalId;
        }

        /// <summary>
        /// Stores the file under the name taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active file by name, narrowed by customer and by table link when these are
        /// given, and writes its content to fileName on disk. It returns true only when a row was
        /// found and the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();
            byte[] rawData = null;
            bool returnValue = true;
            string certainCustomerIDText = "";
            // An empty customerID drops the customer filter; the table filter applies only when
            // both tableName and tableID are non-empty.
            if (customerID != "")
            {
                certainCustomerIDText = " AND CustomerID = @CustomerID";
            }
            string certainTableIDText = "";
            if ((tableName != "") && (tableID != ""))
            {
                certainTableIDText = " AND TableName = @TableName AND TableID = @TableID";
            }

            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + certainCustomerIDText + certainTableIDText + " AND FileName = @FileName";
                command.CommandText = String.Format(strSQL, this.Name);
                if (certainCustomerIDText != "")
                {
                    command.Parameters.AddWithValue("@CustomerID", customerID);
                }
                if (certainTableIDText != "")
                {
                    command.Parameters.AddWithValue("@TableName", tableName);
                    command.Parameters.AddWithValue("@TableID", tableID);
                }
                // Only the name part of fileName is matched, so fileName can be a full destination
                // path: C:\temp\a.pdf looks up a.pdf and writes the content to that path.
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName));
                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // With several matches, the first row the server returns is used.
                    rawData = (byte[])dataReader["FileBinary"];
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                rawData = null;
                return false;
            }
            finally
            {
                connection.Close();
            }
            // The result depends only on SaveFileFromByteArray, which returns false for a null
            // array, so no match gives false.
            returnValue = false;
            {
                if (SaveFileFromByteArray(rawData, fileName) != true)
                {
                    returnValue = false;
                }
                else
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Looks up by table link only, with no customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a file by FileTableID whatever its Active flag and writes it to fileName;
        /// returns true only when a row exists and the write succeeds.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();
            byte[] rawData = null;
            bool returnValue = true;

            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                command.CommandText = String.Format(strSQL, this.Name);
                command.Parameters.AddWithValue("@FileTableID", id);
                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    rawData = (byte[])dataReader["FileBinary"];
                }
                else
                {
                    DateTime dt = DateTime.Now;
                    // When no row is found, this is logged through SaveErrorLogEntry; rawData
                    // stays null, so the save step returns false.
                    SaveErrorLogEntry(dt, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                rawData = null;
                return false;
            }
            finally
            {
                connection.Close();
            }
            returnValue = false;
            {
                if (SaveFileFromByteArray(rawData, fileName) != true)
                {
                    returnValue = false;
                }
                else
                {
                    returnValue = true;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Writes byteArray to fileName, replacing any existing file because of FileMode.Create. A
        /// null array returns false without logging; an exception while writing is logged with its
        /// message and returns false.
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
                catch (Exception e)
                {
                    DateTime dt = DateTime.Now;
                    SaveErrorLogEntry(dt, "Could not create the file fetched from database.", e.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces %-delimited placeholders in text with parts of dateTime formatted by the
        /// current culture. Each token ends in %, so %DATE% cannot match inside %DATENOW% or
        /// %DATETIME%, and the order of the replacements does not change the result.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year, month and day of year are written as plain integers, so a month appears
            // without a leading zero, e.g. 3 rather than 03.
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

            // Month and day names, full and abbreviated, come from the current culture's
            // DateTimeFormatInfo.
            System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dtfi.GetMonthName(dateTime.Month).ToString());
            text = text.Replace("%DAYNAME%", dtfi.GetDayName(dateTime.DayOfWeek).ToString());
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dtfi.GetAbbreviatedMonthName(dateTime.Month).ToString());
            text = text.Replace("%ABBREVIATEDDAYNAME%", dtfi.GetAbbreviatedDayName(dateTime.DayOfWeek).ToString());

            return text;
        }

        /// <summary>
        /// Fills the placeholders from the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Inserts an active FileLink row storing path for the given table row and customer, and
        /// returns its new identity as a string. It returns "" for an empty path, without touching
        /// the database, or on a SQL error.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }

            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            SqlCommand command = new SqlCommand();

            string linkID = "";

            try
            {
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                DateTime intDateTime = System.DateTime.Now;
                DateTime dt = intDateTime;
                string strSQL = "";
                // The identity is selected in the same batch, so it belongs to this insert.
                strSQL = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateNow, @DateNow, @UserName, @UserName); select @@identity as IdentityNo";
                command.CommandText = String.Format(strSQL, this.Name);
                command.Parameters.AddWithValue("@CustomerID", customerID);
                command.Parameters.AddWithValue("@TableName", tableName);
                command.Parameters.AddWithValue("@TableID", tableID);
                command.Parameters.AddWithValue("@Path", path);
                command.Parameters.AddWithValue("@DateNow", ConvertToSqlDateTime(dt));
                command.Parameters.AddWithValue("@UserName", loggedInUser.UserName);
                connection.Open();
                SqlDataReader dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    linkID = dataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqle)
            {
                SqlExceptionError(sqle);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return linkID;
        }
        #endregion

        #region Get Name / Database table conversion
        /// <summary>
        /// Returns "TextDocument" for the text-document label, otherwise the Name of the first
        /// mainDatabaseTable entry whose ShowName matches, or "?" when none does.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            // Transform the displayed name (in the combo box) to the real database table name
            if (name == "")
            {
                return "";
            }
            if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }

            // all other keywords
            int i = 0;
            foreach (MainDatabaseTables tableEntry in mainDatabaseTable)
            {
                if (name == tableEntry.ShowName)
                {
                    break;
                }
                i++;
            }

            // The loop breaks at the match, so i is its index; with no match, i has reached
            // Length.
            if (i < mainDatabaseTable.Length)
            {
                return mainDatabaseTable[i].Name;
            }
            return "?";
        }

        /// <summary>
        /// Does the reverse of GetDatabaseTableFromName: the same scan, matching Name and returning
        /// ShowName; duplicates resolve to the first entry.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            // Transform the real database table name to the displayed name (in the combo box)
            if (table == "")
            {
                return "";
            }
            if (table == "TextDocument")
            {
                return strStandard_TextDocument;
            }

            // all other keywords
            int i = 0;
            foreach (MainDatabaseTables tableEntry in mainDatabaseTable)
            {
                if (table == tableEntry.Name)
                {
                    break;
                }
                i++;
            }

            if (i < mainDatabaseTable.Length)
            {
                return mainDatabaseTable[i].ShowName;
            }
            return "?";
        }
        #endregion

        #region Form load / activate / close

        /// <summary>
        /// The boolLoadFinished check makes the first-run setup happen only once, even if Load
        /// fires again.
        /// </summary>
        private void Password_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before any setup step runs.
            boolLoadFinished = true;

            formOpen = false;
            System.Drawing.Color red = System.Drawing.Color.Black;
            // The strength colours set in textBoxNewPassword1_TextChanged (red, orange, yellow,
            // light green) are drawn against this black background.
            textBoxSecurePassword.BackColor = red;

            DeclareCommonParameters();

            // Holds six labels, index 0 to 5, one per strength grade; any language other than en,
            // no, de and fi gets the last branch.
            passwordSecurity = new string[6];
            passwordSecurity[0] = "";
            passwordSecurity[1] = "";
            passwordSecurity[2] = "";
            passwordSecurity[3] = "";
            passwordSecurity[4] = "";
            passwordSecurity[5] = "";

            if (selectedLanguage == "en")
            {
                passwordSecurity[0] = "None";
                passwordSecurity[1] = "Very low";
                passwordSecurity[2] = "Low";
                passwordSecurity[3] = "Medium";
                passwordSecurity[4] = "High";
                passwordSecurity[5] = "Very high";
            }
            else if (selectedLanguage == "no")
            {
                passwordSecurity[0] = "Ingen";
                passwordSecurity[1] = "Veldig lav";
                passwordSecurity[2] = "Lav";
                passwordSecurity[3] = "Moderat";
                passwordSecurity[4] = "Høy";
                passwordSecurity[5] = "Veldig høy";
            } else if (selectedLanguage == "de")
            {
                passwordSecurity[0] = "Ingen";
                passwordSecurity[1] = "Meget lav";
                passwordSecurity[2] = "Lav";
                passwordSecurity[3] = "Moderat";
                passwordSecurity[4] = "Høj";
                passwordSecurity[5] = "Meget høj";
            } else if (selectedLanguage == "fi")
            {
                passwordSecurity[0] = "Ei";
                passwordSecurity[1] = "Erittäin matala";
                passwordSecurity[2] = "Matala";
                passwordSecurity[3] = "Keskikokoinen";
                passwordSecurity[4] = "Korkea";
                passwordSecurity[5] = "Erittäin korkea";
            }
            else
            {
                passwordSecurity[0] = "Ingen";
                passwordSecurity[1] = "Mycket låg";
                passwordSecurity[2] = "Låg";
                passwordSecurity[3] = "Medel";
                passwordSecurity[4] = "Hög";
                passwordSecurity[5] = "Mycket hög";
            }

            LoadPasswordForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
        }
        #endregion

        #region Password
        /// <summary>
        /// Scores the trimmed new password into the shared secure field and shows a grade label and
        /// colour. Points come from length, from digits mixed with more than two non-digits, from
        /// symbols and from mixed case after the first character. Common runs in short passwords
        /// and all-digit passwords each cost a point.
        /// </summary>
        private void textBoxNewPassword1_TextChanged(object sender, EventArgs e)
        {
            string password = textBoxNewPassword1.Text.Trim();
            secure = 0;

            short minNumberOfLettersInPasswordForGrade = 0;
            // Om lösenordet innehåller användarnamnet (case-insensitive)
            if (password.ToLower().Contains(loggedInUser.UserName.ToLower()))
            {
                // When the password contains the user name, ignoring case, every threshold below
                // is raised by its length. Example: user anna and password anna1234 (8 chars) give
                // thresholds 6, 8, 11 and 15, so length earns 1. "123" in a password under 11
                // chars takes that back to 0. Digits plus the remaining "anna" add 1, so the score
                // is 1: grade 0, in red.
                minNumberOfLettersInPasswordForGrade = (short)loggedInUser.UserName.Length;
            }

            // The length must exceed 2, 4, 7 and 11 (plus any user-name allowance) for one point
            // each, up to four points.
            if (password.Length > (2 + minNumberOfLettersInPasswordForGrade))
            {
                secure++;
            }
            if (password.Length > (4 + minNumberOfLettersInPasswordForGrade))
            {
                secure++;
            }
            if (password.Length > (7 + minNumberOfLettersInPasswordForGrade))
            {
                secure++;
            }
            if (password.Length > (11 + minNumberOfLettersInPasswordForGrade))
            {
                secure++;
            }
            if (password.Contains("123") || password.Contains("abc") || password.Contains("asd") || password.Contains("qwe") || password.Contains("qqwwee") || password.Contains("112233") || password.Contains("234") || password.Contains("345"))
            {
                // Keyboard and counting runs cost a point only when the password is shorter than 7
                // plus the allowance.
                if (password.Length < (7 + minNumberOfLettersInPasswordForGrade))
                    secure--;
            }

            try
            {
                // Convert.ToInt64 succeeds only when the whole password is an integer such as
                // 123456, which costs a point. Empty text, any letter, or a digit string too long
                // for a long throws and goes to the catch instead.
                Convert.ToInt64(password); // Throws error if entire password is numbers.
                // Only numbers used
                secure--;
            }
            catch (Exception)
            {
                if (password.Contains("1") || password.Contains("2") || password.Contains("3") || password.Contains("4") || password.Contains("5") || password.Contains("6") || password.Contains("7") || password.Contains("8") || password.Contains("9") || password.Contains("0"))
                {
                    // The digit bonus needs a length above 3 plus the allowance, and more than two
                    // characters left once the digits 0 to 9 are removed.
                    if (password.Length > (3 + minNumberOfLettersInPasswordForGrade))
                    {
                        // Numbers used
                        string passwordWithoutNumbers = password;
                        for (int i = 0; i < 10; i++)
                        {
                            passwordWithoutNumbers = passwordWithoutNumbers.Replace(i.ToString(), "");
                        }
                        if (passwordWithoutNumbers.Length > 2)
                        {
                            secure++;
                        }
                    }
                }
            }

            if (password.Contains("§") || password.Contains("½") || password.Contains("!") || password.Contains("\"") || password.Contains("\\") || password.Contains("#") || password.Contains("¤") || password.Contains("@") || password.Contains("£") || password.Contains("$") || password.Contains("%") || password.Contains("&") || password.Contains("/") || password.Contains("(") || password.Contains(")") || password.Contains("=") || password.Contains("{") || password.Contains("[") || password.Contains("]") || password.Contains("}") || password.Contains("~") || password.Contains("+") || password.Contains("-") || password.Contains("*") || password.Contains(",") || password.Contains(".") || password.Contains(";") || password.Contains(":") || password.Contains("¨") || password.Contains("^") || password.Contains("?"))
            {
                // Any listed symbol adds one point, or two when the length is at least 7 plus the
                // allowance.
                if (password.Length < (7 + minNumberOfLettersInPasswordForGrade))
                {
                    secure++;
                }
                else
                {
                    secure = (short)(secure + 2);
                }
            }

            // Mixed upper and lower case after the first letter
            String passwordMid;
            // The first character is left out so an initial capital alone does not count;
            // passwords of two characters or fewer get no case point.
            if (password.Length > 2)
            {
                passwordMid = password.Substring(1);
            }
            else
            {
                passwordMid = "";
            }
            // The text counts as mixed case only if it changes under both ToLower and ToUpper,
            // which needs at least one lower-case and one upper-case letter.
            if ((passwordMid.ToLower() != passwordMid) && (passwordMid.ToUpper() != passwordMid))
            {
                secure++;
            }

            short numberOfSecureness;
            numberOfSecureness = secure;
            // Example: Summer2024! for a user name it does not contain scores 3 for length and 1
            // for digits (Summer! remains). The ! at 11 chars adds 2, and case adds 0 since
            // ummer2024! has no upper case. The total is 6, the top grade.
            if (numberOfSecureness < 2)
            {
                textBoxSecurePassword.ForeColor = System.Drawing.Color.Red;
                textBoxSecurePassword.Text = passwordSecurity[0];
            }
            else if (numberOfSecureness == 2)
            {
                textBoxSecurePassword.ForeColor = System.Drawing.Color.Red;
                textBoxSecurePassword.Text = passwordSecurity[1];
            }
            else if (numberOfSecureness == 3)
            {
                textBoxSecurePassword.ForeColor = System.Drawing.Color.Orange;
                textBoxSecurePassword.Text = passwordSecurity[2];
            }
            else if (numberOfSecureness == 4)
            {
                textBoxSecurePassword.ForeColor = System.Drawing.Color.Yellow;
                textBoxSecurePassword.Text = passwordSecurity[3];
            }
            else if (numberOfSecureness == 5)
            {
                textBoxSecurePassword.ForeColor = System.Drawing.Color.LightGreen;
                textBoxSecurePassword.Text = passwordSecurity[4];
            }
            else if (numberOfSecureness > 5 && password.Length > 9)
            {
                // A score above 5 shows the top label only for a password longer than 9
                // characters; otherwise no branch matches and the previous text and colour stay.
                textBoxSecurePassword.ForeColor = System.Drawing.Color.LightGreen;
                textBoxSecurePassword.Text = passwordSecurity[5];
            }

            short tempS;

            // After display, secure is remapped: 1 to 4 drop by one, 5 and above cap at 4, and 0
            // or negative values stay. Summer2024! ends at 4 and anna1234 at 0.
            tempS = secure;
            if (tempS > 0 && tempS < 5)
            {
                secure = (short)(tempS - 1);
            }

            if (secure > 4)
            {
                secure = 4;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel only closes the form through CloseForm.
            CloseForm();
        }

        private void ClearForm()
        {
            // Resets the score together with the three password boxes and the strength label.
            secure = 0;
            textBoxOldPassword.Text = "";
            textBoxNewPassword1.Text = "";
            textBoxNewPassword2.Text = "";
            textBoxSecurePassword.Text = "";
        }
        #endregion
    }
}
