/*
 * Maintains suppliers in a Windows Forms form, together with shared database and file helpers. The
 * helpers copy a fee post onto a new bill, align stock quantities with order amounts, count active
 * rows, store files as binary rows and write them back to disk, add file links, fill date
 * placeholders in text, and map table names to display names. Every database helper builds its own
 * connection with ConnectToDatabase, opens it just before executing and closes it in a finally
 * block, so no open connection is shared between calls. The load, activate and closing handlers
 * use boolLoadFinished and formOpen to run one-time setup once and to load settings each time the
 * form is opened. The text and button handlers keep the save buttons in step with currentSupplier
 * and the name box.
 */
using System;
using System.IO;

using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.DirectoryServices;
using System.Data.OleDb;
using System.Net.Mail;
using System.Management; 
using System.Management.Instrumentation;
using System.Globalization;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace Ekonomi {
	// ***********************************
	// ***** Start form ***
	// ***********************************
	public partial class Supplier : System.Windows.Forms.Form {

		// ***********************************
		// ***** Functions ***
		// ***********************************

		private void CopyFeePostToBill(string searchString, string newBillID) {

			// Reads the first active FeePost row that matches searchString and inserts a copy tied
			// to newBillID, with BillRemindID -1, BillFee False, the current time and the
			// logged-in user. searchString is appended right after the Active filter, so it must
			// be empty or begin with something like " AND ...". If no row matches or the read
			// throws, the method returns before inserting anything.
			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string strOrderFeeID="", strTemplateFeeID="", strPrice="", strVatText="", strVatPercent="";
			string strDescription="", strBillDate="";
			// The new post number is fetched before the select runs, so it is requested even when
			// no row is found and nothing is copied.
			string strNumber = GetNewPostNumber();
			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQL = "";
				strSQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'"+searchString;
				// The SQL passes through String.Format with the form name as argument 0, so a {0}
				// in the text becomes this.Name and any other braces are treated as format items.
				cmd.CommandText = String.Format(strSQL,this.Name);
				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				if (myReader.HasRows) {
					// Only the first matching row is copied; any further rows are ignored.
					myReader.Read();
					strOrderFeeID = myReader["OrderFeeID"].ToString();
					strTemplateFeeID = myReader["TemplateFeeID"].ToString();
					strPrice = myReader["Price"].ToString();
					strVatText = myReader["VatText"].ToString();
					strVatPercent = myReader["VatPercent"].ToString();
					strDescription = myReader["Description"].ToString();
					strBillDate = myReader["BillDate"].ToString();
				} else {
					return;
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return;
			} finally {
				// The connection is closed here so the same connection object can be opened again
				// for the insert below.
				sqlConnection2.Close();
			}
			DateTime dtNow = DateTime.Now;

			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQLNewFeePostItem = "";
				// Price and VatPercent are read back with ToString and may carry a comma decimal
				// separator, so Replace turns "12,50" into "12.50" before it is written as a
				// literal. VatText, Description and BillDate go in as parameters, and BillDate is
				// sent as the string that was read.
				strSQLNewFeePostItem = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"+"True', '"+newBillID+"', '"+"-1"+"', '"+strOrderFeeID+"', '"+strTemplateFeeID+"', '"+strNumber+"', '"+strPrice.Replace(",",".")+"', @VatText, '"+strVatPercent.Replace(",",".")+"', @Description, '"+"False"+"', @BillDate, '"+ConvertToSqlDateTime(dtNow)+"', '"+ConvertToSqlDateTime(dtNow)+"', '"+loggedInUser.UserName+"', '"+loggedInUser.UserName+"')";
				cmd.CommandText = String.Format(strSQLNewFeePostItem, this.Name);
				cmd.Parameters.AddWithValue("@VatText", strVatText);
				cmd.Parameters.AddWithValue("@Description", strDescription);
				cmd.Parameters.AddWithValue("@BillDate", strBillDate);
				sqlConnection2.Open();
				// The insert runs through ExecuteReader; the reader is never read and is ended
				// when the connection closes in finally.
				SqlDataReader myReaderNewFeePostItem = cmd.ExecuteReader();
			} catch (SqlException e) {
				SqlExceptionError(e);
			} finally {
				sqlConnection2.Close();
			}
		}
		private int SyncStockWithOrder() {
			// Sets Quantity on every Stock row linked to an OrderService row to the negative of
			// its Amount. For example, Amount 5 with Quantity -3 becomes -5, while a row already
			// at -5 is skipped by the WHERE clause, so the count covers only rows that really
			// changed. Returns 0 on a SqlException and writes a MultiUpdate log entry with id "-1"
			// only when at least one row changed.
			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			int intResult = 0;
			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQLUpdate = "";
				DateTime dateModified = DateTime.Now;
				strSQLUpdate = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '"+ConvertToSqlDateTime(dateModified)+"', UserModified = '"+loggedInUser.UserName+"'"+""+" FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
				cmd.CommandText = String.Format(strSQLUpdate, this.Name);
				sqlConnection2.Open();
				intResult = cmd.ExecuteNonQuery();

			} catch (SqlException e) {
				SqlExceptionError(e);
				return 0;
			} finally {
				sqlConnection2.Close();
			}

			if (intResult > 0) {
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}
			return intResult;

		}
		private long GetNumberOfActiveRows(string table) {
		
			// Counts the active rows of a table through a column named after the table plus "ID",
			// so "Supplier" gives COUNT(SupplierID) FROM Supplier. Returns -1 on a SqlException,
			// which keeps a failure apart from a real count of 0.
			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			long intResult;
			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQL = "";

				strSQL = "SELECT COUNT ("+table+"ID) AS 'COUNT' FROM "+table+" WHERE Active = 'True'";
				cmd.CommandText = String.Format(strSQL, this.Name);
				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				// COUNT without GROUP BY always returns one row, so the else branch only guards
				// against an empty result set.
				if (myReader.HasRows) {
					myReader.Read();
					intResult = Convert.ToInt64(myReader["COUNT"].ToString());
				} else {
					intResult = 0;
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return -1;
			} finally {
				sqlConnection2.Close();
			}
			return intResult;

		}

		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly) {


			// A blank or whitespace-only name falls back to the name part of fullPath, so
			// "C:\Docs\a.pdf" is stored as "a.pdf".
			if (fileNameOnly.Trim() == "") {
				fileNameOnly = Path.GetFileName(fullPath);
			}
			// Messages are chosen by selectedLanguage, and any code other than the four listed
			// gets the Swedish text. A directory gets a warning, and any other missing path gets
			// an error. Both cases return "" without touching the database.
			if (!File.Exists(fullPath)) {
				string strMessage;
				if (Directory.Exists(fullPath)) {
					if (this.selectedLanguage == "en") {
						strMessage = "'" + fullPath + "'" + " is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
					} else if (this.selectedLanguage == "no") {
						strMessage = "'" + fullPath + "'" + " er en katalog og ikke en fil." + "\r\n\r\n" + "Bare filer kan legges til.";
					} else if (this.selectedLanguage == "de") {
						strMessage = "'" + fullPath + "'" + " er en mappe og ikke en fil." + "\r\n\r\n" + "Kun filer kan tilføjes.";
					} else if (this.selectedLanguage == "fi") {
						strMessage = "'" + fullPath + "'" + " on hakemisto eikä tiedosto." + "\r\n\r\n" + "Vain tiedostoja voidaan lisätä.";
					} else {
						strMessage = "'" + fullPath + "'" + " är en katalog och inte en fil." + "\r\n\r\n" + "Endast filer kan läggas till.";
					}
					MessageBox.Show(strMessage, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return "";

				} else {
					if (this.selectedLanguage == "en") {
						strMessage = "'" + fullPath + "'" + " is an invalid file.";
					} else if (this.selectedLanguage == "no") {
						strMessage = "'" + fullPath + "'" + " er en ugyldig fil.";
					} else if (this.selectedLanguage == "de") {
						strMessage = "'" + fullPath + "'" + " er en ugyldig fil.";
					} else if (this.selectedLanguage == "fi") {
						strMessage = "'" + fullPath + "'" + " on virheellinen tiedosto.";
					} else {
						strMessage = "'" + fullPath + "'" + " är en ogiltig fil.";
					}
					MessageBox.Show(strMessage, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return "";
				}
			}
			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string retInt = "";
			// The timeout is changed on the shared databaseConnection2 object after this call's
			// connection has already been built from it, and it is not restored afterwards.
			databaseConnection2.ConnectTimeOut = 0;

			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQL = "";
                // The row is stored in two steps. This insert writes only the binary and returns
                // its identity through @@identity, and the update below fills in the metadata for
                // that id. Either step failing returns "".
                strSQL = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
				cmd.CommandText = strSQL;
				// A size of -1 maps the parameter to varbinary(max), and the whole file is read
				// into memory at once.
				cmd.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
		

				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				if (myReader.HasRows) {
					myReader.Read();
					retInt = myReader["IdentityNo"].ToString();
				} 
			} catch (SqlException e) {
				SqlExceptionError(e);
				return "";
			} finally {
				sqlConnection2.Close();
			}

			try {
				SqlCommand cmd2 = new SqlCommand();
				cmd2.Connection = sqlConnection2;
				cmd2.CommandType = CommandType.Text;
				string strSQL2 = "";
				DateTime dateModified = DateTime.Now;
				// The file name and extension go through ProperSqlString with limits of 100 and 9.
				// Path.GetExtension keeps the leading dot, so "a.pdf" stores ".pdf". If the
				// identity read returned no row, retInt is "" and the update matches nothing.
				strSQL2 = "UPDATE FileTable SET Active = '"+"True"+"', CustomerID = '"+customerID+"', TableName = '"+tableName+"', TableID = '"+tableId+"', FileName = '"+ProperSqlString(fileNameOnly,100)+"', FileExtension = '"+ProperSqlString(Path.GetExtension(fileNameOnly),9)+"', Comment = '"+""+"', DateCreated = '"+ConvertToSqlDateTime(dateModified)+"', DateModified = '"+ConvertToSqlDateTime(dateModified)+"', UserCreated = '"+loggedInUser.UserName+"', UserModified = '"+loggedInUser.UserName+"'"+" WHERE FileTableID = '"+retInt+"'";
				cmd2.CommandText = String.Format(strSQL2, this.Name);

				sqlConnection2.Open();
				int intRet = cmd2.ExecuteNonQuery();
			} catch (SqlException e) {
				SqlExceptionError(e);
				return "";
			} finally {
				sqlConnection2.Close();
			}
			return retInt;
		}
		/// <summary>
		/// Passing "" makes the full overload take the stored name from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath) {
			return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName) {
			
			// Adds a customer filter only when customerID is non-empty, and a table filter only
			// when both tableName and tableID are non-empty. The lookup uses only the name part of
			// fileName, while the full fileName is where the file is written: "C:\Temp\a.pdf"
			// looks up "a.pdf" and writes C:\Temp\a.pdf.
			bool retBool = true;

			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			byte[] imageData = null;

			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQL = "";
				string strAddSQL = "";
				string strSQLAddJoin = "";
				if (customerID != "") {
					strAddSQL = " AND CustomerID = '"+customerID+"'";
				}
				if (tableName != "" && tableID != "") {
					strSQLAddJoin = " AND TableName = '"+tableName+"' AND TableID = '"+tableID+"'";
				}

				strSQL = "SELECT FileBinary FROM FileTable WHERE Active = 'True'"+strAddSQL+strSQLAddJoin+" AND FileName = @FileName";
				cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName));
				
				cmd.CommandText = String.Format(strSQL, this.Name);

				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
			
				if (myReader.HasRows) {
					myReader.Read();
					// Only the first matching row is used. When nothing matches, imageData stays
					// null and SaveFileFromByteArray returns false.
					imageData = (byte[]) myReader["FileBinary"];
				
				} else {
		
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return false;
			} finally {
				sqlConnection2.Close();
			}
			retBool = false;
			// retBool is set to false and compared against the save result, so the method returns
			// exactly what SaveFileFromByteArray returned.
			if (SaveFileFromByteArray(imageData, fileName) == retBool) {
				return false;
                
			} else {
				return true;
			}
		}
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName) {
			// Same lookup without a customer filter.
			return SelectFileFromDatabase("", tableName, tableId, fileName);
		}
		private bool SelectFileFromDatabase(string id, string fileName) {
			// Fetches the binary by its FileTableID instead of by name. A missing row is written
			// to the error log, and the null data then makes the save return false.
			bool retBool = true;

			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			byte[] imageData = null;

			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				string strSQL = "";

				strSQL = "SELECT FileBinary FROM FileTable WHERE FileTableID = '"+id+"'";

				cmd.CommandText = String.Format(strSQL, this.Name);

				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
			
				if (myReader.HasRows) {
					myReader.Read();
					imageData = (byte[]) myReader["FileBinary"];
				} else {
				
					DateTime dtNow = DateTime.Now;
					SaveErrorLogEntry(dtNow, "Could not select FileBinary from database.", "Error entry.");
				}
			} catch (SqlException e) {
				SqlExceptionError(e);
				return false;
			} finally {
				sqlConnection2.Close();
			}
			retBool = false;
			if (SaveFileFromByteArray(imageData, fileName) == retBool) {
				return false;
			} else {
				return true;
			}
		}
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName) {

			// A null array returns false without touching the disk. FileMode.Create overwrites an
			// existing file of the same name, and any exception while writing is logged with its
			// message and returns false.
			if (byteArray != null) {
				try {
					FileStream fs = new FileStream(fileName, FileMode.Create);
					fs.Write(byteArray, 0, byteArray.Length);
					fs.Close();
					return true;
				} catch (Exception e) {
					DateTime dt = DateTime.Now;
					SaveErrorLogEntry(dt, "Could not create the file fetched from database.", e.Message);
					return false;
				}
			} else {
				return false;
			}
		}

		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime) {
			// the sort order is importment because else will be replaced
			// replace before if there is some rows with a string that will be split when to normal replacement
			text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
			// All formats follow the current culture, so the same placeholder can give different
			// text on machines with different regional settings.
			text = text.Replace("%DATETIMENOW%", dateTime.ToString());
			text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());

			text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
			// Month and year are written without padding, so the third month gives "3", not "03".
			text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
 
			text = text.Replace("%DATE%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIME%", dateTime.ToString());
			text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());

			text = text.Replace("%YEAR%", dateTime.Year.ToString());
			text = text.Replace("%MONTH%", dateTime.Month.ToString());
			
            // DayOfYear counts from 1, so the first day of the year gives "1".
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

			// Month and day names come from the current thread culture's DateTimeFormatInfo.
			System.Globalization.DateTimeFormatInfo df = System.Globalization.DateTimeFormatInfo.CurrentInfo;

			text = text.Replace("%MONTHNAME%", df.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", df.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", df.GetAbbreviatedMonthName(dateTime.Month));
			text = text.Replace("%ABBREVIATEDDAYNAME%", df.GetAbbreviatedDayName(dateTime.DayOfWeek));

			return text;
		}
		private string ReplaceWithCommonDateStrings(string text) {
			// Uses the moment of the call for every placeholder.
			DateTime dateTimeNow = DateTime.Now;
			return ReplaceWithCommonDateStrings(text, dateTimeNow);
		}
		private string AddFileLink(string tableName, string tableID, string customerID, string path) {
			// An empty path returns "" without a database call. Otherwise every supplied value
			// goes in as a parameter, and the new FileLink id is returned as a string, or "" on a
			// SqlException.
			if (path == "") {
				return "";
			}
			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string strSQL;
			string retInt = "";
			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				DateTime dateModified = DateTime.Now;
				DateTime dateCreated = dateModified;
				strSQL = "";
				strSQL = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"+"True"+"', @CustomerID, @TableName, @TableID, @Path, '"+""+"', '"+ConvertToSqlDateTime(dateCreated)+"', '"+ConvertToSqlDateTime(dateModified)+"', @UserCreated, @UserModified); select @@identity as IdentityNo";
				cmd.CommandText = strSQL;
				cmd.Parameters.AddWithValue("@CustomerID", customerID);
				cmd.Parameters.AddWithValue("@TableName", tableName);
				cmd.Parameters.AddWithValue("@TableID", tableID);
				cmd.Parameters.AddWithValue("@Path", path);
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				if (myReader.HasRows) {
					myReader.Read();
					retInt = myReader["IdentityNo"].ToString();
				} 
			} catch (SqlException e) {
				SqlExceptionError(e);
				return "";
			} finally {
				sqlConnection2.Close();
			}
			return retInt;
		}

		private string GetDatabaseTableFromName(string name) {
			// Turns a display name into its table name by searching mainDatabaseTable, where the
			// first match wins. The text-document name is handled separately before the loop.
			// Empty input gives "" and an unknown name gives "?".
			if (name == "") {
				return "";
			}
			if (name == strStandard_TextDocument) {
				return "TextDocument";
			}
			for (int i = 0; i < mainDatabaseTable.Length; i++) {
				if (mainDatabaseTable[i].ShowName == name) {
					return 	mainDatabaseTable[i].Name;
				}
			} 
			return "?";
		}
		private string GetNameForDatabaseTable(string table) {
			// Inverse of GetDatabaseTableFromName, with the same special case for TextDocument and
			// the same "" and "?" results.
			if (table == "") {
				return "";
			}
			if (table == "TextDocument") {
				return strStandard_TextDocument;
			}
			for (int i = 0; i < mainDatabaseTable.Length; i++) {
				if (mainDatabaseTable[i].Name == table) {
					return 	mainDatabaseTable[i].ShowName;
				}
			} 
			return "?";
		}

		// ***********************************
		// ***** Form related functions ***
		// ***********************************
		// ***** OnLoad ***
		// ***********************************
		private void Supplier_Load(System.Object sender, System.EventArgs e) {
            
			// boolLoadFinished makes the one-time setup run only once, even if Load fires again
			// after the form has been hidden and shown.
			if (! boolLoadFinished) {
				LoadAtFirstRun();
			}
		}
		private void LoadAtFirstRun() {
			
			// The flag is set first, so a second Load during setup does not start the setup again.
			// Sorting starts on column 0 ascending, and no supplier is selected.
			boolLoadFinished = true;
			DeclareCommonParameters();
			
			formOpen = false;
			currentColumnSupplier = 0;
            currentSortAscendingSupplier = true;
            currentSupplier = "";
			boolChangeText = true;
			strAll = "Alla";

			LoadSupplierForm();
            SupplierResizeForm();
			
			CheckFormValues(this);
		}

		// ***********************************
		// ***** OnActivate ***
		// ***********************************
		private void Supplier_Activated(System.Object sender, System.EventArgs e) {
			bool blnMysql = true;
			bool boolLoadSettings;
			bool boolMysql;
			// Activated fires each time the form gains focus, but formOpen is set to true at once,
			// so this block runs once per opening. CloseForm resets formOpen, so a reopened form
			// reloads its settings. Settings, server, connection and user are loaded before the
			// database is opened, because the connection name and credentials come from them.
			if (formOpen != blnMysql) {				
				
				// here is the main load prosedure centralized for main and sendEmail form
				// does load the settings
				formOpen = true;
				LoadFileSettings();
				LoadSettings();
			
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();

				// open the database
				boolLoadSettings = GetDatabaseFromServer(currentConnectionName);
				// On a failed connection the method returns with formOpen still true, so later
				// activations skip this block until the form is closed.
				if (!boolLoadSettings) {
					NoConnectionToServerMessage();
					return;
				}
				// load the user data
				boolMysql = LoadUserSettings(currentUserName, currentUserPassword);
				if (!boolMysql) {
					NoConnectionToServerMessage();
					return;
				}
				// A user without customer read access gets a message and the form is hidden, and
				// execution then continues to the list refresh below.
				if (loggedInUser.CustomerRead == 0) {
					NoUserAccessMessage();
					CloseForm();
				}
				UpdateCompanyList();
				UpdateSupplierList();
				SupplierClear();
			}
		}
		private void Supplier_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e) {
			// A close by the user is cancelled and the form is only hidden, so the same instance
			// is reused. Other close reasons go ahead, and CloseForm still saves the form first.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
		}
		private void CloseForm() {

			SaveSupplierForm();
			formOpen = false;
			this.Visible = false;
			
		}
		/// <summary>
		/// Shared handler: the control that lost focus has its text rewritten through
		/// ProperSqlString.
		/// </summary>
		private void controlBox_Leave(System.Object sender, System.EventArgs e) {
			Control box = (Control) sender;
			box.Text = ProperSqlString(box.Text);
		}
		// ***********************************
		// ***** button events ***
		// ***********************************
		private void buttonSaveNew_Click(System.Object sender, System.EventArgs e) {
			SupplierSaveNew();
		}
		private void buttonSaveChanges_Click(System.Object sender, System.EventArgs e) {
			SupplierSaveChanges();
		}
		private void buttonDelete_Click(System.Object sender, System.EventArgs e) {
			SupplierDelete();
		}
		private void buttonClear_Click(System.Object sender, System.EventArgs e) {
			SupplierClear();
		}
		private void textBoxName_TextChanged(object sender, EventArgs e) {
			ValidateTextBoxChange(textBoxName);
			SupplierTextBoxChanged();
		}
		private void textBoxOther_TextChanged(object sender, EventArgs e) {
			ValidateTextBoxChange(textBoxName);
			SupplierTextBoxChanged();
		}
		private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e) {
			SupplierTextBoxChanged();
		}
		private void buttonClose_Click(System.Object sender, System.EventArgs e) {
			CloseForm();
		}
		private void listViewSupplier_ItemActivate(object sender, EventArgs e) {
			SelectSupplier();
		}
		private void listViewSupplier_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {
			// Clicking the current sort column flips the direction, and clicking a new column
			// starts ascending. Clicking column 2 twice sorts it ascending and then descending.
			if (e.Column == currentColumnSupplier) {
				if (currentSortAscendingSupplier == true) {
					currentSortAscendingSupplier = false;
				} else if (currentSortAscendingSupplier == false) {
					currentSortAscendingSupplier = true;
				}
			} else {
				currentSortAscendingSupplier = true;
			}
			currentColumnSupplier = (short) e.Column;
			SortListView(listViewSupplier, (short) e.Column, currentSortAscendingSupplier);
		}

		// ***********************************
		// ***** form functions ***
		// ***********************************
		private void SupplierTextBoxChanged() {
			// Save changes is enabled only when a supplier is selected, boolChangeText is true and
			// the name is non-empty. Save new is enabled only when no supplier is selected and the
			// name is non-empty. An empty name disables both.
			bool blnTrue = true;
			if (!string.IsNullOrEmpty(currentSupplier) && boolChangeText == blnTrue && !string.IsNullOrEmpty(textBoxName.Text)) {
				buttonSaveChanges.Enabled = true;
			} else {
				buttonSaveChanges.Enabled = false;
			}
			if (string.IsNullOrEmpty(currentSupplier) && !string.IsNullOrEmpty(textBoxName.Text)) {
				buttonSaveNew.Enabled = true;
			} else {
				buttonSaveNew.Enabled = false;
			}
		}
		private void SupplierSaveNew() {
        
			bool blnTrue = true;
			// The duplicate check uses the trimmed name with single quotes doubled, so O'Brien is
			// compared as 'O''Brien'. A match shows a message in the selected language and stops
			// before any insert.
			if (CheckIfExistSupplier("Supplier.Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "'") == blnTrue) {
				string strMessage;
			
				if (this.selectedLanguage == "en") {
					strMessage = "A supplier with the same name already exists.";
				} else if (this.selectedLanguage == "no") {
					strMessage = "En leverandør med samme navn eksisterer allerede.";
				} else if (this.selectedLanguage == "de") {
					strMessage = "En leverandør med samme navn eksisterer allerede.";
				} else if (this.selectedLanguage == "fi") {
					strMessage = "Saman nimittäjän toimittaja on jo olemassa.";
				} else {
					strMessage = "En leverantör med samma namn existerar redan.";
				}
				MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			SqlConnection sqlConnection2 = new SqlConnection();
			sqlConnection2 = ConnectToDatabase(databaseConnection2);
			string strSQLInsert;
			// The company id is resolved from the combo box text before the insert and is passed
			// as a parameter.
			string strCompanyID = GetCompanyID(comboBoxCompany.Text);
			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = sqlConnection2;
				cmd.CommandType = CommandType.Text;
				DateTime dateModified = DateTime.Now;
				DateTime dateCreated = dateModified;
				strSQLInsert = "";
				strSQLInsert = "INSERT INTO [Supplier] ([Active],[Name],[CompanyID],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"+"True"+"', @Name, @CompanyID, @Other, '"+ConvertToSqlDateTime(dateCreated)+"', '"+ConvertToSqlDateTime(dateModified)+"', @UserCreated, @UserModified); select @@identity as IdentityNo";
				cmd.CommandText = strSQLInsert;
				cmd.Parameters.AddWithValue("@Name", textBoxName.Text);
				cmd.Parameters.AddWithValue("@CompanyID", strCompanyID);
				cmd.Parameters.AddWithValue("@Other", textBoxOther.Text);
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
				sqlConnection2.Open();
				SqlDataReader myReader = cmd.ExecuteReader();
				string retInt;
				retInt = "";
				if (myReader.HasRows) {
					myReader.Read();
					// currentSupplier takes the new identity, so the form now treats the new row
					// as the selected supplier. SupplierSaved runs before the connection is
					// closed.
					currentSupplier = myReader["IdentityNo"].ToString();
				}
				SupplierSaved();
			
			} catch (SqlException e) {
				SqlExceptionError(e);
				return;
			} finally {
				sqlConnection2.Close();
			}
			// Reached only when the insert succeeded. The name is added to the list and an Insert
			// log entry records the new id; a SqlException returns before both.
			SupplierAddItem(textBoxName.Text);
			InsertLogEntry(SqlTransactionType.Insert, "Supplier", currentSupplier);
		}
	}
}
