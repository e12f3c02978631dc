using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class CustomerTemplate : System.Windows.Forms.Form
	{
        /// <summary>
        /// Copies one fee post onto a new bill in two phases. First it reads the first active
        /// FeePost row that matches searchString, then it inserts a new FeePost row with the same
        /// fee, price, VAT and description but linked to newBillID. searchString is appended
        /// directly after the Active condition, so it must start with a space and a connector such
        /// as " AND OrderFeeID = 5". If no row matches or the read fails, nothing is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // First
            SqlConnection sqlConnection = new SqlConnection();
            // One connection object serves both the read and the insert. Each phase opens it and
            // closes it again in its finally block, so the second Open starts from a closed
            // connection.
            sqlConnection = ConnectToDatabase(databaseConnection2);

            string orderFeeID       = "";
            string templateFeeID    = "";
            string price            = "";
            string vatText          = "";
            string vatPercent       = "";
            string description      = "";
            // The new post number is fetched before the source row is read. It is taken even when
            // the method later returns because no row matched.
            string number           = GetNewPostNumber();

            // Select Fee post that should be copied
            string billDate = "";
            try
            {
                SqlCommand sqlCommandGetLink = new SqlCommand();
                sqlCommandGetLink.Connection = sqlConnection;
                sqlCommandGetLink.CommandType = CommandType.Text;
                string sqlSelectLinkSearch = "";

                // Only the first row the reader returns is used. Every column is read back as text
                // through ToString and inserted again as a string parameter.
                sqlSelectLinkSearch =
                    "SELECT FeePost.OrderFeeID," +
                    "FeePost.TemplateFeeID," +
                    "FeePost.Price," +
                    "FeePost.Description,FeePost.BillDate," +
                    "FeePost.VatPercent," +
                    "FeePost.VatText " +
                    "FROM FeePost WHERE " +
                    "FeePost.Active = 'True'" + searchString;

                // String.Format replaces any {0} format item in the finished query text with the
                // form's Name.
                sqlCommandGetLink.CommandText = String.Format(sqlSelectLinkSearch, Name);
                sqlConnection.Open();

                SqlDataReader readerGetLinkRow = sqlCommandGetLink.ExecuteReader();

                // When nothing matches, the return inside try still runs the finally block, so the
                // connection is closed before the method leaves.
                if (readerGetLinkRow.HasRows)
                {
                    readerGetLinkRow.Read();
                    orderFeeID      = readerGetLinkRow["OrderFeeID"].ToString();
                    templateFeeID   = readerGetLinkRow["TemplateFeeID"].ToString();
                    price           = readerGetLinkRow["Price"].ToString();
                    description     = readerGetLinkRow["Description"].ToString();
                    // The bill date is kept exactly as the reader's ToString gives it and is
                    // passed back unchanged as the @BillDate parameter of the insert.
                    billDate = readerGetLinkRow["BillDate"].ToString();
                    vatPercent      = readerGetLinkRow["VatPercent"].ToString();
                    vatText         = readerGetLinkRow["VatText"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException sqlException)
            {
                // On a SQL error the exception is passed to SqlExceptionError and the method
                // returns, so the insert phase never runs.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }

            // Copy Fee post from order
            DateTime sqlTime = DateTime.Now;
            try
            {
                SqlCommand sqlCommandInsertLink = new SqlCommand();
                sqlCommandInsertLink.Connection = sqlConnection;
                sqlCommandInsertLink.CommandType = CommandType.Text;
                string sqlInsertQuery = "";

                // The copy is stored as active with BillRemindID '-1' and BillFee 'False', written
                // as literals. DateCreated and DateModified both come from the single sqlTime
                // value, so they are equal on the new row.
                sqlInsertQuery =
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
                    "[UserModified]) " +
                    "VALUES(" +
                    "'" + "True" + "', " +
                    "@BillID, " +
                    "'" + "-1" + "', " +
                    "@OrderFeeID, " +
                    "@TemplateFeeID, " +
                    "@Number, " +
                    "@Price, " +
                    "@VatText, " +
                    "@VatPercent, " +
                    "@Description, " +
                    "'" + "False" + "', " +
                    "@BillDate, " +
                    "'" + ConvertToSqlDateTime(sqlTime) + "', " +
                    "'" + ConvertToSqlDateTime(sqlTime) + "', " +
                    "@UserCreated, " +
                    "@UserModified)";

                sqlCommandInsertLink.CommandText = String.Format(sqlInsertQuery, Name);
                sqlCommandInsertLink.Parameters.AddWithValue("@BillID", newBillID);
                sqlCommandInsertLink.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                sqlCommandInsertLink.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                sqlCommandInsertLink.Parameters.AddWithValue("@Number", number);
                // Price and VAT percent were read through the current culture, so a comma decimal
                // separator is turned into a point before sending. For example "125,50" is sent as
                // "125.50" and "25,00" as "25.00".
                sqlCommandInsertLink.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommandInsertLink.Parameters.AddWithValue("@VatText", vatText);
                sqlCommandInsertLink.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommandInsertLink.Parameters.AddWithValue("@Description", description);
                sqlCommandInsertLink.Parameters.AddWithValue("@BillDate", billDate);
                // The creating and modifying user are both the logged-in user's name.
                sqlCommandInsertLink.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                sqlCommandInsertLink.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                sqlConnection.Open();

                // The insert runs when the reader is executed. No identity is selected here, so
                // the caller gets no id for the new fee post.
                SqlDataReader readerInsertLinkRow = sqlCommandInsertLink.ExecuteReader();
            }
            catch (SqlException sqlException)
            {
                // An insert failure is only reported. The method itself returns normally either
                // way, since its return type is void.
                SqlExceptionError(sqlException);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Brings every Stock row that is linked to an OrderService row in line with that order's
        /// amount, stored as a negative quantity. It returns the number of Stock rows changed, or 0
        /// when the update fails.
        /// </summary>
        private int SyncStockWithOrder()
        {
            // First
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            int rows = 0;

            DateTime dateTime = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlSelectQuery = "";

                // Quantity is set to the negated order amount, so an Amount of 3 becomes a
                // Quantity of -3. The != condition leaves rows that already hold -Amount
                // untouched, so their DateModified is not changed and the row count only covers
                // real changes.
                sqlSelectQuery =
                    "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, " +
                    "DateModified = '" + ConvertToSqlDateTime(dateTime) + "', " +
                    "UserModified = @UserModified " +
                    " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

                sqlCommand.CommandText = String.Format(sqlSelectQuery, Name);
                // The modifying user is passed as a parameter, while the timestamp is put into the
                // text through ConvertToSqlDateTime.
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                sqlConnection.Open();

                rows = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // Returning 0 here still runs the finally block that closes the connection.
                return 0;
            }
            finally
            {
                sqlConnection.Close();
            }

            // One log entry covers the whole batch. It uses the MultiUpdate type and "-1" as the
            // id because many rows may have been changed at once.
            if (rows > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            // The caller gets 0 both after an error and when every row already matched, so the two
            // cases look the same from outside.
            return rows;

        }

        /// <summary>
        /// Counts the active rows of a table. The key column name is built as the table name plus
        /// "ID", so "Stock" gives COUNT(StockID) FROM Stock, and COUNT only counts rows where that
        /// column is not null. It returns -1 on a SQL error.
        /// </summary>
        private long GetNumberOfActiveRows(string table)
        {
            // First
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            long   counter  = 0;

            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string sqlSelectQuery = "";

                // The table name is concatenated into both the column and the FROM clause, because
                // SQL parameters cannot stand for identifiers.
                sqlSelectQuery =
                    "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";

                sqlCommand.CommandText = String.Format(sqlSelectQuery, Name);
                sqlConnection.Open();

                SqlDataReader readerRow = sqlCommand.ExecuteReader();

                // A COUNT query returns one row even for an empty table, with the value 0. counter
                // keeps its initial 0 only if no row is read.
                if (readerRow.HasRows)
                {
                    readerRow.Read();
                    // The count is converted from its string form to a long.
                    counter = Convert.ToInt64(readerRow["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return -1;
            }
            finally
            {
                sqlConnection.Close();
            }

            return counter;

        }

		#region databaseFile

        /// <summary>
        /// Stores a file in FileTable in two steps and returns the new FileTableID as text, or ""
        /// on any failure. Step one inserts only the bytes and reads back the identity. Step two
        /// updates that row with the customer, owning table and id, file name, extension and audit
        /// fields. Checks on the path run before any connection is made.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
            // A blank name falls back to the file part of the path, so "C:\docs\a.pdf" gives
            // "a.pdf".
            if (fileNameOnly.Trim() == "")
            {
                fileNameOnly    = System.IO.Path.GetFileName(fullPath);
            }

            // A path that is not an existing file gets one of two messages. If it names a
            // directory, the user gets a warning; otherwise an error about an invalid file. Both
            // cases return "" without touching the database.
            if (!System.IO.File.Exists(fullPath))
            {
                if (System.IO.Directory.Exists(fullPath))
                {
                    string textMessage;
                    // The message language is picked from selectedLanguage, and any code not
                    // listed falls to the final else branch.
                    if (selectedLanguage == "en")
                    {
                        textMessage = "'" + fullPath + "' is a directory and not a file." + "\r\n" + "\r\n" + "Only files can be added.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        textMessage = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n" + "\r\n" + "Bare filer kan legges til.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        textMessage = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n" + "\r\n" + "Kun filer kan tilføjes.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        textMessage = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n" + "\r\n" + "Vain tiedostoja voidaan lisätä.";
                    }
                    else
                    {
                        textMessage = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n" + "\r\n" + "Endast filer kan läggas till.";
                    }
                    MessageBox.Show(textMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                }
                else
                {
                    string textMessage;
                    if (selectedLanguage == "en")
                    {
                        textMessage = "'" + fullPath + "' is an invalid file.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        textMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        textMessage = "'" + fullPath + "' er en ugyldig fil.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        textMessage = "'" + fullPath + "' on virheellinen tiedosto.";
                    }
                    else
                    {
                        textMessage = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    MessageBox.Show(textMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            // First
            SqlConnection SQLconnection = new SqlConnection();
            SQLconnection = ConnectToDatabase(databaseConnection2);
         
            string id = "";
            // The timeout is set on the shared databaseConnection2 settings object, so the value
            // of 0 stays for later calls that use it.
            databaseConnection2.ConnectTimeOut = 0;
            // Insert file
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = SQLconnection;
				sqlCommand.CommandType = System.Data.CommandType.Text;

                string sqlSelectQuery = "";
                // Insert and identity select run as one batch on the same connection, so
                // @@identity is the identity produced by this insert.
                sqlSelectQuery = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
				sqlCommand.CommandText = sqlSelectQuery;
				// A size of -1 declares varbinary(max). ReadAllBytes loads the whole file into
				// memory before it is sent.
				sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);
				SQLconnection.Open();

                SqlDataReader readerHasRows = sqlCommand.ExecuteReader();
                // If the batch yields no row, id stays "". That empty value is then used as
                // @FileTableID in the update and is also what the method returns.
                if (readerHasRows.HasRows)
			    {
                    readerHasRows.Read();
                    id = readerHasRows["IdentityNo"].ToString();
                }
			}
			catch (SqlException sqlException)
			{
                SqlExceptionError(sqlException);
				// Any SQL error in the insert ends the method with "", and the metadata update is
				// skipped.
				return "";
			}
			finally
			{
                SQLconnection.Close();
			}

            // Update link in FileTable
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = SQLconnection;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                DateTime sqlTime = DateTime.Now;

                string sqlSelectQuery = "";
                // File name and extension go through ProperSqlString capped at 100 and 9
                // characters. GetExtension includes the dot, so "report.pdf" gives ".pdf". Comment
                // is written as an empty string.
                sqlSelectQuery =
                    "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID" +
                    ", TableName = @TableName" +
                    ", TableID = @TableID" +
                    ", FileName = '" + ProperSqlString(fileNameOnly, 100) +
                    "', FileExtension = '" + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9) +
                    "', Comment = '" + "" +
                    "', DateCreated = '" + ConvertToSqlDateTime(sqlTime) +
                    "', DateModified = '" + ConvertToSqlDateTime(sqlTime) +
                    "', UserCreated = @UserCreated" +
                    ", UserModified = @UserModified" +
                    " WHERE FileTableID = @FileTableID";
                sqlCommand.CommandText = String.Format(sqlSelectQuery, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerID", customerID);
                sqlCommand.Parameters.AddWithValue("@TableName", tableName);
                sqlCommand.Parameters.AddWithValue("@TableID", tableId);
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                sqlCommand.Parameters.AddWithValue("@FileTableID", id);
                SQLconnection.Open();

                int intNoOfRowsUpdated;
                // The number of updated rows is stored but not checked. If this update throws
                // instead, the byte row from the first step stays in FileTable and "" is returned.
                intNoOfRowsUpdated = sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                SQLconnection.Close();
            }

            return id;
        }

        /// <summary>
        /// Overload that passes an empty name, so the stored name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}

        /// <summary>
        /// Finds an active FileTable row by file name, optionally narrowed by customer and by
        /// owning table and id, and writes its bytes to fileName. It returns true only when a row
        /// was found and the file was written.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			// returnCode is the constant true, so comparing with it just passes on the save
			// result.
			const bool returnCode = true;

            // First
            SqlConnection SQLconnection = new SqlConnection();
            SQLconnection = ConnectToDatabase(databaseConnection2);
            byte[] imageByteArray;

			string sqlCustomerID = "";
			string sqlTableName = "";

			// The customer filter is added only for a non-empty customerID. The table filter needs
			// both tableName and tableID to be non-empty. Parameters are added below under the
			// same conditions, so every placeholder in the text has a value.
			if (customerID != "")
				sqlCustomerID = " AND CustomerID = @CustomerID";

			if ((tableName != "") && (tableID != ""))
			{
				sqlTableName =
					" AND TableName = @TableName" +
					" AND TableID = @TableID";
			}


			// Fetch file
			try
			{
				SqlCommand sqlCommandGetImage = new SqlCommand();
				sqlCommandGetImage.Connection = SQLconnection;
				sqlCommandGetImage.CommandType = System.Data.CommandType.Text;
				
				string sqlSelectImageQuery = "";
				sqlSelectImageQuery = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + sqlCustomerID + sqlTableName +
					" AND FileName = @FileName";
				sqlCommandGetImage.CommandText = String.Format(sqlSelectImageQuery, Name);
				if (customerID != "")
					sqlCommandGetImage.Parameters.AddWithValue("@CustomerID", customerID);
				if ((tableName != "") && (tableID != ""))
				{
					sqlCommandGetImage.Parameters.AddWithValue("@TableName", tableName);
					sqlCommandGetImage.Parameters.AddWithValue("@TableID", tableID);
				}
				// Only the file name part is matched, so asking for "C:\out\a.pdf" finds the
				// stored "a.pdf", while the full path is still where the bytes are written.
				sqlCommandGetImage.Parameters.AddWithValue("@FileName", System.IO.Path.GetFileName(fileName));
				SQLconnection.Open();

				SqlDataReader readerFileRow = sqlCommandGetImage.ExecuteReader();

				// When several rows match, the first one the reader returns is used.
				if (readerFileRow.HasRows)
				{
                    readerFileRow.Read();
                    imageByteArray = (byte[])readerFileRow["FileBinary"];
                }
                else
                {
                    // With no match the array is null, and SaveFileFromByteArray then returns
                    // false without creating a file.
                    imageByteArray = null;
                }
            }
			catch (SqlException sqlException)
			{
                SqlExceptionError(sqlException);
                imageByteArray = null;
                // A SQL error returns false before any file is written; the finally still closes
                // the connection.
                return false;
            }
			finally
			{
				SQLconnection.Close();
			}

			// Save file
			return SaveFileFromByteArray(imageByteArray, fileName) == returnCode;
		}

        /// <summary>
        /// Overload without a customer filter. The customer condition is left out because
        /// customerID is empty.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return SelectFileFromDatabase("", tableName, tableId, fileName);
		}

        /// <summary>
        /// Fetches one file by its FileTableID and writes it to fileName. A missing row is recorded
        /// with SaveErrorLogEntry and leaves the array null, so the result is false.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName)
		{
			const bool  returnCode = true;

            // First
            SqlConnection SQLconnection = new SqlConnection();
            SQLconnection = ConnectToDatabase(databaseConnection2);

            byte[] imageByteArray = null;

            // Fetch file
            try
            {
                SqlCommand sqlCommandGetImage = new SqlCommand();
                sqlCommandGetImage.Connection = SQLconnection;
                sqlCommandGetImage.CommandType = System.Data.CommandType.Text;
				
                string sqlSelectImageQuery = "";
                sqlSelectImageQuery = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                sqlCommandGetImage.CommandText = String.Format(sqlSelectImageQuery, Name);
                // The id string is passed as a parameter; no other conditions are applied, so
                // inactive rows are found too.
                sqlCommandGetImage.Parameters.AddWithValue("@FileTableID", id);
                SQLconnection.Open();

                SqlDataReader readerFileRow = sqlCommandGetImage.ExecuteReader();

                if (readerFileRow.HasRows)
                {
                    readerFileRow.Read();
                    imageByteArray = (byte[])readerFileRow["FileBinary"];
                }
                else
                {
                    DateTime sqlTime = DateTime.Now;
                    SaveErrorLogEntry(sqlTime, "Could not select FileBinary from database.", "Error entry.");
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                imageByteArray = null;
                return false;
            }
            finally
            {
                SQLconnection.Close();
            }

			// Save file
			return SaveFileFromByteArray(imageByteArray, fileName) == returnCode;
		}

        /// <summary>
        /// Writes the bytes to fileName. FileMode.Create makes a new file or overwrites an existing
        /// one. A null array returns false without touching the disk. Any exception while writing
        /// is logged with its message and gives false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
		{
			if (byteArray != null)
			{
				try
				{
					System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create);
					fileStream.Write(byteArray, 0, byteArray.Length);
					// The stream is closed before true is returned, so the data is written out
					// when the caller sees success.
					fileStream.Close();
					return true;
				}
				catch (System.Exception error)
				{
                    DateTime sqlTime = DateTime.Now;
                    SaveErrorLogEntry(sqlTime, "Could not create the file fetched from database.", error.Message);
				}
				return false;
			}
			else
			{
				return false;
			}
		}

		#endregion databaseFile

		#region common string replace

        /// <summary>
        /// Replaces date placeholders in text with parts of dateTime formatted by the current
        /// culture. Each %...NOW% token gives the same value as its plain twin, so %DATENOW% and
        /// %DATE% both become the short date. No token is a substring of another, so the order of
        /// replacements does not change the result.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            // Year and month are written as plain numbers, so March gives "3" with no leading
            // zero.
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            // Day of year counts from 1, so 1 February gives "32".
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            // Month and day names come from the current thread culture, so the same date can read
            // differently on machines with other culture settings.
            System.Globalization.DateTimeFormatInfo dateTimeFormatInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Overload that fills the placeholders from the current local time.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text)
		{
            DateTime dateTime   = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
		}

		#endregion common string replace

        // File Path
        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            // Adds an active FileLink row that stores a path, not file contents, for the given
            // table, id and customer, and returns the new identity as text. An empty path returns
            // "" at once, and a SQL error also gives "".
            if (path == "")
            {
                return "";
            }

            // First
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);

            DateTime sqlTime = DateTime.Now;
            string sqlIdentity = "";
            try
            {
                SqlCommand sqlCommandInsertLink = new SqlCommand();
                sqlCommandInsertLink.Connection = sqlConnection;
                sqlCommandInsertLink.CommandType = CommandType.Text;
                string sqlInsertQuery = "";

                // The insert and the identity select share one batch, so IdentityNo belongs to
                // this new FileLink row. Comment is stored as an empty string and both dates use
                // the same sqlTime.
                sqlInsertQuery =
                    "INSERT INTO [FileLink] " +
                    "([Active]," +
                    "[CustomerID]," +
                    "[TableName]," +
                    "[TableID]," +
                    "[Path]," +
                    "[Comment]," +
                    "[DateCreated]," +
                    "[DateModified]," +
                    "[UserCreated]," +
                    "[UserModified]) " +
                    "VALUES(" +
                    "'" + "True" + "', " +
                    "@CustomerID, " +
                    "@TableName, " +
                    "@TableID, " +
                    "@Path, " +
                    "'" + "" + "', " +
                    "'" + ConvertToSqlDateTime(sqlTime) + "', " +
                    "'" + ConvertToSqlDateTime(sqlTime) + "', " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo";

                sqlCommandInsertLink.CommandText = String.Format(sqlInsertQuery, Name);
                sqlCommandInsertLink.Parameters.AddWithValue("@CustomerID", customerID);
                sqlCommandInsertLink.Parameters.AddWithValue("@TableName", tableName);
                sqlCommandInsertLink.Parameters.AddWithValue("@TableID", tableID);
                sqlCommandInsertLink.Parameters.AddWithValue("@Path", path);
                sqlCommandInsertLink.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                sqlCommandInsertLink.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                sqlConnection.Open();

                SqlDataReader readerInsertLinkRow = sqlCommandInsertLink.ExecuteReader();

                if (readerInsertLinkRow.HasRows)
                {
                    readerInsertLinkRow.Read();
                    sqlIdentity = readerInsertLinkRow["IdentityNo"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }

            return sqlIdentity;
        }

        // Analysis
        private string GetDatabaseTableFromName(string name)
        {
            // Maps a display name to its table name. An empty name gives "" and
            // strStandard_TextDocument gives "TextDocument". Otherwise the first mainDatabaseTable
            // entry whose ShowName matches wins, and "?" means no match.
            if (name == "")
            {
                return "";
            }

            if (name == strStandard_TextDocument)
            {
                return "TextDocument";
            }

            // i counts along with the foreach, so mainDatabaseTable[i] is the same element as mdt
            // on each pass.
            int i = 0;
            foreach (MainDatabaseTables mdt in mainDatabaseTable)
            {
                if (mainDatabaseTable[i].ShowName == name)
                {
                    return mainDatabaseTable[i].Name;
                }
                i ++;
            }

            // Return
            return "?";
        }

        private string GetNameForDatabaseTable(string table)
        {
            // Reverse of GetDatabaseTableFromName: a table name gives its ShowName, "TextDocument"
            // gives strStandard_TextDocument, "" gives "", and an unknown table gives "?".
            if (table == "")
            {
                return "";
            }

            if (table == "TextDocument")
            {
                return strStandard_TextDocument;
            }

            int i = 0;
            foreach (MainDatabaseTables mdt in mainDatabaseTable)
            {
                if (mainDatabaseTable[i].Name == table)
                {
                    return mainDatabaseTable[i].ShowName;
                }
                i++;
            }
            // Return
            return "?";
        }

        private void CustomerTemplate_Load(object sender, System.EventArgs e)
		{
			// The flag makes the first-run setup happen only once, even if Load is raised again.
			if (boolLoadFinished == false)
			{
				LoadAtFirstRun();
			}
		}
		private void LoadAtFirstRun()
		{
			// The flag is set before anything else, so a Load raised during setup does not run it
			// a second time.
			boolLoadFinished	 = true;

			DeclareCommonParameters();

			// formOpen false makes the next Activated event run the full connect-and-load
			// sequence.
			formOpen				= false;
		
			// Sorting starts on column 0, ascending, and matches the state that
			// listView_ColumnClick toggles.
			currentColumn			= 0;
			currentSortAscending	= true;
			currentCustomerTemplate    = "";

			boolChangeText			= true;

			// Load CustomerTemplate
			LoadCustomerTemplateForm();
			// Resize
			CustomerTemplateResizeForm();
		
			// Runs after the form has been loaded and resized.
			CheckFormValues(this);
		}

		#region common function

		private void CustomerTemplate_Activated(object sender, System.EventArgs e)
		{
			// Activated fires every time the form gains focus. The formOpen guard runs the loading
			// sequence once per opening, and CloseForm clears the guard so the next opening loads
			// again.
			if (formOpen == false)
			{
				formOpen = true;

				// Read Connection, Server, Font etc.
				LoadFileSettings();
				// Order matters. Settings and the current server are loaded first, then the
				// connection for that server and the user. Only then is the database reached and
				// the user's name and password checked.
				LoadSettings();
				LoadCurrentServer();

				// Load current connection according to selected server
				LoadCurrentConnection();
				LoadCurrentUser();

				// Load current connection according to selected server
				if (GetDatabaseFromServer(currentConnectionName) == false)
				{
					NoConnectionToServerMessage();
				}
				// Check if username and Password are correct
				else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
				{
					NoConnectionToServerMessage();
				}
				else
				{
					// Exit if no read is allowed
					if (loggedInUser.CustomerRead == 0)
					{
						NoUserAccessMessage();
						CloseForm();
					}

					// Load settings from database
					LoadDatabaseSettings();
				
					// The list is filled before the edit fields are cleared, and ProcessStop
					// follows them.
					UpdateCustomerTemplateList();
					CustomerTemplateClear();
				
					ProcessStop();
				}
			}
		}
		
		private void CustomerTemplate_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing by the user is cancelled so the form is hidden and kept for reuse. Other
			// close reasons let it close. CloseForm runs in both cases.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
		}


		/// <summary>
		/// Saves the form state, marks it closed so the next activation reloads everything, and
		/// hides it instead of disposing it.
		/// </summary>
		public void CloseForm()
		{
			SaveCustomerTemplateForm();
			formOpen = false;
			this.Visible = false;
		}

		private void controlBox_Leave(object sender, System.EventArgs e)
		{
			// Control whiteSpace is not allowed
			Control thisControl = (Control)sender;
			// Any control that uses this Leave handler has its text passed through ProperSqlString
			// when focus moves away.
			thisControl.Text = ProperSqlString(thisControl.Text);
		}

		#endregion common function



        private void buttonSaveNew_Click(object sender, System.EventArgs e)
		{
			CustomerTemplateSaveNew();
		}

		private void buttonSaveChanges_Click(object sender, System.EventArgs e)
		{
			CustomerTemplateSaveChanges();
		}

		private void buttonDelete_Click(object sender, System.EventArgs e)
		{
			CustomerTemplateDelete();
		}

		private void buttonClear_Click(object sender, System.EventArgs e)
		{
			CustomerTemplateClear();
		}

		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			// The change is validated first, then TextBoxChanged reacts to it.
			ValidateTextBoxChange(textBoxName);
			TextBoxChanged();
		}

		private void buttonClose_Click(object sender, System.EventArgs e)
		{
			CloseForm();
		}

		private void listView_ItemActivate(object sender, System.EventArgs e)
		{
			SelectCustomerTemplate();
		}

		private void listView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// Clicking the column that is already sorted flips the direction; a different column
			// starts ascending. For example, two clicks on column 2 sort it ascending and then
			// descending.
			if (e.Column == currentColumn)
			{
				if (currentSortAscending == true)
					currentSortAscending = false;
				else if (currentSortAscending == false)
					currentSortAscending = true;
			}
			else
				currentSortAscending = true;

			// The clicked column is stored as a short, the type currentColumn and SortListView
			// use, so the next click can be compared with it.
			currentColumn = (short)e.Column;

			SortListView(listView, (short)e.Column, currentSortAscending);				
		}
	}
}
