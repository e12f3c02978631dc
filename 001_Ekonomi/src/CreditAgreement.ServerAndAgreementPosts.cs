/*
 * Keeps the credit agreement window's server settings in encrypted binary files, makes sure a
 * background server process is running, and lets the user move billed agreement posts between a
 * debit list and a credit list before writing the chosen credits. Load runs once through
 * LoadAtFirstRun. Each time the form is activated while formOpen is false, it reloads settings,
 * server and connection, checks the database, allocates the agreementPost array and fills both
 * list views through UpdateLists. SwitchItem keeps each post's Credit flag in step with the list
 * it is shown in. OK passes those flags to CreditSelectedAgreementPosts before CloseForm drops the
 * array, and Cancel only sets Module1.g_int to -1 and closes.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management.Instrumentation;
using System.Data.SqlClient;
using System.Management;
using System.DirectoryServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CreditAgreement : Form
    {
        /// <summary>
        /// Reads the connection name from CI.tmp in tempDirectory and decrypts it into
        /// currentConnectionName. It returns true on success, false at once if the file does not
        /// exist, and false after five failed attempts, with an error log entry written in that
        /// last case.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            ProcessStart();

            FileStream fileStreamRead = null;
            // Up to five attempts with a 500 ms pause after each failure other than a missing
            // file, so a file held open by another writer gets about 2.5 seconds to become
            // readable.
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    fileStreamRead = new FileStream((tempDirectory + "CI.tmp"), FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReaderFile = new BinaryReader(fileStreamRead);

                    this.currentConnectionName = this.DeCryptString(binaryReaderFile.ReadString());

                    fileStreamRead.Close();

                    return true;
                }
                catch (System.Exception err)
                {
                    // If the FileStream constructor itself threw, fileStreamRead may still be
                    // null, and the empty catch absorbs the failed Close so the retry logic still
                    // runs.
                    try
                    {
                        fileStreamRead.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    // A missing file is treated as "no saved connection" and is not retried or
                    // logged.
                    if ((err is System.IO.FileNotFoundException))
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    // The finally runs on every pass, including the successful return and the
                    // missing-file return, so ProcessStop is called each time the loop exits or
                    // repeats.
                    ProcessStop();
                }
            }

            // Reached only after all five attempts threw something other than
            // FileNotFoundException.
            System.DateTime errorLogTimeStamp = System.DateTime.Now;
            this.SaveErrorLogEntry(errorLogTimeStamp, "The connection could not be loaded", "");

            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin in serverDirectory, replacing any existing file
        /// because of FileMode.Create. Each value is encrypted and written as a string, in a fixed
        /// order that LoadCurrentServer reads back one for one. Changing the order or count on one
        /// side breaks the other.
        /// </summary>
        private bool SaveCurrentServer(bool localServer, string serverName)
        {
            FileStream fileStreamWrite = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so a write that fails partway
                    // can leave a shortened SI.bin behind for the next attempt to overwrite.
                    fileStreamWrite = new FileStream((this.serverDirectory + "SI.bin"), FileMode.Create);
                    BinaryWriter binaryWriterFile = new BinaryWriter(fileStreamWrite);

                    // Nine values in order: local flag, server name, timeout, server key, TCP
                    // flag, TCP address, TCP port, TCP timeout and TCP attempts. The numbers are
                    // cast to short or int before ToString so they parse back with Convert.ToInt16
                    // and Convert.ToInt32 on load.
                    binaryWriterFile.Write(this.EnCryptBool(localServer));
                    binaryWriterFile.Write(this.EnCryptString(serverName));
                    binaryWriterFile.Write(this.EnCryptString(((short)this.serverTimeOut).ToString()));
                    binaryWriterFile.Write(this.EnCryptString(userDefinedServerKey));
                    binaryWriterFile.Write(this.EnCryptBool(boolTcpClient));
                    binaryWriterFile.Write(this.EnCryptString(currentTcpIPAdress));
                    binaryWriterFile.Write(this.EnCryptString(((int)this.currentTcpPort).ToString()));
                    binaryWriterFile.Write(this.EnCryptString(((short)this.serverTimeOutTcp).ToString()));
                    binaryWriterFile.Write(this.EnCryptString(((short)this.serverAttemptsTcp).ToString()));

                    fileStreamWrite.Close();

                    // Runs only after a successful write, so the derived TCP timeout increment
                    // follows the values just saved.
                    CalculateServerTimeOutTcpIncrement();

                    return true;
                }
                catch (System.Exception)
                {
                    try
                    {
                        fileStreamWrite.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    Thread.Sleep(500);
                }
            }

            // After five failures the last stream may still be open or may be null; this Close
            // attempt ignores either case.
            try
            {
                fileStreamWrite.Close();
            }
            catch (System.Exception)
            {
            }

            System.DateTime errorLogTimeStamp = System.DateTime.Now;
            this.SaveErrorLogEntry(errorLogTimeStamp, "The server information could not be saved", "");

            return false;
        }

        /// <summary>
        /// Restores the server settings written by SaveCurrentServer into the fields used for the
        /// connection. It returns false if SI.bin is missing or if five read attempts fail.
        /// </summary>
        private bool LoadCurrentServer()
        {
            // For licenseType 11 the method assigns fixed values and returns without touching the
            // file, ProcessStart or ProcessStop.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                userDefinedServerKey = "YOUR_SERVER_KEY";
                this.boolTcpClient = false;

                return true;
            }

            // ProcessStart is called once here, while the finally in the loop calls ProcessStop on
            // every pass.
            ProcessStart();
            FileStream fileStreamRead = null;
            for (int i = 0; i < 5; i++)
            {
                try
                {
                    fileStreamRead = new FileStream((this.serverDirectory + "SI.bin"), FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReaderFile = new BinaryReader(fileStreamRead);

                    this.boolLocalServer = DeCryptBool(binaryReaderFile.ReadString());
                    if (licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = DeCryptString(binaryReaderFile.ReadString());
                    // Convert.ToInt16 and Convert.ToInt32 throw on text that is not a number in
                    // range, and that exception is handled like a read error: logged, then
                    // retried.
                    this.serverTimeOut = System.Convert.ToInt16(DeCryptString(binaryReaderFile.ReadString()));
                    this.userDefinedServerKey = DeCryptString(binaryReaderFile.ReadString());
                    this.boolTcpClient = DeCryptBool(binaryReaderFile.ReadString());
                    this.currentTcpIPAdress = DeCryptString(binaryReaderFile.ReadString());
                    this.currentTcpPort = System.Convert.ToInt32(DeCryptString(binaryReaderFile.ReadString()));
                    this.serverTimeOutTcp = System.Convert.ToInt16(DeCryptString(binaryReaderFile.ReadString()));
                    this.serverAttemptsTcp = System.Convert.ToInt16(DeCryptString(binaryReaderFile.ReadString()));

                    fileStreamRead.Close();

                    // Recomputed from the loaded timeout and attempt values, as after a save.
                    CalculateServerTimeOutTcpIncrement();

                    return true;
                }
                catch (System.Exception errorMessage)
                {
                    // Unlike LoadCurrentConnection, every failed attempt, a missing file included,
                    // writes its exception message to the error log before the retry decision.
                    System.DateTime errorLogTimeStamp = System.DateTime.Now;
                    SaveErrorLogEntry(errorLogTimeStamp, errorMessage.Message, "");

                    try
                    {
                        fileStreamRead.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    // A missing file returns false at once, without the five retries.
                    if ((errorMessage is System.IO.FileNotFoundException))
                    {
                        return false;
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
            }

            System.DateTime errorLogTimeStampError = System.DateTime.Now;
            this.SaveErrorLogEntry(errorLogTimeStampError, "The server information could not be loaded", "");

            return false;
        }
        /// <summary>
        /// Makes sure the server process is running by probing for a named mutex that the server
        /// holds. If the mutex already exists it returns true at once. Otherwise it starts
        /// EEsrv.exe from mainDirectory with the argument "hide" and polls until the mutex appears.
        /// Only a failure to start the process returns false.
        /// </summary>
        private bool OpenServer()
        {
            ProcessStart();

            string syncEventName = "EconExact_S1";

            // attempt to open the named mutex (used for syncronizing accross processes)
            bool createdNew = false;
            try
            {
                // Opening and closing at once only tests whether the mutex exists; it holds no
                // handle afterwards.
                Mutex.OpenExisting(syncEventName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                createdNew = true;
            }
            catch (UnauthorizedAccessException err)
            {
                // Access denied leaves createdNew false, so the mutex is treated as existing and
                // no second server is started.
                System.DateTime errorLogTimeStamp = System.DateTime.Now;
                this.SaveErrorLogEntry(errorLogTimeStamp, "UnauthorizedAccessException", err.Message);
            }
            catch (System.Exception err)
            {
                System.DateTime errorLogTimeStamp = System.DateTime.Now;
                this.SaveErrorLogEntry(errorLogTimeStamp, "System::Threading::Mutex::OpenExisting Exception", err.Message);

                createdNew = true;
            }

            string errorText = "";

            // createdNew is true only when the mutex was missing or the probe failed with an error
            // other than access denied.
            if (!createdNew)
            {
                ProcessStop();
                return true;
            }
            try
            {
                // start the process

                try
                {
                    // A failure to launch is logged and the method returns false, the one false
                    // result in this method.
                    System.Diagnostics.Process.Start(mainDirectory + "EEsrv.exe", "hide");
                }
                catch (System.Exception err)
                {
                    System.DateTime errorLogTimeStamp = System.DateTime.Now;
                    this.SaveErrorLogEntry(errorLogTimeStamp, "Could not open the server file", err.Message);
                    ProcessStop();
                    return false;
                }
            }
            finally
            {
            }

            // Fixed 500 ms pause, then six probes sleeping i * 100 ms after each miss: 0, 100,
            // 200, 300, 400 and 500 ms, about 2 seconds in all.
            Thread.Sleep(500);

            // give the server time to initialize and create the mutex
            for (int i = 0; i < 6; i++)
            {
                try
                {
                    // attempt to find the named mutex
                    Mutex.OpenExisting(syncEventName).Close();

                    // HideServer is called only after the mutex has been seen, that is once the
                    // started server has created it.
                    HideServer();

                    ProcessStop();
                    return true;
                }
                catch (System.Threading.WaitHandleCannotBeOpenedException err)
                {
                    Thread.Sleep(i * 100);
                    errorText = err.Message;
                }
                catch (System.Exception err)
                {
                    Thread.Sleep(i * 100);
                    errorText = err.Message;
                }
            }

            // We couldn't find the mutex, it means the server failed to start.
            System.DateTime errorLogTimeStampServer = System.DateTime.Now;
            // All six probes missed. The failure is logged with the last exception message, and
            // the method still returns true below.
            this.SaveErrorLogEntry(errorLogTimeStampServer, "Could not find the correct Mutex", errorText);

            ProcessStop();
            return true;
        }

        /// <summary>
        /// Shows a "cannot connect" message box in the language chosen by selectedLanguage. Codes
        /// "en", "no", "de" and "fi" pick their own text, and any other value, null included, gets
        /// the last text. The title comes from GetMessageTitle applied to the same text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string errorMessage = "";

            if (selectedLanguage == "en")
            {
                errorMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                errorMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                errorMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                errorMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                errorMessage = "Det går inte att ansluta till servern.";
            }

            MessageBox.Show(errorMessage, this.GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// For an admin user, raises every access right on loggedInUser to UserAccess.Full, sets
        /// the maximum search results to 32766 where such a field exists, and turns on the print,
        /// settings, backup, template, mass update, export and e-mail flags.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Non-admin users are left exactly as loaded, since nothing is lowered here.
            if (this.loggedInUser.Admin == true)
            {
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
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
        /// boolLoadFinished makes the first-run setup happen only once, even if Load fires again.
        /// </summary>
        private void CreditAgreement_Load(object sender, EventArgs e)
        {
            if (!(this.boolLoadFinished))
            {
                this.LoadAtFirstRun();
            }
        }

        private void LoadAtFirstRun()
        {
            // Set first, so a repeated Load event during setup does not start it again.
            boolLoadFinished = true;

            // formOpen false makes the next Activated event perform the data load.
            formOpen = false;

            DeclareCommonParameters();
            LoadCreditAgreementForm();
            CheckFormValues(this);

            // Resizing comes last, after the saved form state and common parameters have been
            // applied.
            CreditAgreementResizeForm();
        }

        /// <summary>
        /// Loads data only while formOpen is false, that is on the first activation after
        /// LoadAtFirstRun or CloseForm, so focus changes do not reload the lists.
        /// </summary>
        private void CreditAgreement_Activated(object sender, System.EventArgs e)
        {
            if ((this.formOpen != true))
            {
                LoadFileSettings();
                LoadSettings();

                LoadCurrentServer();

                LoadCurrentConnection();
                LoadCurrentUser();

                // The order matters: server and connection settings must be loaded before
                // GetDatabaseFromServer uses currentConnectionName, and the user must be loaded
                // before LoadUserSettings uses the name and password.
                if (!(GetDatabaseFromServer(currentConnectionName)))
                {
                    NoConnectionToServerMessage();
                    CloseForm();
                    return;
                }

                // Either failure shows the connection message and hides the form through
                // CloseForm, and formOpen stays false so the next activation tries again.
                if (!(LoadUserSettings(currentUserName, currentUserPassword)))
                {
                    NoConnectionToServerMessage();
                    CloseForm();
                    return;
                }

                this.formOpen = true;

                // A fresh array of 1000 empty posts per opening. UpdateLists fills it from index
                // 0, and entries past the last loaded row keep an empty AgreementPostID, which
                // marks the end of the data.
                this.agreementPost = new AgreementPosts[1000];
                for (int i = 0; i < this.agreementPost.Length; i++)
                {
                    this.agreementPost[i] = new AgreementPosts();
                }

                UpdateLists();

                ProcessStop();
            }
        }

        /// <summary>
        /// Moves the selected debit rows into the credit list.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            SelectItem(this.listViewDebit);
        }

        /// <summary>
        /// Moves the selected credit rows back into the debit list.
        /// </summary>
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            SelectItem(this.listViewCredit);
        }

        private void CreditAgreement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close is cancelled and the form is only hidden, so it can be shown again
            // and re-run the load in Activated while formOpen is false.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Runs for every close reason, so the form state is saved and the post array released
            // even when the close itself is cancelled.
            CloseForm();
        }

        /// <summary>
        /// Hides the form and resets it so the next activation reloads everything.
        /// </summary>
        private void CloseForm()
        {
            // Saves the form state before hiding.
            SaveCreditAgreementForm();

            // formOpen false makes CreditAgreement_Activated reload the data on the next showing.
            formOpen = false;

            // After this the post array is gone, so CreditSelectedAgreementPosts must run before
            // CloseForm, as buttonOk_Click does.
            this.agreementPost = null;

            this.Visible = false;
        }

        /// <summary>
        /// Fills both list views for the agreement whose ID is in Module1.g_int. The first query
        /// loads each active, billed agreement post with its bill into agreementPost and builds the
        /// period texts. A second query per post checks for an active credit row: posts that have
        /// one are flagged Credit and listed on the credit side, and the rest are listed as debit.
        /// </summary>
        private void UpdateLists()
        {
            this.listViewDebit.Items.Clear();
            this.listViewCredit.Items.Clear();

            Int16 createTempAgreementPost = 0;

            new SqlConnection();
            SqlConnection SqlConnection = this.ConnectToDatabase(databaseConnection2);

            ProcessStart();
            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnection;
                SqlCommand.CommandType = CommandType.Text;

                string sqlString = "";
                // The reader's "BillDate" column is AgreementPost.BillDate, used for the bill
                // period text, while the alias "BilledDate" is Bill.BillDate, stored in the post
                // and shown as the row's first column.
                sqlString = "SELECT AgreementPost.AgreementPostID,AgreementPost.OrderAgreementID,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.StartDate,AgreementPost.BillDate,Bill.BillID,Bill.BillDate AS 'BilledDate',Bill.BillNumber,Bill.Paid FROM AgreementPost, Bill, OrderAgreement WHERE AgreementPost.Active = 'True' AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND AgreementPost.BillID = Bill.BillID AND Bill.Billed = 'True' AND AgreementPost.OrderAgreementID = @OrderAgreementID";

                SqlCommand.CommandText = string.Format(sqlString, this.Name);
                // The agreement ID comes from Module1.g_int, set outside this file, and is passed
                // as text.
                SqlCommand.Parameters.AddWithValue("@OrderAgreementID", Module1.g_int.ToString());
                SqlConnection.Open();
                SqlDataReader SqlDataReader = SqlCommand.ExecuteReader();

                string agreementPeriod = "";
                string agreementPeriodStart = agreementPeriod;
                string agreementPeriodEnd = agreementPeriod;
                string agreementBilled = agreementPeriod;
                string agreementBillDate = agreementPeriod;
                string agreementPeriodString = agreementPeriod;
                string billPeriodString = agreementPeriod;

                if (SqlDataReader.HasRows)
                {
                    while (SqlDataReader.Read())
                    {
                        agreementPeriodStart = Convert.ToDateTime(SqlDataReader["StartDate"].ToString()).ToShortDateString();
                        // The agreement period ends Length months after StartDate, so a post with
                        // Length 12 shows its start date and the date one year later.
                        agreementPeriodEnd = Convert.ToDateTime(SqlDataReader["StartDate"].ToString()).AddMonths((int)Convert.ToInt16(SqlDataReader["Length"].ToString())).ToShortDateString();

                        agreementBillDate = Convert.ToDateTime(SqlDataReader["BillDate"].ToString()).ToShortDateString();

                        short billIntervalDays = Convert.ToInt16(SqlDataReader["BillIntervallDays"].ToString());
                        System.DateTime billPeriodEndDate = System.DateTime.Now;
                        // BillIntervallDays below 1 means the bill period is counted in whole
                        // months using BillIntervall. For example, with 0 days and BillIntervall 3
                        // the period ends three months after BillDate, while with 14 days it ends
                        // 14 days after BillDate.
                        if ((billIntervalDays < 1))
                        {
                            billPeriodEndDate = Convert.ToDateTime(SqlDataReader["BillDate"].ToString()).AddMonths((int)Convert.ToInt16(SqlDataReader["BillIntervall"].ToString()));
                        }
                        else
                        {
                            billPeriodEndDate = Convert.ToDateTime(SqlDataReader["BillDate"].ToString()).AddDays(billIntervalDays);
                        }

                        agreementBilled = billPeriodEndDate.ToShortDateString();

                        agreementPeriodString = agreementPeriodStart + " - " + agreementPeriodEnd;
                        billPeriodString = agreementBillDate + " - " + agreementBilled;

                        // Rows fill the array from index 0 in reader order, one slot per row.
                        agreementPost[createTempAgreementPost].AgreementPostID = (string)SqlDataReader["AgreementPostID"].ToString();
                        agreementPost[createTempAgreementPost].BillID = (string)SqlDataReader["BillID"].ToString();
                        agreementPost[createTempAgreementPost].OrderAgreementID = (string)SqlDataReader["OrderAgreementID"].ToString();
                        agreementPost[createTempAgreementPost].BillID = (string)SqlDataReader["BillID"].ToString();
                        agreementPost[createTempAgreementPost].BillNumber = (string)SqlDataReader["BillNumber"].ToString();
                        agreementPost[createTempAgreementPost].Length = Convert.ToInt16(SqlDataReader["Length"].ToString());
                        agreementPost[createTempAgreementPost].BillIntervall = Convert.ToInt16(SqlDataReader["BillIntervall"].ToString());
                        agreementPost[createTempAgreementPost].StartDate = Convert.ToDateTime(SqlDataReader["StartDate"].ToString());
                        // This is the bill's own date (the BilledDate alias), and SwitchItem later
                        // matches rows by this value's short date text.
                        agreementPost[createTempAgreementPost].BillDate = Convert.ToDateTime(SqlDataReader["BilledDate"].ToString());
                        agreementPost[createTempAgreementPost].AgreementPeriod = agreementPeriodString;
                        agreementPost[createTempAgreementPost].BillPeriod = billPeriodString;
                        agreementPost[createTempAgreementPost].Payed = Convert.ToBoolean(SqlDataReader["Paid"].ToString());

                        // Counter for the next free slot, held in a short.
                        createTempAgreementPost = (short)(createTempAgreementPost + 1);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
                return;
            }
            finally
            {
                SqlConnection.Close();
            }

            // Stops at the first slot with no ID, so only the rows loaded above are checked. The
            // connection closed in finally is opened again on each pass.
            for (int i = 0; (i < agreementPost.Length) && (!string.IsNullOrEmpty(agreementPost[i].AgreementPostID)); i++)
            {
                try
                {
                    SqlCommand SqlCommand = new SqlCommand();
                    SqlCommand.Connection = SqlConnection;
                    SqlCommand.CommandType = CommandType.Text;

                    // A post counts as credited when at least one active CreditAgreementPost row
                    // refers to it.
                    string sqlString = "SELECT CreditAgreementPost.CreditAgreementPostID,CreditAgreementPost.AgreementPostID FROM CreditAgreementPost, AgreementPost, OrderAgreement WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND AgreementPost.AgreementPostID = @AgreementPostID";

                    SqlCommand.CommandText = string.Format(sqlString, this.Name);
                    SqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPost[i].AgreementPostID);
                    SqlConnection.Open();
                    SqlDataReader SqlDataReader = SqlCommand.ExecuteReader();

                    // One matching row is enough, so only the first is read.
                    if (SqlDataReader.HasRows)
                    {
                        SqlDataReader.Read();
                        agreementPost[i].Credit = true;
                        AgreementPostAddItem(this.listViewCredit, agreementPost[i].BillDate.ToShortDateString(), agreementPost[i].BillNumber, agreementPost[i].AgreementPeriod, agreementPost[i].BillPeriod, agreementPost[i].Payed);
                    }
                    else
                    {
                        AgreementPostAddItem(this.listViewDebit, agreementPost[i].BillDate.ToShortDateString(), agreementPost[i].BillNumber, agreementPost[i].AgreementPeriod, agreementPost[i].BillPeriod, agreementPost[i].Payed);
                    }

                }
                catch (System.Data.SqlClient.SqlException err)
                {
                    SqlExceptionError(err);
                    return;
                }
                finally
                {
                    SqlConnection.Close();
                }
            }

            ProcessStop();
        }

        /// <summary>
        /// Adds one row to listView: bill date as the item text, then bill number, agreement
        /// period, bill period, and the localized yes or no text for the paid flag. SwitchItem
        /// relies on this column order when it compares subitems 1 to 3.
        /// </summary>
        private void AgreementPostAddItem(ListView listView, string billDate, string billNumber, string agreementPeriod, string billPeriod, bool payed)
        {
            string strPayed = "";

            // strStandard_Yes and strStandard_No supply the localized text for the paid column.
            if (payed == true)
            {
                strPayed = strStandard_Yes;
            }
            else
            {
                strPayed = strStandard_No;
            }

            // The bill date text must be the same short date form that SwitchItem compares
            // against.
            ListViewItem item1 = new ListViewItem();
            item1.Text = billDate;
            item1.SubItems.Add(billNumber);
            item1.SubItems.Add(agreementPeriod);
            item1.SubItems.Add(billPeriod);
            item1.SubItems.Add(strPayed);
            listView.Items.Add(item1);
            IDisposable disposableItem = item1 as IDisposable;
            if (disposableItem != null)
            {
                disposableItem.Dispose();
            }
        }

        /// <summary>
        /// Moves every selected row of listView to the other list through SwitchItem.
        /// </summary>
        private void SelectItem(ListView listView)
        {
            // SwitchItem removes the row at i, so the loop runs from the end and rows not yet
            // visited keep their indexes.
            for (int i = listView.Items.Count - 1; i >= 0; i--)
            {
                if (listView.Items[i].Selected == true)
                {
                    SwitchItem(listView, i);
                }
            }
        }

        /// <summary>
        /// Finds the first post whose bill date, bill number, agreement period and bill period
        /// texts equal the row at index item, flips its Credit flag, and moves the row to the list
        /// that matches the new flag. The paid column is not compared, and if two posts share all
        /// four texts the first one in the array is the one flipped each time.
        /// </summary>
        private void SwitchItem(ListView listView, int item)
        {
            for (int i = 0; i < agreementPost.Length; i++)
            {
                // Rows are matched by their displayed text because list items keep no reference to
                // their post.
                if ((agreementPost[i].BillDate.ToShortDateString() == listView.Items[item].Text) && (agreementPost[i].BillNumber == listView.Items[item].SubItems[1].Text) && (agreementPost[i].AgreementPeriod == listView.Items[item].SubItems[2].Text) && (agreementPost[i].BillPeriod == listView.Items[item].SubItems[3].Text))
                {
                    ListView nextlistView = new ListView();
                    // The target list is chosen from the flag before it flips: a credited post
                    // goes back to debit, any other post goes to credit.
                    if (agreementPost[i].Credit == true)
                    {
                        nextlistView = listViewDebit;
                        agreementPost[i].Credit = false;
                    }
                    else
                    {
                        nextlistView = listViewCredit;
                        agreementPost[i].Credit = true;
                    }

                    // The row is removed before the new one is added, so index item is still valid
                    // at this point.
                    listView.Items.RemoveAt(item);

                    AgreementPostAddItem(nextlistView, agreementPost[i].BillDate.ToShortDateString(), agreementPost[i].BillNumber, agreementPost[i].AgreementPeriod, agreementPost[i].BillPeriod, agreementPost[i].Payed);
                    // Only the first match is moved, so one row is moved per call.
                    break;
                }
            }
        }

        /// <summary>
        /// Activating rows (for example by double-click) moves the selected rows, like the matching
        /// button.
        /// </summary>
        private void listViewDebit_ItemActivate(object sender, System.EventArgs e)
        {
            SelectItem(this.listViewDebit);
        }

        private void listViewCredit_ItemActivate(object sender, System.EventArgs e)
        {
            SelectItem(this.listViewCredit);
        }

        /// <summary>
        /// Writes the credits first, because CloseForm sets agreementPost to null.
        /// </summary>
        private void buttonOk_Click(object sender, System.EventArgs e)
        {
            CreditSelectedAgreementPosts();
            CloseForm();
        }

        /// <summary>
        /// Closes without writing any credits, after setting Module1.g_int to -1.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            Module1.g_int = -1;
            CloseForm();
        }

        /// <summary>
        /// Marks every CreditAgreementPost row for agreementPostID as inactive and stamps
        /// DateModified and UserModified. A null user name or ID is sent as an empty string. A
        /// SqlException goes to SqlExceptionError and is not passed to the caller.
        /// </summary>
        private void CreditAgreementPostDelete(string agreementPostID)
        {
            new SqlConnection();
            SqlConnection SqlConnection = this.ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand SqlCommand = new SqlCommand();
                SqlCommand.Connection = SqlConnection;
                SqlCommand.CommandType = CommandType.Text;

                string sqlString = "";
                // An update, not a delete: the rows stay but no longer count as credited, because
                // UpdateLists only checks for Active = 'True'.
                sqlString = "UPDATE CreditAgreementPost SET Active = 'False'," + "DateModified = @DateModified, UserModified = @UserModified WHERE AgreementPostID = @AgreementPostID";

                SqlCommand.CommandText = string.Format(sqlString, this.Name);
                SqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(System.DateTime.Now));
                SqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                SqlCommand.Parameters.AddWithValue("@AgreementPostID", agreementPostID ?? "");
                SqlConnection.Open();
                int Result = SqlCommand.ExecuteNonQuery();

                return;
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                SqlExceptionError(err);
            }
            finally
            {
                SqlConnection.Close();
            }
        }

        /// <summary>
        /// Writes the credit choices for every slot of agreementPost. Slots not flagged Credit have
        /// their credit rows deactivated. The first credited slot triggers one lookup of customer
        /// and currency and one CreateCreditBill call, and every credited slot then gets a credit
        /// agreement post tied to that same bill ID.
        /// </summary>
        private void CreditSelectedAgreementPosts()
        {
            string billSiteID = "";
            string billCurrency = "";
            string billID = "";

            bool creditBillCreated = false;

            ProcessStart();

            // The loop covers all slots of the array, including those past the loaded rows.
            for (int i = 0; i < agreementPost.Length; i++)
            {
                AgreementPosts agreementPost = this.agreementPost[i];
                // The flag set by UpdateLists and flipped by SwitchItem decides the action for the
                // slot.
                if (!(agreementPost.Credit))
                {
                    CreditAgreementPostDelete(agreementPost.AgreementPostID);
                }
                else
                {
                    // Create credit bill
                    if (creditBillCreated == false)
                    {
                        // Runs once per call: the first credited post creates the credit bill that
                        // all later ones share.
                        new SqlConnection();
                        SqlConnection SqlConnection = this.ConnectToDatabase(databaseConnection2);
                        try
                        {
                            SqlCommand SqlCommand = new SqlCommand();
                            SqlCommand.Connection = SqlConnection;
                            SqlCommand.CommandType = CommandType.Text;

                            string sqlString = "";
                            sqlString = "SELECT Bill.CustomerID,Bill.Currency FROM Bill, AgreementPost WHERE AgreementPost.BillID = Bill.BillID AND AgreementPost.OrderAgreementID = @OrderAgreementID";

                            SqlCommand.CommandText = string.Format(sqlString, this.Name);
                            SqlCommand.Parameters.AddWithValue("@OrderAgreementID", Module1.g_int.ToString());
                            SqlConnection.Open();
                            SqlDataReader SqlDataReader = SqlCommand.ExecuteReader();

                            // Only the first bill row found for the agreement supplies CustomerID
                            // and Currency. If none is found, both stay empty strings and are
                            // passed on as they are.
                            if (SqlDataReader.HasRows)
                            {
                                SqlDataReader.Read();
                                billSiteID = (string)SqlDataReader["CustomerID"].ToString();
                                billCurrency = (string)SqlDataReader["Currency"].ToString();
                            }
                        }
                        catch (System.Data.SqlClient.SqlException err)
                        {
                            SqlExceptionError(err);
                            return;
                        }
                        finally
                        {
                            SqlConnection.Close();
                        }

                        // A SqlException in the lookup returns before this point, so no bill is
                        // created and the remaining slots are not processed.
                        billID = this.CreateCreditBill(billSiteID, billCurrency);
                        creditBillCreated = true;
                    }

                    // Create credited agreement post
                    CreateCreditAgreementPost(billID, this.agreementPost[i].AgreementPostID);
                }
            }

            ProcessStop();
        }

        /// <summary>
        /// Lays out the controls for the current form size against a scaled base size of 851 by
        /// 213. The extra size beyond that base is newSizeX and newSizeY, minus half of
        /// autoScaleExtraX and autoScaleExtraY. The whole extra moves OK and Cancel and lengthens
        /// both lists, while half of it widens each list and shifts the Add and Remove buttons and
        /// the credit side.
        /// </summary>
        private void CreditAgreementResizeForm()
        {
            int sizeX = 0;
            int sizeY = 0;
            int nextPosDiffX = 0;
            int nextPosDiffY = 0;

            // Example with ratios 1 and extras 0: a width of 951 and height of 313 give newSizeX
            // 100 and newSizeY 100, so sizeX and sizeY are 50.
            int newSizeX = this.Size.Width - Convert.ToInt32((autoScaleRatioX * 851)) - Convert.ToInt32((autoScaleExtraX * 0.5));
            int newSizeY = (this.Size.Height - Convert.ToInt32(autoScaleRatioY * 213)) - Convert.ToInt32((autoScaleExtraY * 0.5));
            // Half the extra width goes to each list, so the two lists share the growth equally.
            sizeX = newSizeX / 2;
            sizeY = newSizeY / 2;

            // With the example values, Add moves to (449, 108) and stays centred between the
            // lists.
            System.Drawing.Point buttonAddPoint = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 399) + sizeX), (Convert.ToInt32(autoScaleRatioY * 58) + sizeY));
            this.buttonAdd.Location = buttonAddPoint;

            System.Drawing.Point buttonRemovePoint = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 399) + sizeX), (Convert.ToInt32(autoScaleRatioY * 87) + sizeY));
            this.buttonRemove.Location = buttonRemovePoint;

            // OK and Cancel take the whole extra size, so they stay anchored to the bottom-right
            // corner: OK goes to (770, 245) in the example.
            System.Drawing.Point buttonOkPoint = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 670) + newSizeX), (Convert.ToInt32(autoScaleRatioY * 145) + newSizeY));
            this.buttonOk.Location = buttonOkPoint;

            System.Drawing.Point buttonCancelPoint = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 751) + newSizeX), (Convert.ToInt32(autoScaleRatioY * 145) + newSizeY));
            this.buttonCancel.Location = buttonCancelPoint;

            // Each list gets half the extra width and the whole extra height: 431 by 214 in the
            // example.
            System.Drawing.Size listViewDebitSize = new System.Drawing.Size((Convert.ToInt32(autoScaleRatioX * 381) + sizeX), (Convert.ToInt32(autoScaleRatioY * 114) + newSizeY));
            this.listViewDebit.Size = listViewDebitSize;

            System.Drawing.Size listViewCreditSize = new System.Drawing.Size((Convert.ToInt32(autoScaleRatioX * 381) + sizeX), (Convert.ToInt32(autoScaleRatioY * 114) + newSizeY));
            this.listViewCredit.Size = listViewCreditSize;

            // The credit list and its label shift right by half the extra width, to 495 in the
            // example, so they start after the widened debit list, and their vertical positions
            // stay fixed.
            System.Drawing.Point listViewCreditPoint = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 445) + sizeX), (Convert.ToInt32(autoScaleRatioY * 25)));
            this.listViewCredit.Location = listViewCreditPoint;

            System.Drawing.Point labelCreditPoint = new System.Drawing.Point(Convert.ToInt32(autoScaleRatioX * 442) + sizeX, (Convert.ToInt32(autoScaleRatioY * 9)));
            this.labelCredit.Location = labelCreditPoint;
        }
    }
}
