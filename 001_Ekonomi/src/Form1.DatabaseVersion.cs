/*
 * Keeps the SQL Server schema in step with the program and handles a few form events.
 * CheckDatabaseVersion reads the highest active number in DatabaseVersion. It then runs every
 * numbered upgrade block above that number, in ascending order, through AddColumnToDatabase,
 * AddTableToDatabase or inline ALTER statements, and finally records the latest version. All
 * database methods share one connection pattern: get a connection from ConnectToDatabase, open it
 * just before a command, and close it in finally so the next step can open it again. A background
 * worker fills the nistDate field from time servers, and the other handlers open the manual, gate
 * a menu item by licence type and load customer tabs on first view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class Form1 : Form
    {

        #region Check Time
        /// <summary>
        /// Asks the servers in list order and keeps the first answer; the later names are only
        /// tried when the earlier ones return null.
        /// </summary>
        private void backgroundWorkerCheckDates_DoWork(object sender, DoWorkEventArgs e)
        {
            // The array is scanned front to back. A name listed twice is only queried a second
            // time if every entry before it returned null.
            string[] nistServers = new string[] {
                "0.se.pool.ntp.org",
                "nist1-ny.ustiming.org",
                "time-a.nist.gov",
                "nist1-chi.ustiming.org",
                "nist1-chi.ustiming.org",
                "time.nist.gov",
                "ntp-nist.ldsbc.edu",
                "nist1-la.ustiming.org",
                "ntp-nist.ldsbc.edu",
                ""
            };
            for (int i = 0; i < nistServers.Length; i++)
            {
                // Each entry is read by index, so the order of the array decides which server
                // answers first.
                string nistServer = nistServers[i];
                // Empty entries are skipped, so the trailing empty string is never queried.
                if (nistServer == "") continue;
                // Get the time
                var result = CheckNistServer(nistServer);
                // A null result sends the loop on to the next name. The first non-null value ends
                // the search.
                if (result != null)
                {
                    // nistDate is written on the worker thread. If every server returns null, the
                    // loop ends without assigning it, and nistDate keeps whatever value it held
                    // before the worker ran.
                    nistDate = result;
                    break;
                }
            }
        }

        private void backgroundWorkerCheckDates_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }
        #endregion

        #region Manual

        /// <summary>
        /// Opens the manual with whatever program Windows associates with .mht files;
        /// resourcesDirectory must end in a path separator for the name to join correctly.
        /// </summary>
        private void toolStripMenuItemManual_Click(object sender, EventArgs e)
        {
            try
            {
                // The .mht file is handed to the Windows shell, so errors raised by the shell
                // arrive as a Win32Exception. The empty second argument passes no command-line
                // arguments.
                Process.Start(resourcesDirectory + "EconExact Manual.mht", "");
            }
            catch (System.IO.FileNotFoundException fileNotFoundException)
            {
                // Each catch takes the time at the moment of failure, writes the log entry first,
                // and only then shows the modal message box.
                DateTime errorTime = System.DateTime.Now;
                SaveErrorLogEntry(errorTime, "Could not find the file for the manual.", fileNotFoundException.Message);
                MessageBox.Show("Could not find the file for the manual.", strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (System.ComponentModel.Win32Exception win32Exception)
            {
                DateTime errorTime = System.DateTime.Now;
                // The log gets a short fixed text, but the message box below also shows the
                // shell's own message text.
                SaveErrorLogEntry(errorTime, "Could not open the file for the manual.", win32Exception.Message);
                MessageBox.Show("Could not open the file for the manual:" + "\r\n" + "\r\n" + win32Exception.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                // This catch takes every remaining exception type, so no exception from opening
                // the manual leaves the click handler.
                DateTime errorTime = System.DateTime.Now;
                SaveErrorLogEntry(errorTime, "An error occured while opening the manual file.", exception.Message);
                MessageBox.Show("An error occured while opening the manual file" + ":" + "\r\n" + "\r\n" + exception.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion


        /// <summary>
        /// Adds a column, fills existing rows with a default, then optionally forbids NULL. Returns
        /// false at the first SqlException other than an existing column, which has already been
        /// reported through SqlExceptionError; earlier steps stay applied.
        /// </summary>
        private bool AddColumnToDatabase(string table, string columnName, string dataType, string defaultValue, bool allowNull)
        {
            // All three steps below use the connection returned by ConnectToDatabase. Each step
            // opens it just before executing and closes it in its own finally.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            string sqlCommand;
            try
            {
                SqlCommand newAddColumn = new SqlCommand();
                newAddColumn.Connection = sqlConnection;
                newAddColumn.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";
                // Example: table "Vat", columnName "ROT" and dataType "[bit]" give ALTER TABLE Vat
                // ADD ROT [bit]. The column starts out nullable, so the table's existing rows can
                // receive it before they hold any value.
                sqlCommand = "ALTER TABLE " + table + " ADD " + columnName + " " + dataType;
                newAddColumn.CommandText = String.Format(sqlCommand, this.Name);
                // The connection is opened right before execution. The finally below closes it
                // again, so the UPDATE step's Open call does not find it already open.
                sqlConnection.Open();
                int changedRows = newAddColumn.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                // 2705: the column was added by an earlier run that stopped before its version was
                // recorded, so only the default and NOT NULL steps below are run again.
                if (sqlException.Number != 2705)
                {
                    // Any other error is reported and ends the method at once, so neither the
                    // UPDATE nor the NOT NULL step runs for this column.
                    SqlExceptionError(sqlException);
                    return false;
                }
            }
            finally
            {
                // Runs after success, after the tolerated 2705 case and before the early return
                // above, so the connection is always closed before the next step.
                sqlConnection.Close();
            }

            try
            {
                // The second step reuses the same connection object, which the finally above has
                // just closed.
                SqlCommand setDefaultValue = new SqlCommand();
                setDefaultValue.Connection = sqlConnection;
                setDefaultValue.CommandType = System.Data.CommandType.Text;
                sqlCommand = "";
                // Only rows still NULL get the default, so rerunning this step leaves values
                // already set by users alone.
                sqlCommand = "UPDATE " + table + " SET " + columnName + " = @defaultValue WHERE " + columnName + " IS NULL";
                setDefaultValue.CommandText = String.Format(sqlCommand, this.Name);
                // The default travels as a string parameter and SQL Server converts it to the
                // column type, so "-1" becomes a bigint and "False" or "True" becomes a bit.
                setDefaultValue.Parameters.AddWithValue("@defaultValue", defaultValue ?? "");
                // Opened again after the parameter is attached, and closed in the finally below.
                sqlConnection.Open();
                int changedRows = setDefaultValue.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                // A failure here leaves the column added but possibly still holding NULLs. A later
                // run passes the ADD step through the 2705 case and retries this update.
                SqlExceptionError(sqlException);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }

            // NOT NULL can only be applied after every existing row has a value, which is why this
            // step comes last of the three.
            if (allowNull == false)
            {
                try
                {
                    SqlCommand setAllowNull = new SqlCommand();
                    setAllowNull.Connection = sqlConnection;
                    setAllowNull.CommandType = System.Data.CommandType.Text;
                    sqlCommand = "";
                    // ALTER COLUMN needs the full type, so the same dataType is restated and only
                    // the nullability changes. Example: [nvarchar](100) becomes [nvarchar](100)
                    // NOT NULL.
                    sqlCommand = "ALTER TABLE " + table + " ALTER COLUMN " + columnName + " " + dataType + " NOT NULL";
                    setAllowNull.CommandText = String.Format(sqlCommand, this.Name);
                    sqlConnection.Open();
                    int changedRows = setAllowNull.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    // A failure here leaves the column added and filled but nullable. A later run
                    // repeats all three steps, with the ADD tolerated through 2705.
                    SqlExceptionError(sqlException);
                    return false;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            // True means every requested step either ran now or was already in place from an
            // earlier run.
            return true;
        }
        /// <summary>
        /// Shorthand overload: columns added through it are always made NOT NULL.
        /// </summary>
        private bool AddColumnToDatabase(string table, string columnName, string dataType, string defaultValue)
        {
            // Callers that need a nullable column use the five-argument form with true instead, as
            // the FileTable columns in version 114 do.
            return AddColumnToDatabase(table, columnName, dataType, defaultValue, false);
        }

        /// <summary>
        /// Creates a table with an identity key named after the table plus "ID" and a NOT NULL
        /// Active bit ahead of the given columns. Returns false if the arrays differ in length or
        /// are empty, or on an SqlException other than an existing table.
        /// </summary>
        private bool AddTableToDatabase(string table, string[] columnName, string[] dataType)
        {
            // This check runs before any connection is made. A mismatched or empty pair leaves the
            // database untouched and returns false without any SqlExceptionError report.
            if (columnName.Length != dataType.Length || columnName.Length < 1) return false;

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand newCreateTable = new SqlCommand();
                newCreateTable.Connection = sqlConnection;
                newCreateTable.CommandType = System.Data.CommandType.Text;
                string sqlCommand = "";
                // Example: table "Command" gives CREATE TABLE [Command]([CommandID] [bigint]
                // IDENTITY(1,1) NOT NULL,[Active] [bit] NOT NULL, and the loop then appends each
                // column with its own trailing comma.
                sqlCommand = "SET ANSI_NULLS ON;SET QUOTED_IDENTIFIER ON;CREATE TABLE [" + table + "](" + "[" + table + "ID] [bigint] IDENTITY(1,1) NOT NULL," + "[Active] [bit] NOT NULL,";
                for (int i = 0; i < columnName.Length; i++)
                {
                    // Pairs where either the name or the type is empty are skipped, so an array
                    // slot left unset in the caller would fail here on a null comparison only if
                    // both checks pass; an empty string just drops the column.
                    if (columnName[i] != "" && dataType[i] != "")
                    {
                        // Every supplied column is NOT NULL, so inserts into these tables must
                        // give a value for each one.
                        sqlCommand = sqlCommand + "[" + columnName[i] + "] " + dataType[i] + " NOT NULL,";
                    }
                }
                // The trailing comma left by the last column separates it from this clause. The
                // clause makes the identity column a clustered primary key named PK_ plus the
                // table name.
                sqlCommand = sqlCommand
                    + "CONSTRAINT [PK_" + table + "] PRIMARY KEY CLUSTERED (" + "[" + table + "ID] ASC)WITH" +
                    " (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, " +
                    "ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]) ON [PRIMARY];";
                newCreateTable.CommandText = String.Format(sqlCommand, this.Name);
                sqlConnection.Open();
                // The whole CREATE TABLE runs as one batch, together with the two SET statements
                // before it.
                int changedRows = newCreateTable.ExecuteNonQuery();
            }
            catch (SqlException sqlException)
            {
                // 2714: the table was made by an earlier run that stopped before its version was
                // recorded.
                if (sqlException.Number != 2714)
                {
                    // Any other error is reported and returns false, so the calling upgrade block
                    // stops with its error code.
                    SqlExceptionError(sqlException);
                    return false;
                }
            }
            finally
            {
                // Closes the connection on every path. That includes the tolerated 2714 case,
                // which then returns true just as if the table had just been created.
                sqlConnection.Close();
            }
            return true;
        }

        /// <summary>
        /// Returns "OK" when the schema is current, "OUTDATED" when the database is newer than this
        /// program knows, "UPDATED" after running the upgrade steps, or an "ERROR" code when a step
        /// fails.
        /// </summary>
        private string CheckDatabaseVersion()
        {
            // This connection serves the version query, the inline ALTER steps and the final
            // insert. The helper methods fetch their own connections.
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            // Stays 0 when the table is empty or MAX returns NULL, since the conversion of an
            // empty string throws and is swallowed; a fresh database therefore runs every step
            // below.
            int databaseVersion = 0;
            try
            {
                SqlCommand sqlFindMaxVersion = new SqlCommand();
                sqlFindMaxVersion.Connection = sqlConnection;
                sqlFindMaxVersion.CommandType = System.Data.CommandType.Text;
                string sqlCommand = "";
                // Only rows with Active set are counted, so rows with Active false never raise the
                // version this method sees.
                sqlCommand = "" +
                    "SELECT " +
                    " MAX (Version) as MaxValue " +
                    "FROM " +
                    "DatabaseVersion " +
                    "WHERE " +
                    "Active = 'True'";
                sqlFindMaxVersion.CommandText = String.Format(sqlCommand, this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlFindMaxVersion.ExecuteReader();
                // An aggregate query returns one row even from an empty table, so HasRows holds.
                // The NULL case is then handled by the conversion below.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    try
                    {
                        // The value goes through its string form. For example, a stored 110
                        // becomes "110" and then 110, while a NULL becomes an empty string and
                        // leaves databaseVersion at 0.
                        databaseVersion = Convert.ToInt32(sqlDataReader["MaxValue"].ToString());
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // A failed version read stops before any upgrade, so no step runs against a
                // database whose version could not be read.
                return "ERROR1";
            }
            finally
            {
                // Closing the connection also ends the reader left open above, so the connection
                // can be opened again for the inline steps.
                sqlConnection.Close();
            }
            // Raise this together with adding a new "if (databaseVersion < N)" block; the final
            // insert records this number, so a step numbered above it would never be recorded as
            // done.
            const int latestVersion = 133;

            // A database already at 133 returns here, so neither the upgrade steps nor the final
            // insert run.
            if (databaseVersion == latestVersion) return "OK";
            // A newer schema is left untouched, so an old program cannot downgrade or rewrite it.
            if (databaseVersion > latestVersion) return "OUTDATED";


            // Each block runs only for databases older than its number, and blocks run in
            // ascending order, so a database at 110 runs only the steps from 111 upward. Later
            // steps may depend on columns or tables made by earlier ones.
            if (databaseVersion < 100)
            {
                // Existing OCRFile rows get "BG" in the new three-character Type column, after
                // which the column is made NOT NULL.
                if (!AddColumnToDatabase("OCRFile", "Type", "[nvarchar](3)", "BG")) return "ERROR100";
            }

            if (databaseVersion < 101)
            {
                // Text columns given "" end up NOT NULL, with an empty string in every existing
                // row.
                if (!AddColumnToDatabase("Company", "VatNumber", "[nvarchar](100)", "")) return "ERROR101";
                if (!AddColumnToDatabase("Company", "Domicile", "[nvarchar](100)", "")) return "ERROR101";
            }

            if (databaseVersion < 102)
            {
                // Existing Vat rows receive -1 in each of the three new account ID columns.
                if (!AddColumnToDatabase("Vat", "AccountID_Sale", "[bigint]", "-1")) return "ERROR102";
                if (!AddColumnToDatabase("Vat", "AccountID_Vat", "[bigint]", "-1")) return "ERROR102";
                if (!AddColumnToDatabase("Vat", "AccountID_SaleVatFree", "[bigint]", "-1")) return "ERROR102";
                if (!AddColumnToDatabase("Vat", "ROT", "[bit]", "")) return "ERROR102";
                if (!AddColumnToDatabase("Vat", "RUT", "[bit]", "")) return "ERROR102";
            }

            if (databaseVersion < 103)
            {
                if (!AddColumnToDatabase("Vat", "AccountID_SaleVatFreeEU", "[bigint]", "-1")) return "ERROR103";
                if (!AddColumnToDatabase("Vat", "AccountID_SaleVatFreeNotEU", "[bigint]", "-1")) return "ERROR103";

                if (!AddColumnToDatabase("Country", "EU", "[bit]", "")) return "ERROR103";
                if (!AddColumnToDatabase("Country", "Domicile", "[bit]", "")) return "ERROR103";
            }

            if (databaseVersion < 104)
            {
                // Existing agreements start with 0 in DaysBeforeBill.
                if (!AddColumnToDatabase("OrderAgreement", "DaysBeforeBill", "[smallint]", "0")) return "ERROR104";
            }

            if (databaseVersion < 105)
            {
                // Both new flags start as False for every existing credit bill.
                if (!AddColumnToDatabase("CreditBill", "SuspectedLoss", "[bit]", "False")) return "ERROR105";
                if (!AddColumnToDatabase("CreditBill", "ActualLoss", "[bit]", "False")) return "ERROR105";
            }

            if (databaseVersion < 106)
            {
                if (!AddColumnToDatabase("TemplateService", "Value", "[float]", "0")) return "ERROR106";
                if (!AddColumnToDatabase("TemplateService", "Supplier", "[nvarchar](100)", "")) return "ERROR106";
                if (!AddColumnToDatabase("TemplateService", "OrderPoint", "[float]", "0")) return "ERROR106";
                if (!AddColumnToDatabase("TemplateAgreement", "Supplier", "[nvarchar](100)", "")) return "ERROR106";

                // These twelve columns come on top of the key and Active columns that
                // AddTableToDatabase adds itself. dataType is sized from columnName, so the length
                // check in that method passes.
                string[] columnName = new string[12];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "TemplateServiceID"; dataType[0] = "[bigint]";
                columnName[1] = "OrderServiceID"; dataType[1] = "[bigint]";
                columnName[2] = "Quantity"; dataType[2] = "[float]";
                columnName[3] = "Supplier"; dataType[3] = "[nvarchar](100)";
                columnName[4] = "Description"; dataType[4] = "[nvarchar](100)";
                columnName[5] = "Date"; dataType[5] = "[date]";
                columnName[6] = "Terminated"; dataType[6] = "[bit]";
                columnName[7] = "Comment"; dataType[7] = "[nvarchar](2000)";
                columnName[8] = "DateCreated"; dataType[8] = "[datetime]";
                columnName[9] = "DateModified"; dataType[9] = "[datetime]";
                columnName[10] = "UserCreated"; dataType[10] = "[nvarchar](20)";
                columnName[11] = "UserModified"; dataType[11] = "[nvarchar](20)";
                // Every failure in this block, whether from a column or a table, returns the same
                // ERROR106 code.
                if (!AddTableToDatabase("Stock", columnName, dataType)) return "ERROR106";

                // Separate arrays are used because StockDescription has six columns, not twelve.
                string[] columnName1 = new string[6];
                string[] dataType1 = new string[columnName1.Length];
                columnName1[0] = "Text"; dataType1[0] = "[nvarchar](100)";
                columnName1[1] = "Comment"; dataType1[1] = "[nvarchar](100)";
                columnName1[2] = "DateCreated"; dataType1[2] = "[datetime]";
                columnName1[3] = "DateModified"; dataType1[3] = "[datetime]";
                columnName1[4] = "UserCreated"; dataType1[4] = "[nvarchar](20)";
                columnName1[5] = "UserModified"; dataType1[5] = "[nvarchar](20)";
                if (!AddTableToDatabase("StockDescription", columnName1, dataType1)) return "ERROR106";
            }

            if (databaseVersion < 107)
            {
                if (!AddColumnToDatabase("TemplateService", "Warehouse", "[nvarchar](100)", "")) return "ERROR107";
                if (!AddColumnToDatabase("TemplateService", "StockLocation", "[nvarchar](100)", "")) return "ERROR107";
            }

            if (databaseVersion < 108)
            {
                string[] columnName = new string[8];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "CompanyID"; dataType[0] = "[bigint]";
                columnName[1] = "Name"; dataType[1] = "[nvarchar](100)";
                columnName[2] = "Text"; dataType[2] = "[bit]";
                columnName[3] = "Rtf"; dataType[3] = "[bit]";
                columnName[4] = "DateCreated"; dataType[4] = "[datetime]";
                columnName[5] = "DateModified"; dataType[5] = "[datetime]";
                columnName[6] = "UserCreated"; dataType[6] = "[nvarchar](20)";
                columnName[7] = "UserModified"; dataType[7] = "[nvarchar](20)";
                // TextDocument gets its own identity key and Active column from
                // AddTableToDatabase, ahead of these eight columns.
                if (!AddTableToDatabase("TextDocument", columnName, dataType)) return "ERROR108";
            }

            if (databaseVersion < 109)
            {
                // 2 leading columns, 10 rows of 8 columns each, and 4 audit columns: 2 + 80 + 4 =
                // 86 slots, which the count loop fills exactly.
                string[] columnName = new string[2 + 10 * 8 + 4];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "CompanyID"; dataType[0] = "[bigint]";
                columnName[1] = "Name"; dataType[1] = "[nvarchar](100)";

                // count starts after the two leading columns and advances once per assignment. It
                // reaches 82 after the loop and 86 after the audit columns.
                int count = 2;
                // Runs for i = 1 to 10, so the column names end in 1 to 10, e.g. RowText1 to
                // RowText10.
                for (int i = 1; i < 11; i++)
                {
                    // For i = 3, this writes RowVisible3 at index 2 + 2 * 8 = 18, and the row ends
                    // with RowColorB3 at index 25.
                    columnName[count] = "RowVisible" + i; dataType[count] = "[bit]"; count++;
                    columnName[count] = "RowText" + i; dataType[count] = "[nvarchar](200)"; count++;
                    columnName[count] = "RowFont" + i; dataType[count] = "[nvarchar](200)"; count++;
                    columnName[count] = "RowTextPosition" + i; dataType[count] = "[tinyint]"; count++;
                    columnName[count] = "RowColorA" + i; dataType[count] = "[smallint]"; count++;
                    columnName[count] = "RowColorR" + i; dataType[count] = "[smallint]"; count++;
                    columnName[count] = "RowColorG" + i; dataType[count] = "[smallint]"; count++;
                    columnName[count] = "RowColorB" + i; dataType[count] = "[smallint]"; count++;
                }

                // These fill indices 82 to 85, the last four slots. One more assignment would
                // throw IndexOutOfRangeException.
                columnName[count] = "DateCreated"; dataType[count] = "[datetime]"; count++;
                columnName[count] = "DateModified"; dataType[count] = "[datetime]"; count++;
                columnName[count] = "UserCreated"; dataType[count] = "[nvarchar](20)"; count++;
                columnName[count] = "UserModified"; dataType[count] = "[nvarchar](20)"; count++;

                if (!AddTableToDatabase("PrintLabel", columnName, dataType)) return "ERROR109";
            }

            if (databaseVersion < 110)
            {
                string[] columnName = new string[8];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "TableName"; dataType[0] = "[nvarchar](40)";
                columnName[1] = "Text"; dataType[1] = "[nvarchar](100)";
                columnName[2] = "Count"; dataType[2] = "[int]";
                // SearchString holds binary data of any length, unlike the fixed-width text
                // columns around it.
                columnName[3] = "SearchString"; dataType[3] = "[varbinary](MAX)";
                columnName[4] = "DateCreated"; dataType[4] = "[datetime]";
                columnName[5] = "DateModified"; dataType[5] = "[datetime]";
                columnName[6] = "UserCreated"; dataType[6] = "[nvarchar](20)";
                columnName[7] = "UserModified"; dataType[7] = "[nvarchar](20)";
                if (!AddTableToDatabase("StoredList", columnName, dataType)) return "ERROR110";
            }

            if (databaseVersion < 111)
            {
                // Inline steps like this one use the method's own connection, which the version
                // query left closed. Each closes it again in finally for the next inline step or
                // the final insert.
                try
                {
                    SqlCommand sqlFindMaxVersion = new SqlCommand();
                    sqlFindMaxVersion.Connection = sqlConnection;
                    sqlFindMaxVersion.CommandType = System.Data.CommandType.Text;
                    DateTime errorTime = System.DateTime.Now;
                    string sqlCommand = "";
                    // Repeating this ALTER on a column that is already nvarchar(MAX) succeeds, so
                    // the step can run again after an interrupted upgrade.
                    sqlCommand = "ALTER TABLE Customer ALTER COLUMN Other nvarchar(MAX)";
                    sqlFindMaxVersion.CommandText = String.Format(sqlCommand, this.Name);

                    sqlConnection.Open();

                    int changedRows = sqlFindMaxVersion.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    // This block returns ERROR3 rather than a code built from its version number,
                    // so the codes returned here do not all follow the block numbers.
                    return "ERROR3";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (databaseVersion < 112)
            {
                // Existing FileLink rows get -1 as their CustomerID.
                if (!AddColumnToDatabase("FileLink", "CustomerID", "[bigint]", "-1")) return "ERROR112";
            }

            if (databaseVersion < 113)
            {
                try
                {
                    SqlCommand sqlAddColumn = new SqlCommand();
                    sqlAddColumn.Connection = sqlConnection;
                    sqlAddColumn.CommandType = System.Data.CommandType.Text;
                    DateTime errorTime = System.DateTime.Now;
                    string sqlCommand = "";
                    sqlCommand = "ALTER TABLE TableNote ALTER COLUMN Comment nvarchar(4000)";
                    sqlAddColumn.CommandText = String.Format(sqlCommand, this.Name);

                    sqlConnection.Open();

                    int changedRows = sqlAddColumn.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "ERROR4";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (databaseVersion < 114)
            {
                // Existing Settings rows start with CustomerFileOption set to 1 and an empty
                // folder path.
                if (!AddColumnToDatabase("Settings", "CustomerFileOption", "[tinyint]", "1")) return "ERROR114";
                if (!AddColumnToDatabase("Settings", "CustomerFileFolder", "[nvarchar](300)", "")) return "ERROR114";
                // Passing true leaves these two FileTable columns nullable after existing rows are
                // filled with -1 and an empty string.
                if (!AddColumnToDatabase("FileTable", "CustomerID", "[bigint]", "-1", true)) return "ERROR114";
                if (!AddColumnToDatabase("FileTable", "Comment", "[nvarchar](300)", "", true)) return "ERROR114";
            }

            if (databaseVersion < 115)
            {
                // The Comment column is added first. If that fails, the Path change below is not
                // attempted.
                if (!AddColumnToDatabase("FileLink", "Comment", "[nvarchar](300)", "")) return "ERROR115";
                try
                {
                    SqlCommand sqlAddColumn = new SqlCommand();
                    sqlAddColumn.Connection = sqlConnection;
                    sqlAddColumn.CommandType = System.Data.CommandType.Text;
                    DateTime errorTime = System.DateTime.Now;
                    string sqlCommand = "";
                    // Path is set to nvarchar(300), the same width as the new Comment column.
                    sqlCommand = "ALTER TABLE FileLink ALTER COLUMN Path nvarchar(300)";
                    sqlAddColumn.CommandText = String.Format(sqlCommand, this.Name);

                    sqlConnection.Open();

                    int changedRows = sqlAddColumn.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "ERROR6";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            if (databaseVersion < 116)
            {
                string[] columnName = new string[9];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "CustomerID"; dataType[0] = "[bigint]";
                columnName[1] = "TableName"; dataType[1] = "[nvarchar](30)";
                columnName[2] = "TableID"; dataType[2] = "[bigint]";
                columnName[3] = "FileName"; dataType[3] = "[nvarchar](300)";
                columnName[4] = "Comment"; dataType[4] = "[nvarchar](300)";
                columnName[5] = "DateCreated"; dataType[5] = "[datetime]";
                columnName[6] = "DateModified"; dataType[6] = "[datetime]";
                columnName[7] = "UserCreated"; dataType[7] = "[nvarchar](20)";
                columnName[8] = "UserModified"; dataType[8] = "[nvarchar](20)";
                // CustomerFile records a TableName and TableID pair alongside CustomerID, all NOT
                // NULL like every column this helper creates.
                if (!AddTableToDatabase("CustomerFile", columnName, dataType)) return "ERROR116";
            }

            if (databaseVersion < 117)
            {
                try
                {
                    SqlCommand sqlAddColumn = new SqlCommand();
                    sqlAddColumn.Connection = sqlConnection;
                    sqlAddColumn.CommandType = System.Data.CommandType.Text;
                    DateTime errorTime = System.DateTime.Now;
                    string sqlCommand = "";
                    // The Value column is widened to nvarchar(MAX), so it can hold more than 4000
                    // characters.
                    sqlCommand = "ALTER TABLE HistoryNvarchar4000 ALTER COLUMN Value nvarchar(MAX)";
                    sqlAddColumn.CommandText = String.Format(sqlCommand, this.Name);

                    sqlConnection.Open();

                    int changedRows = sqlAddColumn.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "ERROR117";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (databaseVersion < 118)
            {
                string[] columnName = new string[3];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "FileName"; dataType[0] = "[nvarchar](300)";
                columnName[1] = "DateCreated"; dataType[1] = "[datetime]";
                columnName[2] = "UserCreated"; dataType[2] = "[nvarchar](20)";
                // This table has creation audit columns only, with no DateModified or
                // UserModified.
                if (!AddTableToDatabase("BackupLogSimple", columnName, dataType)) return "ERROR118";
            }

            if (databaseVersion < 119)
            {
                string[] columnName = new string[5];
                string[] dataType = new string[columnName.Length];
                columnName[0] = "CommandString"; dataType[0] = "[nvarchar](300)";
                columnName[1] = "DateCreated"; dataType[1] = "[datetime]";
                columnName[2] = "DateModified"; dataType[2] = "[datetime]";
                columnName[3] = "UserCreated"; dataType[3] = "[nvarchar](20)";
                columnName[4] = "UserModified"; dataType[4] = "[nvarchar](20)";
                if (!AddTableToDatabase("Command", columnName, dataType)) return "ERROR119";
            }

            if (databaseVersion < 120)
            {
                string[] columnName = new string[15];
                string[] dataType = new string[columnName.Length];
                // Each colour is stored as four smallint channels, A, R, G and B, once for the
                // fore colour and once for the back colour.
                columnName[00] = "Name"; dataType[00] = "[nvarchar](50)";
                columnName[01] = "Comment"; dataType[01] = "[nvarchar](300)";
                columnName[02] = "CompanyID"; dataType[02] = "[bigint]";
                columnName[03] = "ForeColorA"; dataType[03] = "[smallint]";
                columnName[04] = "ForeColorR"; dataType[04] = "[smallint]";
                columnName[05] = "ForeColorG"; dataType[05] = "[smallint]";
                columnName[06] = "ForeColorB"; dataType[06] = "[smallint]";
                columnName[07] = "BackColorA"; dataType[07] = "[smallint]";
                columnName[08] = "BackColorR"; dataType[08] = "[smallint]";
                columnName[09] = "BackColorG"; dataType[09] = "[smallint]";
                columnName[10] = "BackColorB"; dataType[10] = "[smallint]";
                columnName[11] = "DateCreated"; dataType[11] = "[datetime]";
                columnName[12] = "DateModified"; dataType[12] = "[datetime]";
                columnName[13] = "UserCreated"; dataType[13] = "[nvarchar](20)";
                columnName[14] = "UserModified"; dataType[14] = "[nvarchar](20)";

                if (!AddTableToDatabase("ColorCode", columnName, dataType)) return "ERROR120";
            }

            if (databaseVersion < 121)
            {
                // Existing customers get -1 as their ColorCodeID.
                if (!AddColumnToDatabase("Customer", "ColorCodeID", "[bigint]", "-1")) return "ERROR121";
            }

            if (databaseVersion < 122)
            {
                if (!AddColumnToDatabase("Customer", "ListFinalised", "[bit]", "False")) return "ERROR122";
                if (!AddColumnToDatabase("Customer", "ListReturn", "[bit]", "False")) return "ERROR122";
                if (!AddColumnToDatabase("Customer", "ListPriority", "[bit]", "False")) return "ERROR122";
                // Lower and upper bounds used as defaults for existing customers, so old rows fall
                // inside any filter range.
                DateTime minDateTime = new DateTime(1900, 1, 1, 0, 0, 0);
                // ConvertToSqlDateTime has to return a string that SQL Server can convert to
                // datetime, because it becomes the string default used in the UPDATE step.
                if (!AddColumnToDatabase("Customer", "ListDateTimeFrom", "[datetime]", ConvertToSqlDateTime(minDateTime))) return "ERROR122";
                DateTime maxDateTime = new DateTime(2100, 1, 1, 0, 0, 0);
                if (!AddColumnToDatabase("Customer", "ListDateTimeTo", "[datetime]", ConvertToSqlDateTime(maxDateTime))) return "ERROR122";
            }

            if (databaseVersion < 123)
            {
                if (!AddColumnToDatabase("Customer", "ListNote", "[nvarchar](1000)", "")) return "ERROR123";
            }

            if (databaseVersion < 124)
            {
                if (!AddColumnToDatabase("Customer", "ListIgnore", "[bit]", "False")) return "ERROR124";
                // Only the time part matters for these columns, so both bounds start at midnight
                // on the same date.
                DateTime defaultTime = new DateTime(1900, 1, 1, 0, 0, 0);
                // ListTimeFrom and ListTimeTo both receive the same value, so an existing customer
                // starts with an empty time span.
                if (!AddColumnToDatabase("Customer", "ListTimeFrom", "[datetime]", ConvertToSqlDateTime(defaultTime))) return "ERROR124";
                if (!AddColumnToDatabase("Customer", "ListTimeTo", "[datetime]", ConvertToSqlDateTime(defaultTime))) return "ERROR124";
            }

            if (databaseVersion < 125)
            {
                // Every existing customer starts with RandomlySelected set to False.
                if (!AddColumnToDatabase("Customer", "RandomlySelected", "[bit]", "False")) return "ERROR125";
            }

            if (databaseVersion < 126)
            {
                if (!AddColumnToDatabase("Customer", "AssignedOurReferenceID", "[bigint]", "-1")) return "ERROR126";
            }

            if (databaseVersion < 127)
            {
                // This is the same default value as ListDateTimeFrom and ListTimeFrom.
                DateTime defaultTime = new DateTime(1900, 1, 1, 0, 0, 0);
                if (!AddColumnToDatabase("Customer", "DateTimeOurReferenceID", "[datetime]", ConvertToSqlDateTime(defaultTime))) return "ERROR127";
            }

            if (databaseVersion < 128)
            {
                if (!AddColumnToDatabase("Payment", "FamilyCode", "[nvarchar](10)", "")) return "ERROR128";
                if (!AddColumnToDatabase("Payment", "SubFamilyCode", "[nvarchar](10)", "")) return "ERROR128";
                if (!AddColumnToDatabase("Payment", "ProprietaryCode", "[nvarchar](35)", "")) return "ERROR128";
                if (!AddColumnToDatabase("Payment", "Issuer", "[nvarchar](35)", "")) return "ERROR128";
                // This step adds MessageID to the OCR file table alongside the four new Payment
                // columns.
                if (!AddColumnToDatabase("OCRfile", "MessageID", "[nvarchar](35)", "")) return "ERROR128";
            }

            if (databaseVersion < 129)
            {
                try
                {
                    SqlCommand sqlAddColumn = new SqlCommand();
                    sqlAddColumn.Connection = sqlConnection;
                    sqlAddColumn.CommandType = System.Data.CommandType.Text;
                    DateTime errorTime = System.DateTime.Now;
                    string sqlCommand = "";
                    // BGC gets the same nvarchar(35) width as the ProprietaryCode and Issuer
                    // columns added in version 128.
                    sqlCommand = "ALTER TABLE Payment ALTER COLUMN BGC nvarchar(35)";
                    sqlAddColumn.CommandText = String.Format(sqlCommand, this.Name);

                    sqlConnection.Open();

                    int changedRows = sqlAddColumn.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    return "ERROR129";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }

            if (databaseVersion < 130)
            {
                // BIC and FromBIC are added in separate versions, so a database at 130 runs only
                // the FromBIC step.
                if (!AddColumnToDatabase("Payment", "BIC", "[nvarchar](15)", "")) return "ERROR130";
            }

            if (databaseVersion < 131)
            {
                if (!AddColumnToDatabase("Payment", "FromBIC", "[nvarchar](15)", "")) return "ERROR131";
            }

            if (databaseVersion < 132)
            {
                if (!AddColumnToDatabase("Company", "BIC", "[nvarchar](20)", "")) return "ERROR132";
                // Company gets BIC and IBAN as NOT NULL columns, holding empty strings in existing
                // rows.
                if (!AddColumnToDatabase("Company", "IBAN", "[nvarchar](40)", "")) return "ERROR132";
            }

            if (databaseVersion < 133)
            {
                // Fskatt is the only bit column in these steps with a True default, so every
                // existing company starts with it set.
                if (!AddColumnToDatabase("Company", "Fskatt", "[bit]", "True")) return "ERROR133";
            }

            // The version row is written only once every step has succeeded; it records
            // latestVersion directly, not the individual step numbers.
            if (databaseVersion < latestVersion)
            {
                try
                {
                    SqlCommand sqlAdd = new SqlCommand();
                    sqlAdd.Connection = sqlConnection;
                    sqlAdd.CommandType = System.Data.CommandType.Text;
                    DateTime setDateTime = System.DateTime.Now;
                    string sqlCommand = "";
                    // Example: with latestVersion at 133, the VALUES list starts with 'True',
                    // '133', so the next run reads 133 from MAX and returns OK.
                    sqlCommand = ""
                        + "INSERT INTO "
                        + "[DatabaseVersion] ([Active],[Version],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                        + "VALUES("
                        + "'True', "
                        + "'" + latestVersion + "', "
                        + "'" + ConvertToSqlDateTime(setDateTime) + "', "
                        + "'" + ConvertToSqlDateTime(setDateTime) + "', "
                        + "@UserName, "
                        + "@UserName); "
                        + "select @@identity as IdentityNo";
                    sqlAdd.CommandText = String.Format(sqlCommand, this.Name);
                    // The user name is passed as a parameter, with an empty string when it is null
                    // so the NOT NULL audit column still gets a value.
                    sqlAdd.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    sqlConnection.Open();
                    // ExecuteReader is used because of the trailing select, which returns the
                    // identity of the new row.
                    SqlDataReader sqlDataReader = sqlAdd.ExecuteReader();
                    string Id = "";
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        Id = sqlDataReader["IdentityNo"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlExceptionError(sqlException);
                    // A failed insert leaves the schema changes applied but unrecorded. The next
                    // run repeats them, which the 2705 and 2714 handling and the IS NULL update
                    // allow.
                    return "ERROR2";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            // This line is only reached when databaseVersion was below latestVersion, since equal
            // and higher versions returned earlier.
            return "UPDATED";
        }
        /// <summary>
        /// Any licence type other than 33 or 55 forces the item off whenever its enabled state
        /// changes, so re-enabling it elsewhere has no lasting effect for those licences.
        /// </summary>
        private void ToolStripMenuItemStatisticsDocuments_EnabledChanged(object sender, EventArgs e)
        {
            // Licence types 33 and 55 leave the item in whatever state it was set to. Every other
            // value turns it off.
            switch (licenseType)
            {
                case 33:
                case 55:
                    break;
                default:
                    ToolStripMenuItemStatisticsDocuments.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// A disabled list view marks a tab whose data has not been loaded yet, so each tab loads
        /// once on first selection instead of on every switch.
        /// </summary>
        private void tabControlCustomerOverview_Selected(object sender, TabControlEventArgs e)
        {
            // Only the overview and files tabs load here. Any other tab, or one of these two once
            // its list view is enabled, does nothing.
            if (tabControlCustomerExpanded.SelectedTab == tabPageCustomerOverview && !listViewCustomerOverview.Enabled)
            {
                // ProcessStart and ProcessStop bracket the load so the busy state is cleared again
                // after it.
                ProcessStart();
                // Unless GetCustomerOverview leaves the list view enabled, every later selection
                // of this tab loads the overview again.
                GetCustomerOverview();
                ProcessStop();
            }
            else if (tabControlCustomerExpanded.SelectedTab == tabPageCustomerFiles && !listViewCustomerFiles.Enabled)
            {
                ProcessStart();
                // The files tab follows the same rule: its list view must end up enabled for the
                // load to happen only once.
                UpdateCurrentCustomerFiles();
                ProcessStop();
            }
        }

    }
}
