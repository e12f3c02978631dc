/*
 * Handles the data access and window wiring for the email list form. It copies fee post rows onto
 * a new bill, resets stock quantities from order services, counts active rows, stores files as
 * binary rows and writes them back to disk, records file links, fills date placeholders in text,
 * maps table names to display names, and runs the first load and the email view's OK and To
 * buttons. Each database method builds its connection with ConnectToDatabase(databaseConnection2),
 * opens it just before running its command and closes it in a finally block, so no connection
 * stays open between calls. A SqlException goes to SqlExceptionError, and the method then returns
 * a fixed value (empty string, 0, -1 or false) in place of its result; other exceptions are not
 * caught there. Storing a file takes two steps: insert the bytes and read back the new identity,
 * then update that row with its metadata. Reading a file fetches the bytes and passes them to
 * SaveFileFromByteArray.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Data.Sql;

namespace Ekonomi
{
    public partial class EmailList
    {
        /// <summary>
        /// Copies the first active FeePost row matched by searchString into a new active FeePost
        /// row tied to newBillID. It runs in two phases on one connection object: read and close,
        /// then insert and close. searchString is appended right after "Active = 'True'", so it
        /// must start with its own clause, for example " AND FeePost.FeePostID = '7'". If no row
        /// matches or the read raises a SqlException, the method returns before any insert.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string queryString;
            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // The post number is fetched before the lookup, so it is taken even on the paths where
            // no row is found and nothing is inserted.
            string number = GetNewPostNumber();

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                queryString = "";
                queryString = "" +
                    "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText" +
                    " " +
                    "FROM FeePost " +
                    "WHERE FeePost.Active = 'True'" +
                    searchString;

                // String.Format treats braces in the text as format items. The query therefore
                // must hold no stray '{' or '}', which also applies to anything in searchString.
                // With no {0} in the text, Name does not change the query.
                command.CommandText = String.Format(
                    queryString,
                    Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                // Only the first matching row is read, and any further matches are ignored. Each
                // column is turned into text with ToString, and these strings are what the insert
                // sends back.
                if (reader.HasRows)
                {
                    reader.Read();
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
                    // Returning from inside the try still runs the finally block, so the
                    // connection is closed on this path too.
                    return;
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return;
            }
            finally
            {
                connection.Close();
            }

            // One timestamp feeds both DateCreated and DateModified, so a new row starts with
            // equal values in the two columns.
            DateTime insertNow2 = DateTime.Now;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                queryString = "";
                // The new row always gets BillRemindID '-1' and BillFee 'False'. Only the fee
                // fields and BillDate come from the source row; the bill link, number, dates and users are new.
                queryString = "" +
                    "INSERT INTO [FeePost] " +
                    "([Active]," +
                    "[BillID]," +
                    "[BillRemindID]," +
                    "[OrderFeeID]," +
                    "[TemplateFeeID]," +
                    "[Number]," +
                    "[Price]," +
                    "[VatText]," +
                    "[VatPercent]," +
                    "[Description]," +
                    "[BillFee]," +
                    "[BillDate]," +
                    "[DateCreated]," +
                    "[DateModified]," +
                    "[UserCreated]," +
                    "[UserModified])" +
                    " " +
                    "VALUES" +
                    "('" +
                    "True" +
                    "', " +
                    "@BillID, " +
                    "'-1', " +
                    "@OrderFeeID, " +
                    "@TemplateFeeID, " +
                    "@Number, " +
                    "@Price, " +
                    "@VatText, " +
                    "@VatPercent, " +
                    "@Description, " +
                    "'False', " +	// BillFee
                    "@BillDate, " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified)";
                command.CommandText = String.Format(
                    queryString,
                    Name);
                // A null ID or number is replaced by an empty string, so AddWithValue always gets
                // a string value.
                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                command.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                command.Parameters.AddWithValue("@Number", number ?? "");
                // Price was read back through ToString, which follows the current culture. A
                // comma-decimal culture turns 12.5 into "12,5", and the replace gives "12.5" for
                // the server to convert. VatPercent is handled the same way below.
                command.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatText);
                command.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                // BillDate is sent back as the text that ToString produced on read, in the current
                // culture's date format.
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(insertNow2) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(insertNow2) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
            }
            finally
            {
                connection.Close();
            }
        }


        /// <summary>
        /// Sets each Stock row linked to an OrderService row to the negative of that service's
        /// Amount; for example, Amount 5 gives Quantity -5. The "!=" condition limits the update to
        /// rows that differ. numberOfRows therefore counts only rows that really changed, and a
        /// table that already matches returns 0 and writes no log entry. A SqlException also
        /// returns 0, so callers cannot tell that case apart from "nothing to change".
        /// </summary>
        private int SyncStockWithOrder()
        {
            // Recalculates the stock based on order service

            SqlConnection databaseConnection = new SqlConnection();

            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            int numberOfRows = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                string queryString = "";
                DateTime insertNow = DateTime.Now;
                // "FROM Stock, OrderService" with the WHERE condition is SQL Server's UPDATE ...
                // FROM join. Each Stock row takes its value from the OrderService row that has the
                // same OrderServiceID.
                queryString = "" +
                    "UPDATE Stock " +
                    "SET Stock.Quantity = - OrderService.Amount, " +
                        "DateModified = @DateModified, " +
                        "UserModified = @UserModified  " +
                    "FROM Stock, OrderService " +
                    "WHERE Stock.OrderServiceID = OrderService.OrderServiceID " +
                    "AND Stock.Quantity != - OrderService.Amount";
                command.CommandText = String.Format(
                    queryString,
                    Name);
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(insertNow) ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                connection.Open();
                numberOfRows = command.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return 0;
            }
            finally
            {
                connection.Close();
            }
            // A single log entry with row id "-1" covers the whole multi-row update, and it is
            // written only after the connection is closed and at least one row changed.
            if (numberOfRows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return numberOfRows;
        }

        /// <summary>
        /// Counts the active rows of a table by counting its "&lt;table&gt;ID" column. For example,
        /// table "Customer" gives "SELECT COUNT (CustomerID) AS 'COUNT' FROM Customer WHERE Active
        /// = 'True'". The table therefore needs an ID column named that way and an Active column.
        /// COUNT on a column skips NULL IDs. The method returns -1 on a SqlException, so callers
        /// can tell an error from an empty table, which returns 0.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string queryString;
            long count = 0;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                queryString = "";
                queryString = "" +
                    "SELECT COUNT (" +
                    table +
                    "ID) AS 'COUNT' FROM " +
                    table +
                    " WHERE Active = 'True'";
                command.CommandText = String.Format(
                    queryString,
                    Name);

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // An aggregate COUNT always returns one row, so a valid query reaches this
                    // branch; the number is parsed from its text form into a long.
                    count = Convert.ToInt64(reader["COUNT"].ToString());
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return -1;
            }
            finally
            {
                connection.Close();
            }
            return count;
        }

        /// <summary>
        /// Stores the file at fullPath in FileTable and returns the new FileTableID as a string. It
        /// returns "" when fullPath is not an existing file or when either SQL step raises a
        /// SqlException. fileNameOnly must not be null, because Trim is called on it. When it is
        /// blank, the stored name is the last part of fullPath: "C:\docs\offer.pdf" gives
        /// "offer.pdf".
        /// </summary>
        private string InsertFileIntoDatabase(
            string customerID,
            string tableName,
            string tableId,
            string fullPath,
            string fileNameOnly)
        {

            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly = Path.GetFileName(fullPath);
            }

            /*
             * Check the file path
             */
            if (File.Exists(fullPath) == false)
            {
                string mesageString;
                // File.Exists returns false for directories as well as for missing files. This
                // branch separates the directory case and gives it a warning of its own.
                // Everything else (missing file, empty path, unreadable path) goes to the
                // invalid-file error below.
                if (Directory.Exists(fullPath))
                {
                    // The message text is chosen by selectedLanguage. Any code other than "en",
                    // "no", "de" or "fi" falls through to the Swedish text in the else branch.
                    if (selectedLanguage == "en")
                    {
                        mesageString =
                       "'" +
                       fullPath +
                       "' is a directory and not a file.\r\n" +
                       "\r\n" +
                       "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        mesageString =
                        "'" +
                        fullPath +
                        "' er en katalog og ikke en fil.\r\n" +
                        "\r\n" +
                        "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        mesageString =
                        "'" +
                        fullPath +
                        "' er en mappe og ikke en fil.\r\n" +
                        "\r\n" +
                        "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        mesageString =
                        "'" +
                        fullPath +
                        "' on hakemisto eikä tiedosto.\r\n" +
                        "\r\n" +
                        "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        mesageString =
                       "'" +
                       fullPath +
                       "' är en katalog och inte en fil.\r\n" +
                       "\r\n" +
                       "Endast filer kan läggas till.";
                    }
                    // The directory case is shown as a warning under strStandard_Message, while
                    // the invalid-file case below uses strStandard_ErrorMessage with an error
                    // icon.
                    MessageBox.Show(mesageString,
                            strStandard_Message,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    return "";
                }
                else
                {                  
                    if (selectedLanguage == "en")
                    {
                        mesageString = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        mesageString = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        mesageString = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        mesageString = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        mesageString = "'" + fullPath + "' är en ogiltig fil.";
                    }

                    MessageBox.Show(mesageString,
                    strStandard_ErrorMessage,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);

                    return "";
                }
            }

            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string queryString;
            string fileId = "";
            databaseConnection2.ConnectTimeOut = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                queryString = "";
                // The file is read on this client and its bytes are sent as a parameter, so the
                // database server need not reach fullPath.
                queryString = "" +
                    "INSERT INTO " +
                    "FileTable" +
                    "(" +
                    "FileBinary" +
                    ") " +
                    "VALUES (@FileBinary) " +
                    "; select @@identity as IdentityNo";

                command.CommandText = queryString;
                // Size -1 declares the parameter as varbinary(max), so the bytes are sent whole
                // with no length limit. File.ReadAllBytes loads the entire file into memory first.
                // An IOException from it is not a SqlException, so it is not handled here and
                // passes to the caller after the finally block closes the connection.
                command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                connection.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The row from "select @@identity" carries the identity of the inserted row.
                    // Its ToString gives the plain number, for example "42", which then keys the
                    // update below and is the return value.
                    fileId = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                connection.Close();
            }

            try
            {             
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                DateTime insertNow2 = DateTime.Now;
                DateTime insertNow = insertNow2;
                queryString = "";
                // FileName and FileExtension go into the SQL text through ProperSqlString with
                // limits of 100 and 9. Path.GetExtension keeps the dot, so "offer.pdf" stores
                // ".pdf", and a name with no extension stores an empty string. Comment is always
                // set to empty, and Active is set to 'True' here rather than in the insert.
                queryString = "" +
                    "UPDATE " +
                    "FileTable " +
                    "SET " +
                    "Active = 'True', " +
                    "CustomerID = @CustomerID, " +
                    "TableName = @TableName, " +
                    "TableID = @TableID, " +
                    "FileName = '" +
                    ProperSqlString(fileNameOnly, 100) +
                    "', " +
                    "FileExtension = '" +
                    ProperSqlString(Path.GetExtension(fileNameOnly), 9) +
                    "', " +
                    "Comment = '" +
                    "" +
                    "', " +
                    "DateCreated = @DateCreated, " +
                    "DateModified = @DateModified, " +
                    "UserCreated = @UserCreated, " +
                    "UserModified = @UserModified " +
                    "WHERE FileTableID = @FileTableID";
                command.CommandText = String.Format(
                    queryString,
                    Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableId ?? "");
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(insertNow) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(insertNow) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // fileId comes from the first step, so this update changes only the row that was
                // just inserted.
                command.Parameters.AddWithValue("@FileTableID", fileId);
                connection.Open();
                int rowsAffected = command.ExecuteNonQuery();
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                connection.Close();
            }
            return fileId;
        }

        /// <summary>
        /// Same as the five-argument overload with an empty fileNameOnly, so the stored name is
        /// taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(
            string customerID,
            string tableName,
            string tableId,
            string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds the first active FileTable row whose FileName matches and writes its bytes to
        /// fileName. It returns true only when the file was written. The customer filter is added
        /// whenever customerID is not "", which includes null; null then compares against ''
        /// through the ?? fallback. The table filter is added only when tableName and tableID are
        /// both non-empty. All four parameters are always added, and SQL Server ignores those the
        /// text does not use.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool returnValue = false;
            string queryString;
            byte[] fileBinary = null;

            // Compile search string to customer
            string customerSearchString = "";
            if (customerID != "")
            {
                customerSearchString = " AND CustomerID = @CustomerID";
            }

            // Compile search string to table
            string tableSearchString = "";
            if (tableName != "" && tableID != "")
            {
                tableSearchString = " AND TableName = @TableName AND TableID = @TableID";
            }


            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                queryString = "";
                queryString = "" +
                    "SELECT FileBinary" +
                    " " +
                    "FROM FileTable " +
                    "WHERE Active = 'True'" +
                    customerSearchString +
                    tableSearchString +
                    " AND FileName = @FileName";
                command.CommandText = String.Format(
                queryString,
                Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Only the name part of fileName is matched, so "C:\temp\offer.pdf" finds the row
                // named "offer.pdf". The full fileName is still where the bytes are written.
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The cast expects a value; a NULL FileBinary would make it throw
                    // InvalidCastException, which this catch does not handle.
                    fileBinary = (byte[])reader["FileBinary"];
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                fileBinary = null;
                return false;
            }
            finally
            {
                connection.Close();
            }

            // When no row matched, fileBinary is still null, and SaveFileFromByteArray returns
            // false for null, so the method returns false without writing anything.
            returnValue = false;
            if (SaveFileFromByteArray(fileBinary, fileName) == true)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Searches by table and id with no customer filter, because an empty customerID leaves
        /// that condition out.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase(
                "",
                tableName,
                tableId,
                fileName);
        }

        /// <summary>
        /// Fetches the FileTable row with the given FileTableID, whether it is active or not, and
        /// writes its bytes to fileName. A missing row is recorded through SaveErrorLogEntry and
        /// ends with false, as does any failure in SaveFileFromByteArray.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool returnValue = false;
            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string queryString;
            byte[] fileBinary = null;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                queryString = "";
                queryString = "" +
                    "SELECT FileBinary" +
                    " " +
                    "FROM FileTable " +
                    "WHERE FileTableID = @FileTableID";

                command.CommandText = String.Format(
                queryString,
                Name);
                command.Parameters.AddWithValue("@FileTableID", id ?? "");

                connection.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    fileBinary = (byte[])reader["FileBinary"];
                }
                else
                {
                    // Track the process - write a log table
                    DateTime errorNow = DateTime.Now;
                    SaveErrorLogEntry(errorNow,
                        "Could not select FileBinary from database.",
                        "Error entry.");
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                fileBinary = null;
                return false;
            }
            finally
            {
                connection.Close();
            }
            returnValue = false;
            if (SaveFileFromByteArray(fileBinary, fileName) == true)
            {
                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Writes byteArray to fileName and returns true on success. FileMode.Create replaces an
        /// existing file of that name. A null array returns false without logging. Any exception
        /// while opening or writing is logged through SaveErrorLogEntry and returns false, so the
        /// caller sees only the result.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
                try
                {
                    //Write the stream back to a file
                    FileStream fStream = new FileStream(fileName, FileMode.Create);
                    fStream.Write(byteArray,
                                  0,
                                  byteArray.Length);
                    fStream.Close();
                    return true;
                }
                catch (Exception error)
                {
                    // Track the process - write a log table
                    DateTime errorNow = DateTime.Now;
                    SaveErrorLogEntry(errorNow,
                        "Could not create the file fetched from database.",
                        error.Message);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Replaces each placeholder with a piece of dateTime. Each token and its "NOW" variant
        /// produce the same text, so templates may use either spelling. The closing '%' keeps
        /// tokens from overlapping: "%MONTH%" is not part of "%MONTHNAME%", so the order of the
        /// replacements does not change the result. Replace is case-sensitive, so "%date%" is left
        /// as it is.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            // Replace text with date language independent
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year and month are plain integers with no zero padding, so month three gives "3",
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
            // DayOfYear runs from 1 to 366.
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
            // Month and day names follow the current culture, as the dates above do.
            DateTimeFormatInfo myDTFI = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", myDTFI.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", myDTFI.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", myDTFI.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", myDTFI.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }


        /// <summary>
        /// Uses DateTime.Now taken once, so every placeholder in one call refers to the same
        /// moment.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
        {
            // Replace text with date language independent
            DateTime dateNow = DateTime.Now;
            text = ReplaceWithCommonDateStrings(text, dateNow);

            return text;
        }

        /// <summary>
        /// Inserts an active FileLink row that points at path and returns its new identity as a
        /// string. It returns "" when path is empty or when a SqlException occurs. A null path is
        /// not equal to "", so it still gets a row, stored as an empty Path through the ??
        /// fallback. Comment is always written as an empty string.
        /// </summary>
        private string AddFileLink(

            string tableName,
            string tableID,
            string customerID,
            string path)
        {
            if (path == "")
            {
                return "";
            }

            SqlConnection databaseConnection = new SqlConnection();
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string queryString;
            string fileLinkID = "";
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                DateTime insertNow2 = DateTime.Now;
                DateTime insertNow = insertNow2;
                queryString = "";
                queryString = "" +
                    "INSERT INTO " +
                    "[FileLink] " +
                    "(" +
                    "[Active], " +
                    "[CustomerID], " +
                    "[TableName], " +
                    "[TableID], " +
                    "[Path], " +
                    "[Comment], " +
                    "[DateCreated], " +
                    "[DateModified], " +
                    "[UserCreated], " +
                    "[UserModified]" +
                    ") " +
                    "VALUES" +
                    "('" +
                    "True" +
                    "', " +
                    "@CustomerID, " +
                    "@TableName, " +
                    "@TableID, " +
                    "@Path, " +
                    "'', " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified" +
                    ");" +
                    " select @@identity as IdentityNo";

                command.CommandText = String.Format(
                queryString,
                Name);
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                command.Parameters.AddWithValue("@TableName", tableName ?? "");
                command.Parameters.AddWithValue("@TableID", tableID ?? "");
                command.Parameters.AddWithValue("@Path", path ?? "");
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(insertNow) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(insertNow) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                connection.Open();

                SqlDataReader reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The identity is read from the batch's trailing "select @@identity", the same
                    // way InsertFileIntoDatabase gets its FileTableID.
                    fileLinkID = reader["IdentityNo"].ToString();
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                return "";
            }
            finally
            {
                connection.Close();
            }

            return fileLinkID;
        }

        /// <summary>
        /// Maps a display name to its table name. An empty name gives "". strStandard_TextDocument
        /// gives "TextDocument". Any other name is looked up in mainDatabaseTable by ShowName,
        /// where the first match wins, and "?" is returned when nothing matches.
        /// GetNameForDatabaseTable below maps in the opposite direction, using the same special
        /// case.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }
            else if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }
            else
            {
                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (mainDatabaseTable[i].ShowName == name)
                    {
                        return mainDatabaseTable[i].Name;
                    }
                }
            }
            return "?";
        }

        /// <summary>
        /// Maps a table name to its display name. It uses the same rules as
        /// GetDatabaseTableFromName, with the lookup done by Name and "?" returned when nothing
        /// matches.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
                return "";
            }
            else if (table == "TextDocument")
            {
                return strStandard_TextDocument;
            }
            else
            {
                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (mainDatabaseTable[i].Name == table)
                    {
                        return mainDatabaseTable[i].ShowName;
                    }
                }
            }
            return "?";
        }

        /// <summary>
        /// The boolLoadFinished guard lets the setup run only once. The event handlers are
        /// therefore attached once, and a second Load does not make each button click run its
        /// handler twice.
        /// </summary>
        private void EmailList_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Sets the flag, shares mainDirectory with the two address forms, and hooks the email view
        /// and address form buttons to this form's handlers. It then resets the current email and
        /// the sort state of the three lists before loading and sizing the form.
        /// </summary>
        private void LoadAtFirstRun()
        {
            // Run first time after form load

            // Form loaded
            boolLoadFinished = true;
            DeclareCommonParameters();

            EmailAddressForm.mainDirectory = mainDirectory;
            EmailCompanyAddressForm.mainDirectory = mainDirectory;

            formOpen = false;

            EmailViewForm.attachments = "";

            EmailViewForm.buttonOK.Click += EmailViewForm_buttonOK_Click;
            EmailViewForm.buttonTo.Click += EmailViewForm_buttonTo_Click;
            EmailViewForm.buttonFrom.Click += EmailViewForm_buttonFrom_Click;
            EmailViewForm.buttonResend.Click += EmailViewForm_buttonResend_Click;
            EmailViewForm.Activated += EmailViewForm_Activated;
            EmailAddressForm.buttonOK.Click += EmailAddressForm_buttonOK_Click;
            EmailCompanyAddressForm.buttonOK.Click += EmailCompanyAddressForm_buttonOK_Click;

            currentEmail = "";
            // Each of the three lists (out, sent, deleted) starts with column value -1 and
            // ascending order.
            currentColumnOut = -1;
            currentColumnSent = -1;
            currentColumnDeleted = -1;
            currentSortAscendingOut = true;
            currentSortAscendingSent = true;
            currentSortAscendingDeleted = true;

            LoadEmailListForm();
            EmailListResizeForm();

            CheckFormValues(this);
        }

        /// <summary>
        /// Copies the To, Cc and Bcc addresses from the email view into the address form and shows
        /// it by setting Visible, not as a modal dialog. ValidateEmailInTextBox is run on the email
        /// view's own boxes.
        /// </summary>
        private void EmailViewForm_buttonTo_Click(object sender, EventArgs e)
        {
            EmailAddressForm.textBoxTo.Text = EmailViewForm.textBoxTo.Text;
            EmailAddressForm.textBoxCc.Text = EmailViewForm.textBoxCc.Text;
            EmailAddressForm.textBoxBcc.Text = EmailViewForm.textBoxBcc.Text;
            ValidateEmailInTextBox(EmailViewForm.textBoxTo);
            ValidateEmailInTextBox(EmailViewForm.textBoxCc);
            ValidateEmailInTextBox(EmailViewForm.textBoxBcc);
            EmailAddressForm.Visible = true;
        }

        /// <summary>
        /// Checks the email view against the current action, then closes it, saves, and reselects
        /// the saved item. For an email with no recipient, answering Yes returns to editing and No
        /// goes on to save anyway. For a template with no name or a duplicate name, Yes returns to
        /// editing and No closes the view without saving.
        /// </summary>
        private void EmailViewForm_buttonOK_Click(object sender, EventArgs e)
        {
            string textComplete;

            // Check if everything has been filled in e-mail
            if (currentAction == Action.NewEmail || currentAction == Action.ChangeEmail)
            {
                if (EmailViewForm.textBoxTo.Text.Trim() == "")
                {
                    if (selectedLanguage == "en")
                    {
                        textComplete = "The e-mail must have a recipient to be sent. Do you want to continue editing the email?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        textComplete = "E-posten må ha en mottaker som skal sendes. Vil du fortsette å redigere e-posten?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        textComplete = "E-mailen skal have en modtager, der skal sendes. Vil du fortsætte med at redigere e-mailen?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        textComplete = "Sähköpostilla on oltava vastaanottaja lähetettäväksi. Haluatko jatkaa sähköpostin muokkaamista?";
                    }
                    else
                    {
                        textComplete = "E-posten måste ha en mottagare för att kunna skickas. Vill du fortsätta att redigera e-posten?";
                    }

                    if (MessageBox.Show(
                        this,
                        textComplete,
                        GetMessageTitle(textComplete),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        EmailViewForm.Focus();
                        return;
                    }
                }
            }

            // Check if everything has been filled in email template
            if (currentAction == Action.NewTemplate || currentAction == Action.ChangeTemplate)
            {
                if (EmailViewForm.textBoxName.Text.Trim() == "")
                {
                    if (selectedLanguage == "en")
                    {
                        textComplete = "The e-mail template must have a name in order to save it. Do you want to continue editing the e-mail template?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        textComplete = "E-postmalen må ha et navn for å lagre det. Vil du fortsette å redigere e-postmalen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        textComplete = "E-mailen skal have en modtager. Vil du fortsætte med at redigere e-mailen?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        textComplete = "Sähköpostimallissa on oltava nimi tallentamiseksi. Haluatko jatkaa sähköpostimallin muokkaamista?";
                    }
                    else
                    {
                        textComplete = "E-postmallen måste ha ett namn för att spara det. Vill du fortsätta redigera e-postmallen?";
                    }

                    if (MessageBox.Show(
                        this,
                        textComplete,
                        GetMessageTitle(textComplete),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        EmailViewForm.Focus();
                        return;
                    }
                    else
                    {
                        EmailViewForm.Close();
                        return;
                    }
                }
                // CheckIfTemplateExists gets the trimmed name together with currentTemplate; a
                // false result counts as a free name and the code goes on to save.
                if (CheckIfTemplateExists(EmailViewForm.textBoxName.Text.Trim(), currentTemplate) == false)
                {
                    // OK
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        textComplete = "An email template with the same name already exists. Do you want to continue editing the email template and rename it?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        textComplete = "En e-postmal med samme navn eksisterer allerede. Vil du fortsette å redigere e-postmalen og omdøpe den?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        textComplete = "Der findes allerede en e-mail-skabelon med samme navn. Vil du fortsætte med at redigere e-mail-skabelonen og omdøbe den?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        textComplete = "Saman nimen omaava sähköpostimalli on jo olemassa. Haluatko jatkaa sähköpostimallin muokkaamista ja nimetä sen uudelleen?";
                    }
                    else
                    {
                        textComplete = "En e-postmall med samma namn existerar redan. Vill du fortsätta att redigera e-postmallen och ge den ett annat namn?";
                    }

                    if (MessageBox.Show(
                        this,
                        textComplete,
                        GetMessageTitle(textComplete),
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        EmailViewForm.Focus();
                        return;
                    }
                    else
                    {
                        EmailViewForm.Close();
                        return;
                    }
                }
            }

            // The view is closed before the save runs, and on every path that reaches here.
            EmailViewForm.Close();

            // Execute the command
            if (currentAction == Action.NewEmail)
            {
                NewEmail();

            }
            else if (currentAction == Action.ChangeEmail)
            {
                ChangeEmail();
                // The current email id is passed as a new string built from the characters of
                // currentEmail.
                UpdateCurrentLists(new string(currentEmail.ToString().ToArray()));
            }
            else if (currentAction == Action.NewTemplate)
            {
                NewTemplate();
            }
            else if (currentAction == Action.ChangeTemplate)
            {
                ChangeTemplate();
                UpdateCurrentTemplateList(new string(currentTemplate.ToString().ToArray()));
            }

            // The reload filter is built from currentEmail as it stands after NewEmail or
            // ChangeEmail ran. For example, "17" gives " EmailID = '17'". The template branch does
            // the same with currentTemplate and EmailTemplateID.
            if (currentAction == Action.NewEmail || currentAction == Action.ChangeEmail)
            {
                // Select the new or changed email
                LoadSelectedEmail(" EmailID = '" +
                    currentEmail +
                    "'");
            }
            else if (currentAction == Action.NewTemplate || currentAction == Action.ChangeTemplate)
            {
                // Select the new or changed email template
                LoadSelectedTemplate(" EmailTemplateID = '" +
                    currentTemplate +
                    "'");
            }
        }
    }
}
