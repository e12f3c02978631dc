/*
 * Moves files, fee lines and stock figures between the accounts-import form and the SQL database,
 * and runs the form's load, show, hide and layout storage. Each database method gets its
 * connection from ConnectToDatabase with databaseConnection2 and opens it for one command at a
 * time. A SqlException goes to SqlExceptionError, and the connection is closed in finally; failure
 * reaches the caller as "", false, 0 or -1 rather than as an exception. Files are stored in two
 * steps, bytes first and details second, and are read back by id or by name filters and written to
 * disk through SaveFileFromByteArray. The form reads its saved layout on Load and does settings
 * and access setup on the first Activated event, guarded by formOpen; on closing it saves the
 * layout and hides instead of being disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
	public partial class AccountsImport : System.Windows.Forms.Form
	{
        /// <summary>
        /// Copies one active FeePost row, chosen by searchString, onto the bill newBillID as a new
        /// fee line. The new line gets a fresh number from GetNewPostNumber, BillRemindID -1,
        /// BillFee 'False', and the current user and time. It keeps the source's price, VAT,
        /// description and BillDate. The select and the insert run as two separate openings of the
        /// same connection object.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // This connection object is replaced by ConnectToDatabase's result before it is used.
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader sqlDataReader;
            string strInsert = "";
            string strOrderFeeID = strInsert;
            string strTemplateFeeID = strInsert;
            string strPrice = strInsert;
            string strVatText = strInsert;
            string strVatPercent = strInsert;
            string strDescription = strInsert;
            // GetNewPostNumber is called before the select runs, so it also runs when no source
            // row matches and the method returns early.
            string strFeeID = GetNewPostNumber();
            string strBillFee = strInsert;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlInsertCommand = new SqlCommand();
                sqlInsertCommand.Connection = sqlConnection;
                sqlInsertCommand.CommandType = CommandType.Text;
                string strTemp = "";
                // searchString is appended raw after the Active filter, so it must start with "
                // AND ..." and is not parameterised. Only the first matching row is copied.
                strTemp = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText " +
                    "FROM FeePost " +
                    "WHERE FeePost.Active = 'True'" + searchString;
                // The text has no {0} placeholder, so this.Name is not inserted and the text
                // passes through unchanged. A literal brace in searchString would make
                // String.Format throw a FormatException, which the SqlException handler does not
                // catch.
                sqlInsertCommand.CommandText = String.Format(strTemp, this.Name);
                sqlConnection.Open();
                sqlDataReader = sqlInsertCommand.ExecuteReader();
                // HasRows followed by a single Read takes the first row in whatever order the
                // server returns. Any further matching rows are ignored.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    strOrderFeeID = sqlDataReader["OrderFeeID"].ToString();
                    strTemplateFeeID = sqlDataReader["TemplateFeeID"].ToString();
                    strPrice = sqlDataReader["Price"].ToString();
                    strVatText = sqlDataReader["VatText"].ToString();
                    strVatPercent = sqlDataReader["VatPercent"].ToString();
                    strDescription = sqlDataReader["Description"].ToString();
                    // The source's BillDate column is kept in strBillFee and written back to
                    // BillDate below. The new row's BillFee column is always the literal 'False'.
                    strBillFee = sqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // When nothing matches, no fee line is added and the caller is not told.
                    return;
                }
            }
            catch (SqlException exp)
            {
                // The insert is skipped after a select error. The finally block still closes the
                // connection before the return completes.
                SqlExceptionError(exp);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }

            // One timestamp feeds both DateCreated and DateModified, so the two columns hold the
            // same value.
            DateTime dateNow = DateTime.Now;
            try
            {
                SqlCommand sqlInsertCommand = new SqlCommand();
                // The connection closed by the first finally is reused here and reopened before
                // the insert runs.
                sqlInsertCommand.Connection = sqlConnection;
                sqlInsertCommand.CommandType = CommandType.Text;
                string strTemp = "";
                // Active, BillRemindID and BillFee are fixed literals in the statement text. Every
                // value that comes from the source row or the caller goes in as a parameter.
                strTemp = "INSERT INTO [FeePost] " + 
                    "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " + 
                    "VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, " + 
                    "@Number, @Price, @VatText, @VatPercent, " + 
                    "@Description, '" + "False" + "', @BillDate, @DateCreated, " +
                    "@DateModified, @UserCreated, @UserModified)";
                sqlInsertCommand.CommandText = String.Format(strTemp, this.Name);
                // A null bill id is stored as an empty string rather than as a database NULL.
                sqlInsertCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
                sqlInsertCommand.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                sqlInsertCommand.Parameters.AddWithValue("@Number", strFeeID ?? "");
                // Decimal commas are turned into points, so a locale text such as "12,50" reaches
                // SQL as "12.50".
                sqlInsertCommand.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                sqlInsertCommand.Parameters.AddWithValue("@VatText", strVatText);
                // VAT percent gets the same comma-to-point change as the price, so "25,00" is sent
                // as "25.00".
                sqlInsertCommand.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                sqlInsertCommand.Parameters.AddWithValue("@Description", strDescription);
                // The date goes in as the text that the reader's ToString produced, not as a typed
                // date value.
                sqlInsertCommand.Parameters.AddWithValue("@BillDate", strBillFee);
                sqlInsertCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                sqlInsertCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                sqlInsertCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // The reader is never read or closed, so only the insert side effect matters. The
                // connection is closed in finally.
                SqlDataReader sqlDataReader2 = sqlInsertCommand.ExecuteReader();
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Makes every Stock row that is linked to an OrderService hold the negated order amount,
        /// and returns how many rows changed. For example, an amount of 5 with a quantity of 0 sets
        /// the quantity to -5 and counts one row. A quantity already at -5 is skipped by the WHERE
        /// clause and adds nothing to the count.
        /// </summary>
        private int SyncStockWithOrder()
        {
            SqlConnection sqlConnection = new SqlConnection();
            int intStockRows = 0;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strTemp = "";
                // Stock quantity is set to the negative of the order amount for every linked row
                // whose Quantity differs from it. A row already holding the negated amount is left
                // as it is and not counted.
                strTemp = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" +
                    "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                // There is no placeholder in the text, so String.Format returns it unchanged.
                sqlCommand.CommandText = String.Format(strTemp, this.Name);
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // ExecuteNonQuery returns the number of Stock rows the UPDATE changed, and that
                // number feeds both the log check and the return value.
                intStockRows = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                // On a database error the method returns 0, the same value as a run that changed
                // nothing.
                return 0;
            }
            finally
            {
                sqlConnection.Close();
            }

            // A log entry is written only when at least one row changed, and "-1" stands for a
            // change to many rows rather than a single record.
            if (intStockRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            
            return intStockRows;
        }

        /// <summary>
        /// Counts the active rows of a table and returns -1 on a database error. For example, table
        /// "Customer" builds SELECT COUNT (CustomerID) AS 'COUNT' FROM Customer WHERE Active =
        /// 'True'. COUNT of a column leaves out rows where that column is NULL.
        /// </summary>
        private Int64 GetNumberOfActiveRows(string table)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlDataReader sqlReader;
            Int64 intRows = 0;

            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strTemp = "";
                // The table name is spliced into the query, and the table must have a column named
                // <table>ID and an Active column.
                strTemp = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table +
                    " WHERE Active = 'True'";
                sqlCommand.CommandText = String.Format(strTemp, this.Name);
                sqlConnection.Open();
                sqlReader = sqlCommand.ExecuteReader();
                // An aggregate COUNT with no GROUP BY always yields exactly one row, so a
                // successful query always reaches the Read.
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    // The count comes back as text and is parsed into Int64, so a large count is
                    // not cut short.
                    intRows = System.Convert.ToInt64(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                // On a database error -1 is returned, which keeps it apart from a real count of 0.
                return -1;
            }
            finally
            {
                sqlConnection.Close();
            }

            return intRows;
        }

        /// <summary>
        /// Stores the bytes of the file at fullPath in FileTable, tied to a customer and to a table
        /// row, and returns the new FileTableID as text. Any failure returns "". The path is
        /// checked first, then the bytes are inserted and the identity is read, then a second
        /// command fills in the descriptive columns for that id.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // An empty fileNameOnly takes the name from fullPath. A null value throws here before
            // any check.
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            // A directory is reported separately from a missing path. Both show a message and
            // return an empty string, which callers treat as failure.
            if (File.Exists(fullPath) == false)
            {
                if (Directory.Exists(fullPath))
                {
                    string strDirectoryMessage;

                    // Any selectedLanguage value other than the four listed, including an empty
                    // one, gets the message in the last branch.
                    if (selectedLanguage == "en")
                    {
                        strDirectoryMessage = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strDirectoryMessage = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strDirectoryMessage = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strDirectoryMessage = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        strDirectoryMessage = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }

                    MessageBox.Show(strDirectoryMessage,
                        strStandard_Message,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    // No database work happens for a directory, and the caller gets the same "" it
                    // would get for any other failure.
                    return "";
                }
                else
                {
                    string strErrorMessage;

                    if (selectedLanguage == "en")
                    {
                        strErrorMessage = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strErrorMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strErrorMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strErrorMessage = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        strErrorMessage = "'" + fullPath + "' är en ogiltig fil.";
                    }

                    MessageBox.Show(strErrorMessage,
                        strStandard_ErrorMessage,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return "";
                }
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // This stays "" if the batch returns no identity row, and the later update then uses
            // that empty text as its id.
            string strIdentityNo = "";

            try
            {
                SqlCommand sqlInsertCommand = new SqlCommand();
                sqlInsertCommand.Connection = sqlConnection;
                sqlInsertCommand.CommandType = CommandType.Text;
                string strTemp;

                strTemp = "";
                // The file is read on this machine and its bytes are passed as a parameter, so the
                // database server need not reach fullPath. The trailing select returns the new
                // FileTableID in the same batch.
                strTemp = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                sqlInsertCommand.CommandText = strTemp;
                // A size of -1 makes the parameter varbinary(max), and ReadAllBytes loads the
                // whole file into memory. An IOException from reading is not a SqlException, so it
                // leaves this method; the finally block still closes the connection.
                sqlInsertCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
                // A timeout of 0 is set on the shared connection settings before opening, so the
                // setting stays for every later connection made from them.
                databaseConnection2.ConnectTimeOut = 0;
                sqlConnection.Open();

                // @@identity gives the last identity value created in the session, and the
                // trailing select returns it as the batch's single row.
                SqlDataReader sqlReader = sqlInsertCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strIdentityNo = sqlReader["IdentityNo"].ToString();
                }
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }


            try
            {
                SqlCommand sqlUpdateCommand = new SqlCommand();
                // The connection is reused after the first block closes it, and it is opened again
                // below.
                sqlUpdateCommand.Connection = sqlConnection;
                sqlUpdateCommand.CommandType = CommandType.Text;
                DateTime dateTimeNow = DateTime.Now;
                DateTime dateCreated = dateTimeNow;
                string strTemp;

                strTemp = "";
                // The row is created by the bulk insert with only FileBinary set, so this second
                // step fills in the remaining columns. If it fails, the binary row stays behind
                // with none of them set and an empty string is returned.
                strTemp = "UPDATE FileTable SET " +
                    "Active = 'True', " +
                    "CustomerID = @CustomerID" + 
                    ", TableName = @TableName" + 
                    ", TableID = @TableID" +
                    ", FileName = '" + ProperSqlString(fileNameOnly, 100) +
                    "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) +
                    "', Comment = '" + "" +
                    "', DateCreated = @DateCreated" +
                    ", DateModified = @DateModified" +
                    ", UserCreated = @UserCreated, UserModified = @UserModified" +
                    " WHERE FileTableID = @FileTableID";
                sqlUpdateCommand.CommandText = String.Format(strTemp, this.Name);
                sqlUpdateCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlUpdateCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlUpdateCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                sqlUpdateCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow));
                sqlUpdateCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow));
                sqlUpdateCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlUpdateCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // The id is passed as the identity text read from the insert batch.
                sqlUpdateCommand.Parameters.AddWithValue("@FileTableID", strIdentityNo);
                sqlConnection.Open();

                // The identity is returned whatever row count the update reports, including zero.
                int intReturnRows = sqlUpdateCommand.ExecuteNonQuery();
                return strIdentityNo;
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// With no separate file name, the stored name is taken from fullPath by the overload
        /// above.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Looks up an active stored file by its bare name, optionally narrowed to a customer and
        /// to a table row, and writes its bytes to fileName. It returns true only when the file is
        /// written. For example, customerID "12", tableName "" and tableID "7" add only the
        /// customer filter, because the table filter needs both of its values.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool blnReturnValue = true;
            string strTemp;
            string strCustomerID = "";
            string strTableName = "";
            // Customer filtering needs a non-empty customerID, and table filtering needs both
            // tableName and tableID. With no filters, the first active file with that name is
            // taken.
            if (customerID != "")
            {
                strCustomerID = " AND CustomerID = @CustomerID";
            }
            if (tableName != "" && tableID != "")
            {
                strTableName = " AND TableName = @TableName AND TableID = @TableID";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            byte[] tempStorage;
            tempStorage = null;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                strTemp = "";
                strTemp = "SELECT FileBinary FROM FileTable WHERE Active = 'True'"
                    + strCustomerID + strTableName +
                    " AND FileName = @FileName";
                sqlCommand.CommandText = String.Format(strTemp, this.Name);
                // All three filter parameters are always added. SQL Server ignores a parameter
                // that the statement text does not mention.
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the bare file name is matched, while the whole fileName is used as the
                // target path when saving.
                sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    tempStorage = (byte[])sqlReader["FileBinary"];
                }
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                tempStorage = null;
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // A missing row leaves tempStorage null, so SaveFileFromByteArray returns false
            // without writing anything.
            blnReturnValue = false;
            // The target file is written only after the connection is closed. A database error has
            // already returned false before this point.
            if (SaveFileFromByteArray(tempStorage, fileName) == true)
            {
                blnReturnValue = true;
            }
            return blnReturnValue;
        }

        /// <summary>
        /// This overload uses no customer filter and matches by table row and file name only.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a stored file by its FileTableID and writes it to fileName. It returns false,
        /// with nothing written, when the id matches no row or the database fails.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool blnReturnValue = true;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            byte[] tempStorage;
            tempStorage = null;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string strTemp;
                strTemp = "";
                strTemp = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = String.Format(strTemp, this.Name);
                sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
                sqlConnection.Open();
                SqlDataReader sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    tempStorage = (byte[])sqlReader["FileBinary"];
                }
                else
                {
                    DateTime dateEvent = DateTime.Now;
                    // A missing id is logged as an error, not shown to the user. tempStorage stays
                    // null, so the save step below returns false.
                    SaveErrorLogEntry(dateEvent, "Could not select FileBinary from database.", "Error entry.");                    
                }
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                tempStorage = null;
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            blnReturnValue = false;
            if (SaveFileFromByteArray(tempStorage, fileName) == true)
            {
                blnReturnValue = true;
            }
            return blnReturnValue;
        }

        /// <summary>
        /// Writes the whole byte array to fileName and returns true, or logs any exception and
        /// returns false. An empty array that is not null creates an empty file and still returns
        /// true.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            FileStream fileStream;

            // Null means nothing was fetched. FileMode.Create replaces an existing file.
            if (byteArray != null)
            {
                try
                {
                    // Create file for writing
                    fileStream = new FileStream(fileName, System.IO.FileMode.Create);

                    // Writes a block of bytes to this stream using data from
                    // a byte array.
                    fileStream.Write(byteArray, 0, byteArray.Length);

                    // close file stream
                    fileStream.Close();
                    return true;
                }
                catch (Exception exc)
                {
                    DateTime eventDateTime = DateTime.Now;
                    SaveErrorLogEntry(eventDateTime, "Could not create the file fetched from database.", exc.Message);
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Replaces date and time tokens in text with values from dateTime, formatted for the
        /// current culture. Matching is case-sensitive, so "%date%" stays as it is. %MONTH% and
        /// %MONTHNOW% give the month with no leading zero, so March gives "3", and %DAYOFYEAR% runs
        /// from 1 to 366.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // The longer tokens such as %DATENOW% are replaced before their prefixes such as
            // %DATE%. Reversing the order would leave a stray "NOW%" behind.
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
            DateTimeFormatInfo dateInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            // A single DateTime.Now is taken, so every token in one call shows the same moment.
            DateTime dateTimeNow = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTimeNow);
        }

        /// <summary>
        /// Records a path as a FileLink row for a customer and a table row, storing no file
        /// content, and returns the new FileLinkID as text. A database error returns "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path adds no link and returns "". A null path is not caught here.
            if (path == "")
            {
                return "";
            }

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand sqlInsertCommand = new SqlCommand();
                sqlInsertCommand.Connection = sqlConnection;
                sqlInsertCommand.CommandType = CommandType.Text;
                DateTime dateTimeNow = DateTime.Now;
                DateTime dateCreated = dateTimeNow;
                string strTemp;
                strTemp = "";
                strTemp = "INSERT INTO [FileLink] " + 
                    "([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " + 
                    "VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + 
                    "" + "', @DateCreated, " +
                    "@DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                sqlInsertCommand.CommandText = String.Format(strTemp, this.Name);
                sqlInsertCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@Path", path ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTimeNow));
                sqlInsertCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow));
                sqlInsertCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlInsertCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                string strIdentityNo = "";
                SqlDataReader sqlReader = sqlInsertCommand.ExecuteReader();
                if (sqlReader.HasRows)
                {
                    sqlReader.Read();
                    strIdentityNo = sqlReader["IdentityNo"].ToString();
                }
                // Returning from inside try still runs the finally block, which closes the
                // connection.
                return strIdentityNo;
            }
            catch (SqlException exp2)
            {
                SqlExceptionError(exp2);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Turns a table's display name into its database table name by scanning mainDatabaseTable
        /// from the start. If two entries share a ShowName, the first one wins.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }
            else
            {
                // The text-document entry is checked first because it does not appear in
                // mainDatabaseTable.
                if (name == strStandard_TextDocument)
                {
                    return "TextDocument";
                }
                
                for (int intIndex = 0; intIndex < mainDatabaseTable.Length; intIndex++)
                {
                    if (mainDatabaseTable[intIndex].ShowName == name)
                    {
                        return mainDatabaseTable[intIndex].Name;
                    }
                }
                // "?" means the display name was not found. This differs from "", which is
                // returned only for empty input.
                return "?";
            }
        }

        /// <summary>
        /// This is the reverse lookup, from table name to display name, with "TextDocument" handled
        /// before the scan. Unknown names give "?" and empty input gives "".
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
                
                for (int intIndex = 0; intIndex < mainDatabaseTable.Length; intIndex++)
                {
                    if (mainDatabaseTable[intIndex].Name == table)
                    {
                        return mainDatabaseTable[intIndex].ShowName;
                    }
                }
                return "?";
            }
        }

        /// <summary>
        /// Runs these steps in order before the form is first shown. The result of
        /// LoadAccountsImportForm is ignored, so a missing or unreadable layout leaves the
        /// designer's sizes in place.
        /// </summary>
        private void AccountsImport_Load(object sender, System.EventArgs e)
        {
            DeclareCommonParameters();
            LoadAccountsImportForm();
            CheckFormValues(this);
            AccountsImportResizeForm();
            // formOpen is reset after loading so the first Activated event runs the full setup.
            formOpen = false;
        }

        private void AccountsImport_Activated(object sender, System.EventArgs e)
        {
            // blnRunApplication is always true, so the check below simply tests whether formOpen
            // is already true.
            bool blnRunApplication = true;
            // The body runs once per showing. formOpen is set true at once so later activations
            // return early.
            if (formOpen == blnRunApplication)
            {
                return;
            }
            
            formOpen = true;

            LoadFileSettings();
            LoadSettings();
            LoadCurrentServer();
            LoadCurrentConnection();
            LoadCurrentUser();
            // After this early return formOpen stays true, so later activations do not retry the
            // connection until CloseForm resets the flag.
            if (!GetDatabaseFromServer(currentConnectionName))
            {
                NoConnectionToServerMessage();
                return;
            }
            // User settings are loaded with the stored user name and password after the database
            // is chosen, and a failure shows the same no-connection message.
            if (!LoadUserSettings(currentUserName, currentUserPassword))
            {
                NoConnectionToServerMessage();
                return;
            }

            // Without full VerificationSaveNew access the form hides, but ClearForm still runs
            // after.
            if (loggedInUser.VerificationSaveNew != UserAccess.Full)
            {
                NoUserAccessMessage();
                CloseForm();
            }

            // ClearForm runs on every successful first activation, so each showing starts with
            // both lists empty and the start button disabled.
            ClearForm();
        }

        /// <summary>
        /// The close is cancelled only when the user closes the form. For any other close reason it
        /// goes ahead, but CloseForm still saves the layout and hides the form first.
        /// </summary>
        private void AccountsImport_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing is cancelled and the form is only hidden, so the same instance is reused.
            // Layout is saved on each hide.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
            CloseForm();
        }

        private void ClearForm()
        {
            // Emptying both lists and disabling buttonStartImport means an import cannot start
            // until new content is loaded.
            listViewNotImport.Items.Clear();
            listViewImport.Items.Clear();
            buttonStartImport.Enabled = false;
        }

        /// <summary>
        /// Saves the layout, then resets formOpen so that the next Activated event runs the full
        /// setup again, then hides the form.
        /// </summary>
        private void CloseForm()
        {
            SaveAccountsImportForm();
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Writes the window position, size and six column widths to AccountImport.frm in
        /// formDirectory, and returns false once every attempt has failed. BinaryWriter writes each
        /// string with a length prefix, which BinaryReader.ReadString reads back; for example, X =
        /// 120 is stored as the string "120".
        /// </summary>
        private bool SaveAccountsImportForm()
        {
            FileStream fileStream = null;
            int intAttempts = 0;
            // Writes are retried up to maxSaveAttempts times, with a pause between tries.
            while (intAttempts < maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "AccountImport.frm", FileMode.Create);
                    var binaryWriter = new System.IO.BinaryWriter(fileStream);

                    // The field order here must match the reads in LoadAccountsImportForm: a tag,
                    // then X, Y, width, height and six column widths, all written as strings.
                    binaryWriter.Write("AccountImport");
                    binaryWriter.Write(this.Location.X.ToString());
                    binaryWriter.Write(this.Location.Y.ToString());
                    binaryWriter.Write(this.Size.Width.ToString());
                    binaryWriter.Write(this.Size.Height.ToString());
                    binaryWriter.Write(columnHeader1.Width.ToString());
                    binaryWriter.Write(columnHeader2.Width.ToString());
                    binaryWriter.Write(columnHeader3.Width.ToString());
                    binaryWriter.Write(columnHeader4.Width.ToString());
                    binaryWriter.Write(columnHeader5.Width.ToString());
                    binaryWriter.Write(columnHeader6.Width.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // fileStream is still null if the constructor threw, and the empty catch
                        // absorbs the error from closing it.
                        fileStream.Close();
                    }
                    catch { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                intAttempts++;
            }
            try
            {
                // This is one more close after all attempts fail, in case the last stream is still
                // open.
                fileStream.Close();
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Reads the layout written by SaveAccountsImportForm and applies it to the form, returning
        /// true once every field is applied. If an error occurs partway, the values already
        /// assigned stay in effect during the retry pause.
        /// </summary>
        private bool LoadAccountsImportForm()
        {
            FileStream fileStream = null;
            int intAttempts = 0;
            while (intAttempts < maxLoadAttempts)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "AccountImport.frm", FileMode.Open, FileAccess.Read);
                    var binaryReader = new System.IO.BinaryReader(fileStream);

                    // The leading tag string is read and thrown away without being checked.
                    binaryReader.ReadString();
                    // Convert.ToInt16 limits values to −32768..32767, and a larger stored value
                    // throws and is retried.
                    this.Location = new Point(
                        Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    this.Size = new Size(
                        Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    columnHeader1.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader2.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader5.Width = Convert.ToInt16(binaryReader.ReadString());
                    columnHeader6.Width = Convert.ToInt16(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch { }
                    // A missing layout file ends the load at once with the designer defaults.
                    // Other errors are retried up to maxLoadAttempts times.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                intAttempts++;
            }
            return false;
        }

		/// <summary>
		/// Lets the user pick an SIE file and hands its path to ImportFromFile. The filter pairs a
		/// label with a pattern, offering .sie, .se, .si and .kp files or all files. The dialog
		/// title and the all-files label follow selectedLanguage, with the last branch covering any
		/// other value.
		/// </summary>
		private void buttonImport_Click(object sender, System.EventArgs e)
		{
            if (selectedLanguage == "en")
            {
                openFileDialog.Filter = "SIE|*.sie;*.se;*.si;*.kp|All|*.*";
                openFileDialog.Title = "Open SIE-file";
            }
            else if (selectedLanguage == "no")
            {
                openFileDialog.Filter = "SIE|*.sie;*.se;*.si;*.kp|Alle|*.*";
                openFileDialog.Title = "Åpne SIE-fil";
            }
            else if (selectedLanguage == "de")
            {
                openFileDialog.Filter = "SIE|*.sie;*.se;*.si;*.kp|Alle|*.*";
                openFileDialog.Title = "Åbne SIE-fil";
            }
            else if (selectedLanguage == "fi")
            {
                openFileDialog.Filter = "SIE|*.sie;*.se;*.si;*.kp|Kaikki|*.*";
                openFileDialog.Title = "Avaa SIE-tiedosto";
            }
            else
            {
                openFileDialog.Filter = "SIE|*.sie;*.se;*.si;*.kp|Alla|*.*";
                openFileDialog.Title = "Öppna SIE-fil";
            }
            // Only an OK result starts the import. Cancelling the dialog changes nothing.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.ImportFromFile(openFileDialog.FileName);
            }
		}
	}
}
