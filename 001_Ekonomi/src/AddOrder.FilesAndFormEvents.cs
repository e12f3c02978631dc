/*
 * Copies fee posts onto bills, syncs stock quantities with order services, counts active rows,
 * stores files as binary blobs or path links and writes them back to disk, expands date
 * placeholders, and drives the wait form, connection retries and the form's load, activate and
 * close events. Each database method gets a connection from ConnectToDatabase(databaseConnection2)
 * and opens it only around one command. It closes the connection in a finally block and reports
 * any SqlException through SqlExceptionError, returning an empty, zero, -1 or false value instead
 * of throwing. Activation loads settings, connection and user before any data is read. Closing by
 * the user only hides the form, so formOpen decides whether the next activation runs the full
 * setup again.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Design;


namespace Ekonomi
{
	public partial class AddOrder : Form
	{
		/// <summary>
		/// Reads the first active FeePost row that matches searchString and inserts a copy of it
		/// linked to newBillID. The copy gets a new post number, BillRemindID '-1', BillFee 'False'
		/// and the current user and time. searchString is appended directly after the Active
		/// filter, so it has to continue the WHERE clause, for example with ' AND ...'. If nothing
		/// matches or the read fails, nothing is inserted.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string s1 = "";
			string str2 = s1;
			string str3 = s1;
			string str4 = s1;
			string str5 = s1;
			string str6 = s1;
			string str7 = s1;
			// GetNewPostNumber is called before the select, so it runs even when no matching row
			// is found and the method returns early.
			string newPostNumber = this.GetNewPostNumber();
			string billDate = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string s2 = "";
				string str1 = s2 + "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
				sqlCommand.CommandText = string.Format(str1, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first matching row is copied and any further matches are ignored. When
				// there are no rows the method returns, and the finally block still closes the
				// connection.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					str2 = sqlDataReader["OrderFeeID"].ToString();
					str3 = sqlDataReader["TemplateFeeID"].ToString();
					str4 = sqlDataReader["Price"].ToString();
					str5 = sqlDataReader["VatText"].ToString();
					str6 = sqlDataReader["VatPercent"].ToString();
					str7 = sqlDataReader["Description"].ToString();
					billDate = sqlDataReader["BillDate"].ToString();
				}
				else
					return;
			}
			catch (SqlException ex)
			{
				// A failed read is reported and the method returns before the insert step, so no
				// copy is made.
				this.SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// One timestamp is used for both DateCreated and DateModified, so the two columns get
			// the same value.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection2;
				sqlCommand2.CommandType = CommandType.Text;
				string s3 = "";
				string str14 = s3 + "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(str14, this.Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderFeeID", str2);
				sqlCommand2.Parameters.AddWithValue("@TemplateFeeID", str3);
				sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
				// If the current culture writes a comma as the decimal separator, a value such as
				// '125,50' is sent as '125.50'.
				sqlCommand2.Parameters.AddWithValue("@Price", str4.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", str5);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", str6.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", str7);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName);
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
				sqlConnection2.Open();
				// The INSERT runs through ExecuteReader and no result is read; closing the
				// connection in the finally block ends the command.
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex)
			{
				// Errors from the insert are only reported, because the method returns nothing
				// that could signal them.
				this.SqlExceptionError(ex);
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Sets each linked Stock row's Quantity to the negative of its OrderService.Amount (an
		/// Amount of 3 gives -3) and returns how many rows changed. Rows that already match are
		/// excluded by the WHERE clause, so the count covers only real changes. One MultiUpdate log
		/// entry with id '-1' is written only when at least one row changed, and 0 is returned on a
		/// SQL error.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			int num1 = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string s = "";
				DateTime now = DateTime.Now;
				// UPDATE ... FROM joins Stock to OrderService on OrderServiceID, so stock rows
				// without a linked order service are not touched.
				string str1 = s + "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified" + "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
				sqlCommand.CommandText = string.Format(str1, this.Name);
				sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
				sqlConnection2.Open();
				num1 = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return 0;
			}
			finally
			{
				sqlConnection2.Close();
			}
			if (num1 > 0)
				this.InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			return num1;
		}

		/// <summary>
		/// Counts the rows with Active = 'True' in the given table and takes the key column to be
		/// the table name followed by 'ID', so 'Customer' counts CustomerID. table goes into the
		/// SQL text as an identifier, not as a parameter. The method returns -1 on a SQL error, so
		/// a failure can be told apart from an empty table, which gives 0.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			long num = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string s = "";
				string str1 = s + "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(str1, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// COUNT always returns one row. Its value passes through ToString before it is
					// converted to long.
					num = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return -1;
			}
			finally
			{
				sqlConnection2.Close();
			}
			return num;
		}

		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// A blank or whitespace-only name falls back to the file part of fullPath, so
			// C:\docs\offer.pdf gives offer.pdf.
			if (fileNameOnly.Trim() == "")
				fileNameOnly = Path.GetFileName(fullPath);
			if (!File.Exists(fullPath))
			{
				// Directory.Exists is checked only after File.Exists has failed, to choose between
				// the directory message and the invalid-file message.
				if (Directory.Exists(fullPath))
				{
					string str;
					// Any language code other than the four listed falls through to the last
					// branch's text.
					if (this.selectedLanguage == "en")
						str = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
					else if (this.selectedLanguage == "no")
						str = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
					else if (this.selectedLanguage == "de")
						str = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
					else if (this.selectedLanguage == "fi")
						str = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
					else
						str = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
					// The directory case uses the standard message title with an exclamation icon,
					// while the invalid-file case below uses the error title with a stop icon.
					MessageBox.Show(str, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return "";
				}
				string str1;
				if (this.selectedLanguage == "en")
					str1 = "'" + fullPath + "' is an invalid file.";
				else if (this.selectedLanguage == "no")
					str1 = "'" + fullPath + "' er en ugyldig fil.";
				else if (this.selectedLanguage == "de")
					str1 = "'" + fullPath + "' er en ugyldig fil.";
				else if (this.selectedLanguage == "fi")
					str1 = "'" + fullPath + "' on virheellinen tiedosto.";
				else
					str1 = "'" + fullPath + "' är en ogiltig fil.";
				MessageBox.Show(str1, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return "";
			}
			else
			{
				SqlConnection sqlConnection1 = new SqlConnection();
				SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
				string s = "";
				// The timeout is changed on databaseConnection2 itself after this connection was
				// created, so the value stays on that object for later calls.
				this.databaseConnection2.ConnectTimeOut = 0;
				try
				{
					SqlCommand sqlCommand1 = new SqlCommand();
					sqlCommand1.Connection = sqlConnection2;
					sqlCommand1.CommandType = CommandType.Text;
					string str2 = "";
					string str3 = str2 + "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
					sqlCommand1.CommandText = str3;
					// A size of -1 maps the parameter to varbinary(max), and the whole file is
					// read into memory at once.
					sqlCommand1.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
					sqlConnection2.Open();
					SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						// @@identity gives the last identity created in the session. The value is
						// kept as a string and reused as @FileTableID in the update.
						s = sqlDataReader["IdentityNo"].ToString();
					}
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					// If the binary insert fails there is no row id, so the update step is
					// skipped.
					return "";
				}
				finally
				{
					sqlConnection2.Close();
				}
				try
				{
					SqlCommand sqlCommand2 = new SqlCommand();
					sqlCommand2.Connection = sqlConnection2;
					sqlCommand2.CommandType = CommandType.Text;
					DateTime now = DateTime.Now;
					string str2 = "";
					// FileName and FileExtension go through ProperSqlString with limits of 100 and
					// 9 characters and are written into the SQL text. All the other values are
					// parameters.
					string str3 = str2 + "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + this.ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + this.ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
					sqlCommand2.CommandText = string.Format(str3, this.Name);
					sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
					sqlCommand2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
					sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName);
					sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
					// If the first step returned no id, s is empty, the update matches no row, and
					// the empty id is what the method returns.
					sqlCommand2.Parameters.AddWithValue("@FileTableID", s);
					sqlConnection2.Open();
					sqlCommand2.ExecuteNonQuery();
				}
				catch (SqlException ex)
				{
					this.SqlExceptionError(ex);
					// When this step fails, '' is returned, and the row from the first step keeps
					// only its binary.
					return "";
				}
				finally
				{
					sqlConnection2.Close();
				}
				return s;
			}
		}

		/// <summary>
		/// Overload that takes the stored file name from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}

		/// <summary>
		/// Finds an active FileTable row by file name and writes its bytes to fileName. The search
		/// is narrowed by CustomerID when customerID differs from '' and by TableName and TableID
		/// when both are non-empty. Only the name part of fileName is matched in the database,
		/// while the full path is where the file is saved, so C:\temp\offer.pdf looks up offer.pdf
		/// and writes into C:\temp. The method returns false on a SQL error, when nothing matches,
		/// or when the write fails.
		/// </summary>
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string s1 = "";
			string str1 = s1;
			string str2 = s1;
			// A null customerID also differs from '' and so adds the filter; it is then matched as
			// ''.
			if (customerID != s1)
				str1 = " AND CustomerID = @CustomerID";
			if (tableName != "" && tableID != "")
				str2 = " AND TableName = @TableName AND TableID = @TableID";
			byte[] buffer = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string s2 = "";
				string str3 = s2 + "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + str1 + str2 + " AND FileName = @FileName";
				sqlCommand.CommandText = string.Format(str3, this.Name);
				// All four parameters are always added, and any that the chosen SQL text does not
				// use are simply ignored.
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// When several rows share the name, only the first one returned is saved.
					buffer = (byte[])sqlDataReader["FileBinary"];
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				buffer = null;
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			return this.SaveFileFromByteArray(buffer, fileName);
		}

		/// <summary>
		/// Overload without a customer filter.
		/// </summary>
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return this.SelectFileFromDatabase("", tableName, tableId, fileName);
		}

		/// <summary>
		/// Reads FileBinary by its FileTableID and saves it to fileName. A missing row is written
		/// to the error log, and SaveFileFromByteArray then gets null and returns false.
		/// </summary>
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			byte[] buffer = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string s = "";
				string str1 = s + "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
				sqlCommand.CommandText = string.Format(str1, this.Name);
				sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					buffer = (byte[])sqlDataReader["FileBinary"];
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
				buffer = null;
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			return this.SaveFileFromByteArray(buffer, fileName);
		}

		/// <summary>
		/// Writes the bytes to fileName and creates or overwrites the file. A null array returns
		/// false without touching the disk, and an empty array gives an empty file. I/O errors are
		/// written to the error log instead of being thrown.
		/// </summary>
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
			else
				return false;
		}

		/// <summary>
		/// Replaces date placeholders in text using dateTime and the current culture's formats and
		/// names. No placeholder is a substring of another, because the closing % differs, so the
		/// order of replacement does not change the result. %MONTH% has no leading zero, so March
		/// gives '3'; 5 March in a non-leap year gives a %DAYOFYEAR% of 31+28+5 = 64.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
		{
			text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIMENOW%", dateTime.ToString());
			text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
			int year1 = dateTime.Year;
			text = text.Replace("%YEARNOW%", year1.ToString());
			int month1 = dateTime.Month;
			text = text.Replace("%MONTHNOW%", month1.ToString());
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
			DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
			return text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
		}

		/// <summary>
		/// Overload that uses the current local time.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text)
		{
			DateTime now = DateTime.Now;
			return this.ReplaceWithCommonDateStrings(text, now);
		}

		/// <summary>
		/// Records a file path, not the file's contents, as a FileLink row and returns the new id.
		/// It returns an empty string when path is empty, when no id comes back, or when the insert
		/// fails.
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "")
				return "";
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string s1;
			string str = s1 = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				string s2 = "";
				string str1 = s2 + "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
				sqlCommand.CommandText = string.Format(str1, this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
				sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName);
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					str = sqlDataReader["IdentityNo"].ToString();
				}
				// The success path returns from inside the try block, and the finally block still
				// closes the connection.
				return str;
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				s1 = "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			return s1;
		}

		/// <summary>
		/// Maps a name shown to the user back to the database table name by a linear search of
		/// mainDatabaseTable. The text-document label is a special case that maps to
		/// 'TextDocument'. The method returns '' for an empty name and '?' when no entry matches.
		/// </summary>
		private string GetDatabaseTableFromName(string name)
		{
			if (name == "")
				return "";
			if (name == this.strStandard_TextDocument)
				return "TextDocument";
			int num = 0;
			while (num < this.mainDatabaseTable.Length)
			{
				if (this.mainDatabaseTable[num].ShowName == name)
					return this.mainDatabaseTable[num].Name;
				++num;
			}
			return "?";
		}

		/// <summary>
		/// Reverse of GetDatabaseTableFromName, with the same '' and '?' results.
		/// </summary>
		private string GetNameForDatabaseTable(string table)
		{
			if (table == "")
				return "";
			if (table == "TextDocument")
				return this.strStandard_TextDocument;
			int num = 0;
			while (num < this.mainDatabaseTable.Length)
			{
				if (this.mainDatabaseTable[num].Name == table)
					return this.mainDatabaseTable[num].ShowName;
				++num;
			}
			return "?";
		}

		/// <summary>
		/// Moves the wait form's progress bar forward and can replace its caption, sleeping before
		/// and after to let the bar repaint. The sleep is increment, or increment/1000 when
		/// millionBar is set, clamped to 1 to 50 ms. Without millionBar the bar moves by
		/// increment*1000, so both modes share one scale: 5 in normal mode equals 5000 in
		/// million-bar mode, and each sleeps 5 ms twice.
		/// </summary>
		private void WaitFormUpdate(int increment, string text, bool millionBar)
		{
			this.Cursor = Cursors.WaitCursor;
			short num = !millionBar ? (short)increment : (short)(increment / 1000);
			if (num < 1)
				num = 1;
			else if (num > 50)
				num = 50;
			System.Threading.Thread.Sleep(num);
			if (!millionBar)
				this.WaitForm.IncrementProgressBar(increment * 1000);
			else
				this.WaitForm.IncrementProgressBar(increment);
			System.Threading.Thread.Sleep(num);
			// A null or empty text keeps the current caption.
			if (!string.IsNullOrEmpty(text))
				this.WaitForm.Text = text;
			this.WaitForm.Focus();
			this.WaitForm.Refresh();
			this.WaitForm.progressBar.Refresh();
		}

		private void WaitFormUpdate(int increment, string text)
		{
			this.WaitFormUpdate(increment, text, false);
		}

		/// <summary>
		/// Shows the wait form without blocking, shows its cancel button only when asked, and sets
		/// this form's cursor to the wait cursor.
		/// </summary>
		private void WaitFormShow(bool cancelOption)
		{
			if (cancelOption == true)
				this.WaitForm.buttonCancel.Visible = true;
			else
				this.WaitForm.buttonCancel.Visible = false;
			this.WaitForm.Show();
			this.Cursor = Cursors.WaitCursor;
		}

		private void WaitFormShow()
		{
			this.WaitFormShow(false);
		}

		/// <summary>
		/// Restores the default cursor and hides the wait form. When the form is visible, it is
		/// first refreshed, the bar is pushed by 1500, and the method pauses about 600 ms so the
		/// final progress can be seen, then resets the bar for the next use. If an exception
		/// occurs, the form is hidden directly. The last check hides it once more after 500 ms if
		/// it is still visible.
		/// </summary>
		private void WaitFormHide()
		{
			bool flag = true;
			try
			{
				this.Cursor = Cursors.Default;
				if (!this.WaitForm.Visible)
				{
					this.WaitForm.Hide();
					this.WaitForm.Visible = false;
				}
				else
				{
					System.Threading.Thread.Sleep(200);
					this.WaitForm.Focus();
					this.WaitForm.Refresh();
					this.WaitForm.progressBar.Refresh();
					System.Threading.Thread.Sleep(100);
					this.WaitForm.IncrementProgressBar(1500);
					System.Threading.Thread.Sleep(100);
					this.WaitForm.Focus();
					this.WaitForm.Refresh();
					this.WaitForm.progressBar.Refresh();
					System.Threading.Thread.Sleep(200);
					this.WaitForm.Hide();
					this.WaitForm.Visible = false;
					this.Cursor = Cursors.Default;
					this.WaitForm.ResetProgressBar();
				}
			}
			catch (Exception)
			{
				this.WaitForm.Hide();
				this.WaitForm.Visible = false;
			}
			if (this.WaitForm.Visible != flag)
				return;
			System.Threading.Thread.Sleep(500);
			this.WaitForm.Hide();
			this.WaitForm.Visible = false;
		}

		/// <summary>
		/// Responds to a failed connection attempt with a pause on the wait form that grows with
		/// the attempt number. Attempt 0 waits 500 ms, attempts 1 and 2 wait 2000 ms, and attempts
		/// 3 and 4 wait 4000 ms. From attempt 5 on, it waits 5000 ms and then shows a message box
		/// with the SQL error number and message.
		/// </summary>
		private void SqlConnectionError(SqlException e, short attempt, bool critical)
		{
			if (attempt == 0)
			{
				short num = 0;
				this.WaitFormPause(500, num.ToString() + ": Provar att ansluta till databasen...");
			}
			else if (attempt == 1 || attempt == 2)
			{
				short num = attempt;
				this.WaitFormPause(2000, num.ToString() + ": Provar att ansluta till databasen...");
			}
			else if (attempt == 3 || attempt == 4)
			{
				short num = attempt;
				this.WaitFormPause(4000, num.ToString() + ": Provar att ansluta till databasen...");
			}
			else
			{
				string text = "";
				if (attempt > 4)
				{
					short num1 = attempt;
					this.WaitFormPause(5000, num1.ToString() + ": Provar att ansluta till databasen...");
					string message = e.Message;
					string str;
					// Error number 4064 gets the longer explanation, and any other number gets the
					// short text followed by the number.
					if (e.Number == 4064)
					{
						int number = e.Number;
						str = "Kunde inte ansluta till databasen. Detta beror antagligen på att databasen används av ett annat program. " + number.ToString();
					}
					else
					{
						int number = e.Number;
						str = "Kunde inte ansluta till databasen." + number.ToString();
					}
					text = str + "\n\r\n\rSQL felmeddelande:\n\r\"" + message + "\"";
				}
				short num2 = attempt;
				// The message box title is the attempt number.
				MessageBox.Show(text, num2.ToString(), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		private void SqlExceptionMessage(SqlException e)
		{
		}

		/// <summary>
		/// Shows the wait form for longer than the given time. It runs milliseconds/10 steps, and
		/// each step sleeps 10 ms here and another 10 ms inside WaitFormUpdate. So 2000 ms gives
		/// 200 steps of about 20 ms each. Values below 10 run no steps and only show and hide the
		/// form.
		/// </summary>
		private void WaitFormPause(int milliseconds, string text)
		{
			int num = milliseconds / 10;
			this.WaitFormShow();
			this.WaitFormUpdate(1, text);
			if (0 < num)
			{
				int index = num;
				while (index > 0)
				{
					this.WaitFormUpdate(5, "");
					System.Threading.Thread.Sleep(10);
					--index;
				}
			}
			this.WaitFormHide();
		}

		/// <summary>
		/// Opens connection and retries until connectionAttempt reaches maxConnectionAttempt, with
		/// SqlConnectionError pausing between tries. The counter is a field, not a local. It goes
		/// back to 0 only on success, so after a run that ends in failure, the next call starts at
		/// the limit and returns false without trying.
		/// </summary>
		private bool TryToConnect(SqlConnection connection, bool critical)
		{
			while (this.connectionAttempt < this.maxConnectionAttempt)
			{
				try
				{
					connection.Open();
					// A success resets the shared counter, so the next connection gets the full
					// number of attempts.
					this.connectionAttempt = 0;
					return true;
				}
				catch (SqlException ex)
				{
					this.connectionAttempt = (short)(this.connectionAttempt + 1);
					try
					{
						// Close is tried after a failed Open so the next Open starts from a closed
						// connection. Any SqlException from Close is ignored.
						connection.Close();
					}
					catch (SqlException)
					{
					}
					this.SqlConnectionError(ex, this.connectionAttempt, critical);
				}
			}
			return false;
		}

		private void WaitFormTopMost(bool topMost)
		{
		}

		/// <summary>
		/// Sets the label text and repaints it at once, without waiting for the message loop.
		/// </summary>
		private void WaitFormUpdateText(string text)
		{
			this.WaitForm.label.Text = text;
			this.WaitForm.label.Refresh();
		}

		private DialogResult WaitFormMessageBox(string message, string title, MessageBoxButtons button, MessageBoxIcon icon)
		{
			// Passing WaitForm as the owner keeps the message box in front of the wait form.
			return MessageBox.Show((IWin32Window)this.WaitForm, message, title, button, icon);
		}

		private void AddOrder_Load(object sender, EventArgs e)
		{
			// The load work runs only once per form instance, because LoadAtFirstRun sets
			// boolLoadFinished.
			if (this.boolLoadFinished)
				return;
			this.LoadAtFirstRun();
		}

		private void LoadAtFirstRun()
		{
			this.boolLoadFinished = true;
			this.DeclareCommonParameters();
			// formOpen is cleared so the first Activated event runs its full setup.
			this.formOpen = false;
			this.LoadAddOrderForm();
			this.AddOrderResizeForm();
			this.CheckFormValues((Form)this);
			// An empty item is added to the fee, service and agreement lists after
			// LoadAddOrderForm has run.
			this.comboBoxFee.Items.Add("");
			this.comboBoxService.Items.Add("");
			this.comboBoxAgreement.Items.Add("");
		}

		/// <summary>
		/// Runs the setup once per opening. formOpen blocks repeats while the form stays open, and
		/// CloseForm clears it. Settings, server, connection and user are loaded in that order
		/// before the database is reached. A failed server check or user check shows a message and
		/// leaves the rest unset.
		/// </summary>
		private void AddOrder_Activated(object sender, EventArgs e)
		{
			if (this.formOpen == true)
				return;
			this.formOpen = true;
			this.LoadFileSettings();
			this.LoadSettings();
			this.LoadCurrentServer();
			this.LoadCurrentConnection();
			this.LoadCurrentUser();
			if (!this.GetDatabaseFromServer(this.currentConnectionName))
				this.NoConnectionToServerMessage();
			else if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
			{
				this.NoConnectionToServerMessage();
			}
			else
			{
				// When OrderSaveNew is 0 the user is told and the form is hidden, but the rest of
				// this branch still runs.
				if ((int)this.loggedInUser.OrderSaveNew == 0)
				{
					this.NoUserAccessMessage();
					this.CloseForm();
				}
				// targetTable limits the choices. For a bill reminder only the fee option is left,
				// for a bill the agreement option is turned off, and otherwise all three options
				// are enabled.
				switch (this.targetTable)
				{
					case AddOrder.TargetTable.BillRemind:
						this.radioButtonAgreement.Checked = false;
						this.radioButtonAgreement.Enabled = false;
						this.comboBoxAgreement.Text = "";
						this.radioButtonService.Checked = false;
						this.radioButtonService.Enabled = false;
						this.comboBoxService.Text = "";
						this.radioButtonFee.Checked = true;
						break;
					case AddOrder.TargetTable.Bill:
						this.radioButtonAgreement.Checked = false;
						this.radioButtonAgreement.Enabled = false;
						this.comboBoxAgreement.Text = "";
						this.radioButtonService.Enabled = true;
						break;
					default:
						this.radioButtonAgreement.Enabled = true;
						this.radioButtonFee.Enabled = true;
						this.radioButtonService.Enabled = true;
						break;
				}
				this.textBoxDescription.Text = "";
				this.LoadDatabaseSettings();
				this.ProcessStop();
			}
		}

		private void AddOrder_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A close started by the user is cancelled and the form is only hidden, so the
			// instance and its loaded state stay in use. Other close reasons, such as the
			// application exiting, let the form close after its state is saved.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			this.CloseForm();
		}

		private void CloseForm()
		{
			// Saves the form state, then clears formOpen so the next activation reloads settings
			// and the user, and hides the form.
			this.SaveAddOrderForm();
			this.formOpen = false;
			this.Visible = false;
		}

		private void controlBox_Leave(object sender, EventArgs e)
		{
			// Shared Leave handler for any control. sender must be a Control, or the cast throws.
			Control control = (Control)sender;
			control.Text = this.ProperSqlString(control.Text);
		}
	}
}
