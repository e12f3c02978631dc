/*
 * Stores, copies and counts rows in a SQL Server database and drives the ticket title form. Each
 * database helper gets its connection from ConnectToDatabase(databaseConnection2), opens it inside
 * try/finally and passes any SqlException to SqlExceptionError. Failure comes back as an empty
 * string, false, 0 or -1, depending on the helper. Files are saved in two steps: the bytes are
 * inserted into FileTable, then the new row's identity is used to fill in its metadata. Reading a
 * file back writes the stored bytes to disk through SaveFileFromByteArray. On the form, Load runs
 * setup once, guarded by boolLoadFinished, while Activated connects and loads the lists once per
 * showing, guarded by formOpen, which CloseForm clears again.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Security.Cryptography;
using System.Linq;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.Globalization;
using System.ComponentModel;
using BarcodeLib;
using ZXing;
using System.Management;
using System.Drawing.Imaging;

namespace Ekonomi
{
    /// <summary>
    /// Klass för att hantera TicketTitles.
    /// </summary>
    public partial class TicketTitle : System.Windows.Forms.Form
    {
        #region fastAtgärderFranOrderOchServiceFormen

        // Hämta en avgiftspost enligt sökvillkoret och kopiera den till en faktura
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // The connection built here is replaced by the one from ConnectToDatabase, and that
            // one serves both the read and the later insert, being closed in each finally so it
            // can be reopened.
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            SqlCommand command = new SqlCommand();
            command.Connection = cnn;
            command.CommandType = CommandType.Text;
            string strSQL = "";

            // searchString is appended straight after the Active condition, so it must be empty or
            // start with a space and a further clause such as " AND ...".
            strSQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,"
            + "FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
            // The fixed SQL holds no format placeholder, so Format returns it unchanged unless
            // searchString itself contains braces.
            command.CommandText = string.Format(strSQL, this.Name);
            SqlDataReader dr;
            string OrderFeeID = "";
            string TemplateFeeID = "";
            string Price = "";
            string VatText = "";
            string VatPercent = "";
            string Description = "";
            string BillDate = "";

            // Hämta nytt FeePost nummer
            string Number = GetNewPostNumber();

            try
            {
                // Hämta data
                cnn.Open();
                // If the query finds no rows, the else branch returns before anything is inserted,
                // but the post number fetched above has already been taken.
                dr = command.ExecuteReader();
                if (dr.HasRows == true)
                {
                    // Only the first matching row is read; any further fee posts that match
                    // searchString are ignored.
                    dr.Read();
                    // Every column is read as a string, and a NULL column turns into an empty
                    // string through DBNull's ToString.
                    OrderFeeID = dr["OrderFeeID"].ToString();
                    TemplateFeeID = dr["TemplateFeeID"].ToString();
                    Price = dr["Price"].ToString();
                    VatText = dr["VatText"].ToString();
                    VatPercent = dr["VatPercent"].ToString();
                    Description = dr["Description"].ToString();
                    BillDate = dr["BillDate"].ToString();
                }
                else
                {
                    // Ingen avgiftspost hittades, inget att kopiera
                    return;
                }
            }
            catch (SqlException exception)
            {
                // A failed lookup is reported and the method returns without inserting, so callers
                // get no signal beyond the error shown.
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                // Closing here also ends the open reader, which lets the same cnn be opened again
                // for the insert below.
                cnn.Close();
            }

            // One timestamp is used for both DateCreated and DateModified of the copy.
            DateTime currentTime = DateTime.Now;

            try
            {
                // Spara i databasen
                SqlCommand com = new SqlCommand();
                com.Connection = cnn;
                com.CommandType = CommandType.Text;
                String strCom = "";

                // BillFee is always 'False' and BillRemindID always '-1' for copied posts.
                string BillFeeID = "";

                // The copy keeps the source's order fee, template fee, price, VAT, description and
                // bill date, but gets the new bill's ID and the new post number.
                strCom = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],"
                + "[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],"
                + "[DateModified],[UserCreated],[UserModified]) VALUES("
                + "'True', "
                + "@BillID, "
                + "'-1', "
                + "@OrderFeeID, "
                + "@TemplateFeeID, "
                + "@Number, "
                + "@Price, "
                + "@VatText, "
                + "@VatPercent, "
                + "@Description, "
                + "'False', "
                + "@BillDate, "
                + "@DateCreated, "
                + "@DateModified, "
                + "@UserCreated, "
                + "@UserModified)";
                com.CommandText = string.Format(strCom, this.Name);
                // A null bill ID is sent as an empty string, not as SQL NULL.
                com.Parameters.AddWithValue("@BillID", newBillID ?? "");
                com.Parameters.AddWithValue("@OrderFeeID", OrderFeeID);
                com.Parameters.AddWithValue("@TemplateFeeID", TemplateFeeID);
                com.Parameters.AddWithValue("@Number", Number ?? "");
                // Under a culture with a decimal comma the price reads like "125,50", and the
                // replace turns it into "125.50", the form SQL Server accepts when it converts the
                // text to a number; VatPercent is treated the same way.
                com.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                com.Parameters.AddWithValue("@VatText", VatText);
                com.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                com.Parameters.AddWithValue("@Description", Description);
                com.Parameters.AddWithValue("@BillDate", BillDate);
                com.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
                com.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
                com.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                com.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cnn.Open();
                SqlDataReader id = com.ExecuteReader();
            }
            catch (SqlException exception)
            {
                // An insert failure is reported but the method still returns normally.
                SqlExceptionError(exception);
            }
            finally
            {
                cnn.Close();
            }
        }


        /// <summary>
        /// Uppdatera lagrets antal utifrån antalet på serviceordern där de skiljer sig åt.
        /// </summary>
        private int SyncStockWithOrder()
        {
            // The connection from ConnectToDatabase replaces the one created on this line.
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            int ret = 0;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;
            cmd.CommandType = CommandType.Text;
            String strCmd = "";

            // Skriv i DB
            DateTime currentTime = DateTime.Now;

            // Quantity is set to the negated service amount, e.g. Amount 5 gives Quantity -5. Only
            // rows whose Quantity differs from -Amount are touched.
            strCmd = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, "
            + "DateModified = @DateModified, "
            + "UserModified = @UserModified "
            + " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID "
            + "AND Stock.Quantity != - OrderService.Amount";
            // The SQL has no format placeholder, so this.Name is not inserted into it.
            cmd.CommandText = string.Format(strCmd, this.Name);
            cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
            cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

            try
            {
                cnn.Open();
                // ExecuteNonQuery returns the number of Stock rows whose quantity was rewritten,
                // and that count becomes the method's result.
                ret = cmd.ExecuteNonQuery();
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // On a SQL error 0 is returned, the same value as when no rows differed, and no
                // log entry is written.
                return 0;
            }
            finally
            {
                cnn.Close();
            }

            // Om något skulle ha sparats ska UNDO_loggen skrivas också
            if (ret > 0)
            {
                // A single MultiUpdate log entry covers the whole batch, with "-1" passed as the
                // row ID instead of the ID of any one row.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }
            return ret;
        }


        /// <summary>
        /// Hämta antalet rader i en tabell med villkoret att Active = True.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;
            cmd.CommandType = CommandType.Text;
            String strCmd = "";

            Int64 number = 0;

            // The table name also builds the counted column name, so "Stock" counts StockID in
            // Stock; the table therefore needs a column named after it plus "ID", and an Active
            // column.
            strCmd = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
            cmd.CommandText = string.Format(strCmd, this.Name);

            SqlDataReader dr;

            try
            {
                cnn.Open();
                dr = cmd.ExecuteReader();
                if (dr.HasRows == true)
                {
                    dr.Read();
                    // COUNT comes back as a number, which is turned into text and then parsed into
                    // an Int64.
                    number = System.Convert.ToInt64(dr["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                // -1 signals a SQL error, kept apart from a real count of zero.
                return -1;
            }
            finally
            {
                cnn.Close();
            }

            return number;
        }

        #endregion
        #region Filelänkfunktioner

        /// <summary>
        /// Funktion för att lägga in filer i SQL-databasen med hjälp av Filestream-funktionerna.
        /// </summary>
        private String InsertFileIntoDatabase(
            String customerID,
            String tableName,
            String tableId,
            String fullPath,
            String fileNameOnly)
        {
            // Om inget filnamn angetts används filnamnet ur sökvägen.
            if (fileNameOnly.Trim() == "")
            {
                // For example, a fullPath of "C:\docs\a.pdf" gives the name "a.pdf".
                fileNameOnly = Path.GetFileName(fullPath);
            }
            
            // A path that is not an existing file is rejected before any database work, and a
            // directory gets its own message.
            if (!File.Exists(fullPath))
            {
                if (System.IO.Directory.Exists(fullPath))
                {
                    String text;

                    // The message language follows selectedLanguage, and any other value falls
                    // back to Swedish.
                    if (selectedLanguage == "en")
                    {
                        text = "'" + fullPath
                            + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text = "'" + fullPath
                            + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text = "'" + fullPath
                            + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text = "'" + fullPath
                            + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        text = "'" + fullPath
                            + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }

                    System.Windows.Forms.MessageBox.Show(text,
                        strStandard_Message, 
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Exclamation);
                    // An empty return is how callers see that nothing was stored.
                    return "";
                }


                // Any other path that does not exist as a file or directory gets the invalid-file
                // message.
                String errorText;

                if (selectedLanguage == "en")
                {
                    errorText = "'" + fullPath + "' is an invalid file.";
                }
                else if (selectedLanguage == "no")
                {
                    errorText = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "de")
                {
                    errorText = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorText = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else
                {
                    errorText = "'" + fullPath + "' är en ogiltig fil.";
                }

                System.Windows.Forms.MessageBox.Show(errorText,
                    strStandard_ErrorMessage, 
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
                return "";
            }

            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);

            // The timeout is changed on the shared databaseConnection2 after databaseCon has
            // already been built from it, and it stays changed for later calls.
            databaseConnection2.ConnectTimeOut = 0;

            SqlCommand command = new SqlCommand();
            command.Connection = databaseCon;
            command.CommandType = CommandType.Text;

            {
                String strCom = "";

                // The file is read on this client and its bytes are passed as a parameter, so the
                // database server need not reach fullPath.
                strCom = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
                // Both statements run in one batch, so the reader gets back the identity of the
                // FileTable row just inserted, in a column named IdentityNo.
                command.CommandText = strCom;
                // A size of -1 makes the parameter varbinary(max), and the whole file is read into
                // memory before it is sent.
                command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                SqlDataReader dr;
                String sourceFileTableID = "";

                try
                {
                    // Hämta data
                    databaseCon.Open();
                    // The first open inserts only the bytes; the row gets its metadata in the
                    // second step below.
                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        dr.Read();
                        // The identity links the following update to the row just inserted.
                        sourceFileTableID = dr["IdentityNo"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    SqlExceptionError(exception);
                    // If the insert fails, nothing has been stored and "" is returned.
                    return "";
                }
                finally
                {
                    databaseCon.Close();
                }

                try
                {
                    SqlCommand com = new SqlCommand();
                    com.Connection = databaseCon;
                    com.CommandType = CommandType.Text;

                    DateTime currentTime = DateTime.Now;

                    // This second step marks the row active and fills in owner, file name,
                    // extension and audit columns; Comment is always written empty.
                    String updateCommand = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, "
                        + "TableName = @TableName, "
                        + "TableID = @TableID, "
                        + "FileName = '"
                        + ProperSqlString(fileNameOnly, 100) + "', " + "FileExtension = '"
                        + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) + "', " + "Comment = '"
                        + "" + "', " + "DateCreated = @DateCreated, "
                        + "DateModified = @DateModified, "
                        + "UserCreated = @UserCreated, "
                        + "UserModified = @UserModified "
                        + "WHERE FileTableID = @FileTableID";
                    com.CommandText = string.Format(updateCommand, this.Name);
                    com.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    com.Parameters.AddWithValue("@TableName", tableName ?? "");
                    com.Parameters.AddWithValue("@TableID", tableId ?? "");
                    com.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
                    com.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
                    com.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    com.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    // The identity from step one picks out the row to update.
                    com.Parameters.AddWithValue("@FileTableID", sourceFileTableID);

                    databaseCon.Open();
                    Int32 recordsAffected = com.ExecuteNonQuery();
                }
                catch (SqlException exception)
                {
                    SqlExceptionError(exception);
                    // If this update fails, the row from step one stays in FileTable with its
                    // bytes but without these fields, and "" is returned.
                    return "";
                }
                finally
                {
                    databaseCon.Close();
                }

                // On success the new FileTableID is returned as text.
                return sourceFileTableID;
            }
        }

        // Överlagring av metoden ovan, utan filnamn
        private String InsertFileIntoDatabase(
            String customerID,
            String tableName,
            String tableId,
            String fullPath)
        {
            // Passing an empty name makes the main overload take the file name from fullPath.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }


        /// <summary>
        /// Funktion för att hämta upp filer ur databasen.
        /// </summary>
        private Boolean SelectFileFromDatabase(
            String customerID,
            String tableName,
            String tableID,
            String fileName)
        {
            Boolean blRet = false;

            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);

            SqlCommand command = new SqlCommand();
            command.Connection = databaseCon;
            command.CommandType = CommandType.Text;

            String strCom = "";
            byte[] fileData = null;

            {
                String filterCustomerID = "";

                // An empty customerID leaves out the customer filter, so files of any customer can
                // match.
                if (customerID != "")
                {
                    filterCustomerID = " AND CustomerID = @CustomerID";
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                }

                String filterIDAttributes = "";

                // The owner filter is added only when both table name and ID are given; one of
                // them alone is ignored.
                if ((tableName != "") && (tableID != ""))
                {
                    filterIDAttributes = " AND TableName = @TableName AND TableID = @TableID";
                    command.Parameters.AddWithValue("@TableName", tableName ?? "");
                    command.Parameters.AddWithValue("@TableID", tableID ?? "");
                }

                strCom = "SELECT FileBinary FROM FileTable WHERE Active = 'True'"
                    + filterCustomerID + filterIDAttributes + " AND FileName = @FileName";
                command.CommandText = string.Format(strCom, this.Name);
                // Only the file-name part is compared, so "C:\temp\a.pdf" matches a stored
                // FileName of "a.pdf", while the full path stays the place the bytes are written
                // to below.
                command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                SqlDataReader dr;

                try
                {
                    databaseCon.Open();
                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        dr.Read();
                        // If several active rows share the name, the first one the reader returns
                        // is used.
                        fileData = (byte[])dr["FileBinary"];
                    }
                }
                catch (SqlException exception)
                {
                    SqlExceptionError(exception);
                    return false;
                }
                finally
                {
                    databaseCon.Close();
                }
            }

            // When no row matched, fileData is still null and SaveFileFromByteArray returns false.
            blRet = false;

            // Spara arrayen till fil.
            if (SaveFileFromByteArray(fileData, fileName))
            {
                blRet = true;
            }

            return blRet;
        }
        /// <summary>
        /// Looks a file up by owner table, ID and name without any customer filter, by passing ""
        /// as the customer to the four-argument overload.
        /// </summary>
        private Boolean SelectFileFromDatabase(
            String tableName,
            String tableId,
            String fileName)
        {
            return SelectFileFromDatabase(
                "",
                tableName,
                tableId,
                fileName);
        }
        /// <summary>
        /// Looks a file up by its FileTableID alone; unlike the name-based lookup, there is no
        /// Active condition, so inactive rows are found too.
        /// </summary>
        private Boolean SelectFileFromDatabase(
            String id,
            String fileName)
        {
            Boolean blRet = false;

            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);

            SqlCommand command = new SqlCommand();
            command.Connection = databaseCon;
            command.CommandType = CommandType.Text;

            String strCom = "";
            byte[] fileData = null;

            {
                strCom = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                command.CommandText = string.Format(strCom, this.Name);
                command.Parameters.AddWithValue("@FileTableID", id ?? "");

                SqlDataReader dr;

                try
                {
                    databaseCon.Open();
                    dr = command.ExecuteReader();
                    if (dr.HasRows == true)
                    {
                        dr.Read();
                        fileData = (byte[])dr["FileBinary"];
                    }
                    else
                    {
                        // Om filen inte kunde hittas skriv ett felmeddelande i Error_log och returnera false.
                        DateTime currentTime1 = DateTime.Now;
                        // Not finding the row is logged, and the null fileData then makes the
                        // method return false.
                        SaveErrorLogEntry(currentTime1, "Could not select FileBinary from database.",
                            "Error entry.");
                    }
                }
                catch (SqlException exception)
                {
                    SqlExceptionError(exception);
                    return false;
                }
                finally
                {
                    databaseCon.Close();
                }
            }

            // Spara arrayen till fil.
            blRet = false;
            if (SaveFileFromByteArray(fileData, fileName))
            {
                blRet = true;
            }

            return blRet;
        }

        /// <summary>
        /// Funktionen tar en binär array som parameter och sparar sedan den i en fil.
        /// </summary>
        private Boolean SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            // Null data returns false without logging, which is how the lookups above report that
            // a file was not found.
            if (byteArray != null)
            {
                try
                {
                    // Skapa filen:
                    FileStream f = new FileStream(fileName, FileMode.Create);
                    f.Write(byteArray, 0, byteArray.Length);
                    f.Close();

                    return true;
                }
                catch (Exception exception)
                {
                    DateTime currentTime = DateTime.Now;
                    // Any exception while creating or writing the file is logged with its message,
                    // and false is returned.
                    SaveErrorLogEntry(currentTime, "Could not create the file fetched from database.",
                        exception.Message);
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Ersätter alla stora bokstaver inom procenttecken med vanligt använda datumformat.
        /// </summary>
        private String ReplaceWithCommonDateStrings(String text,
            DateTime dateTime)
        {
            // Each token is replaced everywhere it appears and matching is case sensitive; every
            // NOW token gives the same value as its short form, because both use the dateTime
            // passed in.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // The month number has no leading zero, so March gives "3", and the day of year runs
            // from 1 to 366.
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
            DateTimeFormatInfo ft = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", ft.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", ft.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", ft.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", ft.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }
        /// <summary>
        /// Fills in the same tokens using the current local time.
        /// </summary>
        private String ReplaceWithCommonDateStrings(String text)
        {
            DateTime dateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Funktion som lägger till länk till fil. Tableid är primärnyckelns värde.
        /// </summary>
        private String AddFileLink(String tableName,
            String tableID,
            String customerID,
            String path)
        {
            // An empty path is refused before any database work, and "" is also what comes back on
            // a SQL error.
            if (path == "")
            {
                // Om sökvägen är tom finns inget att länka.
                return "";
            }

            SqlConnection databaseCon = new SqlConnection();
            databaseCon = ConnectToDatabase(databaseConnection2);

            SqlCommand databaseCom = new SqlCommand();
            DateTime currentTime;
            string retValue = "";

            try
            {
                databaseCom.Connection = databaseCon;
                databaseCom.CommandType = CommandType.Text;
                String strCom = "";

                currentTime = DateTime.Now;
                DateTime dateTime = currentTime;

                // The batch inserts the link with an empty comment and returns the new row's
                // identity as IdentityNo.
                strCom = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],"
                + "[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES("
                + "'True', "
                + "@CustomerID, "
                + "@TableName, "
                + "@TableID, "
                + "@Path, "
                + "'', "
                + "@DateCreated, "
                + "@DateModified, "
                + "@UserCreated, "
                + "@UserModified); select @@identity as IdentityNo";
                databaseCom.CommandText = string.Format(strCom, this.Name);
                databaseCom.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                databaseCom.Parameters.AddWithValue("@TableName", tableName ?? "");
                databaseCom.Parameters.AddWithValue("@TableID", tableID ?? "");
                databaseCom.Parameters.AddWithValue("@Path", path ?? "");
                databaseCom.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
                databaseCom.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
                databaseCom.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                databaseCom.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                SqlDataReader dr;

                databaseCon.Open();
                dr = databaseCom.ExecuteReader();
                if (dr.HasRows == true)
                {
                    dr.Read();
                    // The new FileLink ID is returned as text.
                    retValue = dr["IdentityNo"].ToString();
                }
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return "";
            }
            finally
            {
                databaseCon.Close();
            }

            // Returnera värdet:
            return retValue;
        }

        #endregion
        #region Vanliga funktioner

        /// <summary>
        /// Returnera namnet på databastabellen från intern lista, om inget hittas returnera "?".
        /// </summary>
        private String GetDatabaseTableFromName(String name)
        {
            // An empty name gives "", which is kept apart from "?", the value for a name that is
            // not known.
            if (name == "")
            {
                return "";
            }

            // The text-document display name is resolved before the table list is searched.
            if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }

            // A linear, case-sensitive search in which the first entry whose ShowName matches
            // wins.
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
        /// Returnera namnet som användaren sett på databastabellen från intern lista, 
        /// om inget hittas returnera "?".
        /// </summary>
        private String GetNameForDatabaseTable(String table)
        {
            // The reverse of GetDatabaseTableFromName: it maps an internal table name to the name
            // shown to the user, with the same "" and "?" results.
            if (table == "")
            {
                return "";
            }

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

        #endregion
        #region Formhändelsefunktioner

        private void TicketTitle_Load(object sender, EventArgs e)
        {
            // The flag keeps first-run setup from running again if Load fires once more for this
            // instance.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Körs första gången formen körs.
        /// </summary>
        private void LoadAtFirstRun()
        {
            // The flag is set first, so it is already set while the rest of the setup runs.
            boolLoadFinished = true;

            DeclareCommonParameters();

            // Deklarera variabler
            formOpen = false;
            currentColumnTicketTitle = 0;
            currentSortAscendingTicketTitle = true;
            currentTicketTitle = "";
            boolChangeText = true;

            strAll = "Alla";

            // Hämta in eventuell formdata ifrån filer
            LoadTicketTitleForm();

            // Ändra storlek på formen
            TicketTitleResizeForm();

            // Gå igenom och se om någon formkontroll har för lite bredd eller andra fel
            CheckFormValues(this);
        }

        private void TicketTitle_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the form gains focus, so formOpen limits the connection
            // and list loading to once per showing; CloseForm clears it for the next showing.
            if (formOpen == false)
            {
                formOpen = true;

                // Settings, server, connection and user are loaded in this order, ahead of
                // connecting, because the connect and login below use currentConnectionName,
                // currentUserName and currentUserPassword.
                LoadFileSettings();

                LoadSettings();

                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // On failure the method returns with formOpen still true, so later activations do
                // not try again until CloseForm has run.
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    NoConnectionToServerMessage();
                    return;
                }

                if (!LoadUserSettings(currentUserName, currentUserPassword))
                {
                    NoConnectionToServerMessage();
                    return;
                }

                // A user without customer read rights gets a message and the form is hidden.
                if (loggedInUser.CustomerRead == 0)
                {
                    NoUserAccessMessage();
                    CloseForm();
                }

                UpdateCompanyList();
                UpdateTicketTitleList();

                TicketTitleClear();

                // kolla att processen stoppas igen
                ProcessStop();
            }
        }
        private void TicketTitle_FormClosing(System.Object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled so the form is only hidden and the instance can be
            // shown again; closes for other reasons go ahead, but CloseForm still saves the form
            // data first.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            CloseForm();
        }
        private void CloseForm()
        {
            // The form data is saved before the form is hidden and formOpen is cleared.
            SaveTicketTitleForm();
            formOpen = false;
            Visible = false;
        }

        private void controlBox_Leave(System.Object sender, EventArgs e)
        {
            // This handler is shared by several controls, so the sender is cast to Control and its
            // text passed through ProperSqlString when focus leaves it.
            Control control = (Control)sender;
            control.Text = ProperSqlString(control.Text);
        }
        private void buttonSaveNew_Click(System.Object sender, EventArgs e)
        {
            TicketTitleSaveNew();
        }
        private void buttonSaveChanges_Click(System.Object sender, EventArgs e)
        {
            TicketTitleSaveChanges();
        }
        private void buttonDelete_Click(System.Object sender, EventArgs e)
        {
            TicketTitleDelete();
        }
        private void buttonClear_Click(System.Object sender, EventArgs e)
        {
            TicketTitleClear();
        }

        private void textBoxName_TextChanged(System.Object sender, EventArgs e)
        {
            // Each text change first goes through ValidateTextBoxChange, then the save buttons are
            // re-evaluated.
            ValidateTextBoxChange(textBoxName);
            TicketTitleTextBoxChanged();
        }
        private void textBoxOther_TextChanged(System.Object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxOther);
            TicketTitleTextBoxChanged();
        }
        private void comboBoxCompany_SelectionChangeCommitted(System.Object sender, EventArgs e)
        {
            TicketTitleTextBoxChanged();
        }
        private void buttonClose_Click(System.Object sender, EventArgs e)
        {
            CloseForm();
        }
        private void listViewTicketTitle_ItemActivate(System.Object sender, EventArgs e)
        {
            SelectTicketTitle();
        }
        private void listViewTicketTitle_ColumnClick(System.Object sender, ColumnClickEventArgs e)
        {
            // Clicking the current sort column flips the direction, and a new column always starts
            // ascending; two clicks on column 2 give ascending, then descending.
            if (e.Column == currentColumnTicketTitle)
            {
                if (currentSortAscendingTicketTitle == true)
                {
                    currentSortAscendingTicketTitle = false;
                }
                else if (currentSortAscendingTicketTitle == false)
                {
                    currentSortAscendingTicketTitle = true;
                }
            }
            else
            {
                currentSortAscendingTicketTitle = true;
            }

            // The clicked column is remembered so the next click can be compared with it.
            currentColumnTicketTitle = (short)e.Column;

            SortListView(listViewTicketTitle, (short)e.Column, currentSortAscendingTicketTitle);
        }

        #endregion
        #region Konventionella formfunktionsfunktioner

        private void TicketTitleTextBoxChanged()
        {
            // With neither the ticket box nor the note box checked, neither save button can be
            // used, whatever the text fields hold.
            if (checkBoxTicket.Checked != true && checkBoxNote.Checked != true)
            {
                // Inaktivera knappar.
                buttonSaveNew.Enabled = false;
                buttonSaveChanges.Enabled = false;
                return;
            }

            // Save changes needs a title selected in currentTicketTitle, boolChangeText set and a
            // non-empty name.
            if (!String.IsNullOrEmpty(currentTicketTitle)
                && boolChangeText == true
                && !String.IsNullOrEmpty(textBoxName.Text))
            {
                buttonSaveChanges.Enabled = true;
            }
            else
            {
                buttonSaveChanges.Enabled = false;
            }

            // Save new needs no title selected and a non-empty name, so the two save buttons are
            // never enabled at the same time.
            if (String.IsNullOrEmpty(currentTicketTitle) && !String.IsNullOrEmpty(textBoxName.Text))
            {
                buttonSaveNew.Enabled = true;
            }
            else
            {
                buttonSaveNew.Enabled = false;
            }
        }

        private void TicketTitleSaveNew()
        {
            // The duplicate check uses the trimmed name with each quote doubled, so O'Neil is sent
            // as 'O''Neil', while the insert below stores the text as typed.
            if (CheckIfExistTicketTitle("TicketTitle.Name = '"
                + textBoxName.Text.Trim().Replace("'", "''") + "'") == true)
            {
                String errorText;

                if (selectedLanguage == "en")
                {
                    errorText = "A title with the same name already exists.";
                }
                else if (selectedLanguage == "no")
                {
                    errorText = "En tittel med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de")
                {
                    errorText = "Der findes allerede en titel med samme navn.";
                }
                else if (selectedLanguage == "fi")
                {
                    errorText = "Saman nimikkeen nimi on jo olemassa.";
                }
                else
                {
                    errorText = "En titel med samma namn existerar redan.";
                }

                // The dialog title comes from GetMessageTitle applied to the message itself.
                System.Windows.Forms.MessageBox.Show(errorText,
                    GetMessageTitle(errorText),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }

            SqlConnection cnn = new SqlConnection();
            cnn = ConnectToDatabase(databaseConnection2);

            SqlCommand command = new SqlCommand();
            command.Connection = cnn;
            command.CommandType = CommandType.Text;

            String strCom = "";

            // The company ID is looked up from the combo box text before the busy state starts.
            String companyID = GetCompanyID(comboBoxCompany.Text);

            ProcessStart();

            try
            {
                DateTime currentTime = DateTime.Now;

                DateTime dt = currentTime;
                DateTime currentTime1 = DateTime.Now;

                strCom = "INSERT INTO [TicketTitle] ([Active],[Name],"
                + "[CompanyID],[TicketTitle],[NoteTitle],[Other],[DateCreated],"
                + "[DateModified],[UserCreated],[UserModified]) VALUES("
                + "'True', "
                + "@Name, "
                + "@CompanyID, "
                + "@TicketTitle, "
                + "@NoteTitle, "
                + "@Other, "
                + "@DateCreated, "
                + "@DateModified, "
                + "@UserCreated, "
                + "@UserModified); select @@identity as IdentityNo";
                command.CommandText = string.Format(strCom, this.Name);
                command.Parameters.AddWithValue("@Name", textBoxName.Text);
                command.Parameters.AddWithValue("@CompanyID", companyID ?? "");
                // The checkbox states are stored as the strings "True" or "False".
                command.Parameters.AddWithValue("@TicketTitle", checkBoxTicket.Checked.ToString());
                command.Parameters.AddWithValue("@NoteTitle", checkBoxNote.Checked.ToString());
                command.Parameters.AddWithValue("@Other", textBoxOther.Text);
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime1));
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                SqlDataReader dr;
                cnn.Open();
                dr = command.ExecuteReader();
                string rettemp = "";
                if (dr.HasRows == true)
                {
                    dr.Read();
                    // The new identity becomes currentTicketTitle, so the form now treats the new
                    // row as the selected title, and save changes rather than save new applies to
                    // it.
                    currentTicketTitle = dr["IdentityNo"].ToString();
                }

                TicketTitleSaved();
            }
            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return;
            }
            finally
            {
                cnn.Close();
            }

            // Lägg till namnet i listan
            TicketTitleAddItem(textBoxName.Text);

            // Skriv logg att allt är sparat i databasen.
            InsertLogEntry(SqlTransactionType.Insert, "TicketTitle", currentTicketTitle);

            ProcessStop();
        }
        #endregion
    }
}
