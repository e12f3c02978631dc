/*
 * Event handlers for several tabs of the main form keep edited fields consistent, recompute
 * dependent dates, and refresh bill data from SQL. Order agreement dates are derived by adding a
 * month count to a start text. The customer address is mirrored into the billing address while the
 * same-address box is checked. The bill tab builds search filters and enables its buttons from the
 * loaded bill's state. Most change handlers only mark a field as changed when its control has
 * focus, so values set by code do not count as user edits. Enter handlers store the control's text
 * in the shared currentControlText, which later validation calls receive.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
[assembly: AssemblyVersion("1.0.8119.20181")]
namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        // TAB TEMPLATE AGREEMENT
        // TAB TEMPLATE AGREEMENT
        // TAB TEMPLATE AGREEMENT

        private void comboBoxTemplateAgreementCancelTime_Leave(object sender, EventArgs e)
        {
            // The agreement length sets the top of the allowed notice range: a length of "12"
            // allows 1 to 12, and a length that does not parse as a number falls back to 1, so
            // only 1 is allowed.
            long intMonths = 0;
            try
            {
                intMonths = Convert.ToInt64(comboBoxTemplateAgreementLength.Text);
            }
            catch (Exception)
            {
                intMonths = 1;
            }
            string strMessageText = "";
            // The message is chosen by selectedLanguage, and any code not listed falls through to
            // the last text. The month count is built into every variant so the user sees the
            // actual upper limit.
            if (selectedLanguage == "en")
            { strMessageText = "The notice period must be between 1 and " + intMonths + " (months)."; }
            else if (selectedLanguage == "no")
            { strMessageText = "Oppsigelseperiode må være mellom 1 og " + intMonths + " (måneder)."; }
            else if (selectedLanguage == "de")
            { strMessageText = "Opsigelseperiode skal være mellem 1 og " + intMonths + " (måneder)."; }
            else if (selectedLanguage == "fi")
            { strMessageText = "Ilmoitusajan on oltava 1 - " + intMonths + " (kuukautta)."; }
            else
            { strMessageText = "Uppsägningsperioden måste vara ett värde mellan 1 och " + intMonths + " (månader)."; }
            // The combo, the text stored on entering a control, the range 1..intMonths, a flag and
            // a title built from the same message are all handed to ValidateControlInt.
            ValidateControlInt(comboBoxTemplateAgreementCancelTime, currentControlText, 1, intMonths, true, GetMessageTitle(strMessageText), strMessageText);
        }

        // TAB ORDER AGREEMENT
        // TAB ORDER AGREEMENT
        // TAB ORDER AGREEMENT

        private void dateTimePickerOrderAgreementStartDate_ValueChanged(System.Object sender, System.EventArgs e)
        {
            bool boolTrue = true;

            // The focus test limits change marking to user edits. When the picker is set by code,
            // for example when a record is loaded, the label and the tab's changed state are left
            // alone.
            if (dateTimePickerOrderAgreementStartDate.Focused == boolTrue)
            {
                ValidateLabelChange(labelOrderAgreementStartDate);
                OrderAgreementTextBoxChanged();
            }
            // The text box and the derived dates are refreshed whether or not the picker has
            // focus, so a loaded start date also updates the end dates.
            DateTime tmpValue7 = dateTimePickerOrderAgreementStartDate.Value;
            textBoxOrderAgreementStart.Text = tmpValue7.ToShortDateString();
            RecalculateOrderAgreementDates();
        }

        private void dateTimePickerOrderAgreementOrderDate_ValueChanged(System.Object sender, System.EventArgs e)
        {
            bool boolTrue = true;
            // As with the start date, only a change made while the picker has focus marks the
            // order date as edited.
            if (dateTimePickerOrderAgreementOrderDate.Focused == boolTrue)
            {
                ValidateLabelChange(labelOrderAgreementOrderDate);
                OrderAgreementTextBoxChanged();
            }
        }

        private void dateTimePickerOrderAgreementOrderDate_Leave(object sender, EventArgs e)
        {
            // A future order date is pulled back to the current date and time when the picker
            // loses focus, so an order cannot be dated ahead of now.
            if (dateTimePickerOrderAgreementOrderDate.Value > System.DateTime.Now)
            {
                dateTimePickerOrderAgreementOrderDate.Value = System.DateTime.Now;
            }
        }

        private void dateTimePickerOrderAgreementStartDate_Leave(object sender, EventArgs e)
        {
        }

        private void textBoxOrderAgreementBillStart_TextChanged(System.Object sender, System.EventArgs e)
        {
            // The billing period label is only marked as changed while the current action is a
            // bill date change. The date recalculation runs for every text change.
            if (currentAction == Action.ChangeBillDate) { ValidateLabelChange(labelOrderAgreementBillPeriod); }
            RecalculateOrderAgreementDates();
        }

        /// <summary>
        /// Derives two end dates by adding months with AddMonths: the agreement end is the start
        /// text plus the length combo, and the billing end is the billing start plus the interval
        /// combo. Because AddMonths clamps the day, a start on the 31st plus one month ends on the
        /// last day of a shorter following month. Each half is computed independently, so a bad
        /// value in one half does not stop the other half.
        /// </summary>
        private void RecalculateOrderAgreementDates()
        {
            // Change end date depending on the selected form and the startdate
            try
            {
                // If the start text or the length does not convert, the exception is swallowed and
                // the end text keeps whatever it showed before.
                DateTime tmpValue8 = Convert.ToDateTime(textBoxOrderAgreementStart.Text);
                DateTime dateEndDate = tmpValue8.AddMonths(Convert.ToInt32(comboBoxOrderAgreementLength.Text));
                textBoxOrderAgreementEnd.Text = dateEndDate.ToShortDateString();
            }
            catch (Exception)
            {
            }

            // Change billing end depending on the form and billing start
            if (string.IsNullOrEmpty(textBoxOrderAgreementBillStart.Text)) { textBoxOrderAgreementBillEnd.Text = ""; }
            // An empty billing start clears the end first. The conversion below then throws on the
            // empty text, so the cleared value stays.
            try
            {
                DateTime dateBillingStart = Convert.ToDateTime(textBoxOrderAgreementBillStart.Text);
                // The interval combo is read as a whole number of months. For example, "3" added
                // to a start on the 15th gives the 15th three months later.
                DateTime dateBillingEnd = dateBillingStart.AddMonths(Convert.ToInt32(comboBoxOrderAgreementBillIntervall.Text));
                textBoxOrderAgreementBillEnd.Text = dateBillingEnd.ToShortDateString();
            }
            catch (Exception)
            {
            }
        }

        private void comboBoxOrderAgreementLength_Enter(System.Object sender, EventArgs e)
        {
            // Stores the text as it was on entering the combo, so later validation has the earlier
            // value to work with.
            currentControlText = comboBoxOrderAgreementLength.Text;
        }

        private void comboBoxOrderAgreementBillIntervall_Enter(object sender, System.EventArgs e)
        {
            // Same capture as for the length combo, so the billing interval's previous text is
            // also held in currentControlText.
            currentControlText = comboBoxOrderAgreementBillIntervall.Text;
        }

        // TAB CUSTOMER
        // TAB CUSTOMER
        // TAB CUSTOMER

        private void checkBoxCustomerBillSameAddress_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool boolTrue = true;

            // Only a user click, made while the box has focus, marks the checkbox and the customer
            // tab as changed. Checking it from code still applies the locking below.
            if (checkBoxCustomerBillSameAddress.Focused == boolTrue)
            {
                ValidateCheckBoxChange(checkBoxCustomerBillSameAddress);
                CustomerTextBoxChanged();
            }

            // Copies customer details to billing address
            if (checkBoxCustomerBillSameAddress.Checked == boolTrue)
            {
                // While the same-address box is checked, the billing fields are locked so they
                // cannot drift from the customer address. The text boxes become read-only and
                // leave the tab order. The city and country combos are disabled instead, which
                // also keeps them out of focus.
                textBoxCustomerBillName.ReadOnly = true;
                textBoxCustomerBillAddress1.ReadOnly = true;
                textBoxCustomerBillAddress2.ReadOnly = true;
                textBoxCustomerBillZipCode.ReadOnly = true;
                comboBoxCustomerBillCity.Enabled = false;
                comboBoxCustomerBillCountry.Enabled = false;
                textBoxCustomerBillName.TabStop = false;
                textBoxCustomerBillAddress1.TabStop = false;
                textBoxCustomerBillAddress2.TabStop = false;
                textBoxCustomerBillZipCode.TabStop = false;

                // Copy customer name unless the user has full access to save changes
                if (loggedInUser.CustomerSaveChanges != UserAccess.Full) { textBoxCustomerBillName.Text = comboBoxCustomerName.Text; }

                // The address lines, zip code, city and country are copied on every check. The
                // name is copied only under the access condition above.
                textBoxCustomerBillAddress1.Text = textBoxCustomerAddress1.Text;
                textBoxCustomerBillAddress2.Text = textBoxCustomerAddress2.Text;
                textBoxCustomerBillZipCode.Text = textBoxCustomerZipCode.Text;
                comboBoxCustomerBillCity.Text = comboBoxCustomerCity.Text;
                comboBoxCustomerBillCountry.Text = comboBoxCustomerCountry.Text;
                return;
            }
            else
            {
                // Unchecking unlocks the billing fields but keeps the values copied into them, so
                // the user edits from the customer's address.
                textBoxCustomerBillName.ReadOnly = false;
                textBoxCustomerBillAddress1.ReadOnly = false;
                textBoxCustomerBillAddress2.ReadOnly = false;
                textBoxCustomerBillZipCode.ReadOnly = false;
                comboBoxCustomerBillCity.Enabled = true;
                comboBoxCustomerBillCountry.Enabled = true;
                textBoxCustomerBillName.TabStop = true;
                textBoxCustomerBillAddress1.TabStop = true;
                textBoxCustomerBillAddress2.TabStop = true;
                textBoxCustomerBillZipCode.TabStop = true;
                return;
            }
        }

        private void textBoxCustomerAddress1_Leave(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // The text is passed through ProperSqlString before it is mirrored, so the billing
            // copy gets the converted text and not the raw input.
            textBoxCustomerAddress1.Text = ProperSqlString(textBoxCustomerAddress1.Text);

            // Copies to billing address if user has chosen Same As Customer
            if (checkBoxCustomerBillSameAddress.Checked == boolTrue)
            {
                textBoxCustomerBillAddress1.Text = textBoxCustomerAddress1.Text;
            }
        }

        private void textBoxCustomerAddress2_Leave(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // Same pattern as the first address line: convert the text, then mirror it while the
            // same-address box is checked.
            textBoxCustomerAddress2.Text = ProperSqlString(textBoxCustomerAddress2.Text);

            // Copies to billing address if user has chosen Same As Customer
            if (checkBoxCustomerBillSameAddress.Checked == boolTrue)
            {
                textBoxCustomerBillAddress2.Text = textBoxCustomerAddress2.Text;
            }
        }

        private void textBoxCustomerZipCode_Leave(object sender, System.EventArgs e)
        {
            bool boolTrue = true;
            // The converted zip code is what the city lookup and the billing copy below receive.
            textBoxCustomerZipCode.Text = ProperSqlString(textBoxCustomerZipCode.Text);

            // Updates city name, country, etc. if user changed zipcode
            if (textBoxCustomerZipCode.ForeColor == colorChangedText && customerSuggestCity == boolTrue)
            {
                // Change name of the city if we can find it from the zipcode
                string tmpCity = GetCityFromAddressInformation(textBoxCustomerZipCode.Text, comboBoxCustomerCountry.Text);
                // The city is replaced only when the lookup returned something and it differs
                // after upper-casing and trimming. For example, a lookup of " abc" against a box
                // holding "ABC " counts as the same city and changes nothing.
                if (tmpCity != "" && tmpCity.ToUpper().Trim() != comboBoxCustomerCity.Text.ToUpper().Trim())
                {
                    {
                        // The country is only suggested after a new city has been set, and the
                        // suggestion uses that new city name.
                        comboBoxCustomerCity.Text = tmpCity;
                        if (customerSuggestCountry == boolTrue)
                        {
                            // Change country if we need the country suggestion
                            SetCountryFromAddressInformation(comboBoxCustomerCountry, comboBoxCustomerCity.Text);
                        }
                    }
                }
            }

            // Copies to billing address if user has chosen Same As Customer
            if (checkBoxCustomerBillSameAddress.Checked == boolTrue)
            {
                // Mirroring runs after the suggestions, so the billing zip code, city and country
                // receive the values that were just filled in.
                textBoxCustomerBillZipCode.Text = textBoxCustomerZipCode.Text;
                comboBoxCustomerBillCity.Text = comboBoxCustomerCity.Text;
                comboBoxCustomerBillCountry.Text = comboBoxCustomerCountry.Text;
            }
        }



        private void textBoxCustomerBillZipCode_Leave(object sender, System.EventArgs e)
        {
            bool boolTrue = true;
            // The billing zip code gets its own city lookup, made against the billing country.
            // Nothing is copied back to the customer address.
            textBoxCustomerBillZipCode.Text = ProperSqlString(textBoxCustomerBillZipCode.Text);

            // The same gate as for the customer zip code applies: the field must show the changed
            // colour and city suggestion must be on.
            if (textBoxCustomerBillZipCode.ForeColor == colorChangedText && customerSuggestCity == boolTrue)
            {
                // Change name of the city if we can find it from the zipcode
                string tmpCity = GetCityFromAddressInformation(textBoxCustomerBillZipCode.Text, comboBoxCustomerBillCountry.Text);
                if (tmpCity != "" && tmpCity.ToUpper().Trim() != comboBoxCustomerBillCity.Text.ToUpper().Trim())
                {
                    {
                        comboBoxCustomerBillCity.Text = tmpCity;
                        if (customerSuggestCountry == boolTrue)
                        {
                            // Change country if we need the country suggestion
                            SetCountryFromAddressInformation(comboBoxCustomerBillCountry, comboBoxCustomerBillCity.Text);
                        }
                    }
                }
            }
        }

        private void comboBoxCustomerBillCountry_Leave(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // After conversion, a checked same-address box replaces whatever was typed here with
            // the customer's country. The combo's Enabled flag is also set to true.
            comboBoxCustomerBillCountry.Text = ProperSqlString(comboBoxCustomerBillCountry.Text);

            // Copies to billing address if user has chosen Same As Customer
            if (checkBoxCustomerBillSameAddress.Checked == boolTrue)
            {
                comboBoxCustomerBillCountry.Enabled = true;
                comboBoxCustomerBillCountry.Text = comboBoxCustomerCountry.Text;
            }
        }

        private void comboBoxCustomerCountry_Leave(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // Leaving the customer country copies the zip code and city along with the country, so
            // the billing address is brought in line as a whole.
            comboBoxCustomerCountry.Text = ProperSqlString(comboBoxCustomerCountry.Text);

            // Copies to billing address if user has chosen Same As Customer
            if (checkBoxCustomerBillSameAddress.Checked == boolTrue)
            {
                textBoxCustomerBillZipCode.Text = textBoxCustomerZipCode.Text;
                comboBoxCustomerBillCity.Text = comboBoxCustomerCity.Text;
                comboBoxCustomerBillCountry.Text = comboBoxCustomerCountry.Text;
            }
        }

        // TAB TEMPLATE SERVICE
        // TAB TEMPLATE SERVICE
        // TAB TEMPLATE SERVICE

        private void textBoxTemplateServiceDescription_TextChanged(System.Object sender, System.EventArgs e)
        {
            // The template service description is marked as changed and the tab's change handling
            // runs on every text change. There is no focus check, so text set by code is included.
            ValidateTextBoxChange(textBoxTemplateServiceDescription);
            TemplateServiceTextBoxChanged();
        }

        // TAB ORDER SERVICE
        // TAB ORDER SERVICE
        // TAB ORDER SERVICE

        private void textBoxOrderServiceDescription_TextChanged(object sender, EventArgs e)
        {
            // Like the other service fields, each handler marks its own control and then notifies
            // the order service tab. None of them check focus.
            ValidateTextBoxChange(textBoxOrderServiceDescription);
            OrderServiceTextBoxChanged();
        }

        private void textBoxOrderServiceOther_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxOrderServiceOther);
            OrderServiceTextBoxChanged();
        }

        private void comboBoxOrderAgreementOurReference_TextChanged(object sender, EventArgs e)
        {
            // The our-reference combo on the order agreement tab notifies the agreement tab rather
            // than the service tab.
            ValidateComboBoxChange(comboBoxOrderAgreementOurReference);
            OrderAgreementTextBoxChanged();
        }

        private void comboBoxOrderServiceOurReference_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxOrderServiceOurReference);
            OrderServiceTextBoxChanged();
        }

        private void checkBoxOrderServiceTerminated_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the terminated flag counts as an order service edit in the same way as a
            // text change.
            ValidateCheckBoxChange(checkBoxOrderServiceTerminated);
            OrderServiceTextBoxChanged();
        }

        private void checkBoxOrderServiceBilled_CheckedChanged(object sender, EventArgs e)
        {
            // Toggling the billed flag counts as an order service edit in the same way as a text
            // change.
            ValidateCheckBoxChange(checkBoxOrderServiceBilled);
            OrderServiceTextBoxChanged();
        }

        private void checkBoxCustomerBillScheme_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            bool boolTrue = true;

            // During a user click the interval is validated before its Enabled state is updated
            // below. When the box is being checked, the combo is still disabled at that moment, so
            // an empty interval is cleared here and then filled with "12" further down.
            if (checkBoxCustomerBillScheme.Focused == boolTrue)
            {
                ValidateCheckBoxChange(checkBoxCustomerBillScheme);
                CustomerTextBoxChanged();
                ValidateCustomerBillIntervall();
            }

            // The enabled state follows the checkbox whether or not the click came from the user.
            // Disabling the box keeps the interval text rather than clearing it.
            if (checkBoxCustomerBillScheme.Checked == false)
            {
                comboBoxCustomerBillIntervall.Enabled = false;
                dateTimePickerCustomerBillDate.Enabled = false;
                return;
            }
            else
            {
                comboBoxCustomerBillIntervall.Enabled = true;
                dateTimePickerCustomerBillDate.Enabled = true;
                // Turning the scheme on with no interval defaults the interval to 12.
                if (string.IsNullOrEmpty(comboBoxCustomerBillIntervall.Text))
                    comboBoxCustomerBillIntervall.Text = "12";
                return;
            }
        }

        private void comboBoxCustomerBillIntervall_TextChanged(object sender, EventArgs e)
        {
            // Any interval text change, including a change set by code, marks the combo and the
            // customer tab as changed.
            ValidateComboBoxChange(comboBoxCustomerBillIntervall);
            CustomerTextBoxChanged();
        }

        private void dateTimePickerCustomerBillDate_ValueChanged(object sender, EventArgs e)
        {
            // A new billing date counts as a customer edit even without focus.
            CustomerTextBoxChanged();
        }

        /// <summary>
        /// Either keeps the interval as a number normalised through GetIntFromString, or clears it.
        /// It keeps the value when the combo is enabled and the scheme is checked, or when the text
        /// is anything other than empty or "0". For example, with the scheme off, "6" is still
        /// normalised and kept, while "0" becomes empty.
        /// </summary>
        private void ValidateCustomerBillIntervall()
        {
            if ((comboBoxCustomerBillIntervall.Enabled == true && checkBoxCustomerBillScheme.Checked == true) || ((comboBoxCustomerBillIntervall.Text.Trim() != "" && comboBoxCustomerBillIntervall.Text.Trim() != "0")))
            {
                // GetIntFromString is passed false, 999 and 1 along with the current text, and its
                // result replaces the text.
                comboBoxCustomerBillIntervall.Text = GetIntFromString(comboBoxCustomerBillIntervall.Text, false, 999, 1);
            }
            else
            {
                comboBoxCustomerBillIntervall.Text = "";
            }
        }

        private void comboBoxCustomerBillIntervall_Leave(object sender, EventArgs e)
        {
            ValidateCustomerBillIntervall();
        }

        // TAB BILL
        // TAB BILL
        // TAB BILL

        private void listViewAgreementPost_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void listViewAgreementPost_ItemActivate(object sender, EventArgs e)
        {
            // Opening a bill post is wrapped between ProcessStart and ProcessStop around the
            // lookup and tab switch.
            ProcessStart();
            SelectOrderAgreementFromBill(listViewAgreementPost);
            ProcessStop();
        }

        /// <summary>
        /// Finds the first selected item whose second column holds one of the three order type
        /// labels. It loads that order by its item text and switches to the matching tab. The first
        /// match returns, so any further selected items are ignored. Selected items with another
        /// type label are skipped. Nothing happens when the list is empty or nothing matches.
        /// </summary>
        private void SelectOrderAgreementFromBill(ListView listView)
        {
            bool boolTrue = true; int i = 0;
            if (0 < listView.Items.Count) // Check for more than 0 items
            {
                for (i = 0; i < listView.Items.Count; i++) // Loop until we have finished checking the items
                {
                    if (listView.Items[i].Selected == boolTrue)
                    {
                        // The type label sits in the second column, so every item must have at
                        // least two subitems.
                        if (listView.Items[i].SubItems[1].Text == strStandard_OrderAgreement)
                        {
                            // Get Order Agreement and show card
                            LoadSelectedOrderAgreement("OrderAgreement.OrderNumber = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                            tabControlOrder.SelectedTab = tabPageOrderAgreement;
                            tabControlMain.SelectedTab = tabPageOrder;
                            return;
                        }
                        else if (listView.Items[i].SubItems[1].Text == strStandard_OrderService)
                        {
                            // Get Order Service and show card
                            LoadSelectedOrderService("OrderService.OrderNumber = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                            tabControlOrder.SelectedTab = tabPageOrderService;
                            tabControlMain.SelectedTab = tabPageOrder;
                            return;
                        }
                        else if (listView.Items[i].SubItems[1].Text == strStandard_OrderFee)
                        {
                            // Get Order Fee and show card
                            LoadSelectedOrderFee("OrderFee.OrderNumber = '" + listView.Items[i].Text.Replace("'", "''") + "'");
                            tabControlOrder.SelectedTab = tabPageOrderFee;
                            tabControlMain.SelectedTab = tabPageOrder;
                            return;
                        }
                    }
                }
            }
        }

        private void buttonBillLoadCustomer_Click(object sender, EventArgs e)
        {
            // Loads the bill's customer by the customer number shown on the bill, with quotes
            // doubled, and then brings the customer tab to the front.
            LoadSelectedCustomer("Customer.CustomerNumber = '" + textBoxBillCustomerNumber.Text.Replace("'", "''") + "'");
            tabControlMain.SelectedTab = tabPageMainCustomer;
            tabControlCustomer.SelectedTab = tabPageCustomer;
        }

        private void buttonCustomerBill_Click(object sender, EventArgs e)
        {
            // The three bill lists are filtered to the currently loaded customer before the bill
            // tab is shown.
            BillListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            BillRemindListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            CreditBillListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            tabControlMain.SelectedTab = tabPageMainBill;
        }

        // The loaded customer is listed in the bill form, which then bills that customer only.
        private void buttonCustomerBillCreate_Click(object sender, EventArgs e)
        {
            // The bill form is made visible and the action is set to Bill before the customer row
            // is added to the form's list.
            MakeFormVisible(BillForm);
            currentAction = Form1.Action.Bill;
            BillForm.CustomerAddItem(BillForm.listViewBill, comboBoxCustomerNumber.Text, comboBoxCustomerName.Text);
        }

        // A new ticket for the loaded customer: the ticket tab, cleared.
        private void buttonCustomerTicketNew_Click(object sender, EventArgs e)
        {
            // The ticket fields are cleared first, so the ticket tab opens empty.
            TicketClear();
            tabControlMain.SelectedTab = tabPageTicket;
        }

        private void buttonCustomerService_Click(object sender, EventArgs e)
        {
            // The service, agreement and fee lists are all narrowed to the loaded customer before
            // the order tab is shown.
            OrderServiceListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            OrderAgreementListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            OrderFeeListUpdate(" AND Customer.CustomerID = '" + currentCustomer + "'");
            tabControlMain.SelectedTab = tabPageOrder;
        }

        private void buttonBillSearch_Click(object sender, System.EventArgs e)
        {
            bool boolTrue = true;
            // Each active filter adds a fragment that starts with " AND ", and the combined string
            // is handed to BillListUpdate. An empty string adds no filter.
            string strWhere = "";

            // Create search string to database command
            if (checkBoxBillSearchDate.Checked == boolTrue) { strWhere = strWhere + " AND Bill.BillDate >= '" + ConvertToSqlDate(dateTimePickerBillDateFrom.Value) + "' AND Bill.BillDate <= '" + ConvertToSqlDate(dateTimePickerBillDateTo.Value) + "'"; }
            // The finalised filter is only added when exactly one of the two boxes is checked.
            // Both checked or both clear means bills of either state are shown.
            if (checkBoxBillSearchFinalised.Checked == boolTrue && checkBoxBillSearchNotFinalised.Checked == false) { strWhere = strWhere + " AND Bill.Billed = 'True'"; }
            else if (checkBoxBillSearchFinalised.Checked == false && checkBoxBillSearchNotFinalised.Checked == boolTrue) { strWhere = strWhere + " AND Bill.Billed = 'False'"; }
            // If both paid and not paid are checked, only the paid condition is added because it
            // is tested first. Terminated and not terminated work the same way.
            if (checkBoxBillSearchPaid.Checked == boolTrue) { strWhere = strWhere + " AND Bill.Paid = 'True'"; }
            else if (checkBoxBillSearchNotPaid.Checked == boolTrue) { strWhere = strWhere + " AND Bill.Paid = 'False'"; }
            if (checkBoxBillSearchDue.Checked == boolTrue)
            {
                DateTime dateToday = System.DateTime.Now;
                // A due bill is one that is unpaid with a due date earlier than the moment of the
                // search.
                strWhere = strWhere + " AND Bill.DueDate < '" + ConvertToSqlDate(dateToday) + "' AND Bill.Paid = 'False'";
            }
            if (checkBoxBillSearchTerminated.Checked == boolTrue) { strWhere = strWhere + " AND Bill.Terminated = 'True'"; }
            else if (checkBoxBillSearchNotTerminated.Checked == boolTrue) { strWhere = strWhere + " AND Bill.Terminated = 'False'"; }
            if (checkBoxBillSearchCollect.Checked == boolTrue) { strWhere = strWhere + " AND Bill.Collect = 'True'"; }

            BillListUpdate(strWhere);
            return;
        }

        private void textBoxBillCustomerBillNumber_TextChanged(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // Only typing while the box has focus marks the bill number as changed. The value set
            // when a bill is loaded or cleared does not count.
            if (textBoxBillCustomerBillNumber.Focused == boolTrue)
            {
                ValidateTextBoxChange(textBoxBillCustomerBillNumber);
                BillTextBoxChanged();
            }
        }

        private void buttonBillClear_Click(object sender, EventArgs e)
        {
            BillClear();
        }

        /// <summary>
        /// Resets the bill tab to the state with no bill loaded. It empties the post list and
        /// fields, sets both dates to now, disables the editing controls and restores the default
        /// button captions. It finishes by calling BillSaved.
        /// </summary>
        private void BillClear()
        {
            // currentBill is cleared before UpdateNoteButton and BillSaved run, so both see that
            // no bill is loaded. BillSaved then disables the buttons that need a bill.
            currentBill = "";
            listViewAgreementPost.Items.Clear();
            DateTime tmpValue9 = System.DateTime.Now;
            dateTimePickerBillDate.Value = tmpValue9;
            DateTime tmpValue10 = System.DateTime.Now;
            dateTimePickerBillPayDate.Value = tmpValue10;
            textBoxBillCustomerName.Text = "";
            textBoxBillCustomerNumber.Text = "";
            textBoxBillOrganisationNumber.Text = "";
            textBoxBillCustomerBillNumber.Text = "";
            textBoxBillCustomerOCR.Text = "";
            textBoxBillCurrency.Text = "";
            textBoxBillTotalPrice.Text = "";
            textBoxBillTotalPriceIncl.Text = "";
            textBoxBillTotalPriceCredit.Text = "";
            textBoxBillAmountPaid.Text = "";
            textBoxBillAmountRemain.Text = "";
            textBoxBillVat.Text = "";
            textBoxBillInterest.Text = "";
            textBoxBillLatestRemind.Text = "";
            textBoxBillRound.Text = "";
            textBoxBillTotalPriceFee.Text = "";
            textBoxBillTotalPriceFinal.Text = "";
            comboBoxBillTerms.Text = "";
            comboBoxBillDeliveryTerms.Text = "";
            checkBoxBillBilled.Checked = false;
            checkBoxBillPaid.Checked = false;
            checkBoxBillCollect.Checked = false;
            checkBoxBillTerminated.Checked = false;
            checkBoxBillLast.Checked = false;
            checkBoxBillAccounted.Checked = false;
            groupBoxBill.Enabled = false;
            buttonBillDelete.Enabled = false;
            buttonBillPayments.Text = strStandard_Payment;
            buttonBillPayments.Enabled = false;
            buttonBillRemind.Text = strStandard_BillRemind;
            buttonBillRemind.Enabled = false;
            buttonBillComment.Text = strCommentTextEmpty;
            buttonBillComment.Enabled = false;
            // The note button is refreshed for the "Bill" record type with the now empty bill id.
            UpdateNoteButton("Bill", currentBill, buttonBillNote);
            BillSaved();
        }

        /// <summary>
        /// Marks every bill field as saved by resetting its colour, and disables the save button.
        /// It then works out which bill buttons are available from the post count, the billed and
        /// accounted flags and currentBill. Later checks overwrite earlier ones, so the block that
        /// tests currentBill has the final say on delete, merge, divide and change-post.
        /// </summary>
        private void BillSaved()
        {
            bool boolTrue = true;
            buttonBillSaveChanges.Enabled = false;
            dateTimePickerBillDate.ForeColor = colorSavedText;
            dateTimePickerBillPayDate.ForeColor = colorSavedText;
            textBoxBillCustomerName.ForeColor = colorSavedText;
            textBoxBillCustomerNumber.ForeColor = colorSavedText;
            textBoxBillCustomerBillNumber.ForeColor = colorSavedText;
            textBoxBillCustomerOCR.ForeColor = colorSavedText;
            textBoxBillTotalPrice.ForeColor = colorSavedText;
            textBoxBillTotalPriceIncl.ForeColor = colorSavedText;
            textBoxBillTotalPriceCredit.ForeColor = colorSavedText;
            textBoxBillAmountPaid.ForeColor = colorSavedText;
            textBoxBillAmountRemain.ForeColor = colorSavedText;
            checkBoxBillBilled.ForeColor = colorSavedText;
            checkBoxBillPaid.ForeColor = colorSavedText;
            checkBoxBillCollect.ForeColor = colorSavedText;
            checkBoxBillTerminated.ForeColor = colorSavedText;
            checkBoxBillLast.ForeColor = colorSavedText;
            labelBillDate.ForeColor = colorSavedText;
            labelBillDueDate.ForeColor = colorSavedText;
            // The post count drives most of the decisions below, and it is read once here.
            int intCount = listViewAgreementPost.Items.Count;

            // Check if we can delete Bill
            if (intCount == 0) { buttonBillDelete.Enabled = true; }
            else { buttonBillDelete.Enabled = false; }

            // CHeck if we can merge Bill or change Agreement or Service on this Bill
            if (intCount > 0 && checkBoxBillBilled.Checked == false) { buttonBillMerge.Enabled = true; buttonBillPostMove.Enabled = true; }
            else { buttonBillMerge.Enabled = false; buttonBillPostMove.Enabled = false; }

            // Posts can be copied whenever the bill has at least one post, whether or not it is
            // billed.
            if (intCount > 0) { buttonBillCopyPost.Enabled = true; }
            else { buttonBillCopyPost.Enabled = false; }

            // Dividing needs at least two posts, so that each part keeps at least one.
            if (intCount >= 2 && checkBoxBillBilled.Checked != boolTrue) { buttonBillDivide.Enabled = true; }
            else { buttonBillDivide.Enabled = false; }

            // The lock applies when no bill is loaded, or when the bill is billed and a customer
            // number is shown. For example, an unbilled bill with three posts takes the else
            // branch: delete is off, while merge, change-post and divide are on.
            if ((checkBoxBillBilled.Checked == boolTrue && textBoxBillCustomerNumber.Text != "") || currentBill == "")
            {
                buttonChangePost.Enabled = false;
                buttonBillDivide.Enabled = false;
                buttonBillMerge.Enabled = false;
                buttonBillDelete.Enabled = false;
            }
            else
            {
                // Check if we can delete Bill
                if (intCount == 0) { buttonBillDelete.Enabled = true; }
                else { buttonBillDelete.Enabled = false; }


                // Check if we can merge Bill or change Service or Agreement on this Bill
                if (intCount > 0) { buttonBillMerge.Enabled = true; buttonChangePost.Enabled = true; }
                else { buttonBillMerge.Enabled = false; buttonChangePost.Enabled = false; }

                if (intCount < 2) { buttonBillDivide.Enabled = false; }
                else { buttonBillDivide.Enabled = true; }

            }

            if (currentBill != "" && listViewAgreementPost.Items.Count > 0) { buttonBillCopy.Enabled = true; }
            else { buttonBillCopy.Enabled = false; }

            // With no bill loaded, the offer button is disabled too, but loading a bill does not
            // enable it here.
            if (currentBill != "") { buttonBillLoadCustomer.Enabled = true; buttonBillNote.Enabled = true; }
            else { buttonBillLoadCustomer.Enabled = false; buttonBillNote.Enabled = false; buttonBillOffer.Enabled = false; }

            // A billed bill freezes its date, last flag and terms. The due date picker stays
            // enabled in both cases.
            if (checkBoxBillBilled.Checked == boolTrue) { dateTimePickerBillDate.Enabled = false; checkBoxBillLast.Enabled = false; dateTimePickerBillDueDate.Enabled = true; comboBoxBillTerms.Enabled = false; comboBoxBillDeliveryTerms.Enabled = false; }
            else { dateTimePickerBillDate.Enabled = true; checkBoxBillLast.Enabled = true; dateTimePickerBillDueDate.Enabled = true; comboBoxBillTerms.Enabled = true; comboBoxBillDeliveryTerms.Enabled = true; }

            // Once a bill is accounted, its billed flag can no longer be changed.
            if (checkBoxBillAccounted.Checked == boolTrue) { checkBoxBillBilled.Enabled = false; }
            else
            { checkBoxBillBilled.Enabled = true; }

            // A credit can only be made for a billed bill that has posts.
            if (checkBoxBillBilled.Checked == boolTrue && listViewAgreementPost.Items.Count > 0) { buttonBillCredit.Enabled = true; }
            else { buttonBillCredit.Enabled = false; }
        }
        private void comboBoxCustomerNumber_DropDownClosed(object sender, EventArgs e)
        {
        }

        private void comboBoxCustomerOrganisationNumber_DropDownClosed(object sender, EventArgs e)
        {
        }

        private void comboBoxCustomerName_DropDownClosed(object sender, EventArgs e)
        {
        }

        private void comboBoxCustomerNumber_SelectedValueChanged(object sender, EventArgs e)
        {
            bool boolTrue = true;
            // Choosing a customer number only loads a customer when the combo has focus and is not
            // empty. Only customers not marked inactivated are matched.
            if (comboBoxCustomerNumber.Focused == boolTrue && !string.IsNullOrEmpty(comboBoxCustomerNumber.Text))
            {
                LoadSelectedCustomer("Customer.CustomerNumber = '" + comboBoxCustomerNumber.Text.Replace("'", "''") + "' AND Inactivated = 'False'");
            }
        }

        private void comboBoxCustomerOrganisationNumber_SelectedValueChanged(object sender, EventArgs e)
        {
            bool boolTrue = true;
            if (comboBoxCustomerOrganisationNumber.Focused == boolTrue && !string.IsNullOrEmpty(comboBoxCustomerOrganisationNumber.Text))
            {
                // The same lookup as by number, matched on the organisation number.
                LoadSelectedCustomer("Customer.OrganisationNumber = '" + comboBoxCustomerOrganisationNumber.Text.Replace("'", "''") + "' AND Inactivated = 'False'");
            }
        }

        private void comboBoxCustomerName_SelectedValueChanged(object sender, EventArgs e)
        {
            bool boolTrue = true;
            if (comboBoxCustomerName.Focused == boolTrue && !string.IsNullOrEmpty(comboBoxCustomerName.Text))
            {
                // The same lookup matched on the name. If several active customers share a name,
                // the choice among them is left to LoadSelectedCustomer.
                LoadSelectedCustomer("Customer.Name = '" + comboBoxCustomerName.Text.Replace("'", "''") + "' AND Inactivated = 'False'");
            }
        }

        /// <summary>
        /// Refreshes the rows of a bill list from the database. An empty strCheck refreshes every
        /// row; otherwise only rows whose bill number equals strCheck are refreshed. A row whose
        /// bill no longer matches an active bill is left as it was.
        /// </summary>
        private void BillListUpdateCurrentList(string strCheck, ListView listView)
        {

            // A full refresh is skipped when the list holds more rows than
            // intUpdateCurrentListMax, and a maximum of 0 or less turns the limit off. For
            // example, with a maximum of 100 and 150 rows, an empty strCheck refreshes nothing,
            // but a specific bill number still refreshes its row.
            if (strCheck == "" && intUpdateCurrentListMax > 0 && intUpdateCurrentListMax < listView.Items.Count)
            {
                return;
            }
            int intCounterList;
            var intListRows = listView.Items.Count;
            SqlConnection myConn = new SqlConnection();
            // One connection object serves the whole loop. It is opened for each refreshed row and
            // closed again in the finally block.
            myConn = ConnectToDatabase(databaseConnection2);
            for (intCounterList = 0; intCounterList <= intListRows - 1; intCounterList++)
            {
                if (strCheck == listView.Items[intCounterList].Text || strCheck == "")
                {
                    SqlDataReader myReader = null;
                    SqlCommand mySqlCommand = null;
                    try
                    {
                        mySqlCommand = new SqlCommand();
                        mySqlCommand.Connection = myConn;
                        mySqlCommand.CommandType = CommandType.Text;
                        string strCommand = "";
                        // The bill number is passed as a parameter. The join limits results to
                        // active bills, together with their customer's name and number.
                        strCommand = "SELECT Bill.BillNumber,Bill.OCR,Bill.BillDate,Bill.DueDate,Bill.Billed,Bill.Paid,Bill.Collect,Bill.Terminated,Customer.Name,Customer.CustomerNumber FROM Bill, Customer WHERE Bill.Active = 'True' AND Bill.CustomerID = Customer.CustomerID  AND Bill.BillNumber = @BillNumber";
                        mySqlCommand.CommandText = string.Format(strCommand, Name);
                        // The row's own text, in the first column, is the key used to look up the
                        // bill.
                        mySqlCommand.Parameters.AddWithValue("@BillNumber", listView.Items[intCounterList].Text);
                        myConn.Open();
                        myReader = mySqlCommand.ExecuteReader();
                        if (myReader.HasRows)
                        {
                            string strTerm;
                            string strPayment;
                            string strLetter;
                            string strFinalised;
                            myReader.Read();
                            // Each flag column is read as text and converted, then shown with the
                            // standard Yes or No label.
                            if (Convert.ToBoolean(myReader["Billed"].ToString()) == false)
                            {
                                strFinalised = strStandard_No;
                            }
                            else
                            {
                                strFinalised = strStandard_Yes;
                            }
                            if (Convert.ToBoolean(myReader["Paid"].ToString()) == false)
                            {
                                strPayment = strStandard_No;
                            }
                            else
                            {
                                strPayment = strStandard_Yes;
                            }
                            if (Convert.ToBoolean(myReader["Collect"].ToString()) == false)
                            {
                                strLetter = strStandard_No;
                            }
                            else
                            {
                                strLetter = strStandard_Yes;
                            }
                            if (Convert.ToBoolean(myReader["Terminated"].ToString()) == false)
                            {
                                strTerm = strStandard_No;
                            }
                            else
                            {
                                strTerm = strStandard_Yes;
                            }
                            // The list must have ten columns in this order: number, bill date, due
                            // date, customer number, name, OCR, finalised, terminated, paid and
                            // collect.
                            listView.Items[intCounterList].SubItems[0].Text = myReader["BillNumber"].ToString();
                            DateTime tmpValue11 = Convert.ToDateTime(myReader["BillDate"].ToString());
                            listView.Items[intCounterList].SubItems[1].Text = tmpValue11.ToShortDateString();
                            DateTime tmpValue12 = Convert.ToDateTime(myReader["DueDate"].ToString());
                            listView.Items[intCounterList].SubItems[2].Text = tmpValue12.ToShortDateString();
                            listView.Items[intCounterList].SubItems[3].Text = myReader["CustomerNumber"].ToString();
                            listView.Items[intCounterList].SubItems[4].Text = myReader["Name"].ToString();
                            listView.Items[intCounterList].SubItems[5].Text = myReader["OCR"].ToString();
                            listView.Items[intCounterList].SubItems[6].Text = strFinalised;
                            listView.Items[intCounterList].SubItems[7].Text = strTerm;
                            listView.Items[intCounterList].SubItems[8].Text = strPayment;
                            listView.Items[intCounterList].SubItems[9].Text = strLetter;
                        }
                    }
                    catch (SqlException my)
                    {
                        // A SQL error is reported and ends the loop, so the remaining rows are not
                        // refreshed. The finally block still closes the connection first.
                        SqlExceptionError(my);
                        break;
                    }
                    finally
                    {
                        myConn.Close();
                    }
                }
            }
        }
    }
}
