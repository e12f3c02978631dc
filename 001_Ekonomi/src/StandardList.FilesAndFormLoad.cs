/*
 * Gives the StandardList form its database helpers and its load and activation handlers. The
 * helpers copy fee posts onto bills, sync stock quantities with order services, count active rows,
 * store files as binary rows and write them back to disk, record file links and fill date
 * placeholders in text. Each helper gets a connection from ConnectToDatabase(databaseConnection2)
 * and opens it only around one command, closing it in a finally block. A SqlException is reported
 * through SqlExceptionError and the helper returns an empty or neutral value. Two-step helpers
 * such as InsertFileIntoDatabase reopen the same connection object for each step. First-run setup
 * happens once per form instance, guarded by boolLoadFinished, and activation reloads settings and
 * the user once, guarded by formOpen.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlTypes;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;


namespace Ekonomi
{
	public partial class StandardList : Form
	{
		#region Constructing methods

		#region Method CopyFeePostToBill
		/// <summary>
		/// Reads the first active FeePost row that matches searchString and inserts a copy of it
		/// bound to newBillID under a new post number. searchString is appended as raw SQL after
		/// the Active filter, so it must begin with a connector such as " AND ...". The copy keeps
		/// the order fee, template fee, price, VAT and description. It is marked as not a bill fee,
		/// gets BillRemindID -1, and gets the current time and user as creation and modification
		/// data. No match or a failed read means nothing is inserted.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID)
		{
			SqlConnection connection = new SqlConnection();
			string command = "";

			connection = ConnectToDatabase(databaseConnection2);

			// Declare variables to read relevant info
			string OrderFeeID = "";
			string TemplateFeeID = "";
			string Price = "";
			string Description = "";
			string VatPercent = "";
			string VatText = "";
			// GetNewPostNumber is called before the source row is looked up, so it runs even when
			// nothing ends up being inserted.
			string Number = GetNewPostNumber();

			// Fetch relevant info from database. Creates new row for BillFee
			string billDate = "";
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				command = "";
				command = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
				myCommand.CommandText = string.Format(command, Name);
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
				if (reader.HasRows)
				{
					// Only the first matching row is read; any further matches are ignored.
					reader.Read();
					OrderFeeID = reader["OrderFeeID"].ToString();
					TemplateFeeID = reader["TemplateFeeID"].ToString();
					Price = reader["Price"].ToString();
					VatText = reader["VatText"].ToString();
					VatPercent = reader["VatPercent"].ToString();
					Description = reader["Description"].ToString();
					billDate = reader["BillDate"].ToString();
				}
				else
				{
					// No matching post, so the method returns without inserting; the finally block
					// still closes the connection.
					return;
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return;
			}
			finally
			{
				connection.Close();
			}

			// Declare variables for BillFee table
			DateTime currentTime = DateTime.Now;

			// The insert step reopens the same connection object that the finally block above
			// closed.
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				command = "";

				command =
					"INSERT INTO [FeePost] "
					+ "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified])"
					+ " VALUES("
						+ "'True', "
						+ "@BillID, "
						+ "'-1', "
						+ "@OrderFeeID, "
						+ "@TemplateFeeID, "
						+ "@Number, "
						+ "@Price, "
						+ "@VatText, "
						+ "@VatPercent, "
						+ "@Description, "
						+ "'False', "
						+ "@BillDate, "
						+ "@DateCreated, "
						+ "@DateModified, "
						+ "@UserCreated, "
						+ "@UserModified)";
				myCommand.CommandText = string.Format(command, Name);
				myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
				myCommand.Parameters.AddWithValue("@OrderFeeID", OrderFeeID);
				myCommand.Parameters.AddWithValue("@TemplateFeeID", TemplateFeeID);
				myCommand.Parameters.AddWithValue("@Number", Number ?? "");
				// The reader's ToString can produce a comma decimal separator under the current
				// culture; replacing it turns "125,50" into "125.50" before the value is bound.
				// VatPercent below is treated the same way.
				myCommand.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
				myCommand.Parameters.AddWithValue("@VatText", VatText);
				myCommand.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
				myCommand.Parameters.AddWithValue("@Description", Description);
				myCommand.Parameters.AddWithValue("@BillDate", billDate);
				myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
				myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
            }
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
			}
			finally
			{
				connection.Close();
			}
		}
		#endregion Method CopyFeePostToBill

		#region Method SyncStockWithOrder
		/// <summary>
		/// Sets each Stock row's Quantity to the negated Amount of its linked OrderService and
		/// returns the number of rows changed. Only rows whose quantity differs are touched, so an
		/// order service with Amount 3 moves its stock row to -3 once, and a second call changes 0
		/// rows. The method returns 0 both when nothing differed and when the update failed.
		/// </summary>
		private int SyncStockWithOrder()
		{
			SqlConnection connection = new SqlConnection();
			string command = "";

			connection = ConnectToDatabase(databaseConnection2);
			int noChanges = 0;

			DateTime currentTime = DateTime.Now;

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				command = "";
				command =
					"UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified"
						+ ", UserModified = @UserModified"
						+ "  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
				myCommand.CommandText = string.Format(command, Name);
				myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				connection.Open();
				noChanges = myCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return 0;
			}
			finally
			{
				connection.Close();
			}

			// Only a real change writes a log entry: a single MultiUpdate entry for the Stock
			// table with id -1 rather than one entry per row.
			if (noChanges > 0)
			{
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}

			return noChanges;
		}
		#endregion Method SyncStockWithOrder

		#region Method GetNumberOfActiveRows
		/// <summary>
		/// Counts active rows in table by counting its table name + "ID" column. For "OrderService"
		/// that column is OrderServiceID, so the table must follow that naming. Returns -1 when the
		/// query fails, so callers can tell a failure from an empty table's 0.
		/// </summary>
		private Int64 GetNumberOfActiveRows(string table)
		{
			SqlConnection connection = new SqlConnection();
			string command = "";

			connection = ConnectToDatabase(databaseConnection2);
			Int64 noRows = 0;

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				command = "";
				command = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
				myCommand.CommandText = string.Format(command, Name);
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					// The count is converted through its text form into an Int64.
					noRows = Convert.ToInt64(reader["COUNT"].ToString());
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return -1;
			}
			finally
			{
				connection.Close();
			}

			return noRows;
		}
		#endregion Method GetNumberOfActiveRows

		#region Method InsertFileIntoDatabase
		/// <summary>
		/// Stores the file at fullPath in FileTable and returns the new FileTableID as text. It
		/// returns "" if the path is not an existing file or if either database step fails. Step
		/// one inserts only the bytes and reads the identity back. Step two fills in the owner,
		/// name, extension and audit columns on that same row.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
		{
			// A blank name falls back to the name part of fullPath, so "docs\a.pdf" is stored as
			// "a.pdf".
			if (fileNameOnly.Trim() == "")
			{
				fileNameOnly = Path.GetFileName(fullPath);
			}
		
			string errorString;
			// A path that is not an existing file gets a message in the language chosen by
			// selectedLanguage, with the Swedish text used for any other code. The method then
			// returns "" without touching the database.
			if (!File.Exists(fullPath))
			{
				// A directory gets its own warning with an exclamation icon; any other missing
				// path gets the generic invalid-file error with a hand icon.
				if (Directory.Exists(fullPath))
				{
					if (selectedLanguage == "en")
					{
						errorString = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
					}
					else if (selectedLanguage == "no")
					{
						errorString = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
					}
					else if (selectedLanguage == "de")
					{
						errorString = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
					}
					else if (selectedLanguage == "fi")
					{
						errorString = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
					}
					else
					{
						errorString = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
					}
					MessageBox.Show(errorString, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return "";
				}
				if (selectedLanguage == "en")
				{
					errorString = "'" + fullPath + "' is an invalid file.";
				}
				else if (selectedLanguage == "no")
				{
					errorString = "'" + fullPath + "' er en ugyldig fil.";
				}
				else if (selectedLanguage == "de")
				{
					errorString = "'" + fullPath + "' er en ugyldig fil.";
				}
				else if (selectedLanguage == "fi")
				{
					errorString = "'" + fullPath + "' on virheellinen tiedosto.";
				}
				else
				{
					errorString = "'" + fullPath + "' är en ogiltig fil.";
				}
				MessageBox.Show(errorString, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return "";
			}


			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);

			// Fetch identity number of new row in FileTable table
			string identityNo = "";
			databaseConnection2.ConnectTimeOut = 0;

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				String cmdTxt = "";
				// The insert and the identity query run in one batch on one session, so @@identity
				// returns the id this insert created.
				cmdTxt = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
				myCommand.CommandText = cmdTxt;
				// Size -1 makes the parameter varbinary(max); the whole file is read into memory
				// at once.
				myCommand.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					identityNo = reader["IdentityNo"].ToString();
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				connection.Close();
			}

			// Passed an enter new in FileTable table
			// Fill in relevant info in the newly entered row
			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				DateTime currentTime = DateTime.Now;
				DateTime updateTime = currentTime;

				string command = "";

				// FileName and FileExtension pass through ProperSqlString with limits 100 and 9
				// and are written into the statement as quoted literals. All other values are
				// bound as parameters.
				command =
					"UPDATE FileTable SET Active = 'True', " + "CustomerID = @CustomerID" +
					", TableName = @TableName, TableID = @TableID" +
					", FileName = '" + ProperSqlString(fileNameOnly, 100) +
					"', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) +
					"', Comment = '" + "" +
					"', DateCreated = @DateCreated" +
					", DateModified = @DateModified" +
					", UserCreated = @UserCreated" +
					", UserModified = @UserModified" +
					" WHERE FileTableID = @FileTableID";


				myCommand.CommandText = string.Format(command, Name);
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				myCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
				myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(updateTime));
				myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(updateTime));
				myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				// Points this update at the row that step one created.
				myCommand.Parameters.AddWithValue("@FileTableID", identityNo);
				connection.Open();
				int numberOfRowsEffected = myCommand.ExecuteNonQuery();
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				connection.Close();
			}

			return identityNo;
		}

		/// <summary>
		/// Overload that always takes the stored name from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
		{
			return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
		}
		#endregion Method InsertFileIntoDatabase

		#region Method SelectFileFromDatabase
		/// <summary>
		/// Finds an active file by name, optionally narrowed by customer and by owning table and
		/// row, and writes its bytes to fileName on disk. Returns false if the query fails or if
		/// writing fails. It also returns false when no row matches, because SaveFileFromByteArray
		/// returns false for null content.
		/// </summary>
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
		{
			bool noErrors = true;

			// Declare SELECT FROM condition
			string condition = "";
			string tableCondition = "";

			// An empty customerID drops the customer filter. The table filter is added only when
			// both tableName and tableID are given. All four parameters are bound either way.
			if (customerID != "")
			{
				condition = " AND CustomerID = @CustomerID";
			}

			if (tableName != "" && tableID != "")
			{
				tableCondition = " AND TableName = @TableName AND TableID = @TableID";
			}

			// Fetch file from database
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			byte[] fileContent = null;

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				string command = "";
				command =
					"SELECT FileBinary FROM FileTable WHERE Active = 'True'"
					+ condition + tableCondition + " AND FileName = @FileName";

				myCommand.CommandText = string.Format(command, Name);
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				// Only the name part of fileName is matched, so a destination of "out\report.pdf"
				// looks up "report.pdf", while the save below still writes to the full path.
				myCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
                if (reader.HasRows)
				{
					// If several rows match, the first one returned is saved.
					reader.Read();
					fileContent = (byte[])reader["FileBinary"];
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				fileContent = null;
				return false;
			}
			finally
			{
				connection.Close();
			}

			noErrors = SaveFileFromByteArray(fileContent, fileName);

			if (!noErrors)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Overload without the customer filter.
		/// </summary>
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
		{
			return SelectFileFromDatabase("", tableName, tableId, fileName);
		}

		/// <summary>
		/// Fetches a file by FileTableID whatever its Active state and writes it to fileName. A
		/// missing row is recorded in the error log, and the null content then makes the save
		/// return false.
		/// </summary>
		private bool SelectFileFromDatabase(string id, string fileName)
		{
			bool noErrors = true;

			// Fetch file from database
			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);
			byte[] fileContent = null;

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;
				string command = "";
				command =
					"SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";

				myCommand.CommandText = string.Format(command, Name);
				myCommand.Parameters.AddWithValue("@FileTableID", id ?? "");
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					fileContent = (byte[])reader["FileBinary"];
				}
				else
				{
					DateTime currentTime = DateTime.Now;
					SaveErrorLogEntry(currentTime, "Could not select FileBinary from database.", "Error entry.");
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				fileContent = null;
				return false;
			}
			finally
			{
				connection.Close();
			}

			noErrors = SaveFileFromByteArray(fileContent, fileName);

			if (!noErrors)
			{
				return false;
			}
			return true;
		}
		#endregion Method SelectFileFromDatabase

		#region Method SaveFileFromByteArray
		/// <summary>
		/// Writes byteArray to fileName and returns true only when bytes were given and written.
		/// Null input returns false without logging. An I/O error is written to the error log and
		/// also returns false.
		/// </summary>
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
		{
			try
			{
				if (byteArray != null)
				{
					// FileMode.Create overwrites an existing file from the start.
					FileStream fileStream = new FileStream(fileName, FileMode.Create);
					fileStream.Write(byteArray, 0, byteArray.Length);
					fileStream.Close();
					return true;
				}
			}
			catch (Exception e)
			{
				DateTime currentTime = DateTime.Now;
				SaveErrorLogEntry(currentTime, "Could not create the file fetched from database.", e.Message);
				return false;
			}

			return false;
		}
		#endregion Method SaveFileFromByteArray

		#region Method ReplaceWithCommonDateStrings
		/// <summary>
		/// Expands percent-delimited date tokens in text from dateTime, using the current culture's
		/// formats. Each token includes its closing percent sign, so %DATE% never matches inside
		/// %DATENOW% or %DATETIME%. The ...NOW tokens give the same text as their plain forms.
		/// Month and year are not zero-padded, so any March date gives "3" for %MONTH%.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
		{
			// Date functions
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
			// Month and day names come from the current thread culture.
			System.Globalization.DateTimeFormatInfo dateInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateInfo.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateInfo.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateInfo.GetAbbreviatedMonthName(dateTime.Month));
			text = text.Replace("%ABBREVIATEDDAYNAME%", dateInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));

			return text;
		}
		/// <summary>
		/// Overload that uses the current local time.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text)
		{
			DateTime dateTime = DateTime.Now;

			return ReplaceWithCommonDateStrings(text, dateTime);
		}
		#endregion Method ReplaceWithCommonDateStrings

		#region Method AddFileLink
		/// <summary>
		/// Records path as an active FileLink row for tableName, tableID and customerID, with an
		/// empty comment, and returns the new row's identity as text. An empty path returns ""
		/// without a query, and a failed insert also returns "".
		/// </summary>
		private string AddFileLink(string tableName, string tableID, string customerID, string path)
		{
			if (path == "")
			{
				return "";
			}

			SqlConnection connection = new SqlConnection();
			connection = ConnectToDatabase(databaseConnection2);

			DateTime currentTime;
			string command = "";
			string nowId = "";

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = connection;
				myCommand.CommandType = CommandType.Text;

				currentTime = DateTime.Now;
				DateTime dateModifiedTime = currentTime;

				command = "";
				command =
					"INSERT INTO [FileLink] "
						+ "([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified])"
					+ " VALUES("
						+ "'True', "
						+ "@CustomerID, "
						+ "@TableName, "
						+ "@TableID, "
						+ "@Path, "
						+ "'', "
						+ "@DateCreated, "
						+ "@DateModified, "
						+ "@UserCreated, "
						+ "@UserModified); "
					+ "select @@identity as IdentityNo";

				myCommand.CommandText = string.Format(command, Name);
				myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
				myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
				myCommand.Parameters.AddWithValue("@Path", path ?? "");
				myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime));
				myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime));
				myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				connection.Open();
				SqlDataReader reader = myCommand.ExecuteReader();
				if (reader.HasRows)
				{
					reader.Read();
					nowId = reader["IdentityNo"].ToString();
				}
			}
			catch (SqlException sqlException)
			{
				SqlExceptionError(sqlException);
				return "";
			}
			finally
			{
				connection.Close();
			}

			return nowId;
		}
		#endregion Method AddFileLink
		#endregion Constructing methods

		#region Standard list form overrided methods
		/// <summary>
		/// boolLoadFinished lets LoadAtFirstRun run only on the first Load.
		/// </summary>
		private void StandardList_Load(object sender, EventArgs e)
		{
			if (!boolLoadFinished)
			{
				LoadAtFirstRun();
			}
		}
		#endregion Standard list form overrided methods

		#region Standard list form custom methods

		#region Load at first run method
		/// <summary>
		/// Sets boolLoadFinished first and resets formOpen to false, so the next Activated event
		/// performs the full settings and user reload. It also resets sort and selection state
		/// before the form is built, sized and its values checked.
		/// </summary>
		private void LoadAtFirstRun()
		{
			boolLoadFinished = true;
			DeclareCommonParameters();
			SetCommonLanguageStrings();

			formOpen = false;
			currentColumn = 0;
			currentSortAscending = true;
			currentID = "";

			LoadStandardListForm();

			StandardListResizeForm();

			CheckFormValues(this);
		}
		#endregion Load at first run method

		#region Get text table
		/// <summary>
		/// Maps a display name to its database table. The localized text-document name maps to
		/// "TextDocument", and other names are matched by ShowName in mainDatabaseTable. Returns ""
		/// for an empty name and "?" when nothing matches.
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
		#endregion Get text table

		#region Get text name
		/// <summary>
		/// Reverse of GetDatabaseTableFromName, with the same "" and "?" results.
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

		#endregion Get text name

		#endregion Standard list form custom methods

		#region Open form override

		/// <summary>
		/// Runs the setup below only while formOpen is false, which is the first activation after
		/// LoadAtFirstRun; later activations do nothing. Settings, server, connection and user are
		/// loaded first. The database is then chosen by currentConnectionName, and the user logs in
		/// with the stored name and password.
		/// </summary>
		private void StandardList_Activated(object sender, EventArgs e)
		{
			bool forLoop = true;

			if (formOpen != forLoop)
			{
				// formOpen is set before the checks, so an activation after a failed connection or
				// login also skips this block.
				formOpen = true;

				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();

				if (!GetDatabaseFromServer(currentConnectionName))
				{
					NoConnectionToServerMessage();
					return;
				}

				if (!LoadUserSettings(currentUserName, currentUserPassword))
				{
					NoConnectionToServerMessage();
					return;
				}

				// Users without Admin are shown NoUserAccessMessage and CloseForm is called.
				if (!loggedInUser.Admin)
				{
					NoUserAccessMessage();
					CloseForm();
				}

				StandardListResizeForm();
				UpdateStandardListList();
				StandardListClear();

				ProcessStop();
			}
		}

		/// <summary>
		/// Gives other code read access to the tableName field.
		/// </summary>
		public string GetTableName()
		{
			return tableName;
		}

		#endregion Open form override
	}
}
