/*
 * Holds the ticket search form's database and file helpers and its load, activate and close steps.
 * Every query method gets a connection from ConnectToDatabase on databaseConnection2, runs one
 * command and closes the connection in a finally block. On a SqlException a method hands the error
 * to SqlExceptionError and returns an empty, zero or negative value instead of throwing. A file is
 * stored in two steps: the binary goes into FileTable first, and the returned identity is then
 * used to fill in that row's metadata; reading a file back writes its bytes to disk through
 * SaveFileFromByteArray. The form keeps its screen position in TktSrch.frm under formDirectory,
 * and Activated reloads settings, user and combo boxes whenever CloseForm or the first-run setup
 * has cleared formOpen.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Threading;
using System.IO;
using System.Data;
using System.Globalization;
using System.Runtime.InteropServices;
namespace Ekonomi
{
	public partial class TicketSearch : Form
	{
		/// <summary>
		/// Copies the first active FeePost row matched by searchString onto the bill newBillID as a
		/// new row with a fresh post number. searchString is appended directly after the Active
		/// condition, so it must begin with a conjunction such as AND. If no row matches or the
		/// read fails, nothing is inserted. The copy gets BillRemindID -1, BillFee False and the
		/// source row's BillDate, while its creation and modification stamps take the current time.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string orderFeeID = text;
			string templateFeeID = text;
			string price = text;
			string vatText = text;
			string prosent = text;
			string description = text;
			string billDate = text;
			// The new post number is fetched before the lookup, so it is taken even when no source
			// row is found.
			string newPostNumber = this.GetNewPostNumber();
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				text2 = string.Concat(new string[]
				{
					"SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,",
					"FeePost.VatPercent,FeePost.VatText ",
					"FROM FeePost ",
					"WHERE FeePost.Active = 'True'",
					searchString
				});
				sqlCommand.CommandText = string.Format(text2, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// Only the first matching row is read; any further matches are ignored.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					orderFeeID = sqlDataReader["OrderFeeID"].ToString();
					templateFeeID = sqlDataReader["TemplateFeeID"].ToString();
					price = sqlDataReader["Price"].ToString();
					vatText = sqlDataReader["VatText"].ToString();
					prosent = sqlDataReader["VatPercent"].ToString();
					description = sqlDataReader["Description"].ToString();
					billDate = sqlDataReader["BillDate"].ToString();
				}
				else
				{
					// Returning here still runs the finally block, so the connection is closed
					// before the method exits.
					return;
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				return;
			}
			finally
			{
				sqlConnection2.Close();
			}
			// One timestamp feeds both DateCreated and DateModified, so the two values match
			// exactly.
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection2;
				sqlCommand2.CommandType = CommandType.Text;
				string text3 = "";
				// Price and VatPercent are written into the text as literals with the comma
				// swapped for a dot. A value read back as 12,5 under a comma-decimal culture is
				// therefore sent as 12.5, which SQL Server parses as a number. The other text
				// columns go through parameters.
				text3 = string.Concat(new string[]
				{
					"INSERT INTO [FeePost] ",
					"([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],",
					"[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],",
					"[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES",
					"('True', ",
					"@BillID",
					", '",
					"-1",
					"', ",
					"@OrderFeeID, @TemplateFeeID, '",
					newPostNumber,
					"', '",
					price.Replace(",", "."),
					"', @VatText, '",
					prosent.Replace(",", "."),
					"', @Description, '",
					"False",
					"', ",
					"@BillDate",
					", '",
					this.ConvertToSqlDateTime(now),
					"', '",
					this.ConvertToSqlDateTime(now),
					"', @UserCreated, @UserModified)"
				});
				sqlCommand2.CommandText = string.Format(text3, this.Name);
				// A null bill id is sent as an empty string rather than DBNull, and every
				// parameter below uses the same ?? pattern.
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
				sqlCommand2.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
			}
			catch (SqlException value2)
			{
				this.SqlExceptionError(value2);
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Sets every Stock row linked to an OrderService row to the negative of that line's
		/// Amount, changing only rows whose quantity differs, and returns the number of rows
		/// changed. Example: an order line with Amount 3 and a stock row at -2 becomes -3 and
		/// counts as 1, while a row already at -3 is left alone. One MultiUpdate log entry on Stock
		/// is written only when at least one row changed; on a SQL error the method returns 0
		/// without logging.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			int result = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = string.Concat(new string[]
				{
					"UPDATE Stock ",
					"SET Stock.Quantity = - OrderService.Amount, DateModified = '",
					this.ConvertToSqlDateTime(DateTime.Now),
					"', UserModified = @UserModified ",
					" FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID ",
					"AND Stock.Quantity != - OrderService.Amount"
				});
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				// ExecuteNonQuery returns the rows the UPDATE affected, and the != filter limits
				// these to rows whose value actually changed.
				result = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				return 0;
			}
			finally
			{
				sqlConnection2.Close();
			}
			if (result > 0)
			{
				// Logged once for the whole batch rather than once per row.
				this.InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}
			return result;
		}

		/// <summary>
		/// Counts active rows in the named table by counting its column named after the table plus
		/// ID, so a table Customer is counted on CustomerID. The name is placed into the SQL text
		/// as is, because identifiers cannot be passed as parameters. Returns -1 on a SQL error, so
		/// callers can tell a failure from a real count of 0.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			long result = 0L;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = string.Concat(new string[]
				{
					"SELECT COUNT (",
					table,
					"ID) AS 'COUNT' FROM ",
					table,
					" WHERE Active = 'True'"
				});
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					// COUNT always yields one row, so HasRows is true even for an empty table and
					// the result becomes 0.
					result = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				return -1L;
			}
			finally
			{
				sqlConnection2.Close();
			}
			return result;
		}

		/// <summary>
		/// Stores the file at fullPath in FileTable, tied to the given customer and to row tableId
		/// of tableName. Returns the new FileTableID as a string, or an empty string when the path
		/// is not a file or either database step fails. A missing file or a directory path shows a
		/// message in the language from selectedLanguage; any code other than en, no, de or fi gets
		/// the Swedish text.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// Example: fullPath C:\docs\a.pdf with a blank fileNameOnly stores the name a.pdf and
			// the extension .pdf.
			if (fileNameOnly.Trim() == "")
			{
				fileNameOnly = Path.GetFileName(fullPath);
			}
			if (!File.Exists(fullPath))
			{
				string text;
				// File.Exists is false for a directory, so this test tells a directory path apart
				// from a path that does not exist at all.
				if (Directory.Exists(fullPath))
				{
					if (this.selectedLanguage == "en")
					{
						text = string.Concat(new string[]
						{
							"'",
							fullPath,
							"' is a directory and not a file.",
							"\r\n\r\nOnly files can be added."
						});
					}
					else if (this.selectedLanguage == "no")
					{
						text = string.Concat(new string[]
						{
							"'",
							fullPath,
							"' er en katalog og ikke en fil.",
							"\r\n\r\nBare filer kan legges til."
						});
					}
					else if (this.selectedLanguage == "de")
					{
						text = string.Concat(new string[]
						{
							"'",
							fullPath,
							"' er en mappe og ikke en fil.",
							"\r\n\r\nKun filer kan tilføjes."
						});
					}
					else if (this.selectedLanguage == "fi")
					{
						text = string.Concat(new string[]
						{
							"'",
							fullPath,
							"' on hakemisto eikä tiedosto.",
							"\r\n\r\nVain tiedostoja voidaan lisätä."
						});
					}
					else
					{
						text = string.Concat(new string[]
						{
							"'",
							fullPath,
							"' är en katalog och inte en fil.",
							"\r\n\r\nEndast filer kan läggas till."
						});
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
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string result = "";
			// The ConnectTimeOut of 0 is stored on databaseConnection2 itself, and this method
			// does not reset it.
			this.databaseConnection2.ConnectTimeOut = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text2 = "";
				// The binary is inserted on its own, and @@identity in the same batch returns the
				// new row's id for the second command to update.
				text2 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
				sqlCommand.CommandText = text2;
				// Size -1 maps the parameter to varbinary(max), so the whole file is read into
				// memory and sent as one value.
				sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				string newFileId = "";
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			// If this second step fails, the row still holds the binary without the metadata set
			// here, and the method returns an empty string.
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				DateTime now2 = now;
				string text3 = "";
				// FileName and FileExtension pass through ProperSqlString with limits of 100 and
				// 9, and Comment is always written empty.
				text3 = string.Concat(new string[]
				{
					"UPDATE FileTable SET ",
					"Active = 'True', ",
					"CustomerID = @CustomerID, ",
					"TableName = @TableName, ",
					"TableID = @TableID, ",
					"FileName = '",
					this.ProperSqlString(fileNameOnly, 100),
					"', ",
					"FileExtension = '",
					this.ProperSqlString(Path.GetExtension(fileNameOnly), 9),
					"', ",
					"Comment = '",
					"",
					"', ",
					"DateCreated = '",
					this.ConvertToSqlDateTime(now),
					"', ",
					"DateModified = '",
					this.ConvertToSqlDateTime(now),
					"', ",
					"UserCreated = @UserCreated, ",
					"UserModified = @UserModified ",
					"WHERE FileTableID = '",
					result,
					"'"
				});
				sqlCommand2.CommandText = string.Format(text3, this.Name);
				sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection.Open();
				int num = sqlCommand2.ExecuteNonQuery();
			}
			catch (SqlException value2)
			{
				this.SqlExceptionError(value2);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// The stored name is taken from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}

		/// <summary>
		/// Writes the bytes of the first active FileTable entry with the same bare file name to the
		/// path fileName. It filters by customer when customerID is non-empty, and by table row
		/// only when both tableName and tableID are non-empty. Returns true only when a row was
		/// found and its bytes were written; with no match the array stays null, which
		/// SaveFileFromByteArray reports as false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			bool result = true;
			string text2;
			string text3;
			string text4 = text2 = (text3 = "");
			if (customerID != text4)
			{
				text3 = " AND CustomerID = @CustomerID";
			}
			// Both parts of the table filter must be given; a table name without an id is not used
			// at all.
			if (tableName != "" && tableID != "")
			{
				text2 = " AND TableName = @TableName AND TableID = @TableID";
			}
			SqlConnection connection = new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			byte[] array = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string text5 = "";
				text5 = string.Concat(new string[]
				{
					"SELECT FileBinary FROM FileTable WHERE Active = 'True'",
					text3,
					text2,
					" AND FileName = @FileName"
				});
				sqlCommand.CommandText = string.Format(text5, this.Name);
				if (text3 != "")
				{
					sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				}
				if (text2 != "")
				{
					sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				}
				// Only the name part of fileName is matched. A target of C:\temp\a.pdf looks up
				// a.pdf, while the full path is still where the bytes are written.
				sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					array = (byte[])sqlDataReader["FileBinary"];
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				array = null;
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// result is always true here, so this just passes on the outcome of the save.
			if (this.SaveFileFromByteArray(array, fileName) != result)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Searches with no customer filter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return this.SelectFileFromDatabase("", tableName, tableId, fileName);
		}

		/// <summary>
		/// Fetches the file by FileTableID whether or not the row is active and writes it to
		/// fileName. Logs an error entry when no row has that id.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			bool result = true;
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			byte[] array = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				sqlConnection2.Open();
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
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				array = null;
				return false;
			}
			finally
			{
				sqlConnection2.Close();
			}
			if (this.SaveFileFromByteArray(array, fileName) != result)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Writes byteArray to fileName and replaces any existing file. A null array returns false
		/// without touching the disk, and a failed write is logged and returns false rather than
		/// throwing.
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
				}
				return false;
			}
			return false;
		}

		/// <summary>
		/// Replaces percent-delimited date placeholders in text with parts of dateTime, formatted
		/// for the current culture. Each token ends in a percent sign, so %DATE% never matches
		/// inside %DATENOW% and %MONTH% never matches inside %MONTHNAME%; the order of replacement
		/// therefore does not change the result. Month and year carry no padding, so month 3 gives
		/// 3, not 03.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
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
			// Month and day names come from the current thread culture, so the same template gives
			// different words under different cultures.
			DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
			return text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
		}

		/// <summary>
		/// Uses the current local time.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text)
		{
			DateTime now = DateTime.Now;
			return this.ReplaceWithCommonDateStrings(text, now);
		}

		/// <summary>
		/// Records a FileLink row pointing to an external path for a table row, without storing any
		/// file contents. Returns the new id, or an empty string when path is empty or the insert
		/// fails.
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "")
			{
				return "";
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string result;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				DateTime now2 = now;
				string text = "";
				string text2 = "";
				text = string.Concat(new string[]
				{
					"INSERT INTO [FileLink] ",
					"([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES",
					"('",
					"True",
					"', @CustomerID, @TableName, @TableID, @Path, '",
					"",
					"', '",
					this.ConvertToSqlDateTime(now),
					"', '",
					this.ConvertToSqlDateTime(now),
					"', @UserCreated, @UserModified); select @@identity as IdentityNo"
				});
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// If the batch returns no identity row, the result is an empty string, the same as
				// on failure.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text2 = sqlDataReader["IdentityNo"].ToString();
				}
				result = text2;
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				result = "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			return result;
		}

		/// <summary>
		/// Maps a display name back to its table name by scanning mainDatabaseTable for a matching
		/// ShowName. TextDocument is checked first, against strStandard_TextDocument. An empty name
		/// gives an empty string and an unknown name gives ?. num moves in step with i, so the
		/// entry returned is the one that matched, and with duplicate ShowNames the first one wins.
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
			int num = 0;
			MainDatabaseTables[] array = this.mainDatabaseTable;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].ShowName == name)
				{
					return this.mainDatabaseTable[num].Name;
				}
				num++;
			}
			return "?";
		}

		/// <summary>
		/// The reverse of GetDatabaseTableFromName, from table name to display name, with the same
		/// empty and ? results.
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
			int num = 0;
			MainDatabaseTables[] array = this.mainDatabaseTable;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].Name == table)
				{
					return this.mainDatabaseTable[num].ShowName;
				}
				num++;
			}
			return "?";
		}

		/// <summary>
		/// boolLoadFinished makes the first-run setup happen only once, even if Load fires again.
		/// </summary>
		private void TicketSearch_Load(object sender, EventArgs e)
		{
			if (!this.boolLoadFinished)
			{
				this.LoadAtFirstRun();
			}
		}

		/// <summary>
		/// boolLoadFinished is set before the setup steps, so a failure partway through still
		/// blocks a second run. Clearing formOpen makes the next Activated event do the full
		/// reload.
		/// </summary>
		private void LoadAtFirstRun()
		{
			this.boolLoadFinished = true;
			this.DeclareCommonParameters();
			this.formOpen = false;
			this.LoadTicketSearchForm();
			this.ResizeFormOnce(this);
			this.CheckFormValues(this);
		}

		/// <summary>
		/// Reloads only when the form is opened again, meaning formOpen was cleared by
		/// LoadAtFirstRun or CloseForm; activating a form that is already open returns at once.
		/// Settings, server, connection and user are loaded in this order before the database is
		/// selected and the user's rights are checked. A failure in either of those checks shows a
		/// message and stops.
		/// </summary>
		private void TicketSearch_Activated(object sender, EventArgs e)
		{
			bool flag = true;
			if (this.formOpen == flag)
			{
				return;
			}
			this.formOpen = true;
			this.LoadFileSettings();
			this.LoadSettings();
			this.LoadCurrentServer();
			this.LoadCurrentConnection();
			this.LoadCurrentUser();
			if (!this.GetDatabaseFromServer(this.currentConnectionName))
			{
				this.NoConnectionToServerMessage();
				return;
			}
			if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
			{
				this.NoConnectionToServerMessage();
				return;
			}
			if (this.loggedInUser.TicketRead == 0)
			{
				this.NoUserAccessMessage();
				this.CloseForm();
			}
			// firstLoad gates a one-time ClearForm on the first activation that gets this far.
			if (!this.firstLoad)
			{
				this.ClearForm();
				this.firstLoad = true;
			}
			// The current combo texts are saved and put back around each reload of the item lists,
			// so the user's selection is kept.
			string customerGroup = this.comboBoxCustomerGroup.Text;
			this.LoadCustomerGroups();
			this.comboBoxCustomerGroup.Text = customerGroup;
			string company = this.comboBoxCompany.Text;
			this.LoadCompany();
			this.comboBoxCompany.Text = company;
			// LoadOurReference reads comboBoxCompany.Text, so it runs after the company text has
			// been restored.
			this.LoadOurReference();
		}

		/// <summary>
		/// A close by the user is cancelled and turned into a hide through CloseForm, so the form
		/// object stays alive for reuse. Closes for other reasons go ahead, and CloseForm still
		/// saves the position.
		/// </summary>
		private void TicketSearch_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			this.CloseForm();
		}

		/// <summary>
		/// Saves the window position, clears formOpen so the next activation reloads everything,
		/// and hides the form.
		/// </summary>
		public void CloseForm()
		{
			this.SaveTicketSearchForm();
			this.formOpen = false;
			bool flag = false;
			this.Visible = flag;
		}

		/// <summary>
		/// Fills comboBoxCompany with an empty first entry followed by the names of all active
		/// companies. On a SQL error the list keeps only the empty entry.
		/// </summary>
		private void LoadCompany()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			this.comboBoxCompany.Items.Clear();
			this.comboBoxCompany.Items.Add("");
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT Name FROM Company WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				string text2 = "";
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.comboBoxCompany.Items.Add(sqlDataReader["Name"].ToString());
					}
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Fills comboBoxCustomerGroup the same way: an empty first entry, then the active group
		/// names, and only the empty entry if the query fails.
		/// </summary>
		private void LoadCustomerGroups()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			this.comboBoxCustomerGroup.Items.Clear();
			this.comboBoxCustomerGroup.Items.Add("");
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT Name FROM CustomerGroup WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				string text2 = "";
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.comboBoxCustomerGroup.Items.Add(sqlDataReader["Name"].ToString());
					}
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Looks up the CompanyID for an exact company name whether or not the company is active.
		/// Returns -1 when no row matches and an empty string on a SQL error, so callers can tell
		/// the three outcomes apart.
		/// </summary>
		private string GetCompanyID(string name)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text = "";
				text = "SELECT CompanyID FROM Company WHERE Name = @Name";
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@Name", name ?? "");
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["CompanyID"].ToString();
				}
				else
				{
					result = "-1";
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
				return "";
			}
			finally
			{
				sqlConnection2.Close();
			}
			return result;
		}

		/// <summary>
		/// Fills comboBoxOurReference with active references. When a company is selected, it lists
		/// only references tied to that company or marked with CompanyID -1, and the -1 rows appear
		/// for every company. An unknown company name resolves to -1, so only those shared
		/// references are listed.
		/// </summary>
		private void LoadOurReference()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection2 = this.ConnectToDatabase(this.databaseConnection2);
			this.comboBoxOurReference.Items.Clear();
			this.comboBoxOurReference.Items.Add("");
			string text2 = "";
			string text3 = text2;
			string companyID = "";
			if (this.comboBoxCompany.Text != text3)
			{
				companyID = this.GetCompanyID(this.comboBoxCompany.Text);
				text2 = " AND ( CompanyID = @CompanyID OR CompanyID = '-1' )";
			}
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection2;
				sqlCommand.CommandType = CommandType.Text;
				string text4 = "";
				text4 = "SELECT Name FROM OurReference WHERE Active = 'True'" + text2;
				sqlCommand.CommandText = string.Format(text4, this.Name);
				if (text2 != "")
				{
					sqlCommand.Parameters.AddWithValue("@CompanyID", companyID ?? "");
				}
				sqlConnection2.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				string text5 = "";
				if (sqlDataReader.HasRows)
				{
					while (sqlDataReader.Read())
					{
						this.comboBoxOurReference.Items.Add(sqlDataReader["Name"].ToString());
					}
				}
			}
			catch (SqlException value)
			{
				this.SqlExceptionError(value);
			}
			finally
			{
				sqlConnection2.Close();
			}
		}

		/// <summary>
		/// Writes a TktSrch tag and the form's X and Y position, as strings, to TktSrch.frm.
		/// Retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad milliseconds after
		/// each failure. Returns true on the first successful write and false when every attempt
		/// fails.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveTicketSearchForm()
		{
			FileStream output = null;
			int num = 0;
			while ((long)num < (long)this.maxSaveAttempts)
			{
				try
				{
					output = new FileStream(this.formDirectory + "TktSrch.frm", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(output);
					binaryWriter.Write("TktSrch");
					binaryWriter.Write(base.Location.X.ToString());
					binaryWriter.Write(base.Location.Y.ToString());
					output.Close();
					return true;
				}
				catch (Exception)
				{
					// The stream is null if its constructor threw; the inner catch absorbs that so
					// the retry loop can go on.
					try
					{
						output.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				num++;
			}
			try
			{
				output.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Reads the file in the order SaveTicketSearchForm wrote it: the tag is read and ignored,
		/// then the X and Y strings are parsed as Int16 and applied as the location. A missing file
		/// ends the retries at once, since waiting will not make it appear; other errors, such as a
		/// locked file, are retried up to maxLoadAttempts. A coordinate outside the Int16 range of
		/// -32768 to 32767 fails to parse and counts as an error.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadTicketSearchForm()
		{
			FileStream input = null;
			int num = 0;
			while ((long)num < (long)this.maxLoadAttempts)
			{
				try
				{
					input = new FileStream(this.formDirectory + "TktSrch.frm", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(input);
					binaryReader.ReadString();
					base.Location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
					input.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						input.Close();
					}
					catch (Exception)
					{
					}
					if (ex is FileNotFoundException)
					{
						break;
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				num++;
			}
			return false;
		}
	}
}
