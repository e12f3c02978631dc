/*
 * Database and file helpers for the LogTransaction form. They copy a fee post onto a bill, bring
 * stock quantities in line with order amounts, count active rows, store and fetch files, and map
 * table names to display names. Each method gets its own connection from
 * ConnectToDatabase(databaseConnection2) and opens it only around one command. A finally block
 * closes it, so a method that runs two commands reopens the same connection object between them.
 * SQL errors go to SqlExceptionError, and the method then returns "", 0, -1 or false instead of
 * throwing. A file is stored in two steps: the binary is inserted to get an identity, then that
 * row's metadata is updated. A file is fetched by reading the binary back and writing it to disk
 * through SaveFileFromByteArray.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using BarcodeLib;
namespace Ekonomi
{
    public partial class LogTransaction : Form
    {
        /// <summary>
        /// Reads the first active FeePost row that matches the caller's extra WHERE text and
        /// inserts a copy of it linked to newBillID under a fresh post number. searchString is
        /// appended straight after the Active filter, so it must begin with a connector such as "
        /// AND ...". When no row matches, or the select fails, the method returns before the insert
        /// and nothing is written.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd2 = new SqlCommand();
            cmd2.Connection = cnn2;
            cmd2.CommandType = CommandType.Text;

            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string billFeeReference = "";
            string description = "";

            string sqlText = "";

            // GetNewPostNumber is called before the select, so it runs even when no row matches
            // and nothing is inserted.
            string number = GetNewPostNumber();

            try
            {
                cmd2.CommandText = string.Format("SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString, Name);

                cnn2.Open();
                SqlDataReader dr = cmd2.ExecuteReader();

                // Only the first row is read; any further rows matching searchString are ignored.
                if (dr.HasRows)
                {
                    dr.Read();

                    orderFeeID = dr["OrderFeeID"].ToString();
                    templateFeeID = dr["TemplateFeeID"].ToString();
                    price = dr["Price"].ToString();
                    vatText = dr["VatText"].ToString();
                    vatPercent = dr["VatPercent"].ToString();
                    description = dr["Description"].ToString();
                    billFeeReference = dr["BillDate"].ToString();
                }
                else
                    return;
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return;
            }
            finally
            {
                // The finally block also runs on the early returns above. It leaves cnn2 closed so
                // the insert below can open it again.
                cnn2.Close();
            }

            // One captured instant is used for both DateCreated and DateModified, so the new row
            // starts with the two values equal.
            DateTime dateTimeTemp = DateTime.Now;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;

                sqlText = "";
                // The copy is always active, gets BillRemindID -1 and BillFee 'False', and takes
                // its BillDate from the source row through @BillFee. The column list and the
                // VALUES list must stay in the same order.
                sqlText += "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                sqlText += "True', ";
                sqlText += "@BillID";
                sqlText += ", '";
                sqlText += "-1";
                sqlText += "', ";
                sqlText += "@OrderFeeID";
                sqlText += ", ";
                sqlText += "@TemplateFeeID";
                sqlText += ", ";
                sqlText += "@Number";
                sqlText += ", ";
                sqlText += "@Price";
                sqlText += ", ";
                sqlText += "@VatText";
                sqlText += ", ";
                sqlText += "@VatPercent";
                sqlText += ", ";
                sqlText += "@Description";
                sqlText += ", '";
                sqlText += "False";
                sqlText += "', ";
                sqlText += "@BillFee";
                sqlText += ", '";
                sqlText += ConvertToSqlDateTime(dateTimeTemp);
                sqlText += "', '";
                sqlText += ConvertToSqlDateTime(dateTimeTemp);
                sqlText += "', ";
                sqlText += "@UserCreated";
                sqlText += ", ";
                sqlText += "@UserModified";
                sqlText += ")";
                cmd.CommandText = string.Format(sqlText, Name);
                cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                cmd.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                cmd.Parameters.AddWithValue("@Number", number ?? "");
                // Price and VatPercent come back as text in the current culture. A decimal comma
                // is swapped for a point before the value is passed as a string parameter, for
                // example "125,50" becomes "125.50".
                cmd.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                cmd.Parameters.AddWithValue("@VatText", vatText);
                cmd.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Description", description);
                // billFeeReference holds the source row's BillDate, so the new row keeps the
                // original bill date.
                cmd.Parameters.AddWithValue("@BillFee", billFeeReference);
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cnn2.Open();
                SqlDataReader dr = cmd.ExecuteReader();
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
            }
            finally
            {
                cnn2.Close();
            }
        }

        /// <summary>
        /// Sets each Stock row's Quantity to the negative of its linked OrderService.Amount. For
        /// example, Amount 3 with Quantity 0 becomes -3 and is counted, while a row already at -3
        /// is skipped. It returns the number of rows changed, or 0 after an SQL error.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn2;
            cmd.CommandType = CommandType.Text;

            int rowsAffected = 0;

            string sqlText = "";
            try
            {
                sqlText = "";
                sqlText += "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '";
                sqlText += ConvertToSqlDateTime(DateTime.Now);
                sqlText += "', UserModified = ";
                sqlText += "@UserModified";
                // The != condition limits the update to rows that are out of line, so rowsAffected
                // counts only real corrections.
                sqlText += "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                cmd.CommandText = string.Format(sqlText, Name);
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cnn2.Open();
                rowsAffected = cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return 0;
            }
            finally
            {
                cnn2.Close();
            }

            // A single MultiUpdate entry with id "-1" stands for the whole batch. It is written
            // only when at least one row changed.
            if (rowsAffected > 0)
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");

            return rowsAffected;
        }

        /// <summary>
        /// Counts the active rows of a table by counting the column named after it plus "ID". For
        /// example, "Customer" gives COUNT (CustomerID) FROM Customer. The table name is spliced
        /// into the SQL text, so it must be an existing table that has such a column. It returns -1
        /// on an SQL error, which tells failure apart from an empty table's 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn2;
            cmd.CommandType = CommandType.Text;

            string sqlText = "";
            long rowCount = 0;

            try
            {
                sqlText = "";
                sqlText += "SELECT COUNT (";
                sqlText += table;
                sqlText += "ID) AS 'COUNT' FROM ";
                sqlText += table;
                sqlText += " WHERE Active = 'True'";
                cmd.CommandText = string.Format(sqlText, Name);

                cnn2.Open();
                SqlDataReader dr = cmd.ExecuteReader(); // used for SELECT queries

                if (dr.HasRows)
                {
                    dr.Read();

                    // The count comes back as text and is converted to long; with no row, rowCount
                    // stays 0.
                    rowCount = Convert.ToInt64(dr["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return -1;
            }
            finally
            {
                cnn2.Close();
            }

            return rowCount;
        }

        /// <summary>
        /// Stores the bytes of the file at fullPath in FileTable and returns the new FileTableID as
        /// a string, or "" on any failure. A path that is not an existing file shows a message in
        /// the selected language and returns before any database work. The row is created with only
        /// the binary, then a second command fills in the owner, name and audit columns on the
        /// returned id.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // If no fileName is provided, use last part of the fullPath
            if (fileNameOnly.Trim() == "")
                fileNameOnly = Path.GetFileName(fullPath);

            // check if the file fullpath provided exists
            if (!File.Exists(fullPath))
            {
                // A directory gets a warning box and any other path that is not a file gets an
                // error box; both cases return "".
                if (Directory.Exists(fullPath))
                {
                    // Language codes "en", "no", "de" and "fi" have their own text. Any other
                    // code, including an empty one, falls through to the final else.
                    if (selectedLanguage == "en")
                        MessageBox.Show("'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (selectedLanguage == "no")
                        MessageBox.Show("'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (selectedLanguage == "de")
                        MessageBox.Show("'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else if (selectedLanguage == "fi")
                        MessageBox.Show("'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show("'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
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
                }
                return "";
            }

            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn2;
            cmd.CommandType = CommandType.Text;

            string id = "";
            string sqlText = "";

            // Insert file into FileTable
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;

                sqlText = "";
                // Selecting @@identity in the same batch returns the identity just generated as
                // IdentityNo. That value becomes the id used by the metadata update and the return
                // value.
                sqlText += "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                cmd.CommandText = sqlText;
                // Size -1 makes the parameter varbinary(max). The whole file is read into memory
                // before the command runs.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                cnn2.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    id = dr["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                // If the binary insert fails, the method returns here and the metadata update is
                // not attempted.
                return "";
            }
            finally
            {
                cnn2.Close();
            }

            // Update fields in FileTable
            try
            {
                SqlCommand cmd3 = new SqlCommand();
                cmd3.Connection = cnn2;
                cmd3.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                sqlText = "";
                sqlText += "UPDATE FileTable SET Active = 'True', CustomerID = ";
                sqlText += "@CustomerID";
                sqlText += ", TableName = ";
                sqlText += "@TableName";
                sqlText += ", TableID = ";
                sqlText += "@TableID";
                sqlText += ", FileName = '";
                // Path.GetExtension keeps the leading dot, so "report.pdf" gives ".pdf". The name
                // and extension go through ProperSqlString with limits 100 and 9 and are written
                // into the SQL text, not passed as parameters.
                sqlText += ProperSqlString(fileNameOnly, 100);
                sqlText += "', FileExtension = '";
                sqlText += ProperSqlString(Path.GetExtension(fileNameOnly), 9);
                sqlText += "', Comment = '";
                sqlText += "";
                sqlText += "', DateCreated = '";
                sqlText += ConvertToSqlDateTime(dateTime);
                sqlText += "', DateModified = '";
                sqlText += ConvertToSqlDateTime(dateTime);
                sqlText += "', UserCreated = ";
                sqlText += "@UserCreated";
                sqlText += ", UserModified = ";
                sqlText += "@UserModified";
                sqlText += " WHERE FileTableID = ";
                sqlText += "@FileTableID";
                cmd3.CommandText = string.Format(sqlText, Name);
                cmd3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd3.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd3.Parameters.AddWithValue("@TableID", tableId ?? "");
                cmd3.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd3.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // id is the value read from the insert above, which ties this update to the row
                // just created.
                cmd3.Parameters.AddWithValue("@FileTableID", id);

                cnn2.Open();
                Int32 rowsAffected = cmd3.ExecuteNonQuery();
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return "";
            }
            finally
            {
                cnn2.Close();
            }

            return id;
        }
        /// <summary>
        /// Passes an empty file name, so the stored name is taken from the last part of fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by file name and writes its binary to fileName. The search
        /// can be narrowed by customer and by owning table plus id. Each filter is added only for
        /// non-empty values: an empty customerID drops the customer filter, and the table filter
        /// needs both tableName and tableID. It returns true only when a row was found and the file
        /// was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool methodSucceed = true;

            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();

            cmd.Connection = cnn2;
            cmd.CommandType = CommandType.Text;

            String customerIdSearchString = "";
            if (customerID != "")
                customerIdSearchString = " AND CustomerID = @CustomerID";

            String tableSearchString = "";
            if ((tableName != "") && (tableID != ""))
                tableSearchString = " AND TableName = @TableName AND TableID = @TableID";

            byte[] bytes = null;

            string sqlText = "";

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;

                sqlText = "";
                // The optional filters are joined in as fixed text with parameter placeholders.
                // The matching parameters are added below under the same conditions, so every
                // placeholder in the text has a value.
                sqlText += "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerIdSearchString + tableSearchString;
                sqlText += " AND FileName = @FileName";
                cmd.CommandText = string.Format(sqlText, Name);
                if (customerIdSearchString != "")
                    cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                if (tableSearchString != "")
                {
                    cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                    cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                // Only the last part of fileName is matched against FileName. For example,
                // "C:\out\a.pdf" matches a stored "a.pdf", while the full path is still the place
                // the file is written to.
                cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                cnn2.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();

                    bytes = (byte[])dr["FileBinary"];
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return false;
            }
            finally
            {
                cnn2.Close();
            }

            // bytes stays null when no row matched. SaveFileFromByteArray then returns false
            // without touching the disk.
            if (SaveFileFromByteArray(bytes, fileName) == methodSucceed)
                return true;
            return false;
        }
        /// <summary>
        /// Searches without a customer filter by passing an empty customerID.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /// <summary>
        /// Fetches one file by FileTableID and writes it to fileName. A missing row adds an error
        /// log entry, and bytes stays null, so the method returns false.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
	        bool methodSucceed = true;
	
            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
	        cmd.Connection = cnn2;
	        cmd.CommandType = CommandType.Text;
	
	        byte[] bytes = null;

            string sqlText = "";

	        try 
            { 
                cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;
	

                sqlText = "";
                sqlText += "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                cmd.CommandText = string.Format(sqlText, Name);
                cmd.Parameters.AddWithValue("@FileTableID", id ?? "");

		        cnn2.Open();
                SqlDataReader dr = cmd.ExecuteReader();

		        if (dr.HasRows)
		        {
			        dr.Read();
			
			        bytes = (byte[])dr["FileBinary"];
		        }
		        else
		        {
			        DateTime dateTime = DateTime.Now;
			        SaveErrorLogEntry(dateTime, "Could not select FileBinary from database.", "Error entry.");
		        }
	        }
	        catch(SqlException sqlException1)
	        {
		        SqlExceptionError(sqlException1);
		        return false;
	        }
	        finally
	        {
		        cnn2.Close();
	        }
	        if (SaveFileFromByteArray(bytes, fileName) == methodSucceed)
		        return true;
	        return false;
}
        /// <summary>
        /// Writes byteArray to fileName. FileMode.Create replaces any existing file of that name. A
        /// null array returns false without touching the disk. An I/O failure is recorded through
        /// SaveErrorLogEntry and also returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    // Create file for writing
                    System.IO.FileStream _FileStream =
                       new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                    // Writes a block of bytes to file stream
                    _FileStream.Write(byteArray, 0, byteArray.Length);
                    // Close file stream
                    _FileStream.Close();
                    // return good result
                    return true;
                }
                catch
                    (Exception ex)
                {
                    DateTime dateTime = DateTime.Now;
                    SaveErrorLogEntry(dateTime, "Could not create the file fetched from database.", ex.Message);
                }

                return false;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime, formatted by the current
        /// culture. The "...NOW" tokens and the plain tokens give the same values. Year, month and
        /// day of year are written without padding, so month 3 becomes "3", not "03". Tokens not
        /// listed here are left in place.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

            int year = dateTime.Year;
            text = text.Replace("%YEARNOW%", year.ToString());
            int month = dateTime.Month;
            text = text.Replace("%MONTHNOW%", month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

            int year2 = dateTime.Year;
            text = text.Replace("%YEAR%", year2.ToString());
            int month2 = dateTime.Month;
            text = text.Replace("%MONTH%", month2.ToString());

            int dayOfYear = dateTime.DayOfYear;
            text = text.Replace("%DAYOFYEAR%", dayOfYear.ToString());

            // Month and day names come from the current culture, so the same template gives
            // different words under different regional settings.
            System.Globalization.DateTimeFormatInfo myDTFI = System.Globalization.DateTimeFormatInfo.CurrentInfo;

            text = text.Replace("%MONTHNAME%", myDTFI.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", myDTFI.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", myDTFI.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", myDTFI.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }
        /// <summary>
        /// Uses the current time as the date source.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }
        /// <summary>
        /// Adds a FileLink row that stores only a path, not the file's content, tied to a customer
        /// and an owning table row. It returns the new id, or "" on an SQL error. An empty path
        /// returns "" before any database work.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }
            SqlConnection cnn2 = new SqlConnection();
            cnn2 = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn2;
            cmd.CommandType = CommandType.Text;

            string sqlText = "";
            string id = "";

            try
            {
                cmd = new SqlCommand();
                cmd.Connection = cnn2;
                cmd.CommandType = CommandType.Text;

                DateTime dateTime = DateTime.Now;

                sqlText = "";
                sqlText += "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('";
                sqlText += "True', ";
                sqlText += "@CustomerID";
                sqlText += ", ";
                sqlText += "@TableName";
                sqlText += ", ";
                sqlText += "@TableID";
                sqlText += ", ";
                sqlText += "@Path";
                sqlText += ", '";
                sqlText += "";
                sqlText += "', '";
                sqlText += ConvertToSqlDateTime(dateTime);
                sqlText += "', '";
                sqlText += ConvertToSqlDateTime(dateTime);
                sqlText += "', ";
                sqlText += "@UserCreated";
                sqlText += ", ";
                sqlText += "@UserModified";
                // The identity is selected in the same batch so the new FileLinkID can be returned
                // to the caller.
                sqlText += "); select @@identity as IdentityNo";

                cmd.CommandText = string.Format(sqlText, Name);
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@Path", path ?? "");
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cnn2.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.HasRows)
                {
                    dr.Read();
                    id = dr["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlException1)
            {
                SqlExceptionError(sqlException1);
                return "";
            }
            finally
            {
                cnn2.Close();
            }

            return id;
        }

        /// <summary>
        /// Maps a display name to its table name. An empty name gives "", the text-document display
        /// string maps to "TextDocument", and the first mainDatabaseTable entry with a matching
        /// ShowName wins. A name with no match returns "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
                return "";

            if (name == strStandard_TextDocument)
                return "TextDocument";

            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].ShowName == name)
                    return mainDatabaseTable[i].Name;
            }
            return "?";
        }
        /// <summary>
        /// Does the reverse of GetDatabaseTableFromName, mapping a table name to its display name,
        /// with the same "" and "?" results for empty and unknown input.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
                return "";

            if (table == "TextDocument")
                return strStandard_TextDocument;

            for (int i = 0; i < mainDatabaseTable.Length; i++)
            {
                if (mainDatabaseTable[i].Name == table)
                    return mainDatabaseTable[i].ShowName;
            }
            return "?";
        }
        /// <summary>
        /// LoadAtFirstRun runs only while boolLoadFinished is false, so a later Load event does not
        /// run it again.
        /// </summary>
        private void LogTransaction_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
                LoadAtFirstRun();
        }
    }
}
