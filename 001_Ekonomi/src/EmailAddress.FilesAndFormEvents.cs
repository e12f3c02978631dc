/*
 * Data-access helpers and form lifecycle handlers for an email-address picker form, sharing one
 * database connection setting (databaseConnection2), the logged-in user and the selected UI
 * language. Each database helper builds a SqlCommand, opens the connection, reads or writes, and
 * closes it in a finally block; a SqlException goes to SqlExceptionError and the method returns an
 * empty or sentinel value. Files are stored as binary rows in FileTable and restored to disk
 * through SaveFileFromByteArray. The form loads its lists once, reloads server and user settings
 * on the first activation after being shown, hides instead of closing, and relays out its controls
 * on every resize.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class EmailAddress : Form
	{
		/// <summary>
		/// Copies the first active FeePost row matched by searchString onto a new active FeePost
		/// row tied to newBillID, with a fresh post number. searchString is appended straight after
		/// the Active filter, so it must begin with its own connector such as " AND ..."; it also
		/// passes through string.Format, so literal braces in it would be parsed as format items.
		/// Returns without inserting when nothing matches or the read fails.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			string empty = "";
			string str = "";
			string empty1 = "";
			string str1 = "";
			string str2 = "";
			string description = "";
			string billDate = "";
			// The post number is fetched before the read, so it is requested even when no row is
			// found.
			string newPostNumber = this.GetNewPostNumber();
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = System.Data.CommandType.Text
					};
					string str3 = "";
					str3 = string.Concat("SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'", searchString);
					sqlCommand.CommandText = string.Format(str3, base.Name);
					sqlConnection1.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						// Only the first returned row is copied; any further matches are ignored.
						sqlDataReader.Read();
						empty = sqlDataReader["OrderFeeID"].ToString();
						str = sqlDataReader["TemplateFeeID"].ToString();
						empty1 = sqlDataReader["Price"].ToString();
						str2 = sqlDataReader["VatText"].ToString();
						str1 = sqlDataReader["VatPercent"].ToString();
						description = sqlDataReader["Description"].ToString();
						billDate = sqlDataReader["BillDate"].ToString();
					}
					else
					{
						// No matching fee post: nothing to copy, and the finally block still
						// closes the connection.
						return;
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			DateTime now = DateTime.Now;
			try
			{
				try
				{
					SqlCommand sqlCommand1 = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = System.Data.CommandType.Text
					};
					string str4 = "";
					// The copy is always active, has BillRemindID '-1' and BillFee 'False'; the
					// created and modified stamps share one timestamp and one user.
					str4 = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
					sqlCommand1.CommandText = string.Format(str4, base.Name);
					sqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? "");
					sqlCommand1.Parameters.AddWithValue("@OrderFeeID", empty);
					sqlCommand1.Parameters.AddWithValue("@TemplateFeeID", str);
					sqlCommand1.Parameters.AddWithValue("@Number", newPostNumber ?? "");
					// Decimal commas become points, so a price read as "12,50" under a comma
					// culture is sent as "12.50"; VatPercent is treated the same way.
					sqlCommand1.Parameters.AddWithValue("@Price", empty1.Replace(",", "."));
					sqlCommand1.Parameters.AddWithValue("@VatText", str2);
					sqlCommand1.Parameters.AddWithValue("@VatPercent", str1.Replace(",", "."));
					sqlCommand1.Parameters.AddWithValue("@Description", description);
					sqlCommand1.Parameters.AddWithValue("@BillDate", billDate);
					sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					sqlConnection1.Open();
					SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
				}
				catch (SqlException sqlException1)
				{
					this.SqlExceptionError(sqlException1);
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
		}

		/// <summary>
		/// Sets every Stock row linked to an OrderService row to the negated order amount, touching
		/// only rows that differ, and returns the number of rows changed. Example: an order amount
		/// of 3 forces the linked stock quantity to -3; a row already at -3 is skipped and not
		/// counted. Returns 0 on a SQL error.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			int num = 0;
			try
			{
				try
				{
					DateTime now = DateTime.Now;
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = System.Data.CommandType.Text
					};
					string str = "";
					str = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
					sqlCommand.CommandText = string.Format(str, base.Name);
					sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					sqlConnection1.Open();
					num = sqlCommand.ExecuteNonQuery();
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return 0;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			// A single log entry covers the whole bulk update, with "-1" as the record id, and is
			// written only when at least one row changed.
			if (num > 0)
			{
				this.InsertLogEntry(EmailAddress.SqlTransactionType.MultiUpdate, "Stock", "-1");
			}
			return num;
		}

		/// <summary>
		/// Counts active rows in a table whose key column is named table plus "ID". Example:
		/// "Customer" gives SELECT COUNT ([CustomerID]) ... FROM [Customer] WHERE Active = 'True'.
		/// Returns -1 on a SQL error and 0 when the reader yields no row.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			long num = (long)0;
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = System.Data.CommandType.Text
					};
					string str = "";
					// Doubling ']' keeps the name inside the bracket-quoted identifiers built
					// below.
					string quotedTable = table.Replace("]", "]]");
					string[] strArray = new string[] { "SELECT COUNT ([", quotedTable, "ID]) AS 'COUNT' FROM [", quotedTable, "] WHERE Active = 'True'" };
					str = string.Concat(strArray);
					sqlCommand.CommandText = string.Format(str, base.Name);
					sqlConnection1.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						num = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return (long)-1;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			return num;
		}

		/// <summary>
		/// Stores a file on disk as a new FileTable row and returns its identity as a string, or ""
		/// when the path is missing, is a directory, or a database step fails. Storage takes two
		/// statements: insert the bytes to get an id, then update that id with owner, name and
		/// audit data.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// An empty or blank name falls back to the file part of fullPath, so "C:\docs\a.pdf"
			// is stored as "a.pdf".
			if (fileNameOnly.Trim() == "")
			{
				fileNameOnly = System.IO.Path.GetFileName(fullPath);
			}
			string str="";
			// File.Exists is false for directories too, so Directory.Exists is checked next to
			// tell a directory apart from a path that does not exist.
			if (!System.IO.File.Exists(fullPath))
			{
				if (!System.IO.Directory.Exists(fullPath))
				{
					// Messages are chosen by selectedLanguage codes "en", "no", "de" and "fi"; any
					// other value gets the final else branch.
					if (this.selectedLanguage == "en")
					{
						str = string.Concat("'", fullPath, "' is an invalid file.");
					}
					else if (this.selectedLanguage == "no")
					{
						str = string.Concat("'", fullPath, "' er en ugyldig fil.");
					}
					else if (this.selectedLanguage == "de")
					{
						str = string.Concat("'", fullPath, "' er en ugyldig fil.");
					}
					else if (this.selectedLanguage == "fi")
					{
						str = string.Concat("'", fullPath, "' on virheellinen tiedosto.");
					}
					else
					{
						str = string.Concat("'", fullPath, "' är en ogiltig fil.");
					}
					MessageBox.Show(str, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					return "";
				}
				if (this.selectedLanguage == "en")
				{
					str = string.Concat("'", fullPath, "' is a directory and not a file.\r\n\r\nOnly files can be added.");
				}
				else if (this.selectedLanguage == "no")
				{
					str = string.Concat("'", fullPath, "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.");
				}
				else if (this.selectedLanguage == "de")
				{
					str = string.Concat("'", fullPath, "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.");
				}
				else if (this.selectedLanguage == "fi")
				{
					str = string.Concat("'", fullPath, "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.");
				}
				else
				{
					str = string.Concat("'", fullPath, "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.");
				}
				MessageBox.Show(str, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return "";
			}
			SqlConnection sqlConnection = new SqlConnection();
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			string empty = "";
			this.databaseConnection2.ConnectTimeOut = 0;
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = System.Data.CommandType.Text
					};
					string str1 = "";
					// The identity selected in the same batch is the id the second statement
					// updates.
					str1 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
					sqlCommand.CommandText = str1;
					// Size -1 declares varbinary(max), so the whole file, read fully into memory,
					// goes in one parameter.
					sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
					sqlConnection1.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						empty = sqlDataReader["IdentityNo"].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return "";
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			try
			{
				try
				{
					SqlCommand sqlCommand1 = new SqlCommand()
					{
						Connection = sqlConnection1,
						CommandType = System.Data.CommandType.Text
					};
					DateTime now = DateTime.Now;
					string str3 = "";
					// FileName and FileExtension are spliced in through ProperSqlString with
					// lengths 100 and 9; the extension comes from the stored name, so "a.pdf"
					// gives ".pdf".
					string[] strArray = new string[] { "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '", this.ProperSqlString(fileNameOnly, 100), "', FileExtension = '", this.ProperSqlString(System.IO.Path.GetExtension(fileNameOnly), 9), "', Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID" };
					str3 = string.Concat(strArray);
					sqlCommand1.CommandText = string.Format(str3, base.Name);
					sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand1.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand1.Parameters.AddWithValue("@TableID", tableId ?? "");
					sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					// Ties the metadata to the row created above; when no id was read this is "".
					sqlCommand1.Parameters.AddWithValue("@FileTableID", empty);
					sqlConnection1.Open();
					int num = sqlCommand1.ExecuteNonQuery();
				}
				catch (SqlException sqlException1)
				{
					this.SqlExceptionError(sqlException1);
					// The binary row inserted by the first statement stays in the table when this
					// update fails, yet the method returns "".
					return "";
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			return empty;
		}

		/// <summary>
		/// Same as the five-argument form, with the stored name taken from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}

		/// <summary>
		/// Finds the first active stored file named like fileName, optionally narrowed by customer
		/// and by table, and writes its bytes to fileName. fileName is both destination and lookup
		/// key: "C:\tmp\a.pdf" searches for "a.pdf" and writes to C:\tmp\a.pdf. Returns true only
		/// when a row was found and written.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			bool flag = true;
			string empty = "";
			string tableCondition = "";
			// The customer filter is added only for a non-empty customerID; the table filter needs
			// both tableName and tableID, so one of them alone adds no table filter.
			if (customerID != "")
			{
				empty = " AND CustomerID = @CustomerID";
			}
			if (tableName != "" && tableID != "")
			{
				tableCondition = " AND TableName = @TableName AND TableID = @TableID";
			}
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			byte[] numArray = null;
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = System.Data.CommandType.Text
					};
					string str = "";
					string[] strArray1 = new string[] { "SELECT FileBinary FROM FileTable WHERE Active = 'True'", empty, tableCondition, " AND FileName = @FileName" };
					str = string.Concat(strArray1);
					sqlCommand.CommandText = string.Format(str, base.Name);
					// Parameters are added only for the clauses actually present in the text.
					if (empty != "")
					{
						sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					}
					if (tableCondition != "")
					{
						sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
						sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					}
					sqlCommand.Parameters.AddWithValue("@FileName", System.IO.Path.GetFileName(fileName) ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						numArray = (byte[])sqlDataReader["FileBinary"];
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			// When no row matched, numArray is still null and SaveFileFromByteArray returns false.
			if (this.SaveFileFromByteArray(numArray, fileName) == flag)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Looks up by table and record only, with no customer filter.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return this.SelectFileFromDatabase("", tableName, tableId, fileName);
		}

		/// <summary>
		/// Fetches one stored file by its FileTable id, regardless of the Active flag, and writes
		/// it to fileName. A missing id is logged to the error log and returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			bool flag = true;
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			byte[] numArray = null;
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = System.Data.CommandType.Text
					};
					string str = "";
					str = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
					sqlCommand.CommandText = string.Format(str, base.Name);
					sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						numArray = (byte[])sqlDataReader["FileBinary"];
					}
					else
					{
						DateTime now = DateTime.Now;
						this.SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return false;
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			if (this.SaveFileFromByteArray(numArray, fileName) == flag)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Writes byteArray to fileName, replacing any existing file, and returns true on success.
		/// Null input returns false without touching the disk; any write exception is logged and
		/// returns false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
		{
			if (byteArray != null)
			{
				try
				{
					FileStream fileStream = new FileStream(fileName, FileMode.Create);
					fileStream.Write(byteArray, 0, (int)byteArray.Length);
					fileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					DateTime now = DateTime.Now;
					this.SaveErrorLogEntry(now, "Could not create the file fetched from database.", exception.Message);
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Replaces date placeholders in text with parts of dateTime formatted by the current
		/// culture. The %...NOW% and plain forms yield the same values; month and year are plain
		/// numbers, so March gives "3". Each token ends in '%', so "%DATE%" never matches inside
		/// "%DATENOW%" and the order of replacements does not change the result.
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
			DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
			return text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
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
		/// Adds an active FileLink row recording a path for a table record and customer, and
		/// returns the new identity, or "" when path is empty or the insert fails. Only the path
		/// string is stored; the file itself is not read.
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "")
			{
				return "";
			}
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string str = "";
			string empty = "";
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand()
					{
						Connection = sqlConnection,
						CommandType = System.Data.CommandType.Text
					};
					DateTime now = DateTime.Now;
					str = "";
					str = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
					sqlCommand.CommandText = string.Format(str, base.Name);
					sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
					sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
					sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
					sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
					sqlConnection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						empty = sqlDataReader["IdentityNo"].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					this.SqlExceptionError(sqlException);
					return "";
				}
			}
			finally
			{
				sqlConnection.Close();
			}
			return empty;
		}

		/// <summary>
		/// Maps a display name to its database table name by scanning mainDatabaseTable;
		/// strStandard_TextDocument maps to "TextDocument", which is checked first. Returns "" for
		/// empty input and "?" when nothing matches.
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
			for (int num1 = 0; num1 < this.mainDatabaseTable.Length; num1++)
			{
				if (this.mainDatabaseTable[num1].ShowName == name)
				{
					return this.mainDatabaseTable[num1].Name;
				}
			}
			return "?";
		}

		/// <summary>
		/// Inverse of GetDatabaseTableFromName: table name to display name, with the same "" and
		/// "?" results.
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
			for (int num1 = 0; num1 < this.mainDatabaseTable.Length; num1++)
			{
				if (this.mainDatabaseTable[num1].Name == table)
				{
					return this.mainDatabaseTable[num1].ShowName;
				}
			}
			return "?";
		}

		/// <summary>
		/// boolLoadFinished makes the one-time setup run only on the first Load.
		/// </summary>
		private void EmailAddress_Load(object sender, EventArgs e)
		{
			if (!this.boolLoadFinished)
			{
				this.LoadAtFirstRun();
			}
		}

		/// <summary>
		/// One-time setup: resets selection and sort state, fills the email-type combo with three
		/// fixed entries and selects the first, then loads the form state and lays out the
		/// controls. The flag is set first so a second Load cannot run this again.
		/// </summary>
		private void LoadAtFirstRun()
		{
			this.boolLoadFinished = true;
			this.DeclareCommonParameters();
			this.formOpen = false;
			this.addressTo = "";
			this.addressCc = "";
			this.addressBcc = "";
			this.currentColumnCustomer = -1;
			this.currentColumnEmail = -1;
			this.currentSortAscendingCustomer = true;
			this.currentSortAscendingEmail = true;
			// The array is assigned to the field before it is filled, so strArrays[0] and
			// this.emailType[0] are the same slot.
			string[] strArrays = new string[3];
			this.emailType = strArrays;
			strArrays[0] = "Kund";
			this.emailType[1] = "Fakturareferens";
			this.emailType[2] = "Alla referenser";
			this.comboBoxEmail.Items.Add(this.emailType[0]);
			this.comboBoxEmail.Items.Add(this.emailType[1]);
			this.comboBoxEmail.Items.Add(this.emailType[2]);
			this.comboBoxEmail.Text = this.emailType[0];
			this.LoadEmailAddressForm();
			this.EmailAddressResizeForm();
			this.CheckFormValues(this);
		}

		/// <summary>
		/// Reloads settings, server, connection and user only when the form turns from hidden to
		/// visible; formOpen blocks reloads on later activations until Close clears it. A failed
		/// server or user check shows a message and leaves formOpen set, so the next activation
		/// does not retry.
		/// </summary>
		private void EmailAddress_Activated(object sender, EventArgs e)
		{
			bool flag = true;
			if (this.formOpen != flag)
			{
				this.formOpen = flag;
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
				else
				{
					this.LoadCustomerGroups();
					// The company text is saved before LoadCompany and put back after, so the
					// current choice survives the reload; an empty result falls back to
					// strStandard_All.
					string text = "";
					if (!string.IsNullOrEmpty(this.comboBoxCompany.Text))
					{
						text = this.comboBoxCompany.Text;
					}
					this.LoadCompany();
					this.comboBoxCompany.Text = text;
					if (string.IsNullOrEmpty(this.comboBoxCompany.Text))
					{
						this.comboBoxCompany.Text = this.strStandard_All;
					}
				}
			}
		}

		/// <summary>
		/// A close started by the user is cancelled and the form is only hidden, so its state
		/// persists; other close reasons are not cancelled but still run the save and hide.
		/// </summary>
		private void EmailAddress_FormClosing(object sender, FormClosingEventArgs e)
		{
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			this.Close();
		}

		/// <summary>
		/// Saves form state, clears formOpen so the next activation reloads, and hides the form.
		/// </summary>
		private void Close()
		{
			this.SaveEmailAddressForm();
			this.formOpen = false;
			base.Visible = false;
		}

		private void EmailAddress_Resize(object sender, EventArgs e)
		{
			this.EmailAddressResizeForm();
		}

		/// <summary>
		/// Lays out controls from their design sizes scaled by autoScaleRatioX/Y, plus the extra
		/// space beyond a designed 737 by 562 client. Horizontal extra goes fully to full-width
		/// controls and is halved between the customer and email panes. Example with ratios 1 and
		/// extras 0: a form 837 wide gives width 100 and num 50, so groupBoxSearch becomes 798 wide
		/// and each pane 396.
		/// </summary>
		private void EmailAddressResizeForm()
		{
			// width and height go negative when the form is smaller than the design size,
			// shrinking the controls below their design sizes.
			int width = base.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 737) - Convert.ToInt32(this.autoScaleExtraX * 0.4);
			int height = base.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 562) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
			int num = width / 2;
			this.groupBoxSearch.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 698) + width, Convert.ToInt32(this.autoScaleRatioY * 110));
			this.groupBoxCustomer.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 346) + num, Convert.ToInt32(this.autoScaleRatioY * 236) + height);
			this.listViewCustomer.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 333) + num, Convert.ToInt32(this.autoScaleRatioY * 155) + height);
			this.buttonCustomerTo.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 6), Convert.ToInt32(this.autoScaleRatioY * 207) + height);
			this.buttonCustomerCc.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 119), Convert.ToInt32(this.autoScaleRatioY * 207) + height);
			this.buttonCustomerBcc.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 232), Convert.ToInt32(this.autoScaleRatioY * 207) + height);
			this.groupBoxEmail.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 346) + num, Convert.ToInt32(this.autoScaleRatioY * 236) + height);
			// The email pane is placed 6 scaled pixels right of the customer pane's new width, so
			// the customer pane must be sized first.
			Point location = this.groupBoxCustomer.Location;
			int width1 = this.groupBoxCustomer.Size.Width;
			int num1 = width1 + Convert.ToInt32(this.autoScaleRatioX * 6);
			this.groupBoxEmail.Location = new Point(location.X + num1, Convert.ToInt32(this.autoScaleRatioY * 128));
			this.listViewEmail.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 333) + num, Convert.ToInt32(this.autoScaleRatioY * 182) + height);
			this.buttonEmailTo.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 6), Convert.ToInt32(this.autoScaleRatioY * 207) + height);
			this.buttonEmailCc.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 119), Convert.ToInt32(this.autoScaleRatioY * 207) + height);
			this.buttonEmailBcc.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 232), Convert.ToInt32(this.autoScaleRatioY * 207) + height);
			this.groupBoxMain.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 698) + width, Convert.ToInt32(this.autoScaleRatioY * 104));
			this.groupBoxMain.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12), Convert.ToInt32(this.autoScaleRatioY * 370) + height);
			this.textBoxTo.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 585) + width, Convert.ToInt32(this.autoScaleRatioY * 20));
			this.textBoxCc.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 585) + width, Convert.ToInt32(this.autoScaleRatioY * 20));
			this.textBoxBcc.Size = new System.Drawing.Size(Convert.ToInt32(this.autoScaleRatioX * 585) + width, Convert.ToInt32(this.autoScaleRatioY * 20));
			this.labelEmail.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 6), Convert.ToInt32(this.autoScaleRatioY * 183) + height);
			this.comboBoxEmail.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 80), Convert.ToInt32(this.autoScaleRatioY * 180) + height);
			// OK and Cancel move with both extras, keeping them in the bottom-right corner.
			this.buttonOK.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 553) + width, Convert.ToInt32(this.autoScaleRatioY * 489) + height);
			this.buttonCancel.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 634) + width, Convert.ToInt32(this.autoScaleRatioY * 489) + height);
		}
	}
}
