/*
 * Stores files as binary rows and link rows in the database, writes them back to disk, copies fee
 * posts onto a bill, realigns stock quantities with order amounts, and runs SQL Server backups
 * while keeping a BackupLog of positions within each backup file. Every database method builds its
 * own connection from databaseConnection2 through ConnectToDatabase, opens it only around each
 * command and closes it in a finally block, so a method with several steps reopens the same
 * connection object once per step. SQL errors go to SqlExceptionError, and the method then returns
 * an empty, zero, -1 or false result instead of throwing. Several operations take two steps: a row
 * is inserted and its identity read back with @@identity, then a second statement fills in the
 * rest, and a failure between the steps leaves the first row in place.
 */
namespace Ekonomi {
    using BarcodeLib;
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Windows.Forms;

    public partial class DatabaseBackup : Form {
            /// <summary>
            /// Copies the first active FeePost row that matches searchString into a new active
            /// FeePost row attached to newBillID, keeping order, template, price, VAT, description
            /// and bill date. searchString is appended right after the Active test, so it must
            /// begin with its own connector such as " AND ...". When nothing matches, the method
            /// returns without inserting.
            /// </summary>
            private void CopyFeePostToBill(string searchString, string newBillID)
    {
               System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            string noConnection = "";
            string ocField = noConnection;
            string tcField = noConnection;
            string piField = noConnection;
            string vtField = noConnection;
            string vpField = noConnection;
            string dsField = noConnection;

            // The new post number is requested before the source row is read, so a number is taken
            // even when no row matches and nothing is inserted.
            string noPostNumber = this.GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";
                sqlStatement = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText " +
                    "FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // String.Format replaces {0} with this.Name; the statement has no placeholder of
                // its own, so it passes through unchanged as long as searchString contains no
                // braces.
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first row the reader returns is copied; with several matches the rest
                // are ignored, and without an ORDER BY the server decides which row comes first.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();

                    //Get posts from the post table used to create invoice
                    ocField = sqlDataReader["OrderFeeID"].ToString();
                    tcField = sqlDataReader["TemplateFeeID"].ToString();
                    piField = sqlDataReader["Price"].ToString();
                    vtField = sqlDataReader["VatText"].ToString();
                    vpField = sqlDataReader["VatPercent"].ToString();
                    dsField = sqlDataReader["Description"].ToString();
                    billDate = sqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // Returning from inside the try still runs the finally, so the connection is
                    // closed on this path too.
                    return;
                }
            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                // The connection must be closed here because the insert below calls Open on the
                // same object again, and Open on a connection that is already open throws. Closing
                // it also ends the reader.
                nonActivatedSqlConnection.Close();
            }

            DateTime serverTime = DateTime.Now;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";
                // The copy gets BillRemindID -1 and BillFee False as fixed values, the same local
                // time in DateCreated and DateModified, and a new post number instead of the
                // source's.
                sqlStatement = "INSERT INTO [FeePost] " +
                    "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number], " +
                    "[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('" +
                    "True', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, " +
                    "@Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, '" +
                    this.ConvertToSqlDateTime(serverTime) + "', '" + this.ConvertToSqlDateTime(serverTime) + "', " +
                    "@UserCreated, @UserModified)";
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderFeeID", ocField);
                sqlCommand.Parameters.AddWithValue("@TemplateFeeID", tcField);
                sqlCommand.Parameters.AddWithValue("@Number", noPostNumber ?? "");
                // Decimal columns were turned into text with the current culture, so a comma
                // separator is swapped for a point: a price read as "125,50" is sent as "125.50".
                sqlCommand.Parameters.AddWithValue("@Price", piField.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vtField);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vpField.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", dsField);
                // BillDate goes back as the text produced by ToString above, sent as a string
                // parameter, which leaves the conversion to a date to the server.
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");

                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                // ExecuteReader runs the INSERT; nothing is read back, and the reader ends when
                // the finally closes the connection.
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
            }

            catch (SqlException sqlEx)
            {
                // An insert error is reported but not passed on; this void method gives the caller
                // no sign of whether the copy was made.
                this.SqlExceptionError(sqlEx);
            }

            finally
            {
                nonActivatedSqlConnection.Close();
            }
        }
        /// <summary>
        /// Sets every Stock.Quantity to the negative of the Amount of the OrderService row it
        /// points to, touching only rows whose quantity differs, and returns how many rows changed.
        /// Example: an order line with Amount 4 and a stock Quantity of -3 becomes -4 and counts as
        /// 1; running it again with nothing changed returns 0.
        /// </summary>
        private int SyncStockWithOrder()
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            int updatedRows = 0;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";

                DateTime serverTime = DateTime.Now;
                //Saving values to database
                sqlStatement = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" +  this.ConvertToSqlDateTime(serverTime) + "', UserModified = @UserModified" + 
                    "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                // ExecuteNonQuery returns the number of rows the UPDATE changed; because the WHERE
                // clause skips rows that already match, only real corrections are counted.
                updatedRows = sqlCommand.ExecuteNonQuery();

            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                // A SQL error yields 0, the same value as having nothing to correct, so callers
                // cannot tell the two apart.
                return 0;
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            // A single MultiUpdate log entry with row id "-1" covers the whole batch, and it is
            // written only when at least one row changed.
            if (updatedRows > 0)
            {
                //Update successfull, write to log
                this.InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return updatedRows;
        }

        /// <summary>
        /// Counts the active rows of a table by counting its key column, whose name is the table
        /// name followed by "ID": "FileTable" counts FileTableID in FileTable. Returns -1 on a SQL
        /// error, which keeps it distinct from a real count of 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            long numberOfRows = 0;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";

                // table goes straight into the statement text and also gives the key column name,
                // so it must be an exact table name whose key follows the NameID pattern and which
                // has an Active column.
                sqlStatement = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    //Get values of the row
                    sqlDataReader.Read();
                    // COUNT without GROUP BY always returns one row, so HasRows is true even for
                    // an empty table, and the value read is then 0.
                    numberOfRows = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
                }

            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                return -1;
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            return numberOfRows;
        }

        /*
	     *	Inserts the existing file into the database.
         *	customerID:	The id of a customer or '' if none.
         *	tableName:	The name of the table where there is a reference with the file.
         *	tableId:	The id in the tableName-table where there is a reference with the file.
	     *	fullPath:	The path to the file to add.
	     *
	     *	Return:		The ID of the newly created row, else an empty string.
	     */
        string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Adds a file from disk to FileTable and returns its new FileTableID as a string, or
            // "" on any failure. fileNameOnly is the name stored for the file. When it is blank it
            // becomes the last segment of fullPath, so "C:\docs\offer.pdf" is stored as
            // "offer.pdf". Trim is called on it, so it must not be null.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = System.IO.Path.GetFileName(fullPath);
            }
            //Check if filename exist
            if (!System.IO.File.Exists(fullPath))
            {
                // A path that does not name an existing file is rejected before the database is
                // touched: a directory gets a warning, anything else gets an error, each in the
                // language chosen by selectedLanguage.
                if (System.IO.Directory.Exists(fullPath))
                {

                    // Language codes are matched exactly; any code other than the four checked
                    // here falls through to the final branch.
                    if (selectedLanguage == "en")
                    {
                        MessageBox.Show("'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (selectedLanguage == "no")
                    {
                        MessageBox.Show("'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (selectedLanguage == "de")
                    {
                        MessageBox.Show("'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (selectedLanguage == "fi")
                    {
                        MessageBox.Show("'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.", strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // Both rejection paths return "", the same value a database failure gives, so
                    // callers see one failure result.
                    return "";
                }

                if (selectedLanguage == "en")
                {
                    MessageBox.Show("'" + fullPath + "' is an invalid file.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (selectedLanguage == "no")
                {
                    MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (selectedLanguage == "de")
                {
                    MessageBox.Show("'" + fullPath + "' er en ugyldig fil.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else if (selectedLanguage == "fi")
                {
                    MessageBox.Show("'" + fullPath + "' on virheellinen tiedosto.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("'" + fullPath + "' är en ogiltig fil.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return "";
            }

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);



            /******************************************************************
             * Add file to FileTable
             */
            string fileId = "";
            // ConnectTimeOut is set to 0 on the shared databaseConnection2 object and is not
            // restored here, so it stays 0 on that object for every later method that uses it.
            databaseConnection2.ConnectTimeOut = 0;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";

                //Saving values to database
                sqlStatement = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlCommand.CommandText = sqlStatement;
                // The whole file is read into memory and sent as one VarBinary parameter; size -1
                // maps to varbinary(max), so the column does not cap the file size. An I/O error
                // while reading is not a SqlException and is not handled by the catch below.
                sqlCommand.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);

                // The batch inserts a row holding only the binary, and its second statement
                // returns the identity just generated as IdentityNo, which becomes the new id.
                nonActivatedSqlConnection.Open();

                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                string fileNoString = "";
                if (sqlDataReader.HasRows)
                {
                    //Get values
                    sqlDataReader.Read();
                    // If the batch returns no row, fileId stays "", and that empty value is what
                    // the method returns.
                    fileId = sqlDataReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
               nonActivatedSqlConnection.Close();
            }

            /******************************************************************
             * Update other field
             */

            try
            {
                // The second step fills in the metadata of the row created above. If it fails, the
                // binary row stays in the table without this metadata and without the Active flag
                // this step sets, and "" is returned.
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;


                DateTime serverTime = DateTime.Now;
                DateTime serverTime2 = serverTime;

                string sqlStatement = "";

                //Saving values to database
                sqlStatement = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" +
                    this.ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + this.ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" +
                    "', DateCreated = '" + this.ConvertToSqlDateTime(serverTime) + "', DateModified = '" + this.ConvertToSqlDateTime(serverTime) +
                    "', UserCreated = @UserCreated, UserModified = @UserModified " +
                    "WHERE FileTableID = '" + fileId + "'";
                // Customer, table reference and users go in as parameters, while the file name and
                // extension are embedded after passing through ProperSqlString with the limits 100
                // and 9. The extension comes from fileNameOnly rather than fullPath and keeps its
                // dot: "offer.pdf" stores ".pdf", and a name without a dot stores "".
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                int rowsAffected = sqlCommand.ExecuteNonQuery();

            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                return "";
            }

            finally
            {
               nonActivatedSqlConnection.Close();
            }

            // The result is the identity text read in the first step, for example "57", and
            // callers use it as the file's key.
            return fileId;
        }
        /// <summary>
        /// This overload always takes the stored name from fullPath.
        /// </summary>
        string InsertFileIntoDatabase(String customerID, String tableName, String tableId, String fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /*
         *	Selects the file in the database.
         *	customerID:	The id of a customer or '' if none.
         *	tableName:	The name of the table where there is a reference with the file.
         *	tableId:	The id in the tableName-table where there is a reference with the file.
         *
         *	Return:		True if successful, else false.
         */
        bool SelectFileFromDatabase(String customerID, String tableName, String tableID, String fileName)
        {
            // Writes the stored bytes to the path fileName. The bytes come from the first active
            // file whose FileName equals the last segment of fileName, optionally narrowed by
            // customer and by table reference. Only the name part is compared, so fileName can be
            // a full target path: "C:\temp\offer.pdf" looks up "offer.pdf" and writes into
            // C:\temp.
            bool returnValue = true;
            String especialSearchString = "";

            // The customer filter is added for any customerID other than "", including null, which
            // then compares CustomerID with "". The table filter needs both tableName and tableID
            // to differ from ""; if only one of them does, neither is used.
            if (customerID != "")
            {
                especialSearchString = " AND CustomerID = @CustomerID";
            }
            if (tableName != "" && tableID != "")
            {
                especialSearchString += " AND TableName = @TableName AND TableID = @TableID";
            }

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            byte[] tempByteArray = null;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";
                sqlStatement = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + especialSearchString +
                    " AND FileName = @FileName";
                // All four parameters are always supplied, and the server ignores those the
                // statement text does not reference.
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@FileName", System.IO.Path.GetFileName(fileName) ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // With several matches only the first is used, and no ORDER BY decides which one
                // that is. With no match the array stays null.
                if (sqlDataReader.HasRows)
                {
                    //Get values of the row
                    sqlDataReader.Read();
                    tempByteArray = (byte[])sqlDataReader["FileBinary"];
                }
            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                // Setting null here makes SaveFileFromByteArray return false, so no file is
                // written after an error.
                tempByteArray = null;    //Do not create file
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            //Save file
            returnValue = false;
            // The file is written only after the connection has been closed. A null array, from no
            // match or from an error, gives false and no file.
            if (this.SaveFileFromByteArray(tempByteArray, fileName) == true)
            {
                returnValue = true;
            }

            return returnValue;
        }
        /// <summary>
        /// Same lookup as above, without the customer filter.
        /// </summary>
        bool SelectFileFromDatabase(String tableName, String tableId, String fileName)
        {
            return this.SelectFileFromDatabase("", tableName, tableId, fileName);
        }
        /*
         *	Selects tht file in the database.
         *	id:			The id of a file.
         *
         *	Return:		True if successful, else false.
         */
        bool SelectFileFromDatabase(String id, String fileName)
        {
            // Writes the bytes of the FileTable row whose FileTableID is id to fileName, whether
            // or not that row is active. A missing row is recorded in the error log and gives
            // false; a SQL error returns false before any file is attempted.
            bool returnValue = true;

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            byte[] tempByteArray = null;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";

                sqlStatement = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                // id is sent as text, in the same form InsertFileIntoDatabase returns.
                sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    //Get values of the row
                    sqlDataReader.Read();
                    tempByteArray = (byte[])sqlDataReader["FileBinary"];
                }
                else
                {
                    DateTime serverTime = DateTime.Now;
                    this.SaveErrorLogEntry(serverTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);

                tempByteArray = null;    //Do not create file

                return false;
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            returnValue = false;
            if (this.SaveFileFromByteArray(tempByteArray, fileName) == true)
            {
                returnValue = true;
            }

            return returnValue;
        }
        /*
         *	Creates a file from the content of byteArray.
         *	byteArray:	The byte array to be saved as a file.
         *	fileName:	The full filename to create.
         *
         *	Return:		True if successfull, else false.
         */
        bool SaveFileFromByteArray(byte[] byteArray, String fileName)
        {
            // A null array returns false without logging. Otherwise FileMode.Create makes the file
            // or truncates an existing one before writing, and an empty array gives a zero-length
            // file and true. Any exception, such as a missing directory or a locked file, is
            // written to the error log and returns false.
            if (byteArray != null)
            {
                try
                {
                    System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
                    fs.Write(byteArray, 0, byteArray.Length);
                    fs.Close();

                    return true;
                }
                catch (Exception e)
                {
                    DateTime serverTime = DateTime.Now;
                    this.SaveErrorLogEntry(serverTime, "Could not create the file fetched from database.", e.Message);
 
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /*
         *	Replaces the sequence %DATENOW% in the text with todays date.
         *	text:		The text value to be checked and converted.
         *	dateTime:	The date time to use when replacing.
         *	
         *	Return:		The converted string.
         */
        String ReplaceWithCommonDateStrings(String text, DateTime dateTime)
        {
            // Replaces date tokens in text with values from dateTime, using the current culture
            // for formats and names. Each NOW token and its plain twin (%DATENOW% and %DATE%,
            // %YEARNOW% and %YEAR%, and so on) give the same output, both taken from dateTime
            // rather than the clock. Replace is ordinal and case-sensitive, so "%date%" is left
            // alone. Each token is a complete %NAME% form, and none appears inside another, so the
            // order of the replacements does not change the result.
            text = text.Replace("%DATENOW%",                
                dateTime.ToShortDateString());              

            text = text.Replace("%DATETIMENOW%",            
                dateTime.ToString());                       

            text = text.Replace("%LONGDATENOW%",            
                dateTime.ToLongDateString());               

            text = text.Replace("%LONGTIMENOW%",            
                dateTime.ToLongTimeString());               

            text = text.Replace("%SHORTTIMENOW%",           
                dateTime.ToShortTimeString());              

            // Numbers are not padded: month 3 gives "3", and %DAYOFYEAR% on the 32nd day of the
            // year gives "32".
            text = text.Replace("%YEARNOW%",                
                (dateTime.Year).ToString());                

            text = text.Replace("%MONTHNOW%",               
                (dateTime.Month).ToString());               

            text = text.Replace("%DATE%",                   
                dateTime.ToShortDateString());              

            text = text.Replace("%DATETIME%",               
                dateTime.ToString());                       

            text = text.Replace("%LONGDATE%",               
                dateTime.ToLongDateString());               
            
            text = text.Replace("%LONGTIME%",               
                dateTime.ToLongTimeString());               

            text = text.Replace("%SHORTTIME%",              
                dateTime.ToShortTimeString());              

            text = text.Replace("%YEAR%",                   
                (dateTime.Year).ToString());                

            text = text.Replace("%MONTH%",                  
                (dateTime.Month).ToString());               

            text = text.Replace("%DAYOFYEAR%",              
                (dateTime.DayOfYear).ToString());           

            //Names
            DateTimeFormatInfo formatInfo = DateTimeFormatInfo.CurrentInfo;

            // Month and day names come from DateTimeFormatInfo.CurrentInfo, so they follow the
            // same current culture as the date and time formats above.
            text = text.Replace("%MONTHNAME%",              
                formatInfo.GetMonthName(dateTime.Month));   

            text = text.Replace("%DAYNAME%",                
                formatInfo.GetDayName(dateTime.DayOfWeek)); 

            text = text.Replace("%ABBREVIATEDMONTHNAME%",      
                formatInfo.GetAbbreviatedMonthName(dateTime.Month));

            text = text.Replace("%ABBREVIATEDDAYNAME%",     
                 formatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }
        /// <summary>
        /// This overload uses the local clock time at the moment of the call.
        /// </summary>
        String ReplaceWithCommonDateStrings(String text)
        {
            DateTime serverTime = DateTime.Now;

            return this.ReplaceWithCommonDateStrings(text, serverTime);
        }
        string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns "" without any database call; a null path passes this check
            // and is stored as "".
            if (path == "")
            {
                return "";
            }

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            string insertId = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;


                DateTime serverTime = DateTime.Now;

                DateTime serverTime2 = serverTime;


                // Inserts an active FileLink row that stores path as text and ties it to
                // tableName, tableID and customerID, with an empty comment and the same local time
                // in both date columns. The batch returns the new identity, which becomes the
                // method's result.
                string sqlStatement = "";

                //Saving values to database
                sqlStatement = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                    "True', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" +
                    this.ConvertToSqlDateTime(serverTime) + "', '" + this.ConvertToSqlDateTime(serverTime) + "', @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    //Get values
                    sqlDataReader.Read();
                    // insertId stays "" if no identity row comes back; a SQL error also gives "".
                    insertId = sqlDataReader["IdentityNo"].ToString();

                }

            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                return "";
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            return insertId;
        }
        /*
         *	Gets the database table in the MainDatabaseTable-array of the name.
         *	name:		The name to compare.
         *	
         *	Return:		The database table name.
         */
        string GetDatabaseTableFromName(string name)
        {
            //Check if empty
            if (name == "")
            {
                // Turns a display name into its table name through mainDatabaseTable. "" maps to
                // "", and strStandard_TextDocument maps to "TextDocument" before the array is
                // searched. The first entry whose ShowName matches wins, and an unknown name gives
                // "?". GetNameForDatabaseTable does the reverse mapping.
                return "";
            }

            if (name == this.strStandard_TextDocument)
            {
                return "TextDocument";
            }

            for (int i = 0; i < this.mainDatabaseTable.Length; i++)
            {
                if (this.mainDatabaseTable[i].ShowName == name)
                {
                    return this.mainDatabaseTable[i].Name;
                }
            }

            return "?";
        }
        /*
         *	Gets the name for the database table in the MainDatabaseTable-array of the table.
         *	table:		The table to compare.
         *	
         *	Return:		The name of the database table.
         */
        string GetNameForDatabaseTable(string table)
        {
            //Check if empty
            if (table == "")
            {
                // Reverse of GetDatabaseTableFromName: maps a table name to its display name, with
                // the same "" result for "", the same TextDocument special case, and "?" when no
                // entry's Name matches.
                return "";
            }

            if (table == "TextDocument")
            {
                return this.strStandard_TextDocument;
            }

            for (int i = 0; i < this.mainDatabaseTable.Length; i++)
            {
                if (this.mainDatabaseTable[i].Name == table)
                {
                    return this.mainDatabaseTable[i].ShowName;
                }
            }

            return "?";
        }
        /// <summary>
        /// Backs up databaseName to the disk file fileName and records the run in BackupLog, where
        /// each file keeps a Position counter for the backup sets written into it. format starts
        /// the file over at position 1; otherwise the next position after the highest active one is
        /// used. A full backup marks the file's earlier differential entries as Deactivated, and
        /// manualFile runs are copy-only and not logged. A SQL error at any step ends the method,
        /// so a failed backup leaves no log row.
        /// </summary>
        void BackupDatabase(String databaseName, String name, String fileName, bool format, bool differential, bool manualFile, bool copyOnly, short retainDays)
        {

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            int position = 1;
            string tempString;

            // With a SQL login and no database name, the login's default database from
            // GetDefaultDatabase is used. With Windows authentication or no user name, the empty
            // name is passed on unchanged.
            if ((databaseName == "") && (this.databaseConnection2.Username != "") && this.databaseConnection2.WindowsAuthentication == false)
            {
                //SQL Server with possible no access to database-level, get default databasedatabase
                databaseName = this.GetDefaultDatabase();
            }

            /******************************************************************
             * Check format
             */
            if (format == true)
            {
                // FORMAT overwrites the backup media in the file, so every BackupLog entry for
                // that file is set inactive, and position stays 1.
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = nonActivatedSqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    sqlStatement = "UPDATE BackupLog SET Active = 'False'  WHERE FileName = @FileName";
                    sqlCommand.Parameters.AddWithValue("@FileName", fileName ?? "");
                    sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                    nonActivatedSqlConnection.Open();
                    int affectedRows = sqlCommand.ExecuteNonQuery();

                }
                catch (SqlException sqlEx)
                {
                    this.SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    nonActivatedSqlConnection.Close();
                }
            } //(format == true)
            else
            {

                /******************************************************************
                 * Check position
                 */
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = nonActivatedSqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    string sqlStatement = "";
                    // The next position is one past the highest active Position logged for this
                    // file: logged positions 1, 2 and 3 give 4.
                    sqlStatement = "SELECT MAX (Position) AS 'MaxValue' FROM BackupLog WHERE Active = 'True' AND FileName = @FileName";
                    sqlCommand.Parameters.AddWithValue("@FileName", fileName ?? "");
                    sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                    nonActivatedSqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        //Get values
                        sqlDataReader.Read();
	 
                        // Convert to Position, Convert strings.
                        try
                        {
                            // For a file with no active entries, MAX yields NULL, which reads as
                            // "" and makes Convert.ToInt32 throw; the empty catch then leaves
                            // position at 1.
                            position = Convert.ToInt32(sqlDataReader["MaxValue"].ToString());
                            position = position + 1;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
                catch (SqlException sqlEx)
                {
                    this.SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    nonActivatedSqlConnection.Close();
                }

            } //(format == false)

            /******************************************************************
             * Perform backup
             */
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                tempString = "";
                // Position 1 means no active set is logged for the file, so FORMAT is used and
                // differential is forced off. The first set in a file is therefore always full,
                // and this forced value also decides the type logged below.
                if ((format == true) || (position == 1))
                {
                    tempString = "FORMAT,";
                    differential = false;
                }
                else if (differential == true)
                {
                    tempString = "DIFFERENTIAL,";
                }

                // Before a full backup, the file's active differential entries (Type 1, the value
                // logged for differential runs below) are flagged Deactivated. This happens before
                // BACKUP runs, so the flags remain even if the backup then fails. The command is
                // closed in its own finally before the backup command reopens the same connection.
                if (differential == false)
                {
                    /******************************************************************
                     * Check active logs and 'Deactivate'
                     */
                    try
                    {
                        SqlCommand sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = nonActivatedSqlConnection;
                        sqlCommand2.CommandType = CommandType.Text;

                        string sqlStatement = "";
                        sqlStatement = "UPDATE BackupLog SET Deactivated = 'True' WHERE Active = 'True' AND Deactivated = 'False' AND Type = '" + "1" + "' AND FileName = @FileName";
                        sqlCommand2.Parameters.AddWithValue("@FileName", fileName ?? "");
                        sqlCommand2.CommandText = String.Format(sqlStatement, this.Name);

                        nonActivatedSqlConnection.Open();
                        int affectedRows = sqlCommand2.ExecuteNonQuery();

                    }
                    catch (SqlException sqlEx)
                    {
                        this.SqlExceptionError(sqlEx);
                        return;
                    }
                    finally
                    {
                        nonActivatedSqlConnection.Close();
                    }
                }

                // Each option ends with a comma so that the MEDIANAME and NAME clauses complete
                // the list: format with retainDays 7 and copyOnly gives "WITH FORMAT,RETAINDAYS =
                // 7,COPY_ONLY, MEDIANAME = ...". A retainDays of 0 or less adds nothing.
                if (retainDays > 0)
                {
                    tempString += "RETAINDAYS = " + retainDays + ",";
                }

                // A manual file is always written COPY_ONLY, whatever copyOnly says, so it does
                // not become the base for later differential backups.
                if (copyOnly == true || manualFile == true)
                {
                    tempString += "COPY_ONLY,";
                }

                string sqlStatement2 = "";
                // BACKUP DATABASE accepts variables for the database name, the disk path and the
                // backup set name, so all three are passed as parameters; only the option list is
                // built as text.
                sqlStatement2 = " BACKUP DATABASE @DatabaseName TO DISK = @FileName WITH " + tempString + " MEDIANAME = 'EconExact', NAME = @Name;";
                sqlCommand.Parameters.AddWithValue("@DatabaseName", databaseName ?? "");
                sqlCommand.Parameters.AddWithValue("@FileName", fileName ?? "");
                sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement2, this.Name);

                nonActivatedSqlConnection.Open();
                int returnValue = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
                return;
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            /******************************************************************
             * Change type of backup
             */
            short backupType;
            // Full runs are logged as backupType 0 and differential runs as 1. Because FORMAT
            // cleared differential above, a formatted or first backup is always logged as 0.
            if (differential == false)
            {
                backupType = 0;
            }
            else
            {
                backupType = 1;
            }

            /******************************************************************
             * Create log entry
             */
            if (manualFile == false)
            {
                // Manual-file backups are not logged, so they never count toward positions and are
                // never deactivated along with the rest of the file.
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = nonActivatedSqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    DateTime serverTime = DateTime.Now;
                    DateTime serverTime2 = serverTime;

                    // Position and type go in as literal text, while the file name, set name and
                    // user go in as parameters. Only DateCreated and UserCreated are set here, not
                    // the Modified columns.
                    string sqlStatement = "";
                    //Saving values to database
                    sqlStatement = "INSERT INTO [BackupLog] ([Active],[FileName],[Position],[Type],[Name],[Deactivated],[DateCreated],[UserCreated]) VALUES('" +
                        "True', @FileName, '" + position + "', '" + backupType + "', @Name, '" + "False', '" +
                        this.ConvertToSqlDateTime(serverTime) + "', @UserCreated); select @@identity as IdentityNo";
                    sqlCommand.Parameters.AddWithValue("@FileName", fileName ?? "");
                    sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                    nonActivatedSqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        //Get values
                        sqlDataReader.Read();
                    }

                }
                catch (SqlException sqlEx)
                {
                    this.SqlExceptionError(sqlEx);
                    return;
                }
                finally
                {
                    nonActivatedSqlConnection.Close();
                }
            }
        }
        /// <summary>
        /// Reads the default database of the SQL login named in databaseConnection2.Username from
        /// sys.server_principals. Returns "" when the login is not found, when the column is NULL,
        /// or on a SQL error, and BackupDatabase then passes that empty name on.
        /// </summary>
        string GetDefaultDatabase()
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            SqlConnection nonActivatedSqlConnection = this.ConnectToDatabase(this.databaseConnection2);

            string defaultDatabaseName = "";

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = nonActivatedSqlConnection;
                sqlCommand.CommandType = CommandType.Text;

                string sqlStatement = "";
                sqlStatement = "SELECT default_database_name FROM sys.server_principals WHERE name = @Name";
                sqlCommand.Parameters.AddWithValue("@Name", databaseConnection2.Username ?? "");
                sqlCommand.CommandText = String.Format(sqlStatement, this.Name);

                nonActivatedSqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    //Get values of the row
                    sqlDataReader.Read();
                    defaultDatabaseName = sqlDataReader["default_database_name"].ToString();
                }
            }
            catch (SqlException sqlEx)
            {
                this.SqlExceptionError(sqlEx);
            }
            finally
            {
                nonActivatedSqlConnection.Close();
            }

            return defaultDatabaseName;
        }
    }
}
