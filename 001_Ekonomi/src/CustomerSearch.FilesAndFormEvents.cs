/*
 * Stores and retrieves file contents, fee posts, stock quantities and file links in the SQL
 * database behind the customer search form, and handles the form's load, activation, close and
 * list events. Each database helper gets a connection from ConnectToDatabase(databaseConnection2),
 * runs one command, closes the connection in finally, and reports a SqlException through
 * SqlExceptionError instead of throwing. On failure a helper returns an empty string, false, zero
 * or -1. Files travel two ways: InsertFileIntoDatabase reads bytes from disk into FileTable and
 * then stamps the new row with metadata, while SelectFileFromDatabase reads bytes back and hands
 * them to SaveFileFromByteArray to write to disk. On first activation the form loads settings,
 * connection and user in a fixed order, and closes itself if the server or user cannot be reached.
 * Closing by the user only hides the form after saving its state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerSearch : Form
    {
        /// <summary>
        /// Copy FeePost values to a specific Bill's ID.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // The connection created here is replaced at once by the one ConnectToDatabase
            // returns; that single connection serves both the select and the insert, and is opened
            // and closed around each.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string OrderFeeID = "";
            string TemplateFeeID = "";
            string Price = "";
            string VatText = "";
            string VatPercent = "";
            string Description = "";
            // The post number is fetched before any query runs, so it is requested even when no
            // FeePost row matches and the method returns early.
            string Number = this.GetNewPostNumber();
            string billDate = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // searchString is appended right after the Active filter, so it has to continue
                // the WHERE clause, for example starting with " AND "; only the first returned row
                // is copied. string.Format substitutes this.Name for any {0} in the final text.
                string str2 = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                sqlCommand.CommandText = string.Format(str2, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                // With no matching row the method returns without inserting anything; the finally
                // block still closes the connection.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    OrderFeeID = sqlReader["OrderFeeID"].ToString();
                    TemplateFeeID = sqlReader["TemplateFeeID"].ToString();
                    Price = sqlReader["Price"].ToString();
                    VatText = sqlReader["VatText"].ToString();
                    VatPercent = sqlReader["VatPercent"].ToString();
                    Description = sqlReader["Description"].ToString();
                    billDate = sqlReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                // A failed select is reported and the copy is abandoned, so no insert is
                // attempted.
                this.SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // One timestamp feeds both DateCreated and DateModified, so the new row's two dates
            // are identical.
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // The copy keeps price, VAT and description from the source row, attaches it to
                // newBillID with a fresh Number, and always sets Active to True, BillRemindID to
                // -1 and BillFee to False.
                string str = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, '" + this.ConvertToSqlDateTime((ValueType)now) + "', '" + this.ConvertToSqlDateTime((ValueType)now) + "', @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderFeeID", OrderFeeID);
                sqlCommand.Parameters.AddWithValue("@TemplateFeeID", TemplateFeeID);
                sqlCommand.Parameters.AddWithValue("@Number", Number ?? "");
                // Values read through ToString() follow the current culture, so a decimal comma
                // such as "125,50" is turned into "125.50" before it is sent as a string
                // parameter.
                sqlCommand.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", VatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", Description);
                // billDate is the source row's BillDate as text, so the copy keeps the original
                // bill date rather than the current one.
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // The INSERT is run through ExecuteReader, and no rows are read from it.
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                // A failed insert is reported to the user but not to the caller, since the method
                // returns nothing.
                this.SqlExceptionError(sqlException);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Updates all stock rows based on their orderservice counterparts. This to 
        /// ensure that no stock values are mismatched.
        /// </summary>
        /// <remarks>
        /// It is not efficient, but it ensures that no stock values
        /// will differ between order and stock this way.
        /// </remarks>
        private int SyncStockWithOrder()
        {
            // The connection from ConnectToDatabase replaces the freshly created one and is opened
            // only around the single UPDATE.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            int num1 = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // Every Stock row linked to an OrderService row gets Quantity set to the negated
                // order amount, e.g. Amount 3 gives Quantity -3. The inequality filter limits the
                // update to rows that differ, so the affected count is the number of rows actually
                // corrected.
                string str = "" + "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + this.ConvertToSqlDateTime((ValueType)DateTime.Now) + "', UserModified = @UserModified" + "  FROM Stock, OrderService" + " WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // ExecuteNonQuery returns the number of Stock rows changed, and that count becomes
                // the return value.
                num1 = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                // A database error returns 0, the same value as a run where nothing needed
                // correcting.
                int num2 = 0;
                return num2;
            }
            finally
            {
                sqlConnection.Close();
            }
            // A MultiUpdate log entry with ID "-1" is written only when at least one row changed,
            // so a run with no mismatches leaves no log entry.
            if (num1 > 0)
            {
                this.InsertLogEntry(CustomerSearch.SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return num1;
        }

        /// <summary>
        /// Simple function that returns the number of active rows in the given table.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            long num1 = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // The counted column is the table name followed by "ID", e.g. table "Stock" counts
                // StockID. COUNT of a column skips NULLs, and the table name is placed directly
                // into the SQL text, so it must be an existing table with such a column.
                string str = "" + "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // COUNT always yields one row; its value goes through ToString and
                    // Convert.ToInt64.
                    num1 = Convert.ToInt64(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                // -1 signals a database error and is kept distinct from a genuine count of 0.
                long num2 = -1;
                return num2;
            }
            finally
            {
                sqlConnection.Close();
            }
            return num1;
        }

        /// <summary>
        /// Insert a file into the database.
        /// </summary>
        /// <returns>
        /// The ID of the newly stored file.
        /// </returns>
        private string InsertFileIntoDatabase(
          string customerID,
          string tableName,
          string tableId,
          string fullPath,
          string fileNameOnly)
        {
            // A blank fileNameOnly falls back to the name part of fullPath, e.g.
            // "C:\docs\offer.pdf" gives "offer.pdf". fileNameOnly must not be null, because Trim
            // is called on it.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // A path that is not an existing file is rejected before any database work. A
            // directory gets its own warning, anything else the invalid-file error, and both
            // return "".
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string text;
                    // The message language follows selectedLanguage; any code not listed falls
                    // back to the Swedish text in the else branch.
                    if (this.selectedLanguage == "en")
                    {
                        text = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        text = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        text = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        text = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        text = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    int num = (int)MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return "";
                }
                string text1;
                if (this.selectedLanguage == "en")
                {
                    text1 = "'" + fullPath + "' is an invalid file.";
                }
                else if (this.selectedLanguage == "no")
                {
                    text1 = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (this.selectedLanguage == "de")
                {
                    text1 = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (this.selectedLanguage == "fi")
                {
                    text1 = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else
                {
                    text1 = "'" + fullPath + "' är en ogiltig fil.";
                }
                int num1 = (int)MessageBox.Show(text1, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return "";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            // The file is stored in two steps on this connection: first the bytes alone, then the
            // metadata on the row that the first step created.
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            string str1 = "";
            this.databaseConnection2.ConnectTimeOut = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                // The batch inserts only the bytes and then selects @@identity, the last identity
                // value generated on this connection. That value is read back as the new
                // FileTableID.
                string str3 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = str3;
                // Size -1 maps to varbinary(max), and File.ReadAllBytes loads the whole file into
                // memory before it is sent.
                sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                sqlConnection2.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // If the batch returns no row, str1 stays "" and the UPDATE below runs with an
                    // empty FileTableID.
                    str1 = sqlReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                // A failure in the insert step returns "" before the metadata step runs.
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                // FileName and FileExtension go through ProperSqlString with lengths 100 and 9.
                // The extension is taken from fileNameOnly rather than fullPath, so a renamed file
                // such as "offer.pdf" stores ".pdf" whatever the disk file is called.
                string a = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + this.ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + this.ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = '" + this.ConvertToSqlDateTime((ValueType)now) + "', DateModified = '" + this.ConvertToSqlDateTime((ValueType)now) + "', UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = string.Format(a, this.Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@FileTableID", str1);
                sqlConnection2.Open();
                int num1 = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                // If the metadata update fails, "" is returned, while the row written in the first
                // step stays in FileTable without this metadata.
                return "";
            }
            finally
            {
                sqlConnection2.Close();
            }
            // On success the caller gets the new FileTableID as text.
            return str1;
        }

        /// <summary>
        /// Insert file into database using an empty file name.
        /// </summary>
        /// <returns>
        /// The ID of the newly stored file.
        /// </returns>
        private string InsertFileIntoDatabase(
          string customerID,
          string tableName,
          string tableId,
          string fullPath)
        {
            // Passing "" makes the main overload take the stored name from fullPath.
            return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Get a file from the database using the given Customer ID, Table Name, Table ID and the filename
        /// and store it in the stated path.
        /// </summary>
        /// <returns>
        /// True or false depending on if the file retrieval was successful or not.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(
          string customerID,
          string tableName,
          string tableID,
          string fileName)
        {
            bool flag1 = true;
            string str1 = "";
            string str2 = "";
            // Each filter is added only when its inputs are non-empty. The table filter needs both
            // tableName and tableID, so supplying only one of them searches across all tables.
            if (customerID != "")
                str1 = " AND CustomerID = @CustomerID";
            if (tableName != "" && tableID != "")
                str2 = " AND TableName = @TableName AND TableID = @TableID";
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            byte[] fileBinary = (byte[])null;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                // When several active rows share the same FileName within the filters, only the
                // first one returned is used.
                string str3 = "" + "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + str1 + str2 + " AND FileName = @FileName";
                sqlCommand.CommandText = string.Format(str3, this.Name);
                if (str1 != "")
                    sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                if (str2 != "")
                {
                    sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                    sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                // The lookup uses only the name part of fileName, while the full fileName is the
                // destination path, e.g. "C:\temp\offer.pdf" searches for "offer.pdf" and writes
                // to C:\temp\offer.pdf.
                sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                sqlConnection2.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    fileBinary = (byte[])sqlReader["FileBinary"];
                }
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                fileBinary = (byte[])null;
                return false;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // With no matching row fileBinary stays null and SaveFileFromByteArray returns false,
            // so "not found" and "could not write" both come back as false.
            int num = this.SaveFileFromByteArray(fileBinary, fileName) == flag1 ? 1 : 0;
            return num != 0;
        }

        /// <summary>
        /// Get a file from the database using the given Table Name, Table ID and the filename
        /// and store it in the stated path.
        /// </summary>
        /// <returns>
        /// True or false depending on if the file retrieval was successful or not.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Passing "" for customerID leaves the customer filter out of the query.
            return this.SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Get a file from the database using its unique ID and store it in the given path.
        /// </summary>
        /// <returns>
        /// True or false depending on if the file retrieval was successful or not.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool flag1 = true;
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
            byte[] fileBinary = (byte[])null;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection1;
                sqlCommand.CommandType = CommandType.Text;
                // The lookup uses FileTableID alone, without the Active filter the other overload
                // applies, so an inactive file can still be fetched by its ID.
                string str = "" + "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = string.Format(str, this.Name);
                sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    fileBinary = (byte[])sqlReader["FileBinary"];
                }
                else
                {
                    DateTime now = DateTime.Now;
                    // Unlike the name-based overload, a missing row is written to the error log.
                    // fileBinary stays null, so the method still returns false.
                    this.SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                fileBinary = (byte[])null;
                return false;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // The result is true only when the bytes were found and written to fileName.
            int num = this.SaveFileFromByteArray(fileBinary, fileName) == flag1 ? 1 : 0;
            return num != 0;
        }

        /// <summary>
        /// Save a file with the given byteArray to the disk using the given fileName.
        /// </summary>
        /// <returns>
        /// True or false depending on if the file storage was successful or not.
        /// </returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            // A null array means nothing was fetched, so false is returned without touching the
            // disk; an empty array still creates an empty file.
            if (byteArray != null)
            {
                try
                {
                    // FileMode.Create creates the file or overwrites an existing one at fileName.
                    FileStream fileStream = new FileStream(fileName, FileMode.Create);
                    fileStream.Write(byteArray, 0, byteArray.Length);
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Any write failure, such as a missing folder or denied access, is logged with
                    // the exception message and reported as false instead of being thrown.
                    Exception exception = ex;
                    DateTime now = DateTime.Now;
                    this.SaveErrorLogEntry(now, "Could not create the file fetched from database.", exception.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces the special characters with Common Date Strings using the given DateTime.
        /// </summary>
        /// <param name="dateTime">The given DateTime to use when replacing.</param>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Every placeholder comes in a NOW form and a plain form that yield the same text,
            // e.g. %DATENOW% and %DATE% both give the short date. Date and time formats follow the
            // current culture.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year, month and day-of-year are plain numbers without padding, e.g. March gives "3",
            // not "03".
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
            // Month and day names come from the current culture, so the same template prints
            // different names under different regional settings.
            DateTimeFormatInfo dateTimeFormat = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeFormat.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormat.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormat.GetAbbreviatedMonthName(dateTime.Month));
            return text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormat.GetAbbreviatedDayName(dateTime.DayOfWeek));
        }

        /// <summary>
        /// Replaces the special characters with Common Date Strings using the current
        /// DateTime.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            // Uses the local time at the moment of the call.
            DateTime now = DateTime.Now;
            return this.ReplaceWithCommonDateStrings(text, now);
        }

        /// <summary>
        /// Add a file link to the FileLink Table using the given parameters.
        /// </summary>
        /// <returns>
        /// The ID of the newly created file link.
        /// </returns>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path creates no row and returns ""; a null path passes this check and is
            // stored as "" by the parameter below.
            if (path == "")
                return "";
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string str1 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                DateTime now = DateTime.Now;
                // As with the file insert, the batch ends with select @@identity, so the new row's
                // identity comes back in the same round trip.
                string str2 = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" + this.ConvertToSqlDateTime((ValueType)now) + "', '" + this.ConvertToSqlDateTime((ValueType)now) + "', @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlCommand.CommandText = string.Format(str2, this.Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    str1 = sqlReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException ex)
            {
                SqlException sqlException = ex;
                this.SqlExceptionError(sqlException);
                string empty = string.Empty;
                // A database error returns an empty string, the same value as the empty-path case.
                return empty;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Returns the new row's identity as text, or "" if the batch produced no row.
            return str1;
        }

        /// <summary>
        /// Get the real database name for the given Database "Table" name.
        /// </summary>
        /// <returns>
        /// Returns "?" when not found. 
        /// </returns>
        private string GetDatabaseTableFromName(string name)
        {
            // Empty input returns "" rather than "?", so the caller can tell "nothing given" from
            // "not found".
            if (name == "")
                return "";
            string str = name;
            string textDocument = this.strStandard_TextDocument;
            // The localized text-document label maps to the fixed name "TextDocument", which is
            // not looked up in mainDatabaseTable.
            if (str == textDocument)
                return "TextDocument";
            int index = 0;
            // A linear scan where the first entry with a matching ShowName wins; the Length check
            // keeps the do-while from indexing an empty array.
            if (this.mainDatabaseTable.Length > 0)
            {
                do
                {
                    if (this.mainDatabaseTable[index].ShowName == name)
                        return this.mainDatabaseTable[index].Name;
                }
                while (++index < this.mainDatabaseTable.Length);
            }
            return "?";
        }

        /// <summary>
        /// Get the Database "Table" name from the given real database name.
        /// </summary>
        /// <returns>
        /// Returns "?" when not found. 
        /// </returns>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
                return "";
            // This mirrors GetDatabaseTableFromName, so a name converted one way converts back, as
            // long as each Name and ShowName appears only once in mainDatabaseTable.
            if (table == "TextDocument")
                return this.strStandard_TextDocument;
            int index = 0;
            if (this.mainDatabaseTable.Length > 0)
            {
                do
                {
                    if (this.mainDatabaseTable[index].Name == table)
                        return this.mainDatabaseTable[index].ShowName;
                }
                while (++index < this.mainDatabaseTable.Length);
            }
            return "?";
        }

        /// <summary>
        /// Load runs the first-run setup only once; boolLoadFinished guards against a repeated Load
        /// event.
        /// </summary>
        private void CustomerSearch_Load(object sender, EventArgs e)
        {
            if (this.boolLoadFinished)
                return;
            this.LoadAtFirstRun();
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before anything else, so nothing called below can start this setup a
            // second time.
            boolLoadFinished = true;
            DeclareCommonParameters();
            strSqlRowMax = "";
            currentColumnAccounts = 0;
            currentSortAscendingAccounts = true;
            // The history array's size comes from customerSearchHistory, and every slot is set to
            // "", so the array holds empty strings rather than nulls.
            searchHistory = new string[customerSearchHistory];
            short num = 0;
            if (num < searchHistory.Length)
            {
                do
                {
                    searchHistory[num] = "";
                    num++;
                }
                while (num < searchHistory.Length);
            }
            // The form state is loaded first, then the controls are sized, and then
            // CheckFormValues runs over the whole form.
            LoadCustomerSearchForm();
            ResizeForm();
            CheckFormValues(this);
        }

        /// <summary>
        /// Activated fires each time the form gains focus. formOpen lets the connection setup run
        /// only on the first activation after the form is shown, or again after CloseForm has
        /// cleared it.
        /// </summary>
        private void CustomerSearch_Activated(object sender, EventArgs e)
        {
            if (this.formOpen == true)
                return;
            this.formOpen = true;
            // The two checks below read currentConnectionName, currentUserName and
            // currentUserPassword, so they run only after settings, server, connection and user
            // have been loaded in this order.
            this.LoadFileSettings();
            this.LoadSettings();
            this.LoadCurrentServer();
            this.LoadCurrentConnection();
            this.LoadCurrentUser();
            // Either failure shows the no-connection message and closes the form, and the search
            // setup below is skipped.
            if (!this.GetDatabaseFromServer(this.currentConnectionName))
            {
                this.NoConnectionToServerMessage();
                this.Close();
            }
            else if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
            {
                this.NoConnectionToServerMessage();
                this.Close();
            }
            else
            {
                // The row limit is set before any search can run, and the search history array is
                // checked before the combo box is refilled.
                this.SetStringSqlRowMax();
                this.CheckSearchHistoryArray();
                Module1.g_int = -1L;
                this.RepopulateComboBox();
                this.LoadCustomerGroups();
                this.comboBoxSearch.Focus();
                this.ProcessStop();
            }
        }

        /// <summary>
        /// A close started by the user is cancelled, so the form is only hidden and the instance
        /// stays for reuse. Other close reasons let the close go ahead, and CloseForm saves the
        /// form state in both cases.
        /// </summary>
        private void CustomerSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.CloseForm();
        }

        public void CloseForm()
        {
            this.SaveCustomerSearchForm();
            // Clearing formOpen makes the next Activated event run the full connection setup
            // again.
            this.formOpen = false;
            this.Visible = false;
        }

        private void CustomerSearch_SizeChanged(object sender, EventArgs e)
        {
            this.ResizeForm();
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
            this.Search();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Clicking the column that is already sorted flips the direction, and clicking a new
        /// column starts ascending. For example, two clicks on column 2 sort it ascending and then
        /// descending.
        /// </summary>
        private void listViewSearchResult_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if ((int)e.Column == (int)this.currentColumnAccounts)
            {
                if (this.currentSortAscendingAccounts)
                    this.currentSortAscendingAccounts = false;
                else if (!this.currentSortAscendingAccounts)
                    this.currentSortAscendingAccounts = true;
            }
            else
                this.currentSortAscendingAccounts = true;
            this.currentColumnAccounts = (short)e.Column;
            this.SortListView(this.listViewSearchResult, (short)e.Column, this.currentSortAscendingAccounts);
        }

        private void listViewSearchResult_ItemActivate(object sender, EventArgs e)
        {
            this.SelectCustomer();
        }

        /// <summary>
        /// Search is enabled when either the search text (ignoring spaces) or a customer group is
        /// given. Text made only of spaces with no group disables the button.
        /// </summary>
        private void comboBoxSearch_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.comboBoxSearch.Text.Trim()) && string.IsNullOrEmpty(this.comboBoxCustomerGroup.Text))
                this.buttonSearch.Enabled = false;
            else
                this.buttonSearch.Enabled = true;
        }

        private void SetStringSqlRowMax()
        {
            // The smaller of searchMaxResults and the user's CustomerMaxSearchResults wins, e.g.
            // 500 and 200 give " TOP 200 "; equal values take searchMaxResults.
            int customerMaxSearchResults = (int)this.loggedInUser.CustomerMaxSearchResults;
            if ((int)this.searchMaxResults > customerMaxSearchResults)
                this.strSqlRowMax = " TOP " + customerMaxSearchResults.ToString() + " ";
            else
                this.strSqlRowMax = " TOP " + this.searchMaxResults.ToString() + " ";
        }

        /// <summary>
        /// Only the search text and the result list are cleared; the customer group choice and the
        /// search history are kept.
        /// </summary>
        public void ClearForm()
        {
            this.comboBoxSearch.Text = "";
            this.listViewSearchResult.Items.Clear();
        }
    }
}
