/*
 * Holds the bill search form's data helpers and window lifecycle: it copies a fee post onto a new
 * bill, syncs stock quantities with order services, counts active rows, stores files and file
 * links in the database, writes stored files back to disk, and expands date placeholders in text.
 * Each database helper opens its own connection through ConnectToDatabase(databaseConnection2) and
 * runs parameterised text commands built with AddTextParameter. It closes the connection in a
 * finally block and reports a SqlException through SqlExceptionError, then returns an empty
 * string, false, 0 or -1. On the form side, Load runs once and Activated runs once per showing,
 * guarded by boolLoadFinished, formOpen and firstLoad. A close by the user only hides the form
 * after its position is saved to BillSrch.frm, which LoadBillSearchForm reads back on first run.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Globalization;
using System.Management;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillSearch : System.Windows.Forms.Form
    {



        // ######################################################################################
        // ############################ CUSTOMER SPECIFIC FUNCTIONS #############################
        // ######################################################################################


        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new SqlConnection();

            // Every helper in this file gets its connection this way. The same cn is closed in
            // each finally and reopened by the next step, so one connection object serves both the
            // read and the insert.
            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            string insertedFeePostOrderFeeID = "";
            string insertedFeePostTemplateFeeID = "";
            string insertedFeePostPrice = "";
            string insertedFeePostVatText = "";
            string insertedFeePostVatPercent = "";
            string insertedFeePostDescription = "";

            // The number for the copy is requested before the source row is read, so it is fetched
            // even when the search finds nothing to copy.
            string insertedFeePostNumber = GetNewPostNumber();

            // GET THE FEE POST TO COPY
            string billDate = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string sqlStatement = "";
                // searchString is appended directly after the Active test, so it must start with a
                // space and a connective, such as " AND FeePost.FeePostID = 12". An empty string
                // selects any active fee post, and only the first row returned is copied even if
                // several match.
                sqlStatement = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                // sqlStatement holds no {0} placeholder, so String.Format returns it unchanged. A
                // brace inside searchString would instead make Format throw a FormatException,
                // which the SqlException handler below does not catch.
                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement
                SqlDataReader dr = cmd.ExecuteReader();

                // Nothing to copy
                if (dr.HasRows == false)
                {
                    // Returning inside the try still runs the finally, so the connection is closed
                    // and no row is inserted.
                    return;
                }

                dr.Read();

                // Every column is read as text with ToString. The values go back into the insert
                // as string parameters and SQL Server converts them to the column types.
                insertedFeePostOrderFeeID = dr["OrderFeeID"].ToString();
                insertedFeePostTemplateFeeID = dr["TemplateFeeID"].ToString();
                insertedFeePostPrice = dr["Price"].ToString();
                insertedFeePostVatText = dr["VatText"].ToString();
                insertedFeePostVatPercent = dr["VatPercent"].ToString();
                insertedFeePostDescription = dr["Description"].ToString();
                // BillDate is kept as the current culture's text form of the stored date, so the
                // insert depends on the server parsing that format back.
                billDate = dr["BillDate"].ToString();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A failed read stops the copy and nothing is inserted.
                return;
            }

            finally
            {
                cn.Close();
            }

            // GENERATING ADDITIONAL INFORMATION
            DateTime tmpToday = DateTime.Now;

            // INSERTING NEW VALUES
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string sqlStatement = "";

                // The copy keeps the source's fee IDs, price, VAT and description. It is attached
                // to newBillID with BillRemindID '-1', BillFee 'False' and the new post number,
                // and gets fresh created and modified stamps for the logged-in user.
                sqlStatement = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, " +
                    "@DateCreated, @DateModified, @UserCreated, @UserModified)";

                AddTextParameter(cmd, "@BillID", newBillID);
                AddTextParameter(cmd, "@OrderFeeID", insertedFeePostOrderFeeID);
                AddTextParameter(cmd, "@TemplateFeeID", insertedFeePostTemplateFeeID);
                AddTextParameter(cmd, "@Number", insertedFeePostNumber);
                // ToString on a decimal under a culture with a comma separator gives text such as
                // "125,50", which the replacement turns into "125.50" so the server can convert it
                // to a number. VatPercent is handled the same way, so "25,00" becomes "25.00".
                AddTextParameter(cmd, "@Price", insertedFeePostPrice.Replace(",", "."));
                AddTextParameter(cmd, "@VatText", insertedFeePostVatText);
                AddTextParameter(cmd, "@VatPercent", insertedFeePostVatPercent.Replace(",", "."));
                AddTextParameter(cmd, "@Description", insertedFeePostDescription);
                AddTextParameter(cmd, "@BillDate", billDate);
                AddTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                AddTextParameter(cmd, "@UserModified", loggedInUser.UserName);

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement
                SqlDataReader dr = cmd.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // An insert error is reported to the user, but this method returns nothing, so the
                // caller cannot tell whether the copy was made.
                SqlExceptionError(ex);
            }

            finally
            {
                cn.Close();
            }
        }

        // ######################################################################################
        // ################################# GENERAL FUNCTIONS ##################################
        // ######################################################################################


        // Add a text parameter to a command, empty text for null
        private void AddTextParameter(SqlCommand cmd, string name, string value)
        {
            // SqlClient treats a parameter whose Value is null as not supplied, and the command
            // then fails. Null is therefore sent as an empty string, and every value travels as
            // text for the server to convert to the column type.
            cmd.Parameters.AddWithValue(name, value ?? "");
        }


        /// <summary>
        /// Sets each stock row linked to an order service to the negative of that service's amount,
        /// and returns how many rows changed. It also returns 0 when the update fails, so a failure
        /// looks like nothing to sync.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection connection = new SqlConnection();

            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            int numRows = 0;

            try
            {
                DateTime tmpToday = DateTime.Now;

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string sqlStatement = "";
                // Example: an OrderService with Amount 3 drives its linked Stock row to Quantity
                // -3, stamped with the current time and user.
                sqlStatement = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified ";
                sqlStatement = sqlStatement + "FROM Stock, OrderService ";
                sqlStatement = sqlStatement + "WHERE Stock.OrderServiceID = OrderService.OrderServiceID ";
                // This condition limits the update to rows that differ, so numRows counts real
                // changes only. If either value is NULL the comparison is unknown, and that row is
                // left alone.
                sqlStatement = sqlStatement + "AND Stock.Quantity != - OrderService.Amount";

                AddTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@UserModified", loggedInUser.UserName);

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement
                numRows = cmd.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return 0;
            }

            finally
            {
                cn.Close();
            }

            // The log entry is written only when something changed, after the connection is
            // closed. It uses "-1" as the row ID since the update can cover many rows.
            if (numRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return numRows;
        }
                

        // Count number of active rows in a specific database table.
        private Int64 GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new SqlConnection();

            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            // Returns the count, 0 when no row comes back, and -1 on a SQL error, so callers can
            // tell an error apart from an empty table.
            Int64 numRows = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string sqlStatement = "";
                // The key column name is built from the table name, so table "Bill" gives SELECT
                // COUNT (BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. The table must have
                // such an ID column and an Active column, and COUNT of a column skips NULLs in it.
                sqlStatement = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement 
                SqlDataReader dr = cmd.ExecuteReader();

                // Get the corresponding information
                if (dr.HasRows)
                {
                    dr.Read();

                    // The count is converted to Int64 through its text form.
                    numRows = Convert.ToInt64(dr["COUNT"].ToString());

                }

            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }

            finally
            {
                cn.Close();
            }
            
            // Return the result
            return numRows;
        }


        // ######################################################################################
        // ############################ HANDLE FILES IN DATABASE ################################
        // ######################################################################################


        // Insert file
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Trim throws on a null fileNameOnly, so an empty string is what asks for the file's
            // own name, as the four-argument overload passes. Example: an empty name with fullPath
            // C:\Docs\invoice.pdf gives invoice.pdf.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // A path that is not an existing file ends the method with a message before any
            // database work: a directory gets its own warning, and anything else is reported as an
            // invalid file. The branch is picked by selectedLanguage, and any code not listed
            // falls to the last branch.
            if (File.Exists(fullPath) == false)
            {
                if (System.IO.Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en")
                        MessageBox.Show("'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (selectedLanguage == "no")
                        MessageBox.Show("'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (selectedLanguage == "de")
                        MessageBox.Show("'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (selectedLanguage == "fi")
                        MessageBox.Show("'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show("'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // An empty string is the failure result on every exit of this method. A
                    // successful call returns the new FileTableID as text.
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                        MessageBox.Show("'" + fullPath + "' is an invalid file.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (selectedLanguage == "no")
                        MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (selectedLanguage == "de")
                        MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else if (selectedLanguage == "fi")
                        MessageBox.Show("'" + fullPath + "' on virheellinen tiedosto.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show("'" + fullPath + "' är en ogiltig fil.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "";
                }
            }

            SqlConnection connection = new SqlConnection();

            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            string fileTableId = "";

            // INSERT THE FILE INTO THE DATABASE
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string sqlStatement = "";
                // The row is first created with only the binary, and its identity is read back in
                // the same batch. The update below needs that ID to fill in the metadata, so it
                // runs only after this insert has succeeded.
                sqlStatement = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                cmd.CommandText = sqlStatement;
                // Size -1 makes the parameter varbinary(max). ReadAllBytes loads the whole file
                // into memory first, so the file must fit in the client's memory.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                cmd.Connection.Open();

                // Execute SQL statement
                SqlDataReader dr = cmd.ExecuteReader();

                fileTableId = "";

                if (dr.HasRows)
                {
                    dr.Read();

                    // Get the ID number of the inserted row
                    fileTableId = dr["IdentityNo"].ToString();
                }

            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                cn.Close();
            }

            // UPDATE VALUES IN FILETABLE
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                DateTime tmpToday = DateTime.Now;

                string sqlStatement = "";
                // Comment is always set to an empty string here; every other field comes from a
                // parameter.
                sqlStatement = "UPDATE FileTable SET Active = 'True', " +
                "CustomerID = @CustomerID, " +
                "TableName = @TableName, " +
                "TableID = @TableID, " +
                "FileName = @FileName, " +
                "FileExtension = @FileExtension, " +
                "Comment = '" + "" + "', " +
                "DateCreated = @DateCreated, " +
                "DateModified = @DateModified, " +
                "UserCreated = @UserCreated, " +
                "UserModified = @UserModified " +
                "WHERE FileTableID = @FileTableID";

                AddTextParameter(cmd, "@CustomerID", customerID);
                AddTextParameter(cmd, "@TableName", tableName);
                AddTextParameter(cmd, "@TableID", tableId);
                // FileName and FileExtension go through ProperSqlString with the limits 100 and 9.
                // Path.GetExtension keeps the dot, so "invoice.pdf" gives ".pdf", and a name
                // without an extension gives an empty string.
                AddTextParameter(cmd, "@FileName", ProperSqlString(fileNameOnly, 100));
                AddTextParameter(cmd, "@FileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9));
                AddTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                AddTextParameter(cmd, "@UserModified", loggedInUser.UserName);
                AddTextParameter(cmd, "@FileTableID", fileTableId);

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement
                int numRows = cmd.ExecuteNonQuery();


            }
            catch (SqlException ex)
            {
                // If this update fails the method returns an empty string, though the insert above
                // has already added the binary row.
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                cn.Close(); // Close the connection
            }

            // Return the result
            return fileTableId;
        }

        // Insert file without optional file name
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            // The empty name makes the main overload take the name from fullPath.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }


        // Get file from database and save it on the client
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // Fetches the first active file whose FileName matches and writes it to fileName. It
            // returns false on a SQL error, when nothing matches, or when the file cannot be
            // written.
            bool fileCreated = true;

            SqlConnection connection = new SqlConnection();

            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            byte[] file = null;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                string tmpStr = "";
                string strCustomerID = "";

                // tmpStr is empty, so the customer filter is added only for a non-empty
                // customerID. The table filter below needs both tableName and tableID; either one
                // alone adds no filter.
                if (customerID != tmpStr)
                {
                    strCustomerID = " AND CustomerID = @CustomerID";
                    AddTextParameter(cmd, "@CustomerID", customerID);
                }

                string strTableNameAndID = "";

                if (tableName != "" && tableID != "")
                {
                    strTableNameAndID = " AND TableName = @TableName AND TableID = @TableID";
                    AddTextParameter(cmd, "@TableName", tableName);
                    AddTextParameter(cmd, "@TableID", tableID);
                }

                string sqlStatement = "";
                sqlStatement = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + strCustomerID + strTableNameAndID +
                       " AND FileName = @FileName";

                // Only the name part of fileName is matched, so fileName can be the full local
                // destination. For example, C:\Temp\invoice.pdf looks up FileName "invoice.pdf",
                // and the result is saved to C:\Temp\invoice.pdf.
                AddTextParameter(cmd, "@FileName", Path.GetFileName(fileName));

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement 
                SqlDataReader dr = cmd.ExecuteReader();

                file = null;

                // Get the corresponding information
                if (dr.HasRows)
                {
                    dr.Read();

                    // When several rows match, only the first one the reader returns is used.
                    file = (byte[])dr["FileBinary"];
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }

            finally
            {
                cn.Close();
            }

            // Save the file to the client computer 
            fileCreated = false;

            // When no row was found, file is still null and SaveFileFromByteArray returns false
            // without touching the disk.
            if (SaveFileFromByteArray(file, fileName))
            {
                fileCreated = true;
            }

            // Return the result
            return fileCreated;
        }

        // Select file without customerID in the request
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // An empty customerID leaves out the customer filter in the main overload.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        // Select file based on Id
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Looks the file up by FileTableID alone, with no Active, customer or table condition,
            // and saves it to fileName.
            bool fileCreated = true;

            SqlConnection connection = new SqlConnection();

            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            byte[] file = null;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;


                string sqlStatement = "";
                sqlStatement = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                AddTextParameter(cmd, "@FileTableID", id);

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement 
                SqlDataReader dr = cmd.ExecuteReader();

                file = null;

                // Get the corresponding information
                if (dr.HasRows)
                {
                    dr.Read();

                    file = (byte[])dr["FileBinary"];
                }
                else
                {
                    // Unlike the name-based lookup, a missing row is also written to the error log
                    // here; the method then returns false through the null array.
                    DateTime localDateTime = DateTime.Now;
                    SaveErrorLogEntry(localDateTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }

            finally
            {
                cn.Close();
            }

            // Save the file to the client computer 
            fileCreated = false;

            if (SaveFileFromByteArray(file, fileName))
            {
                fileCreated = true;
            }

            // Return the result
            return fileCreated;
        }


        // Create file from byte array fetched from database
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {

            // A null array returns false and creates no file. An empty array writes an empty file
            // and returns true.
            if (byteArray != null)
            {
                // Save the file based on the byte array 
                try
                {
                    // FileMode.Create replaces any existing file of that name. Any exception, such
                    // as a missing directory or denied access, is logged and turned into false.
                    FileStream outputStream = new FileStream(fileName, FileMode.Create);
                    outputStream.Write(byteArray, 0, byteArray.Length);
                    outputStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    DateTime localDateTime = DateTime.Now;
                    SaveErrorLogEntry(localDateTime, "Could not create the file fetched from database.", ex.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        // ######################################################################################
        // ############################# ADDITIONAL FUNCTIONS ###################################
        // ######################################################################################


        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Replace with date strings

            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            // Each token is replaced everywhere it appears, case-sensitively, with text in the
            // current culture's format. Each NOW token and its plain twin give the same value, and
            // both come from dateTime rather than the clock.
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

			int yearInt = dateTime.Year; 
            text = text.Replace("%YEARNOW%", yearInt.ToString());

			int monthInt = dateTime.Month; 
            // Year and month are inserted as plain integers, so the month is not zero-padded: the
            // third month gives "3", not "03".
            text = text.Replace("%MONTHNOW%", monthInt.ToString());

            // Every token is enclosed in percent signs, so none is part of another; for example,
            // %DATE% does not occur inside %DATETIME%. The order of the replacements therefore
            // does not change the result.
            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

			yearInt = dateTime.Year; 
            text = text.Replace("%YEAR%", yearInt.ToString());

			monthInt = dateTime.Month; 
            text = text.Replace("%MONTH%", monthInt.ToString());

			// DayOfYear runs from 1 to 366.
			int dayOfYear = dateTime.DayOfYear; 
            text = text.Replace("%DAYOFYEAR%", dayOfYear.ToString());

            // Month and day names come from the current culture's format info, so the same text
            // expands in different languages on clients with different settings.
            DateTimeFormatInfo dateTimeInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;

        }


        private string ReplaceWithCommonDateStrings(string text)
        {
            // Uses the local clock, so the tokens expand to the moment of the call.
            DateTime localDateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, localDateTime);
        }



        // Add link
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns an empty string with no database work. A null path passes this
            // check and is stored as an empty string by AddTextParameter.
            if (path == "")
            {
                return "";
            }

            SqlConnection connection = new SqlConnection();

            SqlConnection cn = ConnectToDatabase(databaseConnection2);

            string tableFileLinkId = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cn;
                cmd.CommandType = CommandType.Text;

                DateTime tmpToday = DateTime.Now;

                string sqlStatement = "";

                // The insert and the identity query run in one batch, so the reader's single row
                // holds the new link row's ID, which is returned as text. A SQL error returns an
                // empty string instead.
                sqlStatement = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                AddTextParameter(cmd, "@CustomerID", customerID);
                AddTextParameter(cmd, "@TableName", tableName);
                AddTextParameter(cmd, "@TableID", tableID);
                AddTextParameter(cmd, "@Path", path);
                AddTextParameter(cmd, "@DateCreated", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@DateModified", ConvertToSqlDateTime(tmpToday));
                AddTextParameter(cmd, "@UserCreated", loggedInUser.UserName);
                AddTextParameter(cmd, "@UserModified", loggedInUser.UserName);

                cmd.CommandText = String.Format(sqlStatement, this.Name);
                cmd.Connection.Open();

                // Execute SQL statement
                SqlDataReader dr = cmd.ExecuteReader();

                tableFileLinkId = "";

                if (dr.HasRows)
                {
                    dr.Read();

                    // Get the ID number of the inserted row
                    tableFileLinkId = dr["IdentityNo"].ToString();
                }

            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                cn.Close();
            }

            // Return the result
            return tableFileLinkId;
        }


        /// <summary>
        /// Maps a display name to its table name. Empty gives empty, and the text-document name is
        /// checked before the table list. Otherwise the first mainDatabaseTable entry whose
        /// ShowName matches wins, and "?" is returned when none does.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }
            else
            {
                if (name == strStandard_TextDocument)
                {
                    return "TextDocument";
                }

                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (mainDatabaseTable[i].ShowName == name)
                    {
                        return mainDatabaseTable[i].Name;
                    }
                }
                return "?";
            }
        }


        /// <summary>
        /// Does the reverse of GetDatabaseTableFromName, mapping a table name to its ShowName with
        /// the same special case, empty result and "?" fallback. Example: "TextDocument" returns
        /// strStandard_TextDocument.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
                return "";
            }
            else
            {
                if (table == "TextDocument")
                {
                    return strStandard_TextDocument;
                }

                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (mainDatabaseTable[i].Name == table)
                    {
                        return mainDatabaseTable[i].ShowName;
                    }
                }
                return "?";
            }
        }


        /// <summary>
        /// Runs the first-time setup once; boolLoadFinished makes any later Load event skip it.
        /// </summary>
        private void BillSearch_Load(object sender, System.EventArgs e)
        {
            // Needed since Activated event is called before the form is loaded.
            if (boolLoadFinished != true)
            {
                LoadAtFirstRun();
            }

        }


        private void LoadAtFirstRun()
        {
            // The flag is set before the setup work, so a Load event raised during setup does not
            // start it a second time.
            boolLoadFinished = true;
            DeclareCommonParameters();

            // Restores the saved position before ResizeFormOnce and CheckFormValues run.
            LoadBillSearchForm();
            ResizeFormOnce(this);
            CheckFormValues(this);

            // Setting formOpen to false lets the following Activated event run its connection and
            // user setup.
            formOpen = false;

        }



        /// <summary>
        /// Runs the connection and login sequence once per showing. formOpen blocks repeats while
        /// the form stays open, and CloseForm clears it so the next showing runs the sequence
        /// again.
        /// </summary>
        private void BillSearch_Activated(object sender, System.EventArgs e)
        {
            // Activated is the last event run when starting
            // the form, then there is no other events running

            // Only run this if the form was not already open
            if (formOpen != true)
            {
                formOpen = true;

                // Load settings
                LoadFileSettings();
                LoadSettings();

                // These loads come before the database and user checks below, which read
                // currentConnectionName, currentUserName and currentUserPassword.
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();


                // DATABASE
                if (GetDatabaseFromServer(currentConnectionName) != true)
                {
                    // The else-if chain stops at the first failure. User settings are loaded only
                    // once the database was reached, and the access check runs only after both
                    // succeed.
                    NoConnectionToServerMessage();
                }


                // USER
                else if (LoadUserSettings(currentUserName, currentUserPassword) != true)
                {
                    NoConnectionToServerMessage();
                }


                else
                {
                    // CHECK IF USER IS ALLOWED TO VIEW THIS SCREEN
                    if (loggedInUser.BillRead == UserAccess.None)
                    {
                        // A user without bill read access is told so, and the form is hidden
                        // through CloseForm.
                        NoUserAccessMessage();
                        CloseForm();
                    }


                    // Clear the form the first time
                    if (firstLoad != true)
                    {
                        // ClearForm runs only on the first successful activation, so a later
                        // showing keeps the search criteria from the one before.
                        ClearForm();
                        firstLoad = true;
                    }

                }
            }
        }


        /// <summary>
        /// Only a close by the user is cancelled, which turns it into a hide; other close reasons,
        /// such as application exit, go ahead. CloseForm runs in both cases, so the position is
        /// saved either way.
        /// </summary>
        private void BillSearch_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Cancel closing and hide screen
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            CloseForm();
        }


        /// <summary>
        /// Saves the window position, resets formOpen so the next Activated runs setup again, and
        /// hides the form without disposing it.
        /// </summary>
        public void CloseForm()
        {
            // Save the form code
            SaveBillSearchForm();

            // Reset variable for when form is opened again
            formOpen = false;

            // Close the form
            this.Visible = false;
        }


        private void BillSearch_SizeChanged(object sender, System.EventArgs e)
        {
        }


        // FORM CODE
        private bool SaveBillSearchForm()
        {
            // Saves form code (location, active tab etc.)
            FileStream myFileStream = null;

            // Try a number of times when an error occurs
            for (int attempts = 0; attempts < maxSaveAttempts; attempts++)
            {
                // Each attempt recreates BillSrch.frm from scratch. If anything throws, including
                // the FileStream constructor, the empty catch absorbs the Close call, the loop
                // sleeps timeBetweenSaveLoad milliseconds and tries again, up to maxSaveAttempts
                // times.
                try
                {
                    // File
                    myFileStream = new FileStream(formDirectory + "BillSrch.frm", FileMode.Create);

                    // Create a BinaryWriter to write binary data.
                    BinaryWriter writer = new BinaryWriter(myFileStream);

                    // Write the data.
                    writer.Write("BillSrch");

                    // The file layout is the header "BillSrch" followed by X and Y, each a
                    // length-prefixed string. LoadBillSearchForm must read them back in this same
                    // order.
                    writer.Write(this.Location.X.ToString());
                    writer.Write(this.Location.Y.ToString());

                    // Close the file.
                    myFileStream.Close();

                    // Finished file saving
                    return true;

                } // attempt to save file
                catch (Exception)
                {
                    // Something went wrong
                    // Close file
                    try { myFileStream.Close(); }
                    catch (Exception) { }

                    // Wait
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            } // for save attempts

            // Close file
            try { myFileStream.Close(); }
            catch (Exception) { }

            // Saving was not successfull
            return false;
        }



        /// <summary>
        /// Reads the position saved by SaveBillSearchForm and applies it. It returns false when no
        /// file exists or when every attempt fails.
        /// </summary>
        private bool LoadBillSearchForm()
        {
            // Loads form code (location, active tab etc.)
            FileStream myFileStream = null;

            // Try a number of times when an error occurs
            for (int attempts = 0; attempts < maxLoadAttempts; attempts++)
            {
                // Any error other than a missing file is retried up to maxLoadAttempts times,
                // pausing timeBetweenSaveLoad milliseconds between attempts. This includes a
                // locked file and a missing directory, which is not a FileNotFoundException.
                try
                {
                    // Open the file.
                    myFileStream = new FileStream(formDirectory + "BillSrch.frm", FileMode.Open, FileAccess.Read);

                    // Create a BinaryReader to read binary data.
                    BinaryReader reader = new BinaryReader(myFileStream);

                    // Read the file
                    string formString = reader.ReadString();

                    // The header string is read first so that the reader sits at the two
                    // coordinates. Convert.ToInt16 throws OverflowException outside -32768 to
                    // 32767 and FormatException for non-numeric text, and both are caught and
                    // retried.
                    Point formLocation = new Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
                    Location = formLocation;

                    // Close the file.
                    myFileStream.Close();

                    // Finished file loading
                    return true;

                } // attempt to load file
                catch (Exception ex)
                {


                    // Something went wrong

                    // Close file
                    try { myFileStream.Close(); }
                    catch (Exception) { }

                    // A missing file is the normal case before the first save, so it ends the loop
                    // at once without retrying.
                    if (ex is FileNotFoundException) { return false; }

                    // Wait
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            } // for load attempts

            // Close file
            try { myFileStream.Close(); }
            catch (Exception) { }

            // Loading of file failed
            return false;
        }



        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        private void buttonClear_Click(object sender, System.EventArgs e)
        {
            ClearForm();
        }

        /// <summary>
        /// Resets every filter: the yes/no boxes are unchecked, the date pickers are set to now and
        /// disabled, the currency filter is switched off, and the text fields are emptied.
        /// </summary>
        private void ClearForm()
        {

            checkBoxBilledYes.Checked = false;
            checkBoxBilledNo.Checked = false;
            checkBoxPaidYes.Checked = false;
            checkBoxPaidNo.Checked = false;
            checkBoxLastBillYes.Checked = false;
            checkBoxLastBillNo.Checked = false;
            checkBoxTerminatedYes.Checked = false;
            checkBoxTerminatedNo.Checked = false;
            checkBoxCollectYes.Checked = false;
            checkBoxCollectNo.Checked = false;
            checkBoxAccountedYes.Checked = false;
            checkBoxAccountedNo.Checked = false;

            // checkBoxPaid is disabled here and unchecked further down, so the paid-date filter
            // starts out unavailable.
            checkBoxPaid.Enabled = false;

            checkBoxUnpaid.Checked = false;
            dateTimePickerUnpaid.Value = DateTime.Now;

            checkBoxCreated.Checked = false;
            dateTimePickerCreatedFrom.Value = DateTime.Now;
            dateTimePickerCreatedTo.Value = DateTime.Now;

            checkBoxModified.Checked = false;
            dateTimePickerModifiedFrom.Value = DateTime.Now;
            dateTimePickerModifiedTo.Value = DateTime.Now;

            checkBoxBill.Checked = false;
            dateTimePickerBillFrom.Value = DateTime.Now;
            dateTimePickerBillTo.Value = DateTime.Now;

            checkBoxDue.Checked = false;
            dateTimePickerDueFrom.Value = DateTime.Now;
            dateTimePickerDueTo.Value = DateTime.Now;

            checkBoxPaid.Checked = false;
            dateTimePickerPaidFrom.Value = DateTime.Now;
            dateTimePickerPaidTo.Value = DateTime.Now;

            checkBoxCurrency.Checked = false;
            comboBoxCurrency.Enabled = false;

            // Set "to" date to same as "from" date
            dateTimePickerBillTo.MinDate = dateTimePickerBillFrom.Value;
            dateTimePickerDueTo.MinDate = dateTimePickerDueFrom.Value;
            dateTimePickerPaidTo.MinDate = dateTimePickerPaidFrom.Value;

            // Each "from" picker's Value was set just before its "to" picker's, so every "to"
            // value is at or after the new lower bound it gets here.
            dateTimePickerCreatedTo.MinDate = dateTimePickerCreatedFrom.Value;
            dateTimePickerModifiedTo.MinDate = dateTimePickerModifiedFrom.Value;

            // Every picker stays disabled until its checkbox is ticked; the CheckedChanged
            // handlers below switch each pair on and off.
            dateTimePickerUnpaid.Enabled = false;

            dateTimePickerCreatedFrom.Enabled = false;
            dateTimePickerCreatedTo.Enabled = false;

            dateTimePickerModifiedFrom.Enabled = false;
            dateTimePickerModifiedTo.Enabled = false;

            dateTimePickerBillFrom.Enabled = false;
            dateTimePickerBillTo.Enabled = false;

            dateTimePickerDueFrom.Enabled = false;
            dateTimePickerDueTo.Enabled = false;

            dateTimePickerPaidFrom.Enabled = false;
            dateTimePickerPaidTo.Enabled = false;


            // Customer
            textBoxCustomer.Text = "";

            // Other
            textBoxComment.Text = "";

            comboBoxCompany.Text = "";
            comboBoxCustomerGroup.Text = "";

        }


        private void buttonSearch_Click(object sender, System.EventArgs e)
        {

        }


        /// <summary>
        /// Shared Leave handler: sender must be a Control. When focus moves away, the text is
        /// passed through ProperSqlString and written back, so the user sees the result in the box.
        /// </summary>
        private void controlBox_Leave(object sender, System.EventArgs e)
        {
            // General
            Control box = (Control)sender;
            box.Text = ProperSqlString(box.Text);
        }


        private void checkBoxModified_CheckedChanged(object sender, System.EventArgs e)
        {
            // Both modified-date pickers follow the checkbox state, so the range can only be
            // edited while the filter is ticked.
            if (checkBoxModified.Checked == true)
            {
                dateTimePickerModifiedFrom.Enabled = true;
                dateTimePickerModifiedTo.Enabled = true;
            }
            else
            {
                dateTimePickerModifiedFrom.Enabled = false;
                dateTimePickerModifiedTo.Enabled = false;
            }
        }

        private void checkBoxCreated_CheckedChanged(object sender, System.EventArgs e)
        {
            // The created-date pickers follow the same pattern as the modified range.
            if (checkBoxCreated.Checked == true)
            {
                dateTimePickerCreatedFrom.Enabled = true;
                dateTimePickerCreatedTo.Enabled = true;
            }
            else
            {
                dateTimePickerCreatedFrom.Enabled = false;
                dateTimePickerCreatedTo.Enabled = false;
            }
        }

        private void checkBoxBill_CheckedChanged(object sender, System.EventArgs e)
        {
            // The bill-date pickers follow the same pattern, switching on and off together with
            // checkBoxBill.
            if (checkBoxBill.Checked == true)
            {
                dateTimePickerBillFrom.Enabled = true;
                dateTimePickerBillTo.Enabled = true;
            }
            else
            {
                dateTimePickerBillFrom.Enabled = false;
                dateTimePickerBillTo.Enabled = false;
            }
        }
    }
}
