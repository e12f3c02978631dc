/*
 * Lists the bills generated from one agreement and lets the user pick one, alongside database
 * helpers for copying fee posts, syncing stock, counting rows and storing or fetching files and
 * file links. Module1.g_int is the hand-off: Activated reads it as the agreement to list, and
 * choosing a row or closing overwrites it with the chosen BillID or -1. The form is never disposed
 * by the user; closing hides it and clears formOpen, so the next activation reloads settings and
 * the connection before listing. Every query opens the shared databaseConnection2 connection per
 * command and closes it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ListPosts : Form
    {
		/// <summary>
		/// Copies the first active FeePost matching searchString onto newBillID as a fresh post
		/// with its own number. Nothing is inserted when no row matches or the read fails.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			// The same connection object serves both commands: it is closed after the read and
			// reopened for the insert.
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string orderFeeID = "";
			string templateFeeID = "";
			string price = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			// The post number is fetched before the lookup, so it is requested even when no source
			// row is found.
			string postNumber = GetNewPostNumber();
			string billDate = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// searchString is appended directly after the Active test, so it must start with a
				// connector such as " AND ...". The whole text then passes through string.Format,
				// so any literal braces in it must be doubled.
				string commandText = string.Concat("SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'", searchString);
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					// Only the first row is copied, even when searchString matches several posts.
					sqlDataReader.Read();
					orderFeeID = sqlDataReader["OrderFeeID"].ToString();
					templateFeeID = sqlDataReader["TemplateFeeID"].ToString();
					price = sqlDataReader["Price"].ToString();
					vatText = sqlDataReader["VatText"].ToString();
					vatPercent = sqlDataReader["VatPercent"].ToString();
					description = sqlDataReader["Description"].ToString();
					billDate = sqlDataReader["BillDate"].ToString();
				}
				else
				{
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
				sqlConnection.Close();
			}
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				// The copy is always active, has BillRemindID -1 and BillFee False, and gets the
				// current user and time as creator and modifier.
				string commandText2 = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
				sqlCommand2.CommandText = string.Format(commandText2, (object)this.Name);
				sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
				sqlCommand2.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
				sqlCommand2.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
				sqlCommand2.Parameters.AddWithValue("@Number", postNumber ?? "");
				// The price travels as text with a decimal comma turned into a dot, so "125,50" is
				// sent as "125.50".
				sqlCommand2.Parameters.AddWithValue("@Price", price.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@VatText", vatText);
				sqlCommand2.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
				sqlCommand2.Parameters.AddWithValue("@Description", description);
				sqlCommand2.Parameters.AddWithValue("@BillDate", billDate);
				sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				sqlCommand2.ExecuteReader();
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		/// <summary>
		/// Makes every Stock row linked to an OrderService hold the negated order amount, and
		/// returns how many rows changed.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			int rowsAffected = 0;
			DateTime now = DateTime.Now;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// The inequality test skips rows that are already in step: with Amount 5, a row
				// holding -5 is left alone and a row holding 3 becomes -5. So rowsAffected counts
				// only real corrections.
				string commandText = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				rowsAffected = sqlCommand.ExecuteNonQuery();
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				// A SQL error also returns 0, so callers cannot tell it apart from "nothing to
				// change".
				return 0;
			}
			finally
			{
				sqlConnection.Close();
			}
			// One MultiUpdate log entry with id "-1" covers the whole batch, and it is written
			// only when at least one row changed.
			if (rowsAffected > 0)
			{
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}
			return rowsAffected;
		}

		/// <summary>
		/// Counts the active rows of a table whose key column is the table name plus "ID". Returns
		/// -1 on a SQL error and 0 if no row comes back.
		/// </summary>
		private long GetNumberOfActiveRows(string table)
		{
			long result = 0L;
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// For table "Bill" the text becomes "SELECT COUNT (BillID) ... FROM Bill WHERE
				// Active = 'True'". COUNT on a column skips NULL keys.
				string commandText = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return -1L;
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Stores a file's bytes in FileTable and tags the row with customer, owning table and
		/// record. Returns the new FileTableID, or "" after showing a message or SQL error.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// A blank name falls back to the file part of fullPath, so "C:\docs\a.pdf" is stored
			// as "a.pdf" with extension ".pdf".
			if (fileNameOnly.Trim() == "")
			{
				fileNameOnly = Path.GetFileName(fullPath);
			}
			if (!File.Exists(fullPath))
			{
				string message;
				// A directory path gets its own message. Any other missing path is reported as an
				// invalid file.
				if (Directory.Exists(fullPath))
				{
					// The message language follows selectedLanguage, and any value not listed
					// falls through to the final branch.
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
						message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
					}
					MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return "";
				}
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
					message = "'" + fullPath + "' är en ogiltig fil.";
				}
				MessageBox.Show(message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return "";
			}
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string newFileTableID = "";
			databaseConnection2.ConnectTimeOut = 0;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				// Step one inserts only the binary and reads the identity it produced. Step two
				// fills in the metadata for that id, so the second command depends on
				// newFileTableID from the first.
				string commandText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
				sqlCommand.CommandText = commandText;
				// Size -1 maps to varbinary(max). The whole file is read into memory before the
				// command runs.
				sqlCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					newFileTableID = sqlDataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			// If this update fails, "" is returned while the row from step one remains holding
			// only FileBinary.
			try
			{
				SqlCommand sqlCommand2 = new SqlCommand();
				sqlCommand2.Connection = sqlConnection;
				sqlCommand2.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				// The name and extension are written into the text rather than as parameters,
				// after passing through ProperSqlString with lengths 100 and 9.
				string commandText2 = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
				sqlCommand2.CommandText = string.Format(commandText2, (object)this.Name);
				sqlCommand2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand2.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand2.Parameters.AddWithValue("@TableID", tableId ?? "");
				sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqlCommand2.Parameters.AddWithValue("@FileTableID", newFileTableID);
				sqlConnection.Open();
				sqlCommand2.ExecuteNonQuery();
			}
			catch (SqlException ex2)
			{
				SqlExceptionError(ex2);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return newFileTableID;
		}

		/// <summary>
		/// Uses the file name taken from fullPath as the stored name.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}

		/// <summary>
		/// Writes the first active FileTable row with a matching file name to disk at fileName. It
		/// returns true only when that write succeeds.
		/// </summary>
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			bool result = true;
			string customerFilter = "";
			string tableFilter = "";
			// Each filter is added only when its values are non-empty. The table filter needs both
			// tableName and tableID, so giving just one of them searches across all tables.
			if (customerID != "")
			{
				customerFilter = " AND CustomerID = @CustomerID";
			}
			if (tableName != "" && tableID != "")
			{
				tableFilter = " AND TableName = @TableName AND TableID = @TableID";
			}
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			byte[] fileBinary = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customerFilter + tableFilter + " AND FileName = @FileName";
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				if (customerFilter != "")
				{
					sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				}
				if (tableFilter != "")
				{
					sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				}
				// The lookup uses only the name part while the write uses the full path:
				// "C:\temp\a.pdf" matches FileName "a.pdf" and is saved back to C:\temp\a.pdf.
				sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					fileBinary = (byte[])sqlDataReader["FileBinary"];
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				fileBinary = null;
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// With no matching row fileBinary stays null, and SaveFileFromByteArray then returns
			// false.
			return SaveFileFromByteArray(fileBinary, fileName) == result;
		}

		/// <summary>
		/// Same lookup without a customer filter.
		/// </summary>
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return SelectFileFromDatabase("", tableName, tableId, fileName);
		}

		/// <summary>
		/// Fetches a file by its FileTableID, ignoring Active, and writes it to fileName. A missing
		/// row is logged and yields false.
		/// </summary>
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			bool result = true;
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			byte[] fileBinary = null;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				sqlCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					fileBinary = (byte[])sqlDataReader["FileBinary"];
				}
				else
				{
					DateTime now = DateTime.Now;
					SaveErrorLogEntry(now, "Could not select FileBinary from database.", "Error entry.");
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				fileBinary = null;
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			return SaveFileFromByteArray(fileBinary, fileName) == result;
		}

		/// <summary>
		/// Writes byteArray to fileName, replacing any existing file. Returns false without logging
		/// for null input, or after logging the exception message when the write fails.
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
					SaveErrorLogEntry(now, "Could not create the file fetched from database.", ex.Message);
					return false;
				}
			}
			return false;
		}

		/// <summary>
		/// Expands date placeholders in text using the current culture. Both the NOW and plain
		/// variants use the same dateTime.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
		{
			// Tokens are matched case-sensitively and are closed by a trailing %, so %DATE% does
			// not touch %DATETIME% or %DATENOW%.
			text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIMENOW%", dateTime.ToString());
			text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
			text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
			// Month and year are not padded, so March gives "3".
			text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());
			text = text.Replace("%DATE%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIME%", dateTime.ToString());
			text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
			text = text.Replace("%YEAR%", dateTime.Year.ToString());
			text = text.Replace("%MONTH%", dateTime.Month.ToString());
			text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());
			// Month and day names come from the current culture, so the same template yields
			// different words on differently configured machines.
			DateTimeFormatInfo dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
			text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
			return text;
		}

		/// <summary>
		/// Uses the current local time as the date to insert.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text)
		{
			DateTime now = DateTime.Now;
			return ReplaceWithCommonDateStrings(text, now);
		}

		/// <summary>
		/// Records a path-only file reference in FileLink and returns its new id. An empty path
		/// returns "" without touching the database, and so does a SQL error.
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "")
			{
				return "";
			}
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			string result = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				DateTime now = DateTime.Now;
				string commandText = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand.Parameters.AddWithValue("@Path", path ?? "");
				sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
				sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
				sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					result = sqlDataReader["IdentityNo"].ToString();
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
			return result;
		}

		/// <summary>
		/// Maps a display name back to its table name through mainDatabaseTable. It returns "" for
		/// empty input, "TextDocument" for the text document label and "?" when nothing matches; on
		/// duplicate display names the first entry wins.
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
			for (int index = 0; index < mainDatabaseTable.Length; index++)
			{
				if (mainDatabaseTable[index].ShowName == name)
				{
					return mainDatabaseTable[index].Name;
				}
			}
			return "?";
		}

		/// <summary>
		/// Reverse of GetDatabaseTableFromName: maps a table name to its display name, with the
		/// same "", TextDocument and "?" cases.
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
			for (int index = 0; index < mainDatabaseTable.Length; index++)
			{
				if (mainDatabaseTable[index].Name == table)
				{
					return mainDatabaseTable[index].ShowName;
				}
			}
			return "?";
		}

        private void ListPosts_Load(object sender, EventArgs e)
        {
            // The flag keeps one-time setup from rerunning when Load fires again for the reused,
            // hidden form.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before the setup calls, so a Load raised during setup does not start
            // it again.
            boolLoadFinished = true;
            DeclareCommonParameters();
            currentColumn = 0;
            currentSortAscending = true;
            LoadListPostForm();
            ListPostResizeForm();
            CheckFormValues(this);
        }

        private void ListPosts_FormClosing(object sender, FormClosingEventArgs e)
        {
            Module1.g_int = -1L;
            // A user close is cancelled and turned into a hide, so the instance survives for
            // reuse. Other close reasons proceed, but settings are still saved. g_int is reset
            // first so the caller sees no selection.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseListPostForm();
        }

        /// <summary>
        /// Saves layout, then clears formOpen so the next activation reloads everything, then hides
        /// the form.
        /// </summary>
        private void CloseListPostForm()
        {
            SaveListPostForm();
            formOpen = false;
            Visible = false;
        }

        private void ListPosts_Activated(object sender, EventArgs e)
        {
            bool flag = true;
            // Setup runs only on the first activation after the form was hidden. Later focus
            // changes skip the reload.
            if (formOpen != flag)
            {
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // Each stage must succeed for the list to load; a failed server or user step shows
                // the connection message and hides the form again.
                if (GetDatabaseFromServer(currentConnectionName))
                {
                    if (LoadUserSettings(currentUserName, currentUserPassword))
                    {
                        formOpen = true;
                        // A negative g_int means no agreement was passed in, so the list stays
                        // empty.
                        if (Module1.g_int >= 0L)
                        {
                            UpdateListView();
                        }
                    }
                    else
                    {
                        NoConnectionToServerMessage();
                        CloseListPostForm();
                    }
                }
                else
                {
                    NoConnectionToServerMessage();
                    CloseListPostForm();
                }
            }
        }

        /// <summary>
        /// Fills the list with one row per bill tied to the agreement whose id is in Module1.g_int.
        /// </summary>
        private void UpdateListView()
        {
            listViewAgreementPost.Items.Clear();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string commandText = "SELECT AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.StartDate,AgreementPost.BillDate,Bill.BillNumber,Bill.BillDate AS 'DateOnBill' FROM AgreementPost, Bill WHERE Bill.BillID = AgreementPost.BillID AND AgreementPost.OrderAgreementID = '" + Module1.g_int + "'";
                sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        string startDate = Convert.ToDateTime(sqlDataReader["StartDate"].ToString()).ToShortDateString();
                        // The agreement ends Length months after StartDate, so a Length of 12
                        // gives an end one year after the start.
                        DateTime agreementEnd = Convert.ToDateTime(sqlDataReader["StartDate"].ToString()).AddMonths(Convert.ToInt16(sqlDataReader["Length"].ToString()));
                        string endDate = agreementEnd.ToShortDateString();
                        string billDate = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).ToShortDateString();
                        DateTime nextBillDate;
                        short billIntervallDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                        // A day interval below 1 means the interval is counted in months:
                        // BillIntervallDays 0 with BillIntervall 3 puts the next bill three months
                        // after BillDate, while BillIntervallDays 14 puts it 14 days after.
                        if (billIntervallDays < 1)
                        {
                            nextBillDate = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).AddMonths(Convert.ToInt16(sqlDataReader["BillIntervall"].ToString()));
                        }
                        else
                        {
                            nextBillDate = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).AddDays(billIntervallDays);
                        }
                        string nextBillDateText = nextBillDate.ToShortDateString();
                        string agreementPeriod = startDate + " - " + endDate;
                        string billPeriod = billDate + " - " + nextBillDateText;
                        DateTime dateOnBill = Convert.ToDateTime(sqlDataReader["DateOnBill"].ToString());
                        AgreementPostAddItem(dateOnBill.ToShortDateString(), sqlDataReader["BillNumber"].ToString(), billPeriod, agreementPeriod);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Only SqlException is caught, so a non-date or out-of-range numeric column
                // propagates out of this method.
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// The column order matters: SelectBill reads the bill number from SubItems[1].
        /// </summary>
        private void AgreementPostAddItem(string date, string billNumber, string billPeriod, string agreementPeriod)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = date;
            listViewItem.SubItems.Add(billNumber);
            listViewItem.SubItems.Add(billPeriod);
            listViewItem.SubItems.Add(agreementPeriod);
            listViewAgreementPost.Items.Add(listViewItem);
        }

		private void buttonClose_Click(object sender, EventArgs e)
		{
			// -1 tells the caller that no bill was chosen.
			Module1.g_int = -1L;
			CloseListPostForm();
		}

		private void listViewAgreementPost_ItemActivate(object sender, EventArgs e)
		{
			SelectBill();
		}

		/// <summary>
		/// Opens the first selected row's bill. Single quotes in the number are doubled, so O'B is
		/// sent as 'O''B'.
		/// </summary>
		private void SelectBill()
		{
			for (int index = 0; index < listViewAgreementPost.Items.Count; index++)
			{
				if (listViewAgreementPost.Items[index].Selected)
				{
					string sqlString = "Bill.BillNumber = '" + listViewAgreementPost.Items[index].SubItems[1].Text.Replace("'", "''") + "'";
					LoadSelectedBill(sqlString);
					return;
				}
			}
		}

		/// <summary>
		/// Puts the BillID found by sqlString into Module1.g_int, or -1 when none matches, then
		/// hides the form so the caller can read it. A SQL error returns with g_int unchanged and
		/// the form still open.
		/// </summary>
		private void LoadSelectedBill(string sqlString)
		{
			string billID = "";
			SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string commandText = "SELECT Bill.BillID FROM Bill WHERE " + sqlString;
				sqlCommand.CommandText = string.Format(commandText, (object)this.Name);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					billID = sqlDataReader["BillID"].ToString();
				}
				else
				{
					MessageBox.Show("Could not find the selected Bill", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			catch (SqlException ex)
			{
				SqlExceptionError(ex);
				return;
			}
			finally
			{
				sqlConnection.Close();
			}
			if (!string.IsNullOrEmpty(billID))
			{
				Module1.g_int = Convert.ToInt32(billID);
			}
			else
			{
				Module1.g_int = -1L;
			}
			CloseListPostForm();
		}

		private void listViewAgreementPost_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Places the close button and sizes the list relative to the form's bottom-right corner,
		/// scaled by the auto-scale ratios. With ratios 1, extras 0 and a 326 x 193 form, both
		/// offsets are 0, so the button sits at (231, 131) and the list is 294 x 114.
		/// </summary>
		private void ListPostResizeForm()
		{
			int offsetX = Size.Width - Convert.ToInt32(autoScaleRatioX * 326d) - Convert.ToInt32(autoScaleExtraX * 0.5);
			int offsetY = Size.Height - Convert.ToInt32(autoScaleRatioY * 193d) - Convert.ToInt32(autoScaleExtraY * 0.5);
			Point location = new Point(Convert.ToInt32(autoScaleRatioX * 231d) + offsetX, Convert.ToInt32(autoScaleRatioY * 131d) + offsetY);
			buttonClose.Location = location;
			Point listViewCorner = new Point(Convert.ToInt32(autoScaleRatioX * 294d) + offsetX, Convert.ToInt32(autoScaleRatioY * 114d) + offsetY);
			// The point built above is used as a width and height, not as a position.
			Size size = new Size(listViewCorner);
			listViewAgreementPost.Size = size;
		}
	}
}
