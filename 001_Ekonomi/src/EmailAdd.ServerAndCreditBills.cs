/*
 * Reads and writes the encrypted server and connection settings, starts the local server process
 * when its named mutex is absent, and creates credit bills and the rows that link service,
 * agreement and fee posts to them. The settings readers try up to five times, half a second apart,
 * and the server record must be read in the same field order that SaveCurrentServer writes it.
 * CreateCreditBill reuses an open credit bill for the customer and currency, or inserts one with
 * the next bill number and the customer's billing address. Each post method likewise returns an
 * existing live link or inserts a new one. Every database step opens and then closes the one
 * connection from ConnectToDatabase, and a SqlException is passed to SqlExceptionError and gives
 * an empty string.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Management;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Threading;
using BarcodeLib;
using System.Net.Sockets;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class EmailAdd : Form
    {
        /// <summary>
        /// Loads currentConnectionName from CI.tmp and returns true on success. It returns false at
        /// once if the file is missing, and after five failed attempts for any other error.
        /// </summary>
        bool LoadCurrentConnection()
        {
            // ProcessStart is called once before the loop, but the finally block is inside the
            // loop, so ProcessStop runs after every attempt, including the one that returns.
            ProcessStart();
            BinaryReader binaryReader;
            FileStream fs = null;
            // Each failed attempt that is not a missing file sleeps 500 ms, so five failures wait
            // about 2.5 seconds in total before the error is logged.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    try
                    {
                        // The file name is appended directly to tempDirectory, so that path needs
                        // its trailing separator.
                        fs = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                        binaryReader = new BinaryReader(fs);
                        // The file holds one length-prefixed string, which is decrypted to get the
                        // connection name.
                        currentConnectionName = DeCryptString(binaryReader.ReadString());
                        fs.Close();
                        return true;
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            // If the FileStream constructor threw, fs is still null or holds an
                            // already closed stream from an earlier attempt, and the empty catch
                            // absorbs whatever Close throws.
                            fs.Close();
                        }
                        catch (Exception en)
                        {
                        }
                        // A missing file means no connection has been saved, so there is no retry
                        // and nothing is logged.
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        // Other errors, such as the file being locked by another process, are
                        // retried after a pause.
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            // Only reached after five consecutive failures that were not FileNotFoundException.
            DateTime errorDateTime = DateTime.Now;
            SaveErrorLogEntry(errorDateTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin as nine encrypted values in a fixed order, which
        /// LoadCurrentServer reads back in the same order. Adding, removing or reordering a field
        /// here needs the same change there. Returns false after five failed attempts.
        /// </summary>
        bool SaveCurrentServer(bool localServer, string serverName)
        {
            BinaryWriter binaryWriter;
            FileStream fs = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    // FileMode.Create replaces any existing SI.bin, so each save writes the whole
                    // record from scratch.
                    fs = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    binaryWriter = new BinaryWriter(fs);
                    // Each value is written as one item that LoadCurrentServer reads back with
                    // ReadString before decrypting.
                    binaryWriter.Write(EnCryptBool(localServer));
                    binaryWriter.Write(EnCryptString(serverName));
                    // Numbers are stored as decimal text and then encrypted. LoadCurrentServer
                    // parses them back with Convert.ToInt16 or Convert.ToInt32, so they must stay
                    // within those ranges.
                    binaryWriter.Write(EnCryptString(serverTimeOut.ToString()));
                    binaryWriter.Write(EnCryptString(userDefinedServerKey));
                    binaryWriter.Write(EnCryptBool(boolTcpClient));
                    binaryWriter.Write(EnCryptString(currentTcpIPAdress));
                    binaryWriter.Write(EnCryptString(currentTcpPort.ToString()));
                    binaryWriter.Write(EnCryptString(serverTimeOutTcp.ToString()));
                    binaryWriter.Write(EnCryptString(serverAttemptsTcp.ToString()));
                    fs.Close();
                    // Called only after a successful write, with the values now in the fields, the
                    // same way LoadCurrentServer calls it after a successful read.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception e)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception en)
                    {
                    }
                    // Retries after 500 ms, for example when another process holds the file open.
                    Thread.Sleep(500);
                }
            }
            // Closes whatever stream the last failed attempt left open. A null fs throws here, and
            // the empty catch absorbs it.
            try
            {
                fs.Close();
            }
            catch (Exception e)
            {
            }
            DateTime errorDateTime = DateTime.Now;
            SaveErrorLogEntry(errorDateTime, "The server information could not be saved", "");
            return false;

        }

        /// <summary>
        /// Fills the server fields from SI.bin, which SaveCurrentServer writes. For licenseType 11
        /// it sets fixed values and returns without reading the file, leaving currentServer, the
        /// TCP address and port, and the TCP timeout and attempt values unchanged.
        /// </summary>
        bool LoadCurrentServer()
        {
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                boolTcpClient = false;
                return true;
            }

            ProcessStart();
            BinaryReader binaryReader;
            FileStream fs = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    try
                    {
                        fs = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        binaryReader = new BinaryReader(fs);
                        // Read order must match the write order in SaveCurrentServer exactly: the
                        // local flag, server name, timeout, key, TCP flag, IP address, port, TCP
                        // timeout and TCP attempts.
                        boolLocalServer = DeCryptBool(binaryReader.ReadString());
                        if (licenseType == 11)
                        {
                            boolLocalServer = true;
                        }
                        currentServer = DeCryptString(binaryReader.ReadString());
                        // Convert.ToInt16 throws on text that is not a number, or outside -32768
                        // to 32767, such as "40000". That exception is caught below, logged and
                        // retried like any read error.
                        serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                        boolTcpClient = DeCryptBool(binaryReader.ReadString());
                        currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                        // The port is parsed as Int32, unlike the Int16 timeout and attempt values
                        // around it.
                        currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
                        serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                        fs.Close();
                        CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception e)
                    {
                        // Every failed attempt is logged with its own message before the retry, so
                        // one failed load can leave up to five entries plus the final summary
                        // entry.
                        DateTime errorDateTime = DateTime.Now;
                        SaveErrorLogEntry(errorDateTime, e.Message, "");

                        try
                        {
                            fs.Close();
                        }
                        catch (Exception en)
                        {
                        }
                        // A missing SI.bin returns false at once, after the entry above has been
                        // logged.
                        if (e is FileNotFoundException)
                        {
                            return false;
                        }
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            // Reached only after five failures that were not FileNotFoundException.
            DateTime errorDateTime2 = DateTime.Now;
            SaveErrorLogEntry(errorDateTime2, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Makes sure the server process is running, using the named mutex as the sign that it is.
        /// Returns false only if launching EEsrv.exe throws. If the mutex never appears after a
        /// launch, it logs the problem and still returns true.
        /// </summary>
        bool OpenServer()
        {
            ProcessStart();
            string mutexName = "EconExact_S1";
            bool mutexExists = false;
            try
            {
                // Opens the mutex only to test whether it exists, and closes the handle at once.
                Mutex.OpenExisting(mutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // mutexExists is set true when the mutex cannot be opened, and true is the case
                // that goes on to start the server.
                mutexExists = true;
            }
            catch (UnauthorizedAccessException ua)
            {
                DateTime errorDateTime = DateTime.Now;
                SaveErrorLogEntry(errorDateTime, "UnauthorizedAccessException", ua.Message);
            }
            catch (Exception exp)
            {
                // Any other failure is logged and handled like an absent mutex, so the server is
                // started.
                DateTime errorDateTime = DateTime.Now;
                SaveErrorLogEntry(errorDateTime, "System::Threading::Mutex::OpenExisting Exception", exp.Message);
                mutexExists = true;
            }


            string mutexExistsMessage = "";
            // The mutex was opened, so the server is taken to be running and no process is
            // started.
            if (!mutexExists)
            {
                ProcessStop();
                return true;
            }

            try
            {
                // Starts EEsrv.exe from mainDirectory with the argument "hide" and does not wait
                // for it to exit.
                Process serverPocess = new Process();
                serverPocess.StartInfo.FileName = mainDirectory + "EEsrv.exe";
                serverPocess.StartInfo.Arguments = "hide";
                serverPocess.Start();
            }
            catch (Exception e)
            {
                // A launch failure, such as a missing executable, is the only path that returns
                // false.
                DateTime errorDateTime = DateTime.Now;
                SaveErrorLogEntry(errorDateTime, "Could not open the server file", e.Message);
                ProcessStop();
                return false;
            }
            finally
            {
            }
            
            // Gives the new process a first half second to create its mutex before polling starts.
            Thread.Sleep(500);

            // Polls six times and sleeps i × 100 ms after each miss (0, 100, 200, 300, 400 and 500
            // ms), so the waiting adds up to 1.5 s after the first 500 ms.
            for (int i =0; i<6; i ++)
            {
                try
                {
                    Mutex.OpenExisting(mutexName).Close();
                    // HideServer runs only once the mutex can be opened, that is, after the
                    // started server has created it.
                    HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException ere)
                {
                    Thread.Sleep(i * 100);
                    // Keeps only the latest failure message, which is the one logged below.
                    mutexExistsMessage = ere.Message;                 
                }
                catch (Exception ere)
                {
                    Thread.Sleep(i *100);
                    mutexExistsMessage = ere.Message;
                }
            }

            // Reached after all six polls failed. The last exception message is logged, and the
            // method still returns true.
            DateTime errorDateTime2 = DateTime.Now;
            SaveErrorLogEntry(errorDateTime2, "Could not find the correct Mutex", mutexExistsMessage);

            ProcessStop();

            return true;
        }

        /// <summary>
        /// Shows the no-connection message in the selected language. Any language code other than
        /// the four checked, including null or empty, gets the text in the final branch.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string containsMessage;
            if (selectedLanguage == "en")
            {
                containsMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                containsMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                containsMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                containsMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                containsMessage = "Det går inte att ansluta till servern.";

            }
            // The title comes from GetMessageTitle, given the message text itself.
            MessageBox.Show(containsMessage, GetMessageTitle(containsMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);

        }

        /// <summary>
        /// For an admin, raises every listed access right to Full, turns on every feature flag and
        /// sets the search result caps. A user who is not an admin is left unchanged.
        /// </summary>
        void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Search caps are set for customers, orders, bills, payments, documents and
                // offers. The template, verification, company and ticket rights in this method
                // have no cap assigned.
                loggedInUser.CustomerMaxSearchResults = 32766;
                loggedInUser.TemplateRead = UserAccess.Full;
                loggedInUser.TemplateSaveNew = UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete = UserAccess.Full;
                loggedInUser.OrderRead = UserAccess.Full;
                loggedInUser.OrderSaveNew = UserAccess.Full;
                loggedInUser.OrderSaveChanges = UserAccess.Full;
                loggedInUser.OrderDelete = UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                loggedInUser.BillRead = UserAccess.Full;
                loggedInUser.BillSaveNew = UserAccess.Full;
                loggedInUser.BillSaveChanges = UserAccess.Full;
                loggedInUser.BillDelete = UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                loggedInUser.PaymentRead = UserAccess.Full;
                loggedInUser.PaymentSaveNew = UserAccess.Full;
                loggedInUser.PaymentSaveChanges = UserAccess.Full;
                loggedInUser.PaymentDelete = UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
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
                loggedInUser.DocumentMaxSearchResults = 32766;
                loggedInUser.OfferRead = UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete = UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = 32766;
                // The feature permissions are plain booleans, not UserAccess levels.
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
        /// Returns the ID of an open credit bill for the customer and currency, creating one when
        /// none exists, or "" on failure. An existing bill is returned as it is, so billDate and
        /// finaliseCreditBill apply only to a newly inserted bill.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill)
        {
            SqlConnection con = new SqlConnection();
            SqlCommand command;
            string returnValue = "";
            // The connection from ConnectToDatabase is reused by the three database steps below,
            // and each step opens and closes it again.
            con = ConnectToDatabase(databaseConnection2);


            SqlDataReader reader;

            try
            {
                command = new SqlCommand();
                command.Connection = con;
                command.CommandType = CommandType.Text;
                String commandText = "";
                // An open credit bill is one that is active and not yet billed, accounted or
                // terminated. Only such a bill for the same customer and currency is reused.
                commandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                
                // The text has no format placeholders, so string.Format leaves it unchanged.
                command.CommandText = string.Format(commandText, this.Name);
                // A null argument is sent as an empty string, which matches no rows instead of
                // failing.
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                con.Open();
                reader = command.ExecuteReader();

                // When several open bills match, the first row read is used. The query has no
                // ORDER BY, so which row comes first is up to the database.
                if (reader.HasRows)
                {
                    //An unfinished creditbill already exist
                   reader.Read();
                   returnValue = reader["CreditBillID"].ToString();    
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                con.Close();
            }
            // An empty returnValue here means no open bill was found, so a new one is built.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDateTime = DateTime.Now;

                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // An empty latest value is treated as a failure, and nothing is inserted.
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // The new number is the latest bill number plus increamentCreditBillNumber. For
                // example, latest "1041" with an increment of 1 gives "1042". The latest value
                // must be integer text, because Convert.ToInt32 is not inside a catch here.
                string billNumberString = Convert.ToString(Convert.ToInt32(latestBillNumber)+ increamentCreditBillNumber);
                // Raises the number to the minimum when the sum is below it. For example, latest
                // "0", increment 1 and a minimum of 1000 give "1000".
                if (Convert.ToInt32(billNumberString) < minimumCreditBillNumber)
                {
                    Int64 billNumber = minimumCreditBillNumber;
                    billNumberString = billNumber.ToString();
                }

                // These stay empty if the customer row is not found, and the insert then goes
                // ahead with a blank billing address.
                string Name1 = "";
                string Address1 = "";
                string Address2 = "";
                string ZipCode = "";
                string Place1 = "";
                string Country = "";

                try
                {
                    command = new SqlCommand();
                    command.Connection = con;
                    command.CommandType = CommandType.Text;
                    String commandText = "";
                    // The customer's billing address is copied onto the credit bill when it is
                    // created, so later changes to the customer do not change this bill.
                    commandText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    command.CommandText = string.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    con.Open();
                    reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        Name1 = reader["BillName"].ToString();
                        Address1 = reader["BillAddress1"].ToString();
                        Address2 = reader["BillAddress2"].ToString();
                        ZipCode = reader["BillZipCode"].ToString();
                        Place1 = reader["BillCity"].ToString();
                        Country = reader["BillCountry"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                

                try
                {
                    command = new SqlCommand();
                    command.Connection = con;
                    command.CommandType = CommandType.Text;
                    String commandText = "";
                    // Accounted, SuspectedLoss, ActualLoss and Terminated start as 'False' and
                    // Comment as empty. The trailing select returns the new identity in the same
                    // batch, and the reader picks it up.
                    commandText = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                        + "VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', "
                        + "@BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    command.CommandText = string.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@BillNumber", billNumberString);
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    command.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString gives "True" or "False", matching the text flag values used in
                    // the queries.
                    command.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    command.Parameters.AddWithValue("@Currency", currency ?? "");
                    command.Parameters.AddWithValue("@BillName", Name1);
                    command.Parameters.AddWithValue("@BillAddress1", Address1);
                    command.Parameters.AddWithValue("@BillAddress2", Address2);
                    command.Parameters.AddWithValue("@BillZipCode", ZipCode);
                    command.Parameters.AddWithValue("@BillCity", Place1);
                    command.Parameters.AddWithValue("@BillCountry", Country);
                    // DateCreated and DateModified get the same timestamp, taken once before the
                    // inserts.
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    reader = command.ExecuteReader();
                    
                    // Without a returned row the ID stays empty, and "" is returned to the caller.
                    if (reader.HasRows)
                    {
                        reader.Read();
                        returnValue = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    con.Close();
                }

                // The audit entry is written with the new bill's ID and the Insert type.
                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", returnValue);
            }
            return returnValue;
        }

        /// <summary>
        /// Creates or reuses an open credit bill dated billDate that is not finalised.
        /// </summary>
        string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Same as above, with the current date and time as the bill date.
        /// </summary>
        string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Returns the ID of the link row between a service post and a credit bill, inserting one
        /// if needed, or "" on a SqlException.
        /// </summary>
        string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection con = new SqlConnection();
            SqlCommand command;
            string returnValue = "";
            con = ConnectToDatabase(databaseConnection2);


            SqlDataReader reader;
            try
            {
                command = new SqlCommand();
                command.Connection = con;
                command.CommandType = CommandType.Text;
                String commandText = "";
                // The lookup matches the service post on any active credit bill that is not
                // terminated, not just on creditBillID. So if the post is already linked
                // elsewhere, that existing link's ID is returned and nothing is added to
                // creditBillID.
                commandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(commandText, this.Name);
                command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                con.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    //A row already exist. return the already existed row
                    reader.Read();
                    returnValue = reader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                con.Close();
            }
            // An insert happens only when no live link to the service post exists.
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDateTime = DateTime.Now;

                try
                {
                    command = new SqlCommand();
                    command.Connection = con;
                    command.CommandType = CommandType.Text;
                    String commandText = "";
                    // The new link row starts active and not terminated, and the trailing select
                    // returns its identity.
                    commandText = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                        + "VALUES('True', @CreditBillID, "
                        + "@ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    command.CommandText = string.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    SqlDataReader readers2;
                    readers2 = command.ExecuteReader();
                    if (readers2.HasRows)
                    {
                        readers2.Read();
                        returnValue = readers2["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // The change is logged as an Update of the parent credit bill, not as an insert
                // into CreditServicePost.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return returnValue;
        }

        /// <summary>
        /// Does the same as CreateCreditServicePost, but for agreement posts in
        /// CreditAgreementPost.
        /// </summary>
        string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection con = new SqlConnection();
            SqlCommand command;
            string returnValue = "";
            con = ConnectToDatabase(databaseConnection2);


            SqlDataReader reader;
            try
            {
                command = new SqlCommand();
                command.Connection = con;
                command.CommandType = CommandType.Text;
                String commandText = "";
                // As with service posts, an agreement post already linked to any live credit bill
                // returns that link, even when it belongs to a different bill than creditBillID.
                commandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(commandText, this.Name);
                command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                con.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    //A row already exist. return the already existed row
                    reader.Read();
                    returnValue = reader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                con.Close();
            }
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDateTime = DateTime.Now;

                try
                {
                    command = new SqlCommand();
                    command.Connection = con;
                    command.CommandType = CommandType.Text;
                    String commandText = "";
                    // The identity column is named IdentityNo3, which is the name the reader below
                    // must use.
                    commandText = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                        + "VALUES('True', @CreditBillID, "
                        + "@AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    command.CommandText = string.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    SqlDataReader readers2;
                    readers2 = command.ExecuteReader();
                    if (readers2.HasRows)
                    {
                        readers2.Read();
                        returnValue = readers2["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // Logged as an Update of the credit bill, the same as for service posts.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return returnValue;
        }

        /// <summary>
        /// Does the same as CreateCreditServicePost, but for fee posts in CreditFeePost.
        /// </summary>
        string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection con = new SqlConnection();
            SqlCommand command;
            string returnValue = "";
            con = ConnectToDatabase(databaseConnection2);


            SqlDataReader reader;
            try
            {
                command = new SqlCommand();
                command.Connection = con;
                command.CommandType = CommandType.Text;
                String commandText = "";
                // A fee post already linked to any active, non-terminated credit bill returns that
                // existing link instead of gaining a new one.
                commandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(commandText, this.Name);
                command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                con.Open();
                reader = command.ExecuteReader();

                if (reader.HasRows)
                {
                    //A row already exist. return the already existed row
                    reader.Read();
                    returnValue = reader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                con.Close();
            }
            if (string.IsNullOrEmpty(returnValue))
            {
                DateTime currentDateTime = DateTime.Now;

                try
                {
                    command = new SqlCommand();
                    command.Connection = con;
                    command.CommandType = CommandType.Text;
                    String commandText = "";
                    // The identity column is named IdentityNo4, which is the name the reader below
                    // must use.
                    commandText = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) "
                        + "VALUES('True', @CreditBillID, "
                        + "@FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    command.CommandText = string.Format(commandText, this.Name);
                    command.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(currentDateTime) ?? "");
                    command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    con.Open();
                    SqlDataReader readers2;
                    readers2 = command.ExecuteReader();
                    if (readers2.HasRows)
                    {
                        readers2.Read();
                        returnValue = readers2["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return "";
                }
                finally
                {
                    con.Close();
                }
                // Logged as an Update of the credit bill, the same as for the other post types.
                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the value of column in the row whose ID column equals IDENT_CURRENT(table), the
        /// last identity generated for that table. It returns "0" when no such row matches and ""
        /// on a SqlException.
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            string returnValue = "";
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection con = new SqlConnection();
            string commandSearchOnlyActive = "";
            if (searchOnlyActive == true)
            {
                // With searchOnlyActive, an inactive latest row matches nothing, so "0" is
                // returned even if other active rows exist.
                commandSearchOnlyActive = " AND Active = 'True'";
            }

            con = ConnectToDatabase(databaseConnection2);
            returnValue = "";
            try
            {
                command = new SqlCommand();
                command.Connection = con;
                command.CommandType = CommandType.Text;
                string commandText = "";
                // Table and column names cannot be SQL parameters, so they are joined into the
                // command text as given.
                commandText = "SELECT  " + column + " FROM " + table + "  WHERE " + ID + " = IDENT_CURRENT('" + table + "') " + commandSearchOnlyActive;
                command.CommandText = string.Format(commandText, this.Name);   
                con.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // The loop keeps the value from the last row read. An ID that matches once
                    // gives a single row.
                    while (reader.Read())
                    {
                        returnValue = reader[column].ToString();                  
                    }
                }
                else
                {
                    // No matching row is reported as "0", not as an empty string.
                    returnValue = "0";
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                con.Close();
            }
            // A NULL column value gives "" through DBNull's ToString and is turned into "0" here.
            // Only a SqlException makes the method return an empty string.
            if (string.IsNullOrEmpty(returnValue))
            {
                returnValue = "0";
            }
            return returnValue;
        }
    }
}
