/*
 * Manages the order-agreement tab and fills the bill list. Edit handlers recolor the edited
 * control through the Validate*Change helpers and call OrderAgreementTextBoxChanged to enable the
 * save-changes button. Both steps depend on boolChangeText, which OrderAgreementClear turns off
 * while it resets fields, so its own changes are not treated as edits. OrderAgreementDelete checks
 * whether any of the agreement's posts sit on a billed bill, marks the agreement and its posts
 * inactive, removes the list row, reloads the current bill, logs the deletion and clears the form.
 * BillListUpdate builds a bill query from a caller filter, an optional customer group and a sort
 * order, and fills listViewBill row by row through BillAddItem; SelectBill loads whichever row is
 * selected.
 */
namespace Ekonomi
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Printing;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public partial class Form1
    {
        /// <summary>
        /// Puts the form into its saved look. Every agreement field goes back to colorSavedText,
        /// and the Add and Save Change buttons are disabled. The Info, Note and Offer buttons are
        /// then enabled from the current state: the cancelled checkbox, a non-empty agreement
        /// number, and a loaded currentOrderAgreement.
        /// </summary>
        private void OrderAgreementSaved()
        {
            comboBoxOrderAgreementCustomerNumber.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementOrganisationNumber.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementCustomerName.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementYourReference.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementNumber.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementName.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementAmount.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementOurReference.ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementPrice).ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementMonthlyPrice).ForeColor = this.colorSavedText;
            comboBoxOrderAgreementDiscount.ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementTotalPrice).ForeColor = this.colorSavedText;
            comboBoxOrderAgreementLength.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementBillIntervall.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementCancelTime.ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementDescription).ForeColor = this.colorSavedText;
            comboBoxOrderAgreementCampaign.ForeColor = this.colorSavedText;
            comboBoxOrderAgreementSupplier.ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementReference).ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementOther).ForeColor = this.colorSavedText;
            checkBoxOrderAgreementRenew.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementUpdatePrice.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementCanceled.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementTerminated.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementKeepBilling.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementJan.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementFeb.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementMar.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementApr.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementMay.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementJun.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementJul.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementAug.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementSep.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementOct.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementNov.ForeColor = this.colorSavedText;
            checkBoxOrderAgreementDec.ForeColor = this.colorSavedText;
            labelOrderAgreementOrderDate.ForeColor = this.colorSavedText;
            labelOrderAgreementBillStartDate.ForeColor = this.colorSavedText;
            labelOrderAgreementStartDate.ForeColor = this.colorSavedText;
            labelOrderAgreementBillPeriod.ForeColor = this.colorSavedText;
            labelOrderAgreementPeriod.ForeColor = this.colorSavedText;
            labelOrderAgreementCurrency.ForeColor = this.colorSavedText;
            labelOrderAgreementVat.ForeColor = this.colorSavedText;
            ((TextBoxBase)this.textBoxOrderAgreementDaysBeforeBill).ForeColor = this.colorSavedText;
            // Both buttons stay disabled until an edit handler re-enables Save Change through
            // OrderAgreementTextBoxChanged, so a freshly saved or cleared form has nothing to
            // save.
            buttonOrderAgreementAdd.Enabled = false;
            buttonOrderAgreementSaveChange.Enabled = false;

            // Info is available only while the agreement is marked cancelled.
            if (checkBoxOrderAgreementCanceled.Checked == true)
            {
                this.buttonOrderAgreementInfo.Enabled = true;
            }
            else
            {
                this.buttonOrderAgreementInfo.Enabled = false;
            }

            if (this.comboBoxOrderAgreementNumber.Text != "")
            {
                this.buttonOrderAgreementNote.Enabled = true;
            }
            else
            {
                this.buttonOrderAgreementNote.Enabled = false;
            }

            // Offer needs a loaded agreement; after OrderAgreementClear empties
            // currentOrderAgreement, this branch always disables it.
            if (this.currentOrderAgreement == "")
            {
                this.buttonOrderAgreementOffer.Enabled = false;
            }
            else
            {
                this.buttonOrderAgreementOffer.Enabled = true;
            }

            // A blank or whitespace-only discount is normalised to "0". Setting Text raises the
            // combo box's TextChanged event like any other change.
            if (this.comboBoxOrderAgreementDiscount.Text.Trim() == "")
                comboBoxOrderAgreementDiscount.Text = "0";
        }

        /// <summary>
        /// Soft-deletes the loaded agreement and does nothing when none is loaded. It stops with a
        /// message if any active post's bill is billed. Otherwise it may ask for confirmation,
        /// deactivates the agreement and its posts, removes the list row, reloads the current bill,
        /// writes a log entry and clears the form. Each SQL failure is reported and ends the method
        /// at that step.
        /// </summary>
        private void OrderAgreementDelete()
        {
            if (!string.IsNullOrEmpty(this.currentOrderAgreement))
            {
                // Checks that the orderagreement is not billed
                string id = "";
                // boolBilled becomes true if any returned row is billed. id only keeps the last
                // post ID read, so later code uses it as a flag meaning at least one active post
                // with a matching bill exists.
                bool boolBilled = false;

                SqlConnection myConnection = new SqlConnection();
                // This single connection is reused for all three commands; each try block opens it
                // and its finally closes it, so every step starts with a closed connection.
                myConnection = ConnectToDatabase(this.databaseConnection2);

                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;
                    string sqlString = "";
                    // The join keeps only active posts that have a matching Bill row. Posts
                    // without a matching bill contribute nothing to id or boolBilled.
                    sqlString = "SELECT AgreementPost.AgreementPostID,Bill.Billed FROM AgreementPost, Bill WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = Bill.BillID AND AgreementPost.OrderAgreementID = @OrderAgreementID";
                    myCommand.CommandText = string.Format(sqlString, this.Name);
                    myCommand.Parameters.AddWithValue("@OrderAgreementID", this.currentOrderAgreement);
                    myConnection.Open();
                    SqlDataReader myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            id = myReader["AgreementPostID"].ToString();
                            // Billed is read through its string form, so the column must read as
                            // True or False for Convert.ToBoolean.
                            bool boolExists = System.Convert.ToBoolean(myReader["Billed"].ToString());
                            if (boolExists == true)
                                boolBilled = true;
                        }
                    }

                }
                catch (SqlException SqlExc)
                {
                    // Nothing has been changed in the database yet, so returning here leaves the
                    // agreement as it was.
                    SqlExceptionError(SqlExc);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }

                // Validates that the orderagreement is not billed
                if (!string.IsNullOrEmpty(id) && boolBilled == true)
                {
                    // Reached only when at least one active post exists and one of their bills is
                    // billed; a single billed bill among several is enough to block deletion.
                    string messageString;

                    // The message text is picked by selectedLanguage; any code other than the four
                    // listed falls through to the final default text.
                    if (this.selectedLanguage == "en")
                    {
                        messageString = ("Billed contracts can not be removed. All invoices must first be unchecked as finalised.");
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        messageString = ("Fakturerte avtaler kan ikke fjernes. Alle fakturaer må først avkrysses som fullførte.");
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        messageString = ("Fakturerede aftaler kan ikke fjernes. Alle fakturaer skal først afmarkeres som afsluttet.");
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        messageString = ("Laskettuja sopimuksia ei voi poistaa. Kaikki laskut on ensin poistettava lopullisesti.");
                    }
                    else
                    {
                        messageString = ("Fakturerade avtal kan inte tas bort. Alla fakturor måste först avmarkeras som slutförda.");
                    }

                    // The box is informational only, and the return that follows leaves the
                    // agreement and its posts untouched.
                    MessageBox.Show(messageString,
                     GetMessageTitle(messageString), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                {
                    // boolMessageDelete controls whether confirmation is asked; when it is false,
                    // deletion goes ahead without a prompt.
                    if (boolMessageDelete == true)
                    {
                        string messageString;
                        if (this.selectedLanguage == "en")
                        {
                            messageString = ("Do you want to delete this agreement?");
                        }
                        else if (this.selectedLanguage == "no")
                        {
                            messageString = ("Vil du slette denne avtalen?");
                        }
                        else if (this.selectedLanguage == "de")
                        {
                            messageString = ("Vil du slette denne aftale?");
                        }
                        else if (this.selectedLanguage == "fi")
                        {
                            messageString = ("Haluatko poistaa tämän sopimuksen?");
                        }
                        else
                        {
                            messageString = ("Vill du ta bort detta avtal?");
                        }

                        DialogResult dlgResult = MessageBox.Show(this, messageString,
                            GetMessageTitle(messageString), MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        // A YesNo box returns only Yes or No, so anything other than No continues
                        // with the deletion.
                        if (dlgResult == DialogResult.No)
                        {
                            return;
                        }

                    }

                    // The agreement row is kept and only flagged inactive, with the modification
                    // time and user stamped.
                    try
                    {
                        SqlCommand myCommandUpdate = new SqlCommand();
                        myCommandUpdate.Connection = myConnection;
                        myCommandUpdate.CommandType = CommandType.Text;
                        string sqlString = "";
                        sqlString = "UPDATE OrderAgreement SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified WHERE OrderAgreementID = @OrderAgreementID";
                        myCommandUpdate.CommandText = string.Format(sqlString, this.Name);
                        myCommandUpdate.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                        // A null user name is sent as DBNull, so the column receives SQL NULL
                        // rather than an empty string.
                        myCommandUpdate.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
                        myCommandUpdate.Parameters.AddWithValue("@OrderAgreementID", this.currentOrderAgreement);
                        myConnection.Open();
                        int rowsUpdate = myCommandUpdate.ExecuteNonQuery();
                    }
                    catch (SqlException SqlExc)
                    {
                        // A failure here returns before the posts, the list, the bill view or the
                        // log are touched.
                        SqlExceptionError(SqlExc);
                        return;
                    }
                    finally
                    {
                        myConnection.Close();
                    }

                    // Deactivates the agreement posts that are not billed
                    if (!string.IsNullOrEmpty(id) && boolBilled == false)
                    {
                        // boolBilled is always false here because the billed case returned
                        // earlier, so the test reduces to "at least one active post with a bill
                        // was found". The UPDATE itself matches every post of the agreement by
                        // OrderAgreementID, not just the rows the earlier join returned.
                        try
                        {
                            SqlCommand myCommandUpdate2 = new SqlCommand();
                            myCommandUpdate2.Connection = myConnection;
                            myCommandUpdate2.CommandType = CommandType.Text;
                            string sqlString2 = "";
                            sqlString2 = "UPDATE AgreementPost SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified WHERE OrderAgreementID = @OrderAgreementID";
                            myCommandUpdate2.CommandText = string.Format(sqlString2, this.Name);
                            myCommandUpdate2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                            myCommandUpdate2.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? DBNull.Value);
                            myCommandUpdate2.Parameters.AddWithValue("@OrderAgreementID", this.currentOrderAgreement);
                            myConnection.Open();
                            int rowsAffected3 = myCommandUpdate2.ExecuteNonQuery();
                        }
                        catch (SqlException SqlExc)
                        {
                            // At this point the agreement itself is already inactive. Returning
                            // here leaves the posts active, and the list row, the bill reload and
                            // the log entry are all skipped.
                            SqlExceptionError(SqlExc);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                    }

                    // Remove from the agreement list
                    int i = 0;
                    // A linear search of listViewOrderAgreement for the row whose first column
                    // equals the displayed order number; it matches on
                    // textBoxOrderAgreementOrderNumber, not on currentOrderAgreement. Example:
                    // with rows "1001", "1002" and "1003" and the text "1002", i stops at 1 and
                    // that row is removed.
                    if (i < this.listViewOrderAgreement.Items.Count)
                    {
                        do
                        {
                            if (this.listViewOrderAgreement.Items[i].Text == this.textBoxOrderAgreementOrderNumber.Text)
                            {
                                break;
                            }
                            else
                            {
                                i++;
                            }
                        }
                        while (i < this.listViewOrderAgreement.Items.Count);
                        // When no row matched, i equals Count and nothing is removed; this guard
                        // tells a found index apart from an exhausted search.
                        if (i < this.listViewOrderAgreement.Items.Count)
                        {
                            this.listViewOrderAgreement.Items.RemoveAt(i);
                        }
                    }

                    // Loads Bills
                    if (!string.IsNullOrEmpty(this.currentBill))
                    {
                        // The bill shown in the bill view is read again now that its posts have
                        // changed. Single quotes are doubled so the ID stays inside the SQL
                        // literal; for example, a'b becomes a''b.
                        LoadSelectedBill("Bill.BillID = '" + this.currentBill.Replace("'", "''") + "'");
                    }

                    // The log entry must come before OrderAgreementClear, which empties
                    // currentOrderAgreement.
                    InsertLogEntry(SqlTransactionType.Delete, "OrderAgreement", this.currentOrderAgreement);
                    OrderAgreementClear();
                }
            }
        }

        /// <summary>
        /// Resets the agreement form to an empty new-entry state. boolChangeText is false for the
        /// whole reset, so the change events the resets raise color fields as saved and cannot
        /// enable Save Change. It is turned back on only at the end. The defaults are: amount 1,
        /// discount 0, length, bill interval and cancel time 1, and all dates set to now.
        /// </summary>
        private void OrderAgreementClear()
        {
            this.boolChangeText = false;
            // An empty currentOrderAgreement also stops OrderAgreementTextBoxChanged from enabling
            // Save Change until an agreement is loaded.
            this.currentOrderAgreement = "";
            buttonOrderAgreementDateChange.Enabled = false;
            buttonOrderAgreementBillDateChange.Enabled = false;
            this.buttonOrderAgreementSaveChange.Enabled = false;
            buttonOrderAgreementAdd.Enabled = false;
            buttonOrderAgreementDelete.Enabled = false;
            dateTimePickerOrderAgreementOrderDate.Value = System.DateTime.Now;
            dateTimePickerOrderAgreementBillStartDate.Value = System.DateTime.Now;
            dateTimePickerOrderAgreementStartDate.Value = System.DateTime.Now;
            dateTimePickerOrderAgreementCanceledDate.Value = System.DateTime.Now;
            dateTimePickerOrderAgreementCanceledDate.Enabled = false;
            dateTimePickerOrderAgreementBillStartDate.Enabled = true;
            dateTimePickerOrderAgreementStartDate.Enabled = true;
            textBoxOrderAgreementOrderNumber.Text = "";
            this.comboBoxOrderAgreementCustomerNumber.Text = "";
            this.comboBoxOrderAgreementOrganisationNumber.Text = "";
            this.comboBoxOrderAgreementCustomerName.Text = "";
            this.comboBoxOrderAgreementYourReference.Text = "";
            // The your-reference dropdown is emptied as well as its text, so no suggestions from
            // the previous customer remain.
            comboBoxOrderAgreementYourReference.Items.Clear();
            this.comboBoxOrderAgreementNumber.Text = "";
            this.comboBoxOrderAgreementName.Text = "";
            this.comboBoxOrderAgreementAmount.Text = "1";
            this.comboBoxOrderAgreementOurReference.Text = "";
            // The zero price is formatted through ConvertToPrice with no currency, so it matches
            // how typed prices are shown after leaving the box.
            this.textBoxOrderAgreementPrice.Text = ConvertToPrice("", "0", false, false);
            this.comboBoxOrderAgreementDiscount.Text = "0";
            this.comboBoxOrderAgreementLength.Text = "1";
            this.comboBoxOrderAgreementBillIntervall.Text = "1";
            this.comboBoxOrderAgreementCancelTime.Text = "1";
            this.textBoxOrderAgreementDescription.Text = "";
            this.comboBoxOrderAgreementCampaign.Text = "";
            this.comboBoxOrderAgreementSupplier.Text = "";
            this.textBoxOrderAgreementReference.Text = "";
            this.textBoxOrderAgreementOther.Text = "";
            this.textBoxOrderAgreementCurrency.Text = "";
            this.textBoxOrderAgreementVat.Text = "";
            checkBoxOrderAgreementRenew.Checked = false;
            checkBoxOrderAgreementUpdatePrice.Checked = false;
            checkBoxOrderAgreementCanceled.Checked = false;
            this.checkBoxOrderAgreementCanceled.Enabled = false;
            checkBoxOrderAgreementTerminated.Checked = false;
            this.checkBoxOrderAgreementTerminated.Enabled = false;
            this.checkBoxOrderAgreementKeepBilling.Checked = false;
            this.textBoxOrderAgreementStart.Text = System.DateTime.Now.ToShortDateString();
            this.textBoxOrderAgreementBillStart.Text = System.DateTime.Now.ToShortDateString();
            Users2 user = this.loggedInUser;
            // The month boxes are enabled only when the user may save new or changed orders.
            // Without either permission their Enabled state is left as it was, while their Checked
            // state is cleared below in every case.
            if ((user.OrderSaveNew != 0) || (user.OrderSaveChanges != 0))
            {
                this.checkBoxOrderAgreementJan.Enabled = true;
                this.checkBoxOrderAgreementFeb.Enabled = true;
                this.checkBoxOrderAgreementMar.Enabled = true;
                this.checkBoxOrderAgreementApr.Enabled = true;
                this.checkBoxOrderAgreementMay.Enabled = true;
                this.checkBoxOrderAgreementJun.Enabled = true;
                this.checkBoxOrderAgreementJul.Enabled = true;
                this.checkBoxOrderAgreementAug.Enabled = true;
                this.checkBoxOrderAgreementSep.Enabled = true;
                this.checkBoxOrderAgreementOct.Enabled = true;
                this.checkBoxOrderAgreementNov.Enabled = true;
                this.checkBoxOrderAgreementDec.Enabled = true;
            }
            checkBoxOrderAgreementJan.Checked = false;
            checkBoxOrderAgreementFeb.Checked = false;
            checkBoxOrderAgreementMar.Checked = false;
            checkBoxOrderAgreementApr.Checked = false;
            checkBoxOrderAgreementMay.Checked = false;
            checkBoxOrderAgreementJun.Checked = false;
            checkBoxOrderAgreementJul.Checked = false;
            checkBoxOrderAgreementAug.Checked = false;
            checkBoxOrderAgreementSep.Checked = false;
            checkBoxOrderAgreementOct.Checked = false;
            checkBoxOrderAgreementNov.Checked = false;
            checkBoxOrderAgreementDec.Checked = false;
            this.textBoxOrderAgreementDaysBeforeBill.Text = "0";
            this.selectedOrderAgreementPriceGroup = "";
            this.selectedOrderAgreementPrice1 = "";
            this.selectedOrderAgreementPrice2 = "";
            this.selectedOrderAgreementPrice3 = "";
            this.selectedOrderAgreementPrice4 = "";
            this.selectedOrderAgreementPrice5 = "";
            // Called after all fields are reset, so every control is recolored as saved and the
            // Add, Save Change and Offer buttons end up disabled.
            OrderAgreementSaved();
            RecalculateOrderAgreementDates();
            // The note button is refreshed against the now-empty agreement ID.
            UpdateNoteButton("OrderAgreement", this.currentOrderAgreement, this.buttonOrderAgreementNote);
            UpdateButtonOfferText(this.buttonOrderAgreementOffer, false);
            // Change tracking is re-enabled only after every programmatic reset, so the next edit
            // by the user is the first one recolored.
            this.boolChangeText = true;
        }

        /// <summary>
        /// The recolor and save-button steps run only while the price box has focus, that is, while
        /// the user is typing in it; code that sets the text still triggers the price
        /// recalculation. The monthly price box is recolored along with it.
        /// </summary>
        private void textBoxOrderAgreementPrice_TextChanged(object sender, EventArgs e)
        {
            if (textBoxOrderAgreementPrice.Focused == true)
            {
                ValidateTextBoxChange(textBoxOrderAgreementPrice);
                ValidateTextBoxChange(textBoxOrderAgreementMonthlyPrice);
                OrderAgreementTextBoxChanged();
                PriceTextChanged(textBoxOrderAgreementPrice);
            }
            UpdateAgreementPrice();
        }

        /// <summary>
        /// A discount change recolors the field, may enable Save Change and recalculates the
        /// agreement price.
        /// </summary>
        private void comboBoxOrderAgreementDiscount_TextChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateComboBoxChange(this.comboBoxOrderAgreementDiscount);
            //Save Changes button
            OrderAgreementTextBoxChanged();
            //Update agreement price to new discount
            UpdateAgreementPrice();
        }

        /// <summary>
        /// The length only affects the save state; the price is not recalculated.
        /// </summary>
        private void comboBoxOrderAgreementLength_TextChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateComboBoxChange(this.comboBoxOrderAgreementLength);
            //Save Changes button
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// Unlike the length, the bill interval also recalculates the agreement price.
        /// </summary>
        private void comboBoxOrderAgreementBillIntervall_TextChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateComboBoxChange(this.comboBoxOrderAgreementBillIntervall);
            //Save Changes button
            OrderAgreementTextBoxChanged();
            UpdateAgreementPrice();
        }

        /// <summary>
        /// The cancel time only affects the save state; the price is not recalculated.
        /// </summary>
        private void comboBoxOrderAgreementCancelTime_TextChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateComboBoxChange(this.comboBoxOrderAgreementCancelTime);
            //Save Changes button
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// Free-text description edits only recolor and may enable Save Change.
        /// </summary>
        private void textBoxOrderAgreementDescription_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(this.textBoxOrderAgreementDescription);
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// Same handling as the description: recolor and save-button check only.
        /// </summary>
        private void textBoxOrderAgreementOther_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(this.textBoxOrderAgreementOther);
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// When focus leaves, the typed price is reformatted with the agreement's current currency.
        /// The new text raises TextChanged again, and the price is recalculated from it.
        /// </summary>
        private void textBoxOrderAgreementPrice_Leave(object sender, EventArgs e)
        {
            textBoxOrderAgreementPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text, textBoxOrderAgreementPrice.Text, false, false);
        }

        /// <summary>
        /// When focus leaves, the typed discount is run through GetDoubleFromString with the
        /// arguments false and 100, and its result replaces the text.
        /// </summary>
        private void comboBoxOrderAgreementDiscount_Leave(object sender, EventArgs e)
        {
            //Validate discount
            comboBoxOrderAgreementDiscount.Text = GetDoubleFromString(comboBoxOrderAgreementDiscount.Text, false, 100);
        }

        /// <summary>
        /// All four conditions must hold: an agreement is loaded, change tracking is on, and both
        /// the agreement number and the customer number are filled. This method only ever enables
        /// the button; OrderAgreementSaved and OrderAgreementClear disable it again.
        /// </summary>
        private void OrderAgreementTextBoxChanged()
        {
            //Save Changes button
            if (!string.IsNullOrEmpty(this.currentOrderAgreement) && this.boolChangeText == true && !string.IsNullOrEmpty(this.comboBoxOrderAgreementNumber.Text)
                && !string.IsNullOrEmpty(this.comboBoxOrderAgreementCustomerNumber.Text))
            {
                this.buttonOrderAgreementSaveChange.Enabled = true;
            }
        }

        /// <summary>
        /// The same rule for the order-service tab, applied to buttonOrderServiceChange and
        /// currentOrderService.
        /// </summary>
        private void OrderServiceTextBoxChanged()
        {
            if (!string.IsNullOrEmpty(this.currentOrderService) && this.boolChangeText == true && !string.IsNullOrEmpty(this.comboBoxOrderServiceNumber.Text)
                && !string.IsNullOrEmpty(this.comboBoxOrderServiceCustomerNumber.Text))
            {
                this.buttonOrderServiceChange.Enabled = true;
            }
        }

        /// <summary>
        /// A change in amount recolors the field, may enable Save Change and recalculates the
        /// agreement price.
        /// </summary>
        private void comboBoxOrderAgreementAmount_TextChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateComboBoxChange(this.comboBoxOrderAgreementAmount);
            //Save Changes button
            OrderAgreementTextBoxChanged();
            //Update agreement price to new amount
            UpdateAgreementPrice();
        }

        /// <summary>
        /// Toggling update-price only recolors the checkbox and may enable Save Change.
        /// </summary>
        private void checkBoxOrderAgreementUpdatePrice_CheckedChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateCheckBoxChange(this.checkBoxOrderAgreementUpdatePrice);
            //Save Changes button
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// The color depends only on boolChangeText, not on the stored value, so a box toggled back
        /// to its saved state still shows the changed color until the form is saved or cleared.
        /// </summary>
        private void ValidateCheckBoxChange(CheckBox checkBoxName)
        {
            if (this.boolChangeText == false)
            {
                checkBoxName.ForeColor = this.colorSavedText;
            }
            else
            {
                checkBoxName.ForeColor = this.colorChangedText;
            }
        }

        /// <summary>
        /// Toggling renew only recolors the checkbox and may enable Save Change.
        /// </summary>
        private void checkBoxOrderAgreementRenew_CheckedChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateCheckBoxChange(this.checkBoxOrderAgreementRenew);
            //Save Changes button
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// Besides tracking the edit, the cancellation date can be edited only while the agreement
        /// is marked cancelled.
        /// </summary>
        private void checkBoxOrderAgreementCanceled_CheckedChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateCheckBoxChange(this.checkBoxOrderAgreementCanceled);
            //Save Changes button
            OrderAgreementTextBoxChanged();

            if (checkBoxOrderAgreementCanceled.Checked == true)
            {
                this.dateTimePickerOrderAgreementCanceledDate.Enabled = true;
            }
            else
            {
                this.dateTimePickerOrderAgreementCanceledDate.Enabled = false;
            }
        }

        /// <summary>
        /// Toggling terminated only recolors the checkbox and may enable Save Change.
        /// </summary>
        private void checkBoxOrderAgreementTerminated_CheckedChanged(object sender, EventArgs e)
        {
            //Checks before updating
            ValidateCheckBoxChange(this.checkBoxOrderAgreementTerminated);
            //Save Changes button
            OrderAgreementTextBoxChanged();
        }

        /// <summary>
        /// Shows the bill form and records Bill as the current action.
        /// </summary>
        private void buttonBill_Click(object sender, EventArgs e)
        {
            MakeFormVisible(BillForm);
            currentAction = Form1.Action.Bill;
        }


        private void BillListUpdate(string sqlString, string customerGroup)  // Updates the Bill table with information from the database
        {
            // The list is cleared before the query runs, so after a SQL error it stays empty.
            listViewBill.Items.Clear();
            ProcessStart();

            string extraSqlString = "";
            string extraSqlString1 = extraSqlString;
            string extraSqlString2 = extraSqlString;
            // The group test compares against an empty string, so a null customerGroup still adds
            // the join; the parameter is then sent as DBNull.
            if (customerGroup != extraSqlString)
            {
                extraSqlString1 = ",CustomerGroup, CustomerGroupPost";
                extraSqlString2 = " AND CustomerGroupPost.CustomerGroupID = CustomerGroup.CustomerGroupID AND CustomerGroup.Name = @CustomerGroup AND CustomerGroupPost.CustomerID = Customer.CustomerID  AND CustomerGroupPost.Active = 'True' ";
            }

            string sortNumber = "";
            string sortNumber2 = sortNumber;
            // For example, when sqlOrderResults is "DESC", the query ends with " ORDER BY
            // Bill.BillNumber DESC"; when it is empty, no ORDER BY clause is added.
            if (this.sqlOrderResults != sortNumber)
            {
                sortNumber2 = " ORDER BY Bill.BillNumber " + this.sqlOrderResults;
            }

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(this.databaseConnection2);

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string sqlString2 = "";
                sqlString2 = "SELECT " + strSqlRowMaxBill + "Bill.Active,Bill.BillNumber,Bill.OCR,Bill.CustomerID,Bill.BillDate,Bill.DueDate,Bill.Billed,Bill.Paid,Bill.Collect,Bill.Terminated,Customer.Name,Customer.CustomerNumber FROM Bill, Customer" + extraSqlString1 + " WHERE Bill.Active = 'True' AND Bill.CustomerID = Customer.CustomerID " + extraSqlString2 + sqlString + sortNumber2;
                myCommand.CommandText = string.Format(sqlString2, this.Name);
                if (customerGroup != extraSqlString)
                {
                    // The parameter is added only in the branch that placed @CustomerGroup in the
                    // query text, so the query text and the parameter set always agree.
                    myCommand.Parameters.AddWithValue("@CustomerGroup", (object)customerGroup ?? DBNull.Value);
                }
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    while (myReader.Read())
                    {
                        // The four flag columns are read through their string form, so each must
                        // read as True or False for Convert.ToBoolean.
                        BillAddItem(myReader["BillNumber"].ToString(), myReader["BillDate"].ToString(), myReader["DueDate"].ToString(), myReader["CustomerNumber"].ToString(), myReader["Name"].ToString(),
                        myReader["OCR"].ToString(), System.Convert.ToBoolean(myReader["Billed"].ToString()), System.Convert.ToBoolean(myReader["Terminated"].ToString()),
                        System.Convert.ToBoolean(myReader["Paid"].ToString()), System.Convert.ToBoolean(myReader["Collect"].ToString()));
                    }
                }
            }
            catch (SqlException SqlExc)
            {
                SqlExceptionError(SqlExc);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // The read is logged as a multi-row select, with "-1" in place of a single record ID.
            InsertLogEntry(SqlTransactionType.MultiSelect, "Bill", "-1");
            ProcessStop();
        }

        private void BillListUpdate(string sqlString)
        {
            // A bill list without the customer group filter; an empty group skips the join.
            BillListUpdate(sqlString, "");
        }

        /// <summary>
        /// Adds one bill row. Both dates are reparsed and shown in short date format for the
        /// current culture; if either fails to parse, both show "Wrong format". The four flags are
        /// shown as strStandard_Yes or strStandard_No, and the subitem order must match
        /// listViewBill's column order.
        /// </summary>
        private void BillAddItem(string billNumber, string date, string dueDate, string customerNumber, string customerName, string OCR, bool billed, bool terminated, bool paid, bool collect)
        {
            try
            {
                // The due date is parsed in the same try block, so a bad due date also replaces a
                // bill date that parsed correctly.
                DateTime BillDate = Convert.ToDateTime(date);
                date = Convert.ToString(BillDate.ToShortDateString());
                DateTime BillDate2 = Convert.ToDateTime(dueDate);
                dueDate = Convert.ToString(BillDate2.ToShortDateString());
            }
            catch (Exception)
            {
                string strWrongFormat = "Wrong format";
                date = strWrongFormat;
                dueDate = strWrongFormat;
            }

            string strBilled;
            if (billed == false)
            {
                strBilled = this.strStandard_No;
            }
            else
            {
                strBilled = this.strStandard_Yes;
            }

            string strPaid;
            if (paid == false)
            {
                strPaid = this.strStandard_No;
            }
            else
            {
                strPaid = this.strStandard_Yes;
            }

            string strCollect;
            if (collect == false)
            {
                strCollect = this.strStandard_No;
            }
            else
            {
                strCollect = this.strStandard_Yes;
            }

            string strTerminated;
            if (terminated == false)
            {
                strTerminated = this.strStandard_No;
            }
            else
            {
                strTerminated = this.strStandard_Yes;
            }

            // The bill number is the row's Text, which SelectBill later reads to load the bill.
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = billNumber;        // ID
            listViewItem.SubItems.Add(date);          // Date
            listViewItem.SubItems.Add(dueDate);   // Duedate
            listViewItem.SubItems.Add(customerNumber);         // CustomerNumber
            listViewItem.SubItems.Add(customerName);         // CustomerName
            listViewItem.SubItems.Add(OCR);         // OCR
            listViewItem.SubItems.Add(strBilled);         // Billed
            listViewItem.SubItems.Add(strTerminated);         // Terminated
            listViewItem.SubItems.Add(strPaid);         // Paid
            listViewItem.SubItems.Add(strCollect);         // Collect
            listViewBill.Items.Add(listViewItem);
        }

        /// <summary>
        /// Finds the first selected row and loads that bill by bill number, doubling single quotes
        /// so the number stays inside the SQL literal. If no row is selected, index reaches Count
        /// and nothing is loaded; an empty list is skipped by the outer check.
        /// </summary>
        private void SelectBill(ListView listView)
        {
            if (0 < listView.Items.Count)
            {
                int index = 0;
                do
                {
                    if (listView.Items[index].Selected == true)
                    {
                        break;

                    }
                    index = index + 1;
                } while (index < listView.Items.Count);

                if (index < listView.Items.Count)
                {
                    LoadSelectedBill("Bill.BillNumber = '" + listView.Items[index].Text.Replace("'", "''") + "'");
                }
            }
        }
    }
}
