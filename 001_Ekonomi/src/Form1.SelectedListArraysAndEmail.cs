/*
 * Collects customer IDs or bill IDs for every row of the active list view by looking up each row's
 * first column in the matching table. It then uses the customer IDs to create documents and emails
 * in bulk from dialog forms. Each lookup runs one parameterized query per row on a connection from
 * ConnectToDatabase, opening and closing it for each row, while a wait form advances with status
 * text chosen by selectedLanguage. The bulk handlers treat empty strings in the returned arrays as
 * gaps and skip them. The remaining handlers gate the email dialogs, the send toggle and the
 * timer-driven background send on the user's Email flag and on currentAction. They also open the
 * history dialog for the record on the active tab, which GetCurrentTab works out from the nested
 * tab controls.
 */
using System;
using System.Data.SqlClient;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Returns one slot per row of the active list view. The customer IDs found are packed at
        /// the front in row order, and duplicates and unmatched slots are left as empty strings. An
        /// unsupported view returns an empty array after an error box. Example: rows whose lookups
        /// give 7, 9, 7 and no match produce ["7","9","",""].
        /// </summary>
        private string[] GetCustomerArrayFromSelectedListView()
        {
            // This is the selected column. The two joined views replace it with "Bill.CustomerID",
            // which still comes back under the column name CustomerID, so the reader lookup by
            // "CustomerID" below works in every case.
            string title = "CustomerID";

            string waitText;
            // Status text for the wait form; any language code other than the four listed falls
            // through to the last text.
            if (selectedLanguage == "en") { waitText = "Retrieving customer identities..."; }
            else if (selectedLanguage == "no") { waitText = "Henter kundeidentiteter..."; }
            else if (selectedLanguage == "de") { waitText = "Henter kundeidentiteter..."; }
            else if (selectedLanguage == "fi") { waitText = "Asiakastunnusten hakeminen..."; }
            else { waitText = "Hämtar kundidentiteter..."; }
            // The wait form is shown with an initial 30 units and set not top-most before any
            // lookup runs.
            WaitFormShow();
            WaitFormUpdate(30, waitText);
            WaitFormTopMost(false);

            ListView listView = null;
            string stringTable = null;
            // Each case pairs a list view with the FROM/WHERE tail of its lookup. Every tail ends
            // just before the compared value, so the parameter name appended later completes the
            // condition. The key column differs by table: OrderNumber, BillNumber, CustomerNumber,
            // PaymentID or Number.
            switch (currentListView)
            {
                case SelectedListView.OrderAgreement:
                    listView = listViewOrderAgreement;
                    stringTable = " FROM OrderAgreement WHERE Active = 'True' AND OrderNumber = ";
                    break;
                case SelectedListView.OrderService:
                    listView = listViewOrderService;
                    stringTable = " FROM OrderService WHERE Active = 'True' AND OrderNumber = ";
                    break;
                case SelectedListView.OrderFee:
                    listView = listViewOrderFee;
                    stringTable = " FROM OrderFee WHERE Active = 'True' AND OrderNumber = ";
                    break;
                case SelectedListView.Bill:
                    listView = listViewBill;
                    stringTable = " FROM Bill WHERE Active = 'True' AND BillNumber = ";
                    break;
                case SelectedListView.BillRemind:
                    listView = listViewBillRemind;
                    title = "Bill.CustomerID";
                    stringTable = " FROM Bill, BillRemind WHERE BillRemind.Active = 'True' AND BillRemind.BillID = Bill.BillID AND BillRemind.Number = ";
                    break;
                case SelectedListView.CreditBill:
                    listView = listViewCreditBill;
                    stringTable = " FROM CreditBill WHERE Active = 'True' AND BillNumber = ";
                    break;
                case SelectedListView.Customer:
                    listView = listViewCustomerList;
                    stringTable = " FROM Customer WHERE Active = 'True' AND CustomerNumber = ";
                    break;
                case SelectedListView.Payment:
                    listView = listViewPayment;
                    title = "Bill.CustomerID";
                    stringTable = " FROM Bill, Payment WHERE Payment.Active = 'True' AND Payment.BillID = Bill.BillID AND PaymentID = ";
                    break;
                case SelectedListView.Document:
                    listView = listViewDocument;
                    stringTable = " FROM DocumentCustomer WHERE Active = 'True' AND Number = ";
                    break;
                case SelectedListView.Agreement:
                    listView = listViewAgreementDocument;
                    stringTable = " FROM DocumentAgreement WHERE Active = 'True' AND Number = ";
                    break;
                case SelectedListView.CancelConfirm:
                    listView = listViewCancelConfirm;
                    stringTable = " FROM DocumentCancel WHERE Active = 'True' AND Number = ";
                    break;
                case SelectedListView.Offer:
                    listView = listViewOffer;
                    stringTable = " FROM Offer WHERE Active = 'True' AND Number = ";
                    break;
                case SelectedListView.MainTicket:
                    listView = listViewMainTicket;
                    stringTable = " FROM Ticket WHERE Active = 'True' AND Number = ";
                    break;
                // Views without a case here, None included, end at this point; the wait form is
                // hidden before the error box appears.
                default:
                    WaitFormHide();
                    MessageBox.Show("No valid listView has been selected. Emails can only be created from customer specific items.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return new string[0];
            }

            // Sized to the row count, which is the most matches possible. It is pre-filled with ""
            // so every unfilled slot reads as empty to the duplicate pass and to callers.
            var customerArray = new string[listView.Items.Count];
            for (short i = 0; i < customerArray.Length; i++)
            {
                customerArray[i] = "";
            }

            int customerCount = 0;

            // A progress budget of 1100 units is split across the rows by integer division. With
            // 50 rows each row adds 22 units, 1100 in total. Above 1100 rows the share rounds to 0
            // and the counter branch below takes over.
            int tempProgressLeft = listView.Items.Count > 0 ? (1100 / listView.Items.Count) : 0;

            // Used for progress bar
            int NOI = listView.Items.Count;
            // With a zero per-row share, one unit is added each time the counter exceeds this
            // value. For 2000 rows every is 2, so one unit goes out every third row, about 666 in
            // all.
            int every = NOI / 900;
            int ja = 0;

            // One connection object serves all rows. It is opened inside each iteration and closed
            // in the finally block, so each lookup runs on a freshly opened connection.
            var myConn = new SqlConnection();
            myConn = ConnectToDatabase(databaseConnection2);
            for (int i = 0; i < listView.Items.Count; i++)
            {
                if (tempProgressLeft > 0)
                {
                    WaitFormUpdate(tempProgressLeft);
                }
                else
                {
                    ja += 1;

                    if (ja > every)
                    {
                        WaitFormUpdate(1);
                        ja = 0;
                    }
                }

                try
                {
                    var myCommand = new SqlCommand();
                    myCommand.Connection = myConn;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    string selectString = "";
                    // The query is built as SELECT column + tail + "@number". Only the row value
                    // travels as a parameter; the column and table text come from the fixed
                    // strings in the switch.
                    selectString = @"SELECT " + title + stringTable + "@number";
                    // The query text holds no {0} placeholder, so this Format call returns it as
                    // built.
                    myCommand.CommandText = String.Format(selectString, Name);
                    // The key is the displayed text of each row's first column, passed as a
                    // string.
                    myCommand.Parameters.AddWithValue("@number", listView.Items[i].SubItems[0].Text);
                    myConn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    // Only the first row of a result is used. A row with no match leaves
                    // customerCount unchanged, which is what packs the found IDs at the front.
                    if (myReader.HasRows == true)
                    {
                        myReader.Read();
                        customerArray[customerCount] = myReader["CustomerID"].ToString();
                        customerCount++;
                    }
                }
                catch (SqlException ex)
                {
                    // A database error hides the wait form, reports through SqlExceptionError and
                    // returns the IDs gathered so far, skipping the duplicate pass. The finally
                    // block still closes the connection.
                    WaitFormHide();
                    SqlExceptionError(ex);
                    return customerArray;
                }
                finally
                {
                    myConn.Close();
                }
            }

            // Duplicate pass: for each non-empty slot, every other slot holding the same ID is
            // blanked. Because a first occurrence is visited before its repeats, it survives, so
            // ["7","9","7"] becomes ["7","9",""]. Callers skip the blanks and handle each customer
            // once.
            for (int i = 0; i < customerArray.Length; i++)
            {
                if (customerArray[i] != "")
                {
                    for (int j = 0; j < customerArray.Length; j++)
                    {
                        if (customerArray[j] != "" && customerArray[i] == customerArray[j] && i != j)
                        {
                            customerArray[j] = "";
                        }
                    }
                }
            }
            return customerArray;
        }

        /// <summary>
        /// Works like the customer lookup but only for the bill and reminder views. It returns
        /// BillID or BillRemindID values packed at the front, with "" for unmatched rows, and makes
        /// no duplicate pass. When getAlsoBilled is false, only rows marked Billed = 'False' match.
        /// </summary>
        private string[] GetBillArrayFromSelectedListView(bool getAlsoBilled)
        {
            string waitText;
            if (selectedLanguage == "en") { waitText = "Retrieving invoice information..."; }
            else if (selectedLanguage == "no") { waitText = "Henter fakturainformasjon..."; }
            else if (selectedLanguage == "de") { waitText = "Henter fakturaoplysninger..."; }
            else if (selectedLanguage == "fi") { waitText = "Laskutustietojen hakeminen..."; }
            else { waitText = "Hämtar fakturainformation..."; }
            WaitFormShow();
            // This method drives the wait form with a third argument of true, starting at 10000
            // units; the per-row steps below use the same form.
            WaitFormUpdate(10000, waitText, true);

            // Stays empty when billed rows are wanted, so the WHERE clause then tests only Active
            // and the number.
            string billedString = "";
            if (getAlsoBilled == false)
            {
                billedString = " AND Billed = 'False'";
            }

            WaitFormTopMost(false);

            ListView listView = null;
            string stringTitle = null;
            string stringTable = null;
            switch (currentListView)
            {
                case SelectedListView.Bill:
                    listView = listViewBill;
                    // stringTitle is both the selected column and the reader key used below, so
                    // the two always share a name.
                    stringTitle = "BillID";
                    stringTable = " FROM Bill WHERE Active = 'True'" + billedString + " AND BillNumber = ";
                    break;
                case SelectedListView.BillRemind:
                    listView = listViewBillRemind;
                    stringTitle = "BillRemindID";
                    stringTable = " FROM BillRemind WHERE Active = 'True'" + billedString + " AND BillRemind.Number = ";
                    break;
                default:
                    WaitFormHide();
                    MessageBox.Show("No valid listView has been selected #9845", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return new string[0];
            }

            // Holds bill or reminder IDs despite its name, pre-filled with "" as in the customer
            // lookup.
            var customerArray = new string[listView.Items.Count];
            for (short i = 0; i < customerArray.Length; i++)
            {
                customerArray[i] = "";
            }

            int numberOfItems = 0;

            // 980000 units are split per row. With 400 rows each row adds 2450, so with the
            // opening 10000 the form reaches 990000.
            int tempProgressLeft = listView.Items.Count > 0 ? (980000 / listView.Items.Count) : 0;

            var myConn = new SqlConnection();
            myConn = ConnectToDatabase(databaseConnection2);
            for (int i = 0; i < listView.Items.Count; i++)
            {
                // Every row updates with an empty status text, whatever the row count; this loop
                // has no throttled counter.
                WaitFormUpdate(tempProgressLeft, "", true);
                try
                {
                    var myCommand = new SqlCommand();
                    myCommand.Connection = myConn;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    string selectString = "";
                    selectString = @"SELECT " + stringTitle + stringTable + "@number";
                    myCommand.CommandText = String.Format(selectString, Name);
                    myCommand.Parameters.AddWithValue("@number", listView.Items[i].SubItems[0].Text);
                    myConn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows == true)
                    {
                        myReader.Read();
                        customerArray[numberOfItems] = myReader[stringTitle].ToString();
                        numberOfItems++;
                    }
                }
                catch (SqlException ex)
                {
                    WaitFormHide();
                    SqlExceptionError(ex);
                    // On a database error the wait form is hidden, the error is reported and the
                    // partial array is returned.
                    return customerArray;
                }
                finally
                {
                    myConn.Close();
                }
            }
            return customerArray;
        }

        /// <summary>
        /// Creates one document per distinct customer found in the active list view, using the
        /// title, text, references, date and currency from the document dialog. Customer and date
        /// placeholders in the title and text are filled for each customer before CreateDocument is
        /// called.
        /// </summary>
        private void DocumentAddForm_buttonOK_Click(object sender, EventArgs e)
        {
            // Holds true; each control test below compares against it, so a test passes when the
            // box or button is checked.
            bool getLanguage = true;

            DocumentAddForm.Close();
            if ((currentListView != SelectedListView.None))
            {
                // Runs before this handler sets up its own wait form, and that lookup drives the
                // wait form itself. A view with no customer link yields an empty array, so no
                // documents are made.
                string[] customerArray = GetCustomerArrayFromSelectedListView();
                string yourReference = "";
                string text;
                string title;

                var myConn = new SqlConnection();
                SqlDataReader myReader;
                SqlCommand myCommand;
                int NOI = customerArray.Length;
                int tempProgressLeft;
                DateTime createTime;
                int every = NOI / 900;
                int ja = 0;

                // Uses the same 1100-unit split as the customer lookup, here across all returned
                // slots, blank ones included, because the update happens before the empty check.
                tempProgressLeft = NOI > 0 ? (1100 / NOI) : 0;

                string waitText;
                if (selectedLanguage == "en") { waitText = "Creating documents..."; }
                else if (selectedLanguage == "no") { waitText = "Oppretter dokumenter..."; }
                else if (selectedLanguage == "de") { waitText = "Opretter dokumenter..."; }
                else if (selectedLanguage == "fi") { waitText = "Asiakirjojen luominen..."; }
                else { waitText = "Skapar dokument..."; }
                WaitFormShow();
                WaitFormUpdate(30, waitText);

                myConn = ConnectToDatabase(databaseConnection2);
                // Our reference starts as the dialog text only when the custom option is chosen.
                // Otherwise it starts empty and may be filled from the customer record below.
                string customOurReference = "";
                if (DocumentAddForm.radioButtonOurReferenceCustom.Checked == getLanguage)
                {
                    customOurReference = DocumentAddForm.textBoxOurReference.Text;
                }

                for (int i = 0; i < customerArray.Length; i++)
                {
                    if (tempProgressLeft > 0)
                    {
                        WaitFormUpdate(tempProgressLeft);
                    }
                    else
                    {
                        ja += 1;

                        if (ja > every)
                        {
                            WaitFormUpdate(1);
                            ja = 0;
                        }
                    }

                    // Blank slots are duplicates or unmatched rows left by the lookup.
                    if (customerArray[i] != "")
                    {
                        // Reset from the dialog value for each customer so a value read from one
                        // customer's record does not carry over to the next.
                        string ourReference = customOurReference;

                        yourReference = "";
                        // The Customer row is read only when at least one reference comes from it.
                        // Each field is then copied only if its own option is checked, so the
                        // other keeps its default.
                        if (DocumentAddForm.checkBoxYourReference.Checked == getLanguage || DocumentAddForm.radioButtonOurReferenceCustomer.Checked == getLanguage)
                        {
                            try
                            {
                                myCommand = new SqlCommand();
                                myCommand.Connection = myConn;
                                myCommand.CommandType = System.Data.CommandType.Text;
                                string selectString = "";

                                selectString = @"SELECT YourReference,OurReference FROM Customer WHERE CustomerID = @customerID";
                                myCommand.CommandText = String.Format(selectString, Name);
                                myCommand.Parameters.AddWithValue("@customerID", customerArray[i]);
                                myConn.Open();
                                myReader = myCommand.ExecuteReader();
                                if (myReader.HasRows == true)
                                {
                                    myReader.Read();
                                    if (DocumentAddForm.checkBoxYourReference.Checked == getLanguage)
                                    {
                                        yourReference = myReader["YourReference"].ToString();
                                    }
                                    if (DocumentAddForm.radioButtonOurReferenceCustomer.Checked == getLanguage)
                                    {
                                        ourReference = myReader["OurReference"].ToString();
                                    }
                                }
                            }
                            catch (SqlException ex)
                            {
                                // A database error stops the run. Documents already created stay,
                                // the wait form is hidden and the remaining customers are skipped.
                                WaitFormHide();
                                SqlExceptionError(ex);
                                return;
                            }
                            finally
                            {
                                myConn.Close();
                            }
                        }

                        // Title and text are reread from the dialog for every customer because the
                        // replacements below overwrite these variables.
                        title = DocumentAddForm.textBoxTitle.Text;
                        text = DocumentAddForm.textBoxText.Text;

                        //
                        //  REPLACE DATA START
                        //
                        if (CountSubstringInString(title, "%") > 1)
                        {
                            // Customer placeholders are replaced only when the title holds more
                            // than one percent sign. ReplaceCustomerStrings receives a condition
                            // that selects this customer by ID.
                            title = ReplaceCustomerStrings(title, @"Customer.CustomerID = '" + customerArray[i] + "'");
                        }

                        if (CountSubstringInString(text, "%") > 1)
                        {
                            // Same rule for the body text, with the same customer condition.
                            text = ReplaceCustomerStrings(text, @"Customer.CustomerID = '" + customerArray[i] + "'");
                        }

                        // One timestamp serves both title and text, so their date placeholders
                        // agree even if the clock moves between the two calls.
                        createTime = DateTime.Now;
                        title = ReplaceWithCommonDateStrings(title, createTime);
                        text = ReplaceWithCommonDateStrings(text, createTime);
                        //
                        //  REPLACE DATA END
                        //

                        DateTime tempTimeUntilPayment = DocumentAddForm.dateTimePicker.Value;

                        // The due date comes from the dialog's date picker and the currency from
                        // its combo box text; both trailing flags are passed as false.
                        CreateDocument(customerArray[i], yourReference, tempTimeUntilPayment, ourReference, DocumentAddForm.comboBoxCurrency.Text, title, text, false, false);
                    }
                }
                // Hidden only after the loop; the early return on a database error hides the form
                // itself.
                WaitFormHide();
            }
        }

        /// <summary>
        /// Loads the email template chosen in the email dialog once. It then adds one email per
        /// distinct customer in the active list view through EmailAddForm.AddEmail, each with the
        /// same template fields.
        /// </summary>
        private void EmailAddForm_buttonOK_Click(object sender, EventArgs e)
        {
            bool emailSent = false;

            EmailAddForm.Close();
            if ((currentListView != SelectedListView.None))
            {
                // The customer lookup runs first and drives its own wait form. An unsupported view
                // yields an empty array, so the template is still read but no emails are added.
                string[] customerArray = GetCustomerArrayFromSelectedListView();

                // All template fields default to empty, so a name with no active template row
                // still leads to emails added with empty fields.
                string addressFrom = "";
                string addressTo = "";
                string addressCc = "";
                string addressBcc = "";
                string subject = "";
                string text = "";
                string attachments = "";

                string tempTempLanguage;
                if (selectedLanguage == "en") { tempTempLanguage = "Retrieving template..."; }
                else if (selectedLanguage == "no") { tempTempLanguage = "Henter mal..."; }
                else if (selectedLanguage == "de") { tempTempLanguage = "Henter skabelon..."; }
                else if (selectedLanguage == "fi") { tempTempLanguage = "Mallin hakeminen..."; }
                else { tempTempLanguage = "Hämtar mall..."; }
                WaitFormShow();
                WaitFormUpdate(30, tempTempLanguage);
                WaitFormTopMost(false);

                var myConn = new SqlConnection();
                myConn = ConnectToDatabase(databaseConnection2);
                try
                {
                    var myCommand = new SqlCommand();
                    myCommand.Connection = myConn;
                    myCommand.CommandType = System.Data.CommandType.Text;

                    string selectString = "";
                    // Only active templates match. They are looked up by the text of the template
                    // combo box, and the first matching row is used.
                    selectString = @"SELECT AddressFrom,AddressTo,AddressCc,AddressBcc,Subject,Text,Attachments,Priority FROM EmailTemplate WHERE Active = 'True' AND Name = @templateName";
                    myCommand.CommandText = String.Format(selectString, Name);
                    myCommand.Parameters.AddWithValue("@templateName", EmailAddForm.comboBoxTemplate.Text);
                    myConn.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();
                    if (myReader.HasRows == true)
                    {
                        myReader.Read();
                        addressFrom = myReader["AddressFrom"].ToString();
                        addressTo = myReader["AddressTo"].ToString();
                        addressCc = myReader["AddressCc"].ToString();
                        addressBcc = myReader["AddressBcc"].ToString();
                        subject = myReader["Subject"].ToString();

                        //
                        //  Convert from base64
                        //
                        string text1 = "";
                        // The Text column holds bytes that are the UTF-8 text of a base64 string.
                        // The bytes are decoded to that string, which is base64-decoded, and the
                        // result is decoded again as UTF-8. A null column or invalid base64 raises
                        // an exception other than SqlException, and the catch below handles only
                        // SqlException.
                        byte[] arrOne = (byte[])myReader["Text"];
                        Encoding enc = Encoding.UTF8;
                        text1 = enc.GetString(arrOne);
                        byte[] tempResult = Convert.FromBase64String(text1);
                        text = enc.GetString(tempResult);
                        //
                        //  End convert from base64
                        //

                        attachments = myReader["Attachments"].ToString();
                        // The Priority column, read as text and converted to a boolean, is passed
                        // as the last AddEmail argument. Convert.ToBoolean accepts only "True" or
                        // "False" in any casing and throws on other text, including the empty text
                        // of a null column.
                        emailSent = Convert.ToBoolean(myReader["Priority"].ToString());
                    }
                }
                catch (SqlException ex)
                {
                    WaitFormHide();
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    myConn.Close();
                }

                var NOI = customerArray.Length;
                // Uses the same 1100-unit progress split as the other bulk loops, counted over all
                // slots, blanks included.
                var tempProgressLeft = NOI > 0 ? (1100 / NOI) : 0;

                int every = NOI / 900;
                int ja = 0;
                // This status text is fixed and not chosen by selectedLanguage.
                WaitFormUpdate(10, @"Skapar e-poster...");
                for (int i = 0; i < customerArray.Length; i++)
                {
                    if (tempProgressLeft > 0)
                    {
                        WaitFormUpdate(tempProgressLeft);
                    }
                    else
                    {
                        ja += 1;

                        if (ja > every)
                        {
                            WaitFormUpdate(1);
                            ja = 0;
                        }
                    }

                    // Skips the slots the lookup left blank.
                    if (customerArray[i] != "")
                    {
                        EmailAddForm.AddEmail(customerArray[i], addressFrom, addressTo, addressCc, addressBcc, subject, text, attachments, emailSent);
                    }
                }
                WaitFormHide();
            }
        }

        /// <summary>
        /// Sets the email-adding action before the dialog is shown; while currentAction holds this
        /// value, the timer below does not start a send.
        /// </summary>
        private void ToolStripMenuItemEmail_Click(object sender, EventArgs e)
        {
            currentAction = Action.EmailAdd;
            MakeDialogFormVisible(EmailAddForm);
        }

        /// <summary>
        /// The email list opens only for users whose Email flag is true; otherwise the click does
        /// nothing.
        /// </summary>
        private void ToolStripMenuItemEmailShow_Click(object sender, EventArgs e)
        {
            if (loggedInUser.Email == true)
            {
                currentAction = Action.EmailList;
                MakeFormVisible(EmailListForm);
            }
        }

        /// <summary>
        /// Toggles the automatic-send menu item. Only a user with the Email flag can turn it on,
        /// while turning it off is always allowed.
        /// </summary>
        private void ToolStripMenuItemEmailSend_Click(object sender, EventArgs e)
        {
            bool forceChange = true;

            if (!(ToolStripMenuItemEmailSend.Checked))
            {
                if (loggedInUser.Email == forceChange)
                {
                    ToolStripMenuItemEmailSend.Checked = true;
                }
            }
            else
            {
                ToolStripMenuItemEmailSend.Checked = false;
            }
        }

        /// <summary>
        /// Periodic send check. It runs only when the user is logged in with the Email flag, the
        /// send menu item is checked, no action is in progress and the email list is hidden. It
        /// starts the email background worker if idle, then sends if numberOfEmailsFound is
        /// positive.
        /// </summary>
        private void timerEmail_Tick(object sender, EventArgs e)
        {
            bool emailSend = true;

            if (Module1.g_loggedIn == true && loggedInUser.Email == true)
            {
                TempText("Tick Start:" + numberOfEmailsFound);
                if (ToolStripMenuItemEmailSend.Checked == emailSend &&
                    currentAction == Action.None && EmailListForm.Visible == false)
                {
                    TempText("Tick Start2:" + numberOfEmailsFound);
                    try
                    {
                        // IsBusy is tested first because RunWorkerAsync throws if the worker is
                        // already running. Any exception raised while starting is logged with a
                        // timestamp rather than shown.
                        if (backgroundWorkerEmail.IsBusy == false)
                        {
                            this.backgroundWorkerEmail.RunWorkerAsync();
                        }
                    }
                    catch (Exception ex)
                    {
                        var now = DateTime.Now;
                        SaveErrorLogEntry(now, "Email thread caused an error.", ex.Message);
                    }

                    TempText("Tick After backgroundworker:" + numberOfEmailsFound);
                    // RunWorkerAsync returns at once, so this count is whatever the field holds
                    // now, not a result of the work just started. It is copied once so the test
                    // and the log line use the same value.
                    int tempR = numberOfEmailsFound;
                    if (tempR > 0)
                    {
                        TempText("Tick SendMails():" + tempR);
                        SendEmails();
                    }
                }
            }
        }

        /// <summary>
        /// Passes the period label to ValidateLabelChange only while the agreement date is being
        /// changed; edits during any other action do nothing here.
        /// </summary>
        private void textBoxOrderAgreementStart_TextChanged(object sender, EventArgs e)
        {
            if (currentAction == Action.ChangeAgreementDate)
            {
                ValidateLabelChange(labelOrderAgreementPeriod);
            }
        }

        /// <summary>
        /// Shared handler for several pickers. The sender is cast directly, so it may only be wired
        /// to DateTimePicker controls.
        /// </summary>
        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            DateTimePicker DateTimePickerControl = ((DateTimePicker)sender);
            ValidateDateTimePickerChange(DateTimePickerControl);
        }

        private void dateTimePickerOrderAgreementBillDate_ValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Acts only when the checkbox has focus. A change set from code while another control
        /// holds focus is ignored.
        /// </summary>
        private void checkBoxCustomerNoVat_CheckedChanged(object sender, EventArgs e)
        {
            bool forcedValue = true;

            if (checkBoxCustomerNoVat.Focused == forcedValue)
            {
                ValidateCheckBoxChange(checkBoxCustomerNoVat);
                CustomerTextBoxChanged();
            }
        }

        /// <summary>
        /// Opens the history dialog for the record selected on the active tab, setting the table
        /// name and ID on HistoryForm first. Tabs with no case here (start, order fee, payment
        /// import and none) return with nothing shown.
        /// </summary>
        private void ToolStripMenuItemHistory_Click(object sender, EventArgs e)
        {
            TabPage tabWhere = GetCurrentTab();
            switch (tabWhere)
            {
                // Both customer tabs use the current customer ID.
                case TabPage.Customer:
                    HistoryForm.currentTable = "Customer";
                    HistoryForm.currentID = currentCustomer;
                    break;
                case TabPage.CustomerList:
                    HistoryForm.currentTable = "Customer";
                    HistoryForm.currentID = currentCustomer;
                    break;
                case TabPage.TemplateService:
                    HistoryForm.currentTable = "TemplateService";
                    HistoryForm.currentID = currentTemplateService;
                    break;
                case TabPage.TemplateAgreement:
                    HistoryForm.currentTable = "TemplateAgreement";
                    HistoryForm.currentID = currentTemplateAgreement;
                    break;
                case TabPage.TemplateFee:
                    HistoryForm.currentTable = "TemplateFee";
                    HistoryForm.currentID = currentTemplateFee;
                    break;
                case TabPage.OrderService:
                    HistoryForm.currentTable = "OrderService";
                    HistoryForm.currentID = currentOrderService;
                    break;
                case TabPage.OrderAgreement:
                    HistoryForm.currentTable = "OrderAgreement";
                    HistoryForm.currentID = currentOrderAgreement;
                    break;
                case TabPage.Ticket:
                    HistoryForm.currentTable = "Ticket";
                    HistoryForm.currentID = currentMainTicket;
                    break;
                case TabPage.Bill:
                    HistoryForm.currentTable = "Bill";
                    HistoryForm.currentID = currentBill;
                    break;
                case TabPage.BillRemind:
                    HistoryForm.currentTable = "BillRemind";
                    HistoryForm.currentID = currentBillRemind;
                    break;
                case TabPage.CreditBill:
                    HistoryForm.currentTable = "CreditBill";
                    HistoryForm.currentID = currentCreditBill;
                    break;
                // Some tabs map to differently named tables: cancel confirmations to
                // DocumentCancel, agreement documents to DocumentAgreement and customer documents
                // to DocumentCustomer.
                case TabPage.CancelConfirm:
                    HistoryForm.currentTable = "DocumentCancel";
                    HistoryForm.currentID = currentCancelConfirm;
                    break;
                case TabPage.AgreementDocument:
                    HistoryForm.currentTable = "DocumentAgreement";
                    HistoryForm.currentID = currentAgreement;
                    break;
                case TabPage.Document:
                    HistoryForm.currentTable = "DocumentCustomer";
                    HistoryForm.currentID = currentDocument;
                    break;
                case TabPage.Payment:
                    HistoryForm.currentTable = "Payment";
                    HistoryForm.currentID = currentPayment;
                    break;
                case TabPage.Offer:
                    HistoryForm.currentTable = "Offer";
                    HistoryForm.currentID = currentOffer;
                    break;
                case TabPage.Stock:
                    HistoryForm.currentTable = "Stock";
                    HistoryForm.currentID = currentStock;
                    break;
                default:
                    return;
            }
            // A blank or whitespace-only ID means nothing is selected on that tab, so an
            // information message is shown instead of the dialog.
            if (HistoryForm.currentID.Trim() != "")
            {
                currentAction = Action.History;
                MakeDialogFormVisible(HistoryForm);
            }
            else
            {
                string messageTitle;
                if (selectedLanguage == "en") { messageTitle = "An object must be selected."; }
                else if (selectedLanguage == "no") { messageTitle = "Et objekt må velges."; }
                else if (selectedLanguage == "de") { messageTitle = "Et objekt skal vælges."; }
                else if (selectedLanguage == "fi") { messageTitle = "Kohde on valittava."; }
                else { messageTitle = "Ett objekt måste vara valt."; }
                MessageBox.Show(messageTitle, GetMessageTitle(messageTitle), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Maps the selected main tab and, where it has one, its inner tab to a TabPage value. A
        /// main tab whose inner selection matches none of the listed pages falls through to None,
        /// as does an unlisted main tab.
        /// </summary>
        private TabPage GetCurrentTab()
        {
            if (tabControlMain.SelectedTab == tabPageMainStart)
            {
                return TabPage.Start;
            }
            else if (tabControlMain.SelectedTab == tabPageMainCustomer)
            {
                if (tabControlCustomer.SelectedTab == tabPageCustomer)
                {
                    return TabPage.Customer;
                }
                else if (tabControlCustomer.SelectedTab == tabPageCustomerList)
                {
                    return TabPage.CustomerList;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageTemplate)
            {
                if (tabControlTemplate.SelectedTab == tabPageTemplateService)
                {
                    return TabPage.TemplateService;
                }
                else if (tabControlTemplate.SelectedTab == tabPageTemplateAgreement)
                {
                    return TabPage.TemplateAgreement;
                }
                else if (tabControlTemplate.SelectedTab == tabPageTemplateFee)
                {
                    return TabPage.TemplateFee;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageOrder)
            {
                if (tabControlOrder.SelectedTab == tabPageOrderService)
                {
                    return TabPage.OrderService;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderAgreement)
                {
                    return TabPage.OrderAgreement;
                }
                else if (tabControlOrder.SelectedTab == tabPageOrderFee)
                {
                    return TabPage.OrderFee;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageMainBill)
            {
                if (tabControlBill.SelectedTab == tabPageBill)
                {
                    return TabPage.Bill;
                }
                else if (tabControlBill.SelectedTab == tabPageBillRemind)
                {
                    return TabPage.BillRemind;
                }
                else if (tabControlBill.SelectedTab == tabPageCreditBill)
                {
                    return TabPage.CreditBill;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageDocument)
            {
                if (tabControlDocument.SelectedTab == tabPageCustomerDocument)
                {
                    return TabPage.Document;
                }
                else if (tabControlDocument.SelectedTab == tabPageAgreementDocument)
                {
                    return TabPage.AgreementDocument;
                }
                else if (tabControlDocument.SelectedTab == tabPageCancelConfirm)
                {
                    return TabPage.CancelConfirm;
                }
            }
            else if (tabControlMain.SelectedTab == tabPagePayment)
            {
                if (tabControlPayment.SelectedTab == tabPagePaymentIn)
                {
                    return TabPage.Payment;
                }
                else if (tabControlPayment.SelectedTab == tabPagePaymentImport)
                {
                    return TabPage.Ocr;
                }
            }
            else if (tabControlMain.SelectedTab == tabPageMainTicket)
            {
                // The ticket, offer and stock tabs are returned from the main tab alone, with no
                // inner tab checked.
                return TabPage.Ticket;
            }
            else if (tabControlMain.SelectedTab == tabPageOffer)
            {
                return TabPage.Offer;
            }
            else if (tabControlMain.SelectedTab == tabPageStock)
            {
                return TabPage.Stock;
            }
            return TabPage.None;
        }
    }
}
