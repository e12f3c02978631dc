/*
 * Edits a list of bill exceptions held in the billException array, each with a name, a number,
 * three criteria flags and two action settings, shown by name in a list view and edited through
 * text boxes and check boxes. On the first activation of each showing it loads file, server,
 * connection and user data, checks database and user access, and fills the list from
 * LoadBillException or one default entry. Edits go into the entry at currentBillException once
 * propertyChanged is raised. OK writes all entries to BillException.frm; the private Close only
 * hides the form and clears formOpen, so the next activation reloads everything. Helper types and
 * server startup routines sit alongside.
 */
using System;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class BillException : Form
    {
        /// <summary>
        /// Holds two double coordinates and a name. The constructor sets them to 0, 0 and an empty
        /// string, and Copy assigns all three fields from another instance.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0;
                Y = 0;
                Name = "";
            }

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a user's name and password, five short access levels and three boolean rights. The
        /// constructor starts every field at an empty string, 0 or false.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            public Users()
            {
                string emptyString = "";
                Name = emptyString;
                Password = emptyString;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            /// <summary>
            /// Assigns all ten fields from the argument in one pass. A null argument throws
            /// NullReferenceException at the first read.
            /// </summary>
            public void Copy(Users Copy)
            {
                Name = Copy.Name;
                Password = Copy.Password;
                Customer = Copy.Customer;
                Administrator = Copy.Administrator;
                Product = Copy.Product;
                Order = Copy.Order;
                Bill = Copy.Bill;
                Print = Copy.Print;
                Settings = Copy.Settings;
                Backup = Copy.Backup;
            }
        }

        /// <summary>
        /// Pairs a Name with a ShowName, both starting as empty strings.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string emptyString = "";
                Name = emptyString;
                ShowName = emptyString;
            }
        }

        /// <summary>
        /// Reads one encrypted string from CI.tmp in tempDirectory and stores its value, after
        /// DeCryptString, in currentConnectionName. A missing file ends at once with false. Any
        /// other error waits 500 ms and tries again, up to five times. After the fifth failure an
        /// error log entry is written and false is returned.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream FileObject = null;
            // The finally block below runs ProcessStop on every pass, including the pass that
            // returns true, while ProcessStart ran once before the loop.
            for (int intTryAgain = 0; intTryAgain < 5; intTryAgain++)
            {
                try
                {
                    FileObject = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader BinReader = new BinaryReader(FileObject);
                    currentConnectionName = DeCryptString(BinReader.ReadString());
                    FileObject.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // FileObject is still null when the FileStream constructor itself threw, so
                    // Close can throw here; the empty catch lets the retry logic run anyway.
                    try
                    {
                        FileObject.Close();
                    }
                    catch
                    {
                    }
                    // A missing file means there is no saved connection name. Retrying cannot
                    // help, so false is returned without a log entry.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }

            DateTime sDateTime = DateTime.Now;
            SaveErrorLogEntry(sDateTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Writes the server settings to SI.bin in serverDirectory. FileMode.Create replaces any
        /// existing file. Nine values are written in a fixed order, each passed through
        /// EnCryptString or EnCryptBool: local flag, server name, timeout, key, TCP flag, IP
        /// address, port, TCP timeout and TCP attempts. LoadCurrentServer reads them back in the
        /// same order, so a change to one method must be made in the other.
        /// </summary>
        private bool SaveCurrentServer(bool localServer, string serverName)
        {
            FileStream FileObject = null;
            for (int intTryAgain = 0; intTryAgain < 5; intTryAgain++)
            {
                try
                {
                    FileObject = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    BinaryWriter BinWriter = new BinaryWriter(FileObject);
                    // Only localServer and serverName come from the parameters; the other seven
                    // values come from the form's fields as they stand now.
                    BinWriter.Write(EnCryptBool(localServer));
                    BinWriter.Write(EnCryptString(serverName));
                    // Numbers are turned into decimal text before encryption, and the reader
                    // parses them back with Convert.ToInt16 or Convert.ToInt32.
                    short sTemp1 = serverTimeOut;
                    BinWriter.Write(EnCryptString(sTemp1.ToString()));
                    BinWriter.Write(EnCryptString(userDefinedServerKey));
                    BinWriter.Write(EnCryptBool(boolTcpClient));
                    BinWriter.Write(EnCryptString(currentTcpIPAdress));
                    int iTemp1 = currentTcpPort;
                    BinWriter.Write(EnCryptString(iTemp1.ToString()));
                    short sTemp2 = serverTimeOutTcp;
                    BinWriter.Write(EnCryptString(sTemp2.ToString()));
                    short sTemp3 = serverAttemptsTcp;
                    BinWriter.Write(EnCryptString(sTemp3.ToString()));
                    FileObject.Close();
                    // This runs only after a complete write, so the derived TCP increment matches
                    // the values that were just saved.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception)
                {
                    // The stream is closed if it opened, and the method waits 500 ms before the
                    // next of five tries.
                    try
                    {
                        FileObject.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
            }
            // After five failed tries FileObject holds the stream of the last attempt, or null.
            // The close is guarded the same way before logging and returning false.
            try
            {
                FileObject.Close();
            }
            catch
            {
            }
            DateTime sDateTime = DateTime.Now;
            SaveErrorLogEntry(sDateTime, "The server information could not be saved", "");
            return false;
        }

        /// <summary>
        /// With licenseType 11 no file is read. The method sets local server, timeout 20, a fixed
        /// key and TCP client off, then returns true; currentServer and the TCP address, port and
        /// limits keep their earlier values. Otherwise it reads SI.bin in the order
        /// SaveCurrentServer writes it, up to five times, then recomputes the TCP increment.
        /// </summary>
        private bool LoadCurrentServer()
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
            FileStream FileObject = null;
            for (int intTryAgain = 0; intTryAgain < 5; intTryAgain++)
            {
                try
                {
                    FileObject = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader BinReader = new BinaryReader(FileObject);
                    boolLocalServer = DeCryptBool(BinReader.ReadString());
                    if (licenseType == 11)
                    {
                        boolLocalServer = true;
                    }
                    currentServer = DeCryptString(BinReader.ReadString());
                    // Convert.ToInt16 throws on text that is not a number or lies outside the
                    // short range, for example "40000". Such an error lands in the catch and is
                    // retried like an I/O error.
                    serverTimeOut = Convert.ToInt16(DeCryptString(BinReader.ReadString()));
                    userDefinedServerKey = DeCryptString(BinReader.ReadString());
                    boolTcpClient = DeCryptBool(BinReader.ReadString());
                    currentTcpIPAdress = DeCryptString(BinReader.ReadString());
                    currentTcpPort = Convert.ToInt32(DeCryptString(BinReader.ReadString()));
                    serverTimeOutTcp = Convert.ToInt16(DeCryptString(BinReader.ReadString()));
                    serverAttemptsTcp = Convert.ToInt16(DeCryptString(BinReader.ReadString()));
                    FileObject.Close();
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    // Each failed attempt logs its exception message before the method decides
                    // whether to retry, so a persistent error leaves up to five entries plus the
                    // final one.
                    DateTime sTemp = DateTime.Now;
                    SaveErrorLogEntry(sTemp, string.Concat(ex.Message), "");
                    try
                    {
                        FileObject.Close();
                    }
                    catch
                    {
                    }
                    // A missing file returns false right after that single log entry.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    else
                    {
                        Thread.Sleep(500);
                    }
                }
                finally
                {
                    ProcessStop();
                }
            }
            DateTime sDateTime = DateTime.Now;
            SaveErrorLogEntry(sDateTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Treats the named mutex EconExact_S1 as the sign that the server process runs. If the
        /// mutex opens, nothing is started and true is returned. If it does not exist, or opening
        /// fails with anything but an access error, EEsrv.exe is started from mainDirectory with
        /// the argument "hide", and the mutex is polled again. The result is false only when
        /// Process.Start throws.
        /// </summary>
        private bool OpenServer()
        {
            ProcessStart();
            bool serverOpen = false;
            string mutexName = "EconExact_S1";
            serverOpen = false;
            try
            {
                // The handle is closed at once, because only the existence of the mutex matters
                // here.
                Mutex.OpenExisting(mutexName).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                serverOpen = true;
            }
            catch (UnauthorizedAccessException ex)
            {
                DateTime sDateTime = DateTime.Now;
                SaveErrorLogEntry(sDateTime, "UnauthorizedAccessException", ex.Message);
            }
            catch (Exception ex)
            {
                DateTime sDateTime = DateTime.Now;
                SaveErrorLogEntry(sDateTime, "System::Threading::Mutex::OpenExisting Exception", ex.Message);
                serverOpen = true;
            }

            string strError = "";

            // serverOpen is false when the mutex was found or access was denied, and the server is
            // then taken as running.
            if (!serverOpen)
            {
                ProcessStop();
                return true;
            }
            try
            {
                Process.Start(mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception ex)
            {
                DateTime sDateTime = DateTime.Now;
                SaveErrorLogEntry(sDateTime, "Could not open the server file", ex.Message);
                ProcessStop();
                return false;
            }
            // This first wait gives the new process time to create its mutex before polling
            // starts.
            Thread.Sleep(500);

            // The waits grow with tryCounter as 0, 100, 200, 300, 400 and 500 ms, so polling adds
            // at most 1500 ms after the first 500 ms.
            for (int tryCounter = 0; tryCounter < 6; tryCounter++)
            {
                try
                {
                    Mutex.OpenExisting(mutexName).Close();
                    // HideServer runs only once the mutex has appeared.
                    HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException ex)
                {
                    Thread.Sleep(tryCounter * 100);
                    strError = ex.Message;
                }
                catch (Exception ex)
                {
                    Thread.Sleep(tryCounter * 100);
                    strError = ex.Message;
                }
            }
            // When the mutex never appears, the last exception message is logged, and the method
            // then returns true.
            DateTime sDateTime2 = DateTime.Now;
            SaveErrorLogEntry(sDateTime2, "Could not find the correct Mutex", strError);
            ProcessStop();
            return true;
        }

        /// <summary>
        /// Picks the message by selectedLanguage for "en", "no", "de" and "fi". Any other value,
        /// null included, gets the text of the last branch. It is shown with an OK button, an
        /// asterisk icon and a title from GetMessageTitle.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string strMessage;

            if (selectedLanguage == "en")
            {
                strMessage = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                strMessage = "Det går inte att ansluta till servern.";
            }

            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Acts only when loggedInUser.Admin is true. It sets every read, save-new, save-changes
        /// and delete right listed to UserAccess.Full, the search limits for customers, orders,
        /// bills, payments, documents and offers to 32766, and seven boolean rights to true. A
        /// non-admin user is left unchanged. The method only assigns fields of loggedInUser.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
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

        /// <summary>
        /// The one-time setup runs only while boolLoadFinished is false. LoadAtFirstRun sets it, so
        /// later Load events skip the setup.
        /// </summary>
        private void BillException_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Sets the flag first, then points the selection at index 0 and clears propertyChanged, so
        /// handlers fired while the form is set up do not write into entries.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            currentBillException = 0;
            propertyChanged = false;
            DeclareCommonParameters();
            ResizeFormOnce(this);
        }

        /// <summary>
        /// Activated fires every time the form gains focus. The formOpen gate makes the load run
        /// once per showing. The order matters: the connection name must be loaded before
        /// GetDatabaseFromServer uses it, and the current user before LoadUserSettings. The return
        /// values of the first five loads are not used; only the two checks below decide whether
        /// the form stays open.
        /// </summary>
        private void BillException_Activated(object sender, EventArgs e)
        {
            if (formOpen == false)
            {
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // If either check fails, the form is hidden with formOpen still false, so the
                // next showing tries the whole load again.
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    NoConnectionToServerMessage();
                    Close();
                    return;
                }
                if (!LoadUserSettings(currentUserName, currentUserPassword))
                {
                    NoConnectionToServerMessage();
                    Close();
                    return;
                }

                // formOpen is set before the list is filled, so later activations during this
                // showing skip the load.
                formOpen = true;
                // When LoadBillException returns false, the list starts with a single entry named
                // strStandard_NewName.
                if (!LoadBillException())
                {
                    SetExceptionDefaulValues();
                }
                // UpdateForm is not called here, so the edit controls keep their earlier contents
                // until an entry is clicked, added or removed.
                UpdateBillException();
            }
        }

        private void BillException_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close asked for by the user is cancelled and turned into the private Close, which
            // only hides the form, so the instance and its data live on for the next showing.
            // Other close reasons, such as application exit, are not cancelled.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Close();
        }

        /// <summary>
        /// Replaces the array with one fresh BillExceptions named strStandard_NewName, so the list
        /// never becomes empty. Its other fields keep the BillExceptions defaults, and
        /// currentBillException is not touched.
        /// </summary>
        private void SetExceptionDefaulValues()
        {
            try { billException = null; }
            catch { }
            billException = new BillExceptions[1];
            billException[0] = new BillExceptions();
            billException[0].Name = strStandard_NewName;
        }

        /// <summary>
        /// Does nothing while some entry still has the default new name, so only one unnamed entry
        /// exists until it is renamed. Otherwise it builds an array one longer, copies every entry
        /// into it, adds a default entry at the end, and copies the whole array again into
        /// billException. For example, with 3 entries the new one gets index 3, and
        /// currentBillException becomes 3.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < billException.Length; i++)
            {
                if (billException[i].Name == strStandard_NewName)
                {
                    return;
                }
            }

            int oldLength = billException.Length;
            BillExceptions[] temp = new BillExceptions[oldLength + 1];
            for (int i = 0; i < oldLength; i++)
            {
                temp[i] = new BillExceptions();
                temp[i].Copy(billException[i]);
            }
            temp[billException.Length] = new BillExceptions();
            temp[billException.Length].Name = strStandard_NewName;

            billException = null;
            BillExceptions[] temp1 = new BillExceptions[temp.Length];
            billException = temp1;
            for (int i = 0; i < billException.Length; i++)
            {
                billException[i] = new BillExceptions();
                billException[i].Copy(temp[i]);
            }
            // The new entry is last in the array, but the list view sorts names, so its place on
            // screen can differ from its index.
            currentBillException = billException.Length - 1;
            UpdateBillException();
            UpdateForm();
            // Focusing the name box and selecting its text lets the user type over the default
            // name at once.
            textBoxName.Focus();
            textBoxName.SelectAll();
        }

        /// <summary>
        /// Removes the entry at currentBillException. With one entry, the array is reset to a
        /// single default entry instead of becoming empty. With more, entries before the index are
        /// copied, and entries after it move down by one. For example, with 4 entries and index 1,
        /// the first loop copies index 0 and stops at j = 1; the second fills temp[1] and temp[2]
        /// from indices 2 and 3.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            int j;
            int oldLength = billException.Length;
            if (oldLength == 1)
            {
                SetExceptionDefaulValues();
            }
            else if (oldLength > 1)
            {
                BillExceptions[] temp = new BillExceptions[oldLength - 1];
                for (j = 0; j < oldLength; j++)
                {
                    if (j == currentBillException)
                    {
                        break;
                    }
                    temp[j] = new BillExceptions();
                    temp[j].Copy(billException[j]);
                }
                for (int i = j; i < temp.Length; i++)
                {
                    temp[i] = new BillExceptions();
                    temp[i].Copy(billException[i + 1]);
                }

                unit = null;
                BillExceptions[] temp1 = new BillExceptions[temp.Length];
                billException = temp1;
                for (int i = 0; i < billException.Length; i++)
                {
                    billException[i] = new BillExceptions();
                    billException[i].Copy(temp[i]);
                }
                // After a removal the selection moves to the last entry in array order, not to a
                // neighbour of the removed one.
                currentBillException = billException.Length - 1;

            }
            UpdateBillException();
            UpdateForm();
        }

        /// <summary>
        /// ListView.Clear also removes columns. Names are added in array order, and the Ascending
        /// sort then orders them by text. Rows are mapped back to entries by name in the click
        /// handler, which relies on names being unique; textBoxName_Leave keeps them unique.
        /// </summary>
        private void UpdateBillException()
        {
            listViewBillException.Clear();
            BillExceptions[] temp = billException;
            for (int i = 0; i < temp.Length; i++)
            {
                listViewBillException.Items.Add(temp[i].Name);
            }
            listViewBillException.Sorting = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// Takes the text of the first selected row, then makes the first entry with that name
        /// current. When nothing is selected, selectedText stays empty, and the selection is kept
        /// unless an entry's name is the empty string.
        /// </summary>
        private void listViewBillException_MouseClick(object sender, MouseEventArgs e)
        {
            string selectedText = "";
            for (int i = 0; i < listViewBillException.Items.Count; i++)
            {
                if (listViewBillException.Items[i].Selected == true)
                {
                    selectedText = listViewBillException.Items[i].Text;
                    break;
                }
            }

            for (int i = 0; i < billException.Length; i++)
            {
                if (selectedText == billException[i].Name)
                {
                    currentBillException = i;
                    UpdateForm();
                    break;
                }
            }
        }

        /// <summary>
        /// Copies every field of the current entry into the controls. Setting Text raises
        /// TextChanged, which can set propertyChanged; the CheckedChanged handlers that follow may
        /// then write values back into the same entry, but those are the values just read from it.
        /// </summary>
        private void UpdateForm()
        {
            textBoxName.Text = billException[currentBillException].Name;
            textBoxNumber.Text = billException[currentBillException].Number;
            checkBoxLastBill.Checked = billException[currentBillException].LastBill;
            checkBoxFirstBill.Checked = billException[currentBillException].FirstBill;
            checkBoxStartBill.Checked = billException[currentBillException].StartBill;
            checkBoxIncreaseBillDate.Checked = billException[currentBillException].BoolIncreaseBillDate;
            // The day box is enabled only when the postpone flag is set, but its value is shown in
            // both cases.
            if (checkBoxIncreaseBillDate.Checked == true)
            {
                textBoxIncreaseBillDate.Enabled = true;
            }
            else
            {
                textBoxIncreaseBillDate.Enabled = false;
            }
            textBoxIncreaseBillDate.Text = billException[currentBillException].IntIncreaseBillDate.ToString();
            checkBoxIgnoreCustomer.Checked = billException[currentBillException].IgnoreCustomer;
        }

        /// <summary>
        /// Trims the name; an empty result restores the stored name. A name equal to another
        /// entry's name, compared case-sensitively with ==, shows a message and restores the stored
        /// one. Otherwise the name is stored and the list is rebuilt. propertyChanged is not
        /// cleared here, so after any text change every later Leave runs this check.
        /// </summary>
        private void textBoxName_Leave(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                textBoxName.Text = textBoxName.Text.Trim();
                if (String.IsNullOrEmpty(textBoxName.Text))
                {
                    UpdateForm();
                    return;
                }

                for (int i = 0; i < billException.Length; i++)
                {
                    if (i != currentBillException && textBoxName.Text == billException[i].Name)
                    {
                        MessageBoxNameExist(textBoxName.Text);
                        UpdateForm();
                        return;
                    }
                }

                billException[currentBillException].Name = textBoxName.Text;
                UpdateBillException();
                UpdateForm();
            }
        }

        /// <summary>
        /// Puts the name in quotes inside the message and uses the same language codes as
        /// NoConnectionToServerMessage, with the last branch for any other code.
        /// </summary>
        private void MessageBoxNameExist(string name)
        {
            string strMessage;
            if (selectedLanguage == "en")
            {
                strMessage = "The object '" + name + "' already exists.";
            }
            else if (selectedLanguage == "no")
            {
                strMessage = "Objektet '" + name + "' eksisterer allerede.";
            }
            else if (selectedLanguage == "de")
            {
                strMessage = "Objektet '" + name + "' eksisterer allerede.";
            }
            else if (selectedLanguage == "fi")
            {
                strMessage = "Kohde '" + name + "' on jo olemassa.";
            }
            else
            {
                strMessage = "Objektet '" + name + "' existerar redan.";
            }

            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// The TextChanged handlers only raise propertyChanged; values are stored on Leave. Only
        /// LoadAtFirstRun clears the flag, so after the first edit every handler writes through.
        /// </summary>
        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            propertyChanged = true;
        }

        private void textBoxNumber_TextChanged(object sender, EventArgs e)
        {
            propertyChanged = true;
        }

        private void textBoxNumber_Leave(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                // The entry gets the ProperSqlString result, while the text box keeps the raw text
                // until UpdateForm runs again.
                billException[currentBillException].Number = ProperSqlString(textBoxNumber.Text);
            }
        }

        private void checkBoxLastBill_CheckedChanged(object sender, EventArgs e)
        {
            // The check box handlers store the new state as soon as it changes, but only once
            // propertyChanged has been raised.
            if (propertyChanged)
            {
                billException[currentBillException].LastBill = checkBoxLastBill.Checked;
            }
        }

        private void checkBoxFirstBill_CheckedChanged(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                billException[currentBillException].FirstBill = checkBoxFirstBill.Checked;
            }
        }

        private void checkBoxIncreaseBilldate_CheckedChanged(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                // Besides storing the flag, this mirrors it in the Enabled state of the day box,
                // as UpdateForm does.
                billException[currentBillException].BoolIncreaseBillDate = checkBoxIncreaseBillDate.Checked;
                if (checkBoxIncreaseBillDate.Checked == true)
                {
                    textBoxIncreaseBillDate.Enabled = true;
                }
                else
                {
                    textBoxIncreaseBillDate.Enabled = false;
                }
            }
        }

        private void textBoxIncreaseBillDate_TextChanged(object sender, EventArgs e)
        {
            propertyChanged = true;
        }

        /// <summary>
        /// Parses the day count as an int. Text that is not a number, or is outside the int range,
        /// becomes 0. Negative values become 0 and values above 999 become 999, so the result fits
        /// the short field. For example, "1500" gives 999, "-3" gives 0 and "abc" gives 0.
        /// UpdateForm then shows the value after the limits.
        /// </summary>
        private void textBoxIncreaseBillDate_Leave(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                int iTemp = 0;
                try
                {
                    iTemp = Convert.ToInt32(textBoxIncreaseBillDate.Text);
                }
                catch
                {
                    iTemp = 0;
                }
                if (iTemp < 0)
                {
                    iTemp = 0;
                }
                else
                {
                    if (iTemp <= 999)
                    {
                        iTemp = iTemp;
                    }
                    else
                    {
                        iTemp = 999;
                    }
                }
                billException[currentBillException].IntIncreaseBillDate = (short)iTemp;
                UpdateForm();
            }
        }

        /// <summary>
        /// Writes BillException.frm in formDirectory, replacing the file, without encryption. Every
        /// value is a length-prefixed BinaryWriter string: the marker "BillException", the entry
        /// count, then eight strings per entry: name, number, the flags LastBill, FirstBill and
        /// StartBill, the postpone flag, the day count, and IgnoreCustomer. Flags are written as
        /// "True" or "False". There are two tries with a 500 ms pause; after both fail, false is
        /// returned without a log entry.
        /// </summary>
        private bool SaveBillException()
        {
            FileStream FileObject = null;
            for (int intTryAgain = 0; intTryAgain < 2; intTryAgain++)
            {
                try
                {
                    FileObject = new FileStream(formDirectory + "BillException.frm", FileMode.Create);
                    BinaryWriter BinWriter = new BinaryWriter(FileObject);

                    BinWriter.Write("BillException");

                    // The count is written as text, so a reader must parse it before reading the
                    // entries.
                    int iTemp1 = billException.Length;
                    BinWriter.Write(iTemp1.ToString());

                    for (int i = 0; i < billException.Length; i++)
                    {
                        // BinaryWriter.Write(string) throws ArgumentNullException for a null Name
                        // or Number, and that failure is handled like any other in the catch.
                        BinWriter.Write(billException[i].Name);
                        BinWriter.Write(billException[i].Number);
                        bool boolTemp1 = billException[i].LastBill;
                        BinWriter.Write(boolTemp1.ToString());
                        bool boolTemp2 = billException[i].FirstBill;
                        BinWriter.Write(boolTemp2.ToString());
                        bool boolTemp3 = billException[i].StartBill;
                        BinWriter.Write(boolTemp3.ToString());
                        bool boolTemp4 = billException[i].BoolIncreaseBillDate;
                        BinWriter.Write(boolTemp4.ToString());
                        short sTemp1 = billException[i].IntIncreaseBillDate;
                        BinWriter.Write(sTemp1.ToString());
                        bool boolTemp5 = billException[i].IgnoreCustomer;
                        BinWriter.Write(boolTemp5.ToString());
                    }

                    FileObject.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        FileObject.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
            }
            try
            {
                FileObject.Close();
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Calls to Close inside this class reach this method, not Form.Close. The form is only
        /// hidden and formOpen is cleared, so the next Activated event runs the full load again.
        /// </summary>
        private void Close()
        {
            formOpen = false;
            this.Visible = false;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The result of SaveBillException is not checked; the form hides whether the save
            // worked or not.
            SaveBillException();
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel writes nothing. At the next activation the list is replaced by what
            // LoadBillException or SetExceptionDefaulValues produces.
            Close();
        }

        private void checkBoxStartBill_CheckedChanged(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                billException[currentBillException].StartBill = checkBoxStartBill.Checked;
            }
        }

        private void checkBoxIgnoreCustomer_CheckedChanged(object sender, EventArgs e)
        {
            if (propertyChanged)
            {
                billException[currentBillException].IgnoreCustomer = checkBoxIgnoreCustomer.Checked;
            }
        }

        /// <summary>
        /// Sets the captions of the buttons, labels, group boxes and window title for "en", "no"
        /// and "de". Every other code, "fi" included, gets the last branch. The parameter hides any
        /// member of the same name, so only the argument decides.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                buttonAdd.Text = "Add";
                buttonRemove.Text = "Delete";
                labelName.Text = "Name";
                Number.Text = "Number";
                groupBoxCriteria.Text = "Criteria";
                checkBoxStartBill.Text = "First invice for a contract";
                checkBoxFirstBill.Text = "First invice for a new contract period";
                checkBoxLastBill.Text = "Last invice for a new contract period";
                groupBoxAction.Text = "Action";
                checkBoxIgnoreCustomer.Text = "The action should also include all other invoice items for the customer";
                checkBoxIncreaseBillDate.Text = "Postpone the billing of the contract with days ";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Cancel";
                Text = "Exceptions";
            }
            else if (selectedLanguage == "no")
            {
                buttonAdd.Text = "Legg til";
                buttonRemove.Text = "Slett";
                labelName.Text = "Navn";
                Number.Text = "Nummer";
                groupBoxCriteria.Text = "Kriteria";
                checkBoxStartBill.Text = "Første fakturan for en avtale";
                checkBoxFirstBill.Text = "Første fakturaen for en ny periode";
                checkBoxLastBill.Text = "Siste fakturaen for en ny periode";
                groupBoxAction.Text = "Tiltak";
                checkBoxIgnoreCustomer.Text = "Tiltaket vil også omfatte alle andre oppføringer til kunden";
                checkBoxIncreaseBillDate.Text = "Utsett fakturering av avtalen med dager ";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                this.Text = "Unntak";
            }
            else if (selectedLanguage == "de")
            {
                buttonAdd.Text = "Tilføj";
                buttonRemove.Text = "Slet";
                labelName.Text = "Navn";
                Number.Text = "Nummer";
                groupBoxCriteria.Text = "Kriteria";
                checkBoxStartBill.Text = "Første fakturan for en aftale";
                checkBoxFirstBill.Text = "Første fakturaen for en ny periode";
                checkBoxLastBill.Text = "Sidste fakturaen for en ny periode";
                groupBoxAction.Text = "Handling";
                checkBoxIgnoreCustomer.Text = "Handlingen vil også omfatte alle andre poster til kunden";
                checkBoxIncreaseBillDate.Text = "Udskyd fakturering af aftalen med dage ";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Afbryd";
                this.Text = "Undtagelser";
            }
            else
            {
                buttonAdd.Text = "Lägg till";
                buttonRemove.Text = "Ta Bort";
                labelName.Text = "Namn";
                Number.Text = "Nummer";
                groupBoxCriteria.Text = "Kriteria";
                checkBoxStartBill.Text = "Första fakturan för ett avtal";
                checkBoxFirstBill.Text = "Första fakturan för en ny avtalsperiod";
                checkBoxLastBill.Text = "Sista fakturan under en avtalsperiod";
                groupBoxAction.Text = "Åtgärd";
                checkBoxIgnoreCustomer.Text = "Åtgärden ska även omfatta alla andra poster för kunden";
                checkBoxIncreaseBillDate.Text = "Senarelägg fakturering av avtalet med dagar ";
                buttonOK.Text = "OK";
                buttonCancel.Text = "Avbryt";
                this.Text = "Undantag";
            }
        }

        /// <summary>
        /// When disposing, ESCselected runs first. The nested finally blocks make
        /// base.Dispose(true) and then timerWait.Dispose run even if an earlier step throws. When
        /// not disposing, only base.Dispose(false) is called, and no managed members are touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    ESCselected();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
