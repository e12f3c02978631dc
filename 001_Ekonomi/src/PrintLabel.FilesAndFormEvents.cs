/*
 * Stores and reads data for a label-printing form and handles its form events. The data tasks are
 * copying fee posts onto a bill, syncing stock quantities with orders, counting active rows,
 * keeping files as binary rows with file links, filling date placeholders in text, and converting
 * alignment, colour and font values. Each database helper gets a connection from
 * ConnectToDatabase(databaseConnection2), opens it for one statement and closes it in finally. On
 * a SqlException it calls SqlExceptionError and returns a sentinel such as "", 0, -1 or false. The
 * form runs its one-time setup on first load and reloads settings whenever it is activated while
 * formOpen is false. Closing by the user only hides the form and resets formOpen, so the same
 * instance reloads on its next activation.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace Ekonomi
{
	// PrintLabel
	public partial class PrintLabel : Form
	{
		/// <summary>
		/// Reads the first active FeePost row that matches searchString and inserts a copy tied to
		/// newBillID, with a fresh Number, BillRemindID '-1' and BillFee 'False'. searchString is
		/// appended straight after "Active = 'True'" with no space, so it must start with a space
		/// and AND, for example " AND FeePost.FeePostID = 7". When no row matches or the read
		/// fails, nothing is inserted.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			SqlConnection mySqlConnection = new SqlConnection();
			// The empty SqlConnection is replaced at once by ConnectToDatabase's result, and that
			// one object is opened and closed twice, once for the read and once for the insert.
			mySqlConnection = ConnectToDatabase(databaseConnection2);

			string strQuery = "";
			SqlCommand mySqlCommand;
			SqlDataReader mySqlDataReader;

			string orderFeeID = "";
			string templateFeeID = "";
			string price = "";
			string vatText = "";
			string vatPercent = "";
			string feeDescription = "";
			string newNumber = "";
			string billFee = "";

			// The post number is requested before the source row is read, so it is fetched even
			// when the method then returns without inserting.
			newNumber = GetNewPostNumber();

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
				strQuery += "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText ";
				strQuery += "FROM FeePost ";
				strQuery += "WHERE FeePost.Active = 'True'";
				strQuery += searchString;
				// string.Format puts the form's Name in place of any {0} in the text, so any
				// literal brace passed in searchString has to be doubled.
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlConnection.Open();
				mySqlDataReader = mySqlCommand.ExecuteReader();
				if (mySqlDataReader.HasRows == true)
				{
					// Only the first matching row is read; any further matches are ignored.
					mySqlDataReader.Read();
					// Every column is kept as text through ToString, so a database NULL arrives
					// here as an empty string.
					orderFeeID = mySqlDataReader["OrderFeeID"].ToString();
					templateFeeID = mySqlDataReader["TemplateFeeID"].ToString();
					price = mySqlDataReader["Price"].ToString();
					vatText = mySqlDataReader["VatText"].ToString();
					vatPercent = mySqlDataReader["VatPercent"].ToString();
					feeDescription = mySqlDataReader["Description"].ToString();
					// The source BillDate value is kept in billFee and written back to the copy's
					// BillDate, while the copy's BillFee column gets the fixed 'False'.
					billFee = mySqlDataReader["BillDate"].ToString();
				}
				else
				{
					// Returning inside try still runs finally, so the connection is closed on this
					// path too.
					return;
				}
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				return;
			}
			finally
			{
				mySqlConnection.Close();
			}

			DateTime timeNow = DateTime.Now;

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
				strQuery += "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
				// Active, BillRemindID and BillFee are fixed literals, and both timestamps are
				// built into the text from one captured time so that DateCreated equals
				// DateModified.
				strQuery += "VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', @UserCreated, @UserModified)";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				mySqlCommand.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
				mySqlCommand.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
				mySqlCommand.Parameters.AddWithValue("@Number", newNumber ?? "");
				// Under a culture that writes decimals with a comma, ToString gave for example
				// "12,50", and the replace turns it into "12.50" so the server can convert it;
				// VatPercent is treated the same way.
				mySqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@VatText", vatText);
				mySqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				mySqlCommand.Parameters.AddWithValue("@Description", feeDescription);
				mySqlCommand.Parameters.AddWithValue("@BillDate", billFee);
				// Coalescing a null user name to "" keeps the parameter supplied.
				mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				mySqlConnection.Open();
				SqlDataReader mySqlDataReader2 = mySqlCommand.ExecuteReader();
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
			}
			finally
			{
				mySqlConnection.Close();
			}

		}

		/// <summary>
		/// Sets each Stock row's Quantity to the negated Amount of the OrderService row it links
		/// to, then returns how many rows changed, or 0 after a SQL error. For example, Amount 3
		/// with Quantity -2 becomes -3 and counts once, while a row already at -3 is left alone.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			int rowsAffected = 0;

			string strQuery;
			SqlCommand mySqlCommand;
			DateTime timeNow = DateTime.Now;

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
                // This is the T-SQL UPDATE ... FROM form, which joins Stock to OrderService in the
                // WHERE clause below.
                strQuery += "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', UserModified = @UserModified ";
                strQuery += "FROM Stock, OrderService ";
                strQuery += "WHERE Stock.OrderServiceID = OrderService.OrderServiceID ";
                // The inequality leaves rows that are already in sync untouched, so rowsAffected
                // counts only real changes.
                strQuery += "AND Stock.Quantity != - OrderService.Amount";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				mySqlConnection.Open();
				rowsAffected = mySqlCommand.ExecuteNonQuery();
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				return (0);
			}
			finally
			{
				mySqlConnection.Close();
			}

            // A log entry is written only when something changed, with "-1" as the row ID because
            // many rows may have been updated at once.
            if (rowsAffected > 0)
            {
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return (rowsAffected);
		}

		/// <summary>
		/// Counts the active rows of a table by counting non-null values in the column named table
		/// plus "ID". For example, "Customer" gives SELECT COUNT ([CustomerID]) AS 'COUNT' FROM
		/// [Customer] WHERE Active = 'True'. Returns -1 after a SQL error.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);

			string strQuery;
			SqlCommand mySqlCommand;
			SqlDataReader mySqlDataReader;
			long num = 0;

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
				strQuery += "SELECT COUNT (";
				// Both the table and column names are bracket-quoted because identifiers cannot be
				// passed as parameters.
				strQuery += QuoteSqlIdentifier(table + "ID");
				strQuery += ") AS 'COUNT' ";
				strQuery += "FROM ";
				strQuery += QuoteSqlIdentifier(table);
				strQuery += " ";
				strQuery += "WHERE Active = 'True'";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlConnection.Open();
				mySqlDataReader = mySqlCommand.ExecuteReader();
				if (mySqlDataReader.HasRows == true)
				{
					mySqlDataReader.Read();
					// COUNT always yields one row, so a table with no active rows comes back here
					// as 0 rather than skipping this branch.
					num = Convert.ToInt64(mySqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				return (-1);
			}
			finally
			{
				mySqlConnection.Close();
			}

			return (num);
		}

		/// <summary>
		/// Wraps a name in square brackets and doubles each closing bracket, so that a "]" inside
		/// the name cannot end the identifier early. For example, "a]b" becomes "[a]]b]", and null
		/// becomes "[]".
		/// </summary>
		private static string QuoteSqlIdentifier(string identifier)
		{
			return ("[" + (identifier ?? "").Replace("]", "]]") + "]");
		}

		/// <summary>
		/// Stores a file's bytes as a new FileTable row, then in a second statement writes that
		/// row's metadata, keyed by the identity returned from the first. Returns the new
		/// FileTableID as a string, or "" when the path is not a file or either statement fails.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// A blank name is taken from the path, so "docs\report.pdf" gives "report.pdf".
			if (fileNameOnly.Trim() == "")
			{
				fileNameOnly = Path.GetFileName(fullPath);
			}

			// A directory gets a warning and any other missing path gets an error, but both return
			// "" before any database work.
			if (File.Exists(fullPath) == false)
			{
				if (Directory.Exists(fullPath) == true)
				{
					string messageBoxText = "";
					// Texts are chosen for "en", "no", "de" and "fi", and every other value of
					// selectedLanguage falls through to the final branch.
					if (selectedLanguage == "en")
					{
						messageBoxText += "'" + fullPath + "' is a directory and not a file.";
						messageBoxText += "\r\n\r\nOnly files can be added.";
					}
					else if (selectedLanguage == "no")
					{
						messageBoxText += "'" + fullPath + "' er en katalog og ikke en fil.";
						messageBoxText += "\r\n\r\nBare filer kan legges til.";
					}
					else if (selectedLanguage == "de")
					{
						messageBoxText += "'" + fullPath + "' er en mappe og ikke en fil.";
						messageBoxText += "\r\n\r\nKun filer kan tilføjes.";
					}
					else if (selectedLanguage == "fi")
					{
						messageBoxText += "'" + fullPath + "' on hakemisto eikä tiedosto.";
						messageBoxText += "\r\n\r\nVain tiedostoja voidaan lisätä.";
					}
					else
					{
						messageBoxText += "'" + fullPath + "' är en katalog och inte en fil.";
						messageBoxText += "\r\n\r\nEndast filer kan läggas till.";
					}

					MessageBox.Show(messageBoxText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else
				{
					string messageBoxText = "";
					if (selectedLanguage == "en")
					{
						messageBoxText += "'" + fullPath + "' is an invalid file.";
					}
					else if (selectedLanguage == "no")
					{
						messageBoxText += "'" + fullPath + "' er en ugyldig fil.";
					}
					else if (selectedLanguage == "de")
					{
						messageBoxText += "'" + fullPath + "' er en ugyldig fil.";
					}
					else if (selectedLanguage == "fi")
					{
						messageBoxText += "'" + fullPath + "' on virheellinen tiedosto.";
					}
					else
					{
						messageBoxText += "'" + fullPath + "' är en ogiltig fil.";
					}

					MessageBox.Show(messageBoxText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				return ("");
			}

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string strQuery = "";
			string identityNo = "";

			SqlCommand mySqlCommand;

			databaseConnection2.ConnectTimeOut = 0;

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
				strQuery += "INSERT INTO FileTable(FileBinary) ";
				strQuery += "VALUES (@FileBinary) ; ";
				// The batch returns the new row's identity from the same session in one round
				// trip; @@identity gives the last identity created in that session.
				strQuery += "select @@identity as IdentityNo";
				mySqlCommand.CommandText = strQuery;
				// Size -1 maps to varbinary(max), and ReadAllBytes loads the whole file into
				// memory before it is sent.
				mySqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
				mySqlConnection.Open();
				SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
				if (mySqlDataReader.HasRows == true)
				{
					mySqlDataReader.Read();
					identityNo = mySqlDataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				return ("");
			}
			finally
			{
				mySqlConnection.Close();
			}

			// Update row
			try
			{
				// Until this update runs, the new row holds only the binary, and Active, the link
				// columns, the name and the timestamps are set only here.
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				DateTime timeNow = DateTime.Now;
				strQuery = "";
				strQuery += "UPDATE FileTable ";
				strQuery += "SET ";
				strQuery += "Active = 'True', ";
				strQuery += "CustomerID = @CustomerID, ";
				strQuery += "TableName = @TableName, ";
				strQuery += "TableID = @TableID, ";
				strQuery += "FileName = '";
				// The name and extension are built into the text through ProperSqlString with
				// limits of 100 and 9 characters. GetExtension keeps the dot, so "report.pdf"
				// stores ".pdf".
				strQuery += ProperSqlString(fileNameOnly, 100);
				strQuery += "', ";
				strQuery += "FileExtension = '";
                strQuery += ProperSqlString(Path.GetExtension(fileNameOnly), 9);
				strQuery += "', ";
				strQuery += "Comment = '";
				strQuery += "";
				strQuery += "', ";
				strQuery += "DateCreated = '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', ";
				strQuery += "DateModified = '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', ";
				strQuery += "UserCreated = @UserCreated, ";
				strQuery += "UserModified = @UserModified ";
				strQuery += "WHERE FileTableID = @FileTableID";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				mySqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				mySqlCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				// This identity ties the update to the row inserted by the first statement.
				mySqlCommand.Parameters.AddWithValue("@FileTableID", identityNo);
				mySqlConnection.Open();
				int rowsAffected = mySqlCommand.ExecuteNonQuery();
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				return ("");
			}
			finally
			{
				mySqlConnection.Close();
			}

			return (identityNo);
		}

		/// <summary>
		/// Passes an empty name so the stored name is derived from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return(InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, ""));
		}

		/// <summary>
		/// Finds an active FileTable row by file name, optionally narrowed by customer and by
		/// linked table, and writes its bytes to fileName. Only the name part of fileName is
		/// matched, so "tmp\x.pdf" looks up "x.pdf" but writes to "tmp\x.pdf". Returns false after
		/// a SQL error, when no row matches, or when the write fails.
		/// </summary>
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			bool boolSelect = true;

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string strQuery = "";

			SqlCommand mySqlCommand;
			SqlDataReader mySqlDataReader;

			string addCustomer = "";
			// The customer filter is added only for a non-empty customerID.
			if (customerID != "")
			{
				addCustomer = " AND CustomerID = @CustomerID";
			}

			string addTable = "";
			// The table filter needs both tableName and tableID; if either is empty, rows from any
			// table can match.
			if (tableName != "" && tableID != "")
			{
				addTable = " AND TableName = @TableName AND TableID = @TableID";
			}

			byte[] documentBinary = null;

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
				strQuery += "SELECT FileBinary FROM FileTable WHERE Active = 'True'";
				strQuery += addCustomer;
				strQuery += addTable;
				strQuery += " AND FileName = @FileName";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				// All four parameters are always added, and those not named in the finished text
				// are simply not used by it.
				mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				mySqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				mySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				mySqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
				mySqlConnection.Open();
				mySqlDataReader = mySqlCommand.ExecuteReader();
				if (mySqlDataReader.HasRows == true)
				{
					// Only the first matching row is used when several share the name.
					mySqlDataReader.Read();
					documentBinary = (byte[])mySqlDataReader["FileBinary"];
				}
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				documentBinary = null;
				return false;
			}
			finally
			{
				mySqlConnection.Close();
			}

			// boolSelect is always true here, so this returns false whenever SaveFileFromByteArray
			// failed, including when no row was found and documentBinary stayed null.
			if (SaveFileFromByteArray(documentBinary, fileName) != boolSelect)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same lookup with no customer filter.
		/// </summary>
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return (SelectFileFromDatabase("", tableName, tableId, fileName));
		}

		/// <summary>
		/// Fetches one file's bytes by FileTableID and writes them to fileName. The row's Active
		/// flag is not checked, and a missing row is recorded in the error log before the save step
		/// returns false.
		/// </summary>
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			bool boolSelect = true;

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);
			string strQuery = "";

			SqlCommand mySqlCommand;
			SqlDataReader mySqlDataReader;

			byte[] documentBinary = null;

			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				strQuery = "";
				strQuery += "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				mySqlConnection.Open();
				mySqlDataReader = mySqlCommand.ExecuteReader();
				if (mySqlDataReader.HasRows == true)
				{
					mySqlDataReader.Read();
					documentBinary = (byte[])mySqlDataReader["FileBinary"]; ;
				}
				else
				{
					DateTime timeNow = DateTime.Now;
					SaveErrorLogEntry(timeNow, "Could not select FileBinary from database.", "Error entry.");
				}
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				documentBinary = null;
				return false;
			}
			finally
			{
				mySqlConnection.Close();
			}

			if (SaveFileFromByteArray(documentBinary, fileName) != boolSelect)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Writes the bytes to fileName, returning true on success. FileMode.Create overwrites an
		/// existing file. A null array returns false without logging, while any exception during
		/// the write is logged and returns false.
		/// </summary>
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
		{
			//Save file
			FileStream fs;
			if (byteArray != null)
			{
				try
				{
					fs = new FileStream(fileName, FileMode.Create);
					fs.Write(byteArray, 0, byteArray.Length);
					fs.Close();
					return true;
				}
				catch (Exception Ex)
				{
					DateTime timeNow = DateTime.Now;
					SaveErrorLogEntry(timeNow, "Could not create the file fetched from database.", Ex.Message);
					return false;
				}
			}
			else
			{
				return false;
			}

		}

		/// <summary>
		/// Replaces %...% date tokens in text with parts of dateTime, formatted by the current
		/// culture. Each token ending in NOW gives the same value as its plain form, so "%DATENOW%"
		/// and "%DATE%" expand alike. Month, year and day-of-year are plain numbers without
		/// padding, so month 3 gives "3", not "03". Text without tokens comes back unchanged.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
		{
			// Fill common strings with date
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

			// Get names of date parts
			System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;
			// Fill common strings with date
			text = text.Replace("%MONTHNAME%", dtfi.GetMonthName(dateTime.Month));
			// The month and day names come from DateTimeFormatInfo.CurrentInfo, so their language
			// follows the thread's culture, not selectedLanguage.
			text = text.Replace("%DAYNAME%", dtfi.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dtfi.GetAbbreviatedMonthName(dateTime.Month));
			text = text.Replace("%ABBREVIATEDDAYNAME%", dtfi.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return (text);
		}

		/// <summary>
		/// Same expansion using the current local time.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text)
		{
			DateTime dateTime = DateTime.Now;
			return (ReplaceWithCommonDateStrings(text, dateTime));
		}

		/// <summary>
		/// Inserts an active FileLink row that records a path for a table row and customer, and
		/// returns its identity as a string. Returns "" for an empty path without touching the
		/// database, and "" after a SQL error.
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "")
			{
				return ("");
			}

			SqlConnection mySqlConnection = new SqlConnection();
			mySqlConnection = ConnectToDatabase(databaseConnection2);

			string strQuery;
			SqlCommand mySqlCommand = null;
			string identityNo = "";
			DateTime timeNow;

			// Insert row
			try
			{
				mySqlCommand = new SqlCommand();
				mySqlCommand.Connection = mySqlConnection;
				mySqlCommand.CommandType = CommandType.Text;
				timeNow = DateTime.Now;
				DateTime dateNow = timeNow;
				strQuery = "";
				strQuery += "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
				strQuery += "VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', '";
				strQuery += ConvertToSqlDateTime(timeNow);
				strQuery += "', @UserCreated, @UserModified); select @@identity as IdentityNo";
				mySqlCommand.CommandText = string.Format(strQuery, Name);
				mySqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				mySqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				mySqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				mySqlCommand.Parameters.AddWithValue("@Path", path ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				mySqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				mySqlConnection.Open();
				SqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
				if (mySqlDataReader.HasRows == true)
				{
					mySqlDataReader.Read();
					identityNo = mySqlDataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException Sqlex)
			{
				SqlExceptionError(Sqlex);
				return ("");
			}
			finally
			{
				mySqlConnection.Close();
			}

			return (identityNo);
		}

		/// <summary>
		/// Maps a shown name back to its table name. The text-document name is checked first, then
		/// mainDatabaseTable is searched in order and the first ShowName match wins. An empty name
		/// returns "", and a name that matches nothing returns "?".
		/// </summary>
		private string GetDatabaseTableFromName(string name)
		{
			if (name == "")
			{
				return ("");
			}

			// TextDocument
			if (name == strStandard_TextDocument)
			{
				return ("TextDocument");
			}

			// MainDatabases
			int counter = 0;
			foreach (MainDatabaseTables mainDatabaseTables in mainDatabaseTable)
			{
				if (mainDatabaseTables.ShowName == name)
				{
					// counter rises in step with the foreach, so this indexes the element that was
					// just compared.
					return (mainDatabaseTable[counter].Name);
				}
				counter++;

			}

			return ("?");
		}

		/// <summary>
		/// Inverse of GetDatabaseTableFromName: it matches on Name and returns ShowName, with the
		/// same "" and "?" results.
		/// </summary>
		private string GetNameForDatabaseTable(string table)
		{
			if (table == "")
			{
				return ("");
			}

			// TextDocument
			if (table == "TextDocument")
			{
				return (strStandard_TextDocument);
			}

			// MainDatabases
			int counter = 0;
			foreach (MainDatabaseTables mainDatabaseTables in mainDatabaseTable)
			{
				if (mainDatabaseTables.Name == table)
				{
					return (mainDatabaseTable[counter].ShowName);
				}
				counter++;

			}

			return ("?");
		}

		/// <summary>
		/// Encodes the selection's alignment as Left 0, Center 1 and Right 2, the same order as
		/// strAlignment's entries. Any other value also gives 0.
		/// </summary>
		private int GetAlignmentAsInt(RichTextBox richTextBox)
		{
			if (richTextBox.SelectionAlignment == HorizontalAlignment.Left)
			{
				return (0);
			}
			else if (richTextBox.SelectionAlignment == HorizontalAlignment.Center)
			{
				return (1);
			}
			else if (richTextBox.SelectionAlignment == HorizontalAlignment.Right)
			{
				return (2);
			}

			return (0);
		}

		/// <summary>
		/// Inverse of GetAlignmentAsInt. Values other than 0, 1 and 2 return 0, which is the enum
		/// value of HorizontalAlignment.Left.
		/// </summary>
		private HorizontalAlignment SetAlignmentFromInt(int value)
		{
			if (value == 0)
			{
				return (HorizontalAlignment.Left);
			}
			else if (value == 1)
			{
				return (HorizontalAlignment.Center);
			}
			else if (value == 2)
			{
				return (HorizontalAlignment.Right);
			}

			return (0);
		}

		/// <summary>
		/// Color.FromArgb throws when a component lies outside 0 to 255, and that case is logged
		/// and gives Black. For example, (255, 300, 0, 0) gives Black.
		/// </summary>
		private Color GetColorFromArgb(int A, int R, int G, int B)
		{
			Color color = new Color();
			try
			{
				color = Color.FromArgb(A, R, G, B);
			}
			catch (Exception Ex)
			{
				DateTime timeNow = DateTime.Now;
				SaveErrorLogEntry(timeNow, "Error when converting int (" + A.ToString() + "," + R.ToString() + "," + G.ToString() + "," + B.ToString() + ") to color.", Ex.Message);
				color = Color.Black;
			}

			return (color);
		}

		/// <summary>
		/// Uses the invariant form so the string reads back through GetFontFromString under any
		/// culture. A failed conversion is logged and gives "", and results are cut to 200
		/// characters, which a long font name can hit and then no longer read back.
		/// </summary>
		private string GetStringFromFont(Font font)
		{
			string strFontString = "";

			FontConverter fc = new FontConverter();

			try
			{
				strFontString = fc.ConvertToInvariantString(font);
			}
			catch (Exception Ex)
			{
				DateTime timeNow = DateTime.Now;
				SaveErrorLogEntry(timeNow, "Error when converting font to string.", Ex.Message);
			}

			if (strFontString.Length > 200)
			{
				strFontString = strFontString.Substring(0, 200);
			}

			return (strFontString);
		}

		/// <summary>
		/// A string that cannot be parsed, including an empty or cut-short one, is logged and
		/// replaced by SystemFonts.DefaultFont.
		/// </summary>
		private Font GetFontFromString(string str)
		{
			FontConverter fc = new FontConverter();
            Font font;
            
			try
			{
				font = (Font)fc.ConvertFromInvariantString(str);
			}
			catch (Exception Ex)
			{
				DateTime timeNow = DateTime.Now;
				SaveErrorLogEntry(timeNow, "Error when converting string (" + str + ") to font.", Ex.Message);
				return (SystemFonts.DefaultFont);
			}

			return (font);
		}

		#region EE PrintLabel

        // PrintLabel_Load
        private void PrintLabel_Load(object sender, EventArgs e)
        {
            // boolLoadFinished makes the setup run once per form instance, even when Load is
            // raised again.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

		/// <summary>
		/// Sets the flag first, then builds the localized alignment labels and fills the ten
		/// position combo boxes with them. Indexes 0, 1 and 2 of strAlignment match the integers
		/// used by GetAlignmentAsInt and SetAlignmentFromInt.
		/// </summary>
		private void LoadAtFirstRun()
		{
			// Set true
			boolLoadFinished = true;

			// Declare parameters
			DeclareCommonParameters();

			// Variables
			formOpen = false;
			currentColumnPrintLabel = 0;
			currentSortAscendingPrintLabel = true;
			currentPrintLabel = "";
			strAlignment = new string[] { "", "", "" };
            if (selectedLanguage == "en")
            {
                strAlignment[0] = "Left";
                strAlignment[1] = "Centered";
                strAlignment[2] = "Right";
            }
            else if (selectedLanguage == "no")
            {
                strAlignment[0] = "Venstre";
                strAlignment[1] = "Sentrert";
                strAlignment[2] = "Høyre";
            }
            else if (selectedLanguage == "de")
            {
                strAlignment[0] = "Venstre";
                strAlignment[1] = "Centreret";
                strAlignment[2] = "Højre";
            }
            else if (selectedLanguage == "fi")
            {
                strAlignment[0] = "Vasen";
                strAlignment[1] = "Keskitetty";
                strAlignment[2] = "Oikea";
            }
            else
            {
                strAlignment[0] = "Vänster";
                strAlignment[1] = "Centrerad";
                strAlignment[2] = "Höger";
            }

            comboBoxPosition1.Items.Clear();
            // Every position combo box receives the same three labels in the same order.
            foreach (string alignment in strAlignment)
            {
                comboBoxPosition1.Items.Add(alignment);
                comboBoxPosition2.Items.Add(alignment);
                comboBoxPosition3.Items.Add(alignment);
                comboBoxPosition4.Items.Add(alignment);
                comboBoxPosition5.Items.Add(alignment);
                comboBoxPosition6.Items.Add(alignment);
                comboBoxPosition7.Items.Add(alignment);
                comboBoxPosition8.Items.Add(alignment);
                comboBoxPosition9.Items.Add(alignment);
                comboBoxPosition10.Items.Add(alignment);
            }

			// Check form
			LoadPrintLabelForm();
			PrintLabelResizeForm();
			CheckFormValues(this);
		}

		// PrintLabel_Activated
        private void PrintLabel_Activated(object sender, EventArgs e)
        {
			// The full reload runs only while formOpen is false, which holds on first activation
			// and after CloseForm. Later activations while the form stays open do nothing.
			// formOpen is set before the connection checks, so after a failed check the reload is
			// not tried again until the form has been closed.
			bool boolActivate = true;
			if (formOpen != boolActivate)
			{
				formOpen = true;
				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				if (GetDatabaseFromServer(currentConnectionName) == false)
				{
					NoConnectionToServerMessage();
					return;
				}
				if (LoadUserSettings(currentUserName, currentUserPassword) == false)
				{
					NoConnectionToServerMessage();
					return;
				}
				// Users whose CustomerRead value is 0 are shown a no-access message and the form
				// is hidden.
				if (loggedInUser.CustomerRead == 0)
				{
					NoUserAccessMessage();
					CloseForm();
				}
				UpdatePrintLabelList();
				PrintLabelClear();
				ValidateForm();
				ProcessStop();
			}
		}

		// PrintLabel_FormClosing
		private void PrintLabel_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a close started by the user is cancelled, so the form is hidden and kept for
			// reuse. Other reasons, such as application exit, still close it, and CloseForm saves
			// its state in both cases.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			CloseForm();
		}

		/// <summary>
		/// Saves the form's state, clears formOpen so the next activation reloads everything, and
		/// hides the form instead of disposing it.
		/// </summary>
		private void CloseForm()
		{
			SavePrintLabelForm();
			formOpen = false;
			Visible = false;
		}

		// Control_Leave
		private void controlBox_Leave(object sender, EventArgs e)
		{
			// Shared by several controls through sender: when focus leaves, the control's text is
			// replaced with ProperSqlString's result.
			Control control = (Control)sender;
			control.Text = ProperSqlString(control.Text);
		}

		// ButtonSaveNew_Click
		private void buttonSaveNew_Click(object sender, EventArgs e)
		{
			PrintLabelSaveNew();
		}

		// ButtonSaveChanges_Click
		private void buttonSaveChanges_Click(object sender, EventArgs e)
		{
			PrintLabelSaveChanges();
		}

		// ButtonDelete_Click
		private void buttonDelete_Click(object sender, EventArgs e)
		{
			PrintLabelDelete();
		}

		// ButtonClear_Click
		private void buttonClear_Click(object sender, EventArgs e)
		{
			PrintLabelClear();
		}

		// TextBoxName_TextChanged
		private void textBoxName_TextChanged(object sender, EventArgs e)
		{
			// The focus check limits the reaction to the user's own typing, so text set by code
			// while another control has focus does not change the buttons.
			bool boolText = true;
			if (textBoxName.Focused == boolText)
			{
				ValidateTextBoxChange(textBoxName);
				PrintLabelTextBoxChanged();
			}
		}

		// ComboBoxCompany_SelectionChangeCommitted
		private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
		{
			bool boolText = true;
            if (comboBoxCompany.Focused == boolText)
			{
				PrintLabelTextBoxChanged();
			}
		}

		// ButtonClose_Click
		private void buttonClose_Click(object sender, EventArgs e)
		{
			CloseForm();
		}
        
		// ListViewPrintLabel_ItemActivate
		private void listViewPrintLabel_ItemActivate(object sender, EventArgs e)
		{
			SelectPrintLabel();
		}

		// ListView_ColumnClick
		private void listViewPrintLabel_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips the direction, and clicking another column
			// sorts it ascending. For example, two clicks on column 2 sort it ascending and then
			// descending.
			bool boolCurrent = true;
			if (e.Column == currentColumnPrintLabel)
			{
				bool boolAscending = currentSortAscendingPrintLabel;
				if (boolAscending == boolCurrent)
				{
					currentSortAscendingPrintLabel = false;
				}
				else if (boolAscending == false)
				{
					currentSortAscendingPrintLabel = true;
				}
			}
			else
			{
				currentSortAscendingPrintLabel = true;
			}
			currentColumnPrintLabel = (short)e.Column;
			SortListView(listViewPrintLabel, (short)e.Column, currentSortAscendingPrintLabel);
		}

		// StatusChanged
		private void PrintLabelTextBoxChanged()
		{
			// If values are correct
			if (!string.IsNullOrEmpty(currentPrintLabel) && !string.IsNullOrEmpty(textBoxName.Text))
			{
				// Save changes is offered only while an existing label is selected and the name is
				// not empty.
				buttonSaveChanges.Enabled = true;
			}
			else
			{
				buttonSaveChanges.Enabled = false;
			}

			// If values are correct
			if (string.IsNullOrEmpty(currentPrintLabel) && !string.IsNullOrEmpty(textBoxName.Text))
			{
				// Save new is offered only when no label is selected, so at most one save button
				// is enabled, and both are disabled while the name is empty.
				buttonSaveNew.Enabled = true;
			}
			else
			{
				buttonSaveNew.Enabled = false;
			}
		}
		#endregion EE PrintLabel
	}
}
