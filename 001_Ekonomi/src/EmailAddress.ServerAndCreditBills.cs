/*
 * Reads and writes the encrypted connection and server settings files, starts the local server
 * process and waits for its named mutex, gives administrators full rights, and creates credit
 * bills with their linked service, agreement and fee posts in SQL Server. SaveCurrentServer and
 * LoadCurrentServer must write and read the settings fields in the same order. Both retry up to
 * five times on I/O errors and log through SaveErrorLogEntry when they give up. Each credit method
 * first looks for a matching active row and returns its ID; otherwise it inserts a row, reads the
 * new identity and writes a log entry. Every database step opens and closes the same connection,
 * and any SqlException makes the method return an empty string. The post methods take a credit
 * bill ID, such as the one CreateCreditBill returns, and link one source post to it.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.DirectoryServices;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class EmailAddress : Form
    {
        /// <summary>
        /// Reads the current connection name from the encrypted CI.tmp file in the temp directory
        /// and stores it in currentConnectionName. Returns true on success. Returns false at once
        /// if the file does not exist, and returns false after five failed attempts with other
        /// errors, writing one log entry in that case.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            // ProcessStart is called once here, but ProcessStop runs in the finally block on every
            // pass of the loop, including the pass that returns.
            this.ProcessStart();
            FileStream input = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // Opening the file can fail while another writer holds it, so any error other
                    // than a missing file is retried after a 500 ms pause.
                    input = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader reader = new BinaryReader(input);
                    this.currentConnectionName = DeCryptString(reader.ReadString());
                    input.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    // If the FileStream constructor threw, input is still null or holds the
                    // previous attempt's stream, so Close may throw; the empty catch keeps that
                    // from escaping the retry loop.
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file will not appear by waiting, so this case returns false
                    // without a log entry or any further attempts.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    this.ProcessStop();
                }
                num++;
            }
            // Reached only when all five attempts failed with errors other than a missing file.
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin in the server directory. Each value is passed
        /// through EnCryptBool or EnCryptString and written as a length-prefixed string. The order
        /// is: local flag, server name, timeout, server key, TCP flag, TCP address, TCP port, TCP
        /// timeout, TCP attempts. LoadCurrentServer reads them back in exactly this order, so any
        /// added or reordered field must change both methods together.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveCurrentServer([MarshalAs(UnmanagedType.U1)] bool localServer, string serverName)
        {
            FileStream output = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so a failed attempt partway
                    // through can leave a partial file until a later attempt rewrites it.
                    output = new FileStream(this.serverDirectory + "SI.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(output);
                    writer.Write(EnCryptBool(localServer));
                    writer.Write(EnCryptString(serverName));
                    // The numeric settings are saved as their decimal text so they can share the
                    // string encryption; LoadCurrentServer turns them back with Convert.ToInt16 or
                    // Convert.ToInt32.
                    short num2 = this.serverTimeOut;
                    writer.Write(EnCryptString(num2.ToString()));
                    string userDefinedServerKey = this.userDefinedServerKey;
                    writer.Write(EnCryptString(userDefinedServerKey));
                    bool boolTcpClient = this.boolTcpClient;
                    writer.Write(EnCryptBool(boolTcpClient));
                    userDefinedServerKey = this.currentTcpIPAdress;
                    writer.Write(EnCryptString(userDefinedServerKey));
                    int currentTcpPort = this.currentTcpPort;
                    writer.Write(EnCryptString(currentTcpPort.ToString()));
                    short serverTimeOutTcp = this.serverTimeOutTcp;
                    writer.Write(EnCryptString(serverTimeOutTcp.ToString()));
                    short serverAttemptsTcp = this.serverAttemptsTcp;
                    writer.Write(EnCryptString(serverAttemptsTcp.ToString()));
                    output.Close();
                    // The TCP timeout increment depends on the values just saved, so it is
                    // recalculated only after a write that succeeded.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception)
                {
                    // The stream may be null or already closed here; the empty catch ignores the
                    // error Close can raise in that case.
                    try
                    {
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(500);
                }
                num++;
            }
            // After the fifth failure the last stream is closed once more before the failure is
            // logged and false is returned.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The server information could not be saved", "");
            return false;
        }

        /// <summary>
        /// Fills the server settings fields from SI.bin and recalculates the TCP timeout increment.
        /// Returns true on success. Returns false at once if the file is missing, and false after
        /// five failed attempts with other errors. Every failed attempt is logged with its
        /// exception message.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // With licenseType 11 the file is not read at all: the method forces a local server
            // with a 20 second timeout, a fixed key and no TCP client, and leaves currentServer
            // and the TCP address, port and limits as they were.
            if (this.licenseType == (short)11){
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "<server-key>";
                this.boolTcpClient = false;
                return true; 
            }
            this.ProcessStart();
            BinaryReader reader;
            FileStream input = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    input = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    reader = new BinaryReader(input);
                    // The reads must follow the write order used in SaveCurrentServer. A short or
                    // corrupt file makes a read or a Convert call throw, and that attempt is then
                    // retried after 500 ms.
                    this.boolLocalServer = DeCryptBool(reader.ReadString());
                    if (this.licenseType == (short)11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = DeCryptString(reader.ReadString());
                    this.serverTimeOut = Convert.ToInt16(DeCryptString(reader.ReadString()));
                    this.userDefinedServerKey = DeCryptString(reader.ReadString());
                    this.boolTcpClient = DeCryptBool(reader.ReadString());
                    this.currentTcpIPAdress = DeCryptString(reader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(DeCryptString(reader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(reader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(reader.ReadString()));
                    input.Close();
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception exception)
                {
                    // Unlike LoadCurrentConnection, each failed attempt is logged here, so five
                    // failures produce six log entries including the final summary.
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, exception.Message, "");
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    this.ProcessStop();
                }
                num++;
            }
            // Reached only when all five attempts failed with errors other than a missing file.
            DateTime failedAt = DateTime.Now;
            SaveErrorLogEntry(failedAt, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Makes sure the server process is running by checking for its named mutex. If the mutex
        /// exists, or exists but cannot be accessed, the method returns true without starting
        /// anything. If the mutex is absent, it starts EEsrv.exe from the main directory with the
        /// argument "hide" and polls for the mutex. It returns false only when the process cannot
        /// be started.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OpenServer()
        {
            this.ProcessStart();
            int num3;
            bool flag = false;
            try
            {
                // The mutex is only probed here: it is opened and closed straight away and never
                // waited on.
                Mutex.OpenExisting("EconExact_S1").Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                flag = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                DateTime now = DateTime.Now;
                string Message = "UnauthorizedAccessException";
                string strADEntryPath = ex.Message;
                this.SaveErrorLogEntry(now, Message, strADEntryPath);
            }
            catch (Exception exception)
            {
                DateTime now2 = DateTime.Now;
                string Message2 = "System::Threading::Mutex::OpenExisting Exception";
                string strADEntryPath2 = exception.Message;
                this.SaveErrorLogEntry(now2, Message2, strADEntryPath2);
                flag = true;
            }

            string mutexValue = "";
            if (!flag)
            {
                this.ProcessStop();
                return true;
            }
            try
            {
                string FileName = this.mainDirectory + "EEsrv.exe";
                string Arguments = "hide";
                Process.Start(FileName, Arguments);
            }
            catch (Exception exception)
            {
                DateTime now2 = DateTime.Now;
                string Message2 = "Could not open the server file";
                string strADEntryPath2 = exception.Message;
                this.SaveErrorLogEntry(now2, Message2, strADEntryPath2);
                this.ProcessStop();
                return false;
            }
            // The 500 ms pause gives the new process time to create its mutex before the first
            // check.
            Thread.Sleep(500);
            num3 = 0;
            // Up to six checks with pauses of num3 * 100 ms, that is 0, 100, 200, 300, 400 and 500
            // ms. With the first 500 ms this waits about 2 s in all.
            while (num3 < 6)
            {
                try
                {
                    Mutex.OpenExisting("EconExact_S1").Close();
                    // HideServer is called only after the mutex is found, so it runs when the
                    // started process is known to be up.
                    this.HideServer();
                    this.ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException exception9)
                {
                    Thread.Sleep(num3 * 100);
                    // The last exception message is kept so the final log entry can show why the
                    // mutex was never found.
                    mutexValue = exception9.Message;
                }
                catch (Exception exception10)
                {
                    Thread.Sleep(num3 * 100);
                    mutexValue = exception10.Message;
                }
                num3++;
            }
            // The method still returns true after this point, so only the log entry records that
            // the mutex did not appear.
            DateTime failedAt = DateTime.Now;
            SaveErrorLogEntry(failedAt, "Could not find the correct Mutex", mutexValue);
            this.ProcessStop();
            return true;
        }

        /// <summary>
        /// Shows a connection failure message in the selected language. Any language code not
        /// matched below falls through to the final else text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string text;
            if (this.selectedLanguage == "en")
            {
                text = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                text = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                text = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage == "fi")
            {
                text = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                text = "Det går inte att ansluta till servern.";
            }
            // The dialog title comes from GetMessageTitle, based on the same message text.
            MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Does nothing unless the logged-in user is an admin. For an admin it sets every read,
        /// save-new, save-changes and delete right to UserAccess.Full and turns on all feature
        /// flags. It changes only the in-memory user object.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (this.loggedInUser.Admin == true)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // 0x7ffe is 32766. The caps are set only for the areas that have a search-result
                // limit field; Template, Verification, Company and Ticket have none.
                this.loggedInUser.CustomerMaxSearchResults = 0x7ffe;
                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;
                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = 0x7ffe;
                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = 0x7ffe;
                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = 0x7ffe;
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
                this.loggedInUser.DocumentMaxSearchResults = 0x7ffe;
                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = 0x7ffe;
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
        /// Returns the ID of an open credit bill for the customer and currency, or creates one. An
        /// open bill is one that is active and not billed, accounted or terminated. A new bill
        /// takes the next bill number, the customer's billing address and the given date;
        /// finaliseCreditBill sets its Billed column. Returns an empty string on an SQL error or
        /// when no latest bill number can be read. Only the creation path writes a log entry.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            string MessageStr = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            // The same connection object is opened and closed separately for each of the three
            // queries below. Closing it in each finally block lets the next step call Open again.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command3 = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                // The query has no ORDER BY, so if several open bills match, the first row the
                // server returns is reused.
                string str10 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                // The SQL text has no format placeholders, so string.Format returns it unchanged;
                // the values are bound as parameters.
                command3.CommandText = string.Format(str10, this.Name);
                command3.Parameters.AddWithValue("@Currency", currency ?? "");
                command3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                connection.Open();
                SqlDataReader reader2 = command3.ExecuteReader();
                // An existing open bill sets MessageStr and causes the creation block below to be
                // skipped, so the method returns that ID.
                if (reader2.HasRows)
                {
                    reader2.Read();
                    MessageStr = reader2["CreditBillID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(MessageStr))
            {
                DateTime now = DateTime.Now;
                // An empty result here means the latest number could not be read, and the method
                // stops without inserting a bill.
                string latestCreditBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestCreditBillNumber))
                {
                    return "";
                }
                // Example: a latest number of "1040" plus an increment of 1 gives "1041". A value
                // that is not numeric makes Convert.ToInt32 throw, and that exception is not
                // caught in this method.
                string billNumber = Convert.ToString(Convert.ToInt32(latestCreditBillNumber) + this.increamentCreditBillNumber);
                long latestBillNumber = Convert.ToInt32(billNumber);
                // Example: if the computed number is 1041 but the minimum is 2000, the new bill is
                // numbered 2000. This raises new numbers to the configured floor.
                if (latestBillNumber < this.minimumCreditBillNumber)
                {
                    long minimumCreditBillNumber = this.minimumCreditBillNumber;
                    billNumber = minimumCreditBillNumber.ToString();
                }
                string billName = "";
                string billAddress = "";
                string billAddress2 = "";
                string billZipCode = "";
                string billCity = "";
                string billCountry = "";
                // The billing name and address are copied from the customer onto the bill. If the
                // customer row is missing, all six fields stay empty and the bill is still
                // inserted.
                try
                {
                    SqlCommand command = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    string str9 = "";
                    str9 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    command.CommandText = string.Format(str9, this.Name);
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        billName = reader["BillName"].ToString();
                        billAddress = reader["BillAddress1"].ToString();
                        billAddress2 = reader["BillAddress2"].ToString();
                        billZipCode = reader["BillZipCode"].ToString();
                        billCity = reader["BillCity"].ToString();
                        billCountry = reader["BillCountry"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                try
                {
                    SqlCommand command2 = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    // The INSERT and "select @@identity" run as one batch, so the reader returns
                    // the identity the insert just generated as IdentityNo1. That value becomes
                    // the returned credit bill ID.
                    string str3 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";
                    command2.CommandText = string.Format(str3, this.Name);
                    command2.Parameters.AddWithValue("@BillNumber", billNumber ?? "");
                    command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    command2.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString gives "True" or "False", the same text the other flag columns
                    // store as literals.
                    command2.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    command2.Parameters.AddWithValue("@Currency", currency ?? "");
                    command2.Parameters.AddWithValue("@BillName", billName);
                    command2.Parameters.AddWithValue("@BillAddress1", billAddress);
                    command2.Parameters.AddWithValue("@BillAddress2", billAddress2);
                    command2.Parameters.AddWithValue("@BillZipCode", billZipCode);
                    command2.Parameters.AddWithValue("@BillCity", billCity);
                    command2.Parameters.AddWithValue("@BillCountry", billCountry);
                    command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader = command2.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        MessageStr = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                // The insert is logged against the new credit bill's own ID.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", MessageStr);
            }
            return MessageStr;
        }

        /// <summary>
        /// Creates or reuses an open credit bill with the given bill date and Billed set to false.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Creates or reuses an open credit bill dated now, with Billed set to false.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill and returns the link row's ID. If the service post
        /// already has an active link on any active, non-terminated credit bill, that existing ID
        /// is returned and creditBillID is ignored. Returns an empty string on an SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string text = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);  
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string Message = "";
                // The join limits duplicates to links on live bills, so a link on a terminated or
                // inactive bill does not stop a new link from being created.
                Message = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(Message, this.Name);
                command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    text = reader2["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(text))
            {
                DateTime now = DateTime.Now;
                try
                {
                    SqlCommand command2 = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    // The new identity is read back in the same batch as IdentityNo2 and returned
                    // as the link's ID.
                    string text5 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                    command2.CommandText = string.Format(text5, this.Name);
                    command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader = command2.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        string text6 = reader["IdentityNo2"].ToString();
                        text = text6;
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // The change is logged as an Update of the credit bill, not as an insert into the
                // link table.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return text;
        }

        /// <summary>
        /// Links an agreement post to a credit bill in the same way as CreateCreditServicePost. An
        /// active link on any live credit bill is returned instead of creating a second one.
        /// Returns an empty string on an SQL error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string text = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string Message = "";
                Message = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(Message, this.Name);
                command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    text = reader2["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(text))
            {
                DateTime now = DateTime.Now;
                try
                {
                    SqlCommand command2 = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    // The new identity is returned as IdentityNo3 from the same batch.
                    string text5 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                    command2.CommandText = string.Format(text5, this.Name);
                    command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader = command2.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        string text6 = reader["IdentityNo3"].ToString();
                        text = text6;
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // Logged as an Update of the credit bill passed in.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return text;
        }

        /// <summary>
        /// Links a fee post to a credit bill in the same way as CreateCreditServicePost. An active
        /// link on any active, non-terminated credit bill is returned instead of creating a new
        /// one. Returns an empty string on an SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string text = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string Message = "";
                Message = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                command.CommandText = string.Format(Message, this.Name);
                command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    text = reader2["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            if (string.IsNullOrEmpty(text))
            {
                DateTime now = DateTime.Now;
                try
                {
                    SqlCommand command2 = new SqlCommand
                    {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    // The new identity is returned as IdentityNo4 from the same batch.
                    string text5 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                    command2.CommandText = string.Format(text5, this.Name);
                    command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    command2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                    command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader = command2.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        string text6 = reader["IdentityNo4"].ToString();
                        text = text6;
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                    return "";
                }
                finally
                {
                    connection.Close();
                }
                // Logged as an Update of the credit bill passed in.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return text;
        }

        /// <summary>
        /// Reads one column from the row whose ID equals IDENT_CURRENT for the table, which is the
        /// last identity value generated for that table. The result is a string, and the
        /// empty-string and "0" cases mean different things. An SQL error returns an empty string.
        /// No matching row, or a NULL value, returns "0". searchOnlyActive adds an Active = 'True'
        /// filter, so an inactive latest row also gives "0".
        /// </summary>
        private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            bool flag1 = true;
            string str = "";
            if (searchOnlyActive == flag1)
            {
                str = " AND Active = 'True'";
            }
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string result = "";
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string text3 = "";
                // The table, column and ID names are joined straight into the SQL text, because
                // identifiers cannot be passed as parameters. Only the table name for
                // IDENT_CURRENT is bound as @Table.
                text3 = "SELECT  " + column + " FROM " + table  + "  WHERE " + ID + " = IDENT_CURRENT(@Table) " + str;
                command.CommandText = string.Format(text3, this.Name);
                command.Parameters.AddWithValue("@Table", table ?? "");
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    // If more than one row matches, the loop keeps the value of the last row read.
                    while (true)
                    {
                        if (!reader2.Read())
                        {
                            break;
                        }
                        result = reader2[column].ToString();
                    }
                }
                else
                {
                    result = "0";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return "";
            }
            finally
            {
                connection.Close();
            }
            // A DBNull column turns into an empty string through ToString, and this step maps it
            // to "0". The empty string therefore still means only an SQL error.
            if (string.IsNullOrEmpty(result))
            {
                result = "0";
            }
            return result;
        }
    }
}
