/*
 * Saves and restores small state files, starts the background server, and lays out and enables the
 * billing form. Connection, user and server settings are stored as length-prefixed strings that
 * pass through the EnCrypt/DeCrypt helpers. Each read or write is retried a fixed number of times
 * with a pause between tries; after the last failure an entry is logged and false is returned.
 * Loaders assign shared fields such as currentUserName, currentConnectionName and the server and
 * TCP settings. On first load the form fills its combo boxes and calls LoadBillForm. ValidateForm
 * then stacks the four option sections, and ValidateCreateButton decides whether Create is
 * enabled.
 */
namespace Ekonomi
{
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public partial class Bill : Form
    {
        /// <summary>
        /// Reads the user name and then the password, in that order, from UI.tmp in tempDirectory.
        /// A missing file returns false at once with no log entry. Any other failure, such as a
        /// locked or short file, is retried up to 5 times 500 ms apart, about 2.5 s of waiting in
        /// all, before the error is logged and false is returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file is neither retried nor logged, so the caller only sees false.
                    return false;
                }
                catch (Exception ex)
                {
                    // fileStream is still null if the constructor threw, or it may already be
                    // closed; the empty catch swallows whatever Close throws so the next attempt
                    // can run.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the encrypted connection name to CI.tmp, and FileMode.Create replaces any earlier
        /// file. There is no special missing-file case here. Up to 5 attempts run 500 ms apart, and
        /// after the last failure the stream gets one more Close and the failure is logged.
        /// LoadCurrentConnection reads this single string back.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveCurrentConnection(string connectionName)
        {
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Create);
                    new BinaryWriter(fileStream).Write(this.EnCryptString(connectionName));
                    fileStream.Close();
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
                    }
                    Thread.Sleep(500);
                }
                num++;
            }
            // A last Close for the stream left by the final attempt; the empty catch absorbs a
            // null or already-closed stream.
            try
            {
                fileStream.Close();
            }
            catch
            {
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be saved", "");
            return false;
        }

        /// <summary>
        /// Reads currentConnectionName back from CI.tmp, as written by SaveCurrentConnection. A
        /// missing file returns false without a log entry; other failures are retried 5 times 500
        /// ms apart and then logged. The field is assigned only after a successful read, so it
        /// keeps its old value on failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes nine encrypted values to SI.bin in serverDirectory, and this order is the file
        /// layout that LoadCurrentServer reads field for field: local flag, server name,
        /// serverTimeOut, userDefinedServerKey, TCP flag, TCP address, TCP port, TCP timeout, TCP
        /// attempts. Only the local flag and the server name come from the arguments; the rest are
        /// current field values. Numbers are written as decimal text through string.Concat, so port
        /// 8080 becomes "8080" before encryption.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveCurrentServer([MarshalAs(UnmanagedType.U1)] bool localServer, string serverName)
        {
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write(this.EnCryptBool(localServer));
                    binaryWriter.Write(this.EnCryptString(serverName));
                    binaryWriter.Write(this.EnCryptString(string.Concat(this.serverTimeOut)));
                    binaryWriter.Write(this.EnCryptString(this.userDefinedServerKey));
                    binaryWriter.Write(this.EnCryptBool(this.boolTcpClient));
                    binaryWriter.Write(this.EnCryptString(this.currentTcpIPAdress));
                    binaryWriter.Write(this.EnCryptString(string.Concat(this.currentTcpPort)));
                    binaryWriter.Write(this.EnCryptString(string.Concat(this.serverTimeOutTcp)));
                    binaryWriter.Write(this.EnCryptString(string.Concat(this.serverAttemptsTcp)));
                    fileStream.Close();
                    // Recomputed from the TCP fields only after a complete write; when every
                    // attempt fails it is not called.
                    this.CalculateServerTimeOutTcpIncrement();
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
                    }
                    Thread.Sleep(500);
                }
                num++;
            }
            try
            {
                fileStream.Close();
            }
            catch
            {
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The server information could not be saved", "");
            return false;
        }

        /// <summary>
        /// Loads the server settings that SaveCurrentServer wrote, reading the nine values in the
        /// same order. When licenseType is 11 the file is not read: fixed values are set for the
        /// local flag, timeout, key and TCP flag, and currentServer and the TCP address, port and
        /// attempt fields keep what they held. Otherwise a missing file is logged and returns
        /// false. Other failures are logged on each attempt and retried, so one call can add up to
        /// six log entries.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            // ProcessStart comes after the early return, so the licenseType 11 path never calls it
            // or ProcessStop.
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on non-numeric text or values outside -32768..32767.
                    // The general catch below then retries, and unless the file changes between
                    // attempts, each of the five attempts fails the same way.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(ex.Message), "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Makes sure the server process is running, using a named system mutex as the sign that it
        /// is up. If the mutex can be opened, or exists but access is denied, the server counts as
        /// running and true is returned at once. Otherwise EEsrv.exe in mainDirectory is started
        /// with the argument "hide" and the mutex is polled. False comes back only when
        /// Process.Start itself fails; a server whose mutex never appears still yields true, after
        /// a log entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool OpenServer()
        {
            ProcessStart();
            string str = "EconExact_S1";
            bool flag = false;
            try
            {
                // Opening and closing at once only tests whether the mutex exists; no handle is
                // kept.
                Mutex.OpenExisting(str).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // No mutex with this name exists, so the server is taken as not running and is
                // started below.
                flag = true;
            }
            catch (UnauthorizedAccessException unauthorizedAccessException)
            {
                // The mutex exists but this process may not open it; flag stays false, so the
                // server is treated as already running.
                DateTime now = DateTime.Now;
                SaveErrorLogEntry(now, "UnauthorizedAccessException", unauthorizedAccessException.Message);
            }
            catch (Exception exception)
            {
                // Any other error is logged and treated like a missing mutex, so a start is
                // attempted.
                DateTime dateTime = DateTime.Now;
                SaveErrorLogEntry(dateTime, "System::Threading::Mutex::OpenExisting Exception", exception.Message);
                flag = true;
            }
            string str1 = "";
            if (!flag)
            {
                ProcessStop();
                return true;
            }
            try
            {
                Process.Start(this.mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception exception2)
            {
                DateTime now1 = DateTime.Now;
                SaveErrorLogEntry(now1, "Could not open the server file", exception2.Message);
                ProcessStop();
                return false;
            }
            Thread.Sleep(500);
            // Up to 6 polls with waits of num*100 ms, that is 0, 100, 200, 300, 400 and 500, at
            // most 1.5 s on top of the first 500 ms pause. Only the last error message is kept in
            // str1 for the log entry.
            int num = 0;
            while (num < 6)
            {
                try
                {
                    Mutex.OpenExisting(str).Close();
                    this.HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException waitHandleCannotBeOpenedException)
                {
                    Thread.Sleep(num * 100);
                    str1 = waitHandleCannotBeOpenedException.Message;
                }
                catch (Exception exception1)
                {
                    Thread.Sleep(num * 100);
                    str1 = exception1.Message;
                }
                num++;
            }
            // The process started but the mutex never appeared; this is logged, yet the method
            // still returns true.
            DateTime dateTime1 = DateTime.Now;
            SaveErrorLogEntry(dateTime1, "Could not find the correct Mutex", str1);
            ProcessStop();
            return true;
        }

        /// <summary>
        /// Shows the cannot-connect message in the language chosen by selectedLanguage. The codes
        /// en, no and de each pick their own text. The fi test is inverted: every value other than
        /// those four, including null or an empty string, gets the Swedish text, and only "fi"
        /// reaches the final else with the Finnish text.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string str;
            if (this.selectedLanguage == "en")
            {
                str = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                str = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                str = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage != "fi")
            {
                str = "Det g\u00e5r inte att ansluta till servern.";
            }
            else
            {
                str = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Acts only for admin users. It sets every listed permission on loggedInUser to
        /// UserAccess.Full, sets each MaxSearchResults field shown to 32766 and turns on all the
        /// boolean feature flags. Non-admins are left as they were loaded. A new permission field
        /// on the user gets full rights for admins only if it is also added here.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (this.loggedInUser.Admin)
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
        /// The boolLoadFinished guard limits the first-run setup to one call, however often this
        /// handler runs.
        /// </summary>
        private void Bill_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                this.LoadAtFirstRun();
            }
        }

        /// <summary>
        /// The flag is set first so a repeated Load does not run this again. The sub forms get
        /// mainDirectory, and both due-day combo boxes get the fixed choices 5, 7, 10, 15, 20 and
        /// 30. The date pickers and group boxes get their first limits and disabled states.
        /// LoadBillForm, CheckFormValues and ValidateForm(true) then run in that order, so layout
        /// and the Create button are computed after LoadBillForm.
        /// </summary>
        private void LoadAtFirstRun()
        {
            this.boolLoadFinished = true;
            this.DeclareCommonParameters();
            this.Size = new Size(810, 270);
            this.CustomerSearchForm.mainDirectory = this.mainDirectory;
            this.BillExceptionForm.mainDirectory = this.mainDirectory;
            this.MonthsForm.mainDirectory = this.mainDirectory;
            this.reloadCustomers = true;
            this.comboBoxRemindDueDays.Items.Add("5");
            this.comboBoxRemindDueDays.Items.Add("7");
            this.comboBoxRemindDueDays.Items.Add("10");
            this.comboBoxRemindDueDays.Items.Add("15");
            this.comboBoxRemindDueDays.Items.Add("20");
            this.comboBoxRemindDueDays.Items.Add("30");
            this.comboBoxFeeDueDays.Items.Add("5");
            this.comboBoxFeeDueDays.Items.Add("7");
            this.comboBoxFeeDueDays.Items.Add("10");
            this.comboBoxFeeDueDays.Items.Add("15");
            this.comboBoxFeeDueDays.Items.Add("20");
            this.comboBoxFeeDueDays.Items.Add("30");
            // Four months before now; AddMonths keeps the day of month unless the target month is
            // shorter, in which case it uses that month's last day.
            this.dateTimePickerRemind.Value = DateTime.Now.AddMonths(-4);
            // A MinDate one day after the bill date keeps the due date later than the bill date;
            // the picker is disabled here.
            this.dateTimePickerBillDueDate.MinDate = this.dateTimePickerBillDate.Value.AddDays(1);
            this.dateTimePickerBillDueDate.Enabled = false;
            this.dateTimePickerBillDueDateFinal.MinDate = this.dateTimePickerBillDateFinal.Value.AddDays(1);
            this.dateTimePickerBillDueDateFinal.Enabled = false;
            this.groupBoxBill.Enabled = false;
            this.groupBoxRemind.Enabled = false;
            this.groupBoxFee.Enabled = false;
            this.groupBoxBillFinal.Enabled = false;
            this.customerLoaded = false;
            this.exceptionsLoaded = false;
            this.invoicesCreatedOrChanged = false;
            this.LoadBillForm();
            this.CheckFormValues(this);
            this.ValidateForm(true);
            this.comboBoxRemindDueDays.Text = this.GetIntFromString(this.comboBoxRemindDueDays.Text, false, (long)999, (long)1);
            this.comboBoxFeeDueDays.Text = this.GetIntFromString(this.comboBoxFeeDueDays.Text, false, (long)999, (long)1);
        }

        /// <summary>
        /// Lays the form out at the current scale. With checkChanged true it stacks the bill,
        /// reminder, final bill and fee sections in that order. Each section is full height when
        /// its check box is checked and 20 units high when not, the next section goes 12 units
        /// below the running total, and MinimumSize is set from that total. The rest always runs:
        /// it anchors the buttons to the bottom edge, stretches the bill-specific group and list by
        /// the form's surplus size, and refreshes the Create button.
        /// </summary>
        private void ValidateForm([MarshalAs(UnmanagedType.U1)] bool checkChanged)
        {
            if (checkChanged)
            {
                if (this.checkBoxBill.Checked)
                {
                    this.groupBoxBill.Enabled = true;
                    this.groupBoxBill.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 258));
                }
                else
                {
                    this.groupBoxBill.Enabled = false;
                    this.groupBoxBill.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 20));
                }
                int height = this.groupBoxBill.Size.Height;
                // Example at autoScaleRatioY 1: with bill checked the height is 258, so the
                // reminder section and its check box go to y = 12 + 258 = 270.
                this.groupBoxRemind.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 33), Convert.ToInt32(this.autoScaleRatioY * 12) + height);
                this.checkBoxRemind.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12), Convert.ToInt32(this.autoScaleRatioY * 12) + height);
                if (this.checkBoxRemind.Checked)
                {
                    this.groupBoxRemind.Enabled = true;
                    this.groupBoxRemind.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 149));
                }
                else
                {
                    this.groupBoxRemind.Enabled = false;
                    this.groupBoxRemind.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 20));
                }
                // Running height of the sections so far; with the reminder unchecked the example
                // gives 258 + 20 = 278, so the final bill section lands at y = 290.
                height = this.groupBoxRemind.Size.Height + height;
                this.groupBoxBillFinal.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 33), Convert.ToInt32(this.autoScaleRatioY * 12) + height);
                this.checkBoxBillFinal.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12), Convert.ToInt32(this.autoScaleRatioY * 12) + height);
                if (this.checkBoxBillFinal.Checked)
                {
                    this.groupBoxBillFinal.Enabled = true;
                    this.groupBoxBillFinal.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 177));
                }
                else
                {
                    this.groupBoxBillFinal.Enabled = false;
                    this.groupBoxBillFinal.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 20));
                }
                height = this.groupBoxBillFinal.Size.Height + height;
                this.groupBoxFee.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 33), Convert.ToInt32(this.autoScaleRatioY * 12) + height);
                this.checkBoxFee.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12), Convert.ToInt32(this.autoScaleRatioY * 12) + height);
                if (this.checkBoxFee.Checked)
                {
                    this.groupBoxFee.Enabled = true;
                    this.groupBoxFee.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 80));
                }
                else
                {
                    this.groupBoxFee.Enabled = false;
                    this.groupBoxFee.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 371), Convert.ToInt32(this.autoScaleRatioY * 20));
                }
                height = this.groupBoxFee.Size.Height + height;
                // Minimum height is 270 units while the sections are short, otherwise 120 plus
                // their total. All unchecked gives 4 × 20 = 80 < 120, so 270. All checked gives
                // 258 + 149 + 177 + 80 = 664, so 784 at scale 1. The minimum width is always 800
                // units.
                if (height < Convert.ToInt32(this.autoScaleRatioY * 120))
                {
                    this.MinimumSize = new Size(Convert.ToInt32(this.autoScaleRatioX * 800), Convert.ToInt32(this.autoScaleRatioY * 270));
                }
                else
                {
                    this.MinimumSize = new Size(Convert.ToInt32(this.autoScaleRatioX * 800), Convert.ToInt32(this.autoScaleRatioY * 120) + height);
                }
            }
            // num and height1 are the form's surplus over the 800×260 base, less autoScaleExtraX
            // counted twice and autoScaleExtraY once. At scale 1 with extraX 8, a width of 900
            // gives 900 − 800 − 16 = 84, so the list becomes 214 + 84 = 298 wide.
            int num = this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 800) - Convert.ToInt32(this.autoScaleExtraX * 2);
            int height1 = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 260) - Convert.ToInt32(this.autoScaleExtraY);
            // Both buttons sit 70 units above the bottom edge, and Close stays 105 units in from
            // the right edge.
            this.buttonCreateBill.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 12), this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 70));
            this.buttonClose.Location = new Point(this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 105), this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 70));
            this.groupBoxBillSpecific.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 359) + num, Convert.ToInt32(this.autoScaleRatioY * 165) + height1);
            this.listViewBill.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 214) + num, Convert.ToInt32(this.autoScaleRatioY * 137) + height1);
            this.ValidateCreateButton();
        }

        /// <summary>
        /// Enables Create by the first checked section, in the order bill, reminder, final bill,
        /// fee; once an earlier section is checked, later ones are not examined. Bill needs the
        /// due-days or due-date option, and reminder and fee need non-blank due-day text. Final
        /// bill needs a due option and at least one row in listViewBill. With nothing checked the
        /// button is disabled.
        /// </summary>
        private void ValidateCreateButton()
        {
            if (!this.checkBoxBill.Checked)
            {
                if (this.checkBoxRemind.Checked)
                {
                    if (this.comboBoxRemindDueDays.Text.Trim() != "")
                    {
                        this.buttonCreateBill.Enabled = true;
                        return;
                    }
                    else
                    {
                        this.buttonCreateBill.Enabled = false;
                        return;
                    }
                }
                else if (!this.checkBoxBillFinal.Checked)
                {
                    if (!this.checkBoxFee.Checked)
                    {
                        this.buttonCreateBill.Enabled = false;
                        return;
                    }
                    else if (this.comboBoxFeeDueDays.Text.Trim() != "")
                    {
                        this.buttonCreateBill.Enabled = true;
                        return;
                    }
                    else
                    {
                        this.buttonCreateBill.Enabled = false;
                        return;
                    }
                }
                else if (!this.checkBoxBillDueDaysFinal.Checked && !this.checkBoxBillDueDateFinal.Checked || this.listViewBill.Items.Count <= 0)
                {
                    // && binds tighter than ||, so the test is (no due option) or (empty list),
                    // and either one disables Create.
                    this.buttonCreateBill.Enabled = false;
                    return;
                }
                else
                {
                    this.buttonCreateBill.Enabled = true;
                    return;
                }
            }
            else if (!this.checkBoxBillDueDays.Checked && !this.checkBoxBillDueDate.Checked)
            {
                this.buttonCreateBill.Enabled = false;
                return;
            }
            else
            {
                this.buttonCreateBill.Enabled = true;
                return;
            }
        }

        /// <summary>
        /// Saves the form's position, size, column widths, check boxes, combo texts and dates to
        /// Bill.frm in formDirectory, all as strings after a leading "Bill" tag. The write order is
        /// the file layout, so a reader must take the same fields in the same order; the "dummy"
        /// entry only holds a position. The attempt count and the delay come from maxSaveAttempts
        /// and timeBetweenSaveLoad. Unlike the other savers, a final failure returns false without
        /// a log entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveBillForm()
        {
            FileStream fileStream = null;
            int num = 0;
            // With maxSaveAttempts at zero or less the loop never runs, fileStream stays null, the
            // Close below fails silently and false is returned.
            while (num < this.maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates, so a write that fails partway leaves a partial
                    // file that the next attempt overwrites from the start.
                    fileStream = new FileStream(this.formDirectory + "Bill.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write("Bill");
                    Point location = this.Location;
                    binaryWriter.Write(location.X.ToString());
                    location = this.Location;
                    binaryWriter.Write(location.Y.ToString());
                    Size size = this.Size;
                    binaryWriter.Write(size.Width.ToString());
                    size = this.Size;
                    binaryWriter.Write(size.Height.ToString());
                    binaryWriter.Write(this.columnHeader3.Width.ToString());
                    binaryWriter.Write(this.columnHeader4.Width.ToString());
                    binaryWriter.Write(this.checkBoxBillException.Checked.ToString());
                    binaryWriter.Write(this.checkBoxBillDueDays.Checked.ToString());
                    binaryWriter.Write(this.checkBoxBillDueDate.Checked.ToString());
                    binaryWriter.Write(this.comboBoxRemindDueDays.Text);
                    binaryWriter.Write(this.checkBoxRemindFee.Checked.ToString());
                    binaryWriter.Write(this.checkBoxBillDueDaysFinal.Checked.ToString());
                    binaryWriter.Write(this.checkBoxBillDueDateFinal.Checked.ToString());
                    binaryWriter.Write(this.comboBoxFeeDueDays.Text);
                    // ToShortDateString uses the current culture's short date pattern, so these
                    // values read back correctly only when parsed with a matching culture.
                    binaryWriter.Write(this.dateTimePickerRemindDueDate.Value.ToShortDateString());
                    binaryWriter.Write("dummy");
                    binaryWriter.Write(this.dateTimePickerBillDate.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerRemind.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerFee.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerBillRemindDate.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerBillDueDate.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerCancelDateFinal.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerBillDueDateFinal.Value.ToShortDateString());
                    binaryWriter.Write(this.dateTimePickerBillDateFinal.Value.ToShortDateString());
                    bool flag = this.checkBoxIgnoreDaysBeforeBill.Checked;
                    binaryWriter.Write(flag.ToString());
                    fileStream.Close();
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
                    }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
                num++;
            }
            try
            {
                fileStream.Close();
            }
            catch
            {
            }
            return false;
        }
    }
}
