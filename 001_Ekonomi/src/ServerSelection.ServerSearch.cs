/*
 * Lets the user pick a database server, either by name (local or on the network) or by TCP address
 * and port, and tests it before saving. When the form is first activated, three BackgroundWorker
 * jobs fill the shared serverName and ipAddress arrays from a SQL Server network scan, the Windows
 * network directory and DNS lookups. Meanwhile a UI timer copies new entries into the two combo
 * boxes, and a second timer animates the progress bar until all workers are idle. OK copies the
 * controls into the connection fields, tests the server, and saves and hides the form only when
 * the test returns an empty string. Closing hides the form instead of ending it, so the gathered
 * lists are kept for the next showing.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    partial class ServerSelection
    {
        /// <summary>
        /// Runs only for an administrator: every read, save-new, save-changes and delete right on
        /// loggedInUser becomes Full, and the print, settings, backup, print-template, mass-update,
        /// export and email switches become true, whatever the stored rights were. A non-admin user
        /// is left exactly as loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The same 32766 result cap is written for customers, orders, bills, payments,
                // documents and offers; templates, verifications, companies and tickets get only
                // their four access rights here.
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
        /// Pairs an internal table name with a display name; both start as empty strings rather
        /// than null.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string empty = "";
                Name = empty;
                ShowName = empty;
            }
        }
        /// <summary>
        /// Holds a named document size as two doubles; a new instance is 0 by 0 with an empty name.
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

            /// <summary>
            /// Overwrites all three fields from the given instance, so both objects afterwards hold
            /// equal values; passing null throws a NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        /// <summary>
        /// Stores a user's name, password, short access levels for several areas and three on/off
        /// permissions; the constructor starts every level at 0 and every switch at false.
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
                string empty = "";
                Name = empty;
                Password = empty;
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
            /// Copies every field, Password included, from the given instance in place, so an
            /// existing object can take new values without its reference changing.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }
        /// <summary>
        /// The boolLoadFinished guard limits the first-run setup to a single pass for this form
        /// instance.
        /// </summary>
        private void ServerSelection_Load(System.Object sender, System.EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }
        private void LoadAtFirstRun()
        {
            // The flag is set before any other step, so a Load raised again during setup does not
            // rerun it.
            boolLoadFinished = true;

            //declare and set values for some global variables
            DeclareCommonParameters();
            // formOpen false lets the next Activated start the network search; valuesChanged stays
            // true unless saved settings load below.
            formOpen = false;
            valuesChanged = true;

            //initialize arrays
            short index;
            // The arrays are filled with empty strings because AddComputerName and AddIPAddress
            // look for "" as a free slot; a null slot would never match and could not be filled.
            // Both sizes fit the short index used in every loop over them.
            serverName = new string[1000];
            for (index = 0; index < serverName.Length - 0; index++)
                serverName[index] = "";
            ipAddress = new string[4000];
            for (index = 0; index < ipAddress.Length - 0; index++)
                ipAddress[index] = "";

            //load settings from file
            if (LoadCurrentServer() == true)
            {
                // Setting NumericUpDown.Value outside its Minimum..Maximum throws
                // ArgumentOutOfRangeException, so the loaded timeouts and attempt count must lie
                // within the ranges set on these controls.
                checkBoxLocal.Checked = boolLocalServer;
                comboBoxName.Text = currentServer;
                decimal value = System.Convert.ToDecimal(serverTimeOut);
                numericUpDownTimeOut.Value = value;
                textBoxKey.Text = userDefinedServerKey;

                checkBoxTcp.Checked = boolTcpClient;
                comboBoxIP.Text = currentTcpIPAdress;
                textBoxPort.Text = currentTcpPort.ToString();
                value = System.Convert.ToDecimal(serverTimeOutTcp);
                numericUpDownTimeOutTcp.Value = value;
                value = System.Convert.ToDecimal(serverAttemptsTcp);
                numericUpDownAttemptsTcp.Value = value;

                // Only a successful load marks the shown values as unchanged; if no saved server
                // is loaded, valuesChanged stays true.
                valuesChanged = false;
            }
            intProgressBarValue = 0;

            ResizeFormOnce(this);
            CheckFormValues(this);
        }
        /// <summary>
        /// Activated fires each time the form gains focus; formOpen limits the search start to the
        /// first activation after the form was opened or hidden by Close.
        /// </summary>
        private void ServerSelection_Activated(System.Object sender, System.EventArgs e)
        {
            if (formOpen == false)
            {
                formOpen = true;
                // RunWorkerAsync throws InvalidOperationException while a worker is still busy,
                // for example from a search left running by an earlier showing; that error is
                // ignored and the running search keeps feeding the arrays.
                try
                {
                    backgroundWorker.RunWorkerAsync();
                }
                catch(Exception)
                {
                }
                try
                {
                    backgroundWorkerIP.RunWorkerAsync();
                }
                catch (Exception)
                {
                }
                try
                {
                    backgroundWorkerName.RunWorkerAsync();
                }
                catch (Exception)
                {
                }
                // The timer polls the shared arrays on the UI thread; the workers only write into
                // the arrays and never touch the combo boxes.
                timer.Start();
                StartProgressBar();
            }
        }
        /// <summary>
        /// A user's close is cancelled and the form is only hidden through the Close below. The
        /// instance and its loaded lists are therefore kept for the next time it is shown.
        /// </summary>
        private void ServerSelection_FormClosing(object sender, FormClosingEventArgs e)
        {
            // For other reasons, such as a Windows shutdown or an application exit, Cancel stays
            // false and the form really closes after being hidden.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Close();
        }

        /// <summary>
        /// Returns 0 for an empty string and for text that Convert.ToInt32 rejects. For example,
        /// "8080" gives 8080, while "80a" or a value above Int32.MaxValue gives 0. Surrounding
        /// spaces are accepted by Convert.ToInt32, so " 8080 " also gives 8080.
        /// </summary>
        int TryConvertToInt32(string @string)
        {
            if (@string == "")
            {
                return 0;
            }
            int converted = 0;
            try
            {
                converted = Convert.ToInt32(@string);
            }
            catch (Exception)
            {
                converted = 0;
            }

            return converted;
        }

        private void buttonOK_Click(System.Object sender, System.EventArgs e)
        {
            // A blank name is only an error when Local server is unchecked; with it checked, the
            // name box is disabled and ignored here. The language code picks the message text, and
            // any code other than en, no, de or fi falls to the final branch.
            if (checkBoxLocal.Checked == false && comboBoxName.Text.Trim() == "")
            {
                string message;
                if (selectedLanguage == "en")
                    message = "The server name can not be empty. Select for local server or enter '.' as server name.";
                else if (selectedLanguage == "no")
                    message = "Servernavnet kan ikke være tomt. Velg lokal server eller skriv inn '.' som servernavn.";
                else if (selectedLanguage == "de")
                    message = "Servernavnet kan ikke være tomt. Vælg lokal server eller indtast '.' som servernavn.";
                else if (selectedLanguage == "fi")
                    message = "Palvelimen nimi ei voi olla tyhjä. Valitse paikallinen palvelin tai anna '.' palvelimen nimenä.";
                else
                    message = "Serverns namn kan inte vara tomt. Kryssa för lokal server eller ange '.' som servernamn.";
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // valuesChanged reflects only the local flag, server name, key, TCP flag, IP text
                // and port; the timeout and attempt values are copied below but do not affect it.
                // The port is compared as a number, so the text "08080" equals a stored 8080.
                if (boolLocalServer == checkBoxLocal.Checked &&
                    currentServer == comboBoxName.Text &&
                    userDefinedServerKey == textBoxKey.Text &&
                    boolTcpClient == checkBoxTcp.Checked &&
                    currentTcpIPAdress == comboBoxIP.Text &&
                    currentTcpPort == TryConvertToInt32(textBoxPort.Text))
                    valuesChanged = false;
                else
                    valuesChanged = true;
                boolLocalServer = checkBoxLocal.Checked;
                currentServer = comboBoxName.Text;
                userDefinedServerKey = textBoxKey.Text;
                decimal value = numericUpDownTimeOut.Value;
                // Convert.ToInt16 rounds a decimal to the nearest whole number, with halves going
                // to the even neighbour, so a fractional control value is stored rounded.
                serverTimeOut = System.Convert.ToInt16(value);

                boolTcpClient = checkBoxTcp.Checked;
                currentTcpIPAdress = comboBoxIP.Text;
                try
                {
                    // A port that does not parse becomes 0, the same result TryConvertToInt32
                    // gives, so the comparison above and the stored value agree.
                    currentTcpPort = System.Convert.ToInt32(textBoxPort.Text);
                }
                catch (Exception)
                {
                    currentTcpPort = 0;
                }

                value = numericUpDownTimeOutTcp.Value;
                serverTimeOutTcp = System.Convert.ToInt16(value);

                value = numericUpDownAttemptsTcp.Value;
                serverAttemptsTcp = System.Convert.ToInt16(value);

                //Open the server when local connection is selected. This is a safeguard 
                //to force user to allow access to the port to the firewalll
                if (boolLocalServer == true && boolTcpClient == false)
                {
                    OpenServer();
                }
                //Check if the selected server can be accessed in the network
                string testResult = TestServer();
                // TestServer signals success with an empty string; any other text is an error
                // description, shown after the localized heading.
                if (testResult == "")
                {
                    //Server can be accessed, so save the selected server 
                    //and close the form
                    SaveCurrentServer(boolLocalServer, currentServer);
                    // Saving happens only after a successful test; when the test fails, the new
                    // values stay in the fields for this session but SaveCurrentServer is not
                    // called.
                    Close();
                }
                else
                {
                    string message;
                    if (selectedLanguage == "en")
                        message = "Unable to find the specified server.\r\n\r\n" + testResult;
                    else if (selectedLanguage == "no")
                        message = "Kan ikke finne den angitte serveren.\r\n\r\n" + testResult;
                    else if (selectedLanguage == "de")
                        message = "Kan inte hitta den angivna servern.\r\n\r\n" + testResult;
                    else if (selectedLanguage == "fi")
                        message = "Määritettyä palvelinta ei löydy.\r\n\r\n" + testResult;
                    else
                        message = "Kan inte hitta den angivna servern.\r\n\r\n" + testResult;
                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// Hides instead of disposing. Clearing formOpen lets the next activation restart the
        /// search, and stopping the timer halts combo box updates while the form is hidden. Workers
        /// that are still running keep filling the arrays.
        /// </summary>
        public void Close()
        {

            formOpen = false;
            timer.Stop();
            Visible = false;
        }
        private void checkBoxLocal_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            // Disabling the name box shows that the name is not used when the local server is
            // chosen; buttonOK_Click also skips the empty-name check in that case.
            if (checkBoxLocal.Checked == true)
            {
                comboBoxName.Enabled = false;
            }
            else
            {
                comboBoxName.Enabled = true;
            }
        }
        private void numericUpDownTimeOut_ValueChanged(System.Object sender, System.EventArgs e)
        {
        }
        /// <summary>
        /// SqlDataSourceEnumerator asks the network for SQL Server instances and returns one row
        /// per instance that answers; the call can take several seconds, so it runs on a worker
        /// thread.
        /// </summary>
        private void backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Retrieve the enumerator instance and then the data.
            System.Data.Sql.SqlDataSourceEnumerator instance = System.Data.Sql.SqlDataSourceEnumerator.Instance;
            System.Data.DataTable table = instance.GetDataSources();
            GetServers(table);
        }
        private void backgroundWorkerIP_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            GetIPs();
        }
        private void backgroundWorkerName_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            GetComputers();
        }
        /// <summary>
        /// Adds a name once: the first loop returns on any exact, case-sensitive match, and the
        /// second writes into the first empty slot. Slots are filled in order and never cleared, so
        /// used entries stay packed at the front, which AddServerNamesFromArray relies on when it
        /// stops at the first empty one. When all 1000 slots are taken, the name is dropped.
        /// </summary>
        private void AddComputerName(string name)
        {
            short index;
            for (index = 0; index < serverName.Length; index++)
                if (serverName[index] == name)
                    return;
            for (index = 0; index < serverName.Length; index++)
            {
                if (serverName[index] == "")
                {
                    serverName[index] = name;
                    break;
                }
            }
        }
        /// <summary>
        /// Uses the same first-empty-slot scheme as AddComputerName, over 4000 address slots;
        /// addresses are compared as text, so two spellings of one address count as different.
        /// </summary>
        private void AddIPAddress(string address)
        {
            short index;
            for (index = 0; index < ipAddress.Length; index++)
                if (ipAddress[index] == address)
                    return;
            for (index = 0; index < ipAddress.Length; index++)
            {
                if (ipAddress[index] == "")
                {
                    ipAddress[index] = address;
                    break;
                }
            }
        }
        /// <summary>
        /// Keeps only the ServerName column of each row; the inner loop finds that column by name
        /// in every row, so a table without it adds nothing.
        /// </summary>
        private void GetServers(System.Data.DataTable table)
        {
            System.Data.DataRow row;
            System.Data.DataColumn col;
            foreach (System.Data.DataRow tempLoopVar_row in table.Rows)
            {
                row = tempLoopVar_row;
                foreach (System.Data.DataColumn tempLoopVar_col in table.Columns)
                {
                    col = tempLoopVar_col;
                    if (col.ColumnName == "ServerName")
                    {
                        AddComputerName(row[col].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Walks the same WinNT: directory as GetComputers, but also resolves each computer through
        /// DNS right away and records valid addresses among its first 20.
        /// </summary>
        private void OLD_GetComputers()
        {
            System.DirectoryServices.DirectoryEntry root = null;
            try
            {
                root = new System.DirectoryServices.DirectoryEntry();
                // The WinNT: provider lists the domains and workgroups visible on the network as
                // children of the root entry.
                root.Path = "WinNT:";
            }
            catch (Exception)
            {
                //could not get directory entry
                //probably no network available
                return;
            }
            System.DirectoryServices.DirectoryEntry entry;
            System.DirectoryServices.DirectoryEntry workgroupEntries;
            System.DirectoryServices.DirectoryEntry group;
            foreach (System.DirectoryServices.DirectoryEntry tempLoopVar_Entry in root.Children)
            {
                group = tempLoopVar_Entry;
                try
                {
                    workgroupEntries = null;
                    workgroupEntries = new System.DirectoryServices.DirectoryEntry();
                    workgroupEntries.Path = "WinNT://" + group.Name;
                    foreach (System.DirectoryServices.DirectoryEntry tempLoopVar_entry in workgroupEntries.Children)
                    {
                        entry = tempLoopVar_entry;
                        // Only children whose schema class is Computer are taken, which skips the
                        // Schema entry and unnamed entries.
                        if (entry.Name != "Schema" && entry.Name != "" && entry.SchemaClassName == "Computer")
                        {
                            AddComputerName(entry.Name);
                            System.Net.IPAddress[] addresses = null;
                            try
                            {
                                addresses = System.Net.Dns.GetHostAddresses(entry.Name);
                            }
                            catch (Exception)
                            {
                            }
                            if (addresses != null)
                            {
                                for (short index = 0; index < addresses.Length; index++)
                                {
                                    if (index >= 20)
                                        break;
                                    if (CheckIfValidIPAddress(addresses[index].ToString()) == true)
                                        AddIPAddress(addresses[index].ToString());
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Runs on backgroundWorkerName. The local machine name is added first, so the list holds
        /// at least that entry even when the directory lookup fails and the method returns early.
        /// </summary>
        private void GetComputers()
        {
            AddComputerName(System.Environment.MachineName);

            //Get workgroup and computer names
            System.DirectoryServices.DirectoryEntry root = null;
            try
            {
                root = new System.DirectoryServices.DirectoryEntry();
                root.Path = "WinNT:";
            }
            catch (Exception)
            {
                //could not get directory entry
                //probably no network available
                return;
            }
            System.DirectoryServices.DirectoryEntry entry;
            System.DirectoryServices.DirectoryEntry workgroupEntries;
            System.DirectoryServices.DirectoryEntry group;
            foreach (System.DirectoryServices.DirectoryEntry tempLoopVar_Entry in root.Children)
            {
                group = tempLoopVar_Entry;
                // Each workgroup is read inside its own try, so one unreachable workgroup is
                // skipped and the others are still read.
                try
                {
                    workgroupEntries = null;
                    workgroupEntries = new System.DirectoryServices.DirectoryEntry();
                    workgroupEntries.Path = "WinNT://" + group.Name;
                    foreach (System.DirectoryServices.DirectoryEntry tempLoopVar_entry in workgroupEntries.Children)
                    {
                        entry = tempLoopVar_entry;
                        if (entry.Name != "Schema" && entry.Name != "" && entry.SchemaClassName == "Computer")
                        {
                            AddComputerName(entry.Name);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Runs on backgroundWorkerIP and resolves every non-empty name now in serverName through
        /// DNS. Names that fail to resolve are skipped, and for each name only its first 20
        /// addresses are checked and added. Each run rescans the whole array, and AddIPAddress
        /// drops addresses it already holds, so reruns started from timer_Tick add only what is
        /// new.
        /// </summary>
        private void GetIPs()
        {
            System.Net.IPAddress[] addresses;
            for (short index1 = 0; index1 < serverName.Length; index1++)
            {
                if (serverName[index1] == "")
                    continue;

                //Get IP addresses
                addresses = null;
                try
                {
                    addresses = System.Net.Dns.GetHostAddresses(serverName[index1]);
                }
                catch (Exception)
                {
                }
                if (addresses != null)
                {
                    for (short index2 = 0; index2 < addresses.Length; index2++)
                    {
                        if (index2 >= 20)
                            break;
                        if (CheckIfValidIPAddress(addresses[index2].ToString()) == true)
                            AddIPAddress(addresses[index2].ToString());
                    }
                }
            }
        }
        private void backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// Copies new names from the shared array into the combo box on the UI thread, stopping at
        /// the first empty slot because used slots are packed at the front.
        /// </summary>
        private void AddServerNamesFromArray()
        {
            string serverName;
            foreach (string tempLoopVar_serverName in this.serverName)
            {
                serverName = tempLoopVar_serverName;
                if (string.IsNullOrEmpty(serverName) == true)
                    break;
                // The flag starts true and turns false on a match, so true here means the name is
                // not yet in the list and should be added.
                bool alreadyExists = true;
                foreach (string item in comboBoxName.Items)
                {
                    if (item == serverName)
                    {
                        alreadyExists = false;
                        break;
                    }
                }
                if (alreadyExists == true && !string.IsNullOrEmpty(serverName))
                    comboBoxName.Items.Add(serverName);
            }
        }
        /// <summary>
        /// Does the same pass as AddServerNamesFromArray, for the address array and comboBoxIP.
        /// </summary>
        private void AddIPsFromArray()
        {
            string ipAddress;
            foreach (string tempLoopVar_ipAddress in this.ipAddress)
            {
                ipAddress = tempLoopVar_ipAddress;
                if (string.IsNullOrEmpty(ipAddress) == true)
                    break;
                bool alreadyExists = true;
                foreach (string item in comboBoxIP.Items)
                {
                    if (item == ipAddress)
                    {
                        alreadyExists = false;
                        break;
                    }
                }
                if (alreadyExists == true && !string.IsNullOrEmpty(ipAddress))
                    comboBoxIP.Items.Add(ipAddress);
            }
        }
        /// <summary>
        /// Empty text becomes "0", so the box always holds a number; other text is replaced by what
        /// GetIntFromString returns for it.
        /// </summary>
        private void textBoxPort_Leave(System.Object sender, System.EventArgs e)
        {
            textBoxPort.Text = textBoxPort.Text.Trim();
            if (textBoxPort.Text != "")
            {
                textBoxPort.Text = GetIntFromString(textBoxPort.Text, false, 99999);
            }
            else
            {
                textBoxPort.Text = "0";
            }
        }
        private void comboBoxIP_Leave(System.Object sender, System.EventArgs e)
        {
            ValidateIPAddress(comboBoxIP);
        }
        /// <summary>
        /// Sets colour only: a parsable address or blank text shows in the saved colour, anything
        /// else in the invalid colour; the user can still keep invalid text.
        /// </summary>
        private void ValidateIPAddress(ComboBox comboBox)
        {
            if (CheckIfValidIPAddress(comboBox.Text) == true || comboBox.Text.Trim() == "")
            {
                comboBox.ForeColor = colorSavedText;
            }
            else
            {
                comboBox.ForeColor = colorInvalidText;
            }
        }
        private bool CheckIfValidIPAddress(string @string)
        {
            try
            {
                System.Net.IPAddress address = System.Net.IPAddress.Parse(@string);
                IDisposable disposable = address as IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        private void comboBoxIP_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            ValidateIPAddress(comboBoxIP);
        }
        private void comboBoxIP_SelectedValueChanged(System.Object sender, System.EventArgs e)
        {
            ValidateIPAddress(comboBoxIP);
        }
        private void backgroundWorkerIP_RunWorkerCompleted(System.Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
        }
        /// <summary>
        /// Every tick copies whatever the workers have found so far into the combo boxes. Once all
        /// three workers are idle, it makes a final copy and then stops this timer and the progress
        /// bar.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            if (backgroundWorker.IsBusy == false && backgroundWorkerIP.IsBusy == false && backgroundWorkerName.IsBusy == false)
            {
                AddServerNamesFromArray();
                AddIPsFromArray();
                timer.Stop();
                StopProgressBar();
            }
            else
            {
                AddServerNamesFromArray();
                AddIPsFromArray();
            }
            // While the SQL scan or the directory walk is still adding names, the IP worker is
            // restarted whenever it has finished, so names found after its last pass also get
            // resolved. The try ignores the InvalidOperationException that RunWorkerAsync throws
            // if the worker became busy in between.
            if (backgroundWorker.IsBusy == true || backgroundWorkerName.IsBusy == true)
                if (backgroundWorkerIP.IsBusy == false)
                {
                    try
                    {
                        backgroundWorkerIP.RunWorkerAsync();
                    }
                    catch(Exception)
                    {
                    }
                }
        }
        /// <summary>
        /// Moves the bar back and forth. It goes forward 2 per tick until the counter reaches
        /// Maximum + 10, then runs right to left until the counter reaches 0. Increment stops Value
        /// at Maximum or Minimum, and the extra 10 leaves the bar full for five ticks before it
        /// turns. With Minimum 0 and Maximum 100, the counter reaches 110 on the 55th tick and
        /// flips; on the way back, the bar is empty once the counter is at 10.
        /// </summary>
        private void timerProgress_Tick(object sender, EventArgs e)
        {
            if (toolStripProgressBar.RightToLeftLayout == false)
            {
                toolStripProgressBar.Increment(2);
                // The counter follows the bar's step of 2 in two steps of 1, so both move by the
                // same amount each tick.
                intProgressBarValue += 1;
                intProgressBarValue += 1;
            }
            else
            {
                toolStripProgressBar.Increment(-2);
                intProgressBarValue -= 1;
                intProgressBarValue -= 1;
            }
            if (intProgressBarValue <= 0)
            {
                toolStripProgressBar.RightToLeftLayout = false;
                toolStripProgressBar.RightToLeft = RightToLeft.No;
                int intMinimum = toolStripProgressBar.Minimum;
            }
            else
            {
                int intMaximum = toolStripProgressBar.Maximum + 10;
                if (intProgressBarValue >= intMaximum)
                {
                    toolStripProgressBar.RightToLeftLayout = true;
                    toolStripProgressBar.RightToLeft = RightToLeft.Yes;
                    // Clamping to Maximum + 10 fixes the start of the backward run even when the
                    // counter stepped past that value.
                    intProgressBarValue = (short)(toolStripProgressBar.Maximum + 10);
                }
            }
        }
        /// <summary>
        /// Both the bar value and the counter are reset to 0 so they start in step.
        /// </summary>
        private void StartProgressBar()
        {
            toolStripStatusLabel.Visible = true;
            toolStripProgressBar.Visible = true;
            toolStripProgressBar.Value = 0;
            intProgressBarValue = 0;
            timerProgress.Start();
        }
        private void StopProgressBar()
        {
            toolStripStatusLabel.Visible = false;
            toolStripProgressBar.Visible = false;
            timerProgress.Stop();
        }
        /// <summary>
        /// Sets every caption, and the window title through Text, for one language code; "en", "no"
        /// and "de" have their own branches, and any other code, null included, gets the last set.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                labelName.Text = "Server name";
                checkBoxLocal.Text = "Local server";
                buttonCancel.Text = "Cancel";
                buttonOK.Text = "OK";
                labelTimeOut.Text = "Abort after (seconds)";
                labelKey.Text = "Key";
                checkBoxTcp.Text = "TCP";
                labelIP.Text = "IP address";
                labelPort.Text = "Port";
                statusStrip.Text = "statusStrip1";
                toolStripStatusLabel.Text = "Searching the network";
                labelAttemptsTcp.Text = "Number of attempts";
                labelTimeOutTcp.Text = "Maximum waiting time (seconds)";
                Text = "Server name";
            }
            else if (selectedLanguage == "no")
            {
                labelName.Text = "Servernavn";
                checkBoxLocal.Text = "Lokal server";
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                labelTimeOut.Text = "Avbryt etter (sekunder)";
                labelKey.Text = "Nøkkel";
                checkBoxTcp.Text = "TCP";
                labelIP.Text = "IP adresse";
                labelPort.Text = "Port";
                statusStrip.Text = "statusStrip1";
                toolStripStatusLabel.Text = "Søker på nettverket";
                labelAttemptsTcp.Text = "Antall forsøk";
                labelTimeOutTcp.Text = "Maksimal ventetid (sekunder)";
                Text = "Servernavn";
            }
            else if (selectedLanguage == "de")
            {
                labelName.Text = "Servernavn";
                checkBoxLocal.Text = "Lokal server";
                buttonCancel.Text = "Afbryd";
                buttonOK.Text = "OK";
                labelTimeOut.Text = "Annuller efter (sekunder)";
                labelKey.Text = "Nøgle";
                checkBoxTcp.Text = "TCP";
                labelIP.Text = "IP adresse";
                labelPort.Text = "Port";
                statusStrip.Text = "statusStrip1";
                toolStripStatusLabel.Text = "Søger på netværket";
                labelAttemptsTcp.Text = "Antal forsøg";
                labelTimeOutTcp.Text = "Maksimal ventetid (sekunder)";
                Text = "Servernavn";
            }
            else
            {
                labelName.Text = "Servernamn";
                checkBoxLocal.Text = "Lokal server";
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                labelTimeOut.Text = "Avbryt efter (sekunder)";
                labelKey.Text = "Nyckel";
                checkBoxTcp.Text = "TCP";
                labelIP.Text = "IP adress";
                labelPort.Text = "Port";
                statusStrip.Text = "statusStrip1";
                toolStripStatusLabel.Text = "Söker på nätverket";
                labelAttemptsTcp.Text = "Antal försök";
                labelTimeOutTcp.Text = "Maximal väntetid (sekunder)";
                Text = "Servernamn";
            }
        }
    }
}
