/*
 * Gives a Windows Forms log viewer its database and file work on SQL Server. It copies fee rows
 * onto a new bill, syncs stock quantities with order amounts, and counts active rows. It stores
 * files as binary rows and writes them back to disk, records file-path links, and fills a list
 * with log entries from a chosen date onward. Each database method gets its own connection from
 * ConnectToDatabase(databaseConnection2), runs one or two commands, reports SQL errors through
 * SqlExceptionError, and returns "", false, 0 or -1 on failure. Load runs setup once, Activated
 * loads settings and the log list once per opening, and a user close only hides the form after
 * saving its layout, with formOpen tracking that cycle.
 */
namespace Ekonomi
{
	using System;
	using System.Drawing;
	using System.Data.SqlClient;
	using System.Data;
	using System.Windows.Forms;
	using System.Management;
	using System.Drawing.Printing;
	using System.Drawing.Text;
	using System.IO;
	using System.Security.Cryptography;
	using System.Globalization;
	using System.Security.Principal;
	using System.Web;
	using System.Linq;


	public partial class LogList : System.Windows.Forms.Form
	{
	
		/// <summary>
		/// Reads the first active FeePost row matching searchString and inserts a copy tied to
		/// newBillID, with BillRemindID -1, BillFee False, a new post number and current
		/// timestamps. searchString is appended straight after the Active condition, so it is
		/// expected to begin with a connective such as " AND". If no row matches or a SQL error
		/// occurs, nothing is inserted.
		/// </summary>
		private void CopyFeePostToBill(string searchString, string newBillID){
		
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			string OrderFeeID = "";
			string TemplateFeeID = "";
			string Price = "";
			string vatText = "";
			string vatPercent = "";
			string description = "";
			// The post number is taken before the lookup, so one is drawn even when no fee row is
			// found.
			string postNumber = GetNewPostNumber();
			
			
			// Every return inside this block still disposes the connection.
			using (conn){
			
			string billDate = "";
			try{
				//Get FeePost FeeID and TemplateFeeID
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				string sql="";
				sql="SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
				cmd.CommandText= string.Format(sql, this.Name);
				conn.Open();
				
				SqlDataReader dataReader;
				dataReader = cmd.ExecuteReader();
				if(dataReader.HasRows){ 
					// Only the first row is read; when several fee posts match, the others are
					// ignored.
					dataReader.Read();
					OrderFeeID = dataReader["OrderFeeID"].ToString();
					TemplateFeeID = dataReader["TemplateFeeID"].ToString();
					Price = dataReader["Price"].ToString();
					vatText = dataReader["VatText"].ToString();
					vatPercent = dataReader["VatPercent"].ToString();
					description = dataReader["Description"].ToString();
					billDate = dataReader["BillDate"].ToString();
					
				}
				else{
					return;
				}
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
				return;
			}
			// The same connection object is reused for the insert, so it must be closed here
			// before the second Open.
			conn.Close();
			DateTime currentDateTime;
			currentDateTime = DateTime.Now;
			
			
			try{
				//PUT IN BILL FEE POST
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				string sql="";
				sql="INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, '" + ConvertToSqlDateTime(currentDateTime) + "', '" + ConvertToSqlDateTime(currentDateTime) + "', @UserCreated, @UserModified)";
				cmd.CommandText= string.Format(sql, this.Name);
				cmd.Parameters.AddWithValue("@BillID", newBillID ?? "");
				cmd.Parameters.AddWithValue("@OrderFeeID", OrderFeeID);
				cmd.Parameters.AddWithValue("@TemplateFeeID", TemplateFeeID);
				cmd.Parameters.AddWithValue("@Number", postNumber ?? "");
				// Price came from ToString under the current culture, so a comma decimal separator
				// is turned into a point, for example "125,50" becomes "125.50".
				cmd.Parameters.AddWithValue("@Price", Price.Replace(",","."));
				cmd.Parameters.AddWithValue("@VatText", vatText);
				cmd.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",","."));
				cmd.Parameters.AddWithValue("@Description", description);
				cmd.Parameters.AddWithValue("@BillDate", billDate);
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				conn.Open();
				
				SqlDataReader dataReader;
				dataReader = cmd.ExecuteReader();
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
			}
			conn.Close();
			}
		}
		
		
		/// <summary>
		/// Sets each Stock row's Quantity to the negative of its linked OrderService Amount, so an
		/// Amount of 3 gives a Quantity of -3. The != condition skips rows that already match, so
		/// rowsAffected counts only real changes. A log entry is written only when something
		/// changed. A SQL error also returns 0, the same as no change.
		/// </summary>
		private int SyncStockWithOrder(){
		SqlConnection conn = new SqlConnection();
		conn = ConnectToDatabase(databaseConnection2);
		int rowsAffected = 0;
			using (conn){
			
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				string sql="";
				DateTime currentDateTime;
				currentDateTime = DateTime.Now;
				sql="UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(currentDateTime) + "', UserModified = @UserModified"  + " FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
				cmd.CommandText= string.Format(sql, this.Name);
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				conn.Open();
				
				rowsAffected = cmd.ExecuteNonQuery();
				
				
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
				return 0;
			}
			conn.Close();
			if(rowsAffected >0){
				InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
			}
			return rowsAffected;
			}
		}
		
		/// <summary>
		/// Counts active rows using a key column named after the table, for example "Customer"
		/// becomes COUNT(CustomerID) FROM Customer. A SQL error returns -1, which keeps it apart
		/// from a real count of zero.
		/// </summary>
		private long GetNumberOfActiveRows(string table){
		SqlConnection conn = new SqlConnection();
		conn = ConnectToDatabase(databaseConnection2);
		string sql;
		long counter = 0L;
			using (conn){
			
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				
				sql="";
				sql="SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
				cmd.CommandText= string.Format(sql, this.Name);
				conn.Open();							
				
				using (SqlDataReader dataReader = cmd.ExecuteReader()){
					if (dataReader.HasRows){
						// COUNT always yields one row on success, so this read always gives the
						// count.
						dataReader.Read();
						counter = Convert.ToInt64(dataReader["COUNT"].ToString());
					}
				}
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
				return -1L;
			}
			finally{
				// The finally closes the connection on both the normal and the error path.
				conn.Close();
			}
			}
			return counter;
		}
	
		//Insert file as a binaryFile
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly){
			// An empty name falls back to the name in the path, for example "C:\docs\a.pdf" gives
			// "a.pdf".
			if(fileNameOnly.Trim() == ""){
				fileNameOnly = Path.GetFileName(fullPath);
			}
			//Check the file is valid.
			if(!File.Exists(fullPath)){
				// When the path is not an existing file, a directory gets a warning and anything
				// else gets an error. Both return "", which callers receive as no file id.
				if(Directory.Exists(fullPath)){
					string message;
					// Languages other than en, no, de and fi fall through to the final branch.
					if(selectedLanguage == "en"){
						message = "'" + fullPath + "' is a directory and not a file." + "\r\n\r\n" + "Only files can be added.";
					}
					else if(selectedLanguage == "no"){
						message = "'" + fullPath + "' er en katalog og ikke en fil." + "\r\n\r\n" +  "Bare filer kan legges til.";
					}
					else if(selectedLanguage == "de"){
						message = "'" + fullPath + "' er en mappe og ikke en fil." + "\r\n\r\n" +  "Kun filer kan tilføjes.";
					}
					else if(selectedLanguage == "fi"){
						message = "'" + fullPath + "' on hakemisto eikä tiedosto." + "\r\n\r\n" +  "Vain tiedostoja voidaan lisätä.";
					}
					else{
						message = "'" + fullPath + "' är en katalog och inte en fil." + "\r\n\r\n" +  "Endast filer kan läggas till.";
					}
					MessageBox.Show(message, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
					return "";
				}
				string message2;
				if(selectedLanguage == "en"){
					message2 = "'" + fullPath + "' is an invalid file.";
				}
				else if(selectedLanguage == "no"){
					message2 = "'" + fullPath + "' er en ugyldig fil.";
				}
				else if(selectedLanguage == "de"){
					message2 = "'" + fullPath + "' er en ugyldig fil.";
				}
				else if(selectedLanguage == "fi"){
					message2 = "'" + fullPath + "' on virheellinen tiedosto.";
				}
				else{
					message2 = "'" + fullPath + "' är en ogiltig fil."; 
				}
				MessageBox.Show(message2, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error); 
				return "";
			}
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			string fileTableId="";
			databaseConnection2.ConnectTimeOut = 0;
		
			using (conn){
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				string sql="";
				
				// Stores only the bytes first and gets the new key back through @@identity in the
				// same batch; the metadata is written by the UPDATE below, keyed by that id.
				sql= "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
				cmd.CommandText= sql;
				// A size of -1 sends the parameter as varbinary(max); the whole file is read into
				// memory first.
				cmd.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);
				conn.Open();
				
				SqlDataReader dataReader;
				dataReader = cmd.ExecuteReader();
				if(dataReader.HasRows){ 
					dataReader.Read();
					fileTableId = dataReader["IdentityNo"].ToString();
				}
				
				
			}
			catch(SqlException exp){
				SqlExceptionError(exp);
				return "";	
			}
			// If the UPDATE below fails, the method returns "" even though the binary row has
			// already been inserted.
			conn.Close();
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				string sql="";
				DateTime currentDateTime;
				currentDateTime = DateTime.Now;
				
				sql="UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" ;
				// GetExtension keeps the dot, so "a.pdf" stores ".pdf".
				sql = sql + ProperSqlString(System.IO.Path.GetExtension(fileNameOnly),9) + "', Comment = '" + "" + "', DateCreated = '" + ConvertToSqlDateTime(currentDateTime) + "', DateModified = '" + ConvertToSqlDateTime(currentDateTime) + "', UserCreated = @UserCreated, UserModified = @UserModified ";
				sql = sql + "WHERE FileTableID = @FileTableID";
				cmd.CommandText= string.Format(sql, this.Name);
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
				cmd.Parameters.AddWithValue("@TableID", tableId ?? "");
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@FileTableID", fileTableId);
				conn.Open();
				
				int numRows;
				numRows = cmd.ExecuteNonQuery();
				
				
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
				return "";
			}
			conn.Close();
			return fileTableId;
			}
		}
		
		/// <summary>
		/// Passes an empty name so the stored file name is taken from fullPath.
		/// </summary>
		private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath){
			return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
			
		}
		
		//Copy a file from the database and save it to the given file name
		private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName){
		const bool returnSuccess = true;
		
			// customerID filters only when not empty, and table name and id filter only when both
			// are set. Otherwise the file name alone selects the row.
			string sqlFilter = "";
			string sqlFilter2 = "";
			if(customerID != ""){
				sqlFilter = " AND CustomerID = @CustomerID";
			}
			if(tableName != "" && tableID != ""){
				sqlFilter2 = " AND TableName = @TableName AND TableID = @TableID";
			}
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			byte[] bytes = null;
			using (conn){
				try{
					SqlCommand cmd = new SqlCommand();
					cmd.Connection = conn;
					cmd.CommandType = CommandType.Text;
				
					string sql="";
					sql="SELECT FileBinary FROM FileTable WHERE Active = 'True'" + sqlFilter + sqlFilter2 + " AND FileName = @FileName";
					cmd.CommandText= string.Format(sql, this.Name);
					cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
					cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
					cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
					// Only the name part of the target path is matched, so saving to
					// "C:\temp\a.pdf" looks up a stored FileName of "a.pdf".
					cmd.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
					conn.Open();
					
					SqlDataReader dataReader;
					dataReader = cmd.ExecuteReader();
					if(dataReader.HasRows){ 
						dataReader.Read();
						// When several rows share the name and filters, the first one read is
						// used.
						bytes = (byte[])dataReader["FileBinary"];
					}
				}
				catch(SqlException exp){
					SqlExceptionError(exp);	
					bytes = null;
					return false;
				}
				conn.Close();
				// If no row matched, bytes is still null, so SaveFileFromByteArray returns false
				// and the method reports failure without a message.
				if(SaveFileFromByteArray(bytes, fileName) != returnSuccess){
					return false;	
				}
				return true;
			}
			
		}
		
		//Copy a file from the database and save it to the given file name
		private bool SelectFileFromDatabase(string tableName, string tableId, string fileName){
			// Same lookup without the customer filter.
			return SelectFileFromDatabase("", tableName, tableId, fileName);
		}
		
		/// <summary>
		/// Fetches one file by its FileTableID and writes it to fileName. A missing row is written
		/// to the error log and ends in false, because the bytes stay null.
		/// </summary>
		private bool SelectFileFromDatabase(string id, string fileName){
		const bool returnSuccess = true;
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			byte[] bytes = null;
			using (conn){
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				
				string sql="";
				sql="SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID" ;
				cmd.CommandText= string.Format(sql, this.Name);
				cmd.Parameters.AddWithValue("@FileTableID", id ?? "");
				conn.Open();
				
				SqlDataReader dataReader;
				dataReader = cmd.ExecuteReader();
				if(dataReader.HasRows){ 
					dataReader.Read();
					bytes = (byte[]) dataReader["FileBinary"];
				}
				else{
					DateTime currentTime;
					currentTime = DateTime.Now;
					SaveErrorLogEntry(currentTime,"Could not select FileBinary from database.", "Error entry.");
				}
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
				bytes = null;
				return false;
			}
			conn.Close();
			if(SaveFileFromByteArray(bytes, fileName) != returnSuccess){
				return false;	
			}
			return true;
			}
		}
		
		/// <summary>
		/// FileMode.Create creates the file or truncates an existing one. A null array returns
		/// false without touching disk, and an empty array creates an empty file and returns true.
		/// Any write exception is logged with its message and returns false.
		/// </summary>
		private bool SaveFileFromByteArray(byte[] byteArray, string fileName){
			if(byteArray != null){
				try{
					FileStream fileStream = new FileStream(fileName, FileMode.Create); 
					fileStream.Write(byteArray, 0, byteArray.Length);
					
					fileStream.Close();
				}
				catch(Exception exp){
				
				  	DateTime theTime;
					theTime = System.DateTime.Now;
					SaveErrorLogEntry(theTime, "Could not create the file fetched from database.", exp.Message);
					return false;
				}
				return true;
			}
			return false;
		}
		
		//Changes all the strings to date and time parameters instead
		//e.g. for a letter asking to pay a bill on date "%DATENOW%"
		//this date will appear #e.g. 10/25/2003#
		private string ReplaceWithCommonDateStrings(string text, DateTime dateTime){ 
			//First all the long forms, to avoid conflicts
			DateTimeFormatInfo dateTimeFormatInfo;
			// Each NOW token and its plain twin give the same text, since both use the passed
			// dateTime. Output follows the current culture, for example a short date of
			// "10/25/2003" under US English.
			text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
			text = text.Replace("%DATETIMENOW%", dateTime.ToString());
			text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
			text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
			text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
			// Year and month numbers are not padded, so March gives "3".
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
			// Month and day names come from the current culture, so %MONTHNAME% for October is
			// "October" under English.
			dateTimeFormatInfo = DateTimeFormatInfo.CurrentInfo;
			text = text.Replace("%MONTHNAME%", dateTimeFormatInfo.GetMonthName(dateTime.Month));
			text = text.Replace("%DAYNAME%", dateTimeFormatInfo.GetDayName(dateTime.DayOfWeek));
			text = text.Replace("%ABBREVIATEDMONTHNAME%", dateTimeFormatInfo.GetAbbreviatedMonthName(dateTime.Month));
			text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
			return text;
		}
		
	
		/// <summary>
		/// Uses the current time for all tokens.
		/// </summary>
		private string ReplaceWithCommonDateStrings(string text){
			DateTime dateTime;
			dateTime = DateTime.Now;
			return ReplaceWithCommonDateStrings(text, dateTime);
		}
		
		private string AddFileLink(string tableName, string tableID,string customerID, string path){
			if(path == ""){
				return "";	
			}
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
			string sql;
			string returnId = "";
			using (conn){
			
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				DateTime currentDateTime;
				currentDateTime = DateTime.Now;
				
				sql="";
				sql="INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) ";
				sql = sql + "VALUES('" + "True" + "', @CustomerID, @TableName, @TableID, @Path, '" + "" + "', '" + ConvertToSqlDateTime(currentDateTime) + "', '" + ConvertToSqlDateTime(currentDateTime) + "', @UserCreated, @UserModified)";
				sql = sql + " ; select @@identity as IdentityNo";
				cmd.CommandText= string.Format(sql, this.Name);
				cmd.Parameters.AddWithValue("@CustomerID", customerID ?? "");
				cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
				cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
				cmd.Parameters.AddWithValue("@Path", path ?? "");
				cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
				conn.Open();
				
				using (SqlDataReader dataReader = cmd.ExecuteReader()){
					if(dataReader.HasRows){ 
						dataReader.Read();
						returnId = dataReader["IdentityNo"].ToString();
					}
				}
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
				return "";
			}
			finally{
			conn.Close();
			}
			}
			return returnId;
		}
		
		
		/// <summary>
		/// Maps a display name to its table name: the text-document label maps to "TextDocument",
		/// and other names are found in mainDatabaseTable by ShowName. Empty input gives "", and an
		/// unknown name gives "?".
		/// </summary>
		private string GetDatabaseTableFromName(string name){
			if(name == ""){
				return "";	
			}
			if(name == strStandard_TextDocument){
				return "TextDocument";
			}
			
			
			for(int cnt = 0; cnt < mainDatabaseTable.Length; cnt ++){
				if(mainDatabaseTable[cnt].ShowName == name){
				return mainDatabaseTable[cnt].Name;
				}
			}
			return "?";
		}
		/// <summary>
		/// Reverse of GetDatabaseTableFromName, with the same "" and "?" results.
		/// </summary>
		private string GetNameForDatabaseTable(string table){
			if(table == ""){
				return "";	
			}
			
			if(table == "TextDocument"){
				return strStandard_TextDocument;
			}
			
			for(int cnt = 0; cnt < mainDatabaseTable.Length; cnt ++){
				if(mainDatabaseTable[cnt].Name == table){
					return mainDatabaseTable[cnt].ShowName;
				}
			}
			return "?";
		}
		private void LogList_Load(object sender, System.EventArgs e)
		{
			// boolLoadFinished keeps one-time setup from running again if Load fires more than
			// once.
			if (!boolLoadFinished){
				LoadAtFirstRun();
			}
		}
		private void LoadAtFirstRun()
		{
			boolLoadFinished = true;
			DeclareCommonParameters();
             
			// A cleared formOpen makes the next Activated do the full settings and list load.
			formOpen = false;
			currentColumnLogList = 0;
			currentSortAscendingLogList = true;
			LoadLogListForm();
			LogListResizeForm();
			CheckFormValues(this);
		}
		
		
		
		private void LogList_Activated(object sender, System.EventArgs e)
		{
			const bool returnSuccess = true;
			// Only the first activation after opening does this work. CloseForm clears formOpen,
			// so reopening reloads.
			if(formOpen != returnSuccess){
				formOpen = true;
				LoadFileSettings();
				LoadSettings();
				// Server and connection must be loaded before GetDatabaseFromServer uses
				// currentConnectionName, and user settings must be loaded before the log list is
				// filled.
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				if(!(GetDatabaseFromServer(currentConnectionName))){
				
					NoConnectionToServerMessage();
				}
				else{
					if(!LoadUserSettings(currentUserName, currentUserPassword)){
					
						NoConnectionToServerMessage();
					}
					else{
						UpdateLogList();
					}
				}
			}
		}
		
		private void LogList_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a user close is cancelled, so the form is hidden and kept for reuse; other
			// close reasons go ahead. CloseForm saves the layout in both cases.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			CloseForm();
		}
		
		private void CloseForm(){
			SaveLogListForm();
			formOpen = false;
			Visible = false;
			
		}
		
		private void LogList_SizeChanged(object sender, System.EventArgs e)
		{
			LogListResizeForm();
		}
		private void listViewCampaign_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e){
			// Clicking the same column flips the direction, and a new column starts ascending.
			// Clicking column 1 twice therefore sorts ascending, then descending.
			if(e.Column == currentColumnLogList){
				if(currentSortAscendingLogList  == true){
					currentSortAscendingLogList = false;
				}else if(currentSortAscendingLogList == false){
					currentSortAscendingLogList = true;
				}
			}
			else{
				currentSortAscendingLogList = true;
			}
			currentColumnLogList = (short) e.Column;
			SortListView(listViewLogList, (short)e.Column, currentSortAscendingLogList);
		}
		private void listViewCampaign_ItemActivate(object sender, System.EventArgs e){
			SelectLogList();
		}
		/// <summary>
		/// Refills the list with Log rows created on or after the picker's date, newest first. Each
		/// date is parsed from text and shown in the current culture's format.
		/// </summary>
		private void UpdateLogList(){
			listViewLogList.Items.Clear();
			
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
		
			using (conn){
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				string sql="";
				DateTime dateForLog;
				dateForLog = dateTimePickerLog.Value;
				sql="SELECT DateCreated,Title FROM Log WHERE DateCreated >= '" + ConvertToSqlDate(dateForLog) + "' ORDER BY DateCreated DESC";
				cmd.CommandText= string.Format(sql, this.Name);
				conn.Open();
				
				SqlDataReader dataReader;
				dataReader = cmd.ExecuteReader();
				if(dataReader.HasRows){ 
					while(dataReader.Read()){
						DateTime dateCheck;
						dateCheck = Convert.ToDateTime(dataReader["DateCreated"].ToString());
						LogListAddItem(dateCheck.ToString(), dataReader["Title"].ToString());
					}
				}
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
			}
			conn.Close();
			}
		}
		
		private void LogListAddItem(string date, string title){
			
			ListViewItem lvItem = new ListViewItem();
			// The date text goes in the first column and the title in the second sub-item, which
			// is the layout SelectLogList reads back.
			lvItem.Text = date;
			
			lvItem.SubItems.Add(title);
			
			listViewLogList.Items.Add(lvItem);
			
			IDisposable d = lvItem as IDisposable;
			if(!object.ReferenceEquals(d, null)){
				d.Dispose();
			}
		}
		
		private void SelectLogList(){
		
			// Only the first selected item is used. The row is found by its shown date text and
			// title, with single quotes doubled.
			for(int cnt = 0; cnt < listViewLogList.Items.Count; cnt ++){
				if(listViewLogList.Items[cnt].Selected == true){
					LoadSelectedLogList("DateCreated = '" + listViewLogList.Items[cnt].Text.Replace("'", "''") + "' AND Title = '" + listViewLogList.Items[cnt].SubItems[1].Text.Replace("'", "''") + "'" );
					break;
				}
			}
		}
		
		/// <summary>
		/// sqlString forms the whole WHERE clause. The first match fills the title, date and text
		/// boxes; no match shows an error box.
		/// </summary>
		private void	LoadSelectedLogList(string sqlString){
			SqlConnection conn = new SqlConnection();
			conn = ConnectToDatabase(databaseConnection2);
		
			using (conn){
			try{
				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				string sql="";
				
				sql="SELECT DateCreated,Title,Text FROM Log WHERE " + sqlString;
				cmd.CommandText= string.Format(sql, this.Name);
				conn.Open();
				
				SqlDataReader dataReader;
				dataReader = cmd.ExecuteReader();
				if(dataReader.HasRows){ 
					dataReader.Read();
					textBoxTitle.Text = dataReader["Title"].ToString();
					DateTime dateCheck;
					dateCheck = Convert.ToDateTime(dataReader["DateCreated"].ToString());
					
					textBoxDate.Text = dateCheck.ToString();
					textBoxText.Text = dataReader["Text"].ToString();
				}
				else{
					MessageBox.Show("Could not find the selected LogEntry", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			catch(SqlException exp){
				SqlExceptionError(exp);	
			}
			conn.Close();
			}
		}
		
		/// <summary>
		/// Writes the layout to LogList.frm as BinaryWriter strings in a fixed order: tag, X, Y,
		/// width, height, two column widths and picker date. A reader must take them in the same
		/// order. It tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between
		/// attempts, and returns false if all fail.
		/// </summary>
		private bool SaveLogListForm(){
		const bool returnSuccess = true;
			FileStream fileStream = null;
			for(int cnt = 0; cnt < maxSaveAttempts; cnt++){
				try{
				fileStream = new FileStream(formDirectory + "LogList.frm", FileMode.Create);
				BinaryWriter binaryWriter = new BinaryWriter(fileStream);
				
				binaryWriter.Write("LogList"); 
				binaryWriter.Write(Location.X.ToString()); //Position
				binaryWriter.Write(Location.Y.ToString());
				binaryWriter.Write(Size.Width.ToString()); //Size
				binaryWriter.Write(Size.Height.ToString()); //Size
				binaryWriter.Write(columnHeader1.Width.ToString()); 
				binaryWriter.Write(columnHeader2.Width.ToString()); 
				DateTime dateForLog;
				dateForLog = dateTimePickerLog.Value;
				binaryWriter.Write(dateForLog.ToShortDateString()); 
				
				
				
				fileStream.Close();
				return returnSuccess;
			}
			catch (Exception){
				
				// fileStream is still null if its constructor threw; the inner catch absorbs the
				// failed Close.
				try{
				fileStream.Close();
				}
				catch(Exception){
				}
				System.Threading.Thread.Sleep(timeBetweenSaveLoad);
			}
			}
			try{
				fileStream.Close();
			}
			catch(Exception){
			}
			return false;
		}
		
		
		
	}
		

}
