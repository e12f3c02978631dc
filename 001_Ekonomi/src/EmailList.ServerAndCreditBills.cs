/*
 * Keeps the form's server and connection settings in encrypted local files, starts the background
 * server process when no other process has it running, and creates or reuses credit bills and the
 * service, agreement and fee posts linked to them in the SQL database. SaveCurrentServer and
 * LoadCurrentServer share one field order in the server file and both end by recalculating the TCP
 * timeout increment, while LoadCurrentConnection only reads the connection name. The file and
 * process routines are bracketed by ProcessStart and ProcessStop, and retry on transient errors
 * with half-second pauses. The database routines first look for a matching active row and insert a
 * new one only when none is found, returning its identity as a string or "" on any SQL error.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data;
using System.Web.UI.DataVisualization.Charting;
using BarcodeLib;
using System.Management;

namespace Ekonomi
{
    public partial class EmailList : Form
    {
        /// <summary>
        /// Reads the current connection name from the encrypted temp file into
        /// currentConnectionName and returns true; returns false at once when the file does not
        /// exist, or after five failed attempts when it cannot be read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadCurrentConnection()
        {
            // Paired with the ProcessStop in the finally block below, which runs on every exit
            // from an attempt, including the return statements inside the try.
            ProcessStart();
            // Declared outside the loop so the catch block can close a stream that opened before
            // the read failed.
            FileStream fileOutputStream2 = null;
            // Up to five attempts; with a 500 ms pause after each failure other than a missing
            // file, the method waits about 2.5 seconds in all before it gives up.
            for (int intTryCounter = 0; intTryCounter < 5; intTryCounter++)
            {
                try
                {
                    try
                    {
                        // Read-only access, so another process that has the file open for reading
                        // does not stop this one.
                        fileOutputStream2 = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                        BinaryReader binReader = new BinaryReader(fileOutputStream2);
                        // The file holds a single encrypted string, written by
                        // BinaryWriter.Write(string) with a length prefix, which DeCryptString
                        // turns back into the connection name.
                        currentConnectionName = DeCryptString(binReader.ReadString());
                        fileOutputStream2.Close();
                        return true;
                    }
                    catch (Exception exFileSaveSettings)
                    {
                        // If the FileStream constructor threw, the stream is still null on the
                        // first attempt and Close throws; this inner try swallows that so the
                        // retry logic still runs.
                        try
                        {
                            fileOutputStream2.Close();
                        }
                        catch (Exception exCloseFileOutputStream2)
                        {
                            // Do nothing
                        }
                        // A missing file is final, so it returns false without a log entry; any
                        // other failure, such as the file being locked, is retried after a pause.
                        if (!(exFileSaveSettings is FileNotFoundException))
                        {
                            Thread.Sleep(500);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            // Reached only after all five attempts failed for a reason other than a missing file.
            DateTime currentTime = DateTime.Now;
            SaveErrorLogEntry(currentTime, "The connection could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Writes the server settings to the encrypted server file, replacing any earlier file,
        /// then recalculates the TCP timeout increment; returns true on success or false after five
        /// failed attempts, with an error log entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool SaveCurrentServer([MarshalAs(UnmanagedType.U1)] bool localServer, string serverName)
        {
            BinaryWriter binWriter;
            FileStream fileOutputStream2 = null;
            // Five attempts with a 500 ms pause after each failure, the same retry scheme as the
            // load routines.
            for (int intTryCounter = 0; intTryCounter < 5; intTryCounter++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so a failed write partway
                    // through leaves the file incomplete until a later attempt rewrites it in
                    // full.
                    fileOutputStream2 = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    binWriter = new BinaryWriter(fileOutputStream2);
                    // The nine values are written in a fixed order that LoadCurrentServer reads
                    // back in exactly the same order; adding, removing or reordering a field here
                    // requires the same change there, or loading will read values into the wrong
                    // fields.
                    binWriter.Write(EnCryptBool(localServer));
                    binWriter.Write(EnCryptString(serverName));
                    // Numbers are stored as encrypted strings and parsed back with Convert.ToInt16
                    // or Convert.ToInt32 on load, so they must stay within those ranges.
                    binWriter.Write(EnCryptString(serverTimeOut.ToString()));
                    binWriter.Write(EnCryptString(userDefinedServerKey));
                    binWriter.Write(EnCryptBool(boolTcpClient));
                    binWriter.Write(EnCryptString(currentTcpIPAdress));
                    binWriter.Write(EnCryptString(currentTcpPort.ToString()));
                    binWriter.Write(EnCryptString(serverTimeOutTcp.ToString()));
                    binWriter.Write(EnCryptString(serverAttemptsTcp.ToString()));
                    fileOutputStream2.Close();
                    // Runs only after the file is written, so the derived increment always
                    // reflects the values just saved.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception exFileSaveSettings)
                {
                    try
                    {
                        // Closes whatever stream opened before the failure; a null stream from a
                        // failed constructor makes Close throw, which is ignored here.
                        fileOutputStream2.Close();
                    }
                    catch (Exception exCloseFileOutputStream2)
                    {
                        // Do nothing
                    }
                    Thread.Sleep(500);
                }
            }
            // After the last failed attempt the stream is closed once more before the failure is
            // logged.
            try
            {
                fileOutputStream2.Close();
            }
            catch (Exception exCloseFileOutputStream2)
            {
                // Do nothing
            }
            DateTime currentTime = DateTime.Now;
            SaveErrorLogEntry(currentTime, "The server information could not be saved", "");
            return false;
        }
        /// <summary>
        /// Fills the server fields from the encrypted server file and recalculates the TCP timeout
        /// increment; returns true on success, false if the file is missing, or false after five
        /// failed attempts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool LoadCurrentServer()
        {
            // When licenseType is 11 the file is not read at all: fixed defaults are set and the
            // method returns true, leaving currentServer and the TCP address, port and attempt
            // fields as they were.
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "TEST_SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }
            ProcessStart();
            FileStream fileOutputStream2 = null;
            BinaryReader binReader;
            for (int intTryCounter = 0; intTryCounter < 5; intTryCounter++)
            {
                try
                {
                    try
                    {
                        // Read-only access so another reader of the same file does not block this
                        // one.
                        fileOutputStream2 = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        binReader = new BinaryReader(fileOutputStream2);
                        // Reads the fields in the same order SaveCurrentServer writes them; a
                        // changed order on either side shifts every following value.
                        boolLocalServer = DeCryptBool(binReader.ReadString());
                        if (licenseType == 11)
                        {
                            boolLocalServer = true;
                        }
                        currentServer = DeCryptString(binReader.ReadString());
                        // A decrypted value that is not a valid number makes Convert throw a
                        // FormatException or OverflowException, which is logged and retried like
                        // any other non-missing-file error.
                        serverTimeOut = Convert.ToInt16(DeCryptString(binReader.ReadString()));
                        userDefinedServerKey = DeCryptString(binReader.ReadString());
                        boolTcpClient = DeCryptBool(binReader.ReadString());
                        currentTcpIPAdress = DeCryptString(binReader.ReadString());
                        currentTcpPort = Convert.ToInt32(DeCryptString(binReader.ReadString()));
                        serverTimeOutTcp = Convert.ToInt16(DeCryptString(binReader.ReadString()));
                        serverAttemptsTcp = Convert.ToInt16(DeCryptString(binReader.ReadString()));
                        fileOutputStream2.Close();
                        // Recalculated from the freshly loaded timeout and attempt values, as in
                        // SaveCurrentServer.
                        CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception exFileOpenSettings)
                    {
                        // Unlike LoadCurrentConnection, every failed attempt writes the exception
                        // message to the error log, including a missing file.
                        DateTime currentTime = DateTime.Now;
                        SaveErrorLogEntry(currentTime, exFileOpenSettings.Message, "");
                        try
                        {
                            fileOutputStream2.Close();
                        }
                        catch (Exception exCloseFileOutputStream2)
                        {
                            // Do nothing
                        }
                        // A missing file ends the method at once with false; other errors pause
                        // for 500 ms and try again, up to five attempts.
                        if (exFileOpenSettings is FileNotFoundException)
                        {
                            return false;
                        }
                        else
                        {
                            Thread.Sleep(500);
                        }
                    }
                }
                finally
                {
                    // Runs on every exit from an attempt, including both returns inside the try.
                    ProcessStop();
                }
            }
            // Reached only after five failures that were not a missing file.
            DateTime dateTimeLastEvent = DateTime.Now;
            SaveErrorLogEntry(dateTimeLastEvent, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Makes sure the background server process is running: if no process holds the named
        /// mutex, it starts the server executable from mainDirectory and waits until the mutex
        /// appears, then hides the server.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        bool OpenServer()
        {
            ProcessStart();
            // The running server is detected only by the existence of this named mutex; the server
            // executable must create a mutex with exactly this name.
            const string serverMutex = "EconExact_S1";
            bool blnStartServerLocally = false;
            try
            {
                // OpenExisting succeeds only if some process already created the mutex; the handle
                // is closed at once because only its existence is being tested.
                Mutex.OpenExisting(serverMutex).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // The mutex does not exist, so no server is running and one is started below.
                blnStartServerLocally = true; // Server do not exist and need to be created locally
            }
            catch (UnauthorizedAccessException eUnauthorized)
            {
                DateTime currentTime = DateTime.Now;
                SaveErrorLogEntry(currentTime, "UnauthorizedAccessException", eUnauthorized.Message);
            }
            catch (Exception exMutexOpenExisting)
            {
                DateTime currentTime = DateTime.Now;
                SaveErrorLogEntry(currentTime, "System::Threading::Mutex::OpenExisting Exception", exMutexOpenExisting.Message);
                blnStartServerLocally = true; // Server do not exist and need to be created locally
            }

            String strMutexOpenExistingException = "";
            if (blnStartServerLocally == true) // Server needs to be created locally
            {
                try
                {
                    // The "hide" argument is passed to the server executable on start; a failure
                    // to start is logged and the method returns false.
                    Process.Start(mainDirectory + "EEsrv.exe", "hide"); // Server do not exist. Start background server all data files are accessable 
                }
                catch (Exception exStartProcess)
                {
                    DateTime currentTime = DateTime.Now;
                    SaveErrorLogEntry(currentTime, "Could not open the server file", exStartProcess.Message);
                    ProcessStop();
                    return false;
                }
                // Gives the new process half a second to create its mutex before the first check.
                Thread.Sleep(500);
                // Six checks with pauses growing by 100 ms each (0, 100, 200, 300, 400, 500 ms),
                // so after the initial 500 ms the method waits at most about 2 seconds for the
                // server.
                for (int startAttemptCount = 0; startAttemptCount < 6; startAttemptCount++)
                {
                    try
                    {
                        // Once the mutex can be opened, the server is taken to be running, so
                        // HideServer is called and the method returns true.
                        Mutex.OpenExisting(serverMutex).Close(); //  If this throws an exception then the server has not started yet
                        HideServer();
                        ProcessStop();
                        return true;
                    }
                    catch (WaitHandleCannotBeOpenedException mutexError)
                    {
                        Thread.Sleep(startAttemptCount * 100);
                        // Keeps the last exception message so it can be written to the error log
                        // if every check fails.
                        strMutexOpenExistingException = mutexError.Message;
                    }
                    catch (Exception mutexError)
                    {
                        Thread.Sleep(startAttemptCount * 100);
                        strMutexOpenExistingException = mutexError.Message;
                    }
                }
                // None of the six checks found the mutex; the last exception message is logged and
                // the method still returns true.
                DateTime dateTimeLastEvent = DateTime.Now;
                SaveErrorLogEntry(dateTimeLastEvent, "Could not find the correct Mutex", strMutexOpenExistingException);
                ProcessStop();
                return true;
            }
            // Reached when the mutex already existed or could not be opened because access was
            // denied.
            ProcessStop();
            return true;

        }
        /// <summary>
        /// Shows a localized message box saying the server cannot be reached, choosing the text
        /// from selectedLanguage.
        /// </summary>
        void NoConnectionToServerMessage()
        {
            string messageText;
            // Matches only the exact codes "en", "no", "de" and "fi"; any other value, including
            // null or a code in different case, falls through to the final text.
            if (selectedLanguage == "en")
            {
                messageText = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                messageText = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                messageText = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                messageText = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                messageText = "Det går inte att ansluta till servern.";
            }
            // The title is derived from the message text by GetMessageTitle, so each language gets
            // a title of its own.
            MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Gives an administrator every access right on loggedInUser, overriding whatever rights
        /// were loaded for that user; a user who is not an administrator is left unchanged.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            // Changes only the in-memory user object; nothing here writes the rights back to the
            // database.
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Search limits are set to Int16.MaxValue - 1, that is 32767 - 1 = 32766 results;
                // only the customer, order, bill, payment, document and offer areas have a limit
                // set here.
                loggedInUser.CustomerMaxSearchResults = System.Int16.MaxValue - 1;
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = System.Int16.MaxValue - 1;
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = System.Int16.MaxValue - 1;
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = System.Int16.MaxValue - 1;
                loggedInUser.VerificationRead = UserAccess.Full;
                loggedInUser.VerificationSaveNew = UserAccess.Full;
                loggedInUser.VerificationSaveChanges = UserAccess.Full;
                loggedInUser.VerificationDelete = UserAccess.Full;
                loggedInUser.CompanyRead = UserAccess.Full;
                loggedInUser.CompanySaveNew = UserAccess.Full;
                loggedInUser.CompanySaveChanges = UserAccess.Full;
                loggedInUser.CompanyDelete = UserAccess.Full;
                loggedInUser.TicketRead = UserAccess.Full;
                loggedInUser.TicketSaveNew = UserAccess.Full;
                loggedInUser.TicketSaveChanges = UserAccess.Full;
                loggedInUser.TicketDelete = UserAccess.Full;
                loggedInUser.DocumentRead = UserAccess.Full;
                loggedInUser.DocumentSaveNew = UserAccess.Full;
                loggedInUser.DocumentSaveChanges = UserAccess.Full;
                loggedInUser.DocumentDelete = UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = System.Int16.MaxValue - 1;
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = System.Int16.MaxValue - 1;
                // The general feature flags are booleans rather than UserAccess values, so they
                // are set to true.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }
        /// <summary>
        /// Returns the ID of the customer's open credit bill in the given currency, creating one if
        /// none exists; returns "" on any SQL error or if no latest bill number can be found.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            string creditBillID = "";
            // The same connection object is opened and closed for each of the three commands
            // below; each finally block closes it, which also ends the open data reader.
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand1 = new SqlCommand();
                sqlCommand1.Connection = sqlConnection1;
                sqlCommand1.CommandType = CommandType.Text;
                string strQuery = "";
                // An open credit bill is one that is active, not billed, not accounted and not
                // terminated; if several match, the first row the server returns is used.
                strQuery = @"SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The query has no format placeholder, so string.Format leaves it unchanged; a
                // placeholder added to the text would be filled with the form's Name.
                sqlCommand1.CommandText = string.Format(strQuery, Name);
                // Null customer or currency values are sent as empty strings rather than DBNull,
                // so they match only rows that store an empty string.
                sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                if (sqlDataReader1.HasRows == true)
                {
                    sqlDataReader1.Read();
                    // When an open bill is reused, billDate and finaliseCreditBill are ignored and
                    // the existing bill is returned unchanged.
                    creditBillID = sqlDataReader1["CreditBillID"].ToString(); // Use existing credit bill
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                // An SQL error is reported through SqlExceptionError and the caller receives "",
                // the same value as any other failure.
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            if (string.IsNullOrEmpty(creditBillID)) // Create new credit bill
            {
                DateTime currentTime = DateTime.Now;
                // Gets the bill number of the most recently inserted credit bill, active or not;
                // an empty result means that lookup failed, so no bill is created.
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // For example, with a latest bill number of 1040 and increamentCreditBillNumber of
                // 10, the new bill gets number 1050.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber); // Make sure there is a gap in a running settlement sequence
                // The number is raised to the minimum when it falls below it: with a minimum of
                // 2000, 1050 becomes 2000, while 2050 stays as it is.
                if (Convert.ToInt32(billNumber) < minimumCreditBillNumber)
                {
                    long tempLong = minimumCreditBillNumber;
                    billNumber = tempLong.ToString();
                }

                // The customer's billing address is copied into the bill when it is created, so
                // later changes to the customer do not change this bill.
                string strBillName = "";
                string strBillAddress1 = "";
                string strBillAddress2 = "";
                string strBillZipCode = "";
                string strBillCity = "";
                string strBillCountry = "";
                try
                {
                    SqlCommand sqlCommand4 = new SqlCommand();
                    sqlCommand4.Connection = sqlConnection1;
                    sqlCommand4.CommandType = CommandType.Text;
                    string strSQL = "";
                    strSQL = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    sqlCommand4.CommandText = string.Format(strSQL, Name);
                    sqlCommand4.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                    // If no customer row matches, the address fields stay empty and the bill is
                    // still created.
                    if (sqlDataReader4.HasRows == true)
                    {
                        sqlDataReader4.Read();
                        strBillName = sqlDataReader4["BillName"].ToString();
                        strBillAddress1 = sqlDataReader4["BillAddress1"].ToString();
                        strBillAddress2 = sqlDataReader4["BillAddress2"].ToString();
                        strBillZipCode = sqlDataReader4["BillZipCode"].ToString();
                        strBillCity = sqlDataReader4["BillCity"].ToString();
                        strBillCountry = sqlDataReader4["BillCountry"].ToString();
                    }
                }
                catch (SqlException exSql)
                {
                    SqlExceptionError(exSql);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;
                    string strSQL = "";
                    // The insert and the identity query run as one batch, so the reader returns
                    // the ID generated for this new row as IdentityNo1.
                    strSQL = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    sqlCommand1.CommandText = string.Format(strSQL, Name);
                    sqlCommand1.Parameters.AddWithValue("@BillNumber", billNumber);
                    sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // Stored as the text "True" or "False" from bool.ToString, the same form the
                    // query above compares against.
                    sqlCommand1.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand1.Parameters.AddWithValue("@BillName", strBillName);
                    sqlCommand1.Parameters.AddWithValue("@BillAddress1", strBillAddress1);
                    sqlCommand1.Parameters.AddWithValue("@BillAddress2", strBillAddress2);
                    sqlCommand1.Parameters.AddWithValue("@BillZipCode", strBillZipCode);
                    sqlCommand1.Parameters.AddWithValue("@BillCity", strBillCity);
                    sqlCommand1.Parameters.AddWithValue("@BillCountry", strBillCountry);
                    // Created and modified times are the same timestamp, taken once before the
                    // address lookup.
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows == true)
                    {
                        sqlDataReader1.Read();
                        creditBillID = sqlDataReader1["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException exSql)
                {
                    SqlExceptionError(exSql);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // Logged as an insert of the new credit bill; an empty ID is logged as well if the
                // identity query returned no row.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            return creditBillID;
        }
        /// <summary>
        /// Same as the full overload with finaliseCreditBill set to false, so a newly created bill
        /// is not marked as billed.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            // Call new procedure with default parameter values
            return CreateCreditBill(customerID, currency, billDate, false);
        }
        /// <summary>
        /// Uses the current local time as the bill date; the date only affects a newly created
        /// bill.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            // Call new procedure with default parameter values
            DateTime currentTime = DateTime.Now;
            return CreateCreditBill(customerID, currency, currentTime, false);
        }
        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID, reusing an existing
        /// active link when there is one; returns "" on any SQL error.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string creditServicePostID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection1;
                sqlCommand4.CommandType = CommandType.Text;
                string strQuery = "";
                // Looks for an active link of this service post on any active, non-terminated
                // credit bill, not only the bill given; if one exists on another bill, that link's
                // ID is returned and no new link is made.
                strQuery = @"SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID " + "AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand4.CommandText = string.Format(strQuery, Name);
                sqlCommand4.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                if (sqlDataReader4.HasRows == true)
                {
                    sqlDataReader4.Read();
                    creditServicePostID = sqlDataReader4["CreditServicePostID"].ToString(); // Use existing post
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Only when no active link exists is a new row inserted for creditBillID.
            if (string.IsNullOrEmpty(creditServicePostID)) // Create new post
            {
				DateTime currentTime = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;
                    string strSQL = "";
                    // The insert and identity query run as one batch, so the new link's ID comes
                    // back in the same reader as IdentityNo2.
                    strSQL = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    sqlCommand1.CommandText = string.Format(strSQL, Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows == true)
                    {
                        sqlDataReader1.Read();
                        creditServicePostID = sqlDataReader1["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException exSql)
                {
                    SqlExceptionError(exSql);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // The new link is logged as an update of the credit bill it belongs to, not as an
                // insert into the link table.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditServicePostID;
        }
        /// <summary>
        /// Links an agreement post to a credit bill and returns the link's ID, following the same
        /// find-or-insert steps as CreateCreditServicePost; returns "" on any SQL error.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string creditAgreementPostID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection1;
                sqlCommand4.CommandType = CommandType.Text;
                string strQuery = "";
                // Matches an active link for this agreement post on any active, non-terminated
                // credit bill, so a link already on another bill is returned instead of creating
                // one on creditBillID.
                strQuery = @"SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID " + "AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand4.CommandText = string.Format(strQuery, Name);
                sqlCommand4.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                if (sqlDataReader4.HasRows == true)
                {
                    sqlDataReader4.Read();
                    creditAgreementPostID = sqlDataReader4["CreditAgreementPostID"].ToString(); // Use existing post
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            // A new link is inserted only when the search found none.
            if (string.IsNullOrEmpty(creditAgreementPostID)) // Create new post
            {
				DateTime currentTime = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;
                    string strSQL = "";
                    // The identity of the inserted link is read back from the same batch as
                    // IdentityNo3.
                    strSQL = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    sqlCommand1.CommandText = string.Format(strSQL, Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows == true)
                    {
                        sqlDataReader1.Read();
                        creditAgreementPostID = sqlDataReader1["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException exSql)
                {
                    SqlExceptionError(exSql);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Logged as an update of the credit bill, matching the other post-linking
                // routines.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditAgreementPostID;
        }
        /// <summary>
        /// Links a fee post to a credit bill and returns the link's ID, following the same
        /// find-or-insert steps as the service and agreement versions; returns "" on any SQL error.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string creditFeePostID = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand4 = new SqlCommand();
                sqlCommand4.Connection = sqlConnection1;
                sqlCommand4.CommandType = CommandType.Text;
                string strQuery = "";
                // An active link for this fee post on any active, non-terminated credit bill is
                // reused, whichever bill it belongs to.
                strQuery = @"SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID " + "AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                sqlCommand4.CommandText = string.Format(strQuery, Name);
                sqlCommand4.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                sqlConnection1.Open();
                SqlDataReader sqlDataReader4 = sqlCommand4.ExecuteReader();
                if (sqlDataReader4.HasRows == true)
                {
                    sqlDataReader4.Read();
                    creditFeePostID = sqlDataReader4["CreditFeePostID"].ToString(); // Use existing post
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            // A new link is inserted only when the search found none.
            if (string.IsNullOrEmpty(creditFeePostID)) // Create new post
            {
				DateTime currentTime = DateTime.Now;
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = sqlConnection1;
                    sqlCommand1.CommandType = CommandType.Text;
                    string strSQL = "";
                    // The identity of the inserted link is read back from the same batch as
                    // IdentityNo4.
                    strSQL = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    sqlCommand1.CommandText = string.Format(strSQL, Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentTime) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    sqlConnection1.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows == true)
                    {
                        sqlDataReader1.Read();
                        creditFeePostID = sqlDataReader1["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException exSql)
                {
                    SqlExceptionError(exSql);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Logged as an update of the credit bill the fee post was linked to.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return creditFeePostID;
        }
        /// <summary>
        /// Returns the value of one column from the row whose ID equals the last identity generated
        /// for the table, "0" when there is no such row or the value is empty, and "" on an SQL
        /// error.
        /// </summary>
        string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            bool blnSearchOnlyActive = true;
            string latestValue;
            string strActiveYorN = "";
            // With searchOnlyActive true, an extra condition limits the match to active rows, so
            // an inactive latest row gives "0".
            if (searchOnlyActive == blnSearchOnlyActive)
            {
                strActiveYorN = " AND Active = 'True'";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            latestValue = "";
            try
            {
                using (SqlCommand command = new SqlCommand())
                {
                	command.Connection = sqlConnection1;
					command.CommandType = CommandType.Text;
					string strQuery = "";
					// IDENT_CURRENT gives the last identity value generated for the named table,
					// even if that row was later deleted; table, column and ID become part of the
					// SQL text and must be plain identifiers, while the table name for
					// IDENT_CURRENT is passed as a parameter.
					strQuery = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT(@TableName) " + strActiveYorN;
					command.CommandText = string.Format(strQuery, Name);
					// For example, if the last identity in table CreditBill is 57 and row 57 has
					// BillNumber 1040, asking for column BillNumber by CreditBillID returns
					// "1040".
					command.Parameters.AddWithValue("@TableName", table ?? "");
					sqlConnection1.Open();
					SqlDataReader dataReader = command.ExecuteReader();
					if (dataReader.HasRows == true)
					{
						// Reads every returned row and keeps the last one; with the ID condition
						// there is normally only one.
						while (dataReader.Read())
						{
							latestValue = dataReader[column].ToString();
						}
					}
					else
					{
						// No matching row, for example because the latest row was deleted or is
						// inactive while searchOnlyActive is true, gives "0".
						latestValue = "0";
					}
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                // An SQL error returns "", which callers can tell apart from the "0" returned when
                // nothing matches.
                return "";
            }
            finally
            {
                sqlConnection1.Close();
            }
            // A null or empty column value is also returned as "0", so a successful call never
            // returns "".
            if (string.IsNullOrEmpty(latestValue))
            {
                latestValue = "0";
            }
            return latestValue;
        }
    }
}
