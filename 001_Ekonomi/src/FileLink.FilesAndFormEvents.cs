/*
 * Manages file links and stored files for database records, plus a few fee and stock operations,
 * on a form that is hidden rather than closed. Each database method gets a connection from
 * ConnectToDatabase(databaseConnection2) and opens it for one command. It reports any SqlException
 * through SqlExceptionError and closes the connection in finally. Storing a file takes two steps:
 * insert the bytes to get an identity, then update that row with its metadata. Load runs one-time
 * setup, Activated reloads settings and refills the list from FileLink rows for tableName/tableID,
 * and closing saves the layout and hides the form. Shared state includes loggedInUser,
 * selectedLanguage, formOpen and fileNotFoundOnDisc.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Globalization;
using System.Threading;

namespace Ekonomi
{
	public partial class FileLink : Form
    {
        #region Functions for adding and updating order fee

        /// <summary>
        /// Reads the first active FeePost row matched by searchString and inserts a copy of it
        /// under newBillID, with a fresh post number, BillRemindID "-1" and BillFee "False".
        /// searchString is appended straight after the Active filter, so it must begin with a space
        /// and a further condition such as " AND ...". If no row matches or the read fails, nothing
        /// is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            // Values to create new Fee Post
            string strOrderFeeID = "";
            string strTemplateFeeID = "";
            string strPrice = "";
            string strVatText = "";
            string strVatPercent = "";
            string strDescription = "";
            // The number is fetched up front, before the query decides whether any copy is made at
            // all.
            string strNumber = GetNewPostNumber();
            // The copy always gets "False" here; the source row's BillFee is not read.
            string strBillFee = "False";
            string strBillDate = "";
            
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // Get values to create new Fee Post .
                string strSQL = "";
                strSQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // string.Format treats braces in the text as format items, so the SQL, including
                // searchString, may contain braces only as {0}, which becomes the form's Name.
                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();

                // Only the first row is read; any further matching fee posts are ignored.
                if (dr1.HasRows)
                {
                    dr1.Read();

                    strOrderFeeID = dr1["OrderFeeID"].ToString();
                    strTemplateFeeID = dr1["TemplateFeeID"].ToString();
                    strPrice = dr1["Price"].ToString();
                    strVatText = dr1["VatText"].ToString();
                    strVatPercent = dr1["VatPercent"].ToString();
                    strDescription = dr1["Description"].ToString();
                    strBillDate = dr1["BillDate"].ToString();
                }
                else
                {
                    // Returning inside try still runs the finally block, so the connection is
                    // closed on this path too.
                    return;
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                // Closing here lets the same connection object be opened again for the insert
                // below.
                conn.Close();
            }


            // Generate FeePost
            System.DateTime now = System.DateTime.Now;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
                strSQL += "VALUES('True', @BillID, @BillRemindID, @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, @BillFee, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@BillRemindID", "-1");
                cmd.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
                cmd.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                cmd.Parameters.AddWithValue("@Number", strNumber ?? "");
                // Price and VatPercent were read through ToString in the current culture, so a
                // decimal comma is turned into a dot before SQL Server converts the string, e.g.
                // "12,50" becomes "12.50".
                cmd.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                cmd.Parameters.AddWithValue("@VatText", strVatText);
                cmd.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@Description", strDescription);
                cmd.Parameters.AddWithValue("@BillFee", strBillFee);
                // A NULL source BillDate reads as DBNull, whose ToString gives an empty string, so
                // the copy receives "" here.
                cmd.Parameters.AddWithValue("@BillDate", strBillDate);
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dr2 = cmd.ExecuteReader();
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion


        /// <summary>
        /// Sets each Stock row's Quantity to the negative of its linked OrderService.Amount; for
        /// example, Amount 3 gives Quantity -3. Rows that already hold that value are left out, so
        /// the returned count is the number of rows that actually changed. Returns 0 when the
        /// update fails.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            int rowsUpdated = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                System.DateTime now = System.DateTime.Now;

                string strSQL = "";
                // The join uses the old comma form: Stock and OrderService are listed in FROM and
                // matched on OrderServiceID in the WHERE clause.
                strSQL = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified ";
                strSQL += " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                rowsUpdated = cmd.ExecuteNonQuery();

            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return (0);
            }
            finally
            {
                conn.Close();
            }

            // A log entry is written only when something changed; the MultiUpdate entry carries
            // "-1" in place of a single row ID.
            if (rowsUpdated > 0)
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");

            return (rowsUpdated);
        }



        /// <summary>
        /// Counts active rows in the named table by counting the non-NULL values of the column
        /// named table + "ID"; "Customer", for example, counts CustomerID. Returns -1 on a
        /// SqlException, so callers can tell a failure from an empty table. The name goes straight
        /// into the SQL text, so it must be an exact table name.
        /// </summary>
        private Int64 GetNumberOfActiveRows(string table)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            Int64 numberOfRows = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();

                if (dr1.HasRows)
                {
                    dr1.Read();

                    // COUNT yields a single row even for an empty table, so this normally reads 0
                    // or more; the value passes through a string before being widened to Int64.
                    numberOfRows = Convert.ToInt64(dr1["COUNT"].ToString());
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return (-1);
            }
            finally
            {
                conn.Close();
            }
            return (numberOfRows);
        }


        /// <summary>
        /// Stores the file at fullPath in FileTable and returns the new FileTableID as a string, or
        /// "" on any rejected path or SqlException. A directory or a missing path shows a message
        /// in the selected language and stores nothing. If fileNameOnly is blank, the name part of
        /// fullPath is stored as the file name.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // If you don't want to use another name, call same function with 4 variables instead.  In this case, path and filename will be same.

            if (fileNameOnly.Trim() == "")
                fileNameOnly = Path.GetFileName(fullPath);

            // File.Exists is false for directories as well, so the directory case is tested inside
            // this branch to give a more specific message.
            if (File.Exists(fullPath) == false)
            {
                if (Directory.Exists(fullPath))
                {
                    string strMessage1;
                    // Codes "en", "no", "de" and "fi" pick their own text; any other value of
                    // selectedLanguage gets the last text.
                    if (selectedLanguage == "en") strMessage1 = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    else if (selectedLanguage == "no") strMessage1 = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    else if (selectedLanguage == "de") strMessage1 = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    else if (selectedLanguage == "fi") strMessage1 = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    else strMessage1 = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";

                    // The directory case uses the plain message caption and an exclamation icon;
                    // the invalid-file case below uses the error caption and icon.
                    MessageBox.Show(strMessage1, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return ("");

                }

                string strMessage2;
                if (selectedLanguage == "en") strMessage2 = "'" + fullPath + "' is an invalid file.";
                else if (selectedLanguage == "no") strMessage2 = "'" + fullPath + "' er en ugyldig fil.";
                else if (selectedLanguage == "de") strMessage2 = "'" + fullPath + "' er en ugyldig fil.";
                else if (selectedLanguage == "fi") strMessage2 = "'" + fullPath + "' on virheellinen tiedosto.";
                else strMessage2 = "'" + fullPath + "' är en ogiltig fil.";

                MessageBox.Show(strMessage2, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return ("");
            }



            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string strFileID = "";
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strSQL = "";

                // The file is read on this machine and its bytes are passed as a parameter, so the
                // database server need not reach fullPath.
                strSQL = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                // The second statement of the batch returns the generated identity as IdentityNo,
                // which the reader below picks up.
                cmd.CommandText = strSQL;
                // Size -1 maps to varbinary(max), and the whole file is read into memory at once.
                // Only SqlException is caught here, so an IOException from reading the file
                // reaches the caller.
                cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                conn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();

                if (dr1.HasRows)
                {
                    dr1.Read();

                    // Without a returned row, strFileID stays "" and the update below targets that
                    // value.
                    strFileID = dr1["IdentityNo"].ToString();
                }

            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return ("");
            }
            finally
            {
                conn.Close();
            }



            // Second step: until this update runs, the new row holds only FileBinary and none of
            // its identifying columns.
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                DateTime now = System.DateTime.Now;
                
                string strSQL = "";
                // Unlike the other values, the file name and extension go into the SQL text
                // through ProperSqlString, with limits of 100 and 9. Path.GetExtension keeps the
                // dot, so "report.pdf" gives ".pdf".
                strSQL = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "',";
                strSQL += " FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateCreated, DateModified = @DateModified,";
                strSQL += " UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";

                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableId ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@FileTableID", strFileID);
                
                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                int rowAffected = cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return ("");
            }
            finally
            {
                conn.Close();
            }
            // The ID is returned once both commands have run without a SqlException; the update's
            // row count is not checked.
            return (strFileID);
        }



        /// <summary>
        /// Stores the file under its own name, because the blank fileNameOnly makes the main
        /// overload use the name part of fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return(InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, ""));
        }


        /// <summary>
        /// Finds the first active stored file whose FileName equals the name part of fileName and
        /// writes its bytes to fileName on disk. The customer filter is added only for a non-empty
        /// customerID, and the table filter only when both tableName and tableID are non-empty. For
        /// example, "", "Bill", "12" filters on TableName and TableID but not CustomerID. Returns
        /// true only when the file is written.
        /// </summary>
        bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool functionReturnValue = true;
            string strSearchCondition1 = "";
            string strSearchCondition2 = "";
            if (customerID != "")
            {
                strSearchCondition1 = " AND CustomerID = @CustomerID";
            }

            if (tableName != "" && tableID != "")
            {
                strSearchCondition2 = " AND TableName = @TableName AND TableID = @TableID";
            }


            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            
            byte[] fileData = null;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + strSearchCondition1 + strSearchCondition2 + " AND FileName = @FileName";
                // All parameters are added whether or not their condition is in the SQL; only
                // those named in the text take part in the query.
                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                // fileName can be a full target path, but only its name part is compared, so
                // "C:\Temp\a.pdf" is looked up as "a.pdf".
                cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();

                if (dr1.HasRows)
                {
                    dr1.Read();
                    fileData = (byte[])dr1["FileBinary"];
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                fileData = null;
                return (false);
            }
            finally
            {
                conn.Close();
            }

            bool boolReturnValue = false;
            // functionReturnValue is always true, so the result equals SaveFileFromByteArray's; no
            // matching row leaves fileData null, which gives false.
            if (SaveFileFromByteArray(fileData, fileName) == functionReturnValue)
            {
                boolReturnValue = true;
            }
            return boolReturnValue;
        }



        /// <summary>
        /// Same lookup with no customer filter.
        /// </summary>
        bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return(SelectFileFromDatabase("", tableName, tableId, fileName));
        }


        /// <summary>
        /// Fetches a stored file by FileTableID alone, whatever its Active flag, and writes it to
        /// fileName. A missing row is written to the error log, and the method then returns false
        /// because no bytes were found.
        /// </summary>
        bool SelectFileFromDatabase(string id, string fileName)
        {
            bool functionReturnValue = true;
            
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            byte[] fileData = null;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                cmd.Parameters.AddWithValue("@FileTableID", id ?? "");
                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();

                if (dr1.HasRows)
                {
                    dr1.Read();
                    fileData = (byte[])dr1["FileBinary"];
                }
                else
                {
                    DateTime errorTime = System.DateTime.Now;
                    SaveErrorLogEntry(errorTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                fileData = null;
                return (false);
            }
            finally
            {
                conn.Close();
            }

            bool boolReturnValue = false;
            if (SaveFileFromByteArray(fileData, fileName) == functionReturnValue)
            {
                boolReturnValue = true;
            }
            return boolReturnValue;
        }


		/// <summary>
		/// Writes byteArray to fileName, creating the file or truncating an existing one. A null
		/// array returns false without touching the disk, while an empty array creates an empty
		/// file and returns true. Any exception is written to the error log and gives false.
		/// </summary>
		bool SaveFileFromByteArray(byte[] byteArray, string fileName)
		{
			if (byteArray != null)
			{
				try
				{
					FileStream fs = new FileStream(fileName, FileMode.Create);
					fs.Write(byteArray, 0, byteArray.Length);
					fs.Close();
					return(true);
				}
				catch (Exception exp)
				{
					DateTime errorTime = System.DateTime.Now;
					SaveErrorLogEntry(errorTime, "Could not create the file fetched from database.", exp.Message);
					return(false);
				}
			}
			return(false);
		}



        #region Replace common date strings

        /// <summary>
        /// Replaces placeholder tokens in text with parts of dateTime, formatted in the current
        /// culture. Each %...NOW% token gives the same value as its plain form. %MONTH% and %YEAR%
        /// give plain numbers without padding, so March becomes "3", and %DAYOFYEAR% has no NOW
        /// form. Tokens not listed are left unchanged.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, System.DateTime dateTime)
        {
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

            // Month and day names follow the current culture, as the dates above do.
            DateTimeFormatInfo mfi = DateTimeFormatInfo.CurrentInfo;
            // GetMonthName expects 1 to 12, which is exactly the range of DateTime.Month.
            text = text.Replace("%MONTHNAME%", mfi.GetMonthName(dateTime.Month).ToString());
            text = text.Replace("%DAYNAME%", mfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", mfi.GetAbbreviatedMonthName(dateTime.Month).ToString());
            text = text.Replace("%ABBREVIATEDDAYNAME%", mfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

	        return(text);
	    }


        /// <summary>
        /// Uses the local clock at the moment of the call as the date to insert.
        /// </summary>
        string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = System.DateTime.Now;
            return (ReplaceWithCommonDateStrings(text, dateTime));
        }



        #endregion
        #region FunctionsConnectedToDb

        /// <summary>
        /// Inserts an active FileLink row pointing at path for the given table, record and
        /// customer, with an empty comment. Returns the new ID as a string, or "" for an empty path
        /// or a SqlException. The path is stored as given; nothing here checks that the file
        /// exists.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return("");
            }

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            string strSQL = "";
            string strNewID = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                // The created and modified values are the same instant.
                DateTime dateModified = System.DateTime.Now;
                DateTime now = dateModified;

                strSQL = "";
                strSQL = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
                strSQL += "VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";

                cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@Path", path ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dr1 = cmd.ExecuteReader();

                if (dr1.HasRows)
                {
                    dr1.Read();

                    strNewID = dr1["IdentityNo"].ToString();
                    // This return inside try still passes through finally, which closes the
                    // connection.
                    return(strNewID);
                }
            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                return("");
            }
            finally
            {
                conn.Close();
            }

            return (strNewID);
        }



        /// <summary>
        /// Maps a display name to its table name. strStandard_TextDocument is handled before the
        /// list search and maps to "TextDocument". Otherwise the first entry of mainDatabaseTable
        /// whose ShowName matches supplies its Name. "" gives "" and an unknown name gives "?".
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if(name == "")
                return("");

            if (name == strStandard_TextDocument)
            {
                return("TextDocument");
            }
            
            int intCounter = -1;
            int i = 0;
            foreach (MainDatabaseTables eachTable in mainDatabaseTable)
            {
                if (eachTable.ShowName == name)
                {
                    intCounter = i;
                    break;
                }
                i++;
            }
            if (intCounter >= 0)
            {
                return(mainDatabaseTable[intCounter].Name);
            }
            else
            {
                return("?");
            }
        }


        /// <summary>
        /// Reverse of GetDatabaseTableFromName: "TextDocument" maps back to
        /// strStandard_TextDocument, and other names map to the ShowName of the first matching
        /// entry. "" gives "" and an unmatched name gives "?".
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if(table == "")
                return("");

            if (table == "TextDocument")
            {
                return(strStandard_TextDocument);
            }
            
            int intCounter = -1;
            int i = 0;

            foreach (MainDatabaseTables eachTable in mainDatabaseTable)
            {
                if (eachTable.Name == table)
                {
                    intCounter = i;
                    break;
                }
                i++;
            }
            if (intCounter >= 0)
            {
                return(mainDatabaseTable[intCounter].ShowName);
            }
            else
            {
                return("?");
            }
        }

        #endregion
        #region General

		/// <summary>
		/// Setup runs on the first Load only; later Load events do nothing.
		/// </summary>
		void FileLink_Load(object sender, EventArgs e)
        {
	        if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }


        private void LoadAtFirstRun()
        {
            // The flag is set before any other step, so setup is not attempted again even if a
            // later step throws.
            boolLoadFinished = true;

            DeclareCommonParameters();
            // Clearing formOpen makes the next Activated event do the full reload.
            formOpen = false;
            LoadFileLinkForm();

            FileLinkResizeForm();

            CheckFormValues(this);
        }


        /// <summary>
        /// Does the full reload only when formOpen is false, i.e. on the first activation after
        /// setup or after CloseForm. Settings, server, connection and user are loaded in that order
        /// before the database check. On failure it shows a message and returns. formOpen is
        /// already true then, so later activations don't retry until the form is closed again.
        /// </summary>
        void FileLink_Activated(object sender, EventArgs e)
        {
            if (formOpen == false)
            {
                fileNotFoundOnDisc = false;
                textBoxMessage.Text = "";
                buttonShowAll.Visible = false;
                textBoxMessage.BackColor = this.BackColor;

                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                bool boolDbAvailable = GetDatabaseFromServer(currentConnectionName);
                if (boolDbAvailable == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }
                bool boolLoadSuccessful = LoadUserSettings(currentUserName, currentUserPassword);
                if (boolLoadSuccessful == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }
                UpdateFileLinks(false);
            }
        }


        /// <summary>
        /// A user close is cancelled, so the form is only hidden; other close reasons are allowed
        /// to proceed. CloseForm runs in both cases, so the layout is saved either way.
        /// </summary>
        void FileLink_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Disable the user from closing the form.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }


        /// <summary>
        /// Resetting formOpen makes the next activation reload settings and refresh the list.
        /// </summary>
        private void CloseForm()
        {
            SaveFileLinkForm();
            formOpen = false;
            this.Visible = false;
        }

        void FileLink_Resize(object sender, EventArgs e)
        {
            FileLinkResizeForm();
        }


        /// <summary>
        /// Refills the list view with active FileLink rows for the current record. For "Customer",
        /// tableID is matched against CustomerID, so links from every table for that customer
        /// appear. Unless showAll is set, links to missing files are left out, and the message and
        /// show-all button report that.
        /// </summary>
        private void UpdateFileLinks(bool showAll)
        {
        	listView.Items.Clear();
        	fileNotFoundOnDisc = false;
        	textBoxMessage.Text = "";

            // With showAll the button is hidden at once; otherwise its visibility is decided after
            // the rows are read.
            if (showAll == true)
            {
                buttonShowAll.Visible = false;
            }


            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);


            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strSQL = "";
                if (tableName == "Customer")
                {
                    // In this query @TableID carries the customer ID, and the @TableName parameter
                    // is added but not used.
                    strSQL = "SELECT TableName,Path,DateCreated FROM FileLink WHERE Active = 'True' AND CustomerID = @TableID";
                }
                else
                {
                    strSQL = "SELECT TableName,Path,DateCreated FROM FileLink WHERE Active = 'True' AND TableName = @TableName AND TableID = @TableID";
                }
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");

                cmd.CommandText = string.Format(strSQL, this.Name);
                conn.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();

                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        string tableNameToShow = "";
                        if (dataReader["TableName"].ToString() == "Bill")
                        {
                            tableNameToShow = strStandard_Bill;
                        }
                        else if (dataReader["TableName"].ToString() == "BillRemind")
                        {
                            tableNameToShow = strStandard_BillRemind;
                        }
                        else if (dataReader["TableName"].ToString() == "CreditBill")
                        {
                            tableNameToShow = strStandard_CreditBill;
                        }
                        else if (dataReader["TableName"].ToString() == "DocumentCustomer")
                        {
                            tableNameToShow = strStandard_DocumentCustomer;
                        }
                        else if (dataReader["TableName"].ToString() == "DocumentAgreement")
                        {
                            tableNameToShow = strStandard_DocumentAgreement;
                        }
                        else if (dataReader["TableName"].ToString() == "DocumentCancel")
                        {
                            tableNameToShow = strStandard_DocumentCancel;
                        }
                        else if (dataReader["TableName"].ToString() == "Offer")
                        {
                            tableNameToShow = strStandard_Offer;
                        }
                        else if (dataReader["TableName"].ToString() == "TextDocument")
                        {
                            tableNameToShow = strStandard_TextDocument;
                        }
                        else
                        {
                            tableNameToShow = "?";
                        }

                        // DateCreated is converted to a string and back in the current culture,
                        // then shown through DateTime.ToString.
                        DateTime time = Convert.ToDateTime(dataReader["DateCreated"].ToString());
                        // The stored path is split into name and folder for separate columns, and
                        // FileLinkAddItem rejoins them with a backslash; "C:\Docs\a.pdf" gives
                        // "a.pdf" and "C:\Docs".
                        FileLinkAddItem(showAll, time.ToString(), tableNameToShow, Path.GetFileName(dataReader["Path"].ToString()), Path.GetDirectoryName(dataReader["Path"].ToString()));
                    }
                }


            }
            catch (SqlException sqlEx)
            {
                SqlExceptionError(sqlEx);
                // After a failure the list stays empty and no missing-file message is shown.
                return;
            }
            finally
            {
                conn.Close();
            }


            // FileLinkAddItem sets this flag whenever it skips a row because the file is missing.
            if (fileNotFoundOnDisc == true)
            {
                buttonShowAll.Visible = true;

                if(selectedLanguage == "en") textBoxMessage.Text = "Not all are shown because they link to files that could not be found.";
                else if (selectedLanguage == "no") textBoxMessage.Text = "Ikke alle vises fordi de lenker til filer som ikke ble funnet.";
                else if (selectedLanguage == "de") textBoxMessage.Text = "Ikke alle vises, fordi de linker til filer, der ikke kunne findes.";
                else if (selectedLanguage == "fi") textBoxMessage.Text = "Kaikki eivät näy, koska ne linkittyvät tiedostoihin, joita ei löytynyt.";
                else textBoxMessage.Text = "Alla visas inte eftersom de länkar till filer som inte kunde hittas.";
            }
        }


		/// <summary>
		/// Adds one row whose columns are date, localized table label, file name and folder. Unless
		/// showAll is set, a missing file is skipped and fileNotFoundOnDisc is set instead.
		/// </summary>
		private void FileLinkAddItem(bool showAll, string date, string tableNameToShow, string fileName, string filePath)
        {
			if(File.Exists(filePath + "\\" + fileName) == false && showAll == false)
			{
				fileNotFoundOnDisc = true;
				return;
			}
			ListViewItem lvi = new ListViewItem();
			lvi.Text = date;
			lvi.SubItems.Add(tableNameToShow);
			lvi.SubItems.Add(fileName);
            lvi.SubItems.Add(filePath);
			listView.Items.Add(lvi);
            if ((lvi as IDisposable) != null)
            {
                (lvi as IDisposable).Dispose();
            }
		}


		/// <summary>
		/// Saves the form's position, size and four column widths to FileLink.frm in formDirectory,
		/// after the header "FileLink". Each value is written as a length-prefixed string, and the
		/// write order defines the file layout. It makes up to maxSaveAttempts attempts with a
		/// pause of timeBetweenSaveLoad between them. Returns true on the first success, or false
		/// after every attempt fails or when maxSaveAttempts is zero or less.
		/// </summary>
		bool SaveFileLinkForm()
		{
			FileStream file = null;

			int i = 0;
		    while (i < maxSaveAttempts)
            {
                try
                {
                    // formDirectory is joined to the name by plain concatenation, so it must end
                    // with a directory separator.
                    file = new FileStream(formDirectory + "FileLink.frm", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(file);
                    writer.Write("FileLink");

                    writer.Write(Location.X.ToString());
					writer.Write(Location.Y.ToString());
					writer.Write(Size.Width.ToString());
					writer.Write(Size.Height.ToString());

                    int listViewColumnWidth1 = columnHeader1.Width;
                    writer.Write(listViewColumnWidth1.ToString());
                    int listViewColumnWidth2 = columnHeader2.Width;
                    writer.Write(listViewColumnWidth2.ToString());
                    int listViewColumnWidth3 = columnHeader3.Width;
                    writer.Write(listViewColumnWidth3.ToString());
                    int listViewColumnWidth4 = columnHeader4.Width;
                    writer.Write(listViewColumnWidth4.ToString());

                    // Close the file
					file.Close();
					return(true);
				}
				catch (Exception)
				{
					try
					{
						// file is still null if the FileStream constructor threw; the empty inner
						// catch absorbs the resulting exception.
						file.Close();
					}
					catch (Exception)
					{
					}
                    // Waiting before the next attempt gives another holder of the file time to
                    // release it.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                i++;
			}
			try
			{
				// Reached only when no attempt succeeded; file may be null, and that exception is
				// absorbed too.
				file.Close();
			}
			catch (Exception)
			{
			}
			return(false);
		}
        #endregion

    }
}
