/*
 * Stores files, file links and fee posts in the database and handles the ColorCode form's events,
 * all within one partial form class. Each database helper gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for one command and closes it in finally, so a
 * second command reopens the same connection object. A file is stored in two steps: the bytes are
 * inserted and the new identity is read back, then that row's metadata is written against that
 * identity; retrieval reads the bytes and writes them to disk through SaveFileFromByteArray. SQL
 * errors go to SqlExceptionError, and the method then returns an empty or failure value. The form
 * events reload settings and the user once each time the form is shown, guarded by formOpen, and
 * set which save button is enabled from the current selection.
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
    public partial class ColorCode : Form
    {
        /// <summary>
        /// Copies the first active FeePost row that matches the filter onto the bill newBillID as a
        /// new active post, with a fresh post number, BillRemindID '-1', BillFee 'False', and the
        /// current time and user as creator and modifier; if no row matches or the select fails,
        /// nothing is inserted.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
		{
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string text2 = text;
			string text4 = text;
			string text5 = text;
			string text6 = text;
			string str = text;
			// The new post number is fetched before the select, so it is requested even when no
			// row is found to copy.
			string text3 = this.GetNewPostNumber();
			string billDate = "";
			try
			{
                SqlCommand sqlCommand= new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str2 = "";
				// searchString is appended straight after the Active condition, so it must begin
				// with its own conjunction, e.g. " AND FeePost.BillID = 5".
				str2 = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
				// The query has no {0} placeholder, so Format returns it unchanged; a brace inside
				// searchString would make Format throw FormatException.
				sqlCommand.CommandText = string.Format(str2, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Only the first returned row is read, so a filter that matches several posts
					// copies just one of them.
					sqlDataReader.Read();
					text = sqlDataReader["OrderFeeID"].ToString();
					text2 = sqlDataReader["TemplateFeeID"].ToString();
					text4 = sqlDataReader["Price"].ToString();
					text5 = sqlDataReader["VatText"].ToString();
					text6 = sqlDataReader["VatPercent"].ToString();
					str = sqlDataReader["Description"].ToString();
					billDate = sqlDataReader["BillDate"].ToString();
				}
				else
				{
					// Returning inside try still runs the finally block, so the connection is
					// closed before leaving.
					return;
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			// The timestamp is taken once so that DateCreated and DateModified get the same value.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				string str2 = "";
				str2 = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(str2, this.Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderFeeID", text);
				sqlCommand2.Parameters.AddWithValue("@TemplateFeeID", text2);
				sqlCommand2.Parameters.AddWithValue("@Number", text3 ?? "");
				// The reader's value turns into text in the current culture, which may use a
				// decimal comma; replacing it gives e.g. "12,50" to "12.50" before the value goes
				// to SQL.
				sqlCommand2.Parameters.AddWithValue("@Price", text4.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", text5);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", text6.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", str);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
			}
			finally
			{
				sqlConnection.Close();
			}
		}
        /// <summary>
        /// Sets every Stock row's Quantity to the negative of its linked OrderService Amount, e.g.
        /// Amount 3 gives Quantity -3, and returns how many rows changed, or 0 on a SQL error.
        /// </summary>
        private int SyncStockWithOrder()
		{
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			int num = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				DateTime now = DateTime.Now;
				// The inequality condition skips rows that already hold the negated amount, so the
				// returned count covers only rows that really changed.
				str = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" + "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
				sqlCommand.CommandText = string.Format(str, this.Name);
				sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				num = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// One log entry covers the whole multi-row update, with "-1" in place of a single
			// record ID, and it is written only when at least one row changed.
			if (num > 0)
			{
				this.InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}
			return num;
		}
		/// <summary>
		/// Counts active rows, assuming the key column is the table name plus "ID", e.g. "Customer"
		/// queries COUNT(CustomerID) FROM Customer; returns -1 on a SQL error so that callers can
		/// tell failure from an empty table.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string str = "";
			long result = 0L;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				str = "";
				str = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(str, this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// COUNT always yields one row, so a result of 0 here means no active rows.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return -1L;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}
		/// <summary>
		/// Stores a file's bytes in FileTable and returns the new FileTableID as a string, or ""
		/// when the path is not an existing file or either SQL step fails.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// A blank display name falls back to the name part of the path, e.g. "C:\\docs\\a.pdf"
			// gives "a.pdf".
			if (fileNameOnly.Trim() == "")
			{
				fileNameOnly = Path.GetFileName(fullPath);
			}
			// A path that does not exist as a file gets one of two messages, one for a directory
			// and one for anything else; the text is chosen from selectedLanguage, and any other
			// code gets the final branch.
			if (!File.Exists(fullPath))
			{
				string text;
				if (Directory.Exists(fullPath))
				{
					if (this.selectedLanguage == "en")
					{
						text = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
					}
					else if (this.selectedLanguage == "no")
					{
						text = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
					}
					else if (this.selectedLanguage == "de")
					{
						text = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
					}
					else
					{
						text = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
					}
					MessageBox.Show(text, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return "";
				}
				if (this.selectedLanguage == "en")
				{
					text = "'" + fullPath + "' is an invalid file.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "'" + fullPath + "' er en ugyldig fil.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "'" + fullPath + "' er en ugyldig fil.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "'" + fullPath + "' on virheellinen tiedosto.";
				}
				else
				{
					text = "'" + fullPath + "' är en ogiltig fil.";
				}
				MessageBox.Show(text, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return "";
			}
			else
			{
				SqlConnection connection = new SqlConnection();
				SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
				string str = "";
				this.databaseConnection2.ConnectTimeOut = 0;
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string str2 = "";
					// The bytes are inserted alone, and SELECT @@identity in the same batch
					// returns the new row's key as IdentityNo for the metadata update that
					// follows.
					str2 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
					sqlCommand.CommandText = str2;
					// Size -1 maps to varbinary(max); the whole file is read into memory before it
					// is sent.
					sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					string result = "";
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						str = sqlDataReader["IdentityNo"].ToString();
					}
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}
				// The metadata is written as a second command, keyed by the identity from the
				// first, which marks the row Active only once its bytes are stored.
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = sqlConnection;
					sqlCommand2.CommandType = CommandType.Text;
					DateTime now = DateTime.Now;
					DateTime value = now;
					string str2 = "";
					// The name and extension are embedded in the text after passing through
					// ProperSqlString with 100 and 9 as its limits; GetExtension keeps the dot, so
					// "a.pdf" stores ".pdf".
					str2 = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + this.ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + this.ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
					sqlCommand2.CommandText = string.Format(str2, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
					sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					sqlCommand2.Parameters.AddWithValue("@FileTableID", str);
					sqlConnection.Open();
					int num = sqlCommand2.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					return "";
				}
				finally
				{
					sqlConnection.Close();
				}
				return str;
			}
		}
		/// <summary>
		/// Passing an empty display name makes the full overload take the name from the path.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}
		/// <summary>
		/// Finds an active stored file by name and writes its bytes to fileName; returns true only
		/// when a matching row was found and the file was written.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			bool result = true;
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string text2 = text;
			string text3 = text;
			// text is still "" here, so the customer filter is added only for a non-empty
			// customerID.
			if (customerID != text)
			{
				text = " AND CustomerID = @CustomerID";
			}
			// The table filter is added only when both tableName and tableID are non-empty; with
			// either one empty, the search ignores the owning record.
			if (tableName != "" && tableID != "")
			{
				text3 = " AND TableName = @TableName AND TableID = @TableID";
			}
			byte[] array = null;
			try
			{
				SqlCommand sqlCommand= new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				str = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + text + text3 + " AND FileName = @FileName";
				sqlCommand.CommandText = string.Format(str, this.Name);
				// All four parameters are always supplied, even when their condition was left out
				// of the query text.
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				// Only the name part is matched against FileName, while the full path is where the
				// file is written, e.g. "C:\\tmp\\a.pdf" looks up "a.pdf" and saves to
				// C:\\tmp\\a.pdf.
				sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// When several rows match, only the first returned row's bytes are used.
					sqlDataReader.Read();
					array = (byte[])sqlDataReader["FileBinary"];
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			bool result2;
			// result is true, so this just passes on SaveFileFromByteArray's outcome; no match
			// leaves array null, which gives false.
			if (this.SaveFileFromByteArray(array, fileName) == result)
			{
				result2 = true;
			}
			else
			{
				result2 = false;
			}
			return result2;
		}
		/// <summary>
		/// An empty customer ID makes the full overload leave out the customer filter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return this.SelectFileFromDatabase("", tableName, tableId, fileName);
		}
		/// <summary>
		/// Looks a file up by its FileTableID alone, with no Active check, and writes it to
		/// fileName; a missing row is logged as an error and gives false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			bool result = true;
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			byte[] array = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string str = "";
				str = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
				sqlCommand.CommandText = string.Format(str, this.Name);
				sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					array = (byte[])sqlDataReader["FileBinary"];
				}
				else
				{
					DateTime now = DateTime.Now;
					this.SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			bool result2;
			if (this.SaveFileFromByteArray(array, fileName) == result)
			{
				result2 = true;
			}
			else
			{
				result2 = false;
			}
			return result2;
		}
		/// <summary>
		/// Writes the bytes to fileName, replacing any existing file because of FileMode.Create;
		/// returns false without logging for null input, and logs any write exception before
		/// returning false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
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
					DateTime now = DateTime.Now;
					this.SaveErrorLogEntry(now, "Could not create the file fetched from database.", ex.Message);
					return false;
				}
			}
			return false;
		}
		/// <summary>
		/// Replaces date placeholders in text with parts of dateTime formatted in the current
		/// culture; each ...NOW token gives the same value as its plain counterpart.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
		{
			text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIMENOW%", dateTime.ToString());
			text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
			// Year, month and day of year are inserted as plain integers without padding, so the
			// third month gives "3".
			int year = dateTime.Year;
			text = text.Replace("%YEARNOW%", year.ToString());
			int month = dateTime.Month;
			text = text.Replace("%MONTHNOW%", month.ToString());
			text = text.Replace("%DATE%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIME%", dateTime.ToString());
			text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
			int year2 = dateTime.Year;
			text = text.Replace("%YEAR%", year2.ToString());
			int month2 = dateTime.Month;
			text = text.Replace("%MONTH%", month2.ToString());
			int dayOfYear = dateTime.DayOfYear;
			text = text.Replace("%DAYOFYEAR%", dayOfYear.ToString());
			// Month and day names come from the current culture's DateTimeFormatInfo, so they
			// follow the user's language settings.
			DateTimeFormatInfo format = DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", format.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", format.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", format.GetAbbreviatedMonthName(dateTime.Month));
			return text.Replace("%ABBREVIATEDDAYNAME%", format.GetAbbreviatedDayName(dateTime.DayOfWeek));
		}
		/// <summary>
		/// Fills the placeholders with the current local time.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text)
		{
			DateTime now = DateTime.Now;
			return this.ReplaceWithCommonDateStrings(text, now);
		}
		/// <summary>
		/// Records a link to a file path, not its contents, in FileLink and returns the new row's
		/// identity, or "" for an empty path or a SQL error.
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			// An empty path returns before any connection is opened.
			if (path == "")
			{
				return "";
			}
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string result = "";
			SqlCommand sqlCommand;
			SqlDataReader sqlDataReader;
			DateTime now;
			DateTime value;
			try
			{
				sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				now = DateTime.Now;
				value = now;
				text = "";
				// The identity is selected in the same batch as the insert, so the reader's single
				// row holds the new FileLink key.
				text = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
				sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}
		/// <summary>
		/// Maps a table's display name to its database table name; "TextDocument" is checked before
		/// the array, the first ShowName match wins, and "?" means no match, while "" is returned
		/// only for empty input.
		/// </summary>
		private string GetDatabaseTableFromName(string name)
		{
			if (name == "")
			{
				return "";
			}
			if (name == this.strStandard_TextDocument)
			{
				return "TextDocument";
			}
			MainDatabaseTables[] array = this.mainDatabaseTable;
			for (int i = 0; i < array.Length; i++)
			{
				MainDatabaseTables color = array[i];
				if (color.ShowName == name)
				{
					return this.mainDatabaseTable[i].Name;
				}
			}
			return "?";
		}
		/// <summary>
		/// The reverse of GetDatabaseTableFromName, mapping a table name to its display name with
		/// the same "", special-case and "?" rules.
		/// </summary>
		private string GetNameForDatabaseTable(string table)
		{
			if (table == "")
			{
				return "";
			}
			if (table == "TextDocument")
			{
				return this.strStandard_TextDocument;
			}
			MainDatabaseTables[] array = this.mainDatabaseTable;
			for (int i = 0; i < array.Length; i++)
			{
				MainDatabaseTables color = array[i];
				if (color.Name == table)
				{
					return this.mainDatabaseTable[i].ShowName;
				}
			}
			return "?";
		}
        /// <summary>
        /// boolLoadFinished makes the first-run setup happen once, even if Load is raised again.
        /// </summary>
        private void ColorCode_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                this.LoadAtFirstRun();
            }
        }
        private void LoadAtFirstRun()
        {
            // The flag is set before any setup runs.
            this.boolLoadFinished = true;
            this.DeclareCommonParameters();
            this.formOpen = false;
            this.currentColumnColorCode = 0;
            this.currentSortAscendingColorCode = true;
            this.currentColorCode = "";
            this.boolChangeText = true;
            this.LoadColorCodeForm();
            this.ColorCodeResizeForm();
            this.CheckFormValues(this, 0.3, 0.75);
        }
        /// <summary>
        /// Runs the full reload only when formOpen is false, so it runs once each time the form is
        /// shown; CloseForm clears the flag again.
        /// </summary>
        private void ColorCode_Activated(object sender, EventArgs e)
        {
            bool flag = true;
            if (this.formOpen == flag)
            {
                return;
            }
            this.formOpen = true;
            // Settings, server, connection and user are loaded in this order before connecting,
            // because the connection step uses currentConnectionName and the login step uses the
            // current user's name and password.
            this.LoadFileSettings();
            this.LoadSettings();
            this.LoadCurrentServer();
            this.LoadCurrentConnection();
            this.LoadCurrentUser();
            if (!this.GetDatabaseFromServer(this.currentConnectionName))
            {
                // On a failed connection or login, formOpen stays true, so activating again does
                // not retry until the form has been closed.
                this.NoConnectionToServerMessage();
                return;
            }
            if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
            {
                this.NoConnectionToServerMessage();
                return;
            }
            // A user without CustomerRead rights is told so, and the form is hidden.
            if ((short)this.loggedInUser.CustomerRead == 0)
            {
                this.NoUserAccessMessage();
                this.CloseForm();
            }
            this.UpdateColorCodeList();
            this.ColorCodeClear();
            this.ProcessStop();
        }
        /// <summary>
        /// A close started by the user is cancelled and the form is only hidden, so the same
        /// instance can be shown again; closes for other reasons go ahead, and both paths save the
        /// form state first.
        /// </summary>
        private void ColorCode_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.CloseForm();
        }
        /// <summary>
        /// Saves the form state and clears formOpen, so the next activation reloads settings and
        /// data.
        /// </summary>
        private void CloseForm()
        {
            this.SaveColorCodeForm();
            this.formOpen = false;
            base.Visible = false;
        }
        /// <summary>
        /// Shared Leave handler: when focus leaves a box, its text is rewritten through
        /// ProperSqlString.
        /// </summary>
        private void controlBox_Leave(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            control.Text = this.ProperSqlString(control.Text);
        }
        private void buttonSaveNew_Click(object sender, EventArgs e)
        {
            this.ColorCodeSaveNew();
        }
        private void buttonSaveChanges_Click(object sender, EventArgs e)
        {
            this.ColorCodeSaveChanges();
        }
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            this.ColorCodeDelete();
        }
        private void buttonClear_Click(object sender, EventArgs e)
        {
            this.ColorCodeClear();
        }
        /// <summary>
        /// Each edit is validated first, and then the save buttons' state is worked out again.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTextBoxChange(this.textBoxName);
            this.ColorCodeTextBoxChanged();
        }
        private void textBoxComment_TextChanged(object sender, EventArgs e)
        {
            this.ValidateTextBoxChange(this.textBoxComment);
            this.ColorCodeTextBoxChanged();
        }
        /// <summary>
        /// A company selection counts as an edit, so it also reruns the save-button logic.
        /// </summary>
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.ColorCodeTextBoxChanged();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.CloseForm();
        }
        private void listViewColorCode_ItemActivate(object sender, EventArgs e)
        {
            this.SelectColorCode();
        }
        /// <summary>
        /// Clicking the sorted column flips the direction, and clicking another column starts
        /// ascending; e.g. two clicks on column 2 sort it ascending and then descending.
        /// </summary>
        private void listViewColorCode_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool flag = true;
            if (e.Column == (int)this.currentColumnColorCode)
            {
                bool flag2 = this.currentSortAscendingColorCode;
                if (flag2 == flag)
                {
                    this.currentSortAscendingColorCode = false;
                }
                else if (!flag2)
                {
                    this.currentSortAscendingColorCode = true;
                }
            }
            else
            {
                this.currentSortAscendingColorCode = true;
            }
            this.currentColumnColorCode = (short)e.Column;
            this.SortListView(this.listViewColorCode, (short)e.Column, this.currentSortAscendingColorCode);
        }
        /// <summary>
        /// Save Changes is enabled only when a color code is selected, boolChangeText is true and
        /// the name is non-empty; Save New only when none is selected and the name is non-empty, so
        /// at most one of the two is enabled.
        /// </summary>
        private void ColorCodeTextBoxChanged()
        {
            if (!string.IsNullOrEmpty(this.currentColorCode) && this.boolChangeText == true && !string.IsNullOrEmpty(this.textBoxName.Text))
            {
                this.buttonSaveChanges.Enabled = true;
            }
            else
            {
                this.buttonSaveChanges.Enabled = false;
            }
            if (string.IsNullOrEmpty(this.currentColorCode) && !string.IsNullOrEmpty(this.textBoxName.Text))
            {
                this.buttonSaveNew.Enabled = true;
                return;
            }
            this.buttonSaveNew.Enabled = false;
        }
    }
}
