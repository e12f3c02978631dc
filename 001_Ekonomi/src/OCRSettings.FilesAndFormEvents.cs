/*
 * Holds the OCR settings form's shared database helpers and its open, close and layout handling.
 * Each database helper gets a connection from ConnectToDatabase(databaseConnection2), runs one
 * command, and closes the connection in a finally block. SqlException goes to SqlExceptionError,
 * and the helper then returns a sentinel such as "", 0, -1 or false. Files are stored in two
 * steps: the binary is inserted into FileTable and its identity read back, then a second UPDATE
 * fills in that row's metadata. Files are read back by writing the bytes to disk through
 * SaveFileFromByteArray. Load initialises the form once, Activated reconnects once per showing,
 * and closing hides the form after saving the profile and the OCRSet.frm layout that
 * LoadOCRSettingsForm reads back.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using BarcodeLib;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{	
	public partial class OCRSettings : System.Windows.Forms.Form
	{
        //Common functions

        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection2 = new SqlConnection();
            String sql;

            // Copies the first active FeePost row matched by searchString into a new FeePost row
            // for the bill newBillID. searchString is appended directly after "WHERE
            // FeePost.Active = 'True'", so it must begin with its own connector, for example " AND
            // FeePost.BillID = 5". The source row is read with one connection session, and the
            // insert is done after that session has closed.
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string fromOrderFeeID = "";
            string fromTemplateFeeID = "";
            string fromPrice = "";
            string fromVatText = "";
            string fromVatPercent = "";
            string fromDescription = "";
            // The post number is requested before the lookup, so it is fetched even when no source
            // row exists and the method returns early.
            string newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {                
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sql = "";
                sql = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                myCommand.CommandText = string.Format(sql, this.Name);

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader(); 
                // Only the first row is read. If searchString matches several fee posts, only one
                // of them is copied.
                if (myReader.HasRows == true)
                {
                    myReader.Read();

                    // Every column is taken as text through ToString, so a NULL column becomes an
                    // empty string in the copy.
                    fromOrderFeeID = myReader["OrderFeeID"].ToString();
                    fromTemplateFeeID = myReader["TemplateFeeID"].ToString();
                    fromPrice = myReader["Price"].ToString();
                    fromVatText = myReader["VatText"].ToString();
                    fromVatPercent = myReader["VatPercent"].ToString();
                    fromDescription = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                                       
                }
                else
                {
                    // No matching row means nothing is inserted. The finally block still closes
                    // the connection before the method returns.
                    return;
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return;
            }
            finally
            {
                myConnection.Close();
            }


            // One timestamp serves as both the created and the modified time of the copy, so the
            // two columns start out equal.
            System.DateTime dateNow = System.DateTime.Now;            
            try
            {                
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sql = "";
                // The copy is always active, gets BillRemindID '-1' and BillFee 'False', and keeps
                // the source's OrderFeeID, TemplateFeeID, price, VAT and BillDate. Only the bill,
                // the post number and the audit fields change.
                sql = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                "'True', " + //Active
                "@BillID, " + //BillID
                "'-1', " + //BillRemindID
                "@OrderFeeID, " + //OrderFeeID
                "@TemplateFeeID, " + //TemplateFeeID
                "@Number, " + //Number
                "@Price, " + //Price
                "@VatText, " + //VatText
                "@VatPercent, " + //VatPercent
                "@Description, " + //Description
                "'False', " + //BillFee
                "@BillDate, " + //BillDate
                "@DateCreated, " + //DateCreated
                "@DateModified, " + //DateModified
                "@UserCreated, " + //UserCreated
                "@UserModified)"; //UserModified               
                myCommand.CommandText = string.Format(sql, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderFeeID", fromOrderFeeID);
                myCommand.Parameters.AddWithValue("@TemplateFeeID", fromTemplateFeeID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Price and VatPercent were turned into text with the current culture. Under a
                // culture with a decimal comma, 12.5 reads back as "12,5", and the replace gives
                // "12.5" so the server can convert it to a number.
                myCommand.Parameters.AddWithValue("@Price", fromPrice.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", fromVatText);
                myCommand.Parameters.AddWithValue("@VatPercent", fromVatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", fromDescription);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();
                // ExecuteReader runs the INSERT, and no rows are read back. Because the method
                // returns nothing, callers cannot tell whether the insert succeeded; a SQL error
                // only shows through SqlExceptionError.
                SqlDataReader myReader = myCommand.ExecuteReader();   
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
            }
            finally
            {
                myConnection.Close();
            }
                     
               
         }



        private int SyncStockWithOrder()
        {
            SqlConnection myConnection2 = new SqlConnection();
            String sql;

            // Sets each Stock row that has an OrderService to minus that order line's Amount. For
            // example, Amount 3 gives Quantity -3. It returns how many stock rows changed, or 0 on
            // a SQL error.
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            int syncCount = 0;
            System.DateTime dateNow = System.DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sql = "";
                // The Quantity != -Amount filter limits the update to rows that are out of step.
                // That makes the affected-row count equal the number of rows actually corrected,
                // and rows already in step keep their DateModified.
                sql = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" +
                "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                myCommand.CommandText = string.Format(sql, this.Name);
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();
                syncCount = myCommand.ExecuteNonQuery();
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            // One MultiUpdate log entry with id "-1" covers the whole batch, and it is written
            // only when at least one row changed.
            if (syncCount > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return syncCount;
        }

        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection myConnection2 = new SqlConnection();
            String sql;

            // Counts the active rows of a table by counting its "<table>ID" column. For example,
            // "Customer" gives COUNT([CustomerID]) FROM [Customer]. This relies on every table
            // having a key column named that way.
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            long count = 0;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                sql = "";
                // Both the column name and the table name go through QuoteSqlIdentifier, so each
                // is sent as one bracketed identifier.
                sql = "SELECT COUNT (" + QuoteSqlIdentifier(table + "ID") + ") AS 'COUNT' FROM " + QuoteSqlIdentifier(table) + " WHERE Active = 'True'";
                myCommand.CommandText = string.Format(sql, this.Name);

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();
                    
                    // An aggregate COUNT with no GROUP BY always returns exactly one row, so
                    // HasRows is true whenever the query succeeds.
                    count = Convert.ToInt64(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                // -1 marks a SQL error, so callers can tell a failure apart from a table with 0
                // active rows.
                return -1;
            }
            finally
            {
                myConnection.Close();
            }

            return count;
        }

        private static string QuoteSqlIdentifier(string name)
        {
            // Wraps the name in square brackets and doubles any closing bracket so it cannot end
            // the identifier early. For example, "a]b" becomes "[a]]b]", and null becomes "[]".
            return "[" + (name ?? "").Replace("]", "]]") + "]";
        }


        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Stores a file in FileTable and returns the new FileTableID as text, or "" on any
            // failure. A blank display name is taken from the path, so "C:\docs\x.pdf" is stored
            // as "x.pdf".
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // A path that is not an existing file is rejected before any database work. A
            // directory gets a warning and any other path gets an error. The language codes en,
            // no, de and fi pick their own text, and any other code gets the last branch.
            if (File.Exists(fullPath) == false)
            {
                if (Directory.Exists(fullPath))
                {
                    string strMessage = "";
                    if (selectedLanguage == "en")
                    {
                        strMessage = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        strMessage = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
                    }
                    MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    string strMessage = "";
                    if (selectedLanguage == "en")
                    {
                        strMessage = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {                        
                        strMessage = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    MessageBox.Show(strMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // Rejected paths return "", the same value as a database failure, so callers only
                // see that no id was produced.
                return "";
            }

            SqlConnection myConnection2 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string newID = "";
            databaseConnection2.ConnectTimeOut = 0; //For large uploads to the database

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string sql = "";
                // Step one inserts only the binary. The same batch selects @@identity, so the new
                // row's id comes back through the reader. Until step two runs, the row has no
                // Active flag, owner or name.
                sql = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                myCommand.CommandText = sql;
                // A size of -1 declares varbinary(max). The whole file is read into memory and
                // sent as one parameter value.
                myCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();

                    newID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                // If the binary insert fails, the method stops here, and no metadata update is
                // attempted.
                return "";
            }
            finally
            {
                myConnection.Close();
            }


            try
            {                
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                System.DateTime dateNow = DateTime.Now;
                DateTime setTime = dateNow;
                string sql = "";
                // Step two fills in the row created above, keyed by newID. The name and extension
                // go through ProperSqlString with limits 100 and 9. Path.GetExtension keeps the
                // dot, so "x.pdf" gives ".pdf". Comment is always set empty.
                sql = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" +
                ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" +
                ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" +
                "" + "', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified" +
                " WHERE FileTableID = @FileTableID";
                myCommand.CommandText = string.Format(sql, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(setTime));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(setTime));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@FileTableID", newID);

                myConnection.Open();
                int success = myCommand.ExecuteNonQuery();
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                // If the metadata update fails, the method returns "". The binary row from step
                // one stays in FileTable without the metadata this step would have set.
                return "";
            }
            finally
            {
                myConnection.Close();
            }            

            return newID;
        }

        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            // Same as the full overload, with the stored name always taken from the path.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // Finds an active FileTable row by file name and writes its bytes to fileName. It
            // returns true only when a row was found and the file was written.
            bool returnValue = true;
            SqlConnection myConnection2 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            byte[] bytes = null;
            bool result = false;            

            try
            {                
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string sql = "";
                string extraStringForCustomerID = "";
                string extraStringForTableIDAndTableName = "";
                // An empty customerID drops the customer filter. Any other value, including null,
                // adds the filter with the value bound as a parameter.
                if (customerID != "")
                {
                    extraStringForCustomerID = " AND CustomerID = @CustomerID";
                    myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }
                // The table filter is added only when both the name and the id are non-empty. If
                // only one is given, both are ignored and the search is wider.
                if (tableName != "" & tableID != "")
                {
                    extraStringForTableIDAndTableName = " AND TableName = @TableName AND TableID = @TableID";
                    myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                    myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                }
                // The optional filters are joined in a fixed order. Their parameters were added
                // above, so the command text and its parameters always agree.
                sql = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + extraStringForCustomerID + extraStringForTableIDAndTableName + " AND FileName = @FileName";
                myCommand.CommandText = string.Format(sql, this.Name);
                // Only the file-name part of fileName is matched, so fileName can be a full
                // destination path. For example, "C:\tmp\x.pdf" matches the stored name "x.pdf"
                // and is written back to "C:\tmp\x.pdf".
                myCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    // Only the first matching row is used. If several active files share a name
                    // under the same filters, which one comes back depends on the server.
                    myReader.Read();

                    bytes = (Byte[])myReader["FileBinary"];
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                bytes = null;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            result = false;
            // When no row matched, bytes is still null, so SaveFileFromByteArray returns false and
            // the result is false.
            if (SaveFileFromByteArray(bytes, fileName) == returnValue) result = true;

            return result;
        }

        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            // Same search without a customer filter.
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Fetches a file by its FileTableID alone and writes it to fileName. Unlike the
            // name-based search, it does not check the Active flag.
            bool returnValue = true;
            SqlConnection myConnection2 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            byte[] bytes = null;
            bool result = false;

            try
            {                
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string sql = "";
                sql = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                myCommand.CommandText = string.Format(sql, this.Name);
                myCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();

                    bytes = (Byte[])myReader["FileBinary"];
                }
                else
                {
                    DateTime dateTimeNow = DateTime.Now;
                    // A missing id is written to the error log. The null bytes then make the
                    // method return false.
                    SaveErrorLogEntry(dateTimeNow, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                bytes = null;
                return false;
            }
            finally
            {
                myConnection.Close();
            }

            result = false;
            if (SaveFileFromByteArray(bytes, fileName) == returnValue) result = true;            

            return result;
        }


        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            // A null array returns false without logging. A failure while writing is logged and
            // also returns false, so the caller only sees the flag.
            if (byteArray != null)
            {
                try
                {
                    // FileMode.Create overwrites an existing file at the same path with the
                    // fetched bytes.
                    FileStream fs = new FileStream(fileName, FileMode.Create);
                    fs.Write(byteArray, 0, byteArray.Length);
                    fs.Close();
                    return true;
                }
                catch (Exception ex)
                {

                    DateTime dateTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dateTimeNow, "Could not create the file fetched from database.", ex.Message);
                    return false;
                }
                
            }
            else
            {

                return false;
            }
        }

        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            //International strings
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());            
            // Replaces %…% date tokens in text using the given time and the current culture's
            // formats. Tokens are case-sensitive. Each ends in a percent sign, so no token is part
            // of another, and the order of replacement does not matter.
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());            
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Month numbers are not zero-padded. In the third month %MONTHNOW% becomes "3", not
            // "03".
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            //Deprecated strings
            text = text.Replace("%DATE%", dateTime.ToShortDateString());            
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());            
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            // The older token names map to the same values as the NOW tokens above.
            text = text.Replace("%MONTH%", dateTime.Month.ToString());

            //Others strings
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());            
            // Month and day names come from the current culture, so the same template gives text
            // in whatever language the machine is set to.
            DateTimeFormatInfo mfi = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", mfi.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", mfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", mfi.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", mfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            // Fills in date tokens with the current local time.
            DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }


        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // Records a link to a file path rather than storing the file's content. It returns the
            // new FileLink id, or "" when the path is empty or the insert fails.
            if (path == "")
            {
                return "";
            }

            SqlConnection myConnection2 = new SqlConnection();
            String sql;

            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            string newID = "";

            try
            {
                SqlCommand myCommand = new SqlCommand();

                myCommand.Connection = myConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                //Write sql command
                System.DateTime loginTime = System.DateTime.Now;
                DateTime setTime = loginTime;
                sql = "";
                // The batch ends with "select @@identity", so the new link's id is read back from
                // the same command.
                sql = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                "'True', " +
                "@CustomerID, " +
                "@TableName, " +
                "@TableID, " +
                "@Path, " +
                "'', " +
                "@DateCreated, " +
                "@DateModified, " +
                "@UserCreated, " +
                "@UserModified); select @@identity as IdentityNo";
                myCommand.CommandText = string.Format(sql, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.Parameters.AddWithValue("@Path", path ?? "");
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(setTime));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(setTime));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows == true)
                {
                    myReader.Read();

                    newID = myReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            return newID;
        }

        private string GetDatabaseTableFromName(string name)
        {
            //Check if Text Document
            if (name == "")
            {
                return "";
            }
            if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }

            //Check database tables
            int i = 0;
            for (i = 0; i < mainDatabaseTable.Length; ++i)
            {
                if (mainDatabaseTable[i].ShowName == name)
                {
                    return mainDatabaseTable[i].Name;
                }
            }

            return "?";
        }

        private string GetNameForDatabaseTable(string table)
        {
            //Check if Text Document
            if (table == "")
            {
                return "";
            }
            else if (table == "TextDocument")
            {
                return strStandard_TextDocument;
            }

            //Check database tables            
            for (int i = 0; i < mainDatabaseTable.Length; ++i)
            {
                if (mainDatabaseTable[i].Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
            }

            return "?";
        }

        //Form Initialization and translation-------------------------------

		private void OCRSettings_Load(object sender, System.EventArgs e)
		{
            // Load can run again if the form is re-shown. The flag makes first-run setup happen
            // only once for the life of the form.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
		}
        
        private void LoadAtFirstRun()
        {
            // The flag is set first, so even if a later step throws, setup is not repeated.
            boolLoadFinished = true;

            DeclareCommonParameters();

            this.formOpen = false;
            this.newString = "--Ny--";
            this.currentProfile = "";
            // The combo's index follows this array: index 0 is Luhn and index 1 is modulus 11.
            strModulus = new string[2];
            strModulus[0] = "Modulus 10 (Luhn)";
            strModulus[1] = "Modulus 11";
            comboBoxModulus.Items.Add(strModulus[0]);
            comboBoxModulus.Items.Add(strModulus[1]);
            this.enterString = "";
            strFillPosition = new string[4];
            strFillPosition[0] = "";
            strFillPosition[1] = "";
            strFillPosition[2] = "";
            strFillPosition[3] = "";
            if (selectedLanguage == "en")
            {
                strFillPosition[0] = "at the end";
                strFillPosition[1] = "in the beginning";
                strFillPosition[2] = "between first and second";
                strFillPosition[3] = "between the second and third";
            }
            else if (selectedLanguage == "no")
            {
                strFillPosition[0] = "på slutten";
                strFillPosition[1] = "i begynnelsen";
                strFillPosition[2] = "mellom første og andre";
                strFillPosition[3] = "mellom den andre og tredje";
            }
            else if (selectedLanguage == "de")
            {
                strFillPosition[0] = "i slutningen";
                strFillPosition[1] = "i begyndelsen";
                strFillPosition[2] = "mellem første og anden";
                strFillPosition[3] = "mellem andet og tredje";
            }
            else if (selectedLanguage == "fi")
            {
                strFillPosition[0] = "lopussa";
                strFillPosition[1] = "alussa";
                strFillPosition[2] = "ensimmäisen ja toisen välillä";
                strFillPosition[3] = "toisen ja kolmannen välillä";
            }
            else
            {
                strFillPosition[0] = "på slutet";
                strFillPosition[1] = "i början";
                strFillPosition[2] = "mellan första och andra";
                strFillPosition[3] = "mellan andra och tredje";
            }
            comboBoxFillPosition.Items.Add(strFillPosition[0]);
            comboBoxFillPosition.Items.Add(strFillPosition[1]);
            // The number combos get an empty item and then "1" to "3", so an item's index equals
            // the number it shows, and index 0 means none.
            comboBoxCustomerNumber.Items.Add("");
            comboBoxBillNumber.Items.Add("");
            comboBoxOrganisationNumber.Items.Add("");
            // The do-while adds 1, 2 and 3, then stops when i reaches 4.
            short i = 1;
            do
            {
                comboBoxCustomerNumber.Items.Add(i.ToString());
                comboBoxBillNumber.Items.Add(i.ToString());
                comboBoxOrganisationNumber.Items.Add(i.ToString());
                i = System.Convert.ToInt16(i + 1);
            } while (i < 4);

            // Controls are reset before the saved layout is applied. The form is then resized and
            // its values checked against that layout.
            ClearForm();
            LoadOCRSettingsForm();
            OCRSettingsResizeForm();
            CheckFormValues(this);
        }        
     
		private void ClearForm()
		{
            // Returns the form to its no-profile state. Every option is unchecked, the length
            // fields go back to 5 and are disabled, and the profile group is locked until a
            // profile is chosen.
            short numberLength = 5;
                   
			this.currentProfile = "";
			textBoxName.Text = "";			
			listViewCompany.Items.Clear();
			listViewCurrency.Items.Clear();
			checkBoxCustomerNumber.Checked = false;
			checkBoxBillNumber.Checked = false;
			checkBoxOrganisationNumber.Checked = false;
			checkBoxCustomerNumberLength.Checked = false;
			checkBoxBillNumberLength.Checked = false;
			checkBoxOrganisationNumberLength.Checked = false;			
			checkBoxCustomerNumberLength.Enabled = false;
			checkBoxBillNumberLength.Enabled = false;
			checkBoxOrganisationNumberLength.Enabled = false;			
			numericUpDownCustomerNumberLength.Value = numberLength;
			numericUpDownBillNumberLength.Value = numberLength;
			numericUpDownOrganisationNumberLength.Value = numberLength;
			numericUpDownCustomerNumberLength.Enabled = false;
			numericUpDownBillNumberLength.Enabled = false;
			numericUpDownOrganisationNumberLength.Enabled = false;			
			textBoxFill.Text = "";
			checkBoxCheckLength.Checked = false;
			checkBoxCheckModulus.Checked = false;
			comboBoxCustomerNumber.Enabled = false;
			comboBoxBillNumber.Enabled = false;
			comboBoxOrganisationNumber.Enabled = false;
			comboBoxModulus.Enabled = false;
			groupBoxProfile.Enabled = false;
        }

        private void OCRSettings_Activated(object sender, System.EventArgs e)
        {
            // Activated fires every time the form gets focus. formOpen limits the reconnect to
            // once per showing, and CloseForm clears it again.
            bool trueBoolean = true;
            if (formOpen != trueBoolean)
            {
                this.formOpen = true;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // Server, connection and user settings are loaded first because the database
                // lookup and the user check use them. On failure the method returns with formOpen
                // still true, so later activations do not retry until the form has been closed.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                //user
                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }                

                // The profile list and company list are filled only after the connection and the
                // user are confirmed.
                ClearForm();
                UpdateList();
                UpdateCompanyList();
            }
        }
		
		private void OCRSettings_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// A close by the user is cancelled, so the form is only hidden and keeps its state.
			// Closes for other reasons go ahead. CloseForm runs in both cases.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
        }

        private void CloseForm()
        {            
            // The current profile is saved before the window layout. Clearing formOpen lets the
            // next Activated reload everything.
            SaveProfile();
            SaveOCRSettingsForm();

            this.formOpen = false;
            this.Visible = false;
        }

        //Form settings
        private bool SaveOCRSettingsForm()
        {
            // Writes the window layout to OCRSet.frm as strings: a header, X, Y, width, height and
            // the column width. A failed attempt, such as a locked file, waits timeBetweenSaveLoad
            // and is tried again, up to maxSaveAttempts times. It returns false if every attempt
            // fails.
            System.IO.FileStream fileStream = null;
            int i = 0;

            while (i < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any earlier layout file instead of appending to it.
                    fileStream = new System.IO.FileStream(formDirectory + "OCRSet.frm", System.IO.FileMode.Create);
                    System.IO.BinaryWriter writer = new System.IO.BinaryWriter(fileStream);
                    writer.Write("OCRSet");

                    writer.Write((Location.X).ToString());
                    writer.Write((Location.Y).ToString());
                    writer.Write((Size.Width).ToString());
                    writer.Write((Size.Height).ToString());
                    writer.Write((columnHeader1.Width).ToString());

                    // Closing the stream flushes the written values to disk before success is
                    // reported.
                    fileStream.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is null if the constructor failed. The empty catch absorbs
                        // that case as well as a close failure.
                        fileStream.Close();
                    }
                    catch (Exception exc)
                    {
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                i = i + 1;
            }

            try
            {
                fileStream.Close();
            }
            catch (Exception exc)
            {
            }
            

            return false;
        }

        private bool LoadOCRSettingsForm()
        {            
            // Reads OCRSet.frm in the same order SaveOCRSettingsForm writes it. The header string
            // is read and not checked.
            System.IO.FileStream fileStream = null;
            int i = 0;

            while (i < maxLoadAttempts)
            {
                try
                {
                    // FileAccess.Read lets the file be opened for reading even when it is
                    // read-only.
                    fileStream = new System.IO.FileStream(formDirectory + "OCRSet.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader reader = new System.IO.BinaryReader(fileStream);

                    string toString = reader.ReadString();

                    // Each value is parsed with Convert.ToInt16. Text that is not a number, or a
                    // number outside -32768 to 32767, throws and leads to a retry.
                    Point pointLocation = new Point(System.Convert.ToInt16(reader.ReadString()), System.Convert.ToInt16(reader.ReadString()));
                    this.Location = pointLocation;
                    // The size is built from a Point whose X is the width and whose Y is the
                    // height.
                    Point sizePoint = new Point(System.Convert.ToInt16(reader.ReadString()), System.Convert.ToInt16(reader.ReadString()));
                    Size formSize = new Size(sizePoint);
                    this.Size = formSize;
                    columnHeader1.Width = System.Convert.ToInt16(reader.ReadString());

                    fileStream.Close();                    

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception exc)
                    {
                    }

                    // A missing layout file returns at once with no retries, and the form keeps
                    // its designer size and position. Other errors wait and are retried up to
                    // maxLoadAttempts times.
                    if (ex is System.IO.FileNotFoundException)
                    {
                        return false;
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                i = i + 1;
            }

            return false;
        }
    }
}
