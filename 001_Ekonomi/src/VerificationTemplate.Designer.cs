namespace Ekonomi
{
    public partial class VerificationTemplate : System.Windows.Forms.Form
    {
        private bool LoadCurrentUser()
        {
            System.IO.FileStream fileStream = (System.IO.FileStream)null;
            ProcessStart();
            int num1 = 0;
            while (num1 < 5)
            {
                try
                {
                    try
                    {
                        fileStream = new System.IO.FileStream(this.tempDirectory + "UI.tmp", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader((System.IO.Stream)fileStream);
                        this.currentUserName = VerificationTemplate.DeCryptString(binaryReader.ReadString());
                        this.currentUserPassword = VerificationTemplate.DeCryptString(binaryReader.ReadString());
                        fileStream.Close();
                        return true;
                    }
                    catch (System.Exception ex)
                    {
                        try
                        {
                            fileStream.Close();
                        }
                        catch (System.Exception)
                        {
                        }
                        if (ex is System.IO.FileNotFoundException)
                            return false;
                        System.Threading.Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
                ++num1;
            }
            this.SaveErrorLogEntry(System.DateTime.Now, "The user could not be loaded", "");
            return false;
        }

        private bool SaveCurrentConnection(string connectionName)
        {
            System.IO.FileStream fileStream = (System.IO.FileStream)null;
            int num1 = 0;
            while (num1 < 5)
            {
                try
                {
                    fileStream = new System.IO.FileStream(this.tempDirectory + "CI.tmp", System.IO.FileMode.Create);
                    new System.IO.BinaryWriter((System.IO.Stream)fileStream).Write(VerificationTemplate.EnCryptString(connectionName));
                    fileStream.Close();
                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                ++num1;
            }
            try
            {
                fileStream.Close();
            }
            catch (System.Exception)
            {
            }
            this.SaveErrorLogEntry(System.DateTime.Now, "The connection could not be saved", "");
            return false;
        }

        private bool LoadCurrentConnection()
        {
            ProcessStart();
            System.IO.FileStream fileStream = (System.IO.FileStream)null;
            int num1 = 0;
            while (num1 < 5)
            {
                try
                {
                    try
                    {
                        fileStream = new System.IO.FileStream(this.tempDirectory + "CI.tmp", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        this.currentConnectionName = VerificationTemplate.DeCryptString(new System.IO.BinaryReader((System.IO.Stream)fileStream).ReadString());
                        fileStream.Close();
                        return true;
                    }
                    catch (System.Exception ex)
                    {
                        try
                        {
                            fileStream.Close();
                        }
                        catch (System.Exception)
                        {
                        }
                        if (ex is System.IO.FileNotFoundException)
                            return false;
                        System.Threading.Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
                ++num1;
            }
            this.SaveErrorLogEntry(System.DateTime.Now, "The connection could not be loaded", "");
            return false;
        }

        private bool SaveCurrentServer(bool localServer, string serverName)
        {
            System.IO.FileStream fileStream = (System.IO.FileStream)null;
            int num1 = 0;
            while (num1 < 5)
            {
                try
                {
                    fileStream = new System.IO.FileStream(this.serverDirectory + "SI.bin", System.IO.FileMode.Create);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter((System.IO.Stream)fileStream);
                    binaryWriter.Write(VerificationTemplate.EnCryptBool(localServer));
                    binaryWriter.Write(VerificationTemplate.EnCryptString(serverName));

                    string sTime = this.serverTimeOut.ToString();
                    binaryWriter.Write(VerificationTemplate.EnCryptString(sTime));
                    binaryWriter.Write(VerificationTemplate.EnCryptString(this.userDefinedServerKey));
                    binaryWriter.Write(VerificationTemplate.EnCryptBool(this.boolTcpClient));
                    binaryWriter.Write(VerificationTemplate.EnCryptString(this.currentTcpIPAdress));

                    string currPort = currentTcpPort.ToString();
                    binaryWriter.Write(VerificationTemplate.EnCryptString(currPort));

                    string tcpServerTimeout = serverTimeOutTcp.ToString();
                    binaryWriter.Write(VerificationTemplate.EnCryptString(tcpServerTimeout));

                    string tcpServerAttempts = serverAttemptsTcp.ToString();
                    binaryWriter.Write(VerificationTemplate.EnCryptString(tcpServerAttempts));

                    fileStream.Close();
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                ++num1;
            }
            try
            {
                fileStream.Close();
            }
            catch (System.Exception)
            {
            }
            this.SaveErrorLogEntry(System.DateTime.Now, "The server information could not be saved", "");
            return false;
        }

        private bool LoadCurrentServer()
        {
            if (this.licenseType == (short)11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = (short)20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            ProcessStart();
            int num1 = 0;
            while (num1 < 5)
            {
                System.IO.FileStream fileStream = (System.IO.FileStream)null;
                try
                {
                    try
                    {
                        fileStream = new System.IO.FileStream(this.serverDirectory + "SI.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                        System.IO.BinaryReader binaryReader = new System.IO.BinaryReader((System.IO.Stream)fileStream);
                        this.boolLocalServer = VerificationTemplate.DeCryptBool(binaryReader.ReadString());
                        if (this.licenseType == (short)11)
                            this.boolLocalServer = true;
                        this.currentServer = VerificationTemplate.DeCryptString(binaryReader.ReadString());
                        this.serverTimeOut = System.Convert.ToInt16(VerificationTemplate.DeCryptString(binaryReader.ReadString()));
                        this.userDefinedServerKey = VerificationTemplate.DeCryptString(binaryReader.ReadString());
                        this.boolTcpClient = VerificationTemplate.DeCryptBool(binaryReader.ReadString());
                        this.currentTcpIPAdress = VerificationTemplate.DeCryptString(binaryReader.ReadString());
                        this.currentTcpPort = System.Convert.ToInt32(VerificationTemplate.DeCryptString(binaryReader.ReadString()));
                        this.serverTimeOutTcp = System.Convert.ToInt16(VerificationTemplate.DeCryptString(binaryReader.ReadString()));
                        this.serverAttemptsTcp = System.Convert.ToInt16(VerificationTemplate.DeCryptString(binaryReader.ReadString()));
                        fileStream.Close();
                        this.CalculateServerTimeOutTcpIncrement();
                        return true;
                    }
                    catch (System.Exception ex)
                    {
                        System.DateTime dt = System.DateTime.Now;
                        this.SaveErrorLogEntry(dt, ex.Message, "");
                        try
                        {
                            fileStream.Close();
                        }
                        catch (System.Exception)
                        {
                        }
                        if (ex is System.IO.FileNotFoundException)
                            return false;
                        System.Threading.Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
                ++num1;
            }
            this.SaveErrorLogEntry(System.DateTime.Now, "The server information could not be loaded", "");
            return false;
        }

        private bool OpenServer()
        {
            ProcessStart();
            string text = "TeldeLio_S1";
            bool flag = false;
            try
            {
                System.Threading.Mutex.OpenExisting(text).Close();
            }
            catch (System.Threading.WaitHandleCannotBeOpenedException)
            {
                flag = true;
            }
            catch (System.UnauthorizedAccessException ex)
            {
                this.SaveErrorLogEntry(System.DateTime.Now, "UnauthorizedAccessException", ex.Message);
            }
            catch (System.Exception ex)
            {
                this.SaveErrorLogEntry(System.DateTime.Now, "System::Threading::Mutex::OpenExisting Exception", ex.Message);
                flag = true;
            }
            string text2 = "";
            if (!flag)
            {
                this.ProcessStop();
                return true;
            }
            try
            {
                System.Diagnostics.Process.Start(this.mainDirectory + "EEsrv.exe", "hide");
            }
            catch (System.Exception ex)
            {
                this.SaveErrorLogEntry(System.DateTime.Now, "Could not open the server file", ex.Message);
                this.ProcessStop();
                return false;
            }
            System.Threading.Thread.Sleep(500);
            for (int index = 0; index < 6; ++index)
            {
                try
                {
                    System.Threading.Mutex.OpenExisting(text).Close();
                    this.HideServer();
                    this.ProcessStop();
                    return true;
                }
                catch (System.Threading.WaitHandleCannotBeOpenedException ex)
                {
                    System.Threading.Thread.Sleep(index * 100);
                    text2 = ex.Message;
                }
                catch (System.Exception ex)
                {
                    System.Threading.Thread.Sleep(index * 100);
                    text2 = ex.Message;
                }
            }
            this.SaveErrorLogEntry(System.DateTime.Now, "Could not find the correct Mutex", text2);
            this.ProcessStop();
            return true;
        }

        private void NoConnectionToServerMessage()
        {
            string text;
            if (this.selectedLanguage == "en")
                text = "Unable to connect to the server.";
            else if (this.selectedLanguage == "no")
                text = "Kan ikke koble til serveren.";
            else if (this.selectedLanguage == "de")
                text = "Kan ikke oprette forbindelse til serveren.";
            else if (this.selectedLanguage == "fi")
                text = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            else
                text = "Det går inte att ansluta till servern.";
            System.Windows.Forms.MessageBox.Show(text, this.GetMessageTitle(text), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        private void EnsureFullRightsForAdmin()
        {
            if (!this.loggedInUser.Admin)
                return;
            this.loggedInUser.CustomerRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CustomerSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CustomerSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CustomerDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CustomerMaxSearchResults = (short)32766;
            this.loggedInUser.TemplateRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TemplateSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TemplateSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TemplateDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OrderRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OrderSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OrderSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OrderDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OrderMaxSearchResults = (short)32766;
            this.loggedInUser.BillRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.BillSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.BillSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.BillDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.BillMaxSearchResults = (short)32766;
            this.loggedInUser.PaymentRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.PaymentSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.PaymentSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.PaymentDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.PaymentMaxSearchResults = (short)32766;
            this.loggedInUser.VerificationRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.VerificationSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.VerificationSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.VerificationDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CompanyRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CompanySaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CompanySaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.CompanyDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TicketRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TicketSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TicketSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.TicketDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.DocumentRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.DocumentSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.DocumentSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.DocumentDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.DocumentMaxSearchResults = (short)32766;
            this.loggedInUser.OfferRead = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OfferSaveNew = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OfferSaveChanges = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OfferDelete = VerificationTemplate.UserAccess.Full;
            this.loggedInUser.OfferMaxSearchResults = (short)32766;
            this.loggedInUser.Print = true;
            this.loggedInUser.Settings = true;
            this.loggedInUser.Backup = true;
            this.loggedInUser.PrintTemplate = true;
            this.loggedInUser.MassUpdate = true;
            this.loggedInUser.Export = true;
            this.loggedInUser.Email = true;
        }

        private string CreateCreditBill(string customerID, string currency, System.DateTime billDate, bool finaliseCreditBill)
        {
            string str1 = "";
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = string.Format("SELECT CreditBillID FROM CreditBill WHERE Active = 'True' AND Billed = 'False' AND Accounted = 'False' AND Terminated = 'False'  AND Currency = @Currency AND CustomerID = @CustomerID", (object)this.Name);
                sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    str1 = sqlDataReader["CreditBillID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                System.DateTime now = System.DateTime.Now;
                string latestBillNumber = this.GetLatestValue("CreditBill", "BillNumber", "CreditBillID", false);
                if (string.IsNullOrEmpty(latestBillNumber))
                {
                    return "";
                }
                string str2 = System.Convert.ToString(System.Convert.ToInt32(latestBillNumber) + this.increamentCreditBillNumber);
                if (System.Convert.ToInt32(str2) < this.minimumCreditBillNumber)
                    str2 = this.minimumCreditBillNumber.ToString();
                string str3 = "";
                string s1 = str3;
                string s2 = str3;
                string s3 = str3;
                string s4 = str3;
                string s5 = str3;
                string s6 = str3;
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    string str5 = "SELECT BillName,BillAddress1,BillAddress2,BillZipCode,BillCity,BillCountry FROM Customer Where CustomerID = @CustomerID";
                    sqlCommand1.CommandText = string.Format(str5, (object)this.Name);
                    sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        s1 = sqlDataReader["BillName"].ToString();
                        s2 = sqlDataReader["BillAddress1"].ToString();
                        s3 = sqlDataReader["BillAddress2"].ToString();
                        s4 = sqlDataReader["BillZipCode"].ToString();
                        s5 = sqlDataReader["BillCity"].ToString();
                        s6 = sqlDataReader["BillCountry"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = string.Format("INSERT INTO [CreditBill] ([Active],[BillNumber],[CustomerID],[BillDate],[Billed],[Currency],[Accounted],[Comment],[BillName],[BillAddress1],[BillAddress2],[BillZipCode],[BillCity],[BillCountry],[SuspectedLoss],[ActualLoss],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @CustomerID, @BillDate, @Billed, @Currency, 'False', '', @BillName, @BillAddress1, @BillAddress2, @BillZipCode, @BillCity, @BillCountry, 'False', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo1", (object)this.Name);
                    sqlCommand1.Parameters.AddWithValue("@BillNumber", str2 ?? "");
                    sqlCommand1.Parameters.AddWithValue("@CustomerID", customerID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@BillDate", this.ConvertToSqlDate((System.ValueType)billDate) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@Billed", finaliseCreditBill.ToString());
                    sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                    sqlCommand1.Parameters.AddWithValue("@BillName", s1);
                    sqlCommand1.Parameters.AddWithValue("@BillAddress1", s2);
                    sqlCommand1.Parameters.AddWithValue("@BillAddress2", s3);
                    sqlCommand1.Parameters.AddWithValue("@BillZipCode", s4);
                    sqlCommand1.Parameters.AddWithValue("@BillCity", s5);
                    sqlCommand1.Parameters.AddWithValue("@BillCountry", s6);
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str1 = sqlDataReader["IdentityNo1"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Insert, "CreditBill", str1);
            return str1;
        }

        private string CreateCreditBill(string customerID, string currency, System.DateTime billDate)
        {
            return this.CreateCreditBill(customerID, currency, billDate, false);
        }

        private string CreateCreditBill(string customerID, string currency)
        {
            return this.CreateCreditBill(customerID, currency, System.DateTime.Now, false);
        }

        private string CreateCreditServicePost(string creditBillID, string servicePostID)
        {
            string str1 = "";
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = string.Format("SELECT CreditServicePost.CreditServicePostID FROM CreditServicePost, CreditBill WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = @ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'", (object)this.Name);
                sqlCommand1.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    str1 = sqlDataReader["CreditServicePostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                System.DateTime now = System.DateTime.Now;
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = string.Format("INSERT INTO [CreditServicePost] ([Active],[CreditBillID],[ServicePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @ServicePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo2", (object)this.Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@ServicePostID", servicePostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str1 = sqlDataReader["IdentityNo2"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return str1;
        }

        private string CreateCreditAgreementPost(string creditBillID, string agreementPostID)
        {
            string str1 = "";
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = string.Format("SELECT CreditAgreementPost.CreditAgreementPostID FROM CreditAgreementPost, CreditBill WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = @AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'", (object)this.Name);
                sqlCommand1.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    str1 = sqlDataReader["CreditAgreementPostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                System.DateTime now = System.DateTime.Now;
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = string.Format("INSERT INTO [CreditAgreementPost] ([Active],[CreditBillID],[AgreementPostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @AgreementPostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo3", (object)this.Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str1 = sqlDataReader["IdentityNo3"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return str1;
        }

        private string CreateCreditFeePost(string creditBillID, string feePostID)
        {
            string str1 = "";
            System.Data.SqlClient.SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                sqlCommand1.Connection = sqlConnection;
                sqlCommand1.CommandType = System.Data.CommandType.Text;
                sqlCommand1.CommandText = string.Format("SELECT CreditFeePost.CreditFeePostID FROM CreditFeePost, CreditBill WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = @FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.Active = 'True' AND CreditBill.Terminated = 'False'", (object)this.Name);
                sqlCommand1.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    str1 = sqlDataReader["CreditFeePostID"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                this.SqlExceptionError(ex);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            if (string.IsNullOrEmpty(str1))
            {
                System.DateTime now = System.DateTime.Now;
                try
                {
                    System.Data.SqlClient.SqlCommand sqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    sqlCommand1.Connection = sqlConnection;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    sqlCommand1.CommandText = string.Format("INSERT INTO [CreditFeePost] ([Active],[CreditBillID],[FeePostID],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @CreditBillID, @FeePostID, 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo4", (object)this.Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@FeePostID", feePostID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((System.ValueType)now) ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    sqlConnection.Open();
                    System.Data.SqlClient.SqlDataReader sqlDataReader = sqlCommand1.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str1 = sqlDataReader["IdentityNo4"].ToString();
                    }
                }
                catch (System.Data.SqlClient.SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return "";
                }
                finally
                {
                    sqlConnection.Close();
                }
                this.InsertLogEntry(VerificationTemplate.SqlTransactionType.Update, "CreditBill", creditBillID);
            }
            return str1;
        }
    }
}
