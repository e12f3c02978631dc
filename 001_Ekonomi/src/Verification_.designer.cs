namespace Ekonomi {
    using System;
    using System.Security.Cryptography;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Ports;
    using System.Windows.Forms;
    using System.Runtime.Remoting;
    using System.Security;
    using System.Security.Permissions;
    using System.Data.SqlClient;
    using System.Resources;
    using System.Net.Sockets;
    using System.Net.Security;
    using System.Data;
    using System.DirectoryServices;
    using System.Security.Principal;
    using System.Threading;


    public partial class Verification : Form {

        private bool LoadCurrentUser() {
            FileStream fileStream = null;
            ProcessStart();
            // Try to load the user file. Retry 5 times
            for (int attempts = 0; attempts <= 4; attempts++) {
                try {
                    fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);

                    currentUserName = DeCryptString(binaryReader.ReadString());
                    currentUserPassword = DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex) {
                    try {
                        fileStream.Close();
                    }
                    catch { }
                    if (ex is FileNotFoundException) {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally {
                    ProcessStop();
                }
            }

            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, "The user could not be loaded", "");
            return false;
        }

        private bool SaveCurrentConnection(string connectionName) {
            FileStream fileStream = null;

            // Try to save the connection file. Retry 5 times
            for (int attempts = 0; attempts <= 4; attempts++) {
                try {
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(EnCryptString(connectionName));
                    fileStream.Close();
                    return true;
                }
                catch {
                    try {
                        fileStream.Close();
                    }
                    catch { }
                    System.Threading.Thread.Sleep(500);
                }
            }

            try {
                fileStream.Close();
            }
            catch { }
            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, "The connection could not be saved", "");
            return false;
        }

        private bool LoadCurrentConnection() {
            ProcessStart();
            FileStream fileStream = null;

            // Try to load the connection file. Retry 5 times
            for (int attempts = 0; attempts <= 4; attempts++) {
                try {
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);

                    currentConnectionName = DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception ex) {
                    try {
                        fileStream.Close();
                    }
                    catch { }
                    if (ex is FileNotFoundException) {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally {
                    ProcessStop();
                }
            }

            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, "The connection could not be loaded", "");
            return false;
        }

        private bool SaveCurrentServer(bool localServer, string serverName) {
            BinaryWriter binaryWriter;
            FileStream fileStream = null;

            // Try to save the server file. Retry 5 times
            for (int attempts = 0; attempts <= 4; attempts++) {
                try {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(EnCryptBool(localServer));
                    binaryWriter.Write(EnCryptString(serverName));
                    short serverTimeOut2 = serverTimeOut;
                    binaryWriter.Write(EnCryptString(serverTimeOut2.ToString()));
                    binaryWriter.Write(EnCryptString(userDefinedServerKey));
                    binaryWriter.Write(EnCryptBool(boolTcpClient));
                    binaryWriter.Write(EnCryptString(currentTcpIPAdress));
                    int intcurrentTcpPort = currentTcpPort;
                    binaryWriter.Write(EnCryptString(intcurrentTcpPort.ToString()));
                    short serverTimeOutTcp2 = serverTimeOutTcp;
                    binaryWriter.Write(EnCryptString(serverTimeOutTcp2.ToString()));
                    short serverAttemptsTcp2 = serverAttemptsTcp;
                    binaryWriter.Write(EnCryptString(serverAttemptsTcp2.ToString()));
                    fileStream.Close();
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch {
                    try {
                        fileStream.Close();
                    }
                    catch { }
                    System.Threading.Thread.Sleep(500);
                }
            }

            try {
                fileStream.Close();
            }
            catch { }
            DateTime dateTimeNow = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow, "The server information could not be saved", "");
            return false;
        }

        private bool LoadCurrentServer() {
            if (licenseType == 11) {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "<SERVER_KEY>";
                boolTcpClient = false;
                return true;
            }
            ProcessStart();
            BinaryReader binaryReader;
            FileStream fileStream = null;

            // Try to load the server file. Retry 5 times
            for (int attempts = 0; attempts <= 4; attempts++) {
                try {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fileStream);

                    boolLocalServer = DeCryptBool(binaryReader.ReadString());

                    if (licenseType == 11) {
                        boolLocalServer = true;
                    }

                    currentServer = DeCryptString(binaryReader.ReadString());

                    serverTimeOut = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));

                    userDefinedServerKey = DeCryptString(binaryReader.ReadString());

                    boolTcpClient = DeCryptBool(binaryReader.ReadString());
                    currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                    currentTcpPort = Convert.ToInt32(DeCryptString(binaryReader.ReadString()));
                    serverTimeOutTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                    serverAttemptsTcp = Convert.ToInt16(DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    CalculateServerTimeOutTcpIncrement();

                    return true;
                }
                catch (Exception ex) {
                    DateTime dateTimeNow = DateTime.Now;
                    SaveErrorLogEntry(dateTimeNow, "" + ex.Message, "");
                    try {
                        fileStream.Close();
                    }
                    catch { }

                    if (ex is FileNotFoundException) {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally {
                    ProcessStop();
                }
            }

            DateTime dateTimeNow2 = DateTime.Now;
            SaveErrorLogEntry(dateTimeNow2, "The server information could not be loaded", "");
            return false;
        }

        private bool OpenServer() {
            ProcessStart();
            int i;
            string mutextErrorMessage;

            string mutexName = "EconExact_S1";
            bool serverIsNotOpen = false;

            try {
                // Check whether the server has been opened
                Mutex.OpenExisting(mutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException) {
                serverIsNotOpen = true;
            }
            catch (UnauthorizedAccessException UAex) {
                DateTime dateTimeNow = DateTime.Now;
                SaveErrorLogEntry(dateTimeNow, "UnauthorizedAccessException", UAex.Message);
            }
            catch (Exception ex) {
                DateTime dateTimeNow = DateTime.Now;
                SaveErrorLogEntry(dateTimeNow, "System::Threading::Mutex::OpenExisting Exception", ex.Message);
                serverIsNotOpen = true;
            }
            mutextErrorMessage = "";

            if (serverIsNotOpen == false) {
                ProcessStop();
                return true;
            }

            // The server is not open, so lets open it
            try {
                System.Diagnostics.Process.Start(mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception ex) {
                DateTime dateTimeNow = DateTime.Now;
                SaveErrorLogEntry(dateTimeNow, "Could not open the server file", ex.Message);
                ProcessStop();
                return false;
            }
            finally {
            }

            Thread.Sleep(500);

            // The server might open slowly, make sure the server is opened
            for (i = 0; i <= 5; i++) {
                try {
                    Mutex.OpenExisting(mutexName).Close();
                    HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException ex2) {
                    Thread.Sleep(i * 100);
                    mutextErrorMessage = ex2.Message;
                }
                catch (Exception ex2) {
                    Thread.Sleep(i * 100);
                    mutextErrorMessage = ex2.Message;
                }
            }

            DateTime dateTimeNowA = DateTime.Now;
            SaveErrorLogEntry(dateTimeNowA, "Could not find the correct Mutex", mutextErrorMessage);
            ProcessStop();
            return true;
        }

        private void NoConnectionToServerMessage() {
            string noConnectionMessage;

            if (selectedLanguage == "en") {
                noConnectionMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no") {
                noConnectionMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de") {
                noConnectionMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi") {
                noConnectionMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else {
                noConnectionMessage = "Det går inte att ansluta till servern.";
            }
            MessageBox.Show(noConnectionMessage, GetMessageTitle(noConnectionMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void EnsureFullRightsForAdmin() {
            bool adminIsEnabled = true;
            // If The Administrator has been enabled for the user, give full user rights to all sections
            if (loggedInUser.Admin == adminIsEnabled) {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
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

                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        private string CreateCreditBill(string customerID, string currency, DateTime billDate, bool finaliseCreditBill) {
            string sqlCommandText;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string createCreditBillID = "";

            try {
                SqlCommand selectCommand;
                SqlDataReader reader;
                selectCommand = new SqlCommand();
                selectCommand.Connection = connection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                sqlCommandText = "";
                sqlCommandText = "SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @currency AND CustomerID = @customerID";
                selectCommand.CommandText = String.Format(sqlCommandText, this.Name);
                selectCommand.Parameters.AddWithValue("@currency", currency ?? "");
                selectCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                connection.Open();
                reader = selectCommand.ExecuteReader();

                if (reader.HasRows) {
                    reader.Read();

                    createCreditBillID = reader["CreditBillID"].ToString();
                }
            }
            catch (SqlException SQLex) {
                SqlExceptionError(SQLex);
                return "";
            }
            finally {
                connection.Close();
            }

            if (String.IsNullOrEmpty(createCreditBillID)) {
                DateTime dateAndTimeToday = DateTime.Now;
                string latestBillNumber = GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber)) {
                    return "";
                }
                string creditBillNumber = Convert.ToString((Convert.ToInt32(latestBillNumber) + increamentCreditBillNumber));
                if (Convert.ToInt32(creditBillNumber) < minimumCreditBillNumber) {
                    creditBillNumber = minimumCreditBillNumber.ToString();
                }

                // Get current customerinformation
                string addCreditBillBillName;
                string addCreditBillBillAddress1;
                string addCreditBillBillAddress2;
                string addCreditBillBillZipCode;
                string addCreditBillBillCity;
                string addCreditBillBillCountry;
                addCreditBillBillName = "";
                addCreditBillBillAddress1 = "";
                addCreditBillBillAddress2 = "";
                addCreditBillBillZipCode = "";
                addCreditBillBillCity = "";
                addCreditBillBillCountry = "";

                try {
                    SqlCommand selectCommand;
                    SqlDataReader reader;
                    selectCommand = new SqlCommand();
                    selectCommand.Connection = connection;
                    selectCommand.CommandType = System.Data.CommandType.Text;
                    sqlCommandText = "";
                    sqlCommandText = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @customerID";
                    selectCommand.CommandText = String.Format(sqlCommandText, this.Name);
                    selectCommand.Parameters.AddWithValue("@customerID", customerID ?? "");

                    connection.Open();
                    reader = selectCommand.ExecuteReader();
                    if (reader.HasRows) {
                        reader.Read();
                        addCreditBillBillName = reader["BillName"].ToString();
                        addCreditBillBillAddress1 = reader["BillAddress1"].ToString();
                        addCreditBillBillAddress2 = reader["BillAddress2"].ToString();
                        addCreditBillBillZipCode = reader["BillZipCode"].ToString();
                        addCreditBillBillCity = reader["BillCity"].ToString();
                        addCreditBillBillCountry = reader["BillCountry"].ToString();
                    }
                }
                catch (SqlException SQLex) {
                    SqlExceptionError(SQLex);
                    return "";
                }
                finally {
                    connection.Close();
                }

                try {
                    SqlCommand addCommand;
                    SqlDataReader reader;
                    addCommand = new SqlCommand();
                    addCommand.Connection = connection;
                    addCommand.CommandType = System.Data.CommandType.Text;
                    sqlCommandText = "";

                    sqlCommandText =
                        "INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', " +
                        "@billNumber, " +
                        "@customerID, " +
                        "@billDate, " +
                        "@billed, " +
                        "@currency, " +
                        "'False', " +
                        "'', " +
                        "@billName, " +
                        "@billAddress1, " +
                        "@billAddress2, " +
                        "@billZipCode, " +
                        "@billCity, " +
                        "@billCountry, " +
                        "'False', " +
                        "'False', " +
                        "'False', " +
                        "@dateCreated, " +
                        "@dateModified, " +
                        "@userCreated, " +
                        "@userModified)" +
                        "; select @@identity as IdentityNo1";


                    addCommand.CommandText = String.Format(sqlCommandText, this.Name);
                    addCommand.Parameters.AddWithValue("@billNumber", creditBillNumber ?? "");
                    addCommand.Parameters.AddWithValue("@customerID", customerID ?? "");
                    addCommand.Parameters.AddWithValue("@billDate", ConvertToSqlDate(billDate) ?? "");
                    addCommand.Parameters.AddWithValue("@billed", finaliseCreditBill.ToString());
                    addCommand.Parameters.AddWithValue("@currency", currency ?? "");
                    addCommand.Parameters.AddWithValue("@billName", addCreditBillBillName ?? "");
                    addCommand.Parameters.AddWithValue("@billAddress1", addCreditBillBillAddress1 ?? "");
                    addCommand.Parameters.AddWithValue("@billAddress2", addCreditBillBillAddress2 ?? "");
                    addCommand.Parameters.AddWithValue("@billZipCode", addCreditBillBillZipCode ?? "");
                    addCommand.Parameters.AddWithValue("@billCity", addCreditBillBillCity ?? "");
                    addCommand.Parameters.AddWithValue("@billCountry", addCreditBillBillCountry ?? "");
                    addCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    addCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    reader = addCommand.ExecuteReader();

                    if (reader.HasRows) {
                        reader.Read();

                        createCreditBillID = reader["IdentityNo1"].ToString();
                    }
                }
                catch (SqlException SQLex) {
                    SqlExceptionError(SQLex);
                    return "";
                }
                finally {
                    connection.Close();
                }

                InsertLogEntry(SqlTransactionType.Insert, "CreditBill", createCreditBillID);
            }

            return createCreditBillID;
        }

        private string CreateCreditBill(string customerID, string currency, DateTime billDate) {
            return CreateCreditBill(customerID, currency, billDate, false);
        }

        private string CreateCreditBill(string customerID, string currency) {
            DateTime dateAndTimeToday = DateTime.Now;
            return CreateCreditBill(customerID, currency, dateAndTimeToday, false);
        }

        private string CreateCreditServicePost(string creditBillID, string servicePostID) {
            string sqlCommandText;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string createCreditServicePostID = "";

            try {
                SqlCommand selectCommand;
                SqlDataReader reader;
                selectCommand = new SqlCommand();
                selectCommand.Connection = connection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                sqlCommandText = "";
                sqlCommandText = "SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @servicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand.CommandText = String.Format(sqlCommandText, this.Name);
                selectCommand.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");

                connection.Open();
                reader = selectCommand.ExecuteReader();

                if (reader.HasRows) {
                    reader.Read();

                    createCreditServicePostID = reader["CreditServicePostID"].ToString();
                }
            }
            catch (SqlException SQLex) {
                SqlExceptionError(SQLex);
                return "";
            }
            finally {
                connection.Close();
            }

            if (String.IsNullOrEmpty(createCreditServicePostID)) {
                DateTime dateAndTimeToday = DateTime.Now;


                try {
                    SqlCommand addCommand;
                    SqlDataReader reader;
                    addCommand = new SqlCommand();
                    addCommand.Connection = connection;
                    addCommand.CommandType = System.Data.CommandType.Text;
                    sqlCommandText = "";

                    sqlCommandText =
                        "INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', " +
                        "@creditBillID, " +
                        "@servicePostID, " +
                        "'False', " +
                        "@dateCreated, " +
                        "@dateModified, " +
                        "@userCreated, " +
                        "@userModified)" +
                        "; select @@identity as IdentityNo2";


                    addCommand.CommandText = String.Format(sqlCommandText, this.Name);
                    addCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    addCommand.Parameters.AddWithValue("@servicePostID", servicePostID ?? "");
                    addCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    addCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    reader = addCommand.ExecuteReader();

                    if (reader.HasRows) {
                        reader.Read();

                        createCreditServicePostID = reader["IdentityNo2"].ToString();
                    }
                }
                catch (SqlException SQLex) {
                    SqlExceptionError(SQLex);
                    return "";
                }
                finally {
                    connection.Close();
                }

                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }
            return createCreditServicePostID;
        }

        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID) {
            string sqlCommandText;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string createCreditAgreementPostID = "";

            try {
                SqlCommand selectCommand;
                SqlDataReader reader;
                selectCommand = new SqlCommand();
                selectCommand.Connection = connection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                sqlCommandText = "";
                sqlCommandText = "SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @agreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand.CommandText = String.Format(sqlCommandText, this.Name);
                selectCommand.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");

                connection.Open();
                reader = selectCommand.ExecuteReader();

                if (reader.HasRows) {
                    reader.Read();

                    createCreditAgreementPostID = reader["CreditAgreementPostID"].ToString();
                }
            }
            catch (SqlException SQLex) {
                SqlExceptionError(SQLex);
                return "";
            }
            finally {
                connection.Close();
            }

            if (String.IsNullOrEmpty(createCreditAgreementPostID)) {
                DateTime dateAndTimeToday = DateTime.Now;

                try {
                    SqlCommand addCommand;
                    SqlDataReader reader;
                    addCommand = new SqlCommand();
                    addCommand.Connection = connection;
                    addCommand.CommandType = System.Data.CommandType.Text;
                    sqlCommandText = "";

                    sqlCommandText =
                        "INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', " +
                        "@creditBillID, " +
                        "@agreementPostID, " +
                        "'False', " +
                        "@dateCreated, " +
                        "@dateModified, " +
                        "@userCreated, " +
                        "@userModified)" +
                        "; select @@identity as IdentityNo3";


                    addCommand.CommandText = String.Format(sqlCommandText, this.Name);
                    addCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    addCommand.Parameters.AddWithValue("@agreementPostID", agreementPostID ?? "");
                    addCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    addCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    reader = addCommand.ExecuteReader();

                    if (reader.HasRows) {
                        reader.Read();

                        createCreditAgreementPostID = reader["IdentityNo3"].ToString();
                    }
                }
                catch (SqlException SQLex) {
                    SqlExceptionError(SQLex);
                    return "";
                }
                finally {
                    connection.Close();
                }

                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }
            return createCreditAgreementPostID;
        }

        private string CreateCreditFeePost(string creditBillID, string feePostID) {
            string sqlCommandText;
            SqlConnection connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            string createCreditFeePostID = "";

            try {
                SqlCommand selectCommand;
                SqlDataReader reader;
                selectCommand = new SqlCommand();
                selectCommand.Connection = connection;
                selectCommand.CommandType = System.Data.CommandType.Text;
                sqlCommandText = "";
                sqlCommandText = "SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @feePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'";
                selectCommand.CommandText = String.Format(sqlCommandText, this.Name);
                selectCommand.Parameters.AddWithValue("@feePostID", feePostID ?? "");

                connection.Open();
                reader = selectCommand.ExecuteReader();

                if (reader.HasRows) {
                    reader.Read();

                    createCreditFeePostID = reader["CreditFeePostID"].ToString();
                }
            }
            catch (SqlException SQLex) {
                SqlExceptionError(SQLex);
                return "";
            }
            finally {
                connection.Close();
            }

            if (String.IsNullOrEmpty(createCreditFeePostID)) {
                DateTime dateAndTimeToday = DateTime.Now;

                try {
                    SqlCommand addCommand;
                    SqlDataReader reader;
                    addCommand = new SqlCommand();
                    addCommand.Connection = connection;
                    addCommand.CommandType = System.Data.CommandType.Text;
                    sqlCommandText = "";

                    sqlCommandText =
                        "INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', " +
                        "@creditBillID, " +
                        "@feePostID, " +
                        "'False', " +
                        "@dateCreated, " +
                        "@dateModified, " +
                        "@userCreated, " +
                        "@userModified)" +
                        "; select @@identity as IdentityNo4";


                    addCommand.CommandText = String.Format(sqlCommandText, this.Name);
                    addCommand.Parameters.AddWithValue("@creditBillID", creditBillID ?? "");
                    addCommand.Parameters.AddWithValue("@feePostID", feePostID ?? "");
                    addCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateAndTimeToday) ?? "");
                    addCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                    addCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                    connection.Open();
                    reader = addCommand.ExecuteReader();

                    if (reader.HasRows) {
                        reader.Read();

                        createCreditFeePostID = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException SQLex) {
                    SqlExceptionError(SQLex);
                    return "";
                }
                finally {
                    connection.Close();
                }

                InsertLogEntry(SqlTransactionType.Update, "CreditBill", creditBillID);

            }
            return createCreditFeePostID;
        }
    }
}
