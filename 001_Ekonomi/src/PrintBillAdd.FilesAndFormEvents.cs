/*
 * Reads and writes SQL Server rows for the bill-printing form: it copies an active fee post onto a
 * new bill, realigns stock quantities with order amounts, counts active rows, stores files as
 * binary blobs in FileTable and writes them back to disk, and records file links. Each database
 * method builds its connection from databaseConnection2 through ConnectToDatabase, runs its
 * command, passes any SqlException to SqlExceptionError and closes the connection in finally.
 * Methods that run two statements reopen the same connection object. The form's lifecycle handlers
 * restore the saved layout once, read the document type and company from Module1's shared g_int
 * and g_int2 when activated, and on closing save the layout and hide the form instead of disposing
 * it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
  public partial class PrintBillAdd : Form
  {
    /// <summary>
    /// Reads the first active FeePost row that matches the caller's SQL fragment and inserts a copy
    /// as a new active post on newBillID, with BillRemindID '-1', BillFee 'False', a fresh post
    /// number and the current user. When no row matches, or the select fails, nothing is inserted.
    /// </summary>
    private void CopyFeePostToBill(string searchString, string newBillID)
    {
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      string orderFeeID = string.Empty;
      string templateFeeID = string.Empty;
      string price = string.Empty;
      string vatText = string.Empty;
      string vatPercent = string.Empty;
      string description = string.Empty;
      string billDate = string.Empty;
      // The post number is fetched before any query runs, so it is taken even when no fee post is
      // found and the method returns early.
      string newPostNumber = this.GetNewPostNumber();
      bool feePostFound = false;
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        // searchString is appended directly after the Active filter, so callers pass a fragment
        // that starts with its own " AND ...".
        string str = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
        sqlCommand.CommandText = string.Format(str, (object) this.Name);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          // Only the first matching row is copied. Every column is turned into a string with
          // ToString, so a DBNull value becomes an empty string.
          sqlDataReader.Read();
          orderFeeID = sqlDataReader["OrderFeeID"].ToString();
          templateFeeID = sqlDataReader["TemplateFeeID"].ToString();
          price = sqlDataReader["Price"].ToString();
          vatText = sqlDataReader["VatText"].ToString();
          vatPercent = sqlDataReader["VatPercent"].ToString();
          description = sqlDataReader["Description"].ToString();
          billDate = sqlDataReader["BillDate"].ToString();
          feePostFound = true;
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
      }
      finally
      {
        sqlConnection.Close();
      }
      // feePostFound stays false both when no row matched and when the select threw, so both cases
      // end here without an insert.
      if (!feePostFound)
        return;
      DateTime now = DateTime.Now;
      try
      {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        string[] strArray2 = new string[7];
        strArray2[0] = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
        // DateCreated and DateModified are spliced in as literals built from the same 'now', so
        // both hold the same timestamp.
        strArray2[1] = "'True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, 'False', @BillDate, '";
        strArray2[2] = this.ConvertToSqlDateTime((ValueType) now);
        strArray2[3] = "', '";
        strArray2[4] = this.ConvertToSqlDateTime((ValueType) now);
        strArray2[5] = "', @UserCreated, @UserModified";
        strArray2[6] = ")";
        string str = string.Concat(strArray2);
        sqlCommand1.CommandText = string.Format(str, (object) this.Name);
        sqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? string.Empty);
        sqlCommand1.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
        sqlCommand1.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
        sqlCommand1.Parameters.AddWithValue("@Number", newPostNumber ?? string.Empty);
        // ToString on the stored decimal follows the current culture and may use a comma
        // separator. Replacing it turns "125,50" into "125.50", which SQL Server can convert when
        // it stores the string parameter as a number.
        sqlCommand1.Parameters.AddWithValue("@Price", price.Replace(",", "."));
        sqlCommand1.Parameters.AddWithValue("@VatText", vatText);
        sqlCommand1.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
        sqlCommand1.Parameters.AddWithValue("@Description", description);
        // BillDate goes back as the text that ToString produced from the stored value, so the
        // server converts it back to a date.
        sqlCommand1.Parameters.AddWithValue("@BillDate", billDate);
        sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
        sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
        sqlConnection.Open();
        SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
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
    /// Sets each Stock row's Quantity to minus the Amount of its linked OrderService and stamps
    /// DateModified and UserModified. It returns the number of rows changed, or 0 after an SQL
    /// error. For example, an Amount of 3 with a Quantity of 0 gives -3. Rows that already hold -3
    /// are left out by the != filter, so they are neither counted nor restamped.
    /// </summary>
    private int SyncStockWithOrder()
    {
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      int num = 0;
      DateTime now = DateTime.Now;
      try
      {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        string str1 = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '";
        string str2 = this.ConvertToSqlDateTime((ValueType) now);
        string str3 = str1 + str2 + "', UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
        sqlCommand1.CommandText = string.Format(str3, (object) this.Name);
        sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
        sqlConnection.Open();
        num = sqlCommand1.ExecuteNonQuery();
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
      // One MultiUpdate log entry with ID "-1" covers the whole batch. It is written only when at
      // least one row changed.
      if (num > 0)
        this.InsertLogEntry((Enum) PrintBillAdd.SqlTransactionType.MultiUpdate, "Stock", "-1");
      return num;
    }

    /// <summary>
    /// Counts the non-null values of the column named table + "ID" among rows with Active = 'True';
    /// for "Customer" it counts CustomerID in Customer. It returns -1 on an SQL error, which lets
    /// callers tell a failure apart from an empty table, which gives 0.
    /// </summary>
    private long GetNumberOfActiveRows(string table)
    {
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      long num = 0;
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string str = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
        sqlCommand.CommandText = string.Format(str, (object) this.Name);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          // COUNT always returns exactly one row, so HasRows holds. The value is parsed from its
          // string form into Int64.
          num = Convert.ToInt64(sqlDataReader["COUNT"].ToString());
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
      return num;
    }

    /// <summary>
    /// Stores the file at fullPath as a new FileTable row and returns that row's identity as a
    /// string. It works in two steps: the first inserts only the bytes, to get the identity, and
    /// the second updates that row with the owner, name, extension, timestamps and users. It
    /// returns an empty string when the path is a directory or not an existing file, or when either
    /// statement fails.
    /// </summary>
    private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
    {
      // A blank fileNameOnly is replaced by the name part of the path, so "C:\Docs\offer.pdf" is
      // stored as "offer.pdf" with extension ".pdf".
      if (fileNameOnly.Trim() == string.Empty)
        fileNameOnly = Path.GetFileName(fullPath);
      // File.Exists is also false for a directory, so Directory.Exists decides which of the two
      // messages is shown.
      if (!File.Exists(fullPath))
      {
        if (Directory.Exists(fullPath))
        {
          string message;
          // The message text is chosen by the selectedLanguage codes en, no, de and fi. Any other
          // code falls through to the last branch.
          if (this.selectedLanguage == "en")
            message = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
          else if (this.selectedLanguage == "no")
            message = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
          else if (this.selectedLanguage == "de")
            message = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
          else if (this.selectedLanguage == "fi")
            message = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
          else
            message = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
          int num1 = (int) MessageBox.Show(message, this.strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return string.Empty;
        }
        string errorMessage;
        if (this.selectedLanguage == "en")
          errorMessage = "'" + fullPath + "' is an invalid file.";
        else if (this.selectedLanguage == "no")
          errorMessage = "'" + fullPath + "' er en ugyldig fil.";
        else if (this.selectedLanguage == "de")
          errorMessage = "'" + fullPath + "' er en ugyldig fil.";
        else if (this.selectedLanguage == "fi")
          errorMessage = "'" + fullPath + "' on virheellinen tiedosto.";
        else
          errorMessage = "'" + fullPath + "' är en ogiltig fil.";
        int num2 = (int) MessageBox.Show(errorMessage, this.strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return string.Empty;
      }
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      string identityNo = string.Empty;
      this.databaseConnection2.ConnectTimeOut = 0;
      try
      {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        // Both statements run in one batch. The reader's single result set is the identity that
        // @@identity reports as the last one produced in this session.
        string str1 = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
        sqlCommand1.CommandText = str1;
        // A size of -1 maps the parameter to varbinary(max). The whole file is read into memory
        // before it is sent.
        sqlCommand1.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          identityNo = sqlDataReader["IdentityNo"].ToString();
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return string.Empty;
      }
      finally
      {
        sqlConnection.Close();
      }
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        DateTime now = DateTime.Now;
        string[] strArray1 = new string[9];
        // Name and extension are embedded as literals through ProperSqlString, with 100 passed for
        // the name and 9 for the extension. The remaining values go in as parameters.
        strArray1[0] = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '";
        strArray1[1] = this.ProperSqlString(fileNameOnly, 100);
        strArray1[2] = "', FileExtension = '";
        strArray1[3] = this.ProperSqlString(Path.GetExtension(fileNameOnly), 9);
        strArray1[4] = "', Comment = '', DateCreated = '";
        strArray1[5] = this.ConvertToSqlDateTime((ValueType) now);
        strArray1[6] = "', DateModified = '";
        strArray1[7] = this.ConvertToSqlDateTime((ValueType) now);
        strArray1[8] = "', UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
        string str2 = string.Concat(strArray1);
        sqlCommand.CommandText = string.Format(str2, (object) this.Name);
        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@TableID", tableId ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
        // The update targets the row just inserted, through the identity read in the first step.
        sqlCommand.Parameters.AddWithValue("@FileTableID", identityNo);
        sqlConnection.Open();
        int num = sqlCommand.ExecuteNonQuery();
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return string.Empty;
      }
      finally
      {
        sqlConnection.Close();
      }
      return identityNo;
    }

    /// <summary>
    /// Passing an empty name makes the full overload take the stored name from fullPath.
    /// </summary>
    private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath) => this.InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");

    /// <summary>
    /// Finds the first active FileTable row whose FileName equals the name part of fileName and
    /// writes its bytes to fileName used as a full path. For "C:\Temp\a.pdf" it matches FileName
    /// "a.pdf" and writes to C:\Temp\a.pdf. It returns true only when a row was found and the file
    /// was written.
    /// </summary>
    private bool SelectFileFromDatabase(
      string customerID,
      string tableName,
      string tableID,
      string fileName)
    {
      bool flag = true;
      string empty1 = string.Empty;
      string str1 = string.Empty;
      // The customer filter is added only for a non-empty customerID.
      if (customerID != string.Empty)
        str1 = " AND CustomerID = @CustomerID";
      // The table filter needs both tableName and tableID; if only one of them is given, neither
      // is used.
      if (tableName != string.Empty && tableID != string.Empty)
        empty1 = " AND TableName = @TableName AND TableID = @TableID";
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      byte[] fileBinary = (byte[]) null;
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        string str3 = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + str1 + empty1 + " AND FileName = @FileName";
        sqlCommand.CommandText = string.Format(str3, (object) this.Name);
        // All four parameters are always added, even when their clause is missing from the text.
        // SqlCommand accepts parameters that the text does not reference.
        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? string.Empty);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          fileBinary = (byte[]) sqlDataReader["FileBinary"];
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        fileBinary = (byte[]) null;
        return false;
      }
      finally
      {
        sqlConnection.Close();
      }
      // flag is always true, so the result is just SaveFileFromByteArray's result. It is false
      // when no row was found, because fileBinary stays null.
      return this.SaveFileFromByteArray(fileBinary, fileName) == flag;
    }

    /// <summary>
    /// Looks up the file without a customer filter.
    /// </summary>
    private bool SelectFileFromDatabase(string tableName, string tableId, string fileName) => this.SelectFileFromDatabase("", tableName, tableId, fileName);

    /// <summary>
    /// Fetches a file by FileTableID alone, whether or not the row is active, and writes it to
    /// fileName. A missing row is recorded with SaveErrorLogEntry, and the null array then makes
    /// the method return false.
    /// </summary>
    private bool SelectFileFromDatabase(string id, string fileName)
    {
      bool byteArray = true;
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      byte[] fileBinary = (byte[]) null;
      try
      {
        SqlCommand sqlCommand1 = new SqlCommand();
        sqlCommand1.Connection = sqlConnection;
        sqlCommand1.CommandType = CommandType.Text;
        string str1 = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
        sqlCommand1.CommandText = string.Format(str1, (object) this.Name);
        sqlCommand1.Parameters.AddWithValue("@FileTableID", id ?? string.Empty);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          fileBinary = (byte[]) sqlDataReader["FileBinary"];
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
        fileBinary = (byte[]) null;
        return false;
      }
      finally
      {
        sqlConnection.Close();
      }
      return this.SaveFileFromByteArray(fileBinary, fileName) == byteArray;
    }

    /// <summary>
    /// Writes the bytes to fileName. FileMode.Create replaces an existing file. A null array
    /// returns false without touching the disk. I/O errors are recorded with SaveErrorLogEntry and
    /// reported as false.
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
    /// Replaces date tokens in text with values from dateTime. Each "NOW" token gives the same
    /// value as its short form; for example, %MONTHNOW% and %MONTH% both become "3" for a dateTime
    /// in March, without a leading zero. Formats and names follow the current culture.
    /// String.Replace matches exactly and is case-sensitive, so "%date%" is left as it is.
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
      text = text.Replace("%ABBREVIATEDDAYNAME%", dateTimeFormatInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
      return text;
    }

    /// <summary>
    /// Fills in the tokens from the current local time.
    /// </summary>
    private string ReplaceWithCommonDateStrings(string text) => this.ReplaceWithCommonDateStrings(text, DateTime.Now);

    /// <summary>
    /// Inserts an active FileLink row that records path for the given table row and customer, and
    /// returns the new identity as a string. An empty path returns an empty string without touching
    /// the database, and an SQL error returns the same. So an empty result always means that no
    /// link was created.
    /// </summary>
    private string AddFileLink(string tableName, string tableID, string customerID, string path)
    {
      if (path == string.Empty)
        return string.Empty;
      SqlConnection Sqlconnection1 = new SqlConnection();
      SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
      string empty1 = string.Empty;
      try
      {
        SqlCommand sqlCommand = new SqlCommand();
        sqlCommand.Connection = sqlConnection;
        sqlCommand.CommandType = CommandType.Text;
        DateTime dateTime = DateTime.Now;
        string[] strArray = new string[5];
        strArray[0] = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', '";
        strArray[1] = this.ConvertToSqlDateTime((ValueType) dateTime);
        strArray[2] = "', '";
        strArray[3] = this.ConvertToSqlDateTime((ValueType) dateTime);
        strArray[4] = "', @UserCreated, @UserModified); select @@identity as IdentityNo";
        string str = string.Concat(strArray);
        sqlCommand.CommandText = string.Format(str, (object) this.Name);
        sqlCommand.Parameters.AddWithValue("@CustomerID", customerID ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@Path", path ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? string.Empty);
        sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? string.Empty);
        sqlConnection.Open();
        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
        if (sqlDataReader.HasRows)
        {
          sqlDataReader.Read();
          empty1 = sqlDataReader["IdentityNo"].ToString();
        }
      }
      catch (SqlException ex)
      {
        this.SqlExceptionError(ex);
        return string.Empty;
      }
      finally
      {
        sqlConnection.Close();
      }
      return empty1;
    }

    /// <summary>
    /// Maps a display name to its table name. The text-document label maps to "TextDocument"; any
    /// other name is looked up in mainDatabaseTable by ShowName, and the first match wins. Unknown
    /// names give "?" and an empty name gives an empty string.
    /// </summary>
    private string GetDatabaseTableFromName(string name)
    {
      if (name == string.Empty)
        return string.Empty;
      if (name == this.strStandard_TextDocument)
        return "TextDocument";
      for (int index = 0; index < this.mainDatabaseTable.Length; ++index)
      {
        if (this.mainDatabaseTable[index].ShowName == name)
          return this.mainDatabaseTable[index].Name;
      }
      return "?";
    }

    /// <summary>
    /// The inverse of GetDatabaseTableFromName: it maps a table name to its display name, with the
    /// same results for "TextDocument", unknown and empty input.
    /// </summary>
    private string GetNameForDatabaseTable(string table)
    {
      if (table == string.Empty)
        return string.Empty;
      if (table == "TextDocument")
        return this.strStandard_TextDocument;
      for (int index = 0; index < this.mainDatabaseTable.Length; ++index)
      {
        if (this.mainDatabaseTable[index].Name == table)
          return this.mainDatabaseTable[index].ShowName;
      }
      return "?";
    }

    private void PrintBillAdd_Load(object sender, EventArgs e)
    {
      // boolLoadFinished makes the one-time setup run only once, even if Load is raised again.
      if (this.boolLoadFinished)
        return;
      this.LoadAtFirstRun();
    }

    /// <summary>
    /// The flag is set first, so the setup cannot run twice. The method resets the search state,
    /// sorting and company, starts both date pickers disabled, and then applies the saved layout
    /// before resizing the controls to it.
    /// </summary>
    private void LoadAtFirstRun()
    {
      this.boolLoadFinished = true;
      this.DeclareCommonParameters();
      this.formOpen = false;
      this.currentAction = PrintBillAdd.Action.None;
      this.CustomerSearchForm.mainDirectory = this.mainDirectory;
      this.currentColumnSearch = (short) 0;
      this.currentColumnPrint = (short) 0;
      this.currentSortAscendingSearch = true;
      this.currentSortAscendingPrint = true;
      this.currentCompany = string.Empty;
      this.dateTimePickerBillDateFrom.Enabled = false;
      this.dateTimePickerBillDateTo.Enabled = false;
      this.currentListView = PrintBillAdd.SelectedListView.None;
      // The To picker's minimum is taken from the From picker's value before the saved dates are
      // loaded.
      this.dateTimePickerBillDateTo.MinDate = this.dateTimePickerBillDateFrom.Value;
      this.LoadPrintBillAddForm();
      this.PrintBillAddResizeForm();
      this.CheckFormValues((Form) this);
    }

    /// <summary>
    /// While the customer search form is visible, activation only hands focus back to it. Otherwise
    /// the handler first takes any pending customer from a finished search. Then, on the first
    /// activation after the form was opened, it loads settings, connects to the server, and reads
    /// the document type from g_int and the company from g_int2.
    /// </summary>
    private void PrintBillAdd_Activated(object sender, EventArgs e)
    {
      bool flag = true;
      if (this.CustomerSearchForm.Visible == flag)
      {
        this.CustomerSearchForm.Focus();
      }
      else
      {
        if (this.currentAction == PrintBillAdd.Action.CustomerSearch)
        {
          this.currentAction = PrintBillAdd.Action.None;
          // A value of -1 in g_int means that nothing is pending. The customer ID is copied and
          // g_int is reset before Search runs, so the same result is never used twice.
          if (Module1.g_int >= 0L)
          {
            long g_int = Module1.g_int;
            Module1.g_int = -1L;
            long num = g_int;
            this.Search(num.ToString());
          }
        }
        // CloseForm clears formOpen, so the setup below runs again each time the hidden form is
        // shown, but not on ordinary reactivation.
        if (this.formOpen == flag)
          return;
        this.formOpen = true;
        this.resultOK = false;
        this.LoadFileSettings();
        this.LoadSettings();
        this.LoadCurrentServer();
        this.LoadCurrentConnection();
        this.LoadCurrentUser();
        if (!this.GetDatabaseFromServer(this.currentConnectionName))
        {
          this.NoConnectionToServerMessage();
        }
        else
        {
          if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
          {
            this.NoConnectionToServerMessage();
          }
          else
          {
            // Codes 0 and 4 both mean Bill, and 1 to 7 map to the other types; any other code
            // shows an error and closes the form.
            if (Module1.g_int == 0L || Module1.g_int == 4L)
            {
              this.currentDocumentType = PrintBillAdd.DocumentType.Bill;
            }
            else
            {
              if (Module1.g_int == 1L)
                this.currentDocumentType = PrintBillAdd.DocumentType.BillRemind;
              else if (Module1.g_int == 2L)
                this.currentDocumentType = PrintBillAdd.DocumentType.CreditBill;
              else if (Module1.g_int == 3L)
                this.currentDocumentType = PrintBillAdd.DocumentType.DocumentCancel;
              else if (Module1.g_int == 5L)
                this.currentDocumentType = PrintBillAdd.DocumentType.DocumentCustomer;
              else if (Module1.g_int == 6L)
                this.currentDocumentType = PrintBillAdd.DocumentType.DocumentAgreement;
              else if (Module1.g_int == 7L)
                this.currentDocumentType = PrintBillAdd.DocumentType.Offer;
              else
              {
                int num = (int) MessageBox.Show("No DocumentType.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                Module1.g_int = -1L;
                // Execution continues after CloseForm, so g_int is still reset and g_int2 is still
                // checked below.
                this.CloseForm();
              }
            }
            Module1.g_int = -1L;
            // Any nonzero g_int2 is kept as the company ID in text form, and g_int2 is then reset
            // to -1.
            if (Module1.g_int2 != 0L)
            {
              this.currentCompany = Module1.g_int2.ToString();
              Module1.g_int2 = -1L;
            }
            else
            {
              int num = (int) MessageBox.Show("CompanyID is null.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
              Module1.g_int2 = -1L;
              this.CloseForm();
            }
          }
        }
      }
    }

    private void PrintBillAdd_FormClosing(object sender, FormClosingEventArgs e)
    {
      // A close started by the user is cancelled, so the form is only hidden and can be shown
      // again. Other close reasons go ahead after the layout has been saved.
      e.Cancel = e.CloseReason == CloseReason.UserClosing;
      this.CloseForm();
    }

    /// <summary>
    /// Closes the search form if it is open, saves the layout, and clears formOpen so the next
    /// activation repeats the setup. Then it hides the form.
    /// </summary>
    public void CloseForm()
    {
      if (this.CustomerSearchForm.Visible)
        this.CustomerSearchForm.CloseForm();
      this.SavePrintBillAddForm();
      this.formOpen = false;
      this.Visible = false;
    }

    /// <summary>
    /// Writes the form name and then each value as a length-prefixed string, in a fixed order that
    /// LoadPrintBillAddForm reads back. The To date is written before the From date. A failed
    /// attempt is retried up to maxSaveAttempts times, with a pause of timeBetweenSaveLoad
    /// milliseconds, and false is returned after the last failure.
    /// </summary>
    private bool SavePrintBillAddForm()
    {
      FileStream fileStream = null;
      int num = 0;
      while (num < (int) this.maxSaveAttempts)
      {
        try
        {
          fileStream = new FileStream(this.formDirectory + "PrintBillAdd.frm", FileMode.Create);
          BinaryWriter binaryWriter = new BinaryWriter((Stream) fileStream);
          binaryWriter.Write("PrintBillAdd");
          binaryWriter.Write(this.Location.X.ToString());
          binaryWriter.Write(this.Location.Y.ToString());
          binaryWriter.Write(this.Size.Width.ToString());
          binaryWriter.Write(this.Size.Height.ToString());
          binaryWriter.Write(this.columnHeader1.Width.ToString());
          binaryWriter.Write(this.columnHeader2.Width.ToString());
          binaryWriter.Write(this.columnHeader3.Width.ToString());
          binaryWriter.Write(this.columnHeader4.Width.ToString());
          binaryWriter.Write(this.columnHeader5.Width.ToString());
          binaryWriter.Write(this.columnHeader6.Width.ToString());
          binaryWriter.Write(this.columnHeader7.Width.ToString());
          binaryWriter.Write(this.columnHeader8.Width.ToString());
          binaryWriter.Write(this.dateTimePickerBillDateTo.Value.ToShortDateString());
          binaryWriter.Write(this.dateTimePickerBillDateFrom.Value.ToShortDateString());
          fileStream.Close();
          return true;
        }
        catch (Exception ex)
        {
          // fileStream is null when the constructor threw, and any error from this Close is
          // ignored.
          try
          {
            fileStream.Close();
          }
          catch (Exception ex1)
          {
          }
          System.Threading.Thread.Sleep((int) this.timeBetweenSaveLoad);
        }
        ++num;
      }
      try
      {
        fileStream.Close();
      }
      catch (Exception ex)
      {
      }
      return false;
    }

    /// <summary>
    /// Restores the location, size, column widths and both dates, reading them in the same order
    /// they were saved; the leading form name is read and ignored. A missing file returns false at
    /// once, with no retry. Other failures, such as a locked file or a value outside the short
    /// range that Convert.ToInt16 accepts, are retried up to maxLoadAttempts times.
    /// </summary>
    private bool LoadPrintBillAddForm()
    {
      int num = 0;
      while (num < (int) this.maxLoadAttempts)
      {
        try
        {
          using (FileStream fileStream = new FileStream(this.formDirectory + "PrintBillAdd.frm", FileMode.Open, FileAccess.Read))
          {
            BinaryReader binaryReader = new BinaryReader((Stream) fileStream);
            binaryReader.ReadString();
            this.Location = new Point((int) Convert.ToInt16(binaryReader.ReadString()), (int) Convert.ToInt16(binaryReader.ReadString()));
            this.Size = new Size(new Point((int) Convert.ToInt16(binaryReader.ReadString()), (int) Convert.ToInt16(binaryReader.ReadString())));
            this.columnHeader1.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader2.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader3.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader4.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader5.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader6.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader7.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            this.columnHeader8.Width = (int) Convert.ToInt16(binaryReader.ReadString());
            // The first stored date is the To date and the second is the From date, matching the
            // order in which they were saved. Both are parsed under the current culture, as
            // ToShortDateString wrote them.
            DateTime dateTime1 = Convert.ToDateTime(binaryReader.ReadString());
            DateTime dateTime2 = Convert.ToDateTime(binaryReader.ReadString());
            this.dateTimePickerBillDateFrom.Value = dateTime2;
            this.dateTimePickerBillDateTo.Value = dateTime1;
            fileStream.Close();
            return true;
          }
        }
        catch (Exception ex)
        {
          if (ex is FileNotFoundException)
            return false;
          System.Threading.Thread.Sleep((int) this.timeBetweenSaveLoad);
        }
        ++num;
      }
      return false;
    }

    /// <summary>
    /// Passes an empty argument to Search. Activated passes the customer ID that the search form
    /// returned.
    /// </summary>
    private void buttonSearch_Click(object sender, EventArgs e) => this.Search("");
  }
}
