/*
 * Holds part of the main form's logic for a customer's ticket list, the your-reference and ticket
 * edit forms, and the numeric fields of agreement orders and agreement templates. TicketListUpdate
 * queries the Ticket table for currentCustomer and fills listViewTicket, switching boolChangeText
 * off while it fills so that the text-change handlers do not enable save buttons. The Click and
 * TextChanged handlers pass each edit to a shared routine that enables or disables the save
 * buttons depending on whether a record is loaded. The Leave handlers for length, billing interval
 * and notice period use ValidateControlInt and CheckFraction to keep each value between 1 and the
 * contract length, and to keep the length a whole multiple of the billing interval. After that
 * they recalculate dates or template prices.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Security.Principal;
using System.DirectoryServices;
using System.Web;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization;
using System.Management;


namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Reloads the ticket list for currentCustomer and does nothing when no customer is
        /// selected. Each row shows the number, date and title, under the list's three columns.
        /// </summary>
        private void TicketListUpdate()
        {
            // Compared against each row's Finalised and FollowUp flags, and against boolChangeText
            // elsewhere; it holds true for the whole method.
            bool boolValid = true;
            if (currentCustomer != "")              // customer mode

                {
                    // The list and the ticket form are emptied before querying, so the previous
                    // customer's rows are gone even when the query returns nothing.
                    ProcessStart();
                    listViewTicket.Items.Clear();
                    TicketClear();
                    SqlConnection objConnection = new SqlConnection();
                    // The connection returned by ConnectToDatabase replaces the one just created;
                    // it is opened inside the try so the finally below closes it.
                    objConnection = ConnectToDatabase(databaseConnection2);

                    try
                    {
                        SqlDataReader objDataReader;
                        SqlCommand objCommand = new SqlCommand();
                        objCommand.Connection = objConnection;
                        objCommand.CommandType = System.Data.CommandType.Text;
                        string strExtraSQL = "";
                        // sqlOrderResults is appended as-is after "ORDER BY Number"; for example
                        // "DESC" gives "... ORDER BY Number DESC". When it is empty, no ORDER BY
                        // is added and the rows keep the server's order.
                        if (sqlOrderResults != "")
                        {
                            strExtraSQL = " ORDER BY Number " + sqlOrderResults;
                        }

                        string strSQL = "";
                        // Only rows with Active = 'True' for this customer are read; the customer
                        // id is bound through the @CustomerID parameter.
                        strSQL = "SELECT Number,Title,Date,Finalised,FinalisedDate,FollowUp,FollowUpDate FROM Ticket WHERE Active = 'True' AND CustomerID = @CustomerID" + strExtraSQL;
                        objCommand.CommandText = string.Format(strSQL, this.Name);
                        objCommand.Parameters.AddWithValue("@CustomerID", currentCustomer);
                        objConnection.Open();
                        objDataReader = objCommand.ExecuteReader();
                        // When there are no rows, the list stays empty and the sorting,
                        // TicketSaved and button changes below are skipped.
                        if (objDataReader.HasRows)
                        {
                            // Sorting is turned off so the items keep the order the query
                            // produced.
                            listViewTicket.Sorting = System.Windows.Forms.SortOrder.None;
                            // While false, YourReferenceTextBoxChanged and TicketTextBoxChanged do
                            // nothing, so filling the form does not enable save buttons; it is set
                            // back to true after the loop.
                            boolChangeText = false;
                            while (objDataReader.Read())
                            {
                                string strDate = "";
                                // The Date value is parsed from its string form, so it must hold a
                                // parseable date; a null value becomes "", which
                                // Convert.ToDateTime rejects with a FormatException.
                                DateTime dateTimeValue = Convert.ToDateTime(objDataReader["Date"].ToString());
                                strDate = Convert.ToString(dateTimeValue.ToShortDateString());
                                string strDateAgreed = "";
                                // Both strings start empty and get a short date only when the
                                // matching flag below is true.
                                string strDateFinalised = strDateAgreed;
                                string strDateFollowUp = strDateAgreed;
                                // Convert.ToBoolean parses the text "True" or "False";
                                // FinalisedDate is read only when Finalised is true, so that date
                                // may be empty on other rows.
                                if (Convert.ToBoolean(objDataReader["Finalised"].ToString()) == boolValid)
                                {
                                    DateTime dateTimeValueFinalised = Convert.ToDateTime(objDataReader["FinalisedDate"].ToString());
                                    strDateFinalised = dateTimeValueFinalised.ToShortDateString();
                                }
                                // Same pattern as Finalised: FollowUpDate is parsed only when
                                // FollowUp is true.
                                if (Convert.ToBoolean(objDataReader["FollowUp"].ToString()) == boolValid)
                                {
                                    DateTime dateTimeValueFollowUp = Convert.ToDateTime(objDataReader["FollowUpDate"].ToString());
                                    strDateFollowUp = dateTimeValueFollowUp.ToShortDateString();
                                }

                                ListViewItem itmX = new ListViewItem();
                                itmX.Text = objDataReader["Number"].ToString();
                                itmX.SubItems.Add(strDate);
                                itmX.SubItems.Add(objDataReader["Title"].ToString());
                                listViewTicket.Items.Add(itmX);
                                ListViewItem i1 = itmX;
                                using (i1 as IDisposable) { };

                            }
                            // Text-change handling resumes only after every row has been added.
                            boolChangeText = true;
                            // A freshly loaded list has no pending edits, so after TicketSaved
                            // both ticket save buttons are disabled.
                            TicketSaved();
                            listViewYourReference.Sorting = System.Windows.Forms.SortOrder.Descending;
                            buttonTicketSaveNew.Enabled = false;
                            buttonTicketSaveChanges.Enabled = false;
                        }
                    }

                    catch (System.Data.SqlClient.SqlException exSql)
                    {
                        // SqlExceptionError reports the error and the method returns before
                        // ProcessStop, while the finally still closes the connection.
                        SqlExceptionError(exSql);
                        return;
                    }

                    finally
                    {
                        // Runs on both the normal path and the SqlException path.
                        objConnection.Close();
                    }
                    ProcessStop();
                }

        }

        /// <summary>
        /// Each button handler forwards straight to one operation and adds no checks of its own.
        /// </summary>
        private void buttonYourReferenceSaveNew_Click(object sender, EventArgs e)
        {
            YourReferenceSaveNew();
        }
        private void buttonYourReferenceSaveChanges_Click(object sender, EventArgs e)
        {
            YourReferenceSaveChanges();
        }
        private void buttonYourReferenceClear_Click(object sender, EventArgs e)
        {
            YourReferenceClear();
        }
        private void buttonYourReferenceDelete_Click(object sender, EventArgs e)
        {
            YourReferenceDelete();
        }

        private void buttonTicketSaveNew_Click(object sender, EventArgs e)
        {
            TicketSaveNew();
        }
        private void buttonTicketSaveChanges_Click(object sender, EventArgs e)
        {
            TicketSaveChanges();
        }
        private void buttonTicketClear_Click(object sender, EventArgs e)
        {
            TicketClear();
        }
        private void buttonTicketDelete_Click(object sender, EventArgs e)
        {
            TicketDelete();
        }

        /// <summary>
        /// Has no effect while boolChangeText is false, for example while TicketListUpdate or a
        /// load is filling controls.
        /// </summary>
        private void YourReferenceTextBoxChanged()
        {
            bool boolValid = true;
            if (boolChangeText == boolValid)
            {

                // The name is required: a blank or whitespace-only name disables both save buttons
                // whatever else has changed.
                if (textBoxYourReferenceName.Text.Trim() == "")
                {
                    buttonYourReferenceSaveChanges.Enabled = false;
                    buttonYourReferenceSaveNew.Enabled = false;
                    return;
                }
                // With a loaded reference (currentYourReference non-empty) an edit enables
                // SaveChanges, otherwise SaveNew. The other button is left in its current state,
                // not disabled.
                if (!String.IsNullOrEmpty(currentYourReference))
                {
                    buttonYourReferenceSaveChanges.Enabled = true;
                }
                else
                {
                    buttonYourReferenceSaveNew.Enabled = true;
                }
            }
        }
        /// <summary>
        /// Only enables SaveChanges, and only for a loaded ticket; SaveNew is managed by
        /// comboBoxTicketTitle_TextChanged from the title text.
        /// </summary>
        private void TicketTextBoxChanged()
        {
            bool boolValid = true;
            // Both conditions must hold: text handling is active, and currentTicket names a ticket
            // already loaded.
            if ((boolChangeText == boolValid) && (!String.IsNullOrEmpty(currentTicket)))
            {
                buttonTicketSaveChanges.Enabled = true;
            }
        }

        /// <summary>
        /// Each your-reference field first runs its control-specific validation and then re-applies
        /// the shared save-button rule.
        /// </summary>
        private void textBoxYourReferenceName_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxYourReferenceName);
            YourReferenceTextBoxChanged();
        }
        private void comboBoxYourReferenceTitle_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxYourReferenceTitle);
            YourReferenceTextBoxChanged();
        }
        private void textBoxYourReferencePhone_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxYourReferencePhone);
            YourReferenceTextBoxChanged();
        }
        private void textBoxYourReferenceEmail_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxYourReferenceEmail);
            YourReferenceTextBoxChanged();
        }
        private void textBoxYourReferenceOther_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxYourReferenceOther);
            YourReferenceTextBoxChanged();
        }

        private void comboBoxTicketTitle_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxTicketTitle);
            // The title is trimmed, so "   " counts as empty and disables SaveNew. This check runs
            // even while boolChangeText is false.
            if (String.IsNullOrEmpty(comboBoxTicketTitle.Text.Trim()))
            {
                buttonTicketSaveNew.Enabled = false;
            }
            else
            {
                buttonTicketSaveNew.Enabled = true;
            }
            TicketTextBoxChanged();
        }
        /// <summary>
        /// A date change skips validation and only re-evaluates SaveChanges.
        /// </summary>
        private void dateTimePickerTicketSolved_ValueChanged(object sender, EventArgs e)
        {
            TicketTextBoxChanged();
        }
        private void checkBoxTicketSolved_CheckedChanged(object sender, EventArgs e)
        {
            // The handler's checkbox is validated under the name checkBoxTicketFinalised.
            ValidateCheckBoxChange(checkBoxTicketFinalised);
            TicketTextBoxChanged();
        }

        /// <summary>
        /// Loads only the first selected item found when scanning from index 0; later selected
        /// items are ignored, and nothing loads if none is selected.
        /// </summary>
        private void SelectYourReference()
        {
            bool boolValid = true;
            int intItemIndex = 0;

            if (listViewYourReference.Items.Count > 0)
            {
                // The do-while body runs at least once; the Count check above makes index 0 valid.
                do
                {
                    if (listViewYourReference.Items[intItemIndex].Selected == boolValid)
                    {
                        // The index is narrowed to short for LoadSelectedYourReference; indexes
                        // above 32767 would wrap to negative values.
                        LoadSelectedYourReference((short)intItemIndex);
                        break;
                    }
                    ++intItemIndex;
                }

                while (intItemIndex < listViewYourReference.Items.Count);

            }
        }
        /// <summary>
        /// Same first-selected scan as SelectYourReference, but passes the int index to
        /// LoadSelectedTicket.
        /// </summary>
        private void SelectTicket()
        {
            bool boolValid = true;
            int intItemIndex = 0;

            if (listViewTicket.Items.Count > 0)
            {
                do
                {
                    if (listViewTicket.Items[intItemIndex].Selected == boolValid)
                    {


                        LoadSelectedTicket(intItemIndex);
                        break;
                    }
                    ++intItemIndex;
                }

                while (intItemIndex < listViewTicket.Items.Count);
            }
        }


        /// <summary>
        /// ProcessStart and ProcessStop bracket the load of the activated item.
        /// </summary>
        private void listViewYourReference_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectYourReference();
            ProcessStop();
        }
        /// <summary>
        /// Activation uses SelectTicket2, which opens the ticket on the main ticket tab rather than
        /// loading it by index.
        /// </summary>
        private void listViewTicket_ItemActivate(object sender, EventArgs e)
        {

            ProcessStart();
            SelectTicket2();
            ProcessStop();
        }

        private void SelectTicket2()
        {
            bool boolValid = true;
            int intItemIndex = 0;

            if (listViewTicket.Items.Count > 0)
            {
                do
                {
                    if (listViewTicket.Items[intItemIndex].Selected == boolValid)
                    {
                        // The item's text is quoted into a filter expression; for example, an item
                        // reading 42 gives "Ticket.Number = '42'". The tab switches only after the
                        // load returns.
                        LoadSelectedMainTicket("Ticket.Number = '" + listViewTicket.Items[intItemIndex].Text + "'");
                        tabControlMain.SelectedTab = tabPageMainTicket;
                        break;
                    }
                    ++intItemIndex;
                }

                while (intItemIndex < listViewTicket.Items.Count);
            }
        }

        private void comboBoxCustomerTerms_DropDownClosed(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each customer field validates itself and then calls CustomerTextBoxChanged.
        /// </summary>
        private void textBoxCustomerBillAddress1_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerBillAddress1);
            CustomerTextBoxChanged();
        }

        private void textBoxCustomerBillAddress2_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerBillAddress2);
            CustomerTextBoxChanged();
        }

        private void textBoxCustomerBillZipCode_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxCustomerBillZipCode);
            CustomerTextBoxChanged();
        }

        /// <summary>
        /// Reacts only while the combo has focus, so text set in code (for example, when a customer
        /// is loaded) skips validation and the button update.
        /// </summary>
        private void comboBoxCustomerCountry_TextChanged(object sender, EventArgs e)
        {
            bool boolValid = true;
            if (comboBoxCustomerCountry.Focused == boolValid)
            {
                ValidateComboBoxChange(comboBoxCustomerCountry);
                CustomerTextBoxChanged();
            }
        }

        private void comboBoxCustomerBillCountry_TextChanged(object sender, EventArgs e)
        {
            bool boolValid = true;
            if (comboBoxCustomerBillCountry.Focused == boolValid)
            {
                ValidateComboBoxChange(comboBoxCustomerBillCountry);
                CustomerTextBoxChanged();
            }
        }

        private void comboBoxCustomerPrice_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxCustomerPrice);
            CustomerTextBoxChanged();
        }

        private void comboBoxCustomerYourReference_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxCustomerYourReference);
            CustomerTextBoxChanged();
        }

        private void comboBoxCustomerTerms_TextChanged(object sender, EventArgs e)
        {
            ValidateComboBoxChange(comboBoxCustomerTerms);
            CustomerTextBoxChanged();
        }

        /// <summary>
        /// Closing the VAT list copies the percentage that GetPercentFromVatText derives from the
        /// chosen text into the VAT textbox.
        /// </summary>
        private void comboBoxTemplateServiceVat_DropDownClosed(object sender, EventArgs e)
        {

            ProcessStart();

            textBoxTemplateServiceVat.Text = GetPercentFromVatText(comboBoxTemplateServiceVat.Text);
            ProcessStop();

        }

        private void comboBoxTemplateAgreementVat_DropDownClosed(object sender, EventArgs e)
        {
            ProcessStart();

            textBoxTemplateAgreementVat.Text = GetPercentFromVatText(comboBoxTemplateAgreementVat.Text);
            ProcessStop();
        }

        /// <summary>
        /// Finds which order page is being edited from the focused combo. At most one control has
        /// focus, so at most one assignment applies, and with no matching focus pageChanged stays
        /// None.
        /// </summary>
        private void UpdateTemplatePrice()
        {
            bool boolValid = true;
            TabPage pageChanged = TabPage.None;
            if (comboBoxOrderAgreementNumber.Focused == boolValid)
                pageChanged = TabPage.Agreement;
            if (comboBoxOrderAgreementName.Focused == boolValid)
                pageChanged = TabPage.Agreement;
            if (comboBoxOrderAgreementCustomerNumber.Focused == boolValid)
                pageChanged = TabPage.Agreement;
            if (comboBoxOrderAgreementOrganisationNumber.Focused == boolValid)
                pageChanged = TabPage.Agreement;
            if (comboBoxOrderAgreementCustomerName.Focused == boolValid)
                pageChanged = TabPage.Agreement;
            if (comboBoxOrderServiceNumber.Focused == boolValid)
                pageChanged = TabPage.Service;
            if (comboBoxOrderServiceName.Focused == boolValid)
                pageChanged = TabPage.Service;
            if (comboBoxOrderServiceCustomerNumber.Focused == boolValid)
                pageChanged = TabPage.Service;
            if (comboBoxOrderServiceOrganisationNumber.Focused == boolValid)
                pageChanged = TabPage.Service;
            if (comboBoxOrderServiceCustomerName.Focused == boolValid)
                pageChanged = TabPage.Service;
            // For the service page, the price group string "0" to "4" picks
            // selectedOrderServicePrice1 to 5; group "2" gives Price3. Any other group leaves the
            // price text unchanged.
            if ((comboBoxOrderServiceCustomerName.Focused == boolValid) || (pageChanged == TabPage.Service))
            {
                if (selectedOrderServicePriceGroup == "0")
                {
                    textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, selectedOrderServicePrice1, false, false);
                }
                if (selectedOrderServicePriceGroup == "1")
                {
                    textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, selectedOrderServicePrice2, false, false);
                }
                if (selectedOrderServicePriceGroup == "2")
                {
                    textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, selectedOrderServicePrice3, false, false);
                }
                if (selectedOrderServicePriceGroup == "3")
                {
                    textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, selectedOrderServicePrice4, false, false);
                }
                if (selectedOrderServicePriceGroup == "4")
                {
                    textBoxOrderServicePrice.Text = ConvertToPrice(textBoxOrderServiceCurrency.Text, selectedOrderServicePrice5, false, false);
                }
            }
            // The agreement page uses the same group-to-price mapping with the agreement price
            // fields and currency.
            if (pageChanged == TabPage.Agreement)
            {
                if (selectedOrderAgreementPriceGroup == "0")
                {
                    textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, selectedOrderAgreementPrice1, false, false);
                }
                if (selectedOrderAgreementPriceGroup == "1")
                {
                    textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, selectedOrderAgreementPrice2, false, false);
                }
                if (selectedOrderAgreementPriceGroup == "2")
                {
                    textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, selectedOrderAgreementPrice3, false, false);
                }
                if (selectedOrderAgreementPriceGroup == "3")
                {
                    textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, selectedOrderAgreementPrice4, false, false);
                }
                if (selectedOrderAgreementPriceGroup == "4")
                {
                    textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, selectedOrderAgreementPrice5, false, false);
                }
            }
        }

        /// <summary>
        /// Returns false when the box text is not an integer or lies outside minValue..maxValue,
        /// rewriting the text to a fallback value. The outcome depends on defaultValue as well as
        /// the box text.
        /// </summary>
        private bool ValidateControlInt(Control box, string defaultValue, long minValue, long maxValue, bool showMessage, string messageTitle, string messageText)
        {
            bool boolValid = true;
            long intNumberDefault;
            bool boolReturn = true;
            intNumberDefault = 0;

            try
            {
                // A non-numeric or empty default is replaced by 1 for the range test below. A null
                // default converts to 0.
                intNumberDefault = Convert.ToInt64(defaultValue);
            }

            catch (Exception ex)
            {
                intNumberDefault = 1;
            }

            try
            {
                // On success the box's own number replaces the default. On failure the box takes
                // defaultValue, and the range tests then check the default number instead.
                intNumberDefault = Convert.ToInt64(box.Text);
            }

            catch (Exception ex)
            {
                box.Text = defaultValue;
                boolReturn = false;
            }

            // Example with min 1, max 999 and default "12": box "0" becomes "12", box "abc"
            // becomes "12", both returning false. With default "", box "1500" becomes "999".
            if (intNumberDefault < minValue)
            {
                if (String.IsNullOrEmpty(defaultValue))
                {
                    long longValue = minValue;
                    box.Text = longValue.ToString();
                }
                else
                {
                    box.Text = defaultValue;
                }
                boolReturn = false;
            }

            if (intNumberDefault > maxValue)
            {
                if (String.IsNullOrEmpty(defaultValue))
                {
                    long longValue = maxValue;
                    box.Text = longValue.ToString();
                }
                else
                {
                    box.Text = defaultValue;
                }
                boolReturn = false;
            }

            // The message appears only when validation failed, the caller asked for it, and
            // boolMessageValidate is true.
            if ((boolReturn != true) && (showMessage == boolValid) && (boolMessageValidate == boolValid))
                MessageBox.Show(messageText, messageTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Reparses the final text to normalise it, so "007" becomes "7". A text that still
            // does not parse, such as an empty default, is left unchanged.
            try
            {
                long longValue = Convert.ToInt64(box.Text);
                box.Text = longValue.ToString();
            }
            catch { };
            return boolReturn;
        }

        /// <summary>
        /// Returns false when the text is shorter than minLength. Text longer than maxLength is cut
        /// to its first maxLength characters and also returns false; for example, "abcdef" with max
        /// 4 becomes "abcd".
        /// </summary>
        private bool ValidateControlString(Control box, int minLength, int maxLength, bool showMessage, string messageTitle, string messageText)
        {
            bool boolValid = true;
            bool boolReturn = true;

            if (box.Text.Length < minLength)
                boolReturn = false;

            if (box.Text.Length > maxLength)
            {
                box.Text = box.Text.Substring(0, maxLength);
                boolReturn = false;
            }

            return boolReturn;
        }

        /// <summary>
        /// Runs only when the text differs from currentControlText. The length is validated to
        /// 1..999, and invalid input reverts to currentControlText.
        /// </summary>
        private void comboBoxOrderAgreementLength_Leave(object sender, EventArgs e)
        {
            bool boolValid = true;


            if (currentControlText != comboBoxOrderAgreementLength.Text)
            {

                string strMessageText;
                // The message language follows selectedLanguage; any value other than the four
                // listed gets the text in the final else branch.
                if (selectedLanguage == "en")
                {
                    strMessageText = "The contract length must be between 1 and 999 (months).";
                }
                else
                    if (selectedLanguage == "no")
                {
                    strMessageText = "Avtalslengden må være mellom 1 og 999 (måneder).";
                }
                else
                        if (selectedLanguage == "de")
                {
                    strMessageText = "Aftalets længde skal være mellem 1 og 999 (måneder).";
                }
                else
                            if (selectedLanguage == "fi")
                {
                    strMessageText = "Sopimuksen pituuden on oltava 1 - 999 (kuukautta).";
                }
                else
                {
                    strMessageText = "Avtalslängden måste vara ett värde mellan 1 och 999 (månader).";
                };

                bool boolDone = ValidateControlInt(comboBoxOrderAgreementLength, currentControlText, 1, 999, true, GetMessageTitle(strMessageText), strMessageText);

                // The dependent fields are adjusted only when the new length itself passed
                // validation.
                if (boolDone == true)
                {
                    long intValue = 0;

                    try
                    {
                        // After successful validation the text parses; 1 is a fallback only.
                        intValue = Convert.ToInt64(comboBoxOrderAgreementLength.Text);
                    }

                    catch (Exception ex)
                    {
                        intValue = 1;
                    }

                    string strMessageText2;
                    if (selectedLanguage == "en")
                    {
                        strMessageText2 = "The billing period must be between 1 and " + intValue.ToString() + " (months).";
                    }
                    else
                        if (selectedLanguage == "no")
                    {
                        strMessageText2 = "Faktureringsperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
                    }
                    else
                            if (selectedLanguage == "de")
                    {
                        strMessageText2 = "Faktureringperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
                    }
                    else
                                if (selectedLanguage == "fi")
                    {
                        strMessageText2 = "Laskutusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
                    }
                    else
                    {
                        strMessageText2 = "Faktureringsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
                    };

                    // The billing interval is clamped to 1..length without a message, falling back
                    // to "1"; with length 12, an interval of 18 becomes "1".
                    ValidateControlInt(comboBoxOrderAgreementBillIntervall, "1", 1, intValue, false, GetMessageTitle(strMessageText2), strMessageText2);

                    string strMessageText3;
                    if (selectedLanguage == "en")
                    {
                        strMessageText3 = "The notice period must be between 1 and " + intValue.ToString() + " (months).";
                    }
                    else
                        if (selectedLanguage == "no")
                    {
                        strMessageText3 = "Oppsigelseperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
                    }
                    else
                            if (selectedLanguage == "de")
                    {
                        strMessageText3 = "Opsigelseperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
                    }
                    else
                                if (selectedLanguage == "fi")
                    {
                        strMessageText3 = "Ilmoitusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
                    }
                    else
                    {
                        strMessageText3 = "Uppsägningsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
                    };

                    // The notice period gets the same silent 1..length clamp.
                    ValidateControlInt(comboBoxOrderAgreementCancelTime, "1", 1, intValue, false, GetMessageTitle(strMessageText3), strMessageText3);

                    // With length 12, interval 4 divides evenly and is kept, while interval 5
                    // gives 2.4 periods and is reset to "1".
                    if (CheckFraction(comboBoxOrderAgreementLength.Text, comboBoxOrderAgreementBillIntervall.Text) != boolValid)
                    {
                        comboBoxOrderAgreementBillIntervall.Text = "1";
                    }

                    // Dates are recalculated only after the length, interval and notice period
                    // have all been settled.
                    RecalculateOrderAgreementDates();

                }
            }
        }
        //calculate number of months 
        private int TimeSpanMonths(System.DateTime date1, System.DateTime date2)
        {
            //calculate number of months 
            double dblHours;
            // date1 minus date2 in whole days, positive when date1 is later. Under 180 days, 2 is
            // added; above 500 days, the count is scaled by 0.987. The result is divided by 30 and
            // rounded to the nearest integer, with ties to even. Examples: 88 days gives 90/30 =
            // 3; 365 gives 12.17, so 12; 730 gives 720.51/30 = 24.02, so 24; -10 gives -8/30, so
            // 0.
            System.TimeSpan ts = date1.Subtract(date2);
            dblHours = Convert.ToDouble(ts.Days);
            if (dblHours < 180)
            {
                dblHours = dblHours + 2;
            }
            if (dblHours > 500)
            {
                dblHours = dblHours * 0.987;
            }

            return Convert.ToInt32(dblHours / 30);


        }


        /// <summary>
        /// Runs only when the interval text changed. Its upper limit is the current contract
        /// length, 1 if the length does not parse, and invalid input reverts to the text before
        /// editing.
        /// </summary>
        private void comboBoxOrderAgreementBillIntervall_Leave(object sender, EventArgs e)
        {
            bool boolValid = true;
            if (currentControlText != comboBoxOrderAgreementBillIntervall.Text)
            {
                string strMessageText;
                long intValue = 0;

                try
                {
                    intValue = Convert.ToInt64(comboBoxOrderAgreementLength.Text);
                }

                catch (Exception ex)
                {
                    intValue = 1;
                }

                if (selectedLanguage == "en")
                {
                    strMessageText = "The billing period must be between 1 and " + intValue.ToString() + " (months).";
                }
                else
                    if (selectedLanguage == "no")
                {
                    strMessageText = "Faktureringsperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
                }
                else
                        if (selectedLanguage == "de")
                {
                    strMessageText = "Faktureringsperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
                }
                else
                            if (selectedLanguage == "fi")
                {
                    strMessageText = "Laskutusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
                }
                else
                {
                    strMessageText = "Faktureringsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
                };

                ValidateControlInt(comboBoxOrderAgreementBillIntervall, currentControlText, 1, intValue, true, GetMessageTitle(strMessageText), strMessageText);

                // When the length is not a whole multiple of the interval, for example 12 and 5, a
                // message is shown and the interval reverts to currentControlText. Dates are
                // recalculated either way.
                if (CheckFraction(comboBoxOrderAgreementLength.Text, comboBoxOrderAgreementBillIntervall.Text) != boolValid)
                {
                    if (selectedLanguage == "en")
                    {
                        strMessageText = "The number of billing periods during an agreement period must be an integer.";
                    }
                    else
                        if (selectedLanguage == "no")
                    {
                        strMessageText = "Antall fakturaintervall i en avlatsperiode må være et heltall.";
                    }
                    else
                            if (selectedLanguage == "de")
                    {
                        strMessageText = "Antallet af fakturaintervaller i en aftaleperiode skal være et helt tal.";
                    }
                    else
                                if (selectedLanguage == "fi")
                    {
                        strMessageText = "Sopimuskauden aikana laskutusjaksojen lukumäärän on oltava kokonaisluku.";
                    }
                    else
                    {
                        strMessageText = "Antal faktureraintervall under en avtalsperiod måste vara ett heltal.";
                    }

                    MessageBox.Show(strMessageText, GetMessageTitle(strMessageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    comboBoxOrderAgreementBillIntervall.Text = currentControlText;
                }
                RecalculateOrderAgreementDates();

            }            
                
            }

        /// <summary>
        /// Unlike the length and interval handlers, this one validates on every leave, even when
        /// nothing changed. The notice period must be between 1 and the contract length, with a
        /// message on failure.
        /// </summary>
        private void comboBoxOrderAgreementCancelTime_Leave(object sender, EventArgs e)
        {

            long intValue = 0;

            try
            {
                intValue = Convert.ToInt64(comboBoxOrderAgreementLength.Text);
            }

            catch (Exception ex)
            {
                intValue = 1;
            }

            string strMessageText;
            if (selectedLanguage == "en")
            {
                strMessageText = "The notice period must be between 1 and " + intValue.ToString() + " (months).";
            }
            else
                if (selectedLanguage == "no")
            {
                strMessageText = "Oppsigelseperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                    if (selectedLanguage == "de")
            {
                strMessageText = "Opsigelseperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                        if (selectedLanguage == "fi")
            {
                strMessageText = "Ilmoitusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
            }
            else
            {
                strMessageText = "Uppsägningsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
            };

            ValidateControlInt(comboBoxOrderAgreementCancelTime, currentControlText, 1, intValue, true, GetMessageTitle(strMessageText), strMessageText);
        }

        /// <summary>
        /// The amount text is rewritten with the value GetDoubleFromString returns for it, using an
        /// upper bound of 999999999.
        /// </summary>
        private void comboBoxOrderAgreementAmount_Leave(object sender, EventArgs e)
        {
            comboBoxOrderAgreementAmount.Text = GetDoubleFromString(comboBoxOrderAgreementAmount.Text, false, 999999999);
        }

        private void comboBoxOrderServiceAmount_Leave(object sender, EventArgs e)
        {
            comboBoxOrderServiceAmount.Text = GetDoubleFromString(comboBoxOrderServiceAmount.Text, false, 999999999);
        }

        /// <summary>
        /// Template counterpart of the order length handler, but with no changed-text check and no
        /// date recalculation: the length is limited to 1..999, then the interval and notice period
        /// are clamped to 1..length.
        /// </summary>
        private void comboBoxTemplateAgreementLength_Leave(object sender, EventArgs e)
        {
            bool boolValid = true;

            string strMessageText;
            if (selectedLanguage == "en")
            {
                strMessageText = "The contract length must be between 1 and 999 (months).";
            }
            else
                if (selectedLanguage == "no")
            {
                strMessageText = "Avtalslengden må være mellom 1 og 999 (måneder).";
            }
            else
                    if (selectedLanguage == "de")
            {
                strMessageText = "Aftalets længde skal være mellem 1 og 999 (måneder).";
            }
            else
                        if (selectedLanguage == "fi")
            {
                strMessageText = "Sopimuksen pituuden on oltava 1 - 999 (kuukautta).";
            }
            else
            {
                strMessageText = "Avtalslängden måste vara ett värde mellan 1 och 999 (månader).";
            };

            ValidateControlInt(comboBoxTemplateAgreementLength, currentControlText, 1, 999, true, GetMessageTitle(strMessageText), strMessageText);

            long intValue = 0;

            try
            {
                intValue = Convert.ToInt64(comboBoxTemplateAgreementLength.Text);
            }

            catch (Exception ex)
            {
                intValue = 1;
            }

            string strMessageText2;
            if (selectedLanguage == "en")
            {
                strMessageText2 = "The billing period must be between 1 and " + intValue.ToString() + " (months).";
            }
            else
                if (selectedLanguage == "no")
            {
                strMessageText2 = "Faktureringsperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                    if (selectedLanguage == "de")
            {
                strMessageText2 = "Faktureringperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                        if (selectedLanguage == "fi")
            {
                strMessageText2 = "Laskutusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
            }
            else
            {
                strMessageText2 = "Faktureringsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
            };

            ValidateControlInt(comboBoxTemplateAgreementBillIntervall, "1", 1, intValue, false, GetMessageTitle(strMessageText2), strMessageText2);

            string strMessageText3;
            if (selectedLanguage == "en")
            {
                strMessageText3 = "The notice period must be between 1 and " + intValue.ToString() + " (months).";
            }
            else
                if (selectedLanguage == "no")
            {
                strMessageText3 = "Oppsigelseperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                    if (selectedLanguage == "de")
            {
                strMessageText3 = "Opsigelseperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                        if (selectedLanguage == "fi")
            {
                strMessageText3 = "Ilmoitusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
            }
            else
            {
                strMessageText3 = "Uppsägningsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
            };

            ValidateControlInt(comboBoxTemplateAgreementCancelTime, "1", 1, intValue, false, GetMessageTitle(strMessageText3), strMessageText3);

            // A template interval that does not divide the length evenly is reset to "1" without a
            // message.
            if (CheckFraction(comboBoxTemplateAgreementLength.Text, comboBoxTemplateAgreementBillIntervall.Text) != boolValid)
            {
                comboBoxTemplateAgreementBillIntervall.Text = "1";
            }
        }

        /// <summary>
        /// Template counterpart of the order interval handler; it has no changed-text check and
        /// ends by recalculating all template prices instead of dates.
        /// </summary>
        private void comboBoxTemplateAgreementBillIntervall_Leave(object sender, EventArgs e)
        {
            string strMessageText;
            long intValue = 0;

            try
            {
                intValue = Convert.ToInt64(comboBoxTemplateAgreementLength.Text);
            }

            catch (Exception ex)
            {
                intValue = 1;
            }

            if (selectedLanguage == "en")
            {
                strMessageText = "The billing period must be between 1 and " + intValue.ToString() + " (months).";
            }
            else
                if (selectedLanguage == "no")
            {
                strMessageText = "Faktureringsperiode må være mellom 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                    if (selectedLanguage == "de")
            {
                strMessageText = "Faktureringperiode skal være mellem 1 og " + intValue.ToString() + " (måneder).";
            }
            else
                        if (selectedLanguage == "fi")
            {
                strMessageText = "Laskutusajan on oltava 1 - " + intValue.ToString() + " (kuukautta).";
            }
            else
            {
                strMessageText = "Faktureringsperioden måste vara ett värde mellan 1 och " + intValue.ToString() + " (månader).";
            };

            ValidateControlInt(comboBoxTemplateAgreementBillIntervall, currentControlText, 1, intValue, true, GetMessageTitle(strMessageText), strMessageText);


            // A non-integer period count shows a message and restores the previous interval before
            // prices are recalculated.
            bool boolIsInteger = CheckFraction(comboBoxTemplateAgreementLength.Text, comboBoxTemplateAgreementBillIntervall.Text);
            if (!boolIsInteger)
            {
                if (selectedLanguage == "en")
                {
                    strMessageText = "The number of billing periods during an agreement period must be an integer.";
                }
                else
                    if (selectedLanguage == "no")
                {
                    strMessageText = "Antall fakturaintervall i en avlatsperiode må være et heltall.";
                }
                else
                        if (selectedLanguage == "de")
                {
                    strMessageText = "Antallet af fakturaintervaller i en aftaleperiode skal være et helt tal.";
                }
                else
                            if (selectedLanguage == "fi")
                {
                    strMessageText = "Sopimuskauden aikana laskutusjaksojen lukumäärän on oltava kokonaisluku.";
                }
                else
                {
                    strMessageText = "Antal fakturaintervaller under en avtalsperiod måste vara ett heltal.";
                }

                MessageBox.Show(strMessageText, GetMessageTitle(strMessageText), MessageBoxButtons.OK, MessageBoxIcon.Information);
                comboBoxTemplateAgreementBillIntervall.Text = currentControlText;
            }

            ReCalculatedAllTemplatePrices();
        }

        /// <summary>
        /// True when the integer quotient equals the exact quotient: "12","4" gives 3 == 3.0, so
        /// true, while "12","5" gives 2 against 2.4, so false. If either text fails to parse
        /// (including "" or "1.5"), both quotients stay 0 and the result is true.
        /// </summary>
        private bool CheckFraction(string strNumerator, string strDenominator)
        {
            long intQuote;
            double dblQuoteExact = 0;

            intQuote = 0;
            try
            {
                double dblNumerator = Convert.ToDouble(strNumerator);
                double dblDenominator = Convert.ToDouble(strDenominator);
                long intNumerator = Convert.ToInt64(strNumerator);
                long intDenominator = Convert.ToInt64(strDenominator);
                // A zero denominator makes the double quotient infinite (NaN for "0"/"0"), then
                // integer division throws. intQuote stays 0 and the comparison returns false.
                dblQuoteExact = dblNumerator / dblDenominator;
                intQuote = intNumerator / intDenominator;
            }

            catch (Exception ex)
            { }

            if (Convert.ToDouble(intQuote) == dblQuoteExact)
            {
                return true;
            }

            return false;
        }



    }
}
