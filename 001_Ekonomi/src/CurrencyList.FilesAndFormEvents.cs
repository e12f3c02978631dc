/*
 * Copies fee rows onto bills, keeps stock quantities in line with order amounts, counts active
 * rows, stores files in the database as binary rows and writes them back out to disk, expands date
 * tokens in text, and runs the currency form's events. Every database method follows the same
 * pattern: it gets a connection from ConnectToDatabase, opens it for one command, reports a
 * SqlException through SqlExceptionError and closes the connection in a finally block. Stored
 * files take two round trips, an insert that returns the new FileTableID and an update that fills
 * in the metadata. The currency form loads its controls once, then loads settings and data on its
 * first activation. Every edit after that re-checks which of the save buttons may be enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Security.Principal;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using BarcodeLib;
using Ekonomi;
using Microsoft.Win32;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class CurrencyList : Form
	{
		#region Current database table subroutines

		/// <summary>
		/// Reads the first active FeePost row that matches searchString and inserts a copy of it
		/// attached to newBillID. searchString is appended straight after the Active test, so it
		/// must begin with its own " AND ..." clause. If no row matches, or the read fails, nothing
		/// is inserted.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			// The same connection object is closed after the read and opened again for the insert.
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			string strOrderFeeID, strTemplateFeeID, strPrice, strVat, strVatPercent, strInfo;

			strOrderFeeID = "";
			strTemplateFeeID = "";
			strPrice = "";
			strVat = "";
			strVatPercent = "";
			strInfo = "";

			// The post number is fetched before the read, so it is taken even when no row matches
			// and the method returns early.
			string strNumber = GetNewPostNumber();

			string strSql = "";
			strSql = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

			string billDate = "";
			try
			{
				SqlCommand resultCommand = new SqlCommand();
				resultCommand.Connection = databaseConnection;
				resultCommand.CommandType = CommandType.Text;
				resultCommand.CommandText = String.Format(strSql, this.Name);
				databaseConnection.Open();

				SqlDataReader dataReader = resultCommand.ExecuteReader();

				if (dataReader.HasRows) {
					dataReader.Read();

					strOrderFeeID = dataReader["OrderFeeID"].ToString();
					strTemplateFeeID = dataReader["TemplateFeeID"].ToString();
					strPrice = dataReader["Price"].ToString();
					strVat = dataReader["VatText"].ToString();
					strVatPercent = dataReader["VatPercent"].ToString();
					strInfo = dataReader["Description"].ToString();
					billDate = dataReader["BillDate"].ToString();
				}
				else
				{
					// No matching row means there is nothing to copy, so the method leaves without
					// inserting.
					return;
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				databaseConnection.Close();
			}

			DateTime currentTime = System.DateTime.Now;

			try
			{
				SqlCommand insertNewSQLCommand = new SqlCommand();
				insertNewSQLCommand.Connection = databaseConnection;
				insertNewSQLCommand.CommandType = CommandType.Text;

				string strInsert = "";
				// BillRemindID is fixed at -1 and BillFee at False, so the copy is always an
				// ordinary fee post. Every other column comes from the row that was read or from
				// the current user and time.
				strInsert = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
					"'True', " +
					"@BillID, " +
					"'-1', " + //strBillRemindID
					"@OrderFeeID, " +
					"@TemplateFeeID, " +
					"@Number, " +
					"@Price, " +
					"@VatText, " +
					"@VatPercent, " +
					"@Description, " +
					"'False', " + //strBillFee
					"@BillDate, " + //strBillDate
					"@DateCreated, " +
					"@DateModified, " +
					"@UserCreated, " +
					"@UserModified)";

				insertNewSQLCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
				insertNewSQLCommand.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
				insertNewSQLCommand.Parameters.AddWithValue("@Number", strNumber ?? "");
				// The values were read as strings and may carry a decimal comma, so "12,50" is
				// sent as "12.50". VatPercent gets the same treatment on the next lines.
				insertNewSQLCommand.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
				insertNewSQLCommand.Parameters.AddWithValue("@VatText", strVat);
				insertNewSQLCommand.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
				insertNewSQLCommand.Parameters.AddWithValue("@Description", strInfo);
				insertNewSQLCommand.Parameters.AddWithValue("@BillDate", billDate);
				insertNewSQLCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
				insertNewSQLCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				insertNewSQLCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				insertNewSQLCommand.CommandText = String.Format(strInsert, this.Name);
				databaseConnection.Open();

				SqlDataReader dataReader = insertNewSQLCommand.ExecuteReader();
			}
			catch (SqlException insertNewError)
			{
				SqlExceptionError(insertNewError);
			}
			finally
			{
				databaseConnection.Close();
			}
		}

		/// <summary>
		/// Sets each Stock row's Quantity to the negative of its linked OrderService.Amount. For
		/// example, an Amount of 3 makes the Quantity -3. The WHERE clause leaves out rows that
		/// already agree, so the return value counts only rows that actually changed. It returns 0
		/// when a SqlException is reported.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			// Update stocks
			int result = 0;
			string strUpdate;
			DateTime currentTime = System.DateTime.Now;

			try
			{
				SqlCommand updateSQLiteCommand = new SqlCommand();
				updateSQLiteCommand.Connection = databaseConnection;
				updateSQLiteCommand.CommandType = CommandType.Text;
				strUpdate = "";
				strUpdate = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified" +
					", UserModified = @UserModified" +
					"  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";

				updateSQLiteCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				updateSQLiteCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				// The update text has no format placeholder, so String.Format returns it
				// unchanged.
				updateSQLiteCommand.CommandText = String.Format(strUpdate, this.Name);
				databaseConnection.Open();
				result = updateSQLiteCommand.ExecuteNonQuery();
			}
			catch (SqlException updateError)
			{
				SqlExceptionError(updateError);
				return 0;
			}
			finally
			{
				databaseConnection.Close();
			}

			// Log result
			if (result > 0) {
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}

			return result;
		}

		/// <summary>
		/// Counts the active rows of a table whose key column is the table name plus "ID". For
		/// example, "Customer" produces SELECT COUNT (CustomerID) ... FROM Customer WHERE Active =
		/// 'True'. It returns -1 on a database error, which keeps an error apart from a real count
		/// of 0.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);

			long count = 0;
			string strSql;

			try
			{
				SqlCommand resultCommand = new SqlCommand();
				resultCommand.Connection = databaseConnection;
				resultCommand.CommandType = CommandType.Text;
				strSql = "";
				// The table name is placed directly into the SQL text, so callers must pass only
				// known table names.
				strSql = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
				resultCommand.CommandText = String.Format(strSql, this.Name);
				databaseConnection.Open();

				SqlDataReader dataReader = resultCommand.ExecuteReader();

				if (dataReader.HasRows) {
					dataReader.Read();
					count = Convert.ToInt64(dataReader["COUNT"].ToString());
				}
			}
			catch (SqlException databaseError)
			{
				SqlExceptionError(databaseError);
				return -1;
			}
			finally
			{
				databaseConnection.Close();
			}

			return count;
		}

		/// <summary>
		/// Stores the file at fullPath as a FileTable row and returns the new FileTableID as text,
		/// or "" when the path is a directory, the file does not exist or either command fails.
		/// Directories and missing files get a warning or error box in the language chosen by
		/// selectedLanguage, and any value not listed uses the last branch.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// Check if fileName is empty
			if (fileNameOnly.Trim() == "") {
				// A blank display name falls back to the name part of the path. For example,
				// "C:\docs\a.pdf" gives "a.pdf", and the extension later becomes ".pdf".
				fileNameOnly = Path.GetFileName(fullPath);
			}

			// Check if file is a directory
			if (!File.Exists(fullPath)) {
				if (Directory.Exists(fullPath)) {
					string strMessage;
					if (selectedLanguage == "en") {
						strMessage = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
					}
					else if (selectedLanguage == "no") {
						strMessage = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
					}
					else if (selectedLanguage == "de") {
						strMessage = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
					}
					else if (selectedLanguage == "fi") {
						strMessage = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
					}
					else {
						strMessage = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
					}
					MessageBox.Show(strMessage, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return "";
				}
				else
				{
					string strMessage;
					if (selectedLanguage == "en") {
						strMessage = "'" + fullPath + "' is an invalid file.";
					}
					else if (selectedLanguage == "no") {
						strMessage = "'" + fullPath + "' er en ugyldig fil.";
					}
					else if (selectedLanguage == "de") {
						strMessage = "'" + fullPath + "' er en ugyldig fil.";
					}
					else if (selectedLanguage == "fi") {
						strMessage = "'" + fullPath + "' on virheellinen tiedosto.";
					}
					else {
						strMessage = "'" + fullPath + "' är en ogiltig fil.";
					}
					MessageBox.Show(strMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return "";
				}
			}

			// Quick and dirty method
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			string strInsertId = "";

			// Set connection timeout to infinite
			databaseConnection2.ConnectTimeOut = 0;

			// Command 1: Create File header in table FileTable=>FileTableID
			try
			{
				SqlCommand insertNewSQLCommand = new SqlCommand();
				insertNewSQLCommand.Connection = databaseConnection;
				insertNewSQLCommand.CommandType = CommandType.Text;

				string strInsert = "";
				// The insert carries only the binary, and @@identity hands back the identity value
				// just created in this session. That ID is what the metadata update below targets.
				strInsert = "INSERT INTO FileTable(FileBinary) VALUES(@FileBinary) ; select @@identity as IdentityNo";

				// A size of -1 makes the parameter varbinary(max). The whole file is read into
				// memory before it is sent.
				insertNewSQLCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

				insertNewSQLCommand.CommandText = strInsert;
				databaseConnection.Open();

				SqlDataReader dataReader = insertNewSQLCommand.ExecuteReader();

				if (dataReader.HasRows) {
					dataReader.Read();
					strInsertId = dataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException insertNewError)
			{
				SqlExceptionError(insertNewError);
				return "";
			}
			finally
			{
				databaseConnection.Close();
			}

			// Command 2: Update columns in table FileTable
			try
			{
				SqlCommand updateSQLiteCommand = new SqlCommand();
				updateSQLiteCommand.Connection = databaseConnection;
				updateSQLiteCommand.CommandType = CommandType.Text;
				DateTime currentTime = System.DateTime.Now;

				string strUpdate = "";
				strUpdate = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID" +
					", TableName = @TableName" +
					", TableID = @TableID" +
					", FileName = @FileName" +
					", FileExtension = @FileExtension" +
					", Comment = ''" +
					", DateCreated = @DateCreated" +
					", DateModified = @DateModified" +
					", UserCreated = @UserCreated" +
					", UserModified = @UserModified" +
					" WHERE FileTableID = @FileTableID";

				updateSQLiteCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				updateSQLiteCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				updateSQLiteCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
				// The file name and extension pass through ProperSqlString with limits of 100 and
				// 9 before they are stored.
				updateSQLiteCommand.Parameters.AddWithValue("@FileName", ProperSqlString(fileNameOnly, 100) ?? "");
				updateSQLiteCommand.Parameters.AddWithValue("@FileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9) ?? "");
				updateSQLiteCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
				updateSQLiteCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				updateSQLiteCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				updateSQLiteCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				updateSQLiteCommand.Parameters.AddWithValue("@FileTableID", strInsertId);

				updateSQLiteCommand.CommandText = String.Format(strUpdate, this.Name);
				databaseConnection.Open();

				// If this update fails the method returns "", even though the row from the first
				// command already holds the binary.
				int result = updateSQLiteCommand.ExecuteNonQuery();
			}
			catch (SqlException updateError)
			{
				SqlExceptionError(updateError);
				return "";
			}
			finally
			{
				databaseConnection.Close();
			}

			return strInsertId;
		}

		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}

		/// <summary>
		/// Finds an active stored file by name and writes its bytes to fileName. It returns true
		/// only when bytes were found and the file was written. The CustomerID filter is added only
		/// for a non-empty customerID. The table filter is added only when both tableName and
		/// tableID are non-empty. All four parameters are always supplied, whether or not the text
		/// uses them.
		/// </summary>
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			string strInner1 = "";
			string strInner2 = "";

			if (customerID != "") {
				strInner1 = " AND CustomerID = @CustomerID";
			}

			if (tableName != "" && tableID != "") {
				strInner2 = " AND TableName = @TableName AND TableID = @TableID";
			}

			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			byte[] result = null;

			try
			{
				SqlCommand resultCommand = new SqlCommand();
				resultCommand.Connection = databaseConnection;
				resultCommand.CommandType = CommandType.Text;
				string strSql = "";
				strSql = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + strInner1 + strInner2 + " AND FileName = @FileName";

				resultCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				resultCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				resultCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				// Only the name part is compared. For example, "C:\tmp\a.pdf" matches a stored
				// "a.pdf", and the bytes are then written to the full path "C:\tmp\a.pdf".
				resultCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

				resultCommand.CommandText = String.Format(strSql, this.Name);
				databaseConnection.Open();

				SqlDataReader dataReader = resultCommand.ExecuteReader();

				// Only the first row the server returns is used. When several files share a name
				// under the same filters, the query has no ORDER BY to choose between them.
				if (dataReader.HasRows) {
					dataReader.Read();
					result = (byte[])dataReader["FileBinary"];
				}
			}
			catch (SqlException databaseError)
			{
				SqlExceptionError(databaseError);
				result = null;
				return false;
			}
			finally
			{
				databaseConnection.Close();
			}

			bool boolSave = false;
			// A null result, meaning no row was found, makes SaveFileFromByteArray return false,
			// so "not found" and "could not write" both come back as false.
			if (SaveFileFromByteArray(result, fileName) != true) {
				boolSave = false;
			}
			else
			{
				boolSave = true;
			}

			return boolSave;
		}

		/// <summary>
		/// Same lookup with no customer filter. The empty customerID leaves out the CustomerID
		/// condition.
		/// </summary>
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return SelectFileFromDatabase("", tableName, tableId, fileName);
		}

		/// <summary>
		/// Looks a stored file up directly by FileTableID and writes it to fileName. A missing ID
		/// is recorded in the error log, and the method then returns false because the byte array
		/// stays null.
		/// </summary>
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			byte[] result = null;

			try
			{
				SqlCommand resultCommand = new SqlCommand();
				resultCommand.Connection = databaseConnection;
				resultCommand.CommandType = CommandType.Text;
				string strSql = "";
				strSql = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
				resultCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				resultCommand.CommandText = String.Format(strSql, this.Name);
				databaseConnection.Open();

				SqlDataReader dataReader = resultCommand.ExecuteReader();

				if (dataReader.HasRows) {
					dataReader.Read();
					result = (byte[])dataReader["FileBinary"];
				}
				else
				{
					DateTime currentTime = System.DateTime.Now;
					SaveErrorLogEntry(currentTime, "Could not select FileBinary from database.", "Error entry.");
				}
			}
			catch (SqlException databaseError)
			{
				SqlExceptionError(databaseError);
				result = null;
				return false;
			}
			finally
			{
				databaseConnection.Close();
			}

			bool boolSave = false;
			if (SaveFileFromByteArray(result, fileName) != true) {
				boolSave = false;
			}
			else
			{
				boolSave = true;
			}

			return boolSave;
		}

		/// <summary>
		/// Writes the bytes to fileName and returns true. FileMode.Create overwrites a file that
		/// already exists. A null array returns false without touching the disk, and any I/O
		/// exception is logged and returns false.
		/// </summary>
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
		{
			try
			{
				if (byteArray != null) {
					FileStream fileStream = new FileStream(fileName, FileMode.Create);
					fileStream.Write(byteArray, 0, byteArray.Length);
					fileStream.Close();
					return true;
				}
				return false;
			}
			catch (Exception saveError)
			{
				DateTime currentTime = System.DateTime.Now;
				SaveErrorLogEntry(currentTime, "Could not create the file fetched from database.", saveError.Message);
				return false;
			}
		}

		#endregion

		#region Common subroutines

		// _ReplaceWithCommonDateStrings_
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
		{
			// Each token must match exactly, percent signs included, so %MONTH% does not match
			// inside %MONTHNAME% and %DATE% does not match inside %DATETIME%. All formatting
			// follows the current culture. The NOW tokens and the plain tokens produce the same
			// values.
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
			// %DAYOFYEAR% has no NOW form, and the name tokens below come from the current
			// culture's DateTimeFormatInfo.
			text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
			
			System.Globalization.DateTimeFormatInfo dateInformation = System.Globalization.DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateInformation.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateInformation.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateInformation.GetAbbreviatedMonthName(dateTime.Month));
			text = text.Replace("%ABBREVIATEDDAYNAME%", dateInformation.GetAbbreviatedDayName(dateTime.DayOfWeek));

			return text;
		}

		// _ReplaceWithCommonDateStrings_
		private string ReplaceWithCommonDateStrings(string text)
		{
			// Uses the current local time for every token, so every token in one call sees the
			// same moment.
			DateTime dateTime = System.DateTime.Now;
			return ReplaceWithCommonDateStrings(text, dateTime);
		}

		/// <summary>
		/// Records a link to an external path against a table row and returns the new FileLink ID
		/// as text. An empty path returns "" before any database work. A SqlException also returns
		/// "".
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "") {
				return "";
			}

			SqlConnection databaseConnection = new SqlConnection();
			databaseConnection = ConnectToDatabase(databaseConnection2);
			DateTime currentTime = System.DateTime.Now;
			string strQuery = "";
			string strResult = "";

			try
			{
				SqlCommand insertNewSQLCommand = new SqlCommand();
				insertNewSQLCommand.Connection = databaseConnection;
				insertNewSQLCommand.CommandType = CommandType.Text;
				strQuery = "";
				// The insert and the identity select run as one batch, so the reader's single row
				// carries the ID just created.
				strQuery = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
					"'True', " +
					"@CustomerID, " +
					"@TableName, " +
					"@TableID, " +
					"@Path, " +
					"'', " +
					"@DateCreated, " +
					"@DateModified, " +
					"@UserCreated, " +
					"@UserModified" +
					"); select @@identity as IdentityNo";

				insertNewSQLCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@Path", path ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
				insertNewSQLCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				insertNewSQLCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				insertNewSQLCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

				insertNewSQLCommand.CommandText = String.Format(strQuery, this.Name);
				databaseConnection.Open();

				SqlDataReader dataReader = insertNewSQLCommand.ExecuteReader();

				strResult = "";
				if (dataReader.HasRows) {
					dataReader.Read();
					strResult = dataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException insertNewError)
			{
				SqlExceptionError(insertNewError);
				return "";
			}
			finally
			{
				databaseConnection.Close();
			}

			return strResult;
		}

		// _GetDatabaseTableFromName_
		private string GetDatabaseTableFromName(string name)
		{
			// Empty name
			if (name == "") {
				return "";
			}

			// Text document
			if (name == strStandard_TextDocument) {
				return "TextDocument";
			}

			// Check mainDatabaseTable
			for (int i = 0; i < mainDatabaseTable.Length; i++)
			{
				
				if (mainDatabaseTable[i].ShowName == name) {
					return mainDatabaseTable[i].Name;
				}
			}

			return "?";
		}

		// _GetNameForDatabaseTable_
		private string GetNameForDatabaseTable(string table)
		{
			// Empty name
			if (table == "") {
				return "";
			}

			// Text document
			if (table == "TextDocument") {
				return strStandard_TextDocument;
			}

			// Check mainDatabaseTable
			for (int i = 0; i < mainDatabaseTable.Length; i++)
			{

				if (mainDatabaseTable[i].Name == table) {
					return mainDatabaseTable[i].ShowName;
				}
			}

			return "?";
		}

		#endregion

		#region Currency code

		/// <summary>
		/// boolLoadFinished makes the one-time setup run only on the first Load.
		/// </summary>
		void Currency_Load(object sender, System.EventArgs e)
		{
			if (boolLoadFinished == false) {
				LoadAtFirstRun();
			}
		}

		void LoadAtFirstRun()
		{
			// The flag is set first so that a second Load during setup does not start the setup
			// again.
			boolLoadFinished = true;

			// Declare common parameters
			DeclareCommonParameters();

			// Form variables
			formOpen = false;

			// Menu variables
			currentColumnCurrency = 0;
			currentSortAscendingCurrency = true;

			// Base variables
			currentCurrency = "";
			boolChangeText = true;

			// Combobox Round values
			comboBoxCurrencyRound.Items.Add(".01");
			comboBoxCurrencyRound.Items.Add(".05");
			comboBoxCurrencyRound.Items.Add(".1");
			comboBoxCurrencyRound.Items.Add(".25");
			comboBoxCurrencyRound.Items.Add(".5");
			comboBoxCurrencyRound.Items.Add("1");

			// Combobox Divider values
			comboBoxCurrencyDivider.Items.Add(" ");
			comboBoxCurrencyDivider.Items.Add(",");

			// Open current CurrencyForm
			LoadCurrencyForm();

			// Check all form controls
			CheckFormValues(this);

			// Resize form
			CurrencyResizeForm();
		}

		/// <summary>
		/// Runs the full load sequence only while formOpen is false. Because CloseForm clears
		/// formOpen again, every reopen after a hide reloads settings, the connection, the user and
		/// the currency list. Server, connection and user must be loaded before
		/// GetDatabaseFromServer and LoadUserSettings use currentConnectionName and the user's
		/// credentials.
		/// </summary>
		void Currency_Activated(object sender, System.EventArgs e)
		{
			if (formOpen == false) {
				// First open
				formOpen = true;

				// CustomSettingsFile
				LoadFileSettings();

				// Settings table
				LoadSettings();

				// Current database
				LoadCurrentServer();

				// Current connection
				LoadCurrentConnection();

				// The login user
				LoadCurrentUser();

				// Connect to current server
				if (!GetDatabaseFromServer(currentConnectionName)) {
					NoConnectionToServerMessage();
				}
				// Connect to server and load User settings
				else if (LoadUserSettings(currentUserName, currentUserPassword) == false) {
					NoConnectionToServerMessage();
				}
				else
				{
					// Unauthorized user
					if (loggedInUser.Admin == false) {
						NoUserAccessMessage();
						CloseForm();
					}

					// Show hourglass
					ProcessStart();

					UpdateCurrenciesFromDatabase();

					// List currencies
					UpdateCurrencyList();

					// Clear all parameters
					CurrencyClear();

					// Show hourglass off
					ProcessStop();
				}
			}
		}

		void Currency_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user close is cancelled, so the form is hidden and kept alive instead of disposed.
			// Other close reasons go ahead, and the form settings are saved in both cases.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			CloseForm();
		}

		/// <summary>
		/// Saves the form settings and hides the form instead of closing it. Resetting formOpen is
		/// what makes the next activation reload everything.
		/// </summary>
		void CloseForm()
		{
			// Save Currency form settings
			SaveCurrencyForm();

			// Main settings
			formOpen = false;
			this.Visible = false;
		}

		void controlBox_Leave(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			control.Text = ProperSqlString(control.Text);
		}

		/// <summary>
		/// The text is cleaned by ProperSqlString first, so GetDoubleFromString sees the cleaned
		/// value, with the arguments false and 99999.
		/// </summary>
		void controlBoxDouble_Leave(object sender, EventArgs e)
		{
			Control control = (Control)sender;
			control.Text = ProperSqlString(control.Text);
			control.Text = GetDoubleFromString(control.Text, false, 99999);
		}

		void buttonSaveNew_Click(object sender, EventArgs e)
		{
			CurrencySaveNew();
		}

		void buttonSaveChanges_Click(object sender, EventArgs e)
		{
			CurrencySaveChanges();
		}

		void buttonDelete_Click(object sender, EventArgs e)
		{
			CurrencyDelete();
		}

		void buttonClear_Click(object sender, EventArgs e)
		{
			CurrencyClear();
		}

		void checkBoxCurrencyRoundUp_CheckedChanged(object sender, EventArgs e)
		{
			// Recolouring happens only for the focused box, so the automatic uncheck of the
			// opposite box below does not mark that box as edited by the user.
			ValidateCheckBoxChange(checkBoxCurrencyRoundUp);
			CurrencyTextBoxChanged();

			// Round up and round down exclude each other. Checking one unchecks the other, which
			// raises that box's own CheckedChanged.
			if (checkBoxCurrencyRoundUp.Checked == true) {
				checkBoxCurrencyRoundDown.Checked = false;
			}
		}

		void checkBoxCurrencyRoundDown_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxCurrencyRoundDown);
			CurrencyTextBoxChanged();

			if (checkBoxCurrencyRoundDown.Checked == true) {
				checkBoxCurrencyRoundUp.Checked = false;
			}
		}

		void checkBoxCurrencyDefault_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxCurrencyDefault);
			CurrencyTextBoxChanged();
		}

		void checkBoxCurrencyDivider_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxCurrencyDivider);
			CurrencyTextBoxChanged();

			// The divider choice is editable only while the checkbox is ticked. Unticking resets
			// it to a single space, one of the items loaded at first run.
			if (checkBoxCurrencyDivider.Checked == true) {
				comboBoxCurrencyDivider.Enabled = true;
			}
			else
			{
				comboBoxCurrencyDivider.Enabled = false;
				comboBoxCurrencyDivider.Text = " ";
			}
		}

		void checkBoxCurrencyAbbreviationx_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxCurrencyAbbreviation);
			CurrencyTextBoxChanged();

			// Abbreviation and international display exclude each other in the same way as the
			// rounding pair.
			if (checkBoxCurrencyAbbreviation.Checked == true) {
				checkBoxCurrencyInternational.Checked = false;
			}
		}

		void checkBoxCurrencyInternational_CheckedChanged(object sender, EventArgs e)
		{
			ValidateCheckBoxChange(checkBoxCurrencyInternational);
			CurrencyTextBoxChanged();

			if (checkBoxCurrencyInternational.Checked == true) {
				checkBoxCurrencyAbbreviation.Checked = false;
			}
		}

		void comboBoxCurrencyRound_TextChanged(object sender, EventArgs e)
		{
			ValidateComboBoxChange(comboBoxCurrencyRound);
			CurrencyTextBoxChanged();
		}

		void textBoxCurrencyAbbreviation_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxCurrencyAbbreviation);
			CurrencyTextBoxChanged();
		}

		void textBoxCurrencyIgnore_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxCurrencyIgnore);
			CurrencyTextBoxChanged();
		}

		void textBoxCurrencyRedebit_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxCurrencyRedebit);
			CurrencyTextBoxChanged();
		}

		void textBoxCurrencyInternational_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxCurrencyInternational);
			CurrencyTextBoxChanged();
		}

		void textBoxCurrencyName_TextChanged(object sender, EventArgs e)
		{
			ValidateTextBoxChange(textBoxCurrencyName);
			CurrencyTextBoxChanged();
		}

		void buttonClose_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		void listViewCurrency_ItemActivate(object sender, EventArgs e)
		{
			SelectCurrency();
		}

		/// <summary>
		/// Only a control with focus is coloured as changed, so values filled in by code while a
		/// currency is loaded stay in the normal colour.
		/// </summary>
		void ValidateComboBoxChange(ComboBox comboBoxName)
		{
			if (comboBoxName.Focused == true) {
				comboBoxName.ForeColor = colorChangedText;
			}
		}

		void ValidateCheckBoxChange(CheckBox checkBoxName)
		{
			if (checkBoxName.Focused == true) {
				checkBoxName.ForeColor = colorChangedText;
			}
		}

		void listViewCurrency_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// Clicking the current sort column flips the direction, and clicking any other column
			// starts ascending. For example, clicking column 2 twice sorts ascending and then
			// descending, and clicking column 0 afterwards sorts ascending again.
			if (e.Column == currentColumnCurrency) {
				if (currentSortAscendingCurrency == true) {
					currentSortAscendingCurrency = false;
				}
				else if (currentSortAscendingCurrency == false) {
					currentSortAscendingCurrency = true;
				}
			}
			else
			{
				currentSortAscendingCurrency = true;
			}

			currentColumnCurrency = (short)e.Column;
			SortListView(listViewCurrency, (short)e.Column, currentSortAscendingCurrency);
		}

		/// <summary>
		/// Enables at most one save button. "Save changes" needs a selected currency,
		/// boolChangeText set and a non-empty international code. "Save new" needs no selected
		/// currency and a non-empty international code. For example, with nothing selected and
		/// "EUR" typed only "Save new" is enabled, and if the code is cleared both buttons are
		/// disabled.
		/// </summary>
		void CurrencyTextBoxChanged()
		{
			// Check if enough data is entered
			if (!string.IsNullOrEmpty(currentCurrency) && boolChangeText == true && !string.IsNullOrEmpty(textBoxCurrencyInternational.Text)) {
				buttonSaveChanges.Enabled = true;
			}
			else
			{
				buttonSaveChanges.Enabled = false;
			}

			// Check if enough data is entered
			if (string.IsNullOrEmpty(currentCurrency) && !string.IsNullOrEmpty(textBoxCurrencyInternational.Text)) {
				buttonSaveNew.Enabled = true;
			}
			else
			{
				buttonSaveNew.Enabled = false;
			}
		}

		#endregion
	}
}
