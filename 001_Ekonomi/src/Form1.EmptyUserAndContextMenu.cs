/*
 * Resets the logged-in user to a blank Users2 that holds no rights, and enforces the user's rights
 * in the UI. EnabledChanged handlers on customer, bill and order controls turn a control back off,
 * or make it read-only, whenever other code enables it and the user lacks the matching right.
 * ShowContextMenu builds the list-view context menu from the shared currentListView field,
 * loggedInUser and, for some order and customer items, the licenseType field. Callers such as
 * listViewOrderAgreement_MouseDown must set currentListView before calling it. The clear and
 * export menu handlers switch on that same field to pick which list to empty or which export form
 * to open.
 */
using System;
using System.IO.Compression;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Media;
using System.Net.Mail;
using System.DirectoryServices.ActiveDirectory;
using ZXing;
using System.Management;

namespace Ekonomi
{
    public partial class Form1 : Form
    {




        #region User
        /// <summary>
        /// Replaces loggedInUser with a new Users2 in which every right is withheld. Each
        /// Read/SaveNew/SaveChanges/Delete level becomes UserAccess.None, each MaxSearchResults
        /// limit becomes 0, each feature and Log flag becomes false, and the name and password
        /// become empty strings. Rights checks elsewhere in this file then fail, for example
        /// OrderSaveNew == UserAccess.Full.
        /// </summary>
        void DeclareEmptyUser()
        {
            // Disposes the previous user object first. If loggedInUser is null or does not
            // implement IDisposable, the 'as' cast yields null and the Dispose call throws a
            // NullReferenceException. That exception, and any thrown by Dispose itself, is
            // swallowed by the empty catch, so the reset always goes on.
            try
            {
                ((IDisposable)(loggedInUser as IDisposable)).Dispose();
            }
            catch
            {
            }

            // The new object is stored in loggedInUser at once, so the assignments below can go
            // through either newUser or loggedInUser and still change the same instance.
            Users2 newUser = new Users2();
            loggedInUser = newUser;

            newUser.UserName = "";
            loggedInUser.FullName = "";
            loggedInUser.Password = "";
            // Zero is the criteria value for this blank user; no password rule is checked here.
            loggedInUser.PasswordCriteria = 0;
            loggedInUser.Admin = false;

            // Each entity group gets the same four access levels (read, save new, save changes,
            // delete). Groups that are searched in lists also get a result limit, which is set to
            // 0 here.
            loggedInUser.CustomerRead = UserAccess.None;
            loggedInUser.CustomerSaveNew = UserAccess.None;
            loggedInUser.CustomerSaveChanges = UserAccess.None;
            loggedInUser.CustomerDelete = UserAccess.None;
            loggedInUser.CustomerMaxSearchResults = 0;

            loggedInUser.TemplateRead = UserAccess.None;
            loggedInUser.TemplateSaveNew = UserAccess.None;
            loggedInUser.TemplateSaveChanges = UserAccess.None;
            loggedInUser.TemplateDelete = UserAccess.None;

            loggedInUser.OrderRead = UserAccess.None;
            loggedInUser.OrderSaveNew = UserAccess.None;
            loggedInUser.OrderSaveChanges = UserAccess.None;
            loggedInUser.OrderDelete = UserAccess.None;
            loggedInUser.OrderMaxSearchResults = 0;

            loggedInUser.BillRead = UserAccess.None;
            loggedInUser.BillSaveNew = UserAccess.None;
            loggedInUser.BillSaveChanges = UserAccess.None;
            loggedInUser.BillDelete = UserAccess.None;
            loggedInUser.BillMaxSearchResults = 0;

            loggedInUser.PaymentRead = UserAccess.None;
            loggedInUser.PaymentSaveNew = UserAccess.None;
            loggedInUser.PaymentSaveChanges = UserAccess.None;
            loggedInUser.PaymentDelete = UserAccess.None;
            loggedInUser.PaymentMaxSearchResults = 0;

            loggedInUser.VerificationRead = UserAccess.None;
            loggedInUser.VerificationSaveNew = UserAccess.None;
            loggedInUser.VerificationSaveChanges = UserAccess.None;
            loggedInUser.VerificationDelete = UserAccess.None;

            loggedInUser.CompanyRead = UserAccess.None;
            loggedInUser.CompanySaveNew = UserAccess.None;
            loggedInUser.CompanySaveChanges = UserAccess.None;
            loggedInUser.CompanyDelete = UserAccess.None;

            loggedInUser.TicketRead = UserAccess.None;
            loggedInUser.TicketSaveNew = UserAccess.None;
            loggedInUser.TicketSaveChanges = UserAccess.None;
            loggedInUser.TicketDelete = UserAccess.None;

            loggedInUser.DocumentRead = UserAccess.None;
            loggedInUser.DocumentSaveNew = UserAccess.None;
            loggedInUser.DocumentSaveChanges = UserAccess.None;
            loggedInUser.DocumentDelete = UserAccess.None;
            loggedInUser.DocumentMaxSearchResults = 0;

            loggedInUser.OfferRead = UserAccess.None;
            loggedInUser.OfferSaveNew = UserAccess.None;
            loggedInUser.OfferSaveChanges = UserAccess.None;
            loggedInUser.OfferDelete = UserAccess.None;
            loggedInUser.OfferMaxSearchResults = 0;

            // Feature flags for actions that are not tied to one entity. With all of them false,
            // the context menu keeps, among others, the mass update, add note, email and export
            // items hidden or disabled.
            loggedInUser.Print = false;
            loggedInUser.Settings = false;
            loggedInUser.Backup = false;
            loggedInUser.PrintTemplate = false;
            loggedInUser.MassUpdate = false;
            loggedInUser.Export = false;
            loggedInUser.Email = false;
            loggedInUser.ChangePassword = false;

            // Log* flags for the kinds of operation (select, update, insert, delete, each in
            // single and multi form, plus export, print and email). All are turned off for the
            // blank user.
            loggedInUser.LogSelect = false;
            loggedInUser.LogMultiSelect = false;
            loggedInUser.LogUpdate = false;
            loggedInUser.LogMultiUpdate = false;
            loggedInUser.LogInsert = false;
            loggedInUser.LogMultiInsert = false;
            loggedInUser.LogDelete = false;
            loggedInUser.LogMultiDelete = false;
            loggedInUser.LogExport = false;
            loggedInUser.LogPrint = false;
            loggedInUser.LogEmail = false;
        }
        #endregion

        #region
        /// <summary>
        /// Whenever something enables this text box, it is made read-only unless the user has Full
        /// on at least one of CustomerSaveNew and CustomerSaveChanges. ReadOnly is used instead of
        /// Enabled, so the name stays readable and selectable. Changing ReadOnly does not raise
        /// EnabledChanged again.
        /// </summary>
        private void textBoxCustomerBillName_EnabledChanged(object sender, EventArgs e)
        {
            // A hard cast: if loggedInUser is not a Users2, this throws InvalidCastException
            // instead of leaving the control as it is.
            Users2 user = (Users2)loggedInUser;

            // Example: CustomerSaveNew None and CustomerSaveChanges Full means the condition is
            // false and the box stays editable. Only when neither right is Full does it become
            // read-only.
            if (user.CustomerSaveNew != UserAccess.Full && user.CustomerSaveChanges != UserAccess.Full)
            {
                this.textBoxCustomerBillName.ReadOnly = true;
            }
        }
        #endregion 

        #region
        /// <summary>
        /// Same rule as the bill-name box, but it disables the checkbox. Setting Enabled to false
        /// raises EnabledChanged again. On that second call Enabled is already false, so no further
        /// change event follows and there is no loop.
        /// </summary>
        private void checkBoxCustomerInactive_EnabledChanged(object sender, EventArgs e)
        {
            Users2 user = (Users2)loggedInUser; ;

            if (user.CustomerSaveNew != UserAccess.Full && user.CustomerSaveChanges != UserAccess.Full)
            {
                this.checkBoxCustomerInactive.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// The bill-date pickers, the comment button, the change-post button and the billed
        /// checkbox all follow one rule. They are forced off whenever they get enabled while
        /// BillSaveChanges equals the enum value with number 0. Any other access level leaves them
        /// enabled.
        /// </summary>
        private void dateTimePickerBillDate_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                dateTimePickerBillDate.Enabled = false;
            }
        }
        #endregion

        #region
        private void dateTimePickerBillDueDate_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                dateTimePickerBillDueDate.Enabled = false;
            }
        }
        #endregion

        #region
        private void dateTimePickerBillPayDate_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                dateTimePickerBillPayDate.Enabled = false;
            }
        }
        #endregion

        #region
        private void buttonBillComment_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                buttonBillComment.Enabled = false;
            }
        }
        #endregion

        #region
        private void buttonChangePost_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                buttonChangePost.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Triggered by its own button's EnabledChanged, but it disables buttonBillLoadCustomer
        /// when CustomerRead is the zero value.
        /// </summary>
        private void buttonBillCustomer_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerRead == 0)
            {
                buttonBillLoadCustomer.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// The order search buttons stay usable if the user has any non-zero level on either
        /// OrderSaveChanges or OrderSaveNew. They are disabled only when both are zero.
        /// </summary>
        private void buttonOrderServiceSearchCustomer_EnabledChanged(object sender, EventArgs e)
        {
            Users2 user = (Users2)loggedInUser;


            if (user.OrderSaveChanges == 0 && user.OrderSaveNew == 0)
            {
                this.buttonOrderServiceSearchCustomer.Enabled = false;
            }
        }
        #endregion

        #region
        private void buttonOrderServiceTemplateSearch_EnabledChanged(object sender, EventArgs e)
        {
            Users2 user = (Users2)loggedInUser;

            if (user.OrderSaveChanges == 0 && user.OrderSaveNew == 0)
            {
                this.buttonOrderServiceTemplateSearch.Enabled = false;
            }
        }
        #endregion

        #region
        private void buttonOrderAgreementSearchCustomer_EnabledChanged(object sender, EventArgs e)
        {
            Users2 user = (Users2)loggedInUser;

            if (user.OrderSaveChanges == 0 && user.OrderSaveNew == 0)
            {
                this.buttonOrderAgreementSearchCustomer.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// A stricter rule than the search buttons: the date-change button needs exactly
        /// UserAccess.Full on OrderSaveChanges. Any lower non-zero level still disables it.
        /// </summary>
        private void buttonOrderAgreementDateChange_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges != UserAccess.Full)
            {
                this.buttonOrderAgreementDateChange.Enabled = false;
            }
        }
        #endregion

        #region
        private void buttonOrderAgreementSearchTemplate_EnabledChanged(object sender, EventArgs e)
        {

            Users2 user = (Users2)loggedInUser;

            if (user.OrderSaveChanges == 0 && user.OrderSaveNew == 0)
            {
                this.buttonOrderAgreementSearchTemplate.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Same Full-only rule on OrderSaveChanges as the agreement date-change button.
        /// </summary>
        private void buttonOrderAgreementBillDateChange_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.OrderSaveChanges != UserAccess.Full)
            {
                this.buttonOrderAgreementBillDateChange.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Opening the bills of an order agreement depends on the bill read right, not on any order
        /// right. It is disabled when BillRead is zero.
        /// </summary>
        private void buttonOrderAgreementBills_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillRead == 0)
            {
                this.buttonOrderAgreementBills.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Same either-of-two rule as the other order search buttons: disabled only when
        /// OrderSaveChanges and OrderSaveNew are both zero.
        /// </summary>
        private void buttonOrderFeeSearchCustomer_EnabledChanged(object sender, EventArgs e)
        {
            Users2 user = (Users2)loggedInUser;

            if (user.OrderSaveChanges == 0 && user.OrderSaveNew == 0)
            {
                this.buttonOrderFeeSearchCustomer.Enabled = false;
            }

        }
        #endregion

        #region
        private void buttonOrderFeeSearchTemplate_EnabledChanged(object sender, EventArgs e)
        {
            Users2 user = (Users2)loggedInUser;

            if (user.OrderSaveChanges == 0 && user.OrderSaveNew == 0)
            {
                this.buttonOrderFeeSearchTemplate.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Bill edit rule again: the billed checkbox is turned off whenever BillSaveChanges is
        /// zero.
        /// </summary>
        private void checkBoxBillBilled_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                this.checkBoxBillBilled.Enabled = false;
            }
        }
        #endregion

        #region
        /// <summary>
        /// Sets currentAction before showing the OCR settings form, the same order
        /// OpenExportListForm uses for its forms.
        /// </summary>
        private void ToolStripMenuItemOcr_Click(object sender, EventArgs e)
        {
            this.currentAction = Action.OCRSettings;
            MakeFormVisible(OCRSettingsForm);
        }
        #endregion

        #region
        /// <summary>
        /// Sets the visibility and enabled state of every item in contextMenuStripListView, then
        /// shows it. Most branches test the currentListView field, not the listView argument. The
        /// argument is used only for its item count and for comparing its Name with
        /// listViewMainTicket. So the caller must update currentListView first, or the menu matches
        /// the previously clicked list. location is passed directly to
        /// ContextMenuStrip.Show(Point), which takes screen coordinates.
        /// </summary>
        private void ShowContextMenu(ListView listView, Point location, bool clearable, bool updatable)
        {
            int noItemsInList;

            // With an empty list nothing below runs and no menu appears at all, not even a menu
            // with disabled items.
            if (listView.Items.Count >= 1)
            {
                // The row-count item is disabled so it acts only as a label. For example, 12 items
                // make its text "12 rader".
                toolStripMenuItemNumberOfRows.Enabled = false;
                noItemsInList = listView.Items.Count;
                toolStripMenuItemNumberOfRows.Text = noItemsInList.ToString() + " rader";


                // The clear item shows only when the caller allows it. The listViewOrderAgreement
                // handler passes true.
                if (clearable == true)
                {
                    this.ToolStripMenuItemClear.Visible = true;
                }
                else
                {
                    this.ToolStripMenuItemClear.Visible = false;
                }


                // Mass update needs both the caller's updatable flag and the user's MassUpdate
                // right. Add note follows mass update but is always hidden on the main ticket
                // list, which is identified by Name.
                if (updatable == true)
                {
                    if (loggedInUser.MassUpdate == true)
                    {
                        this.ToolStripMenuItemMassUpdate.Visible = true;

                        if (listView.Name != listViewMainTicket.Name)
                        {
                            this.ToolStripMenuItemAddNote.Visible = true;
                        }
                        else
                        {
                            this.ToolStripMenuItemAddNote.Visible = false;
                        }

                    }
                    else
                    {
                        this.ToolStripMenuItemMassUpdate.Visible = false;
                        this.ToolStripMenuItemAddNote.Visible = false;
                    }

                }
                else
                {
                    this.ToolStripMenuItemMassUpdate.Visible = false;
                    this.ToolStripMenuItemAddNote.Visible = false;
                }

                // The add-to-bill item appears on the Bill list, but it is enabled only with Full
                // OrderSaveNew, Full BillSaveChanges and a licenseType of 33 or 55. Any other
                // combination shows it greyed out.
                if (currentListView == SelectedListView.Bill)
                {
                    this.ToolStripMenuItemOrderAddToBill.Visible = true;

                    Users2 user = (Users2)loggedInUser;
                    if (user.OrderSaveNew == UserAccess.Full && user.BillSaveChanges == UserAccess.Full &&
                        (licenseType == 33 || licenseType == 55))
                    {
                        this.ToolStripMenuItemOrderAddToBill.Enabled = true;
                    }
                    else
                    {
                        this.ToolStripMenuItemOrderAddToBill.Enabled = false;
                    }

                }
                else
                {
                    this.ToolStripMenuItemOrderAddToBill.Visible = false;
                }

                // Same rule as the Bill block above, for the reminder list and its own menu item.
                if (currentListView == SelectedListView.BillRemind)
                {
                    this.ToolStripMenuItemOrderAddToBillRemind.Visible = true;

                    Users2 user = (Users2)loggedInUser;
                    if (user.OrderSaveNew == UserAccess.Full && user.BillSaveChanges == UserAccess.Full &&
                        (licenseType == 33 || licenseType == 55))
                    {
                        this.ToolStripMenuItemOrderAddToBillRemind.Enabled = true;
                    }
                    else
                    {
                        this.ToolStripMenuItemOrderAddToBillRemind.Enabled = false;
                    }

                }
                else
                {
                    this.ToolStripMenuItemOrderAddToBillRemind.Visible = false;
                }

                // Document, email, add-order-to-customer and the order submenu appear on these
                // thirteen lists and are hidden on all others, such as the template or stock
                // lists. StripMenuItemOrder only has its visibility set here. Each of the other
                // three is enabled by its own right: DocumentSaveNew Full; OrderSaveNew Full with
                // licenseType 33 or 55; or the Email flag.
                if (currentListView == SelectedListView.OrderAgreement ||
                    currentListView == SelectedListView.OrderService ||
                    currentListView == SelectedListView.OrderFee ||
                    currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind ||
                    currentListView == SelectedListView.CreditBill ||
                    currentListView == SelectedListView.MainTicket ||
                    currentListView == SelectedListView.Payment ||
                    currentListView == SelectedListView.Offer ||
                    currentListView == SelectedListView.Customer ||
                    currentListView == SelectedListView.Document ||
                    currentListView == SelectedListView.Agreement ||
                    currentListView == SelectedListView.CancelConfirm

                    )
                {
                    this.ToolStripMenuItemDocument.Visible = true;
                    this.ToolStripMenuItemEmail.Visible = true;
                    this.ToolStripMenuItemOrderAddToCustomer.Visible = true;
                    this.StripMenuItemOrder.Visible = true;


                    if (loggedInUser.DocumentSaveNew == UserAccess.Full)
                    {
                        this.ToolStripMenuItemDocument.Enabled = true;
                    }
                    else
                    {
                        this.ToolStripMenuItemDocument.Enabled = false;
                    }

                    if (loggedInUser.OrderSaveNew == UserAccess.Full &&
                        (licenseType == 33 || licenseType == 55))
                    {
                        this.ToolStripMenuItemOrderAddToCustomer.Enabled = true;
                    }
                    else
                    {
                        this.ToolStripMenuItemOrderAddToCustomer.Enabled = false;
                    }

                    if (loggedInUser.Email == true)
                    {
                        this.ToolStripMenuItemEmail.Enabled = true;
                    }
                    else
                    {
                        this.ToolStripMenuItemEmail.Enabled = false;
                    }

                }
                else
                {
                    ToolStripMenuItemDocument.Visible = false;
                    ToolStripMenuItemEmail.Visible = false;
                    ToolStripMenuItemOrderAddToCustomer.Visible = false;
                    StripMenuItemOrder.Visible = false;
                }

                // The customer-list item uses the set above without Customer. When it applies, the
                // item is always visible, and it is enabled only with Full CustomerRead and
                // licenseType 33 or 55. Example: on the Payment list with CustomerRead None it
                // shows but is greyed out.
                if (currentListView == SelectedListView.OrderAgreement ||
                currentListView == SelectedListView.OrderService ||
                currentListView == SelectedListView.OrderFee ||
                currentListView == SelectedListView.Bill ||
                currentListView == SelectedListView.BillRemind ||
                currentListView == SelectedListView.CreditBill ||
                currentListView == SelectedListView.MainTicket ||
                currentListView == SelectedListView.Payment ||
                currentListView == SelectedListView.Offer ||
                currentListView == SelectedListView.Document ||
                currentListView == SelectedListView.Agreement ||
                currentListView == SelectedListView.CancelConfirm

                )
                {
                    if (loggedInUser.CustomerRead == UserAccess.Full &&
                        (licenseType == 33 || licenseType == 55))
                    {
                        this.toolStripMenuItemCustomerList.Visible = true;
                        this.toolStripMenuItemCustomerList.Enabled = true;
                    }
                    else
                    {
                        this.toolStripMenuItemCustomerList.Visible = true;
                        this.toolStripMenuItemCustomerList.Enabled = false;
                    }

                }
                else
                {
                    this.toolStripMenuItemCustomerList.Visible = false;
                    this.toolStripMenuItemCustomerList.Enabled = false;
                }

                // Customer groups appear only on the customer list itself.
                if (currentListView == SelectedListView.Customer)
                {
                    this.toolStripMenuItemCustomerGroups.Visible = true;
                }
                else
                {
                    this.toolStripMenuItemCustomerGroups.Visible = false;
                }

                // Mass text documents and customer labels use the set above plus Customer. Like
                // the customer-list item, they stay visible but disabled when CustomerRead is not
                // Full or the licenseType is not 33 or 55.
                if (currentListView == SelectedListView.Customer ||
                    currentListView == SelectedListView.OrderAgreement ||
                    currentListView == SelectedListView.OrderService ||
                    currentListView == SelectedListView.OrderFee ||
                    currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind ||
                    currentListView == SelectedListView.CreditBill ||
                    currentListView == SelectedListView.MainTicket ||
                    currentListView == SelectedListView.Payment ||
                    currentListView == SelectedListView.Offer ||
                    currentListView == SelectedListView.Document ||
                    currentListView == SelectedListView.Agreement ||
                    currentListView == SelectedListView.CancelConfirm

                    )
                {
                    if (loggedInUser.CustomerRead == UserAccess.Full &&
                        (licenseType == 33 || licenseType == 55))
                    {
                        this.toolStripMenuItemTextDocumentMassCreate.Visible = true;
                        this.toolStripMenuItemPrintCustomerLabels.Visible = true;

                        this.toolStripMenuItemTextDocumentMassCreate.Enabled = true;
                        this.toolStripMenuItemPrintCustomerLabels.Enabled = true;
                    }
                    else
                    {
                        this.toolStripMenuItemTextDocumentMassCreate.Visible = true;
                        this.toolStripMenuItemTextDocumentMassCreate.Enabled = false;
                        this.toolStripMenuItemPrintCustomerLabels.Visible = true;
                        this.toolStripMenuItemPrintCustomerLabels.Enabled = false;
                    }

                }
                else
                {
                    this.toolStripMenuItemTextDocumentMassCreate.Visible = false;
                    this.toolStripMenuItemTextDocumentMassCreate.Enabled = false;
                    this.toolStripMenuItemPrintCustomerLabels.Visible = false;
                    this.toolStripMenuItemPrintCustomerLabels.Enabled = false;
                }

                // Storing the current list is the only item in this run that adds the Ocr list to
                // the thirteen-list set.
                if (currentListView == SelectedListView.Customer ||
                currentListView == SelectedListView.OrderAgreement ||
                currentListView == SelectedListView.OrderService ||
                currentListView == SelectedListView.OrderFee ||
                currentListView == SelectedListView.Bill ||
                currentListView == SelectedListView.BillRemind ||
                currentListView == SelectedListView.CreditBill ||
                currentListView == SelectedListView.MainTicket ||
                currentListView == SelectedListView.Payment ||
                currentListView == SelectedListView.Ocr ||
                currentListView == SelectedListView.Offer ||
                currentListView == SelectedListView.Document ||
                currentListView == SelectedListView.Agreement ||
                currentListView == SelectedListView.CancelConfirm

                )
                {
                    this.toolStripMenuItemStoreCurrentList.Visible = true;
                }
                else
                {
                    this.toolStripMenuItemStoreCurrentList.Visible = false;
                }

                // Both export entries depend on the Export right and are always disabled on the
                // main ticket list. OpenExportListForm has no case for that list either.
                if (loggedInUser.Export == true && listView.Name != listViewMainTicket.Name)
                {
                    this.ToolStripMenuItemListViewExport.Enabled = true;
                    this.ToolStripMenuItemList.Enabled = true;
                }
                else
                {
                    this.ToolStripMenuItemListViewExport.Enabled = false;
                    this.ToolStripMenuItemList.Enabled = false;
                }

                // Summing is offered on the order, bill, credit bill, payment and Ocr lists.
                if (currentListView == SelectedListView.OrderAgreement ||
                    currentListView == SelectedListView.OrderService ||
                    currentListView == SelectedListView.OrderFee ||
                    currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind ||
                    currentListView == SelectedListView.CreditBill ||
                    currentListView == SelectedListView.Payment ||
                    currentListView == SelectedListView.Ocr

                    )
                {
                    this.ToolStripMenuItemSum.Visible = true;
                }
                else
                {
                    this.ToolStripMenuItemSum.Visible = false;
                }

                // Crediting a bill is offered only where bills are listed: the Bill and BillRemind
                // views.
                if (currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind)
                {
                    this.toolStripMenuItemCreditBill.Visible = true;
                }
                else
                {
                    this.toolStripMenuItemCreditBill.Visible = false;
                }

                // Printing documents is offered on the bill, credit bill and three document-type
                // lists.
                if (currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind ||
                    currentListView == SelectedListView.CreditBill ||
                    currentListView == SelectedListView.Document ||
                    currentListView == SelectedListView.Agreement ||
                    currentListView == SelectedListView.CancelConfirm)
                {
                    this.toolStripMenuItemPrintDocuments.Visible = true;
                }
                else
                {
                    this.toolStripMenuItemPrintDocuments.Visible = false;
                }

                // Show uses the thirteen-list set with Ocr in place of MainTicket, so it is hidden
                // on the main ticket list.
                if (currentListView == SelectedListView.OrderAgreement ||
                    currentListView == SelectedListView.OrderService ||
                    currentListView == SelectedListView.OrderFee ||
                    currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind ||
                    currentListView == SelectedListView.CreditBill ||
                    currentListView == SelectedListView.Payment ||
                    currentListView == SelectedListView.Ocr ||
                    currentListView == SelectedListView.Offer ||
                    currentListView == SelectedListView.Customer ||
                    currentListView == SelectedListView.Document ||
                    currentListView == SelectedListView.Agreement ||
                    currentListView == SelectedListView.CancelConfirm
                )
                {
                    this.ToolStripMenuItemShow.Visible = true;
                }
                else
                {
                    this.ToolStripMenuItemShow.Visible = false;
                }

                // Refresh covers the template and StockTemplate lists but leaves out Ocr and
                // Offer, so the lists that get Refresh differ from those that get Show.
                if (currentListView == SelectedListView.TemplateAgreement ||
                    currentListView == SelectedListView.TemplateService ||
                    currentListView == SelectedListView.TemplateFee ||
                    currentListView == SelectedListView.OrderAgreement ||
                    currentListView == SelectedListView.OrderService ||
                    currentListView == SelectedListView.OrderFee ||
                    currentListView == SelectedListView.Bill ||
                    currentListView == SelectedListView.BillRemind ||
                    currentListView == SelectedListView.CreditBill ||
                    currentListView == SelectedListView.MainTicket ||
                    currentListView == SelectedListView.Payment ||
                    currentListView == SelectedListView.Customer ||
                    currentListView == SelectedListView.StockTemplate ||
                    currentListView == SelectedListView.Document ||
                    currentListView == SelectedListView.Agreement ||
                    currentListView == SelectedListView.CancelConfirm
                )
                {
                    this.toolStripMenuItemRefresh.Visible = true;
                }
                else
                {
                    this.toolStripMenuItemRefresh.Visible = false;
                }

                // The menu is shown only after every item's state is set, so it never opens with
                // settings left from the previous list.
                contextMenuStripListView.Show(location);

            }
        }
        #endregion

        #region
        /// <summary>
        /// Shortcut for callers with no updatable flag of their own: it passes updatable = true, so
        /// mass update then depends only on the user's MassUpdate right.
        /// </summary>
        private void ShowContextMenu(ListView listView, Point location, bool clearable)
        {
            ShowContextMenu(listView, location, clearable, true);
        }
        #endregion

        #region
        /// <summary>
        /// Records this list as current on any mouse button, before the context menu reads
        /// currentListView. A right click converts the control-relative point to screen coordinates
        /// and opens the menu with clearing allowed. Other buttons pass the list and
        /// toolTipListView to MAIN_SetListViewToolTip.
        /// </summary>
        private void listViewOrderAgreement_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.OrderAgreement;

            if (e.Button == MouseButtons.Right)
            {
                Point p = new Point(e.X, e.Y);
                Point p1 = listViewOrderAgreement.PointToScreen(p);
                ShowContextMenu(listViewOrderAgreement, p1, true);
            }
            else
            {
                MAIN_SetListViewToolTip(toolTipListView, listViewOrderAgreement);
            }
        }
        #endregion

        #region
        /// <summary>
        /// Empties the list named by currentListView and then passes that list to
        /// UpdateResultsInListView. Views with no case, such as the template and stock lists, leave
        /// the menu click with no effect.
        /// </summary>
        private void rensaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (currentListView)
            {
                case SelectedListView.OrderAgreement:
                    listViewOrderAgreement.Items.Clear();
                    UpdateResultsInListView(listViewOrderAgreement);
                    break;
                case SelectedListView.OrderService:
                    listViewOrderService.Items.Clear();
                    UpdateResultsInListView(listViewOrderService);
                    break;
                case SelectedListView.OrderFee:
                    listViewOrderFee.Items.Clear();
                    UpdateResultsInListView(listViewOrderFee);
                    break;
                case SelectedListView.Bill:
                    listViewBill.Items.Clear();
                    UpdateResultsInListView(listViewBill);
                    break;
                case SelectedListView.BillRemind:
                    listViewBillRemind.Items.Clear();
                    UpdateResultsInListView(listViewBillRemind);
                    break;
                case SelectedListView.CreditBill:
                    listViewCreditBill.Items.Clear();
                    UpdateResultsInListView(listViewCreditBill);
                    break;
                case SelectedListView.Customer:
                    listViewCustomerList.Items.Clear();
                    UpdateResultsInListView(listViewCustomerList);
                    break;
                case SelectedListView.Payment:
                    listViewPayment.Items.Clear();
                    UpdateResultsInListView(listViewPayment);
                    break;
                // The Ocr list also shows labelPaymentDropFilesHere again once its items are gone.
                case SelectedListView.Ocr:
                    listViewImport.Items.Clear();
                    labelPaymentDropFilesHere.Visible = true;
                    UpdateResultsInListView(listViewImport);
                    break;
                case SelectedListView.Offer:
                    listViewOffer.Items.Clear();
                    UpdateResultsInListView(listViewOffer);
                    break;
                case SelectedListView.Document:
                    listViewDocument.Items.Clear();
                    UpdateResultsInListView(listViewDocument);
                    break;
                case SelectedListView.Agreement:
                    listViewAgreementDocument.Items.Clear();
                    UpdateResultsInListView(listViewAgreementDocument);
                    break;
                case SelectedListView.CancelConfirm:
                    listViewCancelConfirm.Items.Clear();
                    UpdateResultsInListView(listViewCancelConfirm);
                    break;
                case SelectedListView.MainTicket:
                    listViewMainTicket.Items.Clear();
                    UpdateResultsInListView(listViewMainTicket);
                    break;
            }

        }
        #endregion

        #region
        /// <summary>
        /// Clears nextAction before opening the export form, so no queued follow-up action is
        /// carried into the export.
        /// </summary>
        private void exporteraToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.nextAction = Action.None;

            OpenExportListForm();
        }
        #endregion

        #region
        /// <summary>
        /// Maps currentListView to an export action in currentAction and to the form passed to
        /// MakeFormVisible. Document, Agreement and CancelConfirm share ExportListDocumentForm and
        /// differ only in the action they set. StockTemplate reuses the template-service action and
        /// form. MainTicket has no case, so nothing opens for it.
        /// </summary>
        private void OpenExportListForm()
        {
            switch (currentListView)
            {
                
                case SelectedListView.OrderAgreement:
                    currentAction = Action.ExportOrderAgreement;
                    MakeFormVisible(ExportListOrderAgreementForm);
                    break;
                case SelectedListView.OrderService:
                    currentAction = Action.ExportOrderService;
                    MakeFormVisible(ExportListOrderServiceForm);
                    break;
                case SelectedListView.OrderFee:
                    currentAction = Action.ExportOrderFee;
                    MakeFormVisible(ExportListOrderFeeForm);
                    break;
                case SelectedListView.Customer:
                    currentAction = Action.ExportCustomer;
                    MakeFormVisible(ExportListCustomerForm);
                    break;
                case SelectedListView.Bill:
                    currentAction = Action.ExportBill;
                    MakeFormVisible(ExportListBillForm);
                    break;
                case SelectedListView.BillRemind:
                    currentAction = Action.ExportBillRemind;
                    MakeFormVisible(ExportListBillRemindForm);
                    break;
                case SelectedListView.CreditBill:
                    currentAction = Action.ExportCreditBill;
                    MakeFormVisible(ExportListCreditBillForm);
                    break;
                 case SelectedListView.TemplateAgreement:
                    currentAction = Action.ExportTemplateAgreement;
                    MakeFormVisible(ExportListTemplateAgreementForm);
                    break;
                case SelectedListView.TemplateService:
                    currentAction = Action.ExportTemplateService;
                    MakeFormVisible(ExportListTemplateServiceForm);
                    break;
                case SelectedListView.TemplateFee:
                    currentAction = Action.ExportTemplateFee;
                    MakeFormVisible(ExportListTemplateFeeForm);
                    break;
                case SelectedListView.Payment:
                    currentAction = Action.ExportPayment;
                    MakeFormVisible(ExportListPaymentForm);
                    break;
                case SelectedListView.Ocr:
                    currentAction = Action.ExportOcr;
                    MakeFormVisible(ExportListOcrForm);
                    break;
                case SelectedListView.Offer:
                    currentAction = Action.ExportOffer;
                    MakeFormVisible(ExportListOfferForm);
                    break;
                case SelectedListView.Document:
                    currentAction = Action.ExportDocument;
                    MakeFormVisible(ExportListDocumentForm);
                    break;
                case SelectedListView.Agreement:
                    currentAction = Action.ExportAgreement;
                    MakeFormVisible(ExportListDocumentForm);
                    break;
                case SelectedListView.CancelConfirm:
                    currentAction = Action.ExportCancelConfirm;
                    MakeFormVisible(ExportListDocumentForm);
                    break;
                case SelectedListView.StockTemplate:
                    currentAction = Action.ExportTemplateService;
                    MakeFormVisible(ExportListTemplateServiceForm);
                    break;
                case SelectedListView.StockTransaction:
                    currentAction = Action.ExportStock;
                    MakeFormVisible(ExportListStockForm);
                    break;
            }

        }
        #endregion

        #region
        /// <summary>
        /// Pressing Delete with this list focused passes the list to RemoveSelectedItems. Other
        /// keys are ignored here.
        /// </summary>
        private void listViewOrderAgreement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
               RemoveSelectedItems(listViewOrderAgreement);
            }
        }
        #endregion
    }
}
