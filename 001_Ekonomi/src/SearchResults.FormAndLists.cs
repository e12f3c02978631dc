/*
 * Code-behind for a form that lists saved order-agreement search results. On first activation it
 * loads encrypted connection and server settings from local files, starts a local server process
 * if needed, connects to the database and fills a criteria combo box and two list views, split
 * into not finalised and finalised. Settings are persisted through BinaryWriter/BinaryReader pairs
 * whose field order must match, and each file access retries a few times with short sleeps. The
 * form is hidden rather than disposed when closed, and the formOpen flag makes the next activation
 * reload everything.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Diagnostics;
using System.Security.Principal;
using System.Net.Mail;
using System.Management;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using BarcodeLib;

namespace Ekonomi
{
    public partial class SearchResults : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reads the encrypted name of the current connection from CI.tmp into
        /// currentConnectionName. It makes up to five attempts, sleeping 500 ms between them, so a
        /// file briefly locked by another process can still be read. A missing file returns false
        /// at once without retrying or logging. Only after all five attempts fail is an error
        /// logged.
        /// </summary>
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream fileStream = null;
            int i = 0;
            while (i < 5)
            {
                try
                {
                    fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fileStream);
                    // The file holds a single encrypted string, and only that first value is read.
                    currentConnectionName = DeCryptString(r.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception e)
                {
                    // fileStream is still null when the constructor itself threw, so Close can
                    // throw here; the empty catch keeps that from hiding the real exception.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file means nothing has been saved yet, which retrying cannot
                    // change.
                    if (e is FileNotFoundException)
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
                i++;
            }
            DateTime currentDateTime = DateTime.Now;
            SaveErrorLogEntry(currentDateTime, "The connection could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Writes the server settings to SI.bin as nine encrypted values. The order here is the
        /// contract that LoadCurrentServer reads back, so a field added or moved must change both
        /// methods the same way. FileMode.Create truncates any older file, so a shorter record
        /// never leaves stale trailing values. On any exception it closes the stream and retries
        /// after 500 ms, up to five times in total.
        /// </summary>
        private bool SaveCurrentServer(bool localServer, string serverName)
        {
            BinaryWriter w;
            FileStream fileStream = null;
            int i = 0;
            while (i < 5)
            {
                try
                {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Create);
                    w = new BinaryWriter(fileStream);
                    w.Write(EnCryptBool(localServer));
                    w.Write(EnCryptString(serverName));
                    // Numeric settings are stored as encrypted strings and parsed back with
                    // Convert on load, so their text form must round-trip through ToString and
                    // Convert.
                    w.Write(EnCryptString(serverTimeOut.ToString()));
                    w.Write(EnCryptString(userDefinedServerKey));
                    w.Write(EnCryptBool(boolTcpClient));
                    w.Write(EnCryptString(currentTcpIPAdress));
                    w.Write(EnCryptString(currentTcpPort.ToString()));
                    w.Write(EnCryptString(serverTimeOutTcp.ToString()));
                    w.Write(EnCryptString(serverAttemptsTcp.ToString()));
                    fileStream.Close();
                    // The derived TCP timeout increment is recomputed from the values just saved,
                    // so it matches the persisted settings.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception)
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
                i++;
            }
            // After five failures the stream from the last attempt may still be open, so it is
            // closed once more before the failure is logged.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            DateTime currentDateTime = DateTime.Now;
            SaveErrorLogEntry(currentDateTime, "The server information could not be saved", "");
            return false;
        }
        /// <summary>
        /// Fills the server fields from SI.bin in the same order SaveCurrentServer writes them. The
        /// read side reads every field as a string, so the write side must produce strings in
        /// exactly this sequence. It returns true on success, false when the file is missing, and
        /// otherwise false after five attempts spaced 500 ms apart.
        /// </summary>
        private bool LoadCurrentServer()
        {
            // With license type 11 the file is never read. A local server, a 20-second timeout, a
            // fixed key and no TCP client are forced instead, and currentServer and the TCP
            // address, port and attempt fields keep their existing values.
            if (licenseType == 11)
            {
                boolLocalServer = true;
                serverTimeOut = 20;
                userDefinedServerKey = "&#anhs6";
                boolTcpClient = false;
                return true;
            }
            ProcessStart();
            BinaryReader r;
            FileStream fileStream = null;
            int i = 0;
            while (i < 5)
            {
                try
                {
                    fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    r = new BinaryReader(fileStream);
                    boolLocalServer = DeCryptBool(r.ReadString());
                    if (licenseType == 11)
                    {
                        boolLocalServer = true;
                    }
                    currentServer = DeCryptString(r.ReadString());
                    // Convert.ToInt16 throws on text that is not a number in the short range, for
                    // example "40000". That throw lands in the catch and counts as a failed
                    // attempt.
                    serverTimeOut = Convert.ToInt16(DeCryptString(r.ReadString()));
                    userDefinedServerKey = DeCryptString(r.ReadString());
                    boolTcpClient = DeCryptBool(r.ReadString());
                    currentTcpIPAdress = DeCryptString(r.ReadString());
                    currentTcpPort = Convert.ToInt32(DeCryptString(r.ReadString()));
                    serverTimeOutTcp = Convert.ToInt16(DeCryptString(r.ReadString()));
                    serverAttemptsTcp = Convert.ToInt16(DeCryptString(r.ReadString()));
                    fileStream.Close();
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception e)
                {
                    // Unlike the other loaders, every failed attempt is logged with its exception
                    // message, including the missing-file case.
                    DateTime currentDateTime = DateTime.Now;
                    SaveErrorLogEntry(currentDateTime, e.Message, "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (e is FileNotFoundException)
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
                i++;
            }
            DateTime currentDateTime2 = DateTime.Now;
            SaveErrorLogEntry(currentDateTime2, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Ensures the local server process is running. A named mutex is the sign that it is up: if
        /// the mutex can be opened, the method returns immediately. Otherwise it launches EEsrv.exe
        /// with the argument "hide" and polls for the mutex. After launch the method returns true
        /// whether or not the mutex appears; only a failed Process.Start returns false.
        /// </summary>
        private bool OpenServer()
        {
            ProcessStart();
            int i;
            string stringMessageLocal;
            string strMutex;
            bool noConnection;
            strMutex = "EconExact_S1";
            stringMessageLocal = "";
            noConnection = false;
            try
            {
                // The handle is opened only to test that the mutex exists and is closed at once;
                // this code never waits on or owns it.
                Mutex.OpenExisting(strMutex).Close();
            }
            catch (WaitHandleCannotBeOpenedException)
            {
                // UnauthorizedAccessException leaves noConnection false, because a mutex that
                // exists but cannot be opened still means the server is running.
                noConnection = true;
            }
            catch (UnauthorizedAccessException e)
            {
                DateTime currentDateTime = DateTime.Now;
                SaveErrorLogEntry(currentDateTime, "UnauthorizedAccessException", e.Message);
            }
            catch (Exception e)
            {
                DateTime currentDateTime = DateTime.Now;
                SaveErrorLogEntry(currentDateTime, "System::Threading::Mutex::OpenExisting Exception", e.Message);
                noConnection = true;
            }
            if (!noConnection) {
                ProcessStop();
                return true;
            }
            try
            {
                Process.Start(mainDirectory + "EEsrv.exe", "hide");
            }
            catch (Exception e)
            {
                DateTime currentDateTime = DateTime.Now;
                SaveErrorLogEntry(currentDateTime, "Could not open the server file", e.Message);
                ProcessStop();
                return false;
            }
            // Polling starts after 500 ms, then makes six attempts (i = 0 to 5) with sleeps of 0,
            // 100, 200, 300, 400 and 500 ms. That gives the process about 2 seconds in total to
            // create its mutex.
            Thread.Sleep(500);
            for (i = 0; i <= 5; i++)
            {
                try
                {
                    Mutex.OpenExisting(strMutex).Close();
                    // HideServer runs only once the mutex is found, so it acts on a process that
                    // has finished starting.
                    HideServer();
                    ProcessStop();
                    return true;
                }
                catch (WaitHandleCannotBeOpenedException e)
                {
                    Thread.Sleep(i * 100);
                    stringMessageLocal = e.Message;
                }
                catch (Exception e)
                {
                    Thread.Sleep(i * 100);
                    stringMessageLocal = e.Message;
                }
            }
            DateTime currentDateTime2 = DateTime.Now;
            SaveErrorLogEntry(currentDateTime2, "Could not find the correct Mutex", stringMessageLocal);
            ProcessStop();
            return true;
        }
        /// <summary>
        /// Shows a localised "cannot connect to the server" message based on selectedLanguage.
        /// Codes that are not listed fall back to the Swedish text.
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
                //sv-SE
                strMessage = "Det går inte att ansluta till servern.";
            }
            MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// For an admin user, sets every read, save-new, save-changes and delete permission to Full
        /// and turns on every feature flag. Lists that have a result cap get 32766. It changes only
        /// the in-memory loggedInUser, so it must run after the user is loaded; non-admins are left
        /// unchanged.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool blTrue;
            blTrue = true;
            if (loggedInUser.Admin == blTrue)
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
        /// Load can fire again for the same form instance, so boolLoadFinished limits one-time
        /// setup to the first load.
        /// </summary>
        private void SearchResults_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }
        /// <summary>
        /// One-time initialisation of form state and layout. The flag is set first, so a nested
        /// Load during the calls below cannot run the setup twice.
        /// </summary>
        private void LoadAtFirstRun()
        {
            bool blTrue = true;
            boolLoadFinished = true;
            DeclareCommonParameters();
            formOpen = false;
            currentSearchOrderAgreement = "";
            currentSearchOrderAgreementResult = "";
            // These two texts are sentinel entries in the criteria combo box; UpdateLists compares
            // the combo text against them to choose the "all" or "all new" filters.
            strAll = "Alla...";
            strAllNew = "Alla nya...";
            currentColumnOld = 0;
            currentColumnNew = 0;
            currentSortAscendingOld = true;
            currentSortAscendingNew = true;
            strCurrentName = "";
            strDecimal = "";
            // Finds the culture's decimal separator by formatting 1.2: "1,2" under a comma culture
            // gives ",", and "1.2" gives ".". If neither appears, strDecimal stays empty.
            IConvertible c = 1.2;
            string temp = Convert.ToString(c);
            if (temp.Contains(",") == blTrue)
            {
                strDecimal = ",";
            }
            if (temp.Contains(".") == blTrue)
            {
                strDecimal = ".";
            }
            Clear();
            LoadSearchResultsForm();
            SearchResultsResizeForm();
            CheckFormValues(this);
        }
        /// <summary>
        /// Activated fires every time the form gains focus, so formOpen limits the full reload to
        /// the first activation after the form was shown. The load order matters: file settings,
        /// general settings, server, connection name and user must all be in place before
        /// GetDatabaseFromServer and LoadUserSettings use them.
        /// </summary>
        private void SearchResults_Activated(object sender, EventArgs e)
        {
            bool blTrue = true;
            if (formOpen != blTrue)
            {
                formOpen = true;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // The return values of the loaders above are ignored; only the database and
                // user-settings steps decide whether the error message is shown.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                    {
                        NoConnectionToServerMessage();
                    }
                    else
                    {
                        UpdateSearchCriteria();
                        // A value of 1 requests that the form open on the "all new" filter. It is
                        // reset to -1 so the request applies to one opening only, and the combo
                        // text is set before UpdateLists reads it.
                        if (Module1.g_int == 1)
                        {
                            Module1.g_int = -1;
                            comboBoxSearchCriteria.Text = strAllNew;
                        }
                        UpdateLists();
                    }
                }
            }
        }
        /// <summary>
        /// A close by the user is cancelled and the form is hidden instead, so the instance and its
        /// state survive. Other close reasons, such as application shutdown, let the close go ahead
        /// after the layout is saved.
        /// </summary>
        private void SearchResults_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            SearchResultsClose();
        }
        /// <summary>
        /// Each control wired to this handler has its text normalised with ProperSqlString when it
        /// loses focus, so later code reads the normalised value.
        /// </summary>
        private void controlBox_Leave(object sender, EventArgs e)
        {
            Control searchControl = (Control)sender;
            searchControl.Text = ProperSqlString(searchControl.Text);
        }
        /// <summary>
        /// Clearing formOpen makes the next Activated event reload the settings and lists.
        /// </summary>
        private void SearchResultsClose()
        {
            SaveSearchResultsForm();
            formOpen = false;
            this.Visible = false;
        }
        /// <summary>
        /// The handlers below are attached by the designer and intentionally have no body.
        /// </summary>
        private void groupBoxOrderAgreement_Enter(object sender, EventArgs e)
        {
        }
        private void labelOrderAgreementCampaign_Click(object sender, EventArgs e)
        {
        }
        private void labelOrderAgreementSupplier_Click(object sender, EventArgs e)
        {
        }
        private void labelOrderAgreementDescription_Click(object sender, EventArgs e)
        {
        }
        private void labelOrderAgreementOther_Click(object sender, EventArgs e)
        {
        }
        private void textBoxOrderAgreementOther_TextChanged(object sender, EventArgs e)
        {
        }
        private void textBoxOrderAgreementDescription_TextChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Rebuilds the criteria combo box. It always holds the two sentinel entries first,
        /// followed by the names of active, non-main search agreements. If the query fails, the
        /// error is reported and the method returns before restoring the text, so the combo keeps
        /// whatever text it had.
        /// </summary>
        private void UpdateSearchCriteria()
        {
            SqlCommand queryCommand;
            string strSql;
            SqlDataReader myReader;
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            comboBoxSearchCriteria.Items.Clear();
            comboBoxSearchCriteria.Items.Add(strAll);
            comboBoxSearchCriteria.Items.Add(strAllNew);

            try
            {
                // Opens a connection to the database
                queryCommand = new SqlCommand();
                queryCommand.Connection = myConnection;
                queryCommand.CommandType = CommandType.Text;
                strSql = "";
                // The format string has no placeholders, so String.Format below returns it
                // unchanged.
                strSql = "SELECT Name FROM SearchOrderAgreement  WHERE Main = 'False' AND Active = 'True'";
                queryCommand.CommandText = String.Format(strSql, Name);
                myConnection.Open();
                myReader = queryCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        comboBoxSearchCriteria.Items.Add(myReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException eR)
            {
                SqlExceptionError(eR);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            // Restores the criterion the user last chose; UpdateLists records it in
            // strCurrentName.
            comboBoxSearchCriteria.Text = strCurrentName;
        }
        /// <summary>
        /// Clears and refills both list views for the selected criterion, and remembers it in
        /// strCurrentName. A named criterion is first resolved to its ID on one connection, and the
        /// same connection object is then reopened for the result query. Rows with Finalised false
        /// go to the not-finalised list and the rest to the finalised list.
        /// </summary>
        private void UpdateLists()
        {
            listViewNotFinalised.Items.Clear();
            listViewFinalised.Items.Clear();
            strCurrentName = comboBoxSearchCriteria.Text;

            SqlDataReader myReader;
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            SqlCommand queryCommand;
            string strSql;
            string strTemp1;
            string strTemp3;
            object searchOrderAgreementID = null;
            strTemp1 = "";
            strTemp3 = "";

            // Only a real agreement name is looked up. If the name is not found, strTemp1 stays
            // empty and every active result is shown, just as with the "all" entry.
            if (comboBoxSearchCriteria.Text != strAll && comboBoxSearchCriteria.Text != strAllNew)
            {
                try
                {
                    queryCommand = new SqlCommand();
                    queryCommand.Connection = myConnection;
                    queryCommand.CommandType = CommandType.Text;
                    strSql = "";
                    strSql = "SELECT SearchOrderAgreementID FROM SearchOrderAgreement WHERE Name = @Name";
                    queryCommand.CommandText = String.Format(strSql, Name);
                    queryCommand.Parameters.AddWithValue("@Name", comboBoxSearchCriteria.Text);
                    myConnection.Open();
                    myReader = queryCommand.ExecuteReader();
                    if (myReader.HasRows)
                    {
                        myReader.Read();
                        searchOrderAgreementID = myReader["SearchOrderAgreementID"];
                        strTemp1 = " AND SearchOrderAgreementResult.SearchOrderAgreementID = @SearchOrderAgreementID";
                    }
                }
                catch (SqlException eR)
                {
                    SqlExceptionError(eR);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }
            if (comboBoxSearchCriteria.Text == strAllNew)
            {
                // "All new" replaces any agreement filter with a filter on the New flag.
                strTemp1 = " AND SearchOrderAgreementResult.New = 'True'";
            }
            // Unless inactive results are requested, rows marked Inactive are left out. Example:
            // "All new" with the box unchecked appends both New = 'True' and Inactive = 'False'.
            if (checkBoxIncludeInactive.Checked == false)
            {
                strTemp3 = " AND SearchOrderAgreementResult.Inactive = 'False'";
            }

            try
            {
                queryCommand = new SqlCommand();
                queryCommand.Connection = myConnection;
                queryCommand.CommandType = CommandType.Text;
                strSql = "";
                strSql = "SELECT SearchOrderAgreementResult.Number,SearchOrderAgreementResult.New,SearchOrderAgreementResult.Finalised,OrderAgreement.OrderNumber,Customer.CustomerNumber,Customer.Name FROM SearchOrderAgreementResult, SearchOrderAgreement, OrderAgreement, Customer WHERE SearchOrderAgreementResult.Active = 'True' AND SearchOrderAgreementResult.SearchOrderAgreementID = SearchOrderAgreement.SearchOrderAgreementID" + strTemp1 + strTemp3 + " AND SearchOrderAgreement.Main = 'False' AND SearchOrderAgreement.Active = 'True' AND SearchOrderAgreementResult.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.CustomerID = Customer.CustomerID";
                queryCommand.CommandText = String.Format(strSql, Name);
                // The parameter is added only when the ID lookup succeeded, and that is exactly
                // when the SQL text references @SearchOrderAgreementID.
                if (searchOrderAgreementID != null)
                {
                    queryCommand.Parameters.AddWithValue("@SearchOrderAgreementID", searchOrderAgreementID);
                }
                myConnection.Open();
                myReader = queryCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // The bit column is converted through its string form ("True"/"False"), so
                        // a NULL would make Convert.ToBoolean throw at this point.
                        if (Convert.ToBoolean(myReader["Finalised"].ToString()) == false)
                        {
                            AddItem(listViewNotFinalised, myReader["Number"].ToString(), Convert.ToBoolean(myReader["New"].ToString()), myReader["CustomerNumber"].ToString(), myReader["Name"].ToString(), myReader["OrderNumber"].ToString());
                        }
                        else
                        {
                            AddItem(listViewFinalised, myReader["Number"].ToString(), Convert.ToBoolean(myReader["New"].ToString()), myReader["CustomerNumber"].ToString(), myReader["Name"].ToString(), myReader["OrderNumber"].ToString());
                        }
                    }
                }
            }
            catch (SqlException eR)
            {
                SqlExceptionError(eR);
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Appends one row in the column order Number, New, CustomerNumber, Name, OrderNumber.
        /// SwitchItem copies sub-items 2 to 4 and UpdateCurrentItem writes sub-item 1, both relying
        /// on this layout.
        /// </summary>
        private void AddItem(ListView listView, string number, bool blNew, string customerNumber, string name, string orderNumber)
        {
            string strTemp;

            if (blNew == false)
            {
                strTemp = "Nej";
            }
            else
            {
                strTemp = "Ja";
            }
            ListViewItem listViewItem1 = new ListViewItem();
            listViewItem1.Text = number;
            listViewItem1.SubItems.Add(strTemp);
            listViewItem1.SubItems.Add(customerNumber);
            listViewItem1.SubItems.Add(name);
            listViewItem1.SubItems.Add(orderNumber);
            listView.Items.Add(listViewItem1);
        }
        /// <summary>
        /// Finds the first row whose number equals the result-number text box and rewrites only its
        /// New column from the checkbox. If no row matches, nothing changes.
        /// </summary>
        private void UpdateCurrentItem(ListView listView)
        {
            int i;
            string temp;

            i = 0;
            if ((i < listView.Items.Count))
            {
                do
                {
                    if (listView.Items[i].Text == textBoxResultNumber.Text)
                    {
                        if (checkBoxNew.Checked == false)
                        {
                            temp = strStandard_No;
                        }
                        else
                        {
                            temp = strStandard_Yes;
                        }
                        listView.Items[i].SubItems[1].Text = temp;
                        break;
                    }
                    i++;
                } while (i < listView.Items.Count);
            }
        }
        /// <summary>
        /// Moves the row matching the result-number text box from one list to the other. The first
        /// pass copies its customer number, name and order number, the second removes it, and a new
        /// row is added with number and the current New checkbox. If no row matches, a row with
        /// empty customer fields is still added to listViewTo.
        /// </summary>
        private void SwitchItem(string number, ListView listViewFrom, ListView listViewTo)
        {
            int i;
            int j;
            string strDummy = "";
            string temp2;
            string temp3;
            string temp4;

            temp4 = strDummy;
            temp3 = strDummy;
            temp2 = strDummy;
            i = 0;
            if ((i < listViewFrom.Items.Count))
            {
                do
                {
                    if (listViewFrom.Items[i].Text == textBoxResultNumber.Text)
                    {
                        temp4 = listViewFrom.Items[i].SubItems[2].Text;
                        temp3 = listViewFrom.Items[i].SubItems[3].Text;
                        temp2 = listViewFrom.Items[i].SubItems[4].Text;
                        break;
                    }
                    i++;
                } while (i < listViewFrom.Items.Count);
            }
            j = 0;
            if ((j < listViewFrom.Items.Count))
            {
                do
                {
                    if (listViewFrom.Items[j].Text == textBoxResultNumber.Text)
                    {
                        listViewFrom.Items.RemoveAt(j);
                        break;
                    }
                    j++;
                } while (j < listViewFrom.Items.Count);
            }
            // Only the number argument and the checkbox come from the caller's current state; the
            // other three values are the ones copied from the removed row.
            AddItem(listViewTo, number, checkBoxNew.Checked, temp4, temp3, temp2);
        }
        /// <summary>
        /// SelectionChangeCommitted fires only for a user choice, not when code sets the text, so
        /// setting comboBoxSearchCriteria.Text elsewhere does not refresh the lists by itself.
        /// </summary>
        private void comboBoxSearchCriteria_SelectionChangeCommitted(object sender, EventArgs e)
        {
            UpdateLists();
        }
        private void listViewNotFinalised_ItemActivate(object sender, EventArgs e)
        {
            SelectItem(listViewNotFinalised);
        }
        /// <summary>
        /// Loads the first selected row through a WHERE-clause fragment on the result number.
        /// Single quotes in the number are doubled so the value stays inside one SQL string
        /// literal, for example O'1 becomes 'O''1'. With nothing selected, no load happens.
        /// </summary>
        private void SelectItem(ListView listView)
        {
            bool blTrue = true;
            int i = 0;

            if ((i < listView.Items.Count))
            {
                do
                {
                    if (listView.Items[i].Selected == blTrue)
                    {
                        LoadSelectedItem("SearchOrderAgreementResult.Number = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                        break;
                    }
                    i++;
                } while (i < listView.Items.Count);
            }
        }
    }
}
