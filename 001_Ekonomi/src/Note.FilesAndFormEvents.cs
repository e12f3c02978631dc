/*
 * Code-behind for the note form that also carries shared database helpers. CopyFeePostToBill,
 * SyncStockWithOrder, GetNumberOfActiveRows and the file helpers each open a fresh connection from
 * databaseConnection2 and close it in a finally block, reporting SqlExceptions through
 * SqlExceptionError. Files travel in two steps: InsertFileIntoDatabase stores the bytes and then
 * the metadata, while SelectFileFromDatabase reads the bytes back and hands them to
 * SaveFileFromByteArray. The form events share the formOpen, boolLoadFinished and currentNote
 * fields: Note_Load runs LoadAtFirstRun once, every new activation reloads settings and the list,
 * and closing only hides the form. NoteSaveNew inserts a note row, stores its identity in
 * currentNote and adds it to the list.
 */
using System;
 using System.ComponentModel;
 using System.Data;
 using System.Data.SqlClient;
 using System.Globalization;
 using System.Windows.Forms;
 using System.IO;
 
 
 namespace Ekonomi
 {
     public partial class Note : Form
     {
 		//------------------------------------------------------------------------
         //
         // Copy record to bill
         //
         //------------------------------------------------------------------------
         private void CopyFeePostToBill(string searchString, string newBillID)
         {
             // The first active FeePost row that matches searchString is copied into a new row
             // that belongs to newBillID. On SqlException or when no row matches, the method
             // returns without inserting anything.
             SqlConnection sqlCon = new SqlConnection();
             SqlCommand sqlComCopy;
             string sqlText;
             SqlDataReader sqlReader;
             sqlCon = ConnectToDatabase(databaseConnection2);
             string TemplateFeeID = "";
             string OrderFeeID = "";
             string Price = "";
             string Description = "";
             string VatText = "";
             string VatPercent = "";
             string Number;
 
             // A new post number is taken before the source row is read, so one is drawn even when
             // no row is found and nothing gets copied.
             Number = GetNewPostNumber();
 
             // read values in table FeePost
             string billDate = "";
             try
             {
                 sqlComCopy = new SqlCommand();
                 sqlComCopy.Connection = sqlCon;
                 sqlComCopy.CommandType = CommandType.Text;
                 sqlText = "";
                 // searchString is appended right after the Active filter with no separator, so
                 // callers must pass a complete clause such as " AND FeePost.FeePostID = 12" or an
                 // empty string.
                 sqlText =
                 "SELECT FeePost.OrderFeeID," +
                 "FeePost.TemplateFeeID," +
                 "FeePost.Price," +
                 "FeePost.Description,FeePost.BillDate," +
                 "FeePost.VatPercent," +
                 "FeePost.VatText " +
                 "FROM FeePost " +
                 "WHERE FeePost.Active = 'True'" + searchString;
                 // The text has no {0} item, so String.Format with this.Name returns it unchanged.
                 sqlComCopy.CommandText = String.Format(sqlText, this.Name);
 
                 sqlCon.Open();
                 sqlReader = sqlComCopy.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     // Only the first row is read. When searchString matches several rows, only
                     // that one is copied and which one it is depends on the server's row order.
                     sqlReader.Read();
                     OrderFeeID = sqlReader["OrderFeeID"].ToString();
                     TemplateFeeID = sqlReader["TemplateFeeID"].ToString();
                     Price = sqlReader["Price"].ToString();
                     VatText = sqlReader["VatText"].ToString();
                     VatPercent = sqlReader["VatPercent"].ToString();
                     Description = sqlReader["Description"].ToString();
                     // Every column is read as text through ToString, so NULLs become empty
                     // strings and numbers take the current culture's format.
                     billDate = sqlReader["BillDate"].ToString();
                 }
                 else
                 {
                     return;
                 }
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 return;
             }
             finally
             {
                 sqlCon.Close();
             }
 
             // copy to table FeePost
             DateTime dateNow = DateTime.Now;
             try
             {
                 sqlComCopy = new SqlCommand();
                 sqlComCopy.Connection = sqlCon;
                 sqlComCopy.CommandType = CommandType.Text;
                 sqlText = "";
                 // The copy is always active, has BillRemindID '-1' and BillFee 'False', and takes
                 // the new bill id and post number. Price, VAT, description and BillDate come from
                 // the source row.
                 sqlText =
                 "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                 "'True', " +
                 "@BillID, " +
                 "'-1', " +
                 "@OrderFeeID, " +
                 "@TemplateFeeID, " +
                 "@Number, " +
                 "@Price, " +
                 "@VatText, " +
                 "@VatPercent, " +
                 "@Description, " +
                 "'False', " +
                 "@BillDate, '" +
                 ConvertToSqlDateTime(dateNow) + "', '" +
                 ConvertToSqlDateTime(dateNow) + "', " +
                 "@UserName, " +
                 "@UserName" +
                 ")";
                 sqlComCopy.CommandText = String.Format(sqlText, this.Name);
                 sqlComCopy.Parameters.AddWithValue("@BillID", newBillID ?? "");
                 sqlComCopy.Parameters.AddWithValue("@OrderFeeID", OrderFeeID);
                 sqlComCopy.Parameters.AddWithValue("@TemplateFeeID", TemplateFeeID);
                 sqlComCopy.Parameters.AddWithValue("@Number", Number ?? "");
                 // Decimal commas are turned into dots before binding, so a Price read as "125,50"
                 // is sent as "125.50". The same applies to VatPercent, e.g. "25,00" becomes
                 // "25.00".
                 sqlComCopy.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                 sqlComCopy.Parameters.AddWithValue("@VatText", VatText);
                 sqlComCopy.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                 sqlComCopy.Parameters.AddWithValue("@Description", Description);
                 sqlComCopy.Parameters.AddWithValue("@BillDate", billDate);
                 sqlComCopy.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
 
                 sqlCon.Open();
                 // The INSERT runs through ExecuteReader and the reader is not read. The
                 // connection is closed in the finally block below.
                 SqlDataReader sqlReader2 = sqlComCopy.ExecuteReader();
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
             }
             finally
             {
                 sqlCon.Close();
             }
         }
 
         //------------------------------------------------------------------------
         //
         // Update counter in stock
         //
         //------------------------------------------------------------------------
         private int SyncStockWithOrder()
         {
             // Sets each Stock row's Quantity to the negative Amount of its linked OrderService
             // row and returns the number of rows changed, or 0 on SqlException.
             SqlConnection sqlCon = new SqlConnection();
             sqlCon = ConnectToDatabase(databaseConnection2);
             int stockUpdates = 0;
 
             try
             {
                 SqlCommand sqlComUpdate = new SqlCommand();
                 sqlComUpdate.Connection = sqlCon;
                 sqlComUpdate.CommandType = CommandType.Text;
                 string sqlText = "";
                 DateTime dateNow = DateTime.Now;
                 // The WHERE clause skips rows that already hold the target value, so the count
                 // only covers real changes. For example, Amount 3 with Quantity -3 is left alone,
                 // while Quantity 0 becomes -3.
                 sqlText =
                 "UPDATE Stock " +
                 "SET Stock.Quantity = - OrderService.Amount, " +
                 "DateModified = '" + ConvertToSqlDateTime(dateNow) +
                 "', UserModified = @UserModified" +
                 "  " +
                 "FROM Stock, OrderService " +
                 "WHERE Stock.OrderServiceID = OrderService.OrderServiceID " +
                 "AND Stock.Quantity != - OrderService.Amount";
                 sqlComUpdate.CommandText = String.Format(sqlText, this.Name);
                 sqlComUpdate.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
 
                 sqlCon.Open();
                 stockUpdates = sqlComUpdate.ExecuteNonQuery();
             }
 
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 return 0;
             }
             finally
             {
                 sqlCon.Close();
             }
 
             // The log entry uses "-1" as the row id because it covers many rows. It is written
             // only when at least one row changed.
             if (stockUpdates > 0)
             {
                 InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
             }
 
             return stockUpdates;
         }
 
         //------------------------------------------------------------------------
         //
         // Number of rows for a specific table
         //
         //------------------------------------------------------------------------
         private long GetNumberOfActiveRows(string table)
         {
             // Counts the active rows of a table. Returns -1 on SqlException and 0 if the query
             // yields no row.
             SqlConnection sqlCon = new SqlConnection();
             sqlCon = ConnectToDatabase(databaseConnection2);
             string sqlText;
             long count = 0;
 
             try
             {
                 SqlCommand sqlCom = new SqlCommand();
                 sqlCom.Connection = sqlCon;
                 sqlCom.CommandType = CommandType.Text;
                 sqlText = "";
                 // The table name is concatenated into the SQL and the key column is assumed to be
                 // the table name plus "ID". For example, "Customer" gives SELECT COUNT
                 // (CustomerID) ... FROM Customer.
                 sqlText =
                 "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
                 sqlCom.CommandText = String.Format(sqlText, this.Name);
 
                 sqlCon.Open();
                 SqlDataReader sqlReader = sqlCom.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     sqlReader.Read();
                     // The count is read as text and parsed with Convert.ToInt64.
                     count = Convert.ToInt64(sqlReader["COUNT"].ToString());
                 }
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 return -1;
             }
             finally
             {
                 sqlCon.Close();
             }
 
             return count;
         }
 
         //------------------------------------------------------------------------
         //
         // Insert file into database
         //
         //------------------------------------------------------------------------
         private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
         {
             // ------------------ Check if file or directory 
 
             if (fileNameOnly.Trim() == "")
             {
                 // With no explicit name given, the stored name is the last part of fullPath. For
                 // example, C:\docs\report.pdf is stored as report.pdf.
                 fileNameOnly = Path.GetFileName(fullPath);
             }
 
             if (!File.Exists(fullPath))
             {
                 // When fullPath is not an existing file, a folder gets a warning and anything
                 // else gets an error. Both return "" before any database work.
                 if (Directory.Exists(fullPath))
                 {
                     string message;
                     // Message language follows selectedLanguage: "en", "no", "de" and "fi" have
                     // their own text, and any other value gets the last branch.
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
                 else
                 {
                     // Reached when the path is neither an existing file nor a folder.
                     string errorMessage;
                     if (selectedLanguage == "en")
                     {
                         errorMessage = "'" + fullPath + "' is an invalid file.";
                     }
                     else if (selectedLanguage == "no")
                     {
                         errorMessage = "'" + fullPath + "' er en ugyldig fil.";
                     }
                     else if (selectedLanguage == "de")
                     {
                         errorMessage = "'" + fullPath + "' er en ugyldig fil.";
                     }
                     else if (selectedLanguage == "fi")
                     {
                         errorMessage = "'" + fullPath + "' on virheellinen tiedosto.";
                     }
                     else
                     {
                         errorMessage = "'" + fullPath + "' är en ogiltig fil.";
                     }

                     MessageBox.Show(errorMessage, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                     return "";
                 }
             }
 
             // ------------------ Insert file into database
 
             SqlConnection sqlCon = new SqlConnection();
             // The return value is the new FileTable id as text, or "" if the path check or either
             // database step fails.
             sqlCon = ConnectToDatabase(databaseConnection2);
             SqlCommand sqlComInsert;
             SqlCommand sqlComUpdate;
             string sqlText;
             string id = "";
 
             // Insert file into database
 
             databaseConnection2.ConnectTimeOut = 0;
             
             try
             {
                 sqlComInsert = new SqlCommand();
                 sqlComInsert.Connection = sqlCon;
                 sqlComInsert.CommandType = CommandType.Text;
                 sqlText = "";
                 // Step one stores only the bytes and fetches the new key with @@identity in the
                 // same batch. The metadata is filled in by the UPDATE below.
                 sqlText = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
 
                 sqlComInsert.CommandText = sqlText;
                 // The whole file is read into memory with ReadAllBytes and bound as VarBinary
                 // with size -1, the unlimited (max) size.
                 sqlComInsert.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);
 
                 sqlCon.Open();
                 SqlDataReader sqlReader = sqlComInsert.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     sqlReader.Read();
                     // If this reader returns no row, id stays "" and the UPDATE below matches
                     // nothing.
                     id = sqlReader["IdentityNo"].ToString();
                 }
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 // A failure here returns before any metadata is written.
                 return "";
             }
             finally
             {
                 sqlCon.Close();
             }
 
             // Update file
 
             try
             {
                 sqlComUpdate = new SqlCommand();
                 sqlComUpdate.Connection = sqlCon;
                 sqlComUpdate.CommandType = CommandType.Text;
                 DateTime dateNow = DateTime.Now;
                 sqlText = "";
                 // Step two fills in the metadata on the row just created, keyed by the id from
                 // step one. If this step fails, the method returns "" and the row keeps its
                 // binary with none of the fields set here.
                 sqlText =
                 "UPDATE FileTable " + "SET " +
                 "Active = 'True', " +
                 "CustomerID = @CustomerID, " +
                 "TableName = @TableName, " +
                 "TableID = @TableID, " +
                 "FileName = @FileName, " +
                 "FileExtension = @FileExtension, " +
                 "Comment = '" + "" + "', " +
                 "DateCreated = '" + ConvertToSqlDateTime(dateNow) + "', " +
                 "DateModified = '" + ConvertToSqlDateTime(dateNow) + "', " +
                 "UserCreated = @UserName, " +
                 "UserModified = @UserName " +
                 "WHERE FileTableID = @FileTableID";
                 sqlComUpdate.CommandText = String.Format(sqlText, this.Name);
                 sqlComUpdate.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                 sqlComUpdate.Parameters.AddWithValue("@TableName", tableName ?? "");
                 sqlComUpdate.Parameters.AddWithValue("@TableID", tableId ?? "");
                 // ProperSqlString gets 100 as the limit for the name and 9 for the extension.
                 // GetExtension keeps the dot, so report.pdf gives ".pdf".
                 sqlComUpdate.Parameters.AddWithValue("@FileName", ProperSqlString(fileNameOnly, 100) ?? "");
                 sqlComUpdate.Parameters.AddWithValue("@FileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9) ?? "");
                 sqlComUpdate.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                 sqlComUpdate.Parameters.AddWithValue("@FileTableID", id);

                 sqlCon.Open();
                 int result = sqlComUpdate.ExecuteNonQuery();
             }
 
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 return "";
             }
             finally
             {
                 sqlCon.Close();
             }
 
             return id;
         }
 
         /// <summary>
         /// Shorthand that passes "" as the name, so the stored name is taken from fullPath.
         /// </summary>
         private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
         {
             return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
         }
 
         //------------------------------------------------------------------------
         //
         // Select file from database and then save it into new file
         //
         //------------------------------------------------------------------------
         private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
         {
 
             // stillOpen is simply the constant true and is compared with SaveFileFromByteArray's
             // result below.
             const bool stillOpen = true;
 
             SqlConnection sqlCon = new SqlConnection();
             sqlCon = ConnectToDatabase(databaseConnection2);
             SqlCommand sqlCom;
             SqlDataReader sqlReader;
             string sqlText;
             string customerIDsqlText = "";
             string tableSqlText = "";
 
             // if values exist; add search parameters
 
             if (customerID != customerIDsqlText)
             {
                 customerIDsqlText = " AND CustomerID = @CustomerID";
             }
 
             if (tableName != "" && tableID != "")
             {
                 tableSqlText = " AND TableName = @TableName AND TableID = @TableID";
             }
             
             byte[] byteArray = null;
 
             try
             {
                 sqlCom = new SqlCommand();
                 sqlCom.Connection = sqlCon;
                 sqlCom.CommandType = CommandType.Text;
                 sqlText = "";
                 // Active rows are matched by file name plus whichever optional filters were
                 // added. Only the first row returned is used.
                 sqlText =
                 "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + 
                 customerIDsqlText + 
                 tableSqlText +
                 " AND FileName = @FileName";
 
                 sqlCom.CommandText = String.Format(sqlText, this.Name);
                 sqlCom.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                 sqlCom.Parameters.AddWithValue("@TableName", tableName ?? "");
                 sqlCom.Parameters.AddWithValue("@TableID", tableID ?? "");
                 // Only the name part of fileName is matched. For example, a destination
                 // C:\temp\report.pdf looks up FileName "report.pdf", and the file is then written
                 // to the full path.
                 sqlCom.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
 
                 sqlCon.Open();
                 sqlReader = sqlCom.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     sqlReader.Read();
                     // When no row matches, byteArray stays null and SaveFileFromByteArray returns
                     // false.
                     byteArray = (byte[])sqlReader["FileBinary"];
                 }
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 byteArray = null;
                 return false;
             }
             finally
             {
                 sqlCon.Close();
             }
 
             // Returns true only when the bytes were found and written to fileName.
             if (SaveFileFromByteArray(byteArray, fileName) == stillOpen)
             {
                 return true;
             }
             return false;
         }
 
         /// <summary>
         /// Same lookup with no customer filter.
         /// </summary>
         private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
         {
             return SelectFileFromDatabase("", tableName, tableId, fileName);
         }
 
         /// <summary>
         /// Fetches the file by its FileTable id and writes it to fileName. Returns false on
         /// SqlException, when no row has that id, or when the write fails.
         /// </summary>
         private bool SelectFileFromDatabase(string id, string fileName)
         {
             const bool stillOpen = true;
 
             SqlConnection sqlCon = new SqlConnection();
             sqlCon = ConnectToDatabase(databaseConnection2);
             SqlCommand sqlCom;
             SqlDataReader sqlReader;
             string sqlText;
             byte[] byteArray = null;
 
             try
             {
                 sqlCom = new SqlCommand();
                 sqlCom.Connection = sqlCon;
                 sqlCom.CommandType = CommandType.Text;
                 sqlText = "";
                 sqlText = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
 
                 sqlCom.CommandText = String.Format(sqlText, this.Name);
                 sqlCom.Parameters.AddWithValue("@FileTableID", id ?? "");
 
                 sqlCon.Open();
                 sqlReader = sqlCom.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     sqlReader.Read();
                     byteArray = (byte[])sqlReader["FileBinary"];
                 }
                 else
                 {
                     // A missing row is written to the error log and no message is shown. The null
                     // byteArray then makes the method return false.
                     DateTime date4 = DateTime.Now;
                     SaveErrorLogEntry(date4, "Could not select FileBinary from database.", "Error entry.");
                 }
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 byteArray = null;
                 return false;
             }
             finally
             {
                 sqlCon.Close();
             }
 
             if (SaveFileFromByteArray(byteArray, fileName) == stillOpen)
             {
                 return true;
             }
             return false;
         }
 
         //------------------------------------------------------------------------
         //
         // Save file to disk
         //
         //------------------------------------------------------------------------
         private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
         {
             // A null array returns false without logging. Any exception while writing is logged
             // and also returns false.
             if (byteArray != null)
             {
                 try
                 {
                     // FileMode.Create makes a new file or overwrites an existing one at fileName.
                     FileStream fileStream = new FileStream(fileName, FileMode.Create);
                     fileStream.Write(byteArray, 0, byteArray.Length);
                     fileStream.Close();
                     return true;
                 }
                 catch (Exception exc)
                 {
                     DateTime dateTime = DateTime.Now;
                     string message = "Could not create the file fetched from database.";
                     SaveErrorLogEntry(dateTime, message, exc.Message);
                     return false;
                 }
             }
             return false;
         }
 
         //------------------------------------------------------------------------
         //
         // Replace identifiers for date and time
         //
         //------------------------------------------------------------------------
         private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
         {
             // Each %TOKEN% is swapped for a part of dateTime. Formats and names follow the
             // current culture. No token is a prefix of another token followed by %, so %DATE%
             // does not touch %DATENOW% or %DATETIME%, and the order of the calls does not change
             // the result.
             text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
             text = text.Replace("%DATETIMENOW%", dateTime.ToString());
             text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
             text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
             text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
             // Year, month and day of year are plain integers with no padding. For example, the
             // 5th day of the third month gives %MONTH% 3 and %DAYOFYEAR% 64 or 65, depending on
             // leap year.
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
             // Month and day names come from the current culture's DateTimeFormatInfo, so the text
             // follows the UI culture.
             DateTimeFormatInfo dateFinfo = DateTimeFormatInfo.CurrentInfo;
             text = text.Replace("%MONTHNAME%", dateFinfo.GetMonthName(dateTime.Month));
             text = text.Replace("%DAYNAME%", dateFinfo.GetDayName(dateTime.DayOfWeek));
             text = text.Replace("%ABBREVIATEDMONTHNAME%", dateFinfo.GetAbbreviatedMonthName(dateTime.Month));
             text = text.Replace("%ABBREVIATEDDAYNAME%", dateFinfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
             return text;
         }
 
         /// <summary>
         /// Same replacement using the current local time.
         /// </summary>
         private string ReplaceWithCommonDateStrings(string text)
         {
             DateTime dateNow = DateTime.Now;
             return ReplaceWithCommonDateStrings(text, dateNow);
         }
 
         //------------------------------------------------------------------------
         //
         // Add file link to database
         //
         //------------------------------------------------------------------------
         private string AddFileLink(string tableName, string tableID, string customerID, string path)
         {
 
             // An empty path returns "" without touching the database. Otherwise the return value
             // is the new FileLink id, or "" on SqlException.
             if (path == "")
             {
                 return "";
             }
 
             SqlConnection sqlCon = new SqlConnection();
             sqlCon = ConnectToDatabase(databaseConnection2);
             SqlCommand sqlComInsert;
             SqlDataReader sqlReader;
             string sqlText;
             string id = "";
 
             try
             {
                 sqlComInsert = new SqlCommand();
                 sqlComInsert.Connection = sqlCon;
                 sqlComInsert.CommandType = CommandType.Text;
                 DateTime dateTime1 = DateTime.Now;
                 sqlText = "";
                 // Stores only a path reference, not file contents. The row is active, has an
                 // empty Comment, and its new key is read back with @@identity.
                 sqlText =
                 "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                 "VALUES(" +
                 "'True', " +
                 "@CustomerID, " +
                 "@TableName, " +
                 "@TableID, " +
                 "@Path, " +
                 "'', '" +
                 ConvertToSqlDateTime(dateTime1) + "', '" +
                 ConvertToSqlDateTime(dateTime1) + "', " +
                 "@UserName, " +
                 "@UserName" +
                 "); select @@identity as IdentityNo";
                 sqlComInsert.CommandText = String.Format(sqlText, this.Name);
                 sqlComInsert.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                 sqlComInsert.Parameters.AddWithValue("@TableName", tableName ?? "");
                 sqlComInsert.Parameters.AddWithValue("@TableID", tableID ?? "");
                 sqlComInsert.Parameters.AddWithValue("@Path", path ?? "");
                 sqlComInsert.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
 
                 sqlCon.Open();
                 sqlReader = sqlComInsert.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     sqlReader.Read();
                     id = sqlReader["IdentityNo"].ToString();
                 }
             }
             catch (SqlException sqlExc)
             {
                 SqlExceptionError(sqlExc);
                 return "";
             }
             finally
             {
                 sqlCon.Close();
             }
 
             return id;
         }
 
         //------------------------------------------------------------------------
         //
         // Get and return the table name
         //
         //------------------------------------------------------------------------
         private string GetDatabaseTableFromName(string name)
         {
             // Maps a display name to its database table name. "" maps to "", the text-document
             // label maps to "TextDocument", and any name not in mainDatabaseTable gives "?".
             if (name == "")
             {
                 return "";
             }
 
             if (name == strStandard_TextDocument)
             {
                 return "TextDocument";
             }
 
             int count = 0;
             // count follows the loop's position, so mainDatabaseTable[count] is the same entry as
             // item and the first matching entry wins.
             foreach (MainDatabaseTables item in mainDatabaseTable)
             {
                 if (item.ShowName == name)
                 {
                     return mainDatabaseTable[count].Name;
                 }
                 count++;
             }
 
             return "?";
         }
 
         //------------------------------------------------------------------------
         //
         // Get and return the table name
         //
         //------------------------------------------------------------------------
         private string GetNameForDatabaseTable(string table)
         {
             // The reverse of GetDatabaseTableFromName: a table name maps to its display name,
             // with the same "" and "?" results.
             if (table == "")
             {
                 return "";
             }
 
             if (table == "TextDocument")
             {
                 return strStandard_TextDocument;
             }
 
             int count = 0;
             foreach (MainDatabaseTables item in mainDatabaseTable)
             {
                 if (item.Name == table)
                 {
                     return mainDatabaseTable[count].ShowName;
                 }
                 count++;
             }
 
             return "?";
         }
 
         //------------------------------------------------------------------------
         //
         // Do tasks at open
         //
         //------------------------------------------------------------------------
         private void LoadAtFirstRun()
         {
             // The flag is set first so that Note_Load skips this method on any later Load event.
             boolLoadFinished = true;
             DeclareCommonParameters();
 
             // Leaving formOpen false makes the next Activated event run the full settings and
             // list load.
             formOpen = false;
             currentColumnNote = 0;
             currentSortAscendingNote = true;
             currentNote = "";
             boolChangeText = true;
 
             NoteClear();
             LoadNoteForm();
             NoteResizeForm();
 
             CheckFormValues(this);
         }
 
         //------------------------------------------------------------------------
         //
         // Varible and form load
         //
         //------------------------------------------------------------------------
         private void Note_Load(object sender, EventArgs e)
         {
             // Runs the first-time setup only once for this form instance.
             if (!boolLoadFinished)
             {
                 LoadAtFirstRun();
             }
         }
 
         //------------------------------------------------------------------------
         //
         // Do when form is activated by user
         //
         //------------------------------------------------------------------------
         private void Note_Activated(object sender, EventArgs e)
         {
             // The load runs only on the first activation after the form was opened or hidden.
             // Later focus changes leave formOpen true and do nothing.
             const bool stillOpen = true;
 
             if (formOpen != stillOpen)
             {
                 formOpen = true;
                 LoadFileSettings();
                 LoadSettings();
                 LoadCurrentServer();
                 LoadCurrentConnection();
                 LoadCurrentUser();
 
                 // Each step runs only if the one before it succeeded: first the server database,
                 // then the user's settings. The note list is filled only when both succeed.
                 if (!GetDatabaseFromServer(currentConnectionName))
                 {
                     NoConnectionToServerMessage();
                 }
                 else if (!LoadUserSettings(currentUserName, currentUserPassword))
                 {
                     NoConnectionToServerMessage();
                 }
                 else
                 {
                     UpdateNoteList();
                     NoteClear();
                     ProcessStop();
                 }
             }
         }
 
         //------------------------------------------------------------------------
         //
         // Do when form is closing
         //
         //------------------------------------------------------------------------
         private void Note_FormClosing(object sender, FormClosingEventArgs e)
         {
             // Cancel close
             e.Cancel = e.CloseReason == CloseReason.UserClosing;
 
             // Close edit form
             CloseForm();
         }
 
         /// <summary>
         /// Saves the form's values, then clears formOpen and hides the form, so the next
         /// activation reloads everything.
         /// </summary>
         private void CloseForm()
         {
             // Save note form values
             SaveNoteForm();
 
             // Close the form
             formOpen = false;
             Visible = false;
         }
 
         //------------------------------------------------------------------------
         //
         // Do when textbox class controls are left
         //
         //------------------------------------------------------------------------
         private void controlBox_Leave(object sender, EventArgs e)
         {
             // Runs on leaving any control wired to it and rewrites its text through
             // ProperSqlString. The sender is cast to Control, so only controls can be attached.
             Control currentTextbox = (Control)sender;
             // Remove illegal characters that will cause SqlExceptions in text
             currentTextbox.Text = ProperSqlString(currentTextbox.Text);
         }
 
         //------------------------------------------------------------------------
         //
         // Clicks buttons
         //
         //------------------------------------------------------------------------
         private void buttonSaveNew_Click(object sender, EventArgs e)
         {
             NoteSaveNew();
         }
 
         private void buttonSaveChanges_Click(object sender, EventArgs e)
         {
             NoteSaveChanges();
         }
         private void buttonDelete_Click(object sender, EventArgs e)
         {
             NoteDelete();
         }
         private void buttonClear_Click(object sender, EventArgs e)
         {
             NoteClear();
         }
 
         //------------------------------------------------------------------------
         // Text changed in text boxes
         //------------------------------------------------------------------------
         private void textBoxOther_TextChanged(object sender, EventArgs e)
         {
             // Validation runs first, then the Save button states are refreshed from the new text.
             ValidateTextBoxChange(textBoxOther);
             NoteTextBoxChanged();
         }
         
         //------------------------------------------------------------------------
         //
         // Close form when button is clicked
         //
         //------------------------------------------------------------------------
         private void buttonClose_Click(object sender, EventArgs e)
         {
             CloseForm();
         }
 
         //------------------------------------------------------------------------
         //
         // Item from list selected
         //
         //------------------------------------------------------------------------
         private void listViewNote_ItemActivate(object sender, EventArgs e)
         {
             SelectNote();
         }
 
         //------------------------------------------------------------------------
         //
         // Sort list column
         //
         //------------------------------------------------------------------------
         private void listViewNote_ColumnClick(object sender, ColumnClickEventArgs e)
         {
             const bool sortAscending = true;
 
             // Clicking the sorted column again flips the direction, and clicking a new column
             // always starts ascending. For example, two clicks on column 2 sort it ascending,
             // then descending.
             if (e.Column == currentColumnNote)
             {
                 bool oldSortOrder = currentSortAscendingNote;
 
                 if (oldSortOrder == sortAscending)
                 {
                     currentSortAscendingNote = false;
                 }
                 else if (oldSortOrder == false)
                 {
                     currentSortAscendingNote = true;
                 }
             }
         else
             {
                 currentSortAscendingNote = true;
             }
 
             // The column is stored so the next click can tell whether it is the same column.
             currentColumnNote = (short)e.Column;
 
             SortListView(listViewNote, (short)e.Column, currentSortAscendingNote);
         }
 
         //------------------------------------------------------------------------
         //
         // Text in text box class has been changed
         //
         //------------------------------------------------------------------------
         private void NoteTextBoxChanged()
         {
             const bool stillOpen = true;
 
             // Save changes is enabled only when a note is selected, boolChangeText is true and
             // the text is not empty. Save new needs no selected note and non-empty text, so the
             // two buttons are never enabled together.
             if (!String.IsNullOrEmpty(currentNote) && boolChangeText == stillOpen && !String.IsNullOrEmpty(textBoxOther.Text))
             {
                 buttonSaveChanges.Enabled = true;
             }
             else
             {
                 buttonSaveChanges.Enabled = false;
             }
             if (String.IsNullOrEmpty(currentNote) && !String.IsNullOrEmpty(textBoxOther.Text))
             {
                 buttonSaveNew.Enabled = true;
             }
             else
             {
                 buttonSaveNew.Enabled = false;
             }
         }
 
         //------------------------------------------------------------------------
         //
         // Save a new note
         //
         //------------------------------------------------------------------------
         private void NoteSaveNew()
         {
             const bool stillOpen = true;
             string message;

             // If note already exits, exit routine
             if (CheckIfExistNote("TableNote.Date = '" + ConvertToSqlDateTime(dateTimePicker.Value) + "'AND TableNote.Comment = '" + textBoxOther.Text.Replace("'", "''") + "'") == stillOpen)
             {
                 if (selectedLanguage == "en")
                 {
                     message = "A note with the same date and text already exists.";
                 }
                 else if (selectedLanguage == "no")
                 {
                     message = "Et notat med samme dato og tekst eksisterer allerede.";
                 }
                 else if (selectedLanguage == "de")
                 {
                     message = "En note med samme dato og tekst eksisterer allerede.";
                 }
                 else if (selectedLanguage == "fi")
                 {
                     message = "Yhtenäinen päivämäärä ja teksti on jo olemassa.";
                 }
                 else
                 {
                     message = "En notering med samma datum och text finns redan.";
                 }

                 MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
 
                 return;
             }
 
             // Connect to database
             SqlConnection sqlCon = new SqlConnection();
             sqlCon = ConnectToDatabase(databaseConnection2);
 
             ProcessStart();
 
             try
             {
                 SqlCommand sqlComInsert = new SqlCommand();
                 sqlComInsert.Connection = sqlCon;
                 sqlComInsert.CommandType = CommandType.Text;
                 DateTime dateTimeNow = DateTime.Now;
                 string sqlText = "";
                 // The note is linked to the form's tableName and tableID fields. FollowUp is
                 // stored as the checkbox's "True" or "False" text, and both dates are stored
                 // through ConvertToSqlDate.
                 sqlText =
                 "INSERT INTO [TableNote] ([Active],[TableName],[TableID],[Date],[Comment],[FollowUp],[FollowUpDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                 "'True', " +
                 "@TableName, " +
                 "@TableID, '" +
                 ConvertToSqlDate(dateTimePicker.Value) + "', " +
                 "@Comment, '" +
                 checkBoxFollowUp.Checked.ToString() + "', '" +
                 ConvertToSqlDate(dateTimePickerFollowUp.Value) + "', '" +
                 ConvertToSqlDateTime(dateTimeNow) + "', '" +
                 ConvertToSqlDateTime(dateTimeNow) + "', " +
                 "@UserName, " +
                 "@UserName" +
                 "); select @@identity as IdentityNo";
                 sqlComInsert.CommandText = String.Format(sqlText, this.Name);
                 sqlComInsert.Parameters.AddWithValue("@TableName", tableName ?? "");
                 sqlComInsert.Parameters.AddWithValue("@TableID", tableID ?? "");
                 sqlComInsert.Parameters.AddWithValue("@Comment", textBoxOther.Text ?? "");
                 sqlComInsert.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
 
                 sqlCon.Open();
                 SqlDataReader sqlReader = sqlComInsert.ExecuteReader();
                 if (sqlReader.HasRows)
                 {
                     sqlReader.Read();
                     // The new row's identity becomes currentNote, which moves the form into edit
                     // mode for the button logic in NoteTextBoxChanged.
                     currentNote = sqlReader["IdentityNo"].ToString();
                 }
                 NoteSaved();
             }
             catch (SqlException sqlExc)
             {
                 // On SqlException the method returns right after reporting the error, so the list
                 // is not updated and no log entry is written.
                 SqlExceptionError(sqlExc);
                 return;
             }
             finally
             {
                 sqlCon.Close();
             }
 
             bool addToFollowUpList = false;
             DateTime dateTimeNow2 = DateTime.Now;
             // The note is marked for the follow-up list only when follow-up is checked and its
             // date is now or already past.
             if (dateTimePickerFollowUp.Value <= dateTimeNow2 && checkBoxFollowUp.Checked == stillOpen )
             {
                 addToFollowUpList = true;
             }
 
             DateTime dateTimeCurrent = dateTimePicker.Value;
             // The list row is added locally from the form values instead of reloading the list
             // from the database.
             NoteAddItem(dateTimeCurrent, textBoxOther.Text, addToFollowUpList);
 
             // The insert is logged against TableNote with the new id. ProcessStop then ends the
             // busy state begun by ProcessStart.
             InsertLogEntry(SqlTransactionType.Insert, "TableNote", currentNote);
 
             ProcessStop();
         }
 
 		//------------------------------------------------------------------------
     }
 }
