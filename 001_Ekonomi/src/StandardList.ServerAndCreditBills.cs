/*
 * Loads and saves small per-machine settings (current user, connection name, server details) as
 * encrypted strings in temp and server files, starts a helper server process, and creates credit
 * bills and their service, agreement and fee lines in SQL Server. Each file routine tries up to
 * five times with 500 ms pauses, logs through SaveErrorLogEntry when every attempt fails, and
 * brackets its work with ProcessStart and ProcessStop. The server file is written by
 * SaveCurrentServer and read back by LoadCurrentServer field by field in the same order, so the
 * two must change together. The credit routines first look for an existing matching row and only
 * insert when none is found. They return the new or existing ID, or an empty string after an SQL
 * error.
 */
using System;
using System.Diagnostics;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.IO.Compression;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Threading;
using BarcodeLib;
using System.Management;

namespace Ekonomi
{
    // ************************
    // Standard list definition
    // ************************
    public partial class StandardList: Form
    {
        /// <summary>
        /// Reads the encrypted user name and password from UI.tmp in tempDirectory into
        /// currentUserName and currentUserPassword. It returns true on the first read that succeeds
        /// and false at once when the file is absent. It also returns false, after logging, when
        /// five attempts all fail for other reasons such as the file being locked.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart runs once before the loop, but the finally block below calls
            // ProcessStop at the end of every attempt and before every return.
            ProcessStart();
            int i = 0;
            int j = 5;
            // i counts attempts and j is the limit, so the body runs at most five times.
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // FileAccess.Read opens the file for reading only, and the using block closes
                    // the stream as soon as both strings have been read.
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // The two strings must be read in the same order they were stored: user
                        // name first, then password.
                        this.currentUserName = DeCryptString(br.ReadString());
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // fileStream is still null when the constructor itself threw, so Close can
                    // throw here; the empty catch swallows that.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file is a normal case, meaning nothing is stored, so it ends the
                    // method without a retry and without a log entry.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // Any other error, such as a sharing violation while another process holds the
                    // file, waits half a second before the next attempt.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            // Reached only when all five attempts threw something other than
            // FileNotFoundException.
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Overwrites CI.tmp in tempDirectory with the encrypted connection name, trying up to five
        /// times with 500 ms pauses. It returns true on success. It returns false after logging an
        /// error when every attempt fails.
        /// </summary>
        private Boolean SaveCurrentConnection(string connectionName)
        {
            int i = 0;
            int j = 5;
            FileStream fileStream = null;
            // fileStream is declared outside the loop so the cleanup after the loop can reach the
            // stream from the last attempt.
            while (i < j)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so only the latest connection
                    // name is kept.
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Create))
                    {
                        BinaryWriter bw = new BinaryWriter(fileStream);
                        bw.Write(EnCryptString(connectionName));
                    }
                    return true;
                }
                catch
                {
                    // The stream may be null if opening failed, which is why Close is wrapped in
                    // its own try.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    System.Threading.Thread.Sleep(500);
                }
                i += 1;
            }
            // A last Close attempt on whatever stream the final try left behind; errors, including
            // a null stream, are ignored.
            try
            {
                fileStream.Close();
            }
            catch
            {
                // ignored
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be saved", "");
            return false;
        }

        /// <summary>
        /// Reads the encrypted connection name from CI.tmp into currentConnectionName, the file
        /// SaveCurrentConnection writes. It uses the same five-attempt, 500 ms retry scheme as
        /// LoadCurrentUser. A missing file returns false at once without logging.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    // The file holds a single string, so one ReadString is enough.
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // A missing file means no connection has been saved yet, so there is no retry.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin in serverDirectory as nine encrypted values: the
        /// localServer flag and serverName from the arguments, then the timeout, key and TCP
        /// settings from the form's fields. On success it recalculates the TCP timeout increment
        /// and returns true; after five failed attempts it logs and returns false.
        /// </summary>
        private Boolean SaveCurrentServer(Boolean localServer, string serverName)
        {
            int i = 0;
            int j = 5;
            FileStream fileStream = null;
            while (i < j)
            {
                BinaryWriter bw;
                try
                {
                    // No using block here, so the stream is closed explicitly after the last write
                    // and in the catch.
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    bw = new BinaryWriter(fileStream);
                    // The order of these writes is the file format: LoadCurrentServer reads them
                    // back one ReadString at a time in exactly this sequence, so adding, removing
                    // or reordering a field must be done in both methods.
                    bw.Write(EnCryptBool(localServer));
                    bw.Write(EnCryptString(serverName));
                    bw.Write(EnCryptString(serverTimeOut.ToString()));
                    bw.Write(EnCryptString(userDefinedServerKey));
                    
                    // The TCP client block follows the SQL server block; numbers are stored as
                    // their ToString text and parsed back with Convert on load.
                    bw.Write(EnCryptBool(boolTcpClient));
                    bw.Write(EnCryptString(currentTcpIPAdress));
                    bw.Write(EnCryptString(currentTcpPort.ToString()));
                    bw.Write(EnCryptString(serverTimeOutTcp.ToString()));
                    bw.Write(EnCryptString(serverAttemptsTcp.ToString()));

                    // Closing before CalculateServerTimeOutTcpIncrement means the file is complete
                    // on disk even if that call throws. In that case the catch still retries the
                    // whole save.
                    fileStream.Close();

                    // Rerun after every successful save, and also after a successful load, so
                    // whatever it derives follows the fields just stored.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    System.Threading.Thread.Sleep(500);
                }
                i += 1;
            }
            try
            {
                fileStream.Close();
            }
            catch
            {
                // ignored
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be saved", "");
            return false;
        }

        /// <summary>
        /// Fills the server fields from SI.bin, except when licenseType is 11. In that case fixed
        /// values are set without touching the file, and currentServer and the TCP address and port
        /// are left as they are. Each read or parse error is logged and retried up to five times. A
        /// missing file is logged once and returns false.
        /// </summary>
        private Boolean LoadCurrentServer()
        {
            // This branch returns before ProcessStart, so there is no matching ProcessStop to
            // call.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            // As in the other loaders, ProcessStop in the finally block runs after each attempt.
            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        // Values are read in the exact order SaveCurrentServer writes them; a file
                        // written with fewer fields makes ReadString throw EndOfStreamException,
                        // which is caught and retried.
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = DeCryptString(br.ReadString());
                        // Convert.ToInt16 throws FormatException on non-numeric text and
                        // OverflowException outside -32768 to 32767. Either is logged and retried,
                        // so a damaged file gives five log entries and then false.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        // The port is parsed as Int32, while the two TCP timing values below are
                        // Int16.
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Unlike the other loaders, every failed attempt is logged with the exception
                    // message, including a missing file, before deciding whether to retry.
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    // No retry for a missing file, since waiting will not create it.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    // Runs on success and on every failed attempt, after the return value has been
                    // chosen.
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Makes sure the helper process EEsrv.exe in mainDirectory is running, using a named mutex
        /// as the sign of it. If the mutex opens, nothing is started. Otherwise the process is
        /// launched with the argument "hide" and the mutex is polled up to six times. When it
        /// appears, HideServer is called. The method returns false only when the process cannot be
        /// started.
        /// </summary>
        private Boolean OpenServer()
        {
            ProcessStart();
            int i;
            var errorMessage = "";
            // The name must match the mutex the helper process creates, since the name is the only
            // link between the two processes.
            const string mutexName = "TeldeLio_S1";

            // Check if the Mutex already exist
            Boolean mutexExist = false;
            // OpenExisting only checks for the mutex and does not acquire it; the handle is closed
            // at once.
            try
            {
                Mutex.OpenExisting(mutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // The flag is set true when the mutex could not be opened, so a false value below
                // means the mutex was found.
                mutexExist = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                // Access denied leaves the flag false, so the method treats the mutex as present
                // and returns true without starting the process.
                System.DateTime ex3DateAndTime = System.DateTime.Now;
                SaveErrorLogEntry(ex3DateAndTime, "UnauthorizedAccessException", ex.Message);
            }
            catch (Exception ex)
            {
                // Any other error is logged and handled like a missing mutex, so the process is
                // started.
                System.DateTime ex2DateAndTime = System.DateTime.Now;
                SaveErrorLogEntry(ex2DateAndTime, "System::Threading::Mutex::OpenExisting Exception", ex.Message);
                mutexExist = true;
            }

            errorMessage = "";

            // Flag false means OpenExisting succeeded, so the process is treated as already
            // running.
            if (mutexExist == false)
            {
                // Mutex exist
                ProcessStop();
                return true;
            }

            // Mutex does not exist

            try
            {
                // Process.Start throws when the file is missing or cannot be run; that is logged
                // and returns false.
                Process.Start(mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception ex)
            {
                System.DateTime DateAndTime = System.DateTime.Now;
                SaveErrorLogEntry(DateAndTime, "Could not open the server file", ex.Message);
                //Sets the mouse cursor back to default mode
                ProcessStop();
                return false;
            }
            finally
            {
            }

            // Gives the new process time to create its mutex before the first check.
            Thread.Sleep(500);

            // Six checks with pauses of i times 100 ms after each failure, that is 0, 100, 200,
            // 300, 400 and 500 ms, so about 2 seconds in all including the first 500 ms wait.
            for (i = 0; i < 6; i++)
            {
                try
                {
                    // HideServer runs only after the mutex has been seen, so it acts on a process
                    // that is up.
                    Mutex.OpenExisting(mutexName).Close();
                    HideServer();

                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException ex)
                {
                    // The pause grows with each attempt, and the last message is kept for the log
                    // entry below.
                    Thread.Sleep(i * 100);
                    errorMessage = ex.Message;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(i * 100);
                    errorMessage = ex.Message;
                }
            }

            // The Mutex was not found or other error
            System.DateTime DateAndTime3 = System.DateTime.Now;
            // After six failed checks the last error message is logged, and the method still
            // returns true because the process was started.
            SaveErrorLogEntry(DateAndTime3, "Could not find the correct Mutex", errorMessage);
            //Sets the mouse cursor back to default mode
            ProcessStop();
            return true;
        }

        /// <summary>
        /// Shows an information box saying the server cannot be reached, in the language chosen by
        /// selectedLanguage. Any code other than "en", "no", "de" or "fi", including null, falls
        /// through to the last message.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;
            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";
            }
            // GetMessageTitle builds the box title from the chosen message text.
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Grants an administrator every access right held on loggedInUser. It sets read, save-new,
        /// save-changes and delete to Full for each module, sets the max-search limits to 32766,
        /// and turns on all the general permission flags. Rights of users who are not admin are
        /// left unchanged.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Only raises rights; it never lowers any, so calling it more than once has no further
            // effect.
            if (this.loggedInUser.Admin == true)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // Only the customer, order, bill, payment, document and offer modules have a
                // search limit; the template, verification, company and ticket modules get access
                // levels only.
                this.loggedInUser.CustomerMaxSearchResults = 32766;

                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;

                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 32766;

                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 32766;

                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 32766;

                this.loggedInUser.VerificationRead = UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                this.loggedInUser.VerificationDelete = UserAccess.Full;

                this.loggedInUser.CompanyRead = UserAccess.Full;
                this.loggedInUser.CompanySaveNew = UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                this.loggedInUser.CompanyDelete = UserAccess.Full;

                this.loggedInUser.TicketRead = UserAccess.Full;
                this.loggedInUser.TicketSaveNew = UserAccess.Full;
                this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                this.loggedInUser.TicketDelete = UserAccess.Full;

                this.loggedInUser.DocumentRead = UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                this.loggedInUser.DocumentDelete = UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = 32766;

                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 32766;

                // The remaining switches are plain booleans rather than UserAccess levels.
                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Returns the ID of an open credit bill for the customer and currency, reusing one if it
        /// exists and inserting a new one otherwise. It opens and closes the same connection once
        /// for each of up to three steps: find, read the customer's billing address, insert. On an
        /// SqlException it reports through SqlExceptionError and returns an empty string.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            string message = "";
            SqlConnection myConnection = new SqlConnection();
            // The connection built on the line above is replaced by the one ConnectToDatabase
            // returns; each step below opens it and its finally block closes it.
            myConnection = ConnectToDatabase(this.databaseConnection2);
            //Creates a credit bill
            string creditBillID = "";
            try
            {
                SqlCommand MyCommand = new SqlCommand();
                MyCommand.Connection = myConnection;
                MyCommand.CommandType = CommandType.Text;
                // Check if there are available credit bills
                message = "";
                // An open credit bill is active and not billed, accounted or terminated. With no
                // ORDER BY, if several match, whichever row the server returns first is used.
                message = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The SQL text contains no braces, so string.Format leaves it unchanged; a brace
                // added to any of these statements would make Format throw.
                MyCommand.CommandText = string.Format(message, Name);
                MyCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                myConnection.Open();
                SqlDataReader MyReader2 = MyCommand.ExecuteReader();
                // With no row, creditBillID stays empty, which sends the method to the create
                // branch.
                if (MyReader2.HasRows)
                {
                    MyReader2.Read();
                    creditBillID = MyReader2["CreditBillID"].ToString();
                }
            }
            catch (SqlException SQLexc)
            {
                SqlExceptionError(SQLexc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
            // When an open bill was found, billDate and finaliseCreditBill are not used and no row
            // is written.
            if (string.IsNullOrEmpty(creditBillID))
            {
                // Create a new bill if no credit bill has been found
                System.DateTime myDateAndTime = DateTime.Now;
                // Get the max bill number + specified incrementation number if BillNumber or IDs has been changed
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // An empty result from GetLatestValue aborts creation with an empty ID.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Convert.ToInt32 throws FormatException for non-numeric text, and only
                // SqlException is caught in this method. Example: latest 1040 with increment 1
                // gives 1041.
                string billNumber = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                // Make sure that the BillNumber is larger than minimum number to avoid doubble numbering
                if (Convert.ToInt32(billNumber) < this.minimumCreditBillNumber)
                {
                    // Raises a number below the configured minimum to the minimum: with minimum
                    // 2000 the 1041 above becomes 2000, while 2500 stays 2500.
                    billNumber = Convert.ToString(this.minimumCreditBillNumber);
                }

                //Get customer
                string billName = "";
                string billAddress1 = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";

                // If the customer is not found, every billing field stays an empty string and the
                // bill is still inserted with blank address fields.
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = myConnection;
                    MyCommand.CommandType = CommandType.Text;
                    message = "";
                    message = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    MyCommand.CommandText = string.Format(message, Name);
                    MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    myConnection.Open();
                    SqlDataReader MyReader2 = MyCommand.ExecuteReader();
                    if (MyReader2.HasRows)
                    {
                        MyReader2.Read();
                        billName = MyReader2["BillName"].ToString();
                        billAddress1 = MyReader2["BillAddress1"].ToString();
                        billAddress2 = MyReader2["BillAddress2"].ToString();
                        billZipCode = MyReader2["BillZipCode"].ToString();
                        billCity = MyReader2["BillCity"].ToString();
                        billCountry = MyReader2["BillCountry"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Insert into Database
                try
                {
                    SqlCommand MyCommand = new SqlCommand();
                    MyCommand.Connection = myConnection;
                    MyCommand.CommandType = CommandType.Text;
                    message = "";
                    // Active, Comment, the loss flags and Terminated are fixed literals; only
                    // Billed, the identifiers, the address, the dates and the users come from
                    // parameters. Accounted is always written as False.
                    message = string.Concat("INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('", "True", "', ");
                    //ID's
                    message = string.Concat(message, "@BillNumber, @CustomerID, @BillDate, @Billed, @Currency, '");
                    //Flags
                    message = string.Concat(message, "False", "', '", "", "', ");
                    //Customer
                    message = string.Concat(message, "@BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, '");
                    //Loss flags and Terminated
                    message = string.Concat(message, "False", "', '", "False", "', '", "False", "', ");
                    //Date
                    message = string.Concat(message, "@DateCreated, @DateModified, ");
                    //User
                    message = string.Concat(message, "@UserCreated, @UserModified); select @@identity as IdentityNo1");
                    MyCommand.CommandText = string.Format(message, Name);
                    MyCommand.Parameters.AddWithValue("@BillNumber", billNumber ?? "");
                    MyCommand.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    // The date parameters are passed as the text from ConvertToSqlDate and
                    // ConvertToSqlDateTime, with an empty string when those return null.
                    MyCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString gives "True" or "False", the same text the queries compare
                    // against, so a finalised bill is created as already billed and will not be
                    // found as open later.
                    MyCommand.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    MyCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    MyCommand.Parameters.AddWithValue("@BillName", billName);
                    MyCommand.Parameters.AddWithValue("@BillAddress1", billAddress1);
                    MyCommand.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    MyCommand.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    MyCommand.Parameters.AddWithValue("@BillCity", billCity);
                    MyCommand.Parameters.AddWithValue("@BillCountry", billCountry);
                    MyCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    MyCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    MyCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    MyCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    // The batch ends with select @@identity, so the reader's only row carries the
                    // new CreditBillID as IdentityNo1.
                    SqlDataReader IdentityReader1 = MyCommand.ExecuteReader();
                    if (IdentityReader1.HasRows)
                    {
                        IdentityReader1.Read();
                        creditBillID = IdentityReader1["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException SQLexc)
                {
                    SqlExceptionError(SQLexc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Save data to log file
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", creditBillID);
            }
            // Either the existing open bill's ID, the newly inserted ID, or an empty string after
            // a failure.
            return creditBillID;
        }

        /// <summary>
        /// Same as the full overload with finaliseCreditBill false, so the bill is created open.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current date and time as the bill date, and the bill is created open.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            System.DateTime myDateAndTime = DateTime.Now;
            return CreateCreditBill(customerID, currency, myDateAndTime, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link's ID. It first searches for
        /// an active link of that service post on any active, non-terminated credit bill. If one is
        /// found, its ID is returned and creditBillID is not used, so a service post is credited at
        /// most once. An SqlException gives an empty string.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string message = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            //Check if the service is already on a credit bill
            string creditServicePostID = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                message = "";
                // The join is on CreditBillID only, so a link to a different credit bill than the
                // one passed in also counts as existing.
                message = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand.CommandText = string.Format(message, this.Name);
                myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                myConnection.Open();
                SqlDataReader reader2 = myCommand.ExecuteReader();
                // If several links match, the first row returned is used.
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    creditServicePostID = reader2["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException SqlExc)
            {
                SqlExceptionError(SqlExc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // An insert happens only when no active link was found, so a repeat call for the same
            // service post returns the same ID.
            if (string.IsNullOrEmpty(creditServicePostID))
            {
                // Create service only if the data does not exist
                System.DateTime myDateAndTime = DateTime.Now;

                //Insert into Database
                //Create connection
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    message = "";
                    // Active is written as True and Terminated as False, the same values the
                    // lookup above tests, so this row is found by later calls.
                    message = string.Concat(
                        "INSERT INTO ",
                        "[CreditServicePost] " +
                        "([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES",
                        "(",
                        "'", "True", "',",
                        "@CreditBillID,",
                        "@ServicePostID,",
                        "'", "False","',",
                        "@DateCreated,",
                        "@DateModified,",
                        "@UserCreated,",
                        "@UserModified",
                        ")",
                        "; select @@identity as IdentityNo2");
                    myCommand.CommandText = string.Format(message, Name);
                    // creditBillID is not checked against the CreditBill table here; the database
                    // decides whether the value is valid.
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    // The IdentityNo2 column from the trailing select @@identity holds the new
                    // CreditServicePostID.
                    SqlDataReader IdentityReader2 = myCommand.ExecuteReader();
                    if (IdentityReader2.HasRows == true)
                    {
                        IdentityReader2.Read();
                        creditServicePostID = IdentityReader2["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException SqlExc)
                {
                    SqlExceptionError(SqlExc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Save data to log file
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Existing ID, new ID, or an empty string after an SQL error.
            return creditServicePostID;
        }

        /// <summary>
        /// Agreement post version of CreateCreditServicePost. It reuses an active link of the
        /// agreement post on any active, non-terminated credit bill, otherwise inserts one. It
        /// returns the link ID, or an empty string on an SqlException.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string message = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            //Check if the service is already on a credit bill
            string creditAgreementPostID = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                message = "";
                // As with service posts, a link on another open credit bill counts as existing, so
                // an agreement post is credited at most once.
                message = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand.CommandText = string.Format(message, this.Name);
                myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                myConnection.Open();
                SqlDataReader reader2 = myCommand.ExecuteReader();
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    creditAgreementPostID = reader2["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException SqlExc)
            {
                SqlExceptionError(SqlExc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // Only reached with an empty ID, so an existing link is never duplicated.
            if (string.IsNullOrEmpty(creditAgreementPostID))
            {
                // Create service only id the data does not exist
                System.DateTime myDateAndTime = DateTime.Now;

                //Insert into Database
                //Create connection
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    message = "";
                    // Same column layout as CreditServicePost with AgreementPostID; the identity
                    // alias is IdentityNo3.
                    message = string.Concat(
                        "INSERT INTO ",
                        "[CreditAgreementPost] " +
                        "([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES",
                        "(",
                        "'", "True", "',",
                        "@CreditBillID,",
                        "@AgreementPostID,",
                        "'", "False", "',",
                        "@DateCreated,",
                        "@DateModified,",
                        "@UserCreated,",
                        "@UserModified",
                        ")",
                        "; select @@identity as IdentityNo3");
                    myCommand.CommandText = string.Format(message, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    SqlDataReader IdentityReader3 = myCommand.ExecuteReader();
                    if (IdentityReader3.HasRows == true)
                    {
                        IdentityReader3.Read();
                        creditAgreementPostID = IdentityReader3["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException SqlExc)
                {
                    SqlExceptionError(SqlExc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Save data to log file
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Existing ID, new ID, or an empty string after an SQL error.
            return creditAgreementPostID;
        }

        /// <summary>
        /// Fee post version of the same pattern. It returns the active link of the fee post on any
        /// active, non-terminated credit bill, or inserts a new link on creditBillID. It returns an
        /// empty string on an SqlException.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string message = "";
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            //Check if the service is already on a credit bill
            string creditFeePostID = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                message = "";
                // A matching link on any open credit bill is returned unchanged, so a fee post is
                // credited at most once.
                message = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                myCommand.CommandText = string.Format(message, Name);
                myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                myConnection.Open();
                SqlDataReader reader2 = myCommand.ExecuteReader();
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    creditFeePostID = reader2["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException SqlExc)
            {
                SqlExceptionError(SqlExc);
                return "";
            }
            finally
            {
                myConnection.Close();
            }

            // Insert only when no active link exists.
            if (string.IsNullOrEmpty(creditFeePostID))
            {
                // Create service only id the data does not exist
                System.DateTime myDateAndTime = DateTime.Now;

                //Insert into Database
                //Create connection
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    message = "";
                    // Same layout as the other link tables with FeePostID; the new identity comes
                    // back as IdentityNo4.
                    message = string.Concat(
                        "INSERT INTO ",
                        "[CreditFeePost] " +
                        "([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES",
                        "(",
                        "'", "True", "',",
                        "@CreditBillID,",
                        "@FeePostID,",
                        "'", "False", "',",
                        "@DateCreated,",
                        "@DateModified,",
                        "@UserCreated,",
                        "@UserModified",
                        ")",
                        "; select @@identity as IdentityNo4");
                    myCommand.CommandText = string.Format(message, Name);
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    myCommand.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateAndTime) ?? "");
                    myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myConnection.Open();
                    SqlDataReader IdentityReader4 = myCommand.ExecuteReader();
                    if (IdentityReader4.HasRows == true)
                    {
                        IdentityReader4.Read();
                        creditFeePostID = IdentityReader4["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException SqlExc)
                {
                    SqlExceptionError(SqlExc);
                    return "";
                }
                finally
                {
                    myConnection.Close();
                }

                //Save data to log file
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            // Existing ID, new ID, or an empty string after an SQL error.
            return creditFeePostID;
        }
    }
}
