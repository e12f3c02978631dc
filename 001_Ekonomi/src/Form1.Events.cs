/*
 * Event handlers for the main form, working on shared form state: the current record IDs
 * (customer, bill, offer, orders), the logged-in user's access rights, the selected language and
 * the current action. One group turns a control back off from its EnabledChanged or
 * ReadOnlyChanged event whenever the user lacks the matching right, so code elsewhere can enable
 * controls freely. Another group finds a related record ID with a short SQL query, loads that
 * record and switches tabs. Change handlers validate the edited control and mark its form as
 * changed, most of them only while the control has focus. The rest fills customer placeholders in
 * text, copies template values into the customer form, and creates a bill's OCR number with
 * retries.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using ZXing;
using ZXing.Common;
using BarcodeLib;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Compression;

namespace Ekonomi
{
    partial class Form1
    {
        /// <summary>
        /// Replaces %NAME%-style placeholders in text with values from the first active customer
        /// row that matches sqlString, joined with its term and company. sqlString is appended
        /// after a trailing AND, so it must be a complete condition with no leading AND, for
        /// example "Customer.CustomerID = '12'". Each token has a % on both sides, so replacing
        /// %NAME% leaves %BILLNAME% and %COMPANYNAME% untouched, and the order of the replacements
        /// does not matter.
        /// </summary>
        private String ReplaceCustomerStrings(String text, String sqlString)
        {
            SqlConnection dataConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand cmd;

            // The connection comes from the shared database settings and is opened only inside the
            // try, so the finally can always close it.
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            {
                try
                {
                    cmd = new SqlCommand();

                    cmd.Connection = sqlConnection1;
                    cmd.CommandType = CommandType.Text;
                    string sSql = "";

                    sSql = "SELECT Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name,Customer.Address1,Customer.Address2,Customer.ZipCode,Customer.City,Customer.Country,Customer.Phone,Customer.Fax,Customer.Web,Customer.Email,Customer.Interest,Customer.Campaign,Customer.Other,Customer.BillName,Customer.BillAddress1,Customer.BillAddress2,Customer.BillZipCode,Customer.BillCity,Customer.BillCountry,Customer.YourReference,Customer.OurReference,Company.OrganisationNumber AS CompanyOrganisationNumber,Company.Name AS CompanyName,Company.Address1 AS CompanyAddress1,Company.Address2 AS CompanyAddress2,Company.ZipCode AS CompanyZipCode,Company.City AS CompanyCity,Company.Country AS CompanyCountry,Company.Email AS CompanyEmail,Term.Text AS TermText,Term.Days AS TermDays FROM Customer, Term, Company WHERE  Customer.Active = 'True' AND Customer.TermID = Term.TermID AND Customer.CompanyID = Company.CompanyID AND " + sqlString;
                    // sSql has no {0} slot, so Name is never inserted and Format returns the text
                    // as it is. Any brace inside sqlString would instead make Format throw a
                    // FormatException, which the SqlException handler below does not catch.
                    cmd.CommandText = string.Format(sSql, Name);
                    sqlConnection1.Open();
                    dataReader = cmd.ExecuteReader();

                    // Only the first matching row is read, and further matches are ignored. With
                    // no match the text comes back with every placeholder still in it. A NULL
                    // column turns into an empty string through DBNull.ToString, so its
                    // placeholder is removed rather than left in place.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        text = text.Replace("%CUSTOMERNUMBER%", dataReader["CustomerNumber"].ToString());
                        text = text.Replace("%ORGANISATIONNUMBER%", dataReader["OrganisationNumber"].ToString());
                        text = text.Replace("%NAME%", dataReader["Name"].ToString());
                        text = text.Replace("%ADDRESS1%", dataReader["Address1"].ToString());
                        text = text.Replace("%ADDRESS2%", dataReader["Address2"].ToString());
                        text = text.Replace("%ZIPCODE%", dataReader["ZipCode"].ToString());
                        text = text.Replace("%CITY%", dataReader["City"].ToString());
                        text = text.Replace("%COUNTRY%", dataReader["Country"].ToString());
                        text = text.Replace("%PHONE%", dataReader["Phone"].ToString());
                        text = text.Replace("%FAX%", dataReader["Fax"].ToString());
                        text = text.Replace("%WEB%", dataReader["Web"].ToString());
                        text = text.Replace("%EMAIL%", dataReader["Email"].ToString());
                        text = text.Replace("%INTEREST%", dataReader["Interest"].ToString());
                        text = text.Replace("%CAMPAIGN%", dataReader["Campaign"].ToString());
                        text = text.Replace("%OTHER%", dataReader["Other"].ToString());
                        text = text.Replace("%BILLNAME%", dataReader["BillName"].ToString());
                        text = text.Replace("%BILLADDRESS1%", dataReader["BillAddress1"].ToString());
                        text = text.Replace("%BILLADDRESS2%", dataReader["BillAddress2"].ToString());
                        text = text.Replace("%BILLZIPCODE%", dataReader["BillZipCode"].ToString());
                        text = text.Replace("%BILLCITY%", dataReader["BillCity"].ToString());
                        text = text.Replace("%BILLCOUNTRY%", dataReader["BillCountry"].ToString());
                        text = text.Replace("%YOURREFERENCE%", dataReader["YourReference"].ToString());
                        text = text.Replace("%OURREFERENCE%", dataReader["OurReference"].ToString());
                        text = text.Replace("%COMPANYORGANISATIONNUMBER%", dataReader["CompanyOrganisationNumber"].ToString());
                        text = text.Replace("%COMPANYNAME%", dataReader["CompanyName"].ToString());
                        text = text.Replace("%COMPANYADDRESS1%", dataReader["CompanyAddress1"].ToString());
                        text = text.Replace("%COMPANYADDRESS2%", dataReader["CompanyAddress2"].ToString());
                        text = text.Replace("%COMPANYZIPCODE%", dataReader["CompanyZipCode"].ToString());
                        text = text.Replace("%COMPANYCITY%", dataReader["CompanyCity"].ToString());
                        text = text.Replace("%COMPANYCOUNTRY%", dataReader["CompanyCountry"].ToString());
                        text = text.Replace("%COMPANYEMAIL%", dataReader["CompanyEmail"].ToString());
                        text = text.Replace("%TERMTEXT%", dataReader["TermText"].ToString());
                        text = text.Replace("%TERMDAYS%", dataReader["TermDays"].ToString());
                    }
                }

                catch (SqlException sqlError)
                {
                    // On a database error the error is reported and the text is returned with
                    // whatever replacements were made before the failure, usually none.
                    SqlExceptionError(sqlError);
                    return text;
                }
                finally
                {
                    // Runs on every path, including the early return in the catch, so the
                    // connection is never left open.
                    sqlConnection1.Close();
                }
                return text;
            }
        }

        private void ToolStripMenuItemThemeDateLong_Click(object sender, EventArgs e)
        {
            // The long and short date items act as a pair: both checks are set before ResetTheme
            // runs, so exactly one of them is checked.
            ToolStripMenuItemThemeDateLong.Checked = true;
            ToolStripMenuItemThemeDateShort.Checked = false;
            ResetTheme();
        }
        private void ToolStripMenuItemThemeDateShort_Click(object sender, EventArgs e)
        {
            ToolStripMenuItemThemeDateLong.Checked = false;
            ToolStripMenuItemThemeDateShort.Checked = true;
            ResetTheme();
        }

        private void buttonCustomerDocument_Click(object sender, EventArgs e)
        {
            // The same customer filter, beginning with AND, goes to the document, agreement and
            // cancel-confirm lists before the document tab is shown.
            DocumentListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            AgreementListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            CancelConfirmListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            tabControlMain.SelectedTab = tabPageDocument;
        }

        private void buttonCustomerTemplate2_Click(object sender, EventArgs e)
        {
            String messageString;
            // With no active customer template, the user is asked whether to create one. Otherwise
            // the template form opens in the mode used for picking an existing template.
            // selectedLanguage chooses the message text, and any code not listed falls through to
            // the last branch.
            if (GetNumberOfActiveRows("CustomerTemplate") == 0)
            {
                if (selectedLanguage == "en")
                    messageString = "There is no customer template. Do you want to add a new one?";
                else if (selectedLanguage == "no")
                    messageString = "Der er ingen kundemal. Vil du legge til en ny?";
                else if (selectedLanguage == "de")
                    messageString = "Der er ingen kundeskabelon. Vil du tilføje en ny?";
                else if (selectedLanguage == "fi")
                    messageString = "Asiakkaan mallipohjaa ei ole. Haluatko lisätä uuden?";
                else
                    messageString = "Det finns ingen kundmall. Vill du lägga till en ny?";

                // A No answer leaves currentAction unchanged and opens nothing.
                if (MessageBox.Show(this, messageString, GetMessageTitle(messageString), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    currentAction = Action.CustomerTemplate;
                    // The true argument is the same mode the menu command uses in
                    // OpenCustomerTemplateForm.
                    CustomerTemplateForm.SetForm(true);
                    MakeFormVisible(CustomerTemplateForm);
                }
            }
            else
            {
                currentAction = Action.CustomerTemplate;
                CustomerTemplateForm.SetForm(false);
                MakeFormVisible(CustomerTemplateForm);
            }
        }

        /// <summary>
        /// Copies every field of the chosen template into the customer form and then closes the
        /// template form. The close must come after all reads, because every value is taken from
        /// the template form's own controls.
        /// </summary>
        private void CustomerTemplateForm_buttonSelect_Click(object sender, EventArgs e)
        {
            ProcessStart();

            comboBoxCustomerCountry.Text = CustomerTemplateForm.comboBoxCustomerCountry.Text;
            // The template has a single country, and it fills both the customer country and the
            // billing country.
            comboBoxCustomerBillCountry.Text = CustomerTemplateForm.comboBoxCustomerCountry.Text;
            comboBoxCustomerTerms.Text = CustomerTemplateForm.comboBoxCustomerTerms.Text;
            comboBoxCustomerDeliveryTerms.Text = CustomerTemplateForm.comboBoxCustomerDeliveryTerms.Text;
            checkBoxCustomerNoVat.Checked = CustomerTemplateForm.checkBoxCustomerNoVat.Checked;
            comboBoxCustomerPrice.Text = CustomerTemplateForm.comboBoxCustomerPrice.Text;
            checkBoxCustomerBillSameAddress.Checked = CustomerTemplateForm.checkBoxCustomerBillSameAddress.Checked;
            checkBoxCustomerBillScheme.Checked = CustomerTemplateForm.checkBoxCustomerBillScheme.Checked;
            comboBoxCustomerBillIntervall.Text = CustomerTemplateForm.comboBoxCustomerBillIntervall.Text;
            // The interval's Enabled state is copied together with its text, and only then is
            // ValidateCustomerBillIntervall called, so it sees both new values.
            comboBoxCustomerBillIntervall.Enabled = CustomerTemplateForm.comboBoxCustomerBillIntervall.Enabled;
            ValidateCustomerBillIntervall();
            checkBoxCustomerFee.Checked = CustomerTemplateForm.checkBoxCustomerFee.Checked;
            comboBoxCustomerFee.Text = CustomerTemplateForm.comboBoxCustomerFee.Text;
            checkBoxCustomerBillFee.Checked = CustomerTemplateForm.checkBoxCustomerBillFee.Checked;
            comboBoxCustomerBillFee.Text = CustomerTemplateForm.comboBoxCustomerBillFee.Text;
            checkBoxCustomerLateFee.Checked = CustomerTemplateForm.checkBoxCustomerLateFee.Checked;
            comboBoxCustomerLateFee.Text = CustomerTemplateForm.comboBoxCustomerLateFee.Text;
            checkBoxCustomerIgnore.Checked = CustomerTemplateForm.checkBoxCustomerIgnore.Checked;
            checkBoxBillRemindIgnore.Checked = CustomerTemplateForm.checkBoxBillRemindIgnore.Checked;
            checkBoxPrintIgnore.Checked = CustomerTemplateForm.checkBoxPrintIgnore.Checked;
            checkBoxPrintFileIgnore.Checked = CustomerTemplateForm.checkBoxPrintFileIgnore.Checked;
            comboBoxCustomerCampaign.Text = CustomerTemplateForm.comboBoxCustomerCampaign.Text;
            comboBoxCustomerInterest.Text = CustomerTemplateForm.comboBoxCustomerInterest.Text;

            CustomerTemplateForm.CloseForm();

            // Runs on the terms text that was just copied from the template. Its return value is
            // not used here.
            GetDaysFromTermText(comboBoxCustomerTerms.Text);

            // Both tab levels are switched so the customer page is in view once the values are
            // filled.
            tabControlMain.SelectedTab = tabPageMainCustomer;
            tabControlCustomer.SelectedTab = tabPageCustomer;

            ProcessStop();
        }

        /// <summary>
        /// Every EnabledChanged guard follows one pattern. When code enables the control, the
        /// handler turns it off again if the user lacks the right. That second change raises the
        /// event once more, the handler sets the control to false again, and since the value is
        /// unchanged no further event follows.
        /// </summary>
        private void buttonCustomerBillCreate_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveNew == UserAccess.None)
                buttonCustomerBillCreate.Enabled = false;
        }
        private void buttonCustomerBill_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillRead == UserAccess.None)
                buttonCustomerBill.Enabled = false;
        }
        private void buttonCustomerService_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderRead == UserAccess.None)
                buttonCustomerService.Enabled = false;
        }
        private void buttonCustomerDocument_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.DocumentRead == UserAccess.None)
                buttonCustomerDocument.Enabled = false;
        }
        private void buttonCustomerTemplate2_EnabledChanged(object sender, EventArgs e)
        {
        }

        private void buttonOrderServiceOffer_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OfferRead == UserAccess.None)
                buttonOrderServiceOffer.Enabled = false;
        }
        private void buttonOrderAgreementOffer_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OfferRead == UserAccess.None)
                buttonOrderAgreementOffer.Enabled = false;
        }

        private void buttonOfferBill_EnabledChanged(object sender, EventArgs e)
        {
            // Creating a bill from an offer needs Full change rights, which is stricter than the
            // note and comment buttons below, where any access other than None is enough.
            if (loggedInUser.OfferSaveChanges != UserAccess.Full)
                buttonOfferBill.Enabled = false;
        }

        private void buttonOfferNote_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OfferSaveChanges == UserAccess.None)
                buttonOfferNote.Enabled = false;
        }

        private void buttonOfferComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OfferSaveChanges == UserAccess.None)
                buttonOfferComment.Enabled = false;
        }

        private void ToolStripMenuItemCustomerTemplate_Click(object sender, EventArgs e)
        {
            OpenCustomerTemplateForm();
        }
        /// <summary>
        /// Always opens the template form in creation mode and sets currentAction, whatever the
        /// template table holds.
        /// </summary>
        private void OpenCustomerTemplateForm()
        {
            currentAction = Action.CustomerTemplate;
            CustomerTemplateForm.SetForm(true);
            MakeFormVisible(CustomerTemplateForm);
        }
        private void buttonOrderServiceBill_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillRead == UserAccess.None)
                buttonOrderServiceBill.Enabled = false;
        }
        private void buttonOrderFeeBill_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillRead == UserAccess.None)
                buttonOrderFeeBill.Enabled = false;
        }

        /// <summary>
        /// A date picker stays enabled if the user has Full change rights or any new-order right
        /// other than None. It is turned off only when both tests fail, for example change access
        /// below Full together with no new-order access.
        /// </summary>
        private void dateTimePickerOrderAgreementOrderDate_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.OrderSaveChanges != UserAccess.Full && loggedInUsers.OrderSaveNew == UserAccess.None)
                dateTimePickerOrderAgreementOrderDate.Enabled = false;
        }
        private void dateTimePickerOrderAgreementBillStartDate_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.OrderSaveChanges != UserAccess.Full && loggedInUsers.OrderSaveNew == UserAccess.None)
                dateTimePickerOrderAgreementBillStartDate.Enabled = false;
        }
        private void dateTimePickerOrderAgreementStartDate_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.OrderSaveChanges != UserAccess.Full && loggedInUsers.OrderSaveNew == UserAccess.None)
                dateTimePickerOrderAgreementStartDate.Enabled = false;
        }

        private void comboBoxAgreementCurrency_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            // The currency box is turned off only when both the change right and the new right for
            // documents are None. Either right alone keeps it usable.
            if (loggedInUsers.DocumentSaveChanges == UserAccess.None && loggedInUsers.DocumentSaveNew == UserAccess.None)
                comboBoxAgreementCurrency.Enabled = false;
        }
        private void comboBoxCancelConfirmCurrency_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.DocumentSaveChanges == UserAccess.None && loggedInUsers.DocumentSaveNew == UserAccess.None)
                comboBoxCancelConfirmCurrency.Enabled = false;
        }

        private void dateTimePickerPaymentDate_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.PaymentSaveChanges == UserAccess.None && loggedInUsers.PaymentSaveNew == UserAccess.None)
                dateTimePickerPaymentDate.Enabled = false;
        }
        private void comboBoxPaymentCurrency_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.PaymentSaveChanges == UserAccess.None && loggedInUsers.PaymentSaveNew == UserAccess.None)
                comboBoxPaymentCurrency.Enabled = false;
        }
        private void checkBoxPaymentDoNotAccount_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.PaymentSaveChanges == UserAccess.None && loggedInUsers.PaymentSaveNew == UserAccess.None)
                checkBoxPaymentDoNotAccount.Enabled = false;
        }
        private void buttonTicketReferenceChange_EnabledChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.TicketSaveChanges == UserAccess.None && loggedInUsers.TicketSaveNew == UserAccess.None)
                buttonTicketReferenceChange.Enabled = false;
        }
        /// <summary>
        /// Whether the go-to button stays on depends on the reference type shown. Each group of
        /// standard type names maps to its own read right. An empty type, or a type that matches
        /// none of the names, leaves the button as it is.
        /// </summary>
        private void buttonTicketReferenceGoTo_EnabledChanged(object sender, EventArgs e)
        {
            if (textBoxTicketReferenceType.Text != "")
            {
                if (textBoxTicketReferenceType.Text == strStandard_Ticket && loggedInUser.TicketRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
                else if ((textBoxTicketReferenceType.Text == strStandard_Bill || textBoxTicketReferenceType.Text == strStandard_BillRemind || textBoxTicketReferenceType.Text == strStandard_CreditBill) &&
                    loggedInUser.BillRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
                else if (textBoxTicketReferenceType.Text == strStandard_Customer && loggedInUser.CustomerRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
                else if ((textBoxTicketReferenceType.Text == strStandard_OrderService || textBoxTicketReferenceType.Text == strStandard_OrderAgreement ||
                    textBoxTicketReferenceType.Text == strStandard_OrderFee) && loggedInUser.OrderRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
                else if (textBoxTicketReferenceType.Text == strStandard_Offer && loggedInUser.OfferRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
                else if (textBoxTicketReferenceType.Text == strStandard_Payment && loggedInUser.PaymentRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
                else if ((textBoxTicketReferenceType.Text == strStandard_DocumentAgreement || textBoxTicketReferenceType.Text == strStandard_DocumentCustomer ||
                    textBoxTicketReferenceType.Text == strStandard_DocumentCancel) && loggedInUser.DocumentRead == UserAccess.None)
                    buttonTicketReferenceGoTo.Enabled = false;
            }
        }
        private void textBoxPaymentAmount_EnabledChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The same guard idea as the EnabledChanged handlers, applied to ReadOnly. Whenever code
        /// makes the amount editable, it is made read-only again unless the user has a change or
        /// new right for payments.
        /// </summary>
        private void textBoxPaymentAmount_ReadOnlyChanged(object sender, EventArgs e)
        {
            Users2 loggedInUsers = loggedInUser;
            if (loggedInUsers.PaymentSaveChanges == UserAccess.None && loggedInUsers.PaymentSaveNew == UserAccess.None)
                textBoxPaymentAmount.ReadOnly = true;
        }

        private void listViewMainTicket_MouseDown(object sender, MouseEventArgs e)
        {
            // The ticket list is recorded as the current list view first, so the context menu and
            // tooltip that follow act on this list.
            currentListView = SelectedListView.MainTicket;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                // The mouse position is relative to the list view, so PointToScreen converts it
                // into the screen coordinates the context menu is placed at.
                Point location = e.Location;
                Point position = listViewMainTicket.PointToScreen(location);
                ShowContextMenu(listViewMainTicket, position, true);
            }
            else
                MAIN_SetListViewToolTip(toolTipListView, listViewMainTicket);
        }

        private void dateTimePickerMainTicketFollowUp_ValueChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            // The follow-up change counts only while the picker has focus, which is the case for
            // the user's own edits. Values set by code while the picker lacks focus do not mark
            // the checkbox or the ticket as changed.
            if (dateTimePickerMainTicketFollowUp.Focused == isTrue)
            {
                ValidateCheckBoxChange(checkBoxMainTicketFollowUp);

                MainTicketTextBoxChanged();
            }
        }

        private void buttonOrderAgreementCopy_Click(object sender, EventArgs e)
        {
            // Users without new-order rights get no effect at all from the copy button.
            if (loggedInUser.OrderSaveNew != UserAccess.None)
            {
                // Clearing the current ID and the order number leaves every other field of the
                // shown order on the form, so the copy has the old values but no identity. The
                // date is reset to now and the Add button is enabled.
                currentOrderAgreement = "";

                textBoxOrderAgreementOrderNumber.Text = "";

                DateTime theTime = DateTime.Now;
                dateTimePickerOrderAgreementOrderDate.Value = theTime;

                OrderAgreementSaved();

                // The note button is refreshed after the ID is cleared, so it reflects an order
                // with no ID.
                UpdateNoteButton("OrderAgreement", currentOrderAgreement, buttonOrderAgreementNote);

                buttonOrderAgreementAdd.Enabled = true;
            }
        }

        private void buttonOrderServiceCopy_Click(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveNew != UserAccess.None)
            {
                currentOrderService = "";

                textBoxOrderServiceOrderNumber.Text = "";

                // A copied service order also starts as not billed, unlike the agreement copy
                // above.
                checkBoxOrderServiceBilled.Checked = false;

                DateTime theTime = DateTime.Now;
                dateTimePickerOrderServiceOrderDate.Value = theTime;

                OrderServiceSaved();

                UpdateNoteButton("OrderService", currentOrderService, buttonOrderServiceNote);

                buttonOrderServiceAdd.Enabled = true;
            }
        }

        private void buttonBillOCR_Click(object sender, EventArgs e)
        {
            String messageText;
            // CreateOCRForBill returns an empty string for every failure, including no bill
            // selected, a missing bill row, a database error and three failed attempts.
            String returnValue = CreateOCRForBill(currentBill);
            if (returnValue != "")
            {
                textBoxBillCustomerOCR.Text = returnValue;
            }
            else
            {
                if (selectedLanguage == "en")
                    messageText = "Unable to create an OCR number. See error log for more information.";
                else if (selectedLanguage == "no")
                    messageText = "Kan ikke opprette et OCR-nummer. Se feillogg for mer informasjon.";
                else if (selectedLanguage == "de")
                    messageText = "Kunne ikke oprette et OCR-nummer. Se fejllogg for mere information.";
                else if (selectedLanguage == "fi")
                    messageText = "OCR-numeroa ei voitu luoda. Katso lisätietoja virheilmoituksesta.";
                else
                    messageText = "Det gick inte att skapa ett OCR nummer. Se fel-logg för mer information.";

                // The same language fallback as the template prompt applies here.
                MessageBox.Show(messageText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Reads the bill's customer, bill number and currency, and then asks XCreateOCR for an OCR
        /// number, trying up to three times.
        /// </summary>
        private String CreateOCRForBill(String billID)
        {
            // An empty ID returns at once, before any connection is made.
            if (billID == "")
                return "";

            SqlConnection dataConnection = new SqlConnection();
            SqlDataReader dataReader;
            SqlCommand cmd;

            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string customerID = "";
            string returnString = "";
            string currency = "";
            string billNumber = "";
            {
                try
                {
                    cmd = new SqlCommand();

                    cmd.Connection = sqlConnection1;
                    cmd.CommandType = CommandType.Text;
                    string sSql = "";

                    sSql = "SELECT  Bill.CustomerID, Bill.BillNumber, Bill.Currency FROM Bill WHERE Bill.BillID = @BillID";
                    // As in the other queries, the format text has no slot, so Name is not
                    // inserted. The bill ID is passed as a parameter.
                    cmd.CommandText = string.Format(sSql, Name);
                    cmd.Parameters.AddWithValue("@BillID", billID);
                    sqlConnection1.Open();
                    dataReader = cmd.ExecuteReader();

                    // When no row matches, the return inside the try still runs the finally, so
                    // the connection is closed before the empty string is returned.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        customerID = dataReader["CustomerID"].ToString();
                        billNumber = dataReader["BillNumber"].ToString();
                        currency = dataReader["Currency"].ToString();
                    }
                    else
                        return "";
                }

                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return "";
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Trace: a failed call sleeps 300 ms and sets the count to 1, the second failure
                // brings it to 2, and the third to 3, which ends the loop. That makes three calls
                // and up to 900 ms of blocking on the calling thread. The last failed attempt also
                // sleeps.
                Int16 numberOfTries = 0;
                do
                {
                    returnString = XCreateOCR(billNumber, currency, customerID);

                    // The first non-empty result ends the retries and is returned.
                    if (returnString != "")
                        break;

                    System.Threading.Thread.Sleep(300);
                    numberOfTries++;
                }
                while (numberOfTries < 3);

                return returnString;
            }
        }

        private void buttonOrderServiceCopy_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveNew == UserAccess.None)
                buttonOrderServiceCopy.Enabled = false;
        }

        private void buttonOrderAgreementCopy_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveNew == UserAccess.None)
                buttonOrderAgreementCopy.Enabled = false;
        }

        private void buttonBillOCR_EnabledChanged(object sender, EventArgs e)
        {
            // Creating an OCR number changes a bill, so the button needs Full bill change rights,
            // not just access other than None.
            if (loggedInUser.BillSaveChanges != UserAccess.Full)
                buttonBillOCR.Enabled = false;
        }

        private void toolStripMenuItemTermDelivery_Click(object sender, EventArgs e)
        {
            // The shared standard-list form is reused for several lists, and the string passed to
            // UpdateForm chooses which list it shows.
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("TermDelivery");
            MakeFormVisible(StandardListForm);
        }

        private void comboBoxTemplateServiceAccountPrice_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            // Both the combo box and its label are marked as changed, and then the service
            // template is flagged as modified, but only for focused edits.
            if (comboBoxTemplateServiceAccountPrice.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxTemplateServiceAccountPrice);
                ValidateLabelChange(labelTemplateServiceAccountPrice);

                TemplateServiceTextBoxChanged();
            }
        }

        private void comboBoxTemplateServiceAccountVat_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            if (comboBoxTemplateServiceAccountVat.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxTemplateServiceAccountVat);
                ValidateLabelChange(labelTemplateServiceAccountVat);

                TemplateServiceTextBoxChanged();
            }
        }

        private void comboBoxTemplateAgreementAccountPrice_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            if (comboBoxTemplateAgreementAccountPrice.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxTemplateAgreementAccountPrice);
                ValidateLabelChange(labelTemplateAgreementAccountPrice);

                TemplateAgreementTextBoxChanged();
            }
        }

        private void comboBoxTemplateAgreementAccountVat_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            if (comboBoxTemplateAgreementAccountVat.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxTemplateAgreementAccountVat);
                ValidateLabelChange(labelTemplateAgreementAccountVat);

                TemplateAgreementTextBoxChanged();
            }
        }

        private void comboBoxTemplateFeeAccountPrice_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            if (comboBoxTemplateFeeAccountPrice.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxTemplateFeeAccountPrice);
                ValidateLabelChange(labelTemplateFeeAccountPrice);

                TemplateFeeTextBoxChanged();
            }
        }

        private void comboBoxTemplateFeeAccountVat_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            if (comboBoxTemplateFeeAccountVat.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxTemplateFeeAccountVat);
                ValidateLabelChange(labelTemplateFeeAccountVat);

                TemplateFeeTextBoxChanged();
            }
        }

        /// <summary>
        /// Unlike the focus-guarded handlers, this one runs on every text change, including text
        /// set by code such as the template copy above, and marks the customer as changed each
        /// time.
        /// </summary>
        private void comboBoxCustomerDeliveryTerms_TextChanged(object sender, EventArgs e)
        {

            ValidateComboBoxChange(comboBoxCustomerDeliveryTerms);

            CustomerTextBoxChanged();
        }

        /// <summary>
        /// The offer and bill term handlers likewise have no focus guard, so loading a record into
        /// these boxes also counts as a change.
        /// </summary>
        private void comboBoxOfferTerms_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxOfferTerms);

            OfferTextBoxChanged();
        }

        private void comboBoxOfferDeliveryTerms_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxOfferDeliveryTerms);

            OfferTextBoxChanged();
        }

        private void comboBoxBillTerms_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxBillTerms);

            BillTextBoxChanged();
        }

        private void comboBoxBillDeliveryTerms_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxBillDeliveryTerms);

            BillTextBoxChanged();
        }

        private void ToolStripMenuItemServerSelect_EnabledChanged(object sender, EventArgs e)
        {
            // Only licenseType 33 or 55 lets the server-select item stay enabled. Any other value
            // turns it back off whenever it is enabled.
            switch (licenseType)
            {
                case 33:
                    break;
                case 55:
                    break;
                default:
                    ToolStripMenuItemServerSelect.Enabled = false;
                    break;
            }
        }

        private void tabPageOffer_Click(object sender, EventArgs e)
        {

        }

        private void toolStripMenuItemDeliveryMethod_Click(object sender, EventArgs e)
        {
            currentAction = Action.StandardList;
            StandardListForm.UpdateForm("DeliveryMethod");
            MakeFormVisible(StandardListForm);
        }

        private void comboBoxOfferDelivery_TextChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            if (comboBoxOfferDelivery.Focused == isTrue)
            {
                ValidateComboBoxChange(comboBoxOfferDelivery);

                OfferTextBoxChanged();
            }
        }

        private void dateTimePickerOfferDeliveryDate_ValueChanged(object sender, EventArgs e)
        {
            bool isTrue = true;

            // MinDate is reset to the offer date on every value change, whether from the user or
            // from code and before the focus check, so a delivery date earlier than the offer date
            // cannot be picked. AddDays(0) gives the same date.
            dateTimePickerOfferDeliveryDate.MinDate = dateTimePickerOfferDate.Value.AddDays(0);
            if (dateTimePickerOfferDeliveryDate.Focused == isTrue)
            {
                ValidateLabelChange(labelOfferDeliveryDate);

                OfferTextBoxChanged();
            }
        }

        private void buttonOfferBill2_Click(object sender, EventArgs e)
        {
            // With no current offer nothing happens. Otherwise the bill ID linked to the offer is
            // looked up and that bill is loaded.
            if (currentOffer != "")
            {
                ProcessStart();

                LoadSelectedBill("Bill.BillID = '" + GetBillIDForOffer(currentOffer) + "'");

                // The tab switch comes after ProcessStop, so the bill page is shown only once
                // loading has finished.
                ProcessStop();

                tabControlMain.SelectedTab = tabPageMainBill;
                tabControlBill.SelectedTab = tabPageBill;
            }
        }

        // A billed service or fee order shows the bill that its post stands on, as the offer's bill button does.
        private void buttonOrderServiceBill_Click(object sender, EventArgs e)
        {
            ShowBillForOrder("ServicePost", "OrderServiceID", currentOrderService);
        }

        private void buttonOrderFeeBill_Click(object sender, EventArgs e)
        {
            ShowBillForOrder("FeePost", "OrderFeeID", currentOrderFee);
        }

        /// <summary>
        /// postTable and orderColumn go into the SQL text as they are, so callers must pass real
        /// table and column names. The order ID goes through a parameter. Only the first active
        /// post's BillID is used.
        /// </summary>
        private void ShowBillForOrder(string postTable, string orderColumn, string orderID)
        {
            // A missing order ID returns before ProcessStart, so no process state is left running.
            if (string.IsNullOrEmpty(orderID))
            {
                return;
            }
            string billID = "";
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand sqlCommand = new SqlCommand("SELECT BillID FROM " + postTable + " WHERE Active = 'True' AND " + orderColumn + " = @OrderID", sqlConnection);
                sqlCommand.Parameters.AddWithValue("@OrderID", orderID);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.Read())
                {
                    billID = sqlDataReader["BillID"].ToString();
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // The finally still runs, closing the connection and calling ProcessStop, and the
                // tabs are not switched.
                return;
            }
            finally
            {
                sqlConnection.Close();
                ProcessStop();
            }
            // If no active post matched, billID is still empty and the condition becomes
            // "Bill.BillID = ''". It is loaded all the same, and the bill tab is shown.
            LoadSelectedBill("Bill.BillID = '" + billID + "'");
            tabControlMain.SelectedTab = tabPageMainBill;
            tabControlBill.SelectedTab = tabPageBill;
        }

        private void buttonBillOffer_Click(object sender, EventArgs e)
        {
            // Finds the offer a bill was made from and opens it. Both an empty OfferID and "-1"
            // count as no linked offer.
            if (currentBill != "")
            {
                string result = "";

                SqlConnection dataConnection = new SqlConnection();
                SqlDataReader dataReader;
                SqlCommand cmd;

                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                {
                    try
                    {
                        cmd = new SqlCommand();

                        cmd.Connection = sqlConnection1;
                        cmd.CommandType = CommandType.Text;
                        string sSql = "";

                        sSql = "SELECT OfferID FROM Bill WHERE BillID = @BillID";
                        cmd.CommandText = string.Format(sSql, Name);
                        cmd.Parameters.AddWithValue("@BillID", currentBill);
                        sqlConnection1.Open();
                        dataReader = cmd.ExecuteReader();

                        if (dataReader.HasRows)
                        {
                            dataReader.Read();
                            result = dataReader["OfferID"].ToString();
                        }
                        else
                            MessageBox.Show("Could not find the selected BillID", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }

                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        // The return skips the ProcessStop further down, so it is called here. The
                        // finally still closes the connection.
                        ProcessStop();
                        return;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                    // The offer is loaded only after the connection has been closed in the
                    // finally.
                    if (result != "" && result != "-1")
                    {
                        LoadSelectedOffer("Offer.OfferID = '" + result + "'");
                        tabControlMain.SelectedTab = tabPageOffer;
                    }
                    ProcessStop();
                }
            }
        }

        private void buttonBillOffer_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OfferRead == UserAccess.None)
                buttonBillOffer.Enabled = false;
        }
        private void buttonOfferBill2_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillRead == UserAccess.None)
                buttonOfferBill2.Enabled = false;
        }

        /// <summary>
        /// Each call creates a new worker and wires its handlers, so the field refers only to the
        /// newest worker. Any exception from starting it is ignored, and the date check then does
        /// not run.
        /// </summary>
        private void CheckGlobalDate()
        {
            backgroundWorkerCheckDates = new BackgroundWorker();
            backgroundWorkerCheckDates.DoWork += backgroundWorkerCheckDates_DoWork;
            backgroundWorkerCheckDates.RunWorkerCompleted += backgroundWorkerCheckDates_RunWorkerCompleted;

            try
            {
                // RunWorkerAsync runs the DoWork handler off the UI thread. RunWorkerCompleted is
                // raised when that work ends.
                backgroundWorkerCheckDates.RunWorkerAsync();
            }
            catch (Exception)
            {
            }
        }
    }
}
