/*
 * Keeps the logged-in user's rights and the licence type in force on the form's edit and delete
 * buttons, and sends menu and button clicks to the dialog forms they open. Each EnabledChanged
 * handler runs whenever other code switches its button on or off. When the matching right on
 * loggedInUser is None, it switches the button straight back off. It never turns a button on, so
 * it can only narrow what the enabling code allows. Click handlers first copy parsed field values
 * or a template kind onto the target form, then set currentAction, then show the form, and they
 * stop before the last two steps when parsing fails.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region Button events

        /// <summary>
        /// Only vetoes: when TemplateSaveChanges is None, any attempt to enable this button is
        /// undone in the same event. Setting Enabled to false here raises EnabledChanged once more,
        /// but that second pass finds the button already off and changes nothing, so the handler
        /// cannot loop.
        /// </summary>
        private void buttonTemplateAgreementSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TemplateSaveChanges == UserAccess.None)
            {
                buttonTemplateAgreementSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Delete buttons check the Delete right, independent of both save rights, so a user may
        /// save template changes yet be blocked from deleting, or the reverse.
        /// </summary>
        private void buttonTemplateAgreementDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TemplateDelete == UserAccess.None)
            {
                buttonTemplateAgreementDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The fee tab's save-new button is checked against TemplateSaveNew, while its save-changes
        /// button below is checked against TemplateSaveChanges; the two rights are separate.
        /// </summary>
        private void buttonTemplateFeeSaveNew_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TemplateSaveNew == UserAccess.None)
            {
                buttonTemplateFeeSaveNew.Enabled = false;
            }
        }

        private void buttonTemplateFeeSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TemplateSaveChanges == UserAccess.None)
            {
                buttonTemplateFeeSaveChanges.Enabled = false;
            }
        }

        private void buttonTemplateFeeDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TemplateDelete == UserAccess.None)
            {
                buttonTemplateFeeDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Adding a service order needs OrderSaveNew; changing and deleting it are checked in the
        /// two handlers that follow, against OrderSaveChanges and OrderDelete.
        /// </summary>
        private void buttonOrderServiceAdd_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderSaveNew == UserAccess.None)
            {
                buttonOrderServiceAdd.Enabled = false;
            }
        }

        private void buttonOrderServiceChange_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges == UserAccess.None)
            {
                buttonOrderServiceChange.Enabled = false;
            }
        }

        private void buttonOrderServiceDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderDelete == UserAccess.None)
            {
                buttonOrderServiceDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Two independent vetoes are joined by ||, so either one disables the button. Example:
        /// OrderSaveNew Full and licenseType 12 gives false || true, and the button goes off;
        /// OrderSaveNew Full and licenseType 33 gives false || false, and the button keeps whatever
        /// state it was given.
        /// </summary>
        private void buttonOrderAgreementAdd_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderSaveNew == UserAccess.None
                || (licenseType != 33 && licenseType != 55))
            {
                buttonOrderAgreementAdd.Enabled = false;
            }
        }

        /// <summary>
        /// Saving changes to an agreement order uses the same licenseType test as adding one, here
        /// paired with OrderSaveChanges.
        /// </summary>
        private void buttonOrderAgreementSaveChange_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges == UserAccess.None
                || (licenseType != 33 && licenseType != 55))
            {
                buttonOrderAgreementSaveChange.Enabled = false;
            }
        }

        /// <summary>
        /// Deleting an agreement order is not tied to licenseType: with OrderDelete above None, the
        /// button keeps the state other code gives it on any licence.
        /// </summary>
        private void buttonOrderAgreementDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderDelete == UserAccess.None)
            {
                buttonOrderAgreementDelete.Enabled = false;
            }
        }

        /// <summary>
        /// The fee order buttons follow the same three order rights as the service order buttons,
        /// with no licence test.
        /// </summary>
        private void buttonOrderFeeSaveNew_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderSaveNew == UserAccess.None)
            {
                buttonOrderFeeSaveNew.Enabled = false;
            }
        }

        private void buttonOrderFeeSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges == UserAccess.None)
            {
                buttonOrderFeeSaveChanges.Enabled = false;
            }
        }

        private void buttonOrderFeeDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.OrderDelete == UserAccess.None)
            {
                buttonOrderFeeDelete.Enabled = false;
            }
        }

        /// <summary>
        /// No bill button here checks BillSaveNew; ValidateFormForUser ties that right to
        /// buttonBill instead.
        /// </summary>
        private void buttonBillSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == UserAccess.None)
            {
                buttonBillSaveChanges.Enabled = false;
            }
        }

        private void buttonBillDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.BillDelete == UserAccess.None)
            {
                buttonBillDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Dividing a bill is checked against BillSaveChanges, not a right of its own, so anyone
        /// who may change bills may also divide them.
        /// </summary>
        private void buttonBillDivide_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == UserAccess.None)
            {
                buttonBillDivide.Enabled = false;
            }
        }

        /// <summary>
        /// Merging follows the same BillSaveChanges check as dividing.
        /// </summary>
        private void buttonBillMerge_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == UserAccess.None)
            {
                buttonBillMerge.Enabled = false;
            }
        }

        /// <summary>
        /// Reminder buttons reuse the bill rights: saving follows BillSaveChanges and deleting
        /// follows BillDelete.
        /// </summary>
        private void buttonBillRemindSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == UserAccess.None)
            {
                buttonBillRemindSaveChanges.Enabled = false;
            }
        }

        private void buttonBillRemindDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.BillDelete == UserAccess.None)
            {
                buttonBillRemindDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Each payment button maps one to one onto a payment right: save new, save changes and
        /// delete.
        /// </summary>
        private void buttonPaymentSaveNew_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.PaymentSaveNew == UserAccess.None)
            {
                buttonPaymentSaveNew.Enabled = false;
            }
        }

        private void buttonPaymentSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.PaymentSaveChanges == UserAccess.None)
            {
                buttonPaymentSaveChanges.Enabled = false;
            }
        }

        private void buttonPaymentDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.PaymentDelete == UserAccess.None)
            {
                buttonPaymentDelete.Enabled = false;
            }
        }

        private void buttonMainTicketSaveNew_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TicketSaveNew == UserAccess.None)
            {
                buttonMainTicketSaveNew.Enabled = false;
            }
        }

        private void buttonMainTicketSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TicketSaveChanges == UserAccess.None)
            {
                buttonMainTicketSaveChanges.Enabled = false;
            }
        }

        private void buttonMainTicketDelete_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TicketDelete == UserAccess.None)
            {
                buttonMainTicketDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Saving a new ticket note is checked against TicketSaveChanges, not TicketSaveNew, so
        /// adding a note counts as a change to the ticket.
        /// </summary>
        private void buttonTicketNoteSaveNew_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TicketSaveChanges == UserAccess.None)
            {
                buttonTicketNoteSaveNew.Enabled = false;
            }
        }

        private void buttonTicketNoteSaveChanges_EnabledChanged(object sender, System.EventArgs e)
        {
            if (loggedInUser.TicketSaveChanges == UserAccess.None)
            {
                buttonTicketNoteSaveChanges.Enabled = false;
            }
        }
         
        /// <summary>
        /// currentAction is set before the dialog is shown, so the value is already in place when
        /// MakeDialogFormVisible runs.
        /// </summary>
        private void toolStripMenuItemUserSettings_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.UserSettings;
            MakeDialogFormVisible(UserSettingsForm);
        }
        
        private void toolStripMenuItemServer_Click(object sender, System.EventArgs e)
        {
            SelectServer();
        }
        #endregion

        #region Select server
        
        /// <summary>
        /// The server dialog opens only for licenseType 33 or 55, the same pair that gates adding
        /// and saving agreement orders; any other value shows a stop box and leaves currentAction
        /// as it was.
        /// </summary>
        private void SelectServer()
        {
            if (licenseType == 33 || licenseType == 55)
            {
                currentAction = Action.ServerSelection;
                MakeDialogFormVisible(ServerSelectionForm );
            }
            else
            {
                // strStandard_ErrorMessage is the caption and the Stop icon marks the box as an
                // error; no dialog is opened after it.
                System.Windows.Forms.MessageBox.Show("Det gick inte att koppla till den lokala TeldeLio servern. Kontrollera att servern körs innan du fortsätter." , strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        
        #endregion
        
        private void buttonPaymentOcr_Click_1(object sender, System.EventArgs e)
        {
            
        }
        
        /// <summary>
        /// Fills ChangeBillDateForm from four fields before opening it. All four conversions share
        /// one try, so the first FormatException shows its message and returns before currentAction
        /// or the dialog is touched. Values parsed before the failing field have already been
        /// written to the form and stay there.
        /// </summary>
        private void buttonOrderAgreementBillDateChange_Click(object sender, System.EventArgs e)
        {
            DateTime dateBillStart;
            
            try
            {
                DateTime dateAgreementStart = System.Convert.ToDateTime(textBoxOrderAgreementStart.Text);
                ChangeBillDateForm.dateAgreementStart = dateAgreementStart;
                
                DateTime dateAgreementEnd = System.Convert.ToDateTime(textBoxOrderAgreementEnd.Text);
                ChangeBillDateForm.dateAgreementEnd = dateAgreementEnd;
                
                // The combo's text is parsed, so a typed "12" gives intBillIntervall 12, while
                // text such as "12 m" throws FormatException and aborts. Only FormatException is
                // caught here; Convert.ToInt32 reports a number beyond the int range with
                // OverflowException instead.
                ChangeBillDateForm.intBillIntervall = System.Convert.ToInt32(comboBoxOrderAgreementBillIntervall.Text);
                
                dateBillStart = System.Convert.ToDateTime(textBoxOrderAgreementBillStart.Text);
                ChangeBillDateForm.dateBillStart = dateBillStart;
            }
            catch (FormatException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            
            // Reached only after all four fields parsed.
            currentAction = Action.ChangeBillDate;
            MakeDialogFormVisible(ChangeBillDateForm);
        }
        
        /// <summary>
        /// Follows the same pattern as the bill date handler, with two inputs: the agreement start
        /// and the length combo. A FormatException in either shows the message and skips opening
        /// ChangeAgreementDateForm.
        /// </summary>
        private void buttonOrderAgreementDateChange_Click(object sender, System.EventArgs e)
        {
            try
            {
                DateTime dateAgreementStart = System.Convert.ToDateTime(textBoxOrderAgreementStart.Text);
                ChangeAgreementDateForm.dateAgreementStart = dateAgreementStart;
                
                ChangeAgreementDateForm.intLength = System.Convert.ToInt32(comboBoxOrderAgreementLength.Text);
            }
            catch (FormatException ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            
            currentAction = Action.ChangeAgreementDate;
            MakeDialogFormVisible(ChangeAgreementDateForm);
        }
        
        private void buttonChangePost_Click(object sender, System.EventArgs e)
        {
            SelectPostFromBill();
        }

        /// <summary>
        /// Opens ChangeBillPostForm for a row of listViewAgreementPost. The row's type column,
        /// SubItems[1], is matched against strStandard_OrderAgreement, strStandard_OrderService and
        /// strStandard_OrderFee to choose the PostType, and SubItems[2] supplies postNumber. Each
        /// message is picked by selectedLanguage, and the last text in each chain serves every
        /// other code.
        /// </summary>
        private void SelectPostFromBill()
        {
            bool selected = true;
            int i;
            string strErrorMessage;

            // A single row is selected for the user and the list given focus, so the scan below
            // finds it without a click; with two or more rows the user's own selection is used.
            if (listViewAgreementPost.Items.Count == 1)
            {
                listViewAgreementPost.Items[0].Selected = true;
                this.listViewAgreementPost.Select();
            }
            else if (listViewAgreementPost.Items.Count == 0)
            {
                // An empty list ends here with an information box, before the scan.
                if (selectedLanguage == "en")
                {
                    strErrorMessage = "There is no item.";
                }
                else if (selectedLanguage == "no")
                {
                    strErrorMessage = "Der er ingen oppføring.";
                }
                else if (selectedLanguage == "de")
                {
                    strErrorMessage = "Der er ikke noget element.";
                }
                else if (selectedLanguage == "fi")
                {
                    strErrorMessage = "Ei laskutusta.";
                }
                else
                {
                    strErrorMessage = "Det finns ingen post.";
                }

                System.Windows.Forms.MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return;
            }
            
            // GET SELECTED POST
            for (i=0; i<=listViewAgreementPost.Items.Count - 1; i++)
            {
                // selected is always true, so this tests whether the row is selected. Rows are
                // scanned from index 0 and the first selected row of a known type wins; later
                // selected rows are never reached because every match returns.
                if (listViewAgreementPost.Items[i].Selected == selected)
                {
                    // CHECK TYPE AND OPEN
                    if (listViewAgreementPost.Items[i].SubItems[1].Text == strStandard_OrderAgreement)
                    {
                        // OPEN ORDER
                        ChangeBillPostForm.postNumber = listViewAgreementPost.Items[i].SubItems[2].Text;
                        // billID is taken from currentBill, so the dialog is tied to the bill held
                        // in that field, not to a value stored in the row.
                        ChangeBillPostForm.billID = currentBill;
                        ChangeBillPostForm.currentPostType = ChangeBillPost.PostType.Agreement;
                        currentAction = Action.ChangeBillPost;
                        MakeDialogFormVisible(ChangeBillPostForm);
                        // Returning here skips the must-be-selected message that follows the loop.
                        return;
                    }
                    else if (listViewAgreementPost.Items[i].SubItems[1].Text == strStandard_OrderService)
                    {
                        // OPEN ORDER
                        ChangeBillPostForm.postNumber = listViewAgreementPost.Items[i].SubItems[2].Text;
                        ChangeBillPostForm.billID = currentBill;
                        ChangeBillPostForm.currentPostType = ChangeBillPost.PostType.Service;
                        currentAction = Action.ChangeBillPost;
                        MakeDialogFormVisible(ChangeBillPostForm);
                        return;
                    }
                    else if (listViewAgreementPost.Items[i].SubItems[1].Text == strStandard_OrderFee)
                    {
                        // OPEN ORDER
                        ChangeBillPostForm.postNumber = listViewAgreementPost.Items[i].SubItems[2].Text;
                        ChangeBillPostForm.billID = currentBill;
                        ChangeBillPostForm.currentPostType = ChangeBillPost.PostType.Fee;
                        currentAction = Action.ChangeBillPost;
                        MakeDialogFormVisible(ChangeBillPostForm);
                        return;
                    }
                }
            }
            
            // Reached when no row is selected, or when every selected row has a type text that
            // matches none of the three constants; both cases get the same message.
            if (selectedLanguage == "en")
            {
                strErrorMessage = "An item must be selected.";
            }
            else if (selectedLanguage == "no")
            {
                strErrorMessage = "En oppføring må velges.";
            }
            else if (selectedLanguage == "de")
            {
                strErrorMessage = "Et element må vælges.";
            }
            else if (selectedLanguage == "fi")
            {
                strErrorMessage = "Laskuosa on valittava.";
            }
            else
            {
                strErrorMessage = "En post måste vara markerad.";
            }

            System.Windows.Forms.MessageBox.Show(strErrorMessage, GetMessageTitle(strErrorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        
        private void toolStripMenuItemAbout_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.About;
            MakeDialogFormVisible(AboutForm);
        }
        
        /// <summary>
        /// Template search is opened with MakeFormVisible, not MakeDialogFormVisible as the other
        /// actions here. currentTemplate is set before the form is shown, so the form has its
        /// template kind when it appears.
        /// </summary>
        private void buttonOrderServiceTemplateSearch_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.TemplateSearch;
            TemplateSearchForm.currentTemplate = TemplateSearch.Template.Service;
            MakeFormVisible(TemplateSearchForm);
        }

        /// <summary>
        /// button2 and button3 do the same as buttonTemplateAgreementSearch and
        /// buttonTemplateFeeSearch; the search openers differ only in the Template value they set.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.TemplateSearch;
            TemplateSearchForm.currentTemplate = TemplateSearch.Template.Agreement;
            MakeFormVisible(TemplateSearchForm);
        }

        private void button3_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.TemplateSearch;
            TemplateSearchForm.currentTemplate = TemplateSearch.Template.Fee;
            MakeFormVisible(TemplateSearchForm);
        }

        /// <summary>
        /// The template tab's search buttons open the same TemplateSearchForm as the order tab's,
        /// each with the matching Template value.
        /// </summary>
        private void buttonTemplateServiceSearch_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.TemplateSearch;
            TemplateSearchForm.currentTemplate = TemplateSearch.Template.Service;
            MakeFormVisible(TemplateSearchForm);
        }

        private void buttonTemplateAgreementSearch_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.TemplateSearch;
            TemplateSearchForm.currentTemplate = TemplateSearch.Template.Agreement;
            MakeFormVisible(TemplateSearchForm);
        }

        private void buttonTemplateFeeSearch_Click(object sender, System.EventArgs e)
        {
            currentAction = Action.TemplateSearch;
            TemplateSearchForm.currentTemplate = TemplateSearch.Template.Fee;
            MakeFormVisible(TemplateSearchForm);
        }
    }
}
