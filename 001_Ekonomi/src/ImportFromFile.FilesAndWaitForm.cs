/*
 * Moves data between the form and the SQL database, and drives the shared progress window. Each
 * database method gets a connection from ConnectToDatabase(databaseConnection2) and opens it
 * around a single command. It closes the connection in a finally block, and reports SQL failures
 * through SqlExceptionError, returning an empty string, 0, -1 or false instead of throwing. Files
 * travel as byte arrays: InsertFileIntoDatabase stores a file's bytes and then its metadata, while
 * the SelectFileFromDatabase overloads fetch bytes and hand them to SaveFileFromByteArray. The
 * WaitForm methods share the WaitForm instance and this form's cursor, and TryToConnect and
 * SqlConnectionError share the connectionAttempt counter to retry with growing pauses.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Data.SqlClient;

using System.IO;


using System.Threading;

namespace Ekonomi
{
    public partial class ImportFromFile:Form
    {
        #region Methods

        /// <summary>
        /// Reads the first active FeePost row that matches searchString and inserts a copy of it
        /// linked to newBillID. The copy gets BillRemindID -1, BillFee False, a fresh post number
        /// and the current time as its created and modified time. If no row matches, or the select
        /// fails, nothing is inserted. searchString is appended raw after the Active filter, so it
        /// must start with its own " AND ..." clause, for example " AND FeePost.FeePostID = 12".
        /// </summary>
        void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            SqlCommand command, command2;

            SqlDataReader reader2;
            SqlDataReader reader;

            string SQLCommandString, SQLCommandString2;



            string orderFeeID, templateFeeID, number, price,
            vatText, vatPercent, description, billFee, dateString;


            connection = ConnectToDatabase(databaseConnection2);


            orderFeeID = dateString = price = vatText = vatPercent = description = number = templateFeeID = "";
            // The copy's Number column receives a new value from GetNewPostNumber, never the
            // source row's number.
            dateString = GetNewPostNumber();




            string billDate = "";
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                SQLCommandString = "";


                // Only the first returned row is read and there is no ORDER BY, so when
                // searchString matches several rows, the server's row order decides which one is
                // copied.
                SQLCommandString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString +"";

                // String.Format treats braces as format items, so searchString must contain no "{"
                // or "}" or this line throws a FormatException, which the SqlException handler
                // does not catch.
                command.CommandText = String.Format(SQLCommandString, this.Name);

                connection.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();

                    // Each column is turned into text with ToString, so a NULL column becomes an
                    // empty string rather than failing.
                    orderFeeID = reader["OrderFeeID"].ToString();
                    templateFeeID = reader["TemplateFeeID"].ToString();
                    price = reader["Price"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // Nothing matched, so there is nothing to copy. The finally block still closes
                    // the connection before the method leaves.
                    return;
                }
            }

            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }

            finally
            {
                connection.Close();
            }





            // One timestamp feeds both DateCreated and DateModified, so the new row shows them
            // equal.
            DateTime dateCreated = DateTime.Now;

            // CopyFeePostToBill
            try
            {

                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                SQLCommandString = "";

                // Active, BillRemindID and BillFee are fixed literals in the text, and every
                // copied value goes in as a parameter.
                SQLCommandString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                command.CommandText = String.Format( SQLCommandString, this.Name );
                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                command.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                command.Parameters.AddWithValue("@Number", dateString ?? "");
                // Price and VatPercent were read back as text in the current culture, so a decimal
                // comma is turned into a point before the server converts the text, for example
                // 12,50 becomes 12.50.
                command.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatText);
                command.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateCreated));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                connection.Open();
                // The insert runs through ExecuteReader, and nothing is read back from it.
                reader2 = command.ExecuteReader();
            }

            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
            }

            finally
            {
                connection.Close();
            }
        }


        /// <summary>
        /// Sets each Stock.Quantity to the negative of its linked OrderService.Amount and stamps
        /// DateModified and UserModified. The != test limits the update to rows that differ, so the
        /// returned count is the number of rows actually changed. It returns 0 after an SQL error.
        /// Example: with Amount 3, a Quantity of 0 becomes -3 and counts as 1, while a row already
        /// at -3 is skipped.
        /// </summary>
        int SyncStockWithOrder()
        {
            SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            SqlCommand command;

            connection = ConnectToDatabase(databaseConnection2);

            string SQLCommandString;
            int rowsAffected = 0;

            DateTime timeNow = DateTime.Now;


            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                SQLCommandString = "";

                // The UPDATE ... FROM Stock, OrderService form joins the two tables on
                // OrderServiceID, so Stock rows without a matching OrderService are never touched.
                SQLCommandString = "UPDATE Stock SET Stock.Quantity = - " +
                    "OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" +
                    "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                command.CommandText = String.Format( SQLCommandString, this.Name );
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                connection.Open();
                rowsAffected= command.ExecuteNonQuery();
            }

            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return 0;
            }

            finally
            {
                connection.Close();
            }


            if (rowsAffected > 0)
            {
                // A single MultiUpdate log entry with ID -1 stands for all changed Stock rows. It
                // is written only when at least one row changed.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return rowsAffected;
        }

        /// <summary>
        /// Counts the active rows of table. It builds the key column name as the table name plus
        /// "ID", so "Customer" counts CustomerID, and COUNT on a column skips NULLs. The table name
        /// is joined straight into the SQL text, so it must be an existing table with that key
        /// column. It returns -1 after an SQL error, so callers can tell a failure from an empty
        /// table's 0.
        /// </summary>
        long GetNumberOfActiveRows(string table)
        {
            SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            SqlCommand command;
            SqlDataReader reader;

            connection = ConnectToDatabase(databaseConnection2);

            string SQLCommandString;
            long count = 0;

            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                SQLCommandString = "";

                SQLCommandString = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                command.CommandText = String.Format( SQLCommandString, this.Name );
                connection.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    // An aggregate COUNT always yields one row, so this branch is taken whenever
                    // the query runs. Its value is parsed from text into a long.
                    count = Convert.ToInt64(reader["COUNT"].ToString());
                }
                return count;
            }

            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }

            finally
            {
                connection.Close();
            }
        }


        /// <summary>
        /// Stores the file at fullPath in FileTable in two steps. The first step inserts the raw
        /// bytes and reads back the new identity. The second step updates that row with Active,
        /// customer, table link, file name, extension and audit fields. It returns the identity as
        /// text, or an empty string when the path is not an existing file or either step fails. If
        /// only the second step fails, the row from the first step keeps its bytes without the
        /// metadata.
        /// </summary>
        string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // A blank stored name falls back to the name part of the path, so C:\docs\a.pdf is
            // stored as a.pdf.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }


            // A path that names no existing file is rejected before the database is touched. A
            // directory gets a warning and anything else gets an error, worded by
            // selectedLanguage, with the final else branch covering every other language code.
            if (!System.IO.File.Exists(fullPath))
            {
                string errorMessage, errorTitle;
                if (System.IO.Directory.Exists(fullPath))
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                     }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        errorMessage = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }

                    MessageBox.Show(errorMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        errorMessage = "'" + fullPath + "' är en ogiltig fil.";
                    }

                    MessageBox.Show(errorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";

                }
            }


            {
                SqlConnection connection = new System.Data.SqlClient.SqlConnection();
                connection = ConnectToDatabase(databaseConnection2);

                SqlCommand command, command2;
                string SQLCommandString, SQLCommandString2;


                SqlDataReader reader;
                SqlDataReader reader2;


                string FileTableID= "";


                // The connection times out before uploading all...
                databaseConnection2.ConnectTimeOut = 0;


                try
                {
                    command2 = new SqlCommand();
                    command2.Connection = connection;
                    command2.CommandType = CommandType.Text;

                    // The insert and the identity select run as one batch on one connection, so
                    // @@identity reads the identity created by this insert in this session.
                    SQLCommandString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                    command2.CommandText = SQLCommandString;
                    // Size -1 makes the parameter varbinary(max), so the file has no fixed size
                    // limit. The whole file is read into memory at once.
                    command2.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                    connection.Open();
                    reader2 = command2.ExecuteReader();

                    string tempId = "";

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        FileTableID = reader2["IdentityNo"].ToString();
                    }
                }

                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }

                finally
                {
                    connection.Close();
                }


                DateTime timeNow;

                try
                {
                    command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;

                    timeNow = DateTime.Now;

                    DateTime dateCreated = timeNow;

                    SQLCommandString = "";

                    // FileName and FileExtension are written into the SQL text through
                    // ProperSqlString, cut to 100 and 9 characters, while the other values are
                    // parameters. The extension comes from the stored name, for example ".pdf" for
                    // a.pdf.
                    SQLCommandString = "UPDATE FileTable" +
                                                           " SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) +
                                                           "', FileExtension = '" + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";

                    command.CommandText = String.Format( SQLCommandString, this.Name );
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    command.Parameters.AddWithValue("@TableName", tableName ?? "");
                    command.Parameters.AddWithValue("@TableID", tableId ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timeNow));
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@FileTableID", FileTableID);
                    connection.Open();
                    int rowsAffected = command.ExecuteNonQuery();
                }

                catch (System.Data.SqlClient.SqlException ex)
                {
                    SqlExceptionError(ex);
                    return "";
                }

                finally
                {
                    connection.Close();

                }
                

                return FileTableID;
            }
        }



        /// <summary>
        /// Stores the file under the name taken from its own path.
        /// </summary>
        string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        

        /// <summary>
        /// Fetches the bytes of the first active FileTable row with a given name and writes them to
        /// fileName on disk. The customer condition is added only when customerID is not empty. The
        /// table condition is added only when both tableName and tableID are non-empty, and
        /// otherwise any owner or table row matches. It returns true only when a row is found and
        /// the file is written.
        /// </summary>
        bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {

            bool result = true;

            SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            SqlCommand command;
            string SQLCommandString;
            string equalsCustomerID = "";

            SqlDataReader reader;
            byte[] fileDatabaseArray;

            connection = ConnectToDatabase(databaseConnection2);


            string onlyFileName, equalsTableName = "", equalsTableID = "";



            fileDatabaseArray = null;

            // equalsCustomerID is still empty here, so this test is simply whether customerID is
            // non-empty.
            if (customerID != equalsCustomerID)
            {
                equalsCustomerID = " AND CustomerID = @CustomerID";
            }

            if (tableName != "" && tableID != "")
            {
                equalsTableName = " AND TableName = @TableName AND TableID = @TableID";
            }



            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                SQLCommandString = "";




                SQLCommandString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + equalsCustomerID + equalsTableName + " AND FileName = @FileName";

                command.CommandText = String.Format( SQLCommandString, this.Name );
                // All four parameters are always added, even when the text omits their conditions;
                // SQL Server ignores parameters that the statement does not reference.
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the name part of fileName is searched for, so C:\out\a.pdf looks up a.pdf
                // but is written back to C:\out\a.pdf.
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                connection.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();

                    // Only the first matching row is read, so with several files of the same name,
                    // the server's row order decides which one is returned.
                    fileDatabaseArray = (byte[])reader["FileBinary"];
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                fileDatabaseArray = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            // When no row matched, the array is still null, and SaveFileFromByteArray returns
            // false, so a missing file gives false without a message.
            result = false;
            if (SaveFileFromByteArray(fileDatabaseArray, fileName) == true)
            {
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Passing an empty customerID drops the customer condition, so files of any customer can
        /// match.
        /// </summary>
        bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }




        /// <summary>
        /// Fetches the file with the given FileTableID, whether active or not, and writes it to
        /// fileName. A missing row is logged through SaveErrorLogEntry and then yields false,
        /// because the array stays null.
        /// </summary>
        bool SelectFileFromDatabase(string id, string fileName)
        {
            bool result = true;

            SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            SqlCommand command;
            string SQLCommandString;

            SqlDataReader reader;
            byte[] fileDatabaseArray;

            connection = ConnectToDatabase(databaseConnection2);


            fileDatabaseArray = null;

            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                SQLCommandString = "";

                SQLCommandString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                command.CommandText = String.Format( SQLCommandString, this.Name );
                command.Parameters.AddWithValue("@FileTableID", id ?? "");
                connection.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    fileDatabaseArray = (byte[])reader["FileBinary"];

                }
                else
                {
                    DateTime dayAndTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dayAndTimeNow, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                fileDatabaseArray = null;
                return false;
            }
            finally
            {
                connection.Close();

            }

            result = false;
            if (SaveFileFromByteArray(fileDatabaseArray, fileName) == true)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Writes byteArray to fileName, creating the file or overwriting an existing one. It
        /// returns false for a null array, or when writing throws, in which case the exception text
        /// is logged. An empty array still creates an empty file and returns true.
        /// </summary>
        bool SaveFileFromByteArray(byte[] byteArray, string fileName)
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
                catch (Exception ex)
                {
                    DateTime dayAndTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dayAndTimeNow, "Could not create the file fetched from database.", ex.Message);
                }

                return false;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// Replaces placeholder tokens in text with parts of dateTime, formatted by the current
        /// culture. Every token is closed by percent signs, so %DATE% never matches inside
        /// %DATETIME%, and %MONTH% never matches inside %MONTHNAME%. Each NOW form gives the same
        /// value as its plain form. Example for 5 March in a non-leap year: %MONTH% becomes 5, not
        /// 05, and %DAYOFYEAR% becomes 64, which is 31 + 28 + 5.
        /// </summary>
        string ReplaceWithCommonDateStrings(string text, DateTime dateTime) 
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

            // Month and day names come from the current culture, so the same template gives
            // different words under other regional settings.
            System.Globalization.DateTimeFormatInfo mfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", mfi.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", mfi.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", mfi.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", mfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Uses the current local time for every token.
        /// </summary>
        string ReplaceWithCommonDateStrings(string text)
        {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }






        /// <summary>
        /// Inserts an active FileLink row that points at path for the given table row and customer,
        /// and returns its new identity as text. An empty path returns an empty string without
        /// touching the database, and so does an SQL error. The file at path is neither checked nor
        /// read.
        /// </summary>
        string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
                return "";
            }


            SqlConnection connection = new System.Data.SqlClient.SqlConnection();
            SqlCommand command;
            string SQLCommandString;
            SqlDataReader reader2;
            string ID ="";

            connection = ConnectToDatabase(databaseConnection2);


            DateTime timeNow;




            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;

                timeNow = DateTime.Now;

                DateTime dateCreated = timeNow;

                SQLCommandString = "";


                SQLCommandString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";


                command.CommandText = String.Format( SQLCommandString, this.Name );
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@Path", path ?? "");
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timeNow));
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timeNow));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                connection.Open();
                reader2 = command.ExecuteReader();

                if (reader2.HasRows)
                {
                    reader2.Read();
                    ID = reader2["IdentityNo"].ToString();
                }



            }

            catch (System.Data.SqlClient.SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }

            finally
            {
                connection.Close();


            }

            return ID;


        }


        /// <summary>
        /// Maps a display name to its table name by a linear search of mainDatabaseTable. The empty
        /// name and the text-document name are handled first because they are not in that array. An
        /// unmatched name gives "?", which callers can tell apart from the empty result for an
        /// empty name.
        /// </summary>
        string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }
            else if (name == strStandard_TextDocument)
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

        /// <summary>
        /// The reverse lookup of GetDatabaseTableFromName, with the same special cases and the same
        /// "?" for an unknown table.
        /// </summary>
        string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
                return "";
            }
            else if (table == "TextDocument")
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

        #region WaitForm Methods

        /// <summary>
        /// Advances the progress bar and refreshes the window, sleeping before and after the step
        /// so the change can be seen. In normal mode the bar gets increment × 1000 and each sleep
        /// lasts increment ms. When millionBar is true, the bar gets increment as is and each sleep
        /// lasts increment / 1000 ms. Either sleep is clamped to 1..50 ms. Example: 5 in normal
        /// mode adds 5000 with two 5 ms sleeps, and 200000 with millionBar adds 200000 with two 50
        /// ms sleeps.
        /// </summary>
        void WaitFormUpdate(int increment, string text, bool millionBar)
        {
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

            short temp;

            if (!millionBar)
            {
                temp = (short) increment;
            }

            else
            {
                temp = (short) (increment/1000) ;
            }

            // The cast to short wraps values above 32767, which can make them negative and land
            // them here. For example, 40000 becomes -25536 and is clamped to 1 ms.
            if (temp < 1)
            {
                temp = 1;
            }

            else if (temp > 50)
            {
                temp = 50;
            }

            Thread.Sleep(temp);

            if (!millionBar)
            {
                WaitForm.IncrementProgressBar(increment*1000);
            }

            else
            {
                WaitForm.IncrementProgressBar(increment);
            }

            Thread.Sleep(temp);

            // An empty or null text leaves the window's title unchanged.
            if (!string.IsNullOrEmpty(text))
            {
                WaitForm.Text = text;
            }
            WaitForm.Focus();
            WaitForm.Refresh();
            WaitForm.progressBar.Refresh();

        }

        /// <summary>
        /// Uses normal mode, where increment is scaled by 1000 before it reaches the bar.
        /// </summary>
        void WaitFormUpdate(int increment, string text)
        {
            WaitFormUpdate(increment, text, false);
        }

        /// <summary>
        /// Shows the progress window without blocking, with its cancel button visible only when
        /// cancelOption is true, and sets the wait cursor on this form.
        /// </summary>
        void WaitFormShow(bool cancelOption)
        {
            bool confirmedBool = true;

            if (cancelOption == confirmedBool)
            {
                WaitForm.buttonCancel.Visible = true;
            }

            else
            {
                WaitForm.buttonCancel.Visible = false;
            }

            WaitForm.Show();

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
        }

        void WaitFormShow()
        {
            WaitFormShow(false);
        }

        /// <summary>
        /// If the window is already hidden, it only restores the cursor and hides it again, without
        /// resetting the bar. Otherwise it waits about 600 ms in total, adds 1500 to the bar, hides
        /// the window and resets the bar for its next use. Any exception in these steps still hides
        /// the window. A last check hides it again after 500 ms if it is still visible.
        /// </summary>
        void WaitFormHide()
        {
            bool confirmedBool = true;
            try
            {

                this.Cursor = System.Windows.Forms.Cursors.Default;


                if (WaitForm.Visible != confirmedBool)
                {
                    WaitForm.Hide();
                    WaitForm.Visible = false;
                    return;
                }

                Thread.Sleep((int)200);

                WaitForm.Focus();
                WaitForm.Refresh();
                WaitForm.progressBar.Refresh();

                Thread.Sleep((int)100);

                WaitForm.IncrementProgressBar(1500);

                Thread.Sleep((int)100);

                WaitForm.Focus();
                WaitForm.Refresh();
                WaitForm.progressBar.Refresh();

                Thread.Sleep((int)200);


                WaitForm.Hide();
                WaitForm.Visible = false;

                this.Cursor = System.Windows.Forms.Cursors.Default;

                WaitForm.ResetProgressBar();

            }

            catch (Exception)
            {
                WaitForm.Hide();
                WaitForm.Visible = false;


            }

            if (WaitForm.Visible == confirmedBool)
            {
                Thread.Sleep((int)500);
                WaitForm.Hide();
                WaitForm.Visible = false;
            }

        }

        /// <summary>
        /// Pauses with the progress window after failed connection attempt number attempt: 0.5 s
        /// for attempt 0, 2 s for attempts 1 and 2, and 4 s for attempts 3 and 4. From attempt 5
        /// on, it pauses 5 s and then shows an error box titled with the attempt number. A negative
        /// attempt reaches the last branch without pausing and shows an empty message.
        /// </summary>
        void SqlConnectionError(SqlException e, short attempt, bool critical)
        {
            if (attempt == 0)
            {
                WaitFormPause(500, "0: Provar att ansluta till databasen...");
                return;
            }
            else if (attempt == 1 || attempt == 2)
            {
                WaitFormPause(2000, attempt + ": Provar att ansluta till databasen...");
                return;
            }
            else if (attempt == 3 || attempt == 4)
            {
                WaitFormPause(4000, attempt + ": Provar att ansluta till databasen...");
                return;
            }

            else
            {
                string errorMessage = "";
                if (attempt > 4)
                {
                WaitFormPause(5000, attempt + ": Provar att ansluta till databasen...");
                }

                string SQLErrorMessage = e.Message;

                if (attempt > 4)
                {
                // Both messages include e.Number and the server's own message text, and number
                // 4064 selects the longer wording.
                if (e.Number == 4064)
                {
                    errorMessage = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + e.Number +
                              "\n\r\n\rSQL felmeddelande:\n\r\"" + SQLErrorMessage + "\"";
                }
                else
                {
                    errorMessage = "Kunde inte ansluta till databasen." + e.Number +
                                   "\n\r\n\rSQL felmeddelande:\n\r\"" + SQLErrorMessage + "\"";
                }
                }

                MessageBox.Show(errorMessage, attempt.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }

        void SqlExceptionMessage(SqlException e)
        {

        }

        /// <summary>
        /// Runs milliseconds / 10 steps, each adding 5 through WaitFormUpdate (5000 on the bar) and
        /// sleeping 10 ms plus WaitFormUpdate's two 5 ms sleeps. A 500 ms request therefore runs 50
        /// steps of about 20 ms each, roughly one second before WaitFormHide adds its own delay.
        /// </summary>
        void WaitFormPause(int milliseconds, string text)
        {
            int hundretsOfMilliseconds = milliseconds / 10;

            WaitFormShow();
            WaitFormUpdate(1, text);

            if (hundretsOfMilliseconds > 0)
            {
                for (int i = hundretsOfMilliseconds; i > 0; i--)
                {
                    WaitFormUpdate(5, "");
                    Thread.Sleep(10);
                }
            }


            WaitFormHide();
        }

        /// <summary>
        /// Opens connection, retrying while the shared connectionAttempt counter is below
        /// maxConnectionAttempt. Each failure increments the counter, closes the connection and
        /// lets SqlConnectionError pause or report. This method sets the counter back to 0 only on
        /// success, so if it is already at the maximum on entry, no attempt is made and false is
        /// returned.
        /// </summary>
        bool TryToConnect(SqlConnection connection, bool critical)
        {
            while (connectionAttempt < maxConnectionAttempt)
            {
                try
                {
                    connection.Open();
                    connectionAttempt = 0;
                    return true;
                }

                catch (SqlException e)
                {
                    connectionAttempt++;

                    try
                    {
                        // Closing after a failed open is wrapped so that a second SQL error cannot
                        // escape the retry loop.
                        connection.Close();
                    }

                    catch (SqlException)
                    {
                    }

                    SqlConnectionError(e, connectionAttempt, critical);


                }
            }
            return false;
        }

        void WaitFormTopMost(bool topMost)
        {
        }

        /// <summary>
        /// Refreshes the label at once, so the new text shows even while the UI thread is busy.
        /// </summary>
        void WaitFormUpdateText(string text)
        {
            WaitForm.label.Text = text;
            WaitForm.label.Refresh();
        }

        /// <summary>
        /// Uses WaitForm as the owner of the modal box, so the box belongs to the progress window
        /// rather than to this form.
        /// </summary>
        DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
        {
            return MessageBox.Show(WaitForm, message, title, button, icon);
        }

        #endregion

        /// <summary>
        /// Maps a list type to a short code, for example CustomerOrderFee gives "OF". Any other
        /// type, including null, gives "ERR".
        /// </summary>
        string GetListViewFileName(string type)
        {
            if (type == "Customer")
            {
                return "C";
            }

            else if (type == "TemplateService")
            {
                return "TS";
            }

            else if (type == "TemplateFee")
            {
                return "TF";
            }

            else if (type == "TemplateServiceAgreement")
            {
                return "TA";
            }

            else if (type == "CustomerOrderService")
            {
                return "OS";
            }

            else if (type == "CustomerOrderFee")
            {
                return "OF";
            }

            else if (type == "CustomerOrderServiceAgreement")
            {
                return "OA";
            }

            else 
            {
                return "ERR";
            }
        }

        #endregion
    }
}
