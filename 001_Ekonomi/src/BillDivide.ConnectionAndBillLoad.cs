/*
 * The partial BillDivide form reads its server and connection settings from encrypted local files
 * and can start a background server process if its named mutex is absent. It then loads the posts
 * of one existing bill into two list views, so the user can move them into a new bill. On the
 * first activation after each showing, BillDivide_Activated runs the chain: settings files, server
 * file, connection file, user, database lookup and user settings from the database. Bill numbering
 * and LoadBill follow. LoadBill runs three post queries on one SqlConnection, opening and closing
 * it around each. SwitchItem moves selected rows between listViewOld and listViewNew, and
 * ValidateForm enables creation only while listViewNew has rows.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Management;

using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Threading;

namespace Ekonomi
{
    public partial class BillDivide : Form
    {
        /// <summary>
        /// Reads the connection name from CI.tmp in tempDirectory into currentConnectionName, as
        /// one string decoded by DeCryptString. It returns true on success and false at once if the
        /// file does not exist. Any other error is retried up to five times with 500 ms pauses,
        /// after which the failure is logged and false is returned.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            // ProcessStart is called once here, while the finally block below calls ProcessStop on
            // every pass of the loop, including the pass that returns.
            ProcessStart();

            FileStream fileStream = null;
            int attempt = 0;
            while (attempt < 5)
            {
                try
                {
                    // The file is opened read-only, and BinaryReader.ReadString expects the
                    // length-prefixed string format that BinaryWriter.Write(string) produces.
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    currentConnectionName = DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file is not retried, because waiting will not create it. Other
                    // errors get another pass after the sleep, so five failing attempts spend
                    // about 2.5 seconds in sleeps.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(500);

                }
                finally
                {
                    ProcessStop();
                }
                attempt++;


            }

            // Reached only after five failed attempts, none of which was a FileNotFoundException.
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The connection could not be loaded" + "", "");
            return false;
        }

        /// <summary>
        /// Overwrites SI.bin in serverDirectory with nine encrypted values in a fixed order: local
        /// flag, server name, timeout, server key, TCP flag, IP address, port, TCP timeout and TCP
        /// attempts. LoadCurrentServer reads them back in exactly this order. Adding, removing or
        /// reordering a value must be done in both methods, or loading reads the wrong fields or
        /// fails on a number conversion.
        /// </summary>
        private bool SaveCurrentServer(bool localServer, string serverName)
        {
            BinaryWriter binaryWriter;
            FileStream fileStream = null;
            int attempt = 0;
            while (attempt < 5)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so the whole record is rewritten
                    // on every save.
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    binaryWriter = new BinaryWriter(fileStream);
                    // Only the local flag and the server name come from the parameters. The
                    // remaining values are taken from fields, so callers set serverTimeOut,
                    // userDefinedServerKey and the TCP fields before calling.
                    binaryWriter.Write(EnCryptBool(localServer)); //bool LocalServer
                    binaryWriter.Write(EnCryptString(serverName));
                    // Numbers are stored as encrypted text and parsed back with Convert.ToInt16 or
                    // ToInt32 on load; a serverTimeOut of 20 is written as "20".
                    string serverTimeOut1 = serverTimeOut + "";
                    binaryWriter.Write(EnCryptString(serverTimeOut1));
                    binaryWriter.Write(EnCryptString(userDefinedServerKey));
                    binaryWriter.Write(EnCryptBool(boolTcpClient));
                    binaryWriter.Write(EnCryptString(currentTcpIPAdress));
                    int tcpPort1 = currentTcpPort;
                    binaryWriter.Write(EnCryptString(Convert.ToString(tcpPort1)));
                    short localtime1 = serverTimeOutTcp;
                    binaryWriter.Write(EnCryptString(Convert.ToString(localtime1)));
                    short localtime2 = serverAttemptsTcp;
                    binaryWriter.Write(EnCryptString(Convert.ToString(localtime2)));
                    fileStream.Close();
                    // Recomputed after a successful write, as after a successful load, so the
                    // derived TCP timing follows the values just stored.
                    CalculateServerTimeOutTcpIncrement();
                    return true;

                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(500);
                }
                attempt++;
            }

            // After five failures, the stream from the last attempt is closed once more. The empty
            // catch absorbs the error if it is null or already closed.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be saved" + "", "");
            return (false);
        }

        /// <summary>
        /// Fills boolLocalServer, currentServer, serverTimeOut, userDefinedServerKey and the TCP
        /// flag, address, port, timeout and attempts from SI.bin, then calls
        /// CalculateServerTimeOutTcpIncrement. It returns true on success and false immediately if
        /// the file is missing. Other errors are retried up to five times before it returns false.
        /// </summary>
        private bool LoadCurrentServer()
        {
            // With licenseType 11 no file is read and ProcessStart is not called. The server is
            // set local with a timeout of 20, a fixed key and no TCP client, while currentServer
            // and the TCP address fields keep their current values.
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
            FileStream fileStream = null;
            int attempt = 0;

            while (attempt < 5)
            {
                try
                {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    binaryReader = new BinaryReader(fileStream);
                    boolLocalServer = DeCryptBool(binaryReader.ReadString());

                    if (licenseType == 11)
                    {
                        boolLocalServer = true;
                    }

                    currentServer = DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on text that is not a number within the short range.
                    // That exception lands in the catch and is retried like any other error that
                    // is not a missing file.
                    serverTimeOut = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    userDefinedServerKey = DeCryptString(binaryReader.ReadString());
                    boolTcpClient = DeCryptBool(binaryReader.ReadString());
                    currentTcpIPAdress = DeCryptString(binaryReader.ReadString());
                    currentTcpPort = (Convert.ToInt32(DeCryptString(binaryReader.ReadString())));
                    serverTimeOutTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));
                    serverAttemptsTcp = (Convert.ToInt16(DeCryptString(binaryReader.ReadString())));

                    fileStream.Close();

                    CalculateServerTimeOutTcpIncrement();
                    return true;

                }
                catch (Exception exception)
                {
                    // Each failed attempt is logged with its exception message, including the
                    // missing-file case just before it returns false.
                    DateTime localtime = DateTime.Now;
                    SaveErrorLogEntry(localtime, exception.Message + "", "");
                    try
                    {
                        fileStream.Close();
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
                    ProcessStop();
                }
                attempt++;
            }

            DateTime localtime2 = DateTime.Now;
            SaveErrorLogEntry(localtime2, "The server information could not be loaded" + "", "");
            return (false);
        }

        /// <summary>
        /// Checks for the named mutex and treats its presence as a sign that the server process is
        /// already running. If it is absent, the method starts EEsrv.exe from mainDirectory with
        /// the argument "hide", polls for the mutex up to six times and hides the server once the
        /// mutex appears. It returns false only when the process could not be started.
        /// </summary>
        private bool OpenServer()
        {
            ProcessStart();

            int localtime;
            string localMessage;
            string mutexName = "TeldeLio_S1";
            bool mutexCreated = false;
            mutexCreated = false;
            try
            {
                // Opening the handle and closing it at once only tests whether the mutex exists. A
                // WaitHandleCannotBeOpenedException means no process has created it yet.
                Mutex.OpenExisting(mutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                mutexCreated = true;
            }
            catch (UnauthorizedAccessException x)
            {
                // Access denied leaves mutexCreated false, because the mutex exists but cannot be
                // opened. It is therefore treated as already running and the method returns true.
                DateTime localtime2 = DateTime.Now;
                SaveErrorLogEntry(localtime2, "UnauthorizedAccessException", x.Message + "");
            }
            catch (Exception x)
            {
                // Any other error is treated like a missing mutex, so a start of the server is
                // attempted.
                DateTime localtime3 = DateTime.Now;
                SaveErrorLogEntry(localtime3, "System::Threading::Mutex::OpenExisting Exception", x.Message + "");
                mutexCreated = true;
            }
            localMessage = "";
            if (mutexCreated == false)//the mutex object was retrieved
            {
                ProcessStop();
                return true;
            }

            try
            {
                Process.Start(mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception x)
            {

                DateTime localtime4 = DateTime.Now;
                SaveErrorLogEntry(localtime4, "Could not open the server file", x.Message + "");
                ProcessStop();
                return false;
            }

            // This first wait gives the new process time to create its mutex before the first
            // check.
            Thread.Sleep(500);
            localtime = 0;
            // The pause after each failed check grows by 100 ms: 0, 100, 200, 300, 400 and 500 ms.
            // Six misses add 1.5 seconds to the first 500 ms before the loop gives up.
            while (localtime < 6)
            {
                try
                {
                    Mutex.OpenExisting(mutexName).Close();
                    HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException x)
                {
                    Thread.Sleep(localtime * 100);
                    localMessage = x.Message + "";
                }
                catch (Exception x)
                {
                    Thread.Sleep(localtime * 100);
                    localMessage = x.Message + "";
                }
                localtime++;
            }

            // Once the process has started, the method returns true even if the mutex never
            // appeared; that case is only logged.
            DateTime localtime5 = DateTime.Now;
            SaveErrorLogEntry(localtime5, "Could not find the correct Mutex", localMessage);
            ProcessStop();
            return true;
        }

        /// <summary>
        /// Picks the message by selectedLanguage for "en", "no", "de" and "fi". Any other code,
        /// including an empty one, gets the Swedish text.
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

            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// For an admin, sets each of the listed read, save-new, save-changes and delete rights on
        /// loggedInUser to UserAccess.Full and turns on the listed feature flags, whatever values
        /// were loaded before. Non-admin users are left unchanged.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool boolTrue = true;
            if (loggedInUser.Admin == boolTrue)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // 32766 is the search-result cap given to admins, one below short.MaxValue
                // (32767).
                loggedInUser.CustomerMaxSearchResults = (short)32766;

                loggedInUser.TemplateRead= UserAccess.Full;
                loggedInUser.TemplateSaveNew= UserAccess.Full;
                loggedInUser.TemplateSaveChanges = UserAccess.Full;
                loggedInUser.TemplateDelete= UserAccess.Full;

                loggedInUser.OrderRead= UserAccess.Full;
                loggedInUser.OrderSaveNew= UserAccess.Full;
                loggedInUser.OrderSaveChanges= UserAccess.Full;
                loggedInUser.OrderDelete= UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = (short)32766;

                loggedInUser.BillRead= UserAccess.Full;
                loggedInUser.BillSaveNew= UserAccess.Full;
                loggedInUser.BillSaveChanges= UserAccess.Full;
                loggedInUser.BillDelete= UserAccess.Full;
                loggedInUser.BillMaxSearchResults = (short)32766;

                loggedInUser.PaymentRead= UserAccess.Full;
                loggedInUser.PaymentSaveNew= UserAccess.Full;
                loggedInUser.PaymentSaveChanges= UserAccess.Full;
                loggedInUser.PaymentDelete= UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = (short)32766;

                loggedInUser.VerificationRead= UserAccess.Full;
                loggedInUser.VerificationSaveNew= UserAccess.Full;
                loggedInUser.VerificationSaveChanges= UserAccess.Full;
                loggedInUser.VerificationDelete= UserAccess.Full;

                loggedInUser.CompanyRead= UserAccess.Full;
                loggedInUser.CompanySaveNew= UserAccess.Full;
                loggedInUser.CompanySaveChanges= UserAccess.Full;
                loggedInUser.CompanyDelete= UserAccess.Full;

                loggedInUser.TicketRead= UserAccess.Full;
                loggedInUser.TicketSaveNew= UserAccess.Full;
                loggedInUser.TicketSaveChanges= UserAccess.Full;
                loggedInUser.TicketDelete= UserAccess.Full;

                loggedInUser.DocumentRead= UserAccess.Full;
                loggedInUser.DocumentSaveNew= UserAccess.Full;
                loggedInUser.DocumentSaveChanges= UserAccess.Full;
                loggedInUser.DocumentDelete= UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = (short)32766;

                loggedInUser.OfferRead= UserAccess.Full;
                loggedInUser.OfferSaveNew = UserAccess.Full;
                loggedInUser.OfferSaveChanges = UserAccess.Full;
                loggedInUser.OfferDelete= UserAccess.Full;
                loggedInUser.OfferMaxSearchResults = (short)32766;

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
        /// boolLoadFinished makes LoadAtFirstRun run at most once per form instance.
        /// </summary>
        private void BillDivide_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Performs one-time setup: common parameters, cleared bill fields, sort state reset to no
        /// column (-1) ascending, detection of the decimal separator, then the form layout from
        /// LoadBillDivideForm and BillDivideResizeForm. formOpen is set to false so the next
        /// Activated event loads the data.
        /// </summary>
        private void LoadAtFirstRun()
        {
            bool boolTrue = true;
            boolLoadFinished = true;

            DeclareCommonParameters();

            formOpen = false;

            string localString;

            currentBill = "";
            currentBillNumber = "";

            currentColumnOld = -1;
            currentColumnNew = -1;
            currentSortAscendingNew = true;
            currentSortAscendingOld = true;

            strDecimal = "";

            // Formats 1.2 with the current culture to learn its decimal separator. "1,2" gives
            // strDecimal ",", "1.2" gives ".", and if neither character appears strDecimal stays
            // empty.
            localString = Convert.ToString(1.2);
            if (localString.Contains(",") == boolTrue)
            {
                strDecimal = ",";
            }
            if (localString.Contains(".") == boolTrue)
            {
                strDecimal = ".";
            }

            LoadBillDivideForm();
            BillDivideResizeForm();

            CheckFormValues(this);

        }

        /// <summary>
        /// Activated fires whenever the window gains focus, so formOpen limits the data load to one
        /// run per showing, and CloseForm clears it so the next showing reloads. If
        /// GetDatabaseFromServer or LoadUserSettings fails, the connection message is shown and the
        /// method stops with formOpen still true, so the load is not retried until the form is
        /// closed.
        /// </summary>
        private void BillDivide_Activated(object sender, EventArgs e)
        {
            bool boolTrue;

            boolTrue = true;
            if (formOpen != boolTrue)
            {
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                // The results of these loads are not checked. The steps below run with whatever
                // values the fields hold afterwards.
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                LoadDatabaseSettings();

                // A user whose BillSaveChanges right is 0 gets the no-access message, and the form
                // is hidden through CloseForm.
                if ((short)loggedInUser.BillSaveChanges == 0)
                {
                    NoUserAccessMessage();
                    CloseForm();
                }

                string storedNumber;
                DateTime newBillDate;
                Action actionType;


                // The bill to work on arrives through Module1.g_int. It is copied into currentBill
                // as text and then reset to -1, so each value is used once; a g_int of 42 gives
                // currentBill "42".
                storedNumber = "" + Module1.g_int;
                currentBill = storedNumber;
                Module1.g_int = -1;




                // Refreshes the last and the proposed bill numbers before the bill itself is
                // loaded.
                UpdateBillNumbers();

                // The new due date must fall at least one day after the new bill date. A bill date
                // on day D only allows due dates from day D+1.
                newBillDate = dateTimePickerNewBillDate.Value;
                newBillDate = newBillDate.AddDays(1);
                dateTimePickerNewDueDate.MinDate = newBillDate;

                LoadBill();

                // The title depends on currentAction, which is set before the form is shown. Only
                // Divide and Copy are accepted; any other value shows an error and hides the form.
                actionType = currentAction;

                if (actionType == Action.Divide)
                {
                    if (selectedLanguage == "en")
                    {
                        Text = "Divide invoice";
                    }
                    else if (selectedLanguage == "no")
                    {
                        Text = "Del opp faktura";

                    }
                    else if (selectedLanguage == "de")
                    {
                        Text = "Del op faktura";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        Text = "Jaa laskutus";
                    }
                    else
                    {
                        Text = "Dela upp faktura";
                    }
                }
                else if (actionType == Action.Copy)
                {
                    if (selectedLanguage == "en")
                    {
                        Text = "Copy invoice";
                    }
                    else if (selectedLanguage == "no")
                    {
                        Text = "Kopier faktura";

                    }
                    else if (selectedLanguage == "de")
                    {
                        Text = "Kopier faktura";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        Text = "Kopioi lasku";
                    }
                    else
                    {
                        Text = "Kopiera faktura";
                    }
                }
                else
                {
                    MessageBox.Show("No proper type of action has been selected, currently selected type is NONE.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    CloseForm();
                }

                // Runs after LoadBill, so for Copy the create button is already enabled by the
                // rows that were copied into listViewNew.
                ValidateForm();

            }
        }

        /// <summary>
        /// The create button is enabled exactly when listViewNew holds at least one row. This is
        /// checked after loading and after every SwitchItem.
        /// </summary>
        private void ValidateForm()
        {
            if (listViewNew.Items.Count > 0)
            {
                buttonCreate.Enabled = true;
            }
            else
            {
                buttonCreate.Enabled = false;
            }
        }

        private void BillDivide_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close is cancelled and the window is only hidden, so this form instance and
            // its fields are reused the next time it is shown.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Closes for other reasons, such as application shutdown, go ahead once CloseForm has
            // saved the form state.
            CloseForm();
            return;
        }

        /// <summary>
        /// Saves the form state through SaveBillDivideForm and clears formOpen so the next
        /// activation reloads. It resets currentAction to None, so a caller must set it again
        /// before the next showing, and hides the window rather than disposing it.
        /// </summary>
        private void CloseForm()
        {
            SaveBillDivideForm();
            formOpen = false;
            currentAction = Action.None;
            Visible = false;
        }

        /// <summary>
        /// Shows the newest BillNumber from the Bill table as the last number, then proposes that
        /// number plus increamentBillNumber, raised to minimumBillNumber if lower. With an
        /// increment of 1 and a minimum of 2000, a last number of 1005 gives 2000 and a last number
        /// of 2500 gives 2501. Convert.ToInt64 throws if the value returned is not numeric.
        /// </summary>
        private void UpdateBillNumbers()
        {
            long localLong;
            string storedNumber;

            localLong = Convert.ToInt64(GetLatestValue("Bill", "BillNumber", "BillID", false));
            textBoxLastBillNumber.Text = "" + localLong;
            localLong = localLong + increamentBillNumber;
            if (localLong < minimumBillNumber)
            {
                localLong = minimumBillNumber;
            }
            storedNumber = "" + localLong;
            currentBillNumber = storedNumber;
            textBoxNewBillNumber.Text = storedNumber;
        }

        /// <summary>
        /// Reads the bill header for currentBill, then its active agreement, service and fee posts,
        /// pricing each post with VAT in the bill's currency. Every post goes into listViewOld.
        /// With Copy, each post is also added to listViewNew; with Divide, listViewNew is left
        /// empty for the user to fill. An SqlException in any query is passed to SqlExceptionError
        /// and ends the method.
        /// </summary>
        private void LoadBill()
        {
            SqlDataReader sqlDataReader;
            SqlDataReader sqlDataReader2;
            SqlDataReader sqlDataReader3;
            SqlConnection connection = new SqlConnection();
            double localDouble;
            SqlDataReader sqlDataReader4;
            string localString = "";

            connection = ConnectToDatabase(databaseConnection2);
            ProcessStart();

            try
            {
                SqlCommand command = new SqlCommand();

                command.Connection = connection;

                command.CommandType = CommandType.Text;

                string query = "";


                // Only an active bill joined to its customer matches. If none matches, an error is
                // shown, but loading of posts still continues with an empty currency string.
                query = "SELECT Bill.BillNumber,Bill.BillDate,Bill.DueDate,Bill.Currency,Customer.Name FROM Bill, Customer WHERE Bill.Active = 'True' AND Customer.CustomerID = Bill.CustomerID AND  BillID = @BillID";
                command.CommandText = string.Format(query, Name);
                // The bill id is bound as a parameter rather than written into the SQL text.
                command.Parameters.AddWithValue("@BillID", currentBill);

                connection.Open();

                sqlDataReader3 = command.ExecuteReader();

                if (sqlDataReader3.HasRows)
                {
                    sqlDataReader3.Read();
                    textBoxName.Text = sqlDataReader3["Name"].ToString();
                    textBoxOldBillNumber.Text = sqlDataReader3["BillNumber"].ToString();
                    // The currency read here is passed to ConvertToPrice for every post line
                    // below.
                    localString = sqlDataReader3["Currency"].ToString();
                    // Dates are round-tripped through their string form and shown in the current
                    // culture's short date format.
                    textBoxOldBillDate.Text = Convert.ToDateTime(sqlDataReader3["BillDate"].ToString()).ToShortDateString();
                    textBoxOldDueDate.Text = Convert.ToDateTime(sqlDataReader3["DueDate"].ToString()).ToShortDateString();
                }
                else
                {
                    MessageBox.Show("Could not find the selected Bill", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Both lists are cleared only after the header query succeeds. A failed header query
            // returns before this point and leaves the rows from earlier in place.
            listViewOld.Items.Clear();
            listViewNew.Items.Clear();

            try
            {
                SqlCommand command = new SqlCommand();

                command.Connection = connection;

                command.CommandType = CommandType.Text;

                string query = "";

                // The post number is aliased as PostNumber because TemplateAgreement.Number is
                // also selected and is read under the name "Number".
                query = "SELECT AgreementPost.Number AS 'PostNumber',AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.BillDate,AgreementPost.VatPercent,OrderAgreement.OrderNumber,TemplateAgreement.Name,TemplateAgreement.Number FROM AgreementPost, OrderAgreement, TemplateAgreement WHERE AgreementPost.Active = 'True' AND OrderAgreement.OrderAgreementID = AgreementPost.OrderAgreementID AND TemplateAgreement.TemplateAgreementID = AgreementPost.TemplateAgreementID AND AgreementPost.BillID = @BillID";
                command.CommandText = string.Format(query, Name);
                command.Parameters.AddWithValue("@BillID", currentBill);

                connection.Open();



                sqlDataReader = command.ExecuteReader();
                string dateBill = "";

                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        dateBill = Convert.ToDateTime(sqlDataReader["BillDate"].ToString()).ToShortDateString();

                        // Agreement lines are priced by CalculateAgreementPrice from the price,
                        // amount, discount and billing interval; VAT is added after, as for the
                        // service and fee lines below.
                        localDouble = CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        // VAT is applied as the factor (100 + VAT) / 100, so a computed price of
                        // 200 with 25 % VAT becomes 250.
                        localDouble = ((Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * localDouble);

                        // The columns are order number, post number, bill date, template number,
                        // template name, description and price. AddItem names its fourth and fifth
                        // parameters customerNumber and customerName, but here they receive the
                        // template's number and name.
                        AddItem(listViewOld, sqlDataReader["OrderNumber"].ToString(), sqlDataReader["PostNumber"].ToString(), dateBill, sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), sqlDataReader["Description"].ToString(), ConvertToPrice(localString, localDouble + "", false, false));

                        if (currentAction == Action.Copy)
                        {
                            AddItem(listViewNew, sqlDataReader["OrderNumber"].ToString(), sqlDataReader["PostNumber"].ToString(), dateBill, sqlDataReader["Number"].ToString(), sqlDataReader["Name"].ToString(), sqlDataReader["Description"].ToString(), ConvertToPrice(localString, localDouble + "", false, false));
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                SqlCommand command2 = new SqlCommand();

                command2.Connection = connection;

                command2.CommandType = CommandType.Text;

                string query2 = "";

                query2 = "SELECT ServicePost.Number AS 'PostNumber',ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent,ServicePost.BillDate,OrderService.OrderNumber,TemplateService.Name,TemplateService.Number FROM ServicePost, OrderService, TemplateService WHERE ServicePost.Active = 'True' AND OrderService.OrderServiceID = ServicePost.OrderServiceID AND TemplateService.TemplateServiceID = ServicePost.TemplateServiceID AND ServicePost.BillID = @BillID";
                command2.CommandText = string.Format(query2, Name);
                command2.Parameters.AddWithValue("@BillID", currentBill);

                connection.Open();



                sqlDataReader2 = command2.ExecuteReader();
                string dateBill = "";

                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        dateBill = Convert.ToDateTime(sqlDataReader2["BillDate"].ToString()).ToShortDateString();

                        // A service price is price times amount, less the discount percent, plus
                        // VAT. For example, 3 × 100 = 300, a 10 % discount gives 270, and 25 % VAT
                        // gives 337.5.
                        localDouble = (Convert.ToDouble(sqlDataReader2["Price"].ToString()) * Convert.ToDouble(sqlDataReader2["Amount"].ToString()));
                        localDouble = ((100 - Convert.ToDouble(sqlDataReader2["Discount"].ToString())) / 100 * localDouble);
                        localDouble = ((Convert.ToDouble(sqlDataReader2["VatPercent"].ToString()) + 100) / 100 * localDouble);

                        AddItem(listViewOld, sqlDataReader2["OrderNumber"].ToString(), sqlDataReader2["PostNumber"].ToString(), dateBill, sqlDataReader2["Number"].ToString(), sqlDataReader2["Name"].ToString(), sqlDataReader2["Description"].ToString(), ConvertToPrice(localString, localDouble + "", false, false));

                        if (currentAction == Action.Copy)
                        {
                            AddItem(listViewNew, sqlDataReader2["OrderNumber"].ToString(), sqlDataReader2["PostNumber"].ToString(), dateBill, sqlDataReader2["Number"].ToString(), sqlDataReader2["Name"].ToString(), sqlDataReader2["Description"].ToString(), ConvertToPrice(localString, localDouble + "", false, false));
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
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

                string query3 = "";

                query3 = "SELECT FeePost.Number AS 'PostNumber',FeePost.Price,FeePost.Description,FeePost.VatPercent,FeePost.BillDate,OrderFee.OrderNumber,TemplateFee.Name,TemplateFee.Number FROM FeePost, OrderFee, TemplateFee WHERE FeePost.Active = 'True' AND OrderFee.OrderFeeID = FeePost.OrderFeeID AND TemplateFee.TemplateFeeID = FeePost.TemplateFeeID AND FeePost.BillID = @BillID";
                command3.CommandText = string.Format(query3, Name);
                command3.Parameters.AddWithValue("@BillID", currentBill);

                connection.Open();



                sqlDataReader4= command3.ExecuteReader();
                string dateBill = "";

                if (sqlDataReader4.HasRows)
                {
                    while (sqlDataReader4.Read())
                    {
                        dateBill = Convert.ToDateTime(sqlDataReader4["BillDate"].ToString()).ToShortDateString();

                        // Fee posts have no amount or discount, so the price is only multiplied by
                        // the VAT factor; 80 at 25 % becomes 100.
                        localDouble = ((Convert.ToDouble(sqlDataReader4["VatPercent"].ToString()) + 100) / 100 );
                        localDouble = (Convert.ToDouble(sqlDataReader4["Price"].ToString())* localDouble);

                        AddItem(listViewOld, sqlDataReader4["OrderNumber"].ToString(), sqlDataReader4["PostNumber"].ToString(), dateBill, sqlDataReader4["Number"].ToString(), sqlDataReader4["Name"].ToString(), sqlDataReader4["Description"].ToString(), ConvertToPrice(localString, localDouble + "", false, false));

                        if (currentAction == Action.Copy)
                        {
                            AddItem(listViewNew, sqlDataReader4["OrderNumber"].ToString(), sqlDataReader4["PostNumber"].ToString(), dateBill, sqlDataReader4["Number"].ToString(), sqlDataReader4["Name"].ToString(), sqlDataReader4["Description"].ToString(), ConvertToPrice(localString, localDouble + "", false, false));
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                connection.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Builds a row with the order number as its text and six subitems in a fixed order.
        /// SwitchItem reads subitems 1 to 6 by index, so this order must stay in step with it.
        /// </summary>
        private void AddItem(ListView listView, string orderNumber, string postNumber, string date, string customerNumber, string customerName, string description, string price)
        {
            ListViewItem item1 = new ListViewItem();

            item1.Text = orderNumber;
            item1.SubItems.Add(postNumber);
            item1.SubItems.Add(date);
            item1.SubItems.Add(customerNumber);
            item1.SubItems.Add(customerName);
            item1.SubItems.Add(description);
            item1.SubItems.Add(price);
            listView.Items.Add(item1);
        }

        /// <summary>
        /// Moves the selected rows of listView1 to the end of listView2. It walks from the last
        /// index down, so RemoveAt never shifts a row that has not been visited yet. As a result,
        /// moved rows arrive in reverse order: selecting rows 0 and 2 appends row 2 first, then row
        /// 0.
        /// </summary>
        private void SwitchItem(ListView listView1, ListView listView2)
        {
            bool boolTrue = true;
            int index = listView1.Items.Count - 1;
            if (index > -1)
            {
                do
                {
                    if (listView1.Items[index].Selected == boolTrue)
                    {
                        // A new row is built from the seven texts, so only the text of the
                        // original item is carried over before that item is removed.
                        AddItem(listView2, listView1.Items[index].Text, listView1.Items[index].SubItems[1].Text, listView1.Items[index].SubItems[2].Text, listView1.Items[index].SubItems[3].Text, listView1.Items[index].SubItems[4].Text, listView1.Items[index].SubItems[5].Text, listView1.Items[index].SubItems[6].Text);
                        listView1.Items.RemoveAt(index);
                    }
                    index -= 1;
                }
                while (index > -1);
            }
            // Revalidates after every move, in either direction, so the create button follows the
            // contents of listViewNew.
            ValidateForm();
        }

    }

}
