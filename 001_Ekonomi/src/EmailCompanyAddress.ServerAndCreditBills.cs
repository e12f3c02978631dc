/*
 * Persists and restores the connection name and server settings in small encrypted binary files,
 * starts the background server process when needed, widens an admin user's rights, and creates
 * credit bills and the rows that link posts to them. The file methods read or write a fixed
 * sequence of encrypted fields and retry up to five times, 500 ms apart. Each failure ends in a
 * SaveErrorLogEntry call and a false result. The credit methods first look for an existing live
 * row and reuse its ID; otherwise they insert one, read back the new identity and call
 * InsertLogEntry. They open and close one SqlConnection per query and return "" after
 * SqlExceptionError on any SQL failure.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// Reads currentConnectionName from CI.tmp in tempDirectory. The file holds one
        /// length-prefixed string, as written by BinaryWriter.Write(string), which is passed
        /// through DeCryptString. It returns true on the first successful read. It returns false at
        /// once if the file does not exist. After five failed attempts it logs an error and returns
        /// false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            this.ProcessStart();
            FileStream stream = null;

            // ProcessStart runs once before the loop, but the finally block below runs ProcessStop
            // on every pass, including the passes that return.
            for (int index = 0; index < 5; ++index)
            {
                try
                {
                    try
                    {
                        // Any exception other than FileNotFoundException, such as the file being
                        // locked by another process, leads to a 500 ms pause and another attempt.
                        stream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                        this.currentConnectionName = this.DeCryptString(new BinaryReader(stream).ReadString());
                        stream.Close();
                        return true;
                    }
                    catch (Exception exception)
                    {
                        try
                        {
                            // stream is still null if the FileStream constructor itself threw; the
                            // NullReferenceException from Close is swallowed by the empty catch.
                            stream.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // A missing file is not retried, because waiting will not create it. The
                        // caller gets false, and no error log entry is written for this case.
                        if (exception is FileNotFoundException)
                        {
                            return false;
                        }

                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    this.ProcessStop();
                }
            }

            // Reached only after five failed attempts, which means at least 2.5 seconds of
            // sleeping.
            DateTime time = DateTime.Now;
            this.SaveErrorLogEntry(time, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin in serverDirectory as nine encrypted,
        /// length-prefixed values, in the exact order LoadCurrentServer reads them. Adding,
        /// removing or reordering a field must be done in both methods, or every later field is
        /// read into the wrong variable. Only localServer and serverName come from the parameters;
        /// the other seven values come from fields. This method does not copy the parameters into
        /// boolLocalServer or currentServer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveCurrentServer([MarshalAs(UnmanagedType.U1)] bool localServer, string serverName)
        {
            FileStream stream = null;

            for (int index = 0; index < 5; ++index)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so no trailing bytes from an
                    // earlier, longer write survive after the nine values.
                    stream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(stream);
                    writer.Write(this.EnCryptBool(localServer));
                    writer.Write(this.EnCryptString(serverName));
                    // Numbers are stored as encrypted decimal strings. LoadCurrentServer parses
                    // the timeouts and attempt count with Convert.ToInt16, so a saved value above
                    // 32767 makes that load throw OverflowException.
                    writer.Write(this.EnCryptString(this.serverTimeOut.ToString()));
                    writer.Write(this.EnCryptString(this.userDefinedServerKey));
                    writer.Write(this.EnCryptBool(this.boolTcpClient));
                    writer.Write(this.EnCryptString(this.currentTcpIPAdress));
                    writer.Write(this.EnCryptString(this.currentTcpPort.ToString()));
                    writer.Write(this.EnCryptString(this.serverTimeOutTcp.ToString()));
                    writer.Write(this.EnCryptString(this.serverAttemptsTcp.ToString()));
                    // Closing the FileStream flushes what the BinaryWriter wrote, so the file is
                    // complete before success is reported.
                    stream.Close();
                    // Runs after a successful save, just as after a successful load, so the
                    // derived TCP timeout increment is recomputed from the settings just written.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        stream.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Unlike the loaders, this method has no early exit for a missing file,
                    // because Create makes one. A missing directory or a locked file therefore
                    // uses all five attempts.
                    Thread.Sleep(500);
                }
            }

            // After the last failed attempt the stream is closed once more. Closing an already
            // closed FileStream does nothing, and a null stream's exception is swallowed.
            try
            {
                stream.Close();
            }
            catch (Exception)
            {
            }

            DateTime time = DateTime.Now;
            this.SaveErrorLogEntry(time, "The server information could not be saved", "");
            return false;
        }

        /// <summary>
        /// Fills the server fields from SI.bin in the order SaveCurrentServer writes them, then
        /// recomputes the TCP timeout increment. For licenseType 11 it skips the file and sets
        /// fixed local-server values instead. In that case currentServer, currentTcpIPAdress,
        /// currentTcpPort, serverTimeOutTcp and serverAttemptsTcp keep whatever values they already
        /// had.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // This path returns before ProcessStart, so no ProcessStop is needed here.
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            this.ProcessStart();
            BinaryReader reader = null;
            FileStream stream = null;

            for (int index = 0; index < 5; ++index)
            {
                try
                {
                    try
                    {
                        stream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                        reader = new BinaryReader(stream);
                        // Fields are assigned as they are read. A failure partway through leaves
                        // the earlier fields holding the new values and the later fields
                        // unchanged, and the next attempt starts again from the top of the file.
                        this.boolLocalServer = this.DeCryptBool(reader.ReadString());

                        if (this.licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        this.currentServer = this.DeCryptString(reader.ReadString());
                        // Convert.ToInt16 throws FormatException for non-numeric text and
                        // OverflowException outside -32768..32767. Either is caught below and
                        // retried like an I/O error.
                        this.serverTimeOut = Convert.ToInt16(this.DeCryptString(reader.ReadString()));
                        this.userDefinedServerKey = this.DeCryptString(reader.ReadString());
                        this.boolTcpClient = this.DeCryptBool(reader.ReadString());
                        this.currentTcpIPAdress = this.DeCryptString(reader.ReadString());
                        this.currentTcpPort = Convert.ToInt32(this.DeCryptString(reader.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(reader.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(reader.ReadString()));
                        stream.Close();
                        this.CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (Exception exception)
                    {
                        // Every failed attempt is logged with its exception message, including a
                        // missing file, before the method decides whether to retry.
                        // LoadCurrentConnection does not log a missing file.
                        DateTime time = DateTime.Now;
                        this.SaveErrorLogEntry(time, exception.Message, "");

                        try
                        {
                            stream.Close();
                        }
                        catch (Exception)
                        {
                        }

                        // As in LoadCurrentConnection, a missing file returns false at once,
                        // leaving the fields at their previous values.
                        if (exception is FileNotFoundException)
                        {
                            return false;
                        }

                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    this.ProcessStop();
                }
            }

            // Reached after five failed attempts; by then up to five per-attempt entries plus this
            // summary entry have been logged.
            DateTime now = DateTime.Now;
            this.SaveErrorLogEntry(now, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Treats the presence of the named mutex as proof that the server process is already
        /// running, and returns true at once in that case. Otherwise it starts EEsrv.exe from
        /// mainDirectory with the argument "hide". It then polls for the mutex up to six times and
        /// calls HideServer once the mutex appears. It returns false only when Process.Start fails;
        /// if the mutex never appears, it logs the failure and still returns true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OpenServer()
        {
            this.ProcessStart();
            int num;
            string message;
            string mutex = "TeldeLio_S1";
            // flag set to true means "the server must be started".
            bool flag = false;

            try
            {
                // Only the mutex's existence matters, so the handle is closed straight away and
                // nothing is waited on.
                Mutex.OpenExisting(mutex).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                flag = true;
            }
            catch (UnauthorizedAccessException exception)
            {
                // Access denied means the mutex exists but belongs to a context this user cannot
                // open. flag stays false, so the server counts as running and is not started
                // again.
                DateTime time = DateTime.Now;
                this.SaveErrorLogEntry(time, "UnauthorizedAccessException", exception.Message);
            }
            catch (Exception exception2)
            {
                // Any other failure is logged and handled like a missing mutex, so a start is
                // attempted.
                DateTime time2 = DateTime.Now;
                this.SaveErrorLogEntry(time2, "System::Threading::Mutex::OpenExisting Exception", exception2.Message);
                flag = true;
            }

            message = "";

            if (!flag)
            {
                this.ProcessStop();
                return true;
            }

            try
            {
                Process.Start(this.mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception exception3)
            {
                DateTime time3 = DateTime.Now;
                this.SaveErrorLogEntry(time3, "Could not open the server file", exception3.Message);
                this.ProcessStop();
                return false;
            }

            // Gives the new process time to create its mutex before the first check.
            Thread.Sleep(500);
            num = 0;

            while (num < 6)
            {
                try
                {
                    Mutex.OpenExisting(mutex).Close();
                    this.HideServer();
                    this.ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException exception4)
                {
                    // The pause grows by 100 ms per attempt: 0, 100, 200, 300, 400 and 500 ms for
                    // num 0 to 5. Together with the first 500 ms, the method gives up after about
                    // 2 seconds of sleeping.
                    Thread.Sleep(num * 100);
                    message = exception4.Message;
                }
                catch (Exception exception5)
                {
                    Thread.Sleep(num * 100);
                    message = exception5.Message;
                }
                ++num;
            }

            // Only the message from the last failed attempt is logged.
            DateTime time4 = DateTime.Now;
            this.SaveErrorLogEntry(time4, "Could not find the correct Mutex", message);
            this.ProcessStop();
            return true;
        }

        /// <summary>
        /// Shows the "cannot connect" message in the text chosen by selectedLanguage. Any language
        /// code not matched below, including null, falls through to the final branch.
        /// GetMessageTitle derives the title from the chosen text.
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

            MessageBox.Show(text, this.GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// For a user whose Admin flag is true, sets every read, save-new, save-changes and delete
        /// right shown here to UserAccess.Full. It sets each max-search-results limit to 0x7ffe
        /// (32766) and turns on every feature flag from Print to Email. Users who are not admins
        /// are left unchanged. Any new right added to Users2 must also be added here, or admins
        /// will not get it.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool flag = true;
            Users2 users = this.loggedInUser;

            // Comparing with flag (true) is the same as testing users.Admin directly.
            if (users.Admin == flag)
            {
                users.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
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
        /// Returns the ID of an open credit bill for the customer and currency, creating one if
        /// needed. A bill counts as open when it is Active and not Billed, Accounted or Terminated.
        /// A new bill gets the customer's billing address and a number from the latest BillNumber.
        /// finaliseCreditBill only sets Billed on a newly created bill; an existing open bill is
        /// returned unchanged. On any SQL error, or when no latest bill number can be found, the
        /// method returns "".
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate, [MarshalAs(UnmanagedType.U1)] bool finaliseCreditBill)
        {
            long num;
            SqlConnection connection;
            SqlDataReader reader2;
            string str = "";
            // One SqlConnection is reused for all three steps and opened and closed around each
            // query. Closing it also ends the reader that query left open.
            connection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string str2 = "";
                    // If several open bills match, the first row the server returns is used; with
                    // no ORDER BY, which row that is is not fixed.
                    str2 = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID";
                    command.CommandText = string.Format(str2, this.Name);
                    command.Parameters.AddWithValue("@Currency", currency ?? "");
                    command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader();

                    if (reader.HasRows)
                    {
                        reader.Read();
                        str = reader["CreditBillID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    // The outer finally still runs on this return, so the connection is closed.
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }

            if (string.IsNullOrEmpty(str))
            {
                DateTime time = DateTime.Now;
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                // An empty latest value is treated as failure: no bill is created and the caller
                // gets "".
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                // Worked example: a latest BillNumber of "1041" with an increment of 1 gives
                // "1042". If minimumCreditBillNumber is 5000, the check below replaces it with
                // "5000". A non-numeric latest value makes Convert.ToInt32 throw FormatException,
                // which is not caught in this method.
                string str3 = Convert.ToString(Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);

                if (Convert.ToInt32(str3) < (num = this.minimumCreditBillNumber))
                {
                    long num2 = num;
                    str3 = num2.ToString();
                }

                // All six address strings start empty. If the customer row is missing, the bill is
                // still created, with blank address fields.
                string name = "";
                string str5 = name;
                string str6 = name;
                string str7 = name;
                string str8 = name;
                string str9 = name;
                string str10 = name;
                try
                {
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = connection;
                    command2.CommandType = CommandType.Text;
                    string str11 = "";
                    str11 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    command2.CommandText = string.Format(str11, this.Name);
                    command2.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    connection.Open();
                    reader2 = command2.ExecuteReader();
                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str5 = reader2["BillName"].ToString();
                        str6 = reader2["BillAddress1"].ToString();
                        str7 = reader2["BillAddress2"].ToString();
                        str8 = reader2["BillZipCode"].ToString();
                        str9 = reader2["BillCity"].ToString();
                        str10 = reader2["BillCountry"].ToString();
                    }
                }
                catch (SqlException exception2)
                {
                    this.SqlExceptionError(exception2);
                    return "";
                }
                finally
                {
                    connection.Close();
                }

                try
                {
                    SqlCommand command3 = new SqlCommand();
                    command3.Connection = connection;
                    command3.CommandType = CommandType.Text;
                    string str12 = "";

                    // The fixed literals give every new bill Active True; Accounted,
                    // SuspectedLoss, ActualLoss and Terminated False; and an empty Comment. The
                    // trailing select @@identity runs in the same batch and returns the generated
                    // CreditBillID as IdentityNo1.
                    str12 = "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1";

                    command3.CommandText = string.Format(str12, this.Name);
                    command3.Parameters.AddWithValue("@BillNumber", str3 ?? "");
                    command3.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    command3.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate(billDate) ?? "");
                    // bool.ToString yields "True" or "False", the same text form the SQL literals
                    // use for the other flag columns.
                    command3.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    command3.Parameters.AddWithValue("@Currency", currency ?? "");
                    command3.Parameters.AddWithValue("@BillName", str5 ?? "");
                    command3.Parameters.AddWithValue("@BillAddress1", str6 ?? "");
                    command3.Parameters.AddWithValue("@BillAddress2", str7 ?? "");
                    command3.Parameters.AddWithValue("@BillZipCode", str8 ?? "");
                    command3.Parameters.AddWithValue("@BillCity", str9 ?? "");
                    command3.Parameters.AddWithValue("@BillCountry", str10 ?? "");
                    // DateCreated and DateModified come from the same captured time, so a new bill
                    // shows identical values in both.
                    command3.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(time) ?? "");
                    command3.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time) ?? "");
                    command3.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    command3.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    connection.Open();
                    SqlDataReader reader3 = command3.ExecuteReader();

                    if (reader3.HasRows)
                    {
                        reader3.Read();
                        str = reader3["IdentityNo1"].ToString();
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

                // Logged only when a bill was inserted. Reusing an existing open bill writes no
                // log entry. If the insert returned no row, str is empty and "" is passed here.
                this.InsertLogEntry(SqlTransactionType.Insert, "CreditBill", str);
            }

            return str;
        }

        /// <summary>
        /// Same as the full overload, with the bill left unfinalised (Billed False).
        /// </summary>
        private string CreateCreditBill(string customerID, string currency, DateTime billDate)
        {
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Uses the current local date and time as the bill date and leaves the bill unfinalised.
        /// </summary>
        private string CreateCreditBill(string customerID, string currency)
        {
            DateTime billDate = DateTime.Now;
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        /// <summary>
        /// Links a service post to a credit bill unless it is already linked. If an active link
        /// exists to any credit bill that is Active and not Terminated, that link's ID is returned
        /// and nothing is inserted. Otherwise a link to creditBillID is inserted and its new ID
        /// returned. Returns "" on a SQL error.
        /// </summary>
        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            SqlConnection connection;
            string str = "";
            connection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string str2 = "";
                    // The check ignores creditBillID. A post already linked to a different live
                    // bill, even one already billed, is not linked again, and the existing link's
                    // ID comes back instead.
                    str2 = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = string.Format(str2, this.Name);
                    command.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    connection.Open();
                    SqlDataReader reader2 = command.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str = reader2["CreditServicePostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }

            if (string.IsNullOrEmpty(str))
            {
                DateTime time = DateTime.Now;

                try
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string str3 = "";

                        // The new link is always Active and not Terminated. IdentityNo2 carries
                        // the generated CreditServicePostID back in the same batch.
                        str3 = "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2";
                        command2.CommandText = string.Format(str3, this.Name);
                        command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command2.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(time) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();
                            str = reader["IdentityNo2"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }

                // The log records an Update of the parent CreditBill, not an Insert into
                // CreditServicePost.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return str;
        }

        /// <summary>
        /// Same lookup-then-insert rule as CreateCreditServicePost, applied to agreement posts. An
        /// active link on any live credit bill is reused; otherwise a link to creditBillID is
        /// inserted. Returns "" on SQL error.
        /// </summary>
        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            SqlConnection connection;
            string str = "";
            connection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string str2 = "";
                    // Like the service-post check, this matches on AgreementPostID alone, not on
                    // creditBillID.
                    str2 = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = string.Format(str2, this.Name);
                    command.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    connection.Open();
                    SqlDataReader reader2 = command.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str = reader2["CreditAgreementPostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }

            if (string.IsNullOrEmpty(str))
            {
                DateTime time = DateTime.Now;

                try
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string str3 = "";

                        str3 = "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3";
                        command2.CommandText = string.Format(str3, this.Name);
                        command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command2.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(time) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();
                            str = reader["IdentityNo3"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }

                // As with service posts, the change is logged against the parent CreditBill.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return str;
        }

        /// <summary>
        /// Same lookup-then-insert rule as CreateCreditServicePost, applied to fee posts. An active
        /// link on any live credit bill is reused; otherwise a link to creditBillID is inserted and
        /// its new CreditFeePostID returned. Returns "" on SQL error.
        /// </summary>
        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            SqlConnection connection;
            string str = "";
            connection = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string str2 = "";
                    // Matches on FeePostID alone, so a fee post credited on another live bill is
                    // not linked to creditBillID.
                    str2 = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                    command.CommandText = string.Format(str2, this.Name);
                    command.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    connection.Open();
                    SqlDataReader reader2 = command.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        str = reader2["CreditFeePostID"].ToString();
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }

            if (string.IsNullOrEmpty(str))
            {
                DateTime time = DateTime.Now;

                try
                {
                    try
                    {
                        SqlCommand command2 = new SqlCommand();
                        command2.Connection = connection;
                        command2.CommandType = CommandType.Text;
                        string str3 = "";

                        str3 = "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4";
                        command2.CommandText = string.Format(str3, this.Name);
                        command2.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                        command2.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                        command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(time) ?? "");
                        command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(time) ?? "");
                        command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                        command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                        connection.Open();
                        SqlDataReader reader = command2.ExecuteReader();

                        if (reader.HasRows)
                        {
                            reader.Read();
                            str = reader["IdentityNo4"].ToString();
                        }
                    }
                    catch (SqlException exception2)
                    {
                        this.SqlExceptionError(exception2);
                        return "";
                    }
                }
                finally
                {
                    connection.Close();
                }

                // As with the other link types, the change is logged against the parent
                // CreditBill.
                this.InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);
            }

            return str;
        }

        private string OLD_GetLatestValue(string table, string column, string ID, [MarshalAs(UnmanagedType.U1)] bool searchOnlyActive)
        {
            bool flag = true;
            string[] textArray1;
            string str;
            SqlConnection connection;
            string str2;
            string str3 = "";

            if (searchOnlyActive == flag)
            {
                // With this filter, if the most recent row is inactive then no row matches and "0"
                // comes back, not an earlier active row.
                str3 = " AND Active = 'True'";
            }

            connection = this.ConnectToDatabase(this.databaseConnection2);
            str = "";

            try
            {
                SqlCommand command2;
                SqlDataReader reader2;

                try
                {
                    command2 = new SqlCommand();
                    command2.Connection = connection;
                    command2.CommandType = CommandType.Text;
                    str2 = "";
                    // table, column and ID are placed into the SQL text as given. Only the table
                    // name also goes in as the @TableName parameter for IDENT_CURRENT.
                    textArray1 = new string[] { "SELECT  ", column, " FROM ", table, "  WHERE ", ID, " = IDENT_CURRENT(@TableName) ", str3 };
                    str2 = string.Concat(textArray1);
                    command2.CommandText = string.Format(str2, this.Name);
                    command2.Parameters.AddWithValue("@TableName", table ?? "");

                    connection.Open();
                    reader2 = command2.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        // If several rows share the ID, each overwrites str, so the last row read
                        // wins.
                        while (reader2.Read())
                        {
                            str = reader2[column].ToString();
                        }
                    }
                    else
                    {
                        // No matching row gives "0". A DBNull value gives "" through ToString,
                        // which the check below also turns into "0".
                        str = "0";
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return "";
                }
            }
            finally
            {
                connection.Close();
            }

            if (string.IsNullOrEmpty(str))
            {
                str = "0";
            }

            return str;
        }
    }
}
