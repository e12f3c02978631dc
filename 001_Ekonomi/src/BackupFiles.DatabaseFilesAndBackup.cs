/*
 * Database helpers for the backup form. Each helper gets a connection from
 * ConnectToDatabase(databaseConnection2), runs one or more SQL statements, and closes the
 * connection in a finally block. When a method runs several steps, the same SqlConnection object
 * is reopened for each command after the previous finally closed it. The helpers copy fee rows
 * onto bills, align stock quantities with order amounts, count active rows, and store files as
 * blobs in FileTable and read them back to disk. They also add file links, map table names to
 * display names, expand date placeholders, and run SQL Server BACKUP DATABASE with position
 * bookkeeping in BackupLog. A SqlException goes to SqlExceptionError, and the method then returns
 * a neutral value (nothing, "", 0, -1 or false) instead of throwing.
 */
namespace Ekonomi {
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.IO;
    using System.Windows.Forms;
    using System.Data.SqlClient;
    using System.Net.Mail;
    using System.Drawing.Printing;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Web.UI.DataVisualization.Charting;
    using System.Security.Cryptography;
    using System.Management;
    using System.Management.Instrumentation;

    public partial class BackupFiles : Form {
        /// <summary>
        /// Reads the first active FeePost row that matches searchString and inserts a copy attached
        /// to newBillID. The copy gets a new Number, BillRemindID '-1', BillFee 'False' and the
        /// current time as both created and modified stamps. searchString is appended directly
        /// after the Active filter, so it must be empty or begin with " AND ...". When no row
        /// matches, the method returns without inserting anything.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID) {
            SqlConnection cn = new SqlConnection();
            string strSQL;

            SqlDataReader myReader;

            cn = ConnectToDatabase(databaseConnection2);

            string strOrderFeeID = "";
            string strTemplateFeeID = "";
            string strInvoiceFee = "";
            string strInvoiceVatText = "";
            string strInvoiceVatPercent = "";
            string strInvoiceDescription = "";

            // This runs before the lookup, so it is called even when no row matches and nothing is
            // copied.
            string strNewInvoicePostNumber = GetNewPostNumber();

            string billDate = "";
            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                strSQL = "";
                strSQL = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                // The SQL has no {0} item, so String.Format returns it unchanged as long as
                // searchString contains no curly braces, which Format would treat as format items.
                myCommand.CommandText = String.Format(strSQL, this.Name);
                cn.Open();
                myReader = myCommand.ExecuteReader();
                // Only the first row the reader returns is used, even if searchString matches
                // several.
                if (myReader.HasRows) {
                    myReader.Read();
                    strOrderFeeID = myReader["OrderFeeID"].ToString();
                    strTemplateFeeID = myReader["TemplateFeeID"].ToString();
                    strInvoiceFee = myReader["Price"].ToString();
                    strInvoiceVatText = myReader["VatText"].ToString();
                    strInvoiceVatPercent = myReader["VatPercent"].ToString();
                    strInvoiceDescription = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                } else
                    return;
            } catch (SqlException se) {
                SqlExceptionError(se);
                return;
            } finally {
                // The finally block also runs on the early return in the else branch, so the
                // connection is closed before the insert reopens it.
                cn.Close();
            }

            // One timestamp is taken so DateCreated and DateModified of the copy hold the same
            // value.
            DateTime dateTimeNow = DateTime.Now;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                strSQL = "";
                // The flag columns are literals in the SQL text; the copied values and the user
                // name are bound as parameters.
                strSQL = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                     "True" + "', " +
                     "@BillID, '" +
                     "-1" + "', " +
                     "@OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" +
                     "False" + "', " +
                     "@BillDate, '" +
                     ConvertToSqlDateTime(dateTimeNow) + "', '" +
                     ConvertToSqlDateTime(dateTimeNow) + "', " +
                     "@UserCreated, @UserModified)";

                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderFeeID", strOrderFeeID);
                myCommand.Parameters.AddWithValue("@TemplateFeeID", strTemplateFeeID);
                myCommand.Parameters.AddWithValue("@Number", strNewInvoicePostNumber ?? "");
                // Values read through ToString follow the current culture, so a price read as
                // "12,50" is sent as "12.50"; VatPercent gets the same treatment below.
                myCommand.Parameters.AddWithValue("@Price", strInvoiceFee.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", strInvoiceVatText);
                myCommand.Parameters.AddWithValue("@VatPercent", strInvoiceVatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", strInvoiceDescription);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();
                // The INSERT runs when the command executes; no result is read from the reader.
                SqlDataReader dataReader = myCommand.ExecuteReader();
            } catch (SqlException se) {
                SqlExceptionError(se);
            } finally {
                cn.Close();
            }
        }

        /// <summary>
        /// Sets every Stock row's Quantity to the negative of its linked OrderService.Amount
        /// wherever the two differ, and returns the number of rows changed. For example, Amount 5
        /// with Quantity 0 becomes Quantity -5. The next run skips that row because the values
        /// already agree. A single MultiUpdate log entry is written only when at least one row
        /// changed. A SQL error returns 0, the same value as when nothing needed syncing.
        /// </summary>
        private int SyncStockWithOrder() {
            SqlConnection cn = new SqlConnection();
            int returnValue = 0;

            cn = ConnectToDatabase(databaseConnection2);

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string strSQL = "";
                // The "!=" condition limits the update to rows that are out of step, so the
                // affected-row count reflects real changes rather than all linked rows.
                strSQL = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @UserModified  FROM Stock, OrderService WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();
                returnValue = myCommand.ExecuteNonQuery();
            } catch (SqlException se) {
                SqlExceptionError(se);
                return 0;
            } finally {
                cn.Close();
            }

            if (returnValue > 0)
                InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");

            return returnValue;
        }

        /// <summary>
        /// Counts the active rows in a table whose key column is the table name plus "ID". For
        /// example, "Customer" gives COUNT([CustomerID]) FROM [Customer]. Returns -1 on a SQL error
        /// and 0 when the count is empty or unread.
        /// </summary>
        private long GetNumberOfActiveRows(string table) {
            SqlConnection cn = new SqlConnection();
            SqlDataReader myReader;
            cn = ConnectToDatabase(databaseConnection2);
            string strSQL;
            long returnValue = 0;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                strSQL = "";
                // Doubling every "]" keeps the name inside the bracket quoting, and a null table
                // becomes an empty name.
                string quotedTable = (table ?? "").Replace("]", "]]");
                strSQL = "SELECT COUNT ([" + quotedTable + "ID]) AS 'COUNT' FROM [" + quotedTable + "] WHERE Active = 'True'";

                myCommand.CommandText = String.Format(strSQL, this.Name);

                cn.Open();
                myReader = myCommand.ExecuteReader();
                if (myReader.HasRows) {
                    myReader.Read();
                    // COUNT always yields one row, so an empty table still reaches this line and
                    // returns 0.
                    returnValue = Convert.ToInt64(myReader["COUNT"].ToString());
                }
            } catch (SqlException se) {
                SqlExceptionError(se);
                return -1;
            } finally {
                cn.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Stores a file in two steps. First the raw bytes are inserted into FileTable and the new
        /// identity is read back; then that row is updated with its owner, table link, file name,
        /// extension and audit fields. Returns the new FileTableID as text, or "" when the path is
        /// not a file or a SQL step fails. fileNameOnly must not be null because Trim is called on
        /// it; when blank, the name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly) {
            if (fileNameOnly.Trim() == "")
                fileNameOnly = Path.GetFileName(fullPath);

            // A directory and a missing path get different messages. The text follows
            // selectedLanguage, with the final else branch as the fallback for any other language
            // code.
            if (!File.Exists(fullPath)) {
                string str;
                if (System.IO.Directory.Exists(fullPath)) {
                    if (selectedLanguage == "en") {
                        str = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                    } else if (selectedLanguage == "no") {
                        str = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                    } else if (selectedLanguage == "de") {
                        str = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                    } else if (selectedLanguage == "fi") {
                        str = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                    } else {
                        str = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                    }
                    System.Windows.Forms.MessageBox.Show(str, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return "";
                } else {
                    if (selectedLanguage == "en") {
                        str = "'" + fullPath + "' is an invalid file.";
                    } else if (selectedLanguage == "no") {
                        str = "'" + fullPath + "' er en ugyldig fil.";
                    } else if (selectedLanguage == "de") {
                        str = "'" + fullPath + "' er en ugyldig fil.";
                    } else if (selectedLanguage == "fi") {
                        str = "'" + fullPath + "' on virheellinen tiedosto.";
                    } else {
                        str = "'" + fullPath + "' är en ogiltig fil.";
                    }
                    System.Windows.Forms.MessageBox.Show(str, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return "";
                }
            }

            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);
            string strSQL;
            string returnValue = "";
            databaseConnection2.ConnectTimeOut = 0;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                strSQL = "";
                // The batch inserts only the blob and returns @@identity in the same round trip,
                // so the new key is known for the metadata update.
                strSQL = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";

                myCommand.CommandText = strSQL;
                // Size -1 maps to varbinary(max); the whole file is read into memory before
                // sending.
                myCommand.Parameters.Add("@FileBinary", System.Data.SqlDbType.VarBinary, -1).Value = System.IO.File.ReadAllBytes(fullPath);

                cn.Open();

                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows) {
                    myReader.Read();
                    returnValue = myReader["IdentityNo"].ToString();
                }
            } catch (SqlException se) {
                SqlExceptionError(se);
                return "";
            } finally {
                cn.Close();
            }

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                DateTime dateTimeNow = DateTime.Now;

                strSQL = "";
                // FileName and FileExtension go through ProperSqlString with lengths 100 and 9
                // instead of parameters. The extension keeps its dot, so "report.pdf" stores
                // ".pdf".
                strSQL = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = '" + ProperSqlString(fileNameOnly, 100) + "', FileExtension = '" + ProperSqlString(Path.GetExtension(fileNameOnly), 9) + "', Comment = '" + "" + "', DateCreated = '" + ConvertToSqlDateTime(dateTimeNow) + "', DateModified = '" + ConvertToSqlDateTime(dateTimeNow) + "', UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableId ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                // This is the identity read by the first step; it links the update to the row just
                // inserted.
                myCommand.Parameters.AddWithValue("@FileTableID", returnValue);

                cn.Open();

                int mySqlResult = myCommand.ExecuteNonQuery();
            } catch (SqlException se) {
                SqlExceptionError(se);
                return "";
            } finally {
                cn.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Convenience overload: passes an empty name so the file name is taken from fullPath.
        /// </summary>
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath) {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        /// <summary>
        /// Finds an active FileTable row by file name and writes its blob to fileName on disk,
        /// returning whether the file was written. The CustomerID filter is added only when
        /// customerID is not "". The table filter is added only when both tableName and tableID are
        /// non-empty. Parameters are bound whether or not their filter is in the SQL text. Only the
        /// name part of fileName is matched, while the full path is where the file is saved.
        /// </summary>
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName) {
            bool returnValue = true;
            string strSqlCustomerId = "";
            string strSqlTableParameters = "";
            string strSQL;

            if (customerID != "")
                strSqlCustomerId = " AND CustomerID = @CustomerID";

            if (tableName != "" && tableID != "")
                strSqlTableParameters = " AND TableName = @TableName AND TableID = @TableID";

            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);
            byte[] byteArray = null;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                strSQL = "";
                strSQL = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + strSqlCustomerId +  strSqlTableParameters + " AND FileName = @FileName";

                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Path.GetFileName strips any folders, so "C:\\out\\a.pdf" is matched as "a.pdf".
                myCommand.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");

                cn.Open();

                SqlDataReader myReader = myCommand.ExecuteReader();

                // With several matching rows, only the first returned is used.
                if (myReader.HasRows) {
                    myReader.Read();
                    byteArray = (byte[])myReader["FileBinary"];
                }
            } catch (SqlException se) {
                SqlExceptionError(se);
                byteArray = null;
                return false;
            } finally {
                cn.Close();
            }

            // returnValue is always true here, so the result equals the save result; no match
            // leaves byteArray null and yields false.
            if (SaveFileFromByteArray(byteArray, fileName) != returnValue) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Same lookup without the customer filter.
        /// </summary>
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName) {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        /// <summary>
        /// Fetches a blob by FileTableID and writes it to fileName. When no row exists, an error
        /// entry is logged and the method returns false, because the save step gets a null array.
        /// </summary>
        private bool SelectFileFromDatabase(string id, string fileName) {
            bool returnValue = true;

            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);
            byte[] byteArray = null;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string strSQL = "";
                strSQL = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@FileTableID", id ?? "");

                cn.Open();

                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows) {
                    myReader.Read();
                    byteArray = (byte[])myReader["FileBinary"];
                } else {
                    DateTime exceptionTimestamp = DateTime.Now;
                    SaveErrorLogEntry(exceptionTimestamp, "Could not select FileBinary from database.", "Error entry.");
                }
            } catch (SqlException se) {
                SqlExceptionError(se);
                byteArray = null;
                return false;
            } finally {
                cn.Close();
            }

            if (SaveFileFromByteArray(byteArray, fileName) != returnValue) {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Writes the bytes to fileName, creating the file or overwriting an existing one. A null
        /// array returns false without touching the disk. Any exception while writing is logged and
        /// returns false.
        /// </summary>
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName) {
            if (byteArray != null) {
                try {
                    // FileMode.Create truncates an existing file, so the saved content fully
                    // replaces it.
                    FileStream fs = new FileStream(fileName, System.IO.FileMode.Create);

                    fs.Write(byteArray, 0, byteArray.Length);
                    fs.Close();
                } catch (Exception e) {
                    DateTime exceptionTimestamp = DateTime.Now;
                    SaveErrorLogEntry(exceptionTimestamp, "Could not create the file fetched from database.", e.Message);
                    return false;
                }
                return true;
            } else
                return false;
        }

        /// <summary>
        /// Replaces each %TOKEN% placeholder with a part of dateTime formatted by the current
        /// culture. Every token ends with "%", so "%DATE%" cannot match inside "%DATETIME%" and the
        /// order of replacements does not change the result. Month, year and day of year are plain
        /// numbers without padding, so March gives "3" for %MONTH%. The NOW and non-NOW tokens
        /// produce identical values.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime) {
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
            // Month and day names come from the current culture, so the same date expands to
            // different words under different regional settings.
            System.Globalization.DateTimeFormatInfo df = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", df.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", df.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", df.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", df.GetAbbreviatedDayName(dateTime.DayOfWeek));

            return text;
        }

        /// <summary>
        /// Uses the local current time for all tokens.
        /// </summary>
        private string ReplaceWithCommonDateStrings(string text) {
            DateTime dateTime = DateTime.Now;
            return ReplaceWithCommonDateStrings(text, dateTime);
        }

        /// <summary>
        /// Inserts an active FileLink row for a path, tied to a table row and customer, and returns
        /// the new identity as text. An empty path returns "" with no database call. A null path
        /// passes that check and is stored as "".
        /// </summary>
        private string AddFileLink(string tableName, string tableID, string customerID, string path) {
            if (path == "")
                return "";

            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);
            string strSQL;
            string returnValue = "";

            DateTime dateTimeNow;

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;
                
                dateTimeNow = DateTime.Now;

                strSQL = "";
                strSQL = "INSERT INTO [FileLink] ([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                     "True" + "', " +
                     "@CustomerID, @TableName, @TableID, @Path, '" +
                     "" + "', '" +
                     ConvertToSqlDateTime(dateTimeNow) + "', '" +
                     ConvertToSqlDateTime(dateTimeNow) + "', " +
                     "@UserCreated, @UserModified); select @@identity as IdentityNo";

                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myCommand.Parameters.AddWithValue("@Path", path ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                cn.Open();

                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows) {
                    myReader.Read();
                    // If the batch returns no row, the method returns "" as it does on error.
                    returnValue = myReader["IdentityNo"].ToString();
                }
            } catch (SqlException se) {
                SqlExceptionError(se);
                return "";
            } finally {
                cn.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Maps a display name back to its table name through mainDatabaseTable, checking the
        /// text-document name first. The first entry with a matching ShowName wins. Returns "" for
        /// empty input and "?" when nothing matches.
        /// </summary>
        private string GetDatabaseTableFromName(string name) {
            if (name == "")
                return "";

            if (name == strStandard_TextDocument)
                return "TextDocument";

            for (int i = 0; i < mainDatabaseTable.Length; i++) {
                if (mainDatabaseTable[i].ShowName == name)
                    return mainDatabaseTable[i].Name;
            }
            return "?";
        }

        /// <summary>
        /// The inverse of GetDatabaseTableFromName: table name to display name, with the same ""
        /// and "?" results.
        /// </summary>
        private string GetNameForDatabaseTable(string table) {
            if (table == "")
                return "";

            if (table == "TextDocument")
                return strStandard_TextDocument;

            for (int i = 0; i < mainDatabaseTable.Length; i++) {
                if (mainDatabaseTable[i].Name == table)
                    return mainDatabaseTable[i].ShowName;
            }
            return "?";
        }

        /// <summary>
        /// Runs a SQL Server backup to fileName and records it in BackupLog. With format set,
        /// existing log rows for the file are deactivated first; otherwise the next position on the
        /// file is computed. The options then choose FORMAT or DIFFERENTIAL, and a full backup
        /// flags earlier differential log rows as Deactivated. After the BACKUP statement runs, a
        /// log row is added unless manualFile is set. Any SQL error stops all later steps.
        /// </summary>
        private void BackupDatabase(string databaseName, string name, string fileName, bool format, bool differential, bool manualFile, bool copyOnly, Int16 retainDays) {
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);

            // The login's default database is looked up only for a SQL login with a user name, not
            // for Windows authentication.
            if (databaseName == "" && databaseConnection2.Username != "" && databaseConnection2.WindowsAuthentication == false)
                databaseName = GetDefaultDatabase();
            
            if (format == true) {
                try {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = cn;
                    myCommand.CommandType = System.Data.CommandType.Text;

                    string strSQL = "";
                    strSQL = "UPDATE BackupLog SET Active = 'False'  WHERE FileName = @FileName";
                    myCommand.CommandText = String.Format(strSQL, this.Name);
                    myCommand.Parameters.AddWithValue("@FileName", fileName ?? "");

                    cn.Open();
                    int intReturn = myCommand.ExecuteNonQuery();
                } catch (SqlException se) {
                    SqlExceptionError(se);
                    return;
                } finally {
                    cn.Close();
                }
            }

            // Example: active positions 1 to 3 on the file give MAX 3, so newPosition is 4. With
            // no active rows, MAX returns NULL, ToString gives "", and the swallowed
            // FormatException leaves newPosition at 1.
            int newPosition = 1;
            if (format == false) {
                try {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = cn;
                    myCommand.CommandType = System.Data.CommandType.Text;

                    string strSQL = "";
                    strSQL = "SELECT MAX (Position) AS 'MaxValue' FROM BackupLog WHERE Active = 'True' AND FileName = @FileName";

                    myCommand.CommandText = String.Format(strSQL, this.Name);
                    myCommand.Parameters.AddWithValue("@FileName", fileName ?? "");

                    cn.Open();

                    SqlDataReader myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows) {
                        myReader.Read();
                        try {
                            newPosition = Convert.ToInt32(myReader["MaxValue"].ToString());
                            newPosition++;
                        } catch (Exception e) { }
                    }
                } catch (SqlException se) {
                    SqlExceptionError(se);
                    return;
                } finally {
                    cn.Close();
                }
            }

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                string strOptions = "";
                // Position 1 means no active backup is logged on this file, so the media is
                // initialized with FORMAT. A differential cannot be the first backup, so it is
                // turned into a full backup.
                if (format == true || newPosition == 1) {
                    strOptions = "FORMAT,";
                    differential = false;
                } else if (differential == true) {
                    strOptions = "DIFFERENTIAL,";
                }

                // A new full backup becomes the base for later differentials, so differential rows
                // (Type 1) logged before it are marked Deactivated.
                if (differential == false) {
                    try {
                        SqlCommand myCommand3 = new SqlCommand();
                        myCommand3.Connection = cn;
                        myCommand3.CommandType = System.Data.CommandType.Text;

                        string strSQL3 = "";
                        strSQL3 = "UPDATE BackupLog SET Deactivated = 'True' WHERE Active = 'True' AND Deactivated = 'False' AND Type = '1' AND FileName = @FileName";
                        myCommand3.CommandText = String.Format(strSQL3, this.Name);
                        myCommand3.Parameters.AddWithValue("@FileName", fileName ?? "");

                        cn.Open();
                        int myReturn3 = myCommand3.ExecuteNonQuery();
                    } catch (SqlException se) {
                        SqlExceptionError(se);
                        return;
                    } finally {
                        cn.Close();
                    }
                }

                // Each option ends with a comma so it can sit before MEDIANAME. For example,
                // format with 7 retain days and copyOnly gives "FORMAT,RETAINDAYS = 7,COPY_ONLY,".
                if (retainDays > 0)
                    strOptions = strOptions + "RETAINDAYS = " + retainDays + ",";

                // COPY_ONLY keeps the backup out of the normal backup sequence, so it does not
                // change the differential base; manual files always get it.
                if (copyOnly == true || manualFile == true)
                    strOptions = strOptions + "COPY_ONLY,";

                string strSQL2 = "";
                // Database name, target file and backup name are bound as parameters; only the
                // option list is concatenated.
                strSQL2 = " BACKUP DATABASE @DatabaseName TO DISK = @FileName WITH " + strOptions + " MEDIANAME = 'EconExact', NAME = @Name;";
                
                myCommand.CommandText = String.Format(strSQL2, this.Name);
                myCommand.Parameters.AddWithValue("@DatabaseName", databaseName ?? "");
                myCommand.Parameters.AddWithValue("@FileName", fileName ?? "");
                myCommand.Parameters.AddWithValue("@Name", name ?? "");

                cn.Open();
                int backupDone = myCommand.ExecuteNonQuery();
            } catch (SqlException se) {
                SqlExceptionError(se);
                return;
            } finally {
                cn.Close();
            }

            // Type 0 is a full backup and 1 a differential; the deactivation step above filters on
            // this value.
            Int16 typeNumber;
            if (differential == true)
                typeNumber = Convert.ToInt16(1);
            else
                typeNumber = Convert.ToInt16(0);

            // Manual backups are not logged, so they never affect the Position numbering or the
            // deactivation of differentials.
            if (manualFile == false) {
                try {
                    SqlCommand myCommand2 = new SqlCommand();
                    myCommand2.Connection = cn;
                    myCommand2.CommandType = System.Data.CommandType.Text;

                    DateTime dateTimeNow = DateTime.Now;

                    string strSQL2 = "";
                    strSQL2 = "INSERT INTO [BackupLog] ([Active],[FileName],[Position],[Type],[Name],[Deactivated],[DateCreated],[UserCreated]) VALUES('" +
                         "True" + "', " +
                         "@FileName, @Position, @Type, @Name, '" +
                         "False" + "', '" +
                         ConvertToSqlDateTime(dateTimeNow) + "', " +
                         "@UserCreated); select @@identity as IdentityNo";

                    myCommand2.CommandText = String.Format(strSQL2, this.Name);
                    myCommand2.Parameters.AddWithValue("@FileName", fileName ?? "");
                    // The position stored here is the one the next call reads through
                    // MAX(Position) to continue the sequence.
                    myCommand2.Parameters.AddWithValue("@Position", newPosition.ToString());
                    myCommand2.Parameters.AddWithValue("@Type", typeNumber.ToString());
                    myCommand2.Parameters.AddWithValue("@Name", name ?? "");
                    myCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                    cn.Open();

                    SqlDataReader myReader2 = myCommand2.ExecuteReader();

                    if (myReader2.HasRows) {
                        myReader2.Read();
                    }

                } catch (SqlException se) {
                    SqlExceptionError(se);
                    return;
                } finally {
                    cn.Close();
                }
            }
        }

        /// <summary>
        /// Reads the default database of the login named in databaseConnection2.Username from
        /// sys.server_principals. Returns "" when no row is found or a SQL error occurs, so
        /// BackupDatabase then passes an empty database name.
        /// </summary>
        private string GetDefaultDatabase() {
            SqlConnection cn = new SqlConnection();
            cn = ConnectToDatabase(databaseConnection2);
            string strSQL;
            string returnValue = "";

            try {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = cn;
                myCommand.CommandType = System.Data.CommandType.Text;

                strSQL = "";
                strSQL = "SELECT default_database_name FROM sys.server_principals WHERE name = @Username";
                myCommand.CommandText = String.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@Username", databaseConnection2.Username ?? "");

                cn.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();

                if (myReader.HasRows) {
                    myReader.Read();
                    returnValue = myReader["default_database_name"].ToString();
                }
            } catch (SqlException se) {
                SqlExceptionError(se);
            } finally {
                cn.Close();
            }
            return returnValue;
        }
    }
}
