/*
 * Handles the NoteFollowUp window: opening and closing it, laying out its controls, and listing
 * notes that are due for follow-up, along with database helpers that copy a fee post to a bill,
 * align stock quantities with order amounts, count rows, store and fetch file contents and file
 * links, and fill date placeholders. Every database helper gets its connection from
 * ConnectToDatabase(databaseConnection2), opens it for one command and closes it in a finally
 * block, so one connection object can be opened again for a second command. Rows written here take
 * their user columns from loggedInUser and their timestamps from
 * ConvertToSqlDateTime(DateTime.Now). The formOpen flag links the events: Activated does the full
 * settings and data load only while it is false, and CloseForm sets it back to false while hiding
 * the window instead of closing it.
 */
using System;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.IO;
using System.Security.Principal;
using System.Threading;
using Microsoft.Win32;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using Timer = System.Windows.Forms.Timer;

namespace Ekonomi
{
    public partial class NoteFollowUp : Form
    {
        /// <summary>
        /// Copies one active FeePost row, found by the extra WHERE text in searchString, into a new
        /// row tied to newBillID. searchString is added after "Active = 'True'", so it must start
        /// with something like " AND FeePostID = 7". When no row matches, or the read fails,
        /// nothing is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // Function reads saved FeePost

            SqlConnection myConnection2 = new SqlConnection();

            string fieldOrderFeeID;
            string fieldTemplateFeeID;
            string fieldPrice;
            string fieldDescription;
            string fieldVatPercent;
            string fieldVatText;

            string saveString = "";

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            saveString = "";
            fieldOrderFeeID = saveString;
            fieldTemplateFeeID = saveString;
            fieldPrice = saveString;
            fieldVatText = saveString;
            fieldVatPercent = saveString;
            fieldDescription = saveString;

            string fieldNumber;

            // The post number is requested before the source row is read, so it is requested even
            // when no row matches and nothing is copied.
            fieldNumber = GetNewPostNumber();

            string billDate = "";
            try
            {

                SqlCommand catalogsCommand = new SqlCommand();

                catalogsCommand.Connection = databaseConnection;

                catalogsCommand.CommandType = CommandType.Text;

                string queryString = "";

                // There is no ORDER BY, so if searchString matches several rows, which one gets
                // copied is not defined.
                queryString = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                // The query has no {0} item, so Format returns it unchanged; searchString must not
                // contain curly braces, or Format throws a FormatException, which the SqlException
                // handler does not catch.
                catalogsCommand.CommandText = String.Format(queryString, this.Name);

                databaseConnection.Open();

                SqlDataReader catalogsReader = catalogsCommand.ExecuteReader();

                if (catalogsReader.HasRows)
                {

                    // Only the first row is read; the reader is not advanced again.
                    catalogsReader.Read();

                    fieldOrderFeeID = catalogsReader["OrderFeeID"].ToString();
                    fieldTemplateFeeID = catalogsReader["TemplateFeeID"].ToString();
                    fieldPrice = catalogsReader["Price"].ToString();
                    fieldVatText = catalogsReader["VatText"].ToString();
                    fieldVatPercent = catalogsReader["VatPercent"].ToString();
                    fieldDescription = catalogsReader["Description"].ToString();
                    billDate = catalogsReader["BillDate"].ToString();


                }
                else
                {
                    // Returning here still runs the finally block, so the connection is closed
                    // before the method exits.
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
                // The connection must be closed here, because the insert below opens the same
                // connection object again.
                databaseConnection.Close();
            }



            // Function inserts value to the FeePost table



            System.DateTime currentDateTime = DateTime.Now;


            try
            {


                SqlCommand command = new SqlCommand();

                command.Connection = databaseConnection;

                command.CommandType = CommandType.Text;

                string commandString = "";

                // Active is fixed to True, BillRemindID to -1 and BillFee to False. DateCreated
                // and DateModified take the same timestamp, so the copy looks new and never
                // modified.
                commandString = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', @BillID, '" + "-1" + "', " +
                "@OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, '" +
                ConvertToSqlDateTime(currentDateTime) + "', '" + ConvertToSqlDateTime(currentDateTime) + "', @UserCreated, @UserModified)";

                command.CommandText = String.Format(commandString, this.Name);

                command.Parameters.AddWithValue("@BillID", newBillID);
                command.Parameters.AddWithValue("@OrderFeeID", fieldOrderFeeID);
                command.Parameters.AddWithValue("@TemplateFeeID", fieldTemplateFeeID);
                command.Parameters.AddWithValue("@Number", fieldNumber);
                // Values read back with ToString can use a decimal comma under some cultures.
                // "125,50" becomes "125.50" so the server can convert the string parameter to a
                // number.
                command.Parameters.AddWithValue("@Price", fieldPrice.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", fieldVatText);
                command.Parameters.AddWithValue("@VatPercent", fieldVatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", fieldDescription);
                // The bill date is passed on as the text the reader produced, not as a DateTime.
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                databaseConnection.Open();

                // The insert takes effect when the command runs; nothing is read back from the
                // reader.
                SqlDataReader additionalReader = command.ExecuteReader();


            }

            catch (SqlException error)
            {
                // An insert failure is only reported; the method returns normally either way, so
                // callers cannot tell whether the copy was made.
                SqlExceptionError(error);
            }

            finally
            {
                databaseConnection.Close();
            }


        }


        /// <summary>
        /// Sets each Stock row linked to an OrderService row to the negated order amount; for
        /// example, Amount 5 gives Quantity -5. Returns the number of rows changed, or 0 when the
        /// update fails.
        /// </summary>
        private int SyncStockWithOrder()
        {



            SqlConnection myConnection2 = new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            // If rows are affected then log is needed


            int returnValue = 0;

            System.DateTime currentDateTime = DateTime.Now;

            try
            {

                SqlCommand tableCommand = new SqlCommand();

                tableCommand.Connection = databaseConnection;

                tableCommand.CommandType = CommandType.Text;

                string tableString = "";

                // The != condition leaves out rows that already match. The affected-row count
                // therefore counts only real changes, and that count decides whether a log entry
                // is written.
                tableString = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(currentDateTime) + "', UserModified = @UserModified " +
                    " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                tableCommand.CommandText = String.Format(tableString, this.Name);

                tableCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);

                databaseConnection.Open();

                returnValue = tableCommand.ExecuteNonQuery();




            }

            catch (SqlException error)
            {
                SqlExceptionError(error);

                // On failure the method returns 0 before the logging step, so a failed sync is
                // never logged.
                return 0;
            }

            finally
            {
                databaseConnection.Close();
            }

            if (returnValue > 0)
            {
                // "-1" is passed as the row id because one statement may have changed many Stock
                // rows.
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }



            return returnValue;


        }




        /// <summary>
        /// Counts the rows with Active = 'True' in the named table. The key column is the table
        /// name plus "ID"; for example, "Customer" gives COUNT(CustomerID) FROM Customer. Returns
        /// -1 on a SQL error, so callers can tell a failure apart from an empty table (0).
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            SqlConnection myConnection2 = new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            string queryString3;

            long returnNumberOfRows = 0;


            try
            {

                SqlCommand table3Command = new SqlCommand();

                table3Command.Connection = databaseConnection;

                table3Command.CommandType = CommandType.Text;

                queryString3 = "";

                // The table name is placed straight into the SQL text, so callers must pass a real
                // table name whose key column follows the name + "ID" pattern.
                queryString3 = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                table3Command.CommandText = String.Format(queryString3, this.Name);

                databaseConnection.Open();

                SqlDataReader table3Reader = table3Command.ExecuteReader();

                if (table3Reader.HasRows)
                {
                    table3Reader.Read();

                    // An aggregate COUNT always returns exactly one row, so this branch runs
                    // whenever the query succeeds; the value reaches long by way of its string
                    // form.
                    returnNumberOfRows = Convert.ToInt64(table3Reader["COUNT"].ToString());


                }

            }

            catch (SqlException error)
            {
                SqlExceptionError(error);

                return -1;
            }



            finally
            {
                databaseConnection.Close();
            }


            return returnNumberOfRows;


        }





        // METHODS FOR IMPORTING AND EXPORTING FILES FROM AND TO DATABASE

        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // Check for name

            if (fileNameOnly.Trim() == "")
            {
                // A blank or whitespace-only name falls back to the name part of the path; for
                // example, "C:\Docs\a.pdf" gives "a.pdf". The name must not be null, since Trim is
                // called on it.
                fileNameOnly = Path.GetFileName(fullPath);
            }


            // Check that it is a valid file name

            string message;

            // The path is checked before the database is touched. A directory gets a warning,
            // anything else that is missing gets an error, and both return "", the same value a
            // failed insert returns.
            if (!File.Exists(fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    // The message language follows selectedLanguage; any code other than en, no,
                    // de or fi gets the Swedish text.
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        // Default, Swedish
                        message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }

                    // A directory is shown as a warning under the standard message title, while a
                    // missing file is shown as an error under the error title.
                    MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    return "";
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        message = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        // Default, Swedish
                        message = "'" + fullPath + "' är en ogiltig fil.";
                    }

                    MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return "";
                }
            }


            // Import file to database


            SqlConnection myConnection2 = new SqlConnection();
            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            string returnString = "";

            databaseConnection2.ConnectTimeOut = 0;

            try
            {

                SqlCommand command = new SqlCommand();

                command.Connection = databaseConnection;

                command.CommandType = CommandType.Text;

                string commandString = "";

                // Storing a file takes two steps. This batch inserts only the bytes and returns
                // the new row's id through @@identity; the update below then fills in the metadata
                // on that row.
                commandString = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                command.CommandText = commandString;
                // A size of -1 declares varbinary(max). The whole file is read into memory and
                // sent as one parameter.
                command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

                databaseConnection.Open();

                SqlDataReader additionalReader = command.ExecuteReader();

                if (additionalReader.HasRows)
                {
                    additionalReader.Read();

                    // The new FileTableID is kept as text; it is both the key for the update below
                    // and the method's result.
                    returnString = additionalReader["IdentityNo"].ToString();
                }

            }


            catch (SqlException error)
            {
                SqlExceptionError(error);

                // If the bytes cannot be inserted, the method returns before any metadata is
                // written.
                return "";
            }


            finally
            {
                databaseConnection.Close();
            }


            // Update the new row

            try
            {

                SqlCommand userCommand = new SqlCommand();

                userCommand.Connection = databaseConnection;



                userCommand.CommandType = CommandType.Text;

                System.DateTime currentDateTime = DateTime.Now;

                DateTime dateTime = currentDateTime;
                string userString = "";
                // FileName and FileExtension go through ProperSqlString with the limits 100 and 9
                // before being placed in the text. Path.GetExtension keeps the dot, so "a.pdf"
                // gives ".pdf". Comment is stored empty.
                userString = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" +
                    ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly),9) + "', Comment = '" + "" + "', DateCreated = '" + ConvertToSqlDateTime(currentDateTime) +
                    "', DateModified = '" + ConvertToSqlDateTime(currentDateTime) + "', UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";

                userCommand.CommandText = String.Format(userString, this.Name);

                userCommand.Parameters.AddWithValue("@CustomerID", customerID);
                userCommand.Parameters.AddWithValue("@TableName", tableName);
                userCommand.Parameters.AddWithValue("@TableID", tableId);
                userCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                userCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                userCommand.Parameters.AddWithValue("@FileTableID", returnString);

                databaseConnection.Open();

                int numberOfAffectedRows = userCommand.ExecuteNonQuery();


            }

            catch (SqlException error)
            {
                SqlExceptionError(error);

                return "";

            }



            finally
            {
                databaseConnection.Close();
            }



            // On success the caller gets the new FileTableID as a string; "" means nothing was
            // stored.
            return returnString;

        }


        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {

            // Passing "" makes the five-argument version take the stored name from the path.
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");

        }



        /// <summary>
        /// Finds an active FileTable row by file name, narrowed by customer only when customerID is
        /// not empty and by owner only when both tableName and tableID are not empty, then writes
        /// its bytes to fileName. Only the name part is matched; for example, "C:\Temp\x.pdf"
        /// searches for "x.pdf" but writes to the full path.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            // Function selects a file from database and saves to that file (name)


            bool returnValue = true;


            SqlConnection myConnection2 = new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);


            string levelString = "";
            string tableString = "";

            string database = "";

            // levelString is empty at this point, so the customer filter is added only when a
            // customer id was given.
            if (customerID != levelString)
            {
                database = " AND CustomerID = @CustomerID";
            }


            // The owner filter needs both values; if only one of them is given, it is ignored and
            // the search covers all tables.
            if (tableName != "" && tableID != "")
            {
                tableString = " AND TableName = @TableName AND TableID = @TableID";
            }


            byte[] array = null;

            try
            {

                SqlCommand fileCommand = new SqlCommand();

                fileCommand.Connection = databaseConnection;

                fileCommand.CommandType = CommandType.Text;

                string fileString = "";

                fileString = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + database + tableString + " AND FileName = @FileName";



                fileCommand.CommandText = String.Format(fileString, this.Name);

                // All four parameters are added even when the filters above left their names out
                // of the SQL; SqlCommand accepts parameters that the text does not use.
                fileCommand.Parameters.AddWithValue("@CustomerID", customerID);
                fileCommand.Parameters.AddWithValue("@TableName", tableName);
                fileCommand.Parameters.AddWithValue("@TableID", tableID);
                fileCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName));


                databaseConnection.Open();

                SqlDataReader fileReader = fileCommand.ExecuteReader();

                if (fileReader.HasRows)
                {
                    // Only the first match is used; if several active rows share the name, which
                    // one comes back is not defined by the query.
                    fileReader.Read();

                    array = (byte[])fileReader["FileBinary"];


                }

            }


            catch (SqlException error)
            {
                SqlExceptionError(error);

                array = null;

                return false;

            }

            finally
            {
                databaseConnection.Close();
            }


            // The result depends only on writing the file. When no row matched, array is still
            // null, so SaveFileFromByteArray returns false and no file is created.
            returnValue = false;

            // Save file

            if (SaveFileFromByteArray(array, fileName) == true)
            {
                returnValue = true;
            }




            return returnValue;

        }


        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {

            // An empty customer id turns off the customer filter in the main overload.
            return SelectFileFromDatabase("", tableName, tableId, fileName);

        }


        /// <summary>
        /// Fetches a file by its FileTableID and writes it to fileName. Returns true only when the
        /// row exists and the file was written. A missing row is written to the error log but not
        /// shown to the user.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            // Function selects a file from database and saves to that file (name)


            bool returnValue = true;


            SqlConnection myConnection2 = new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);



            byte[] array = null;

            try
            {

                SqlCommand fileCommand = new SqlCommand();

                fileCommand.Connection = databaseConnection;

                fileCommand.CommandType = CommandType.Text;

                string fileString = "";

                fileString = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

                fileCommand.CommandText = String.Format(fileString, this.Name);

                fileCommand.Parameters.AddWithValue("@FileTableID", id);


                databaseConnection.Open();

                SqlDataReader fileReader = fileCommand.ExecuteReader();

                if (fileReader.HasRows)
                {
                    fileReader.Read();

                    array = (byte[])fileReader["FileBinary"];


                }
                else
                {
                    DateTime currentDateTime = DateTime.Now;

                    SaveErrorLogEntry(currentDateTime, "Could not select FileBinary from database.", "Error entry.");
                }

            }


            catch (SqlException error)
            {
                SqlExceptionError(error);

                array = null;

                return false;

            }

            finally
            {
                databaseConnection.Close();
            }


            returnValue = false;

            // Save file

            if (SaveFileFromByteArray(array, fileName) == true)
            {
                returnValue = true;
            }




            return returnValue;

        }




        /// <summary>
        /// Writes the bytes to fileName, replacing any existing file (FileMode.Create). A null
        /// array returns false without touching the disk. An empty array creates an empty file and
        /// returns true. Any I/O exception is logged and gives false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {

            if (byteArray != null)
            {
                try
                {

                    FileStream fileSave = new FileStream(fileName, FileMode.Create);
                    fileSave.Write(byteArray, 0, byteArray.Length);
                    fileSave.Close();
                    return true;
                }
                catch (Exception error)
                {
                    DateTime currentDateTime = DateTime.Now;

                    SaveErrorLogEntry(currentDateTime, "Could not create the file fetched from database.", error.Message);

                    return false;
                }
            }

            return false;

        }



        /// <summary>
        /// Replaces placeholder tokens in text with parts of dateTime. The %...NOW% tokens and the
        /// plain tokens produce the same values. Matching is case-sensitive, so only upper-case
        /// tokens are replaced.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, System.DateTime dateTime)
        {

            // Short and long date and time formats follow the current culture; for example, the
            // same date may print as 2024-03-05 or 3/5/2024.
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            // Numbers have no leading zero; March gives "3", and %DAYOFYEAR% for February 1 gives
            // "32".
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names come from the current thread's culture, so the same template
            // gives names in whichever language the process is running under.
            DateTimeFormatInfo dateTimeInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;


        }

        private string ReplaceWithCommonDateStrings(string text)
        {

            // The one-argument version uses the current local time for every token.
            System.DateTime currentDateTime = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, currentDateTime);


        }


        /// <summary>
        /// Records a reference to a file path in FileLink; the file's content is not stored, and
        /// the path is saved as given without being checked. Returns the new FileLink id as text,
        /// or "" when the path is empty or the insert fails.
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // An empty path returns early, so no connection is made and no row is written.
            if (path == "")
            {
                return "";
            }

            SqlConnection myConnection2 = new SqlConnection();


            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);


            // Add file

            string idString = "";

            string returnString;

            try
            {

                SqlCommand fileCommand = new SqlCommand();

                fileCommand.Connection = databaseConnection;

                fileCommand.CommandType = CommandType.Text;

                System.DateTime currentDateTime = System.DateTime.Now;

                System.DateTime DateTime = currentDateTime;


                string fileString = "";

                // The insert and the @@identity select run in one batch on one connection, so the
                // id that comes back belongs to this insert.
                fileString = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', " +
                    "@CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" + ConvertToSqlDateTime(currentDateTime) + "', '" + ConvertToSqlDateTime(currentDateTime) + "', " +
                    "@UserCreated, @UserModified); select @@identity as IdentityNo";

                fileCommand.CommandText = String.Format(fileString, this.Name);

                fileCommand.Parameters.AddWithValue("@CustomerID", customerID);
                fileCommand.Parameters.AddWithValue("@TableName", tableName);
                fileCommand.Parameters.AddWithValue("@TableID", tableID);
                fileCommand.Parameters.AddWithValue("@Path", path);
                fileCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                fileCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);


                databaseConnection.Open();

                SqlDataReader fileReader = fileCommand.ExecuteReader();

                if (fileReader.HasRows)
                {
                    fileReader.Read();

                    // If the batch returns no identity row, idString stays "" and the caller sees
                    // the same result as a failure.
                    idString = fileReader["IdentityNo"].ToString();
                }

            }


            catch (SqlException error)
            {
                SqlExceptionError(error);

                returnString = "";

                return returnString;

            }

            finally
            {
                databaseConnection.Close();
            }


            return idString;

        }

        /// <summary>
        /// Turns a table's display name back into its database table name by searching
        /// mainDatabaseTable; the first entry with that ShowName wins. strStandard_TextDocument is
        /// handled separately because it maps to "TextDocument". Returns "" for an empty name and
        /// "?" when there is no match.
        /// </summary>
        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
                return "";
            }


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



        /// <summary>
        /// The inverse of GetDatabaseTableFromName: database table name to display name. It uses
        /// the same special case and the same "" and "?" results.
        /// </summary>
        private string GetNameForDatabaseTable(string table)
        {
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


        // Events

        private void NoteFollowUp_Load(object sender, EventArgs e)
        {

            // The flag makes the one-time setup run only once, even if the Load event fires again.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }

        }



        /// <summary>
        /// The one-time setup. The flag is set first so that later Load events skip it. formOpen is
        /// set to false so that the next Activated event does the full data load.
        /// </summary>
        private void LoadAtFirstRun()
        {

            boolLoadFinished = true;

            DeclareCommonParameters();


            formOpen = false;



            // -1 matches no column index, so the note list starts with no sort column, and the
            // first sort will be ascending.
            currentColumnNote = -1;
            currentSortAscendingNote = true;


            // The saved form state is loaded before the layout pass, because the resize reads
            // control sizes such as the splitter distance.
            LoadNoteFollowUpForm();

            NoteFollowUpResizeForm();

            CheckFormValues(this);


        }



        private void NoteFollowUp_Activated(object sender, EventArgs e)
        {

            // formOpen is set at once so that later activations, such as switching back to the
            // window, do not reload everything. CloseForm clears it, so showing the window again
            // reloads.
            if (formOpen == false)
            {
                formOpen = true;


                // The order matters: file settings and settings come first, then server,
                // connection and user, which the database and user-settings checks below depend
                // on.
                LoadFileSettings();
                LoadSettings();

                LoadCurrentServer();
                LoadCurrentConnection();

                LoadCurrentUser();



                // If either the database lookup or the user-settings load fails, the list is not
                // filled. formOpen stays true, so no retry happens until the window is closed and
                // shown again.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                }

                else
                {
                    // Update the list

                    UpdateNoteFollowUpList();

                    // UpdateNoteFollowUpList has already filled the list; this clears the item
                    // fields that go with it.
                    ClearItem();
                }







            }

        }


        private void NoteFollowUp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user is cancelled, so the window is hidden and reused. Other
            // close reasons, such as application shutdown, go ahead, and CloseForm saves the form
            // state in both cases.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            CloseForm();
        }


        private void CloseForm()
        {
            // The form state is saved before the window is hidden, and formOpen is reset so that
            // the next activation does a fresh load.
            SaveNoteFollowUpForm();

            formOpen = false;

            this.Visible = false;
        }
        private void NoteFollowUp_SizeChanged(object sender, EventArgs e)
        {
            // Every size change repeats the layout pass, so the controls follow the window.
            NoteFollowUpResizeForm();
        }





        // Methods

        private void NoteFollowUpResizeForm()
        {
            // Resize form

            int changeWidth = this.Size.Width - Convert.ToInt32(autoScaleRatioX * 390) - Convert.ToInt32(autoScaleExtraX / 2);

            // Layout is based on a design size of 390 by 243 scaled by autoScaleRatio. changeWidth
            // and changeHeight are how far the window has grown beyond that size. With ratios of
            // 1, no extras, and a 490 by 343 window, both are 100, so splitContainer1 becomes 450
            // by 252 and buttonClose moves to (387, 270).
            int changeHeight = this.Size.Height - Convert.ToInt32(autoScaleRatioY * 243) - Convert.ToInt32(autoScaleExtraY / 2);
            splitContainer1.Size = new Size(Convert.ToInt32(autoScaleRatioX * 350) + changeWidth, Convert.ToInt32(autoScaleRatioY * 152) + changeHeight);

            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 287) + changeWidth, Convert.ToInt32(autoScaleRatioY * 170) + changeHeight);


            // This reads splitContainer1 after it is resized above, so the order of these lines
            // matters. The list fills the left panel less an 8-unit scaled margin.
            listViewNote.Size = new Size(splitContainer1.SplitterDistance - Convert.ToInt32(autoScaleRatioX * 8), splitContainer1.Height - Convert.ToInt32(autoScaleRatioY * 8));

            int size = splitContainer1.Width - splitContainer1.SplitterDistance;
            // The text box width is the right panel's width less 13 scaled units, and 63 scaled
            // units of the panel height are left free.
            textBox.Size = new Size(size - Convert.ToInt32(autoScaleRatioX * 13), splitContainer1.Height - Convert.ToInt32(autoScaleRatioY * 63));

            // The label and the date picker keep their horizontal position and move only down with
            // changeHeight.
            labelDate.Location = new Point(Convert.ToInt32(autoScaleRatioX * 9), Convert.ToInt32(autoScaleRatioY * 180) + changeHeight);
            dateTimePicker.Location = new Point(Convert.ToInt32(autoScaleRatioX * 106), Convert.ToInt32(autoScaleRatioY * 176) + changeHeight);


        }




        /// <summary>
        /// Fills listViewNote with active TableNote rows flagged for follow-up whose FollowUpDate
        /// is on or before the date picker's value. Each row is shown with the number of the record
        /// it belongs to, and one MultiSelect log entry is written after the read.
        /// </summary>
        private void UpdateNoteFollowUpList()
        {
            ClearItem();

            listViewNote.Items.Clear();

            SqlConnection myConnection2 = new SqlConnection();


            // Code for StatusStrip1

            ProcessStart();


            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            SqlDataReader catalogsReader;


            // START SQL READING
            try
            {

                SqlCommand catalogsCommand = new SqlCommand();

                catalogsCommand.Connection = databaseConnection;

                catalogsCommand.CommandType = CommandType.Text;

                string queryString = "";

                string loadQuery = "";

                // The cutoff comes from the date picker, not the clock, so the user can look ahead
                // to notes that become due later.
                System.DateTime currentDateTime = this.dateTimePicker.Value;

                loadQuery = "SELECT TableNote.TableName,TableNote.TableID,TableNote.Date,TableNote.FollowUpDate,TableNote.Comment FROM TableNote WHERE Active = 'True' AND FollowUp = 'True' " +
                    "AND FollowUpDate <= '" + ConvertToSqlDateTime(currentDateTime) + "'";



                queryString = loadQuery;


                catalogsCommand.CommandText = String.Format(queryString, this.Name);

                databaseConnection.Open();

                catalogsReader = catalogsCommand.ExecuteReader();

                if (catalogsReader.HasRows)
                {

                    while (catalogsReader.Read())
                    {
                        // Read table and get number/name for that table

                        string orderNumberColumn = "";

                        string tableName = "";
                        string tableTranslatedName = "";

                        // This chain maps each stored table name to a translated label and to the
                        // column that holds a readable number; for example, Bill uses BillNumber,
                        // BillRemind uses Number and Payment uses its own id.
                        if (catalogsReader["TableName"].ToString() == "OrderAgreement")
                        {
                            tableTranslatedName = strStandard_OrderAgreement;
                            orderNumberColumn = "OrderNumber";
                        }
                        else if (catalogsReader["TableName"].ToString() == "OrderService")
                        {
                            tableTranslatedName = strStandard_OrderService;
                            orderNumberColumn = "OrderNumber";
                        }
                        else if (catalogsReader["TableName"].ToString() == "OrderFee")
                        {
                            tableTranslatedName = strStandard_OrderFee;
                            orderNumberColumn = "OrderNumber";
                        }
                        else if (catalogsReader["TableName"].ToString() == "Bill")
                        {
                            tableTranslatedName = strStandard_Bill;
                            orderNumberColumn = "BillNumber";
                        }
                        else if (catalogsReader["TableName"].ToString() == "BillRemind")
                        {
                            tableTranslatedName = strStandard_BillRemind;
                            orderNumberColumn = "Number";
                        }
                        else if (catalogsReader["TableName"].ToString() == "CreditBill")
                        {
                            tableTranslatedName = strStandard_CreditBill;
                            orderNumberColumn = "BillNumber";
                        }
                        else if (catalogsReader["TableName"].ToString() == "Payment")
                        {
                            tableTranslatedName = strStandard_Payment;
                            orderNumberColumn = "PaymentID";
                        }
                        else if (catalogsReader["TableName"].ToString() == "Customer")
                        {
                            tableTranslatedName = strStandard_Customer;
                            orderNumberColumn = "CustomerNumber";
                        }


                        tableName = "";

                        string tableNumber = tableName;

                        // tableName is empty here, so the lookup runs only for tables the chain
                        // above recognised; for any other table, tableNumber stays "".
                        if (orderNumberColumn != tableName)
                        {
                            tableNumber = GetTableNumber(catalogsReader["TableName"].ToString(), catalogsReader["TableID"].ToString(), orderNumberColumn);
                        }





                        // A note is left out when its table is unknown or when its record is
                        // missing or inactive, because GetTableNumber returns "" in those cases.
                        if (tableNumber != "")
                        {
                            // The dates are parsed from the reader's string form under the current
                            // culture, then shown as short dates.
                            DateTime tableDate = Convert.ToDateTime(catalogsReader["Date"].ToString());
                            DateTime tableDateTime = Convert.ToDateTime(catalogsReader["FollowUpDate"].ToString());

                            NoteAddItem(tableDate.ToShortDateString(), tableDateTime.ToShortDateString(), tableTranslatedName, tableNumber, catalogsReader["Comment"].ToString());
                        }

                    }




                }

            }


            catch (SqlException error)
            {
                SqlExceptionError(error);

                return;


            }


            finally
            {
                databaseConnection.Close();
            }



            // Write new log entry

            InsertLogEntry(SqlTransactionType.MultiSelect, "TableNote", "-1");




            // Code for StatusStrip1

            ProcessStop();



        }



        /// <summary>
        /// The first value becomes the item text, and the rest fill the following columns in this
        /// order: follow-up date, type, number, comment.
        /// </summary>
        private void NoteAddItem(string date, string followUpDate, string type, string number, string comment)
        {
            var tt = new ListViewItem();

            tt.Text = date;

            tt.SubItems.Add(followUpDate);
            tt.SubItems.Add(type);
            tt.SubItems.Add(number);
            tt.SubItems.Add(comment);

            listViewNote.Items.Add(tt);

            if (tt is IDisposable)
                ((IDisposable)tt).Dispose();


        }

        /// <summary>
        /// Returns the value of tableColumn for the active row of tableName whose key (the table
        /// name plus "ID") equals tableID; for example, ("Bill", "42", "BillNumber") reads
        /// BillNumber from Bill WHERE BillID = 42. Returns "" when there is no such row or on a SQL
        /// error.
        /// </summary>
        private string GetTableNumber(string tableName, string tableID, string tableColumn)
        {
            SqlConnection myConnection2 = new SqlConnection();

            SqlConnection databaseConnection = ConnectToDatabase(databaseConnection2);

            string queryString3;

            string returnString = "";

            try
            {

                SqlCommand table3Command = new SqlCommand();

                table3Command.Connection = databaseConnection;

                table3Command.CommandType = CommandType.Text;

                queryString3 = "";

                // Only tableID is passed as a parameter; the table and column names go straight
                // into the text, so they must come from the fixed set chosen in
                // UpdateNoteFollowUpList.
                queryString3 = "SELECT " + tableColumn + " FROM " + tableName + " WHERE Active = 'True' AND " + tableName + "ID = @TableID";

                table3Command.CommandText = String.Format(queryString3, this.Name);

                table3Command.Parameters.AddWithValue("@TableID", tableID);

                databaseConnection.Open();

                SqlDataReader table3Reader = table3Command.ExecuteReader();

                if (table3Reader.HasRows)
                {
                    table3Reader.Read();

                    // Reading by tableColumn works because the SELECT returns exactly that one
                    // column under its own name.
                    returnString = table3Reader[tableColumn].ToString();


                }

            }

            catch (SqlException error)
            {
                SqlExceptionError(error);

                return "";
            }



            finally
            {
                databaseConnection.Close();
            }


            return returnString;


        }



    }
}
