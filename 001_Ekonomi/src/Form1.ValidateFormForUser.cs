/*
 * Works out, in one pass, what the logged-in user may see and edit on the main form and on
 * StockInfoForm. Plain boolean rights such as Admin, Email, Settings, Print and Backup are copied
 * straight onto menu items. Each area's read right then switches its search buttons, and each
 * area's pair of save-new and save-changes rights picks one of three tiers that lock, partly open
 * or fully open that area's fields. licenseType enters only in the agreement order fields of the
 * top tier. The EnabledChanged handlers on this form add further vetoes on save and delete buttons
 * that this method does not set.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Recomputes which menus, search buttons and input fields the logged-in user may use, from
        /// the read and save levels on loggedInUser and from licenseType. It does not read the
        /// controls' current state, so it can be run again whenever the user or licence changes.
        /// </summary>
        private void ValidateFormForUser()
        {
            // isEmailUser is never reassigned, so the comparison below is true exactly when
            // loggedInUser.Email is true.
            bool isEmailUser = true;

            // This call is paired with ProcessStop at the end of the method. Any early return or
            // exception thrown between the two would skip ProcessStop, so keep new logic free of
            // early exits or wrap the body accordingly.
            ProcessStart();

            // These maintenance and register menus are reachable only by admins. Every one of them
            // follows loggedInUser.Admin directly.
            ToolStripMenuItemPerformMaintenance.Enabled = loggedInUser.Admin;
            // Each Admin-gated item is assigned from the flag rather than tested, so a non-admin
            // gets every one of these false in a single pass. A new admin-only menu needs only one
            // more line of this form.
            ToolStripMenuItemStatisticsSQL.Enabled = loggedInUser.Admin;
            ToolStripMenuItemAdvanced.Enabled = loggedInUser.Admin;
            ToolStripMenuItemLogTransaction.Enabled = loggedInUser.Admin;
            ToolStripMenuItemLoggedInUsers.Enabled = loggedInUser.Admin;
            ToolStripMenuItemRegister.Enabled = loggedInUser.Admin;
            // ToolStripMenuItemServerOpen is gated by Admin here, while SelectServer, reached from
            // toolStripMenuItemServer, is gated by licenseType instead; the two server menu items
            // follow different rules.
            ToolStripMenuItemServerOpen.Enabled = loggedInUser.Admin;
            toolStripMenuItemVerificationYear.Enabled = loggedInUser.Admin;
            toolStripMenuItemCurrency.Enabled = loggedInUser.Admin;
            toolStripMenuItemDocumentTemplate.Enabled = loggedInUser.Admin;
            ToolStripMenuItemLogText.Enabled = loggedInUser.Admin;
            ToolStripMenuItemSupplier.Enabled = loggedInUser.Admin;
            ToolStripMenuItemCampaign.Enabled = loggedInUser.Admin;
            ToolStripMenuItemCustomerGroup.Enabled = loggedInUser.Admin;
            toolStripMenuItemCustomerTemplate.Enabled = loggedInUser.Admin;
            // The reference-data menus, from tables and terms through VAT, titles, units and
            // discounts, all follow Admin, so a non-admin reaches none of them whatever their
            // other rights.
            toolStripMenuItemTables.Enabled = loggedInUser.Admin;
            toolStripMenuItemTerms.Enabled = loggedInUser.Admin;
            toolStripMenuItemVat.Enabled = loggedInUser.Admin;
            toolStripMenuItemTicketTitle.Enabled = loggedInUser.Admin;
            toolStripMenuItemTitle.Enabled = loggedInUser.Admin;
            toolStripMenuItemUnit.Enabled = loggedInUser.Admin;
            toolStripMenuItemDiscount.Enabled = loggedInUser.Admin;

            // Example: Email true gives true == true and all four email items turn on; Email false
            // turns all four off, so showing mail and sending it cannot be granted apart.
            if (loggedInUser.Email == isEmailUser)
            {
                ToolStripMenuItemMainEmail.Enabled = true;
                ToolStripMenuItemEmailShow.Enabled = true;
                ToolStripMenuItemEmailSend.Enabled = true;
                toolStripMenuItemEmailSendNow.Enabled = true;
            }
            else
            {
                ToolStripMenuItemMainEmail.Enabled = false;
                ToolStripMenuItemEmailShow.Enabled = false;
                ToolStripMenuItemEmailSend.Enabled = false;
                toolStripMenuItemEmailSendNow.Enabled = false;
            }

            // Company settings need any read level other than None.
            if (loggedInUser.CompanyRead == UserAccess.None)
            {
                // Any read level above None, even the lowest, enables company settings; there is
                // no Full requirement for this menu.
                ToolStripMenuItemCompany.Enabled = false;
            }
            else
            {
                ToolStripMenuItemCompany.Enabled = true;
            }

            if (loggedInUser.CustomerRead == UserAccess.None)
            {
                buttonCustomerSearch.Enabled = false;
            }
            else
            {
                buttonCustomerSearch.Enabled = true;
            }

            // All bookkeeping menus, including verification templates, accounts, the verification
            // list and export, share the single VerificationRead check.
            if (loggedInUser.VerificationRead == UserAccess.None)
            {
                // Verifying and exporting are enabled here by read access alone; no verification
                // save right is consulted anywhere in this method.
                ToolStripMenuItemVerificationTemplate.Enabled = false;
                ToolStripMenuItemAccounts.Enabled = false;
                toolStripMenuItemVerify.Enabled = false;
                ToolStripMenuItemVerificationList.Enabled = false;
                ToolStripMenuItemExport.Enabled = false;
            }
            else
            {
                ToolStripMenuItemVerificationTemplate.Enabled = true;
                ToolStripMenuItemAccounts.Enabled = true;
                toolStripMenuItemVerify.Enabled = true;
                ToolStripMenuItemVerificationList.Enabled = true;
                ToolStripMenuItemExport.Enabled = true;
            }

            // The agreement list menu is controlled by OrderRead, not by a separate agreement
            // right.
            if (loggedInUser.OrderRead == UserAccess.None)
            {
                // toolStripMenuItemAgreementList is grouped with orders: OrderRead None turns it
                // off even when DocumentRead, which covers agreement documents, is set.
                toolStripMenuItemAgreementList.Enabled = false;
            }
            else
            {
                toolStripMenuItemAgreementList.Enabled = true;
            }
            if (loggedInUser.CompanyRead == UserAccess.None)
            {
                ToolStripMenuItemCompany.Enabled = false;
            }
            else
            {
                ToolStripMenuItemCompany.Enabled = true;
            }

            // Skrivare
            toolStripMenuItemPrinter.Enabled = loggedInUser.PrintTemplate;

            // Inställningar
            toolStripMenuItemSettings.Enabled = loggedInUser.Settings;
            // Settings is a plain bool, so general, file and database settings always turn on or
            // off together.
            toolStripMenuItemFileSettings.Enabled = loggedInUser.Settings;
            toolStripMenuItemDatabaseSettings.Enabled = loggedInUser.Settings;

            // Utskrift
            buttonBillPrint.Enabled = loggedInUser.Print;
            // Print alone drives both the bill print button and the print-current menu; BillRead
            // plays no part in either.
            ToolStripMenuItemPrintCurrent.Enabled = loggedInUser.Print;

            // Säkerhetskopia
            ToolStripMenuItemDatabaseBackup.Enabled = loggedInUser.Backup;
            // Backup covers database backup, file backup and backup to file together.
            ToolStripMenuItemBackupFiles.Enabled = loggedInUser.Backup;
            ToolStripMenuItemBackupToFile.Enabled = loggedInUser.Backup;

            // The fast backup pair shares the same Backup right, so whoever may back up may also
            // restore.
            toolStripMenuItemFastBackupPerform.Enabled = loggedInUser.Backup;
            toolStripMenuItemFastBackupRestore.Enabled = loggedInUser.Backup;

            // The follow-up table needs at least some read access to all five areas it draws from.
            // One None anywhere disables it.
            if (loggedInUser.CustomerRead != UserAccess.None && loggedInUser.OrderRead != UserAccess.None && loggedInUser.BillRead != UserAccess.None && loggedInUser.DocumentRead != UserAccess.None && loggedInUser.PaymentRead != UserAccess.None )
            {
                // Example: Customer, Order, Bill and Document read at any level with PaymentRead
                // None gives one false in the && chain, and the follow-up table stays off.
                ToolStripMenuItemTableNoteFollowUp.Enabled = true;
            }
            else
            {
                ToolStripMenuItemTableNoteFollowUp.Enabled = false;
            }

            // This sets buttonCustomerSearch from the same condition used earlier, so the repeated
            // assignment yields the same value. It also covers the customer list search button.
            if (loggedInUser.CustomerRead == UserAccess.None)
            {
                buttonCustomerSearch.Enabled = false;
                buttonCustomerListSearch.Enabled = false;
            }
            else
            {
                buttonCustomerSearch.Enabled = true;
                buttonCustomerListSearch.Enabled = true;
            }

            // Ordinary and advanced search buttons for services, agreements and fees all follow
            // OrderRead together.
            if (loggedInUser.OrderRead == UserAccess.None)
            {
                // OrderRead None turns off six buttons at once: ordinary and advanced search for
                // service, agreement and fee orders. No order tab has a read right of its own.
                buttonOrderServiceSearch.Enabled = false;
                buttonOrderAgreementSearch.Enabled = false;
                buttonOrderFeeSearch.Enabled = false;

                buttonOrderServiceAdvancedSearch.Enabled = false;
                buttonOrderAgreementAdvancedSearch.Enabled = false;
                buttonOrderFeeAdvancedSearch.Enabled = false;
            }
            else
            {
                buttonOrderServiceSearch.Enabled = true;
                buttonOrderAgreementSearch.Enabled = true;
                buttonOrderFeeSearch.Enabled = true;

                buttonOrderServiceAdvancedSearch.Enabled = true;
                buttonOrderAgreementAdvancedSearch.Enabled = true;
                buttonOrderFeeAdvancedSearch.Enabled = true;
            }

            // Document statistics need Full read on both bills and payments. Any lower level, not
            // just None, disables the menu.
            if (loggedInUser.BillRead == UserAccess.Full && loggedInUser.PaymentRead == UserAccess.Full)
            {
                // Example: BillRead Full with PaymentRead one level below Full fails the second
                // test, so the menu is off even though bill and payment searches below are on.
                ToolStripMenuItemStatisticsDocuments.Enabled = true;
            }
            else
            {
                ToolStripMenuItemStatisticsDocuments.Enabled = false;
            }

            // Bill, reminder and credit bill searches all follow BillRead.
            if (loggedInUser.BillRead == UserAccess.None)
            {
                // Reminders and credit bills have no read right of their own; they are searched
                // under BillRead.
                buttonBillSearch.Enabled = false;
                buttonBillRemindSearch.Enabled = false;
                buttonCreditBillSearch.Enabled = false;

                buttonBillAdvancedSearch.Enabled = false;
                buttonBillRemindAdvancedSearch.Enabled = false;
                buttonCreditBillAdvancedSearch.Enabled = false;
            }
            else
            {
                buttonBillSearch.Enabled = true;
                buttonBillRemindSearch.Enabled = true;
                buttonCreditBillSearch.Enabled = true;

                buttonBillAdvancedSearch.Enabled = true;
                buttonBillRemindAdvancedSearch.Enabled = true;
                buttonCreditBillAdvancedSearch.Enabled = true;
            }

            if (loggedInUser.OfferRead == UserAccess.None)
            {
                // Offer searches follow OfferRead; the offer fields further down depend only on
                // the offer save rights.
                buttonOfferSearch.Enabled = false;
                buttonOfferSearchAdvanced.Enabled = false;
            }
            else
            {
                buttonOfferSearch.Enabled = true;
                buttonOfferSearchAdvanced.Enabled = true;
            }

            // The document, agreement-document and cancel-confirmation searches all follow
            // DocumentRead.
            if (loggedInUser.DocumentRead == UserAccess.None)
            {
                // Agreement documents and cancel confirmations share DocumentRead with plain
                // documents, so one right opens or closes all six search buttons.
                buttonDocumentSearch.Enabled = false;
                buttonDocumentAdvancedSearch.Enabled = false;
                buttonAgreementDocumentSearch.Enabled = false;
                buttonAgreementAdvancedSearch.Enabled = false;
                buttonCancelConfirmSearch.Enabled = false;
                buttonCancelConfirmAdvancedSearch.Enabled = false;
            }
            else
            {
                buttonDocumentSearch.Enabled = true;
                buttonDocumentAdvancedSearch.Enabled = true;
                buttonAgreementDocumentSearch.Enabled = true;
                buttonAgreementAdvancedSearch.Enabled = true;
                buttonCancelConfirmSearch.Enabled = true;
                buttonCancelConfirmAdvancedSearch.Enabled = true;
            }

            if (loggedInUser.TicketRead == UserAccess.None)
            {
                // buttonTicketSearchMine gets no narrower rule; it is on whenever TicketRead is
                // above None, like the other two ticket searches.
                buttonTicketSearch.Enabled = false;
                buttonTicketSearchAdvanced.Enabled = false;
                buttonTicketSearchMine.Enabled = false;
            }
            else
            {
                buttonTicketSearch.Enabled = true;
                buttonTicketSearchAdvanced.Enabled = true;
                buttonTicketSearchMine.Enabled = true;
            }

            // The import search is grouped with payments and follows PaymentRead.
            if (loggedInUser.PaymentRead == UserAccess.None)
            {
                buttonPaymentSearch.Enabled = false;
                // buttonImportSearch is grouped under PaymentRead; there is no separate import
                // right.
                buttonImportSearch.Enabled = false;

                buttonPaymentAdvancedSearch.Enabled = false;
            }
            else
            {
                buttonPaymentSearch.Enabled = true;
                buttonImportSearch.Enabled = true;

                buttonPaymentAdvancedSearch.Enabled = true;
            }

            // Template searches follow TemplateRead. Editing templates is decided separately below
            // by the save rights.
            if (loggedInUser.TemplateRead == UserAccess.None)
            {
                // Only the three template search buttons depend on TemplateRead. The template
                // fields below depend solely on the save rights, so a user with save rights and
                // TemplateRead None gets editable template fields but no template search.
                buttonTemplateServiceSearch.Enabled = false;
                buttonTemplateAgreementSearch.Enabled = false;
                buttonTemplateFeeSearch.Enabled = false;
            }
            else
            {
                buttonTemplateServiceSearch.Enabled = true;
                buttonTemplateAgreementSearch.Enabled = true;
                buttonTemplateFeeSearch.Enabled = true;
            }

            // Template fields follow a three-tier rule on the pair TemplateSaveNew and
            // TemplateSaveChanges. If both are None, everything is locked. If neither is Full,
            // prices, units, descriptions and stock data are editable but number and name stay
            // read-only. If at least one is Full, everything is editable. Because the middle test
            // uses &&, a single Full on either flag is enough to reach the last branch.
            if (loggedInUser.TemplateSaveNew == UserAccess.None && loggedInUser.TemplateSaveChanges == UserAccess.None)
            {
                // Example: TemplateSaveNew None and TemplateSaveChanges None take this branch.
                // TemplateSaveNew None with TemplateSaveChanges between None and Full fails this
                // test and passes the next, giving the middle tier. TemplateSaveNew Full with
                // TemplateSaveChanges None fails both and lands in the last branch.
                textBoxTemplateServiceNumber.ReadOnly = true;
                textBoxTemplateServiceName.ReadOnly = true;
                comboBoxTemplateServiceUnit.Enabled = false;
                comboBoxTemplateServiceCurrency.Enabled = false;
                comboBoxTemplateServiceVat.Enabled = false;
                textBoxTemplateServicePrice1.ReadOnly = true;
                textBoxTemplateServicePrice2.ReadOnly = true;
                textBoxTemplateServicePrice3.ReadOnly = true;
                textBoxTemplateServicePrice4.ReadOnly = true;
                textBoxTemplateServicePrice5.ReadOnly = true;
                textBoxTemplateServiceDescription.ReadOnly = true;
                // Text boxes are locked through ReadOnly, while combos and check boxes are locked
                // through Enabled; a ReadOnly text box can still be focused and copied from.
                comboBoxTemplateServiceSupplier.Enabled = false;
                // These four fields live on StockInfoForm rather than on this form. StockInfoForm
                // must therefore already be created when this method runs, or the assignment
                // fails.
                StockInfoForm.textBoxTemplateServiceValue.ReadOnly = true;
                StockInfoForm.textBoxTemplateServiceOrderPoint.ReadOnly = true;
                StockInfoForm.textBoxWarehouse.ReadOnly = true;
                StockInfoForm.textBoxStockLocation.ReadOnly = true;

                // Agreement templates carry five price rows in each of three series, plain,
                // monthly and period, and all fifteen boxes are locked together here.
                textBoxTemplateAgreementNumber.ReadOnly = true;
                textBoxTemplateAgreementName.ReadOnly = true;
                comboBoxTemplateAgreementUnit.Enabled = false;
                comboBoxTemplateAgreementCurrency.Enabled = false;
                comboBoxTemplateAgreementVat.Enabled = false;
                textBoxTemplateAgreementPrice1.ReadOnly = true;
                textBoxTemplateAgreementPrice2.ReadOnly = true;
                textBoxTemplateAgreementPrice3.ReadOnly = true;
                textBoxTemplateAgreementPrice4.ReadOnly = true;
                textBoxTemplateAgreementPrice5.ReadOnly = true;
                textBoxTemplateAgreementMonthlyPrice1.ReadOnly = true;
                textBoxTemplateAgreementMonthlyPrice2.ReadOnly = true;
                textBoxTemplateAgreementMonthlyPrice3.ReadOnly = true;
                textBoxTemplateAgreementMonthlyPrice4.ReadOnly = true;
                textBoxTemplateAgreementMonthlyPrice5.ReadOnly = true;
                textBoxTemplateAgreementPeriodPrice1.ReadOnly = true;
                textBoxTemplateAgreementPeriodPrice2.ReadOnly = true;
                textBoxTemplateAgreementPeriodPrice3.ReadOnly = true;
                textBoxTemplateAgreementPeriodPrice4.ReadOnly = true;
                textBoxTemplateAgreementPeriodPrice5.ReadOnly = true;
                // Length, bill interval and cancel time are combos, so they are locked through
                // Enabled rather than ReadOnly.
                comboBoxTemplateAgreementLength.Enabled = false;
                comboBoxTemplateAgreementBillIntervall.Enabled = false;
                comboBoxTemplateAgreementCancelTime.Enabled = false;
                checkBoxTemplateAgreementRenew.Enabled = false;
                checkBoxTemplateAgreementUpdatePrice.Enabled = false;
                textBoxTemplateAgreementDescription.ReadOnly = true;

                // Fee templates have a single price box, unlike the five price rows of services
                // and agreements.
                textBoxTemplateFeeNumber.ReadOnly = true;
                textBoxTemplateFeeName.ReadOnly = true;
                comboBoxTemplateFeeCurrency.Enabled = false;
                textBoxTemplateFeePrice.ReadOnly = true;
                textBoxTemplateFeeDescription.ReadOnly = true;
                checkBoxTemplateFeeBill.Enabled = false;
                comboBoxTemplateFeeVat.Enabled = false;
                checkBoxTemplateFeeInterest.Enabled = false;


            }
            else if (loggedInUser.TemplateSaveNew != UserAccess.Full && loggedInUser.TemplateSaveChanges != UserAccess.Full)
            {
                // Partial template rights let the user adjust values on an existing template. The
                // identifying number and name stay read-only, so a template cannot be renamed or
                // renumbered at this level.
                textBoxTemplateServiceNumber.ReadOnly = true;
                // Number and name stay read-only here on all three template kinds; these are the
                // only template fields that differ from the top tier.
                textBoxTemplateServiceName.ReadOnly = true;
                comboBoxTemplateServiceUnit.Enabled = true;
                comboBoxTemplateServiceCurrency.Enabled = true;
                comboBoxTemplateServiceVat.Enabled = true;
                textBoxTemplateServicePrice1.ReadOnly = false;
                textBoxTemplateServicePrice2.ReadOnly = false;
                textBoxTemplateServicePrice3.ReadOnly = false;
                textBoxTemplateServicePrice4.ReadOnly = false;
                textBoxTemplateServicePrice5.ReadOnly = false;
                textBoxTemplateServiceDescription.ReadOnly = false;
                comboBoxTemplateServiceSupplier.Enabled = true;
                // StockInfoForm's four fields open in this tier too, so stock value, order point,
                // warehouse and location are editable with partial rights.
                StockInfoForm.textBoxTemplateServiceValue.ReadOnly = false;
                StockInfoForm.textBoxTemplateServiceOrderPoint.ReadOnly = false;
                StockInfoForm.textBoxWarehouse.ReadOnly = false;
                StockInfoForm.textBoxStockLocation.ReadOnly = false;

                // Agreement templates follow the same split as services: number and name locked,
                // every price series and term control open.
                textBoxTemplateAgreementNumber.ReadOnly = true;
                textBoxTemplateAgreementName.ReadOnly = true;
                comboBoxTemplateAgreementUnit.Enabled = true;
                comboBoxTemplateAgreementCurrency.Enabled = true;
                comboBoxTemplateAgreementVat.Enabled = true;
                textBoxTemplateAgreementPrice1.ReadOnly = false;
                textBoxTemplateAgreementPrice2.ReadOnly = false;
                textBoxTemplateAgreementPrice3.ReadOnly = false;
                textBoxTemplateAgreementPrice4.ReadOnly = false;
                textBoxTemplateAgreementPrice5.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice1.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice2.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice3.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice4.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice5.ReadOnly = false;

                textBoxTemplateAgreementPeriodPrice1.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice2.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice3.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice4.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice5.ReadOnly = false;
                comboBoxTemplateAgreementLength.Enabled = true;
                comboBoxTemplateAgreementBillIntervall.Enabled = true;
                comboBoxTemplateAgreementCancelTime.Enabled = true;
                checkBoxTemplateAgreementRenew.Enabled = true;
                checkBoxTemplateAgreementUpdatePrice.Enabled = true;
                textBoxTemplateAgreementDescription.ReadOnly = false;

                // Fee number and name follow the same lock as the other template kinds; every
                // other fee field opens.
                textBoxTemplateFeeNumber.ReadOnly = true;
                textBoxTemplateFeeName.ReadOnly = true;
                comboBoxTemplateFeeCurrency.Enabled = true;
                textBoxTemplateFeePrice.ReadOnly = false;
                textBoxTemplateFeeDescription.ReadOnly = false;
                checkBoxTemplateFeeBill.Enabled = true;
                comboBoxTemplateFeeVat.Enabled = true;
                checkBoxTemplateFeeInterest.Enabled = true;
            }
            else
            {
                // Top tier: the same as the middle tier except that number and name become
                // writable on all three template kinds.
                textBoxTemplateServiceNumber.ReadOnly = false;
                textBoxTemplateServiceName.ReadOnly = false;
                comboBoxTemplateServiceUnit.Enabled = true;
                comboBoxTemplateServiceCurrency.Enabled = true;
                comboBoxTemplateServiceVat.Enabled = true;
                textBoxTemplateServicePrice1.ReadOnly = false;
                textBoxTemplateServicePrice2.ReadOnly = false;
                textBoxTemplateServicePrice3.ReadOnly = false;
                textBoxTemplateServicePrice4.ReadOnly = false;
                textBoxTemplateServicePrice5.ReadOnly = false;
                textBoxTemplateServiceDescription.ReadOnly = false;
                comboBoxTemplateServiceSupplier.Enabled = true;
                // StockInfoForm's fields have the same state here as in the middle tier; only the
                // lowest tier locks them.
                StockInfoForm.textBoxTemplateServiceValue.ReadOnly = false;
                StockInfoForm.textBoxTemplateServiceOrderPoint.ReadOnly = false;
                StockInfoForm.textBoxWarehouse.ReadOnly = false;
                StockInfoForm.textBoxStockLocation.ReadOnly = false;

                textBoxTemplateAgreementNumber.ReadOnly = false;
                textBoxTemplateAgreementName.ReadOnly = false;
                comboBoxTemplateAgreementUnit.Enabled = true;
                comboBoxTemplateAgreementCurrency.Enabled = true;
                comboBoxTemplateAgreementVat.Enabled = true;
                textBoxTemplateAgreementPrice1.ReadOnly = false;
                textBoxTemplateAgreementPrice2.ReadOnly = false;
                textBoxTemplateAgreementPrice3.ReadOnly = false;
                textBoxTemplateAgreementPrice4.ReadOnly = false;
                textBoxTemplateAgreementPrice5.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice1.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice2.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice3.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice4.ReadOnly = false;
                textBoxTemplateAgreementMonthlyPrice5.ReadOnly = false;

                textBoxTemplateAgreementPeriodPrice1.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice2.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice3.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice4.ReadOnly = false;
                textBoxTemplateAgreementPeriodPrice5.ReadOnly = false;
                comboBoxTemplateAgreementLength.Enabled = true;
                comboBoxTemplateAgreementBillIntervall.Enabled = true;
                comboBoxTemplateAgreementCancelTime.Enabled = true;
                checkBoxTemplateAgreementRenew.Enabled = true;
                checkBoxTemplateAgreementUpdatePrice.Enabled = true;
                textBoxTemplateAgreementDescription.ReadOnly = false;

                textBoxTemplateFeeNumber.ReadOnly = false;
                textBoxTemplateFeeName.ReadOnly = false;
                comboBoxTemplateFeeCurrency.Enabled = true;
                textBoxTemplateFeePrice.ReadOnly = false;
                textBoxTemplateFeeDescription.ReadOnly = false;
                checkBoxTemplateFeeBill.Enabled = true;
                comboBoxTemplateFeeVat.Enabled = true;
                checkBoxTemplateFeeInterest.Enabled = true;

            }


            // The copy buttons depend on OrderSaveNew alone, independent of OrderSaveChanges. A
            // user with only change rights therefore cannot copy an order.
            if (loggedInUser.OrderSaveNew == UserAccess.None)
            {
                // Example: OrderSaveNew None with OrderSaveChanges Full turns both copy buttons
                // off, yet the order fields below still land in the top tier through
                // OrderSaveChanges. No fee copy button is set here.
                buttonOrderServiceCopy.Enabled = false;
                buttonOrderAgreementCopy.Enabled = false;
            }
            else
            {
                buttonOrderServiceCopy.Enabled = true;
                buttonOrderAgreementCopy.Enabled = true;
            }

            // Order fields use the same three tiers on OrderSaveNew and OrderSaveChanges. If both
            // are None, all fields are locked. If neither is Full, only references, description,
            // other, campaign and supplier can be edited. If at least one is Full, everything is
            // open, subject to the licence switch below.
            if (loggedInUser.OrderSaveNew == UserAccess.None && loggedInUser.OrderSaveChanges == UserAccess.None)
            {
                // The locked tier also disables the customer and template search buttons on all
                // three order tabs, so no order can be pointed at another customer or template.
                buttonOrderAgreementSearchCustomer.Enabled = false;
                buttonOrderAgreementSearchTemplate.Enabled = false;
                buttonOrderServiceSearchCustomer.Enabled = false;
                buttonOrderServiceTemplateSearch.Enabled = false;
                buttonOrderFeeSearchCustomer.Enabled = false;
                buttonOrderFeeSearchTemplate.Enabled = false;
                dateTimePickerOrderServiceOrderDate.Enabled = false;
                dateTimePickerOrderServiceBillDate.Enabled = false;
                comboBoxOrderServiceCustomerNumber.Enabled = false;
                comboBoxOrderServiceOrganisationNumber.Enabled = false;
                comboBoxOrderServiceCustomerName.Enabled = false;
                comboBoxOrderServiceYourReference.Enabled = false;
                comboBoxOrderServiceNumber.Enabled = false;
                comboBoxOrderServiceName.Enabled = false;
                textBoxOrderServiceOrderNumber.ReadOnly = true;
                comboBoxOrderServiceAmount.Enabled = false;
                comboBoxOrderServiceOurReference.Enabled = false;
                textBoxOrderServicePrice.ReadOnly = true;
                comboBoxOrderServiceDiscount.Enabled = false;
                checkBoxOrderServiceBilled.Enabled = false;
                checkBoxOrderServiceTerminated.Enabled = false;
                textBoxOrderServiceDescription.ReadOnly = true;
                textBoxOrderServiceOther.ReadOnly = true;
                comboBoxOrderServiceCampaign.Enabled = false;
                comboBoxOrderServiceSupplier.Enabled = false;
                textBoxOrderServiceReference.ReadOnly = true;

                // buttonOrderAgreementDateChange and buttonOrderAgreementBillDateChange lead to
                // the Click handlers that fill ChangeAgreementDateForm and ChangeBillDateForm;
                // with them off, neither dialog can be opened from the agreement tab.
                buttonOrderAgreementDateChange.Enabled = false;
                buttonOrderAgreementBillDateChange.Enabled = false;
                dateTimePickerOrderAgreementOrderDate.Enabled = false;
                dateTimePickerOrderAgreementBillStartDate.Enabled = false;
                dateTimePickerOrderAgreementStartDate.Enabled = false;
                dateTimePickerOrderAgreementCanceledDate.Enabled = false;
                comboBoxOrderAgreementCustomerNumber.Enabled = false;
                comboBoxOrderAgreementOrganisationNumber.Enabled = false;
                comboBoxOrderAgreementCustomerName.Enabled = false;
                comboBoxOrderAgreementYourReference.Enabled = false;
                comboBoxOrderAgreementNumber.Enabled = false;
                comboBoxOrderAgreementName.Enabled = false;
                comboBoxOrderAgreementAmount.Enabled = false;
                comboBoxOrderAgreementOurReference.Enabled = false;
                textBoxOrderAgreementPrice.ReadOnly = true;
                textBoxOrderAgreementMonthlyPrice.ReadOnly = true;
                comboBoxOrderAgreementDiscount.Enabled = false;
                comboBoxOrderAgreementLength.Enabled = false;
                comboBoxOrderAgreementBillIntervall.Enabled = false;
                comboBoxOrderAgreementCancelTime.Enabled = false;
                textBoxOrderAgreementDescription.ReadOnly = true;
                comboBoxOrderAgreementCampaign.Enabled = false;
                comboBoxOrderAgreementSupplier.Enabled = false;
                textBoxOrderAgreementReference.ReadOnly = true;
                textBoxOrderAgreementOther.ReadOnly = true;
                checkBoxOrderAgreementRenew.Enabled = false;
                checkBoxOrderAgreementUpdatePrice.Enabled = false;
                checkBoxOrderAgreementCanceled.Enabled = false;
                checkBoxOrderAgreementCanceled.Enabled = false;
                checkBoxOrderAgreementTerminated.Enabled = false;
                // The all-months box and the twelve month boxes are locked together in this tier.
                checkBoxOrderAgreementAllMonths.Enabled = false;
                checkBoxOrderAgreementJan.Enabled = false;
                checkBoxOrderAgreementFeb.Enabled = false;
                checkBoxOrderAgreementMar.Enabled = false;
                checkBoxOrderAgreementApr.Enabled = false;
                checkBoxOrderAgreementMay.Enabled = false;
                checkBoxOrderAgreementJun.Enabled = false;
                checkBoxOrderAgreementJul.Enabled = false;
                checkBoxOrderAgreementAug.Enabled = false;
                checkBoxOrderAgreementSep.Enabled = false;
                checkBoxOrderAgreementOct.Enabled = false;
                checkBoxOrderAgreementNov.Enabled = false;
                checkBoxOrderAgreementDec.Enabled = false;
                checkBoxOrderAgreementKeepBilling.Enabled = false;

                // Fee orders have no reference, campaign or supplier fields, and every fee field
                // is locked here.
                dateTimePickerOrderFeeOrderDate.Enabled = false;
                dateTimePickerOrderFeeBillDate.Enabled = false;
                comboBoxOrderFeeCustomerNumber.Enabled = false;
                comboBoxOrderFeeOrganisationNumber.Enabled = false;
                comboBoxOrderFeeCustomerName.Enabled = false;
                comboBoxOrderFeeNumber.Enabled = false;
                comboBoxOrderFeeName.Enabled = false;
                textBoxOrderFeePrice.ReadOnly = true;
                checkBoxOrderFeeBilled.Enabled = false;
                checkBoxOrderFeeTerminated.Enabled = false;
                textBoxOrderFeeDescription.ReadOnly = true;
                checkBoxOrderFeeBill.Enabled = false;
                textBoxOrderFeeOther.ReadOnly = true;
                checkBoxOrderFeeInterest.Enabled = false;
            }
            else if (loggedInUser.OrderSaveNew != UserAccess.Full && loggedInUser.OrderSaveChanges != UserAccess.Full)
            {
                // At the partial level, customer, service, amount, price, discount, dates and
                // status flags stay locked. Only free-text and reference fields open, so
                // billing-relevant values of an existing order cannot change.
                buttonOrderAgreementSearchCustomer.Enabled = false;
                // Example: OrderSaveNew between None and Full with OrderSaveChanges None fails the
                // first test and passes the second, landing in this tier.
                buttonOrderAgreementSearchTemplate.Enabled = false;
                buttonOrderServiceSearchCustomer.Enabled = false;
                buttonOrderServiceTemplateSearch.Enabled = false;
                buttonOrderFeeSearchCustomer.Enabled = false;
                buttonOrderFeeSearchTemplate.Enabled = false;
                dateTimePickerOrderServiceOrderDate.Enabled = false;
                dateTimePickerOrderServiceBillDate.Enabled = false;
                comboBoxOrderServiceCustomerNumber.Enabled = false;
                comboBoxOrderServiceOrganisationNumber.Enabled = false;
                comboBoxOrderServiceCustomerName.Enabled = false;
                // Your-reference and our-reference open in this tier on service orders, while
                // customer, service, amount, price and discount stay locked.
                comboBoxOrderServiceYourReference.Enabled = true;
                comboBoxOrderServiceNumber.Enabled = false;
                comboBoxOrderServiceName.Enabled = false;
                comboBoxOrderServiceAmount.Enabled = false;
                comboBoxOrderServiceOurReference.Enabled = true;
                textBoxOrderServicePrice.ReadOnly = true;
                comboBoxOrderServiceDiscount.Enabled = false;
                checkBoxOrderServiceBilled.Enabled = false;
                checkBoxOrderServiceTerminated.Enabled = false;
                textBoxOrderServiceDescription.ReadOnly = false;
                textBoxOrderServiceOther.ReadOnly = false;
                comboBoxOrderServiceCampaign.Enabled = true;
                comboBoxOrderServiceSupplier.Enabled = true;
                textBoxOrderServiceReference.ReadOnly = false;

                // The date-change buttons stay off, so only a user in the top tier can reach
                // ChangeAgreementDateForm or ChangeBillDateForm from the agreement tab.
                buttonOrderAgreementDateChange.Enabled = false;
                buttonOrderAgreementBillDateChange.Enabled = false;
                dateTimePickerOrderAgreementOrderDate.Enabled = false;
                dateTimePickerOrderAgreementBillStartDate.Enabled = false;
                dateTimePickerOrderAgreementStartDate.Enabled = false;
                dateTimePickerOrderAgreementCanceledDate.Enabled = false;
                comboBoxOrderAgreementCustomerNumber.Enabled = false;
                comboBoxOrderAgreementOrganisationNumber.Enabled = false;
                comboBoxOrderAgreementCustomerName.Enabled = false;
                comboBoxOrderAgreementYourReference.Enabled = true;
                comboBoxOrderAgreementNumber.Enabled = false;
                comboBoxOrderAgreementName.Enabled = false;
                comboBoxOrderAgreementAmount.Enabled = false;
                comboBoxOrderAgreementOurReference.Enabled = true;
                textBoxOrderAgreementPrice.ReadOnly = true;
                textBoxOrderAgreementMonthlyPrice.ReadOnly = true;
                comboBoxOrderAgreementDiscount.Enabled = false;
                comboBoxOrderAgreementLength.Enabled = false;
                comboBoxOrderAgreementBillIntervall.Enabled = false;
                comboBoxOrderAgreementCancelTime.Enabled = false;
                textBoxOrderAgreementDescription.ReadOnly = false;
                comboBoxOrderAgreementCampaign.Enabled = true;
                comboBoxOrderAgreementSupplier.Enabled = true;
                textBoxOrderAgreementReference.ReadOnly = false;
                textBoxOrderAgreementOther.ReadOnly = false;
                checkBoxOrderAgreementRenew.Enabled = false;
                checkBoxOrderAgreementUpdatePrice.Enabled = false;
                checkBoxOrderAgreementCanceled.Enabled = false;
                checkBoxOrderAgreementTerminated.Enabled = false;
                // At the partial level the all-months box is enabled while the individual month
                // boxes stay disabled.
                checkBoxOrderAgreementAllMonths.Enabled = true;
                checkBoxOrderAgreementJan.Enabled = false;
                checkBoxOrderAgreementFeb.Enabled = false;
                checkBoxOrderAgreementMar.Enabled = false;
                checkBoxOrderAgreementApr.Enabled = false;
                checkBoxOrderAgreementMay.Enabled = false;
                checkBoxOrderAgreementJun.Enabled = false;
                checkBoxOrderAgreementJul.Enabled = false;
                checkBoxOrderAgreementAug.Enabled = false;
                checkBoxOrderAgreementSep.Enabled = false;
                checkBoxOrderAgreementOct.Enabled = false;
                checkBoxOrderAgreementNov.Enabled = false;
                checkBoxOrderAgreementDec.Enabled = false;
                checkBoxOrderAgreementKeepBilling.Enabled = false;

                dateTimePickerOrderFeeOrderDate.Enabled = false;
                dateTimePickerOrderFeeBillDate.Enabled = false;
                comboBoxOrderFeeCustomerNumber.Enabled = false;
                comboBoxOrderFeeOrganisationNumber.Enabled = false;
                comboBoxOrderFeeCustomerName.Enabled = false;
                comboBoxOrderFeeNumber.Enabled = false;
                comboBoxOrderFeeName.Enabled = false;
                textBoxOrderFeePrice.ReadOnly = true;
                checkBoxOrderFeeBilled.Enabled = false;
                checkBoxOrderFeeTerminated.Enabled = false;
                // Fee orders open only description and other in this tier; price, flags and dates
                // stay locked.
                textBoxOrderFeeDescription.ReadOnly = false;
                checkBoxOrderFeeBill.Enabled = false;
                textBoxOrderFeeOther.ReadOnly = false;
                checkBoxOrderFeeInterest.Enabled = false;
            }
            else
            {
                // The agreement tab's customer and template search buttons are not set in this
                // list; the licenseType switch below sets them in both of its cases, so they still
                // end with a defined state.
                buttonOrderServiceSearchCustomer.Enabled = true;
                buttonOrderServiceTemplateSearch.Enabled = true;
                buttonOrderFeeSearchCustomer.Enabled = true;
                buttonOrderFeeSearchTemplate.Enabled = true;
                dateTimePickerOrderServiceOrderDate.Enabled = true;
                dateTimePickerOrderServiceBillDate.Enabled = true;
                comboBoxOrderServiceCustomerNumber.Enabled = true;
                comboBoxOrderServiceOrganisationNumber.Enabled = true;
                comboBoxOrderServiceCustomerName.Enabled = true;
                comboBoxOrderServiceYourReference.Enabled = true;
                comboBoxOrderServiceNumber.Enabled = true;
                comboBoxOrderServiceName.Enabled = true;
                comboBoxOrderServiceAmount.Enabled = true;
                comboBoxOrderServiceOurReference.Enabled = true;
                textBoxOrderServicePrice.ReadOnly = false;
                comboBoxOrderServiceDiscount.Enabled = true;
                checkBoxOrderServiceBilled.Enabled = true;
                checkBoxOrderServiceTerminated.Enabled = true;
                textBoxOrderServiceDescription.ReadOnly = false;
                textBoxOrderServiceOther.ReadOnly = false;
                comboBoxOrderServiceCampaign.Enabled = true;
                comboBoxOrderServiceSupplier.Enabled = true;
                textBoxOrderServiceReference.ReadOnly = false;

                // The date-change buttons and all four agreement date pickers open in this tier
                // whatever licenseType is.
                buttonOrderAgreementDateChange.Enabled = true;
                buttonOrderAgreementBillDateChange.Enabled = true;
                dateTimePickerOrderAgreementOrderDate.Enabled = true;
                dateTimePickerOrderAgreementBillStartDate.Enabled = true;
                dateTimePickerOrderAgreementStartDate.Enabled = true;
                dateTimePickerOrderAgreementCanceledDate.Enabled = true;

                // The licence type is only consulted when the user has Full order save rights. In
                // the two lower tiers these agreement controls are already disabled regardless of
                // licence. Licence types 33 and 55 unlock changing the agreement's customer,
                // your-reference and template selection. Any other value keeps them disabled even
                // for a Full user.
                switch (licenseType)
                {
                    // Example: licenseType 55 falls through to the shared case and enables the
                    // eight controls; licenseType 12 takes default and disables them. The same 33
                    // or 55 test guards buttonOrderAgreementAdd and buttonOrderAgreementSaveChange
                    // in their EnabledChanged handlers and gates SelectServer.
                    case 33:
                    case 55:
                        buttonOrderAgreementSearchCustomer.Enabled = true;
                        buttonOrderAgreementSearchTemplate.Enabled = true;
                        comboBoxOrderAgreementCustomerNumber.Enabled = true;
                        comboBoxOrderAgreementOrganisationNumber.Enabled = true;
                        comboBoxOrderAgreementCustomerName.Enabled = true;
                        comboBoxOrderAgreementYourReference.Enabled = true;
                        comboBoxOrderAgreementNumber.Enabled = true;
                        comboBoxOrderAgreementName.Enabled = true;
                        break;
                    default:
                        // Both cases write the same eight controls, so none keeps a state left
                        // over from an earlier run of this method.
                        buttonOrderAgreementSearchCustomer.Enabled = false;
                        buttonOrderAgreementSearchTemplate.Enabled = false;
                        comboBoxOrderAgreementCustomerNumber.Enabled = false;
                        comboBoxOrderAgreementOrganisationNumber.Enabled = false;
                        comboBoxOrderAgreementCustomerName.Enabled = false;
                        comboBoxOrderAgreementYourReference.Enabled = false;
                        comboBoxOrderAgreementNumber.Enabled = false;
                        comboBoxOrderAgreementName.Enabled = false;
                        break;
                }

                // The rest of the agreement tab is opened for a Full user independent of licence
                // type. Only the customer and template selection above are gated by the switch.
                comboBoxOrderAgreementAmount.Enabled = true;
                comboBoxOrderAgreementOurReference.Enabled = true;
                textBoxOrderAgreementPrice.ReadOnly = false;
                textBoxOrderAgreementMonthlyPrice.ReadOnly = false;
                comboBoxOrderAgreementDiscount.Enabled = true;
                comboBoxOrderAgreementLength.Enabled = true;
                comboBoxOrderAgreementBillIntervall.Enabled = true;
                comboBoxOrderAgreementCancelTime.Enabled = true;
                textBoxOrderAgreementDescription.ReadOnly = false;
                comboBoxOrderAgreementCampaign.Enabled = true;
                comboBoxOrderAgreementSupplier.Enabled = true;
                textBoxOrderAgreementReference.ReadOnly = false;
                textBoxOrderAgreementOther.ReadOnly = false;
                checkBoxOrderAgreementRenew.Enabled = true;
                checkBoxOrderAgreementUpdatePrice.Enabled = true;
                checkBoxOrderAgreementCanceled.Enabled = true;
                checkBoxOrderAgreementTerminated.Enabled = true;
                // In the top tier the twelve month boxes open along with the all-months box; the
                // partial tier opens only the latter.
                checkBoxOrderAgreementAllMonths.Enabled = true;
                checkBoxOrderAgreementJan.Enabled = true;
                checkBoxOrderAgreementFeb.Enabled = true;
                checkBoxOrderAgreementMar.Enabled = true;
                checkBoxOrderAgreementApr.Enabled = true;
                checkBoxOrderAgreementMay.Enabled = true;
                checkBoxOrderAgreementJun.Enabled = true;
                checkBoxOrderAgreementJul.Enabled = true;
                checkBoxOrderAgreementAug.Enabled = true;
                checkBoxOrderAgreementSep.Enabled = true;
                checkBoxOrderAgreementOct.Enabled = true;
                checkBoxOrderAgreementNov.Enabled = true;
                checkBoxOrderAgreementDec.Enabled = true;
                checkBoxOrderAgreementKeepBilling.Enabled = true;


                // Fee orders open completely in this tier, with no licence test.
                dateTimePickerOrderFeeOrderDate.Enabled = true;
                dateTimePickerOrderFeeBillDate.Enabled = true;
                comboBoxOrderFeeCustomerNumber.Enabled = true;
                comboBoxOrderFeeOrganisationNumber.Enabled = true;
                comboBoxOrderFeeCustomerName.Enabled = true;
                comboBoxOrderFeeNumber.Enabled = true;
                comboBoxOrderFeeName.Enabled = true;
                textBoxOrderFeePrice.ReadOnly = false;
                checkBoxOrderFeeBilled.Enabled = true;
                checkBoxOrderFeeTerminated.Enabled = true;
                textBoxOrderFeeDescription.ReadOnly = false;
                checkBoxOrderFeeBill.Enabled = true;
                textBoxOrderFeeOther.ReadOnly = false;
                checkBoxOrderFeeInterest.Enabled = true;
            }

            // Creating a bill depends only on BillSaveNew. All bill editing below is governed by
            // BillSaveChanges alone, so the two rights are independent.
            if (loggedInUser.BillSaveNew == UserAccess.None)
            {
                // buttonBill is the only control tied to BillSaveNew; its state here does not
                // depend on BillRead.
                buttonBill.Enabled = false;
            }
            else
            {
                buttonBill.Enabled = true;
            }

            // Bill editing has three tiers on BillSaveChanges by itself. None locks every field.
            // Any level other than None or Full allows dates and the paid, collect and last flags.
            // Full also opens the billed and terminated flags, the OCR and number fields, and the
            // OCR menu.
            if (loggedInUser.BillSaveChanges == UserAccess.None)
            {
                // BillSaveChanges None locks the bill, reminder and credit bill tabs together,
                // along with the OCR button and the OCR menu item.
                dateTimePickerBillDate.Enabled = false;
                dateTimePickerBillPayDate.Enabled = false;
                checkBoxBillBilled.Enabled = false;
                checkBoxBillPaid.Enabled = false;
                checkBoxBillCollect.Enabled = false;
                checkBoxBillTerminated.Enabled = false;
                checkBoxBillLast.Enabled = false;
                textBoxBillCustomerOCR.ReadOnly = true;
                textBoxBillCustomerBillNumber.ReadOnly = true;
                buttonBillOCR.Enabled = false;
                checkBoxBillRemindBilled.Enabled = false;
                checkBoxBillRemindPaid.Enabled = false;
                checkBoxBillRemindTerminated.Enabled = false;
                dateTimePickerBillRemindDate.Enabled = false;
                textBoxBillRemindNumber.ReadOnly = true;
                dateTimePickerCreditBillDate.Enabled = false;
                checkBoxCreditBillBilled.Enabled = false;
                checkBoxCreditBillTerminated.Enabled = false;
                ToolStripMenuItemOcr.Enabled = false;
                textBoxCreditBillNumber.ReadOnly = true;
            }
            else if (loggedInUser.BillSaveChanges != UserAccess.Full)
            {
                // Example: BillSaveChanges between None and Full lands here. Bill and pay dates,
                // paid, collect and last open, while billed, terminated, OCR and the bill number
                // stay locked.
                dateTimePickerBillDate.Enabled = true;
                dateTimePickerBillPayDate.Enabled = true;
                checkBoxBillBilled.Enabled = false;
                checkBoxBillPaid.Enabled = true;
                checkBoxBillCollect.Enabled = true;
                checkBoxBillTerminated.Enabled = false;
                checkBoxBillLast.Enabled = true;
                textBoxBillCustomerOCR.ReadOnly = true;
                textBoxBillCustomerBillNumber.ReadOnly = true;
                buttonBillOCR.Enabled = false;
                checkBoxBillRemindBilled.Enabled = false;
                // Reminders in this tier allow the paid flag and the date; billed, terminated and
                // the reminder number stay locked.
                checkBoxBillRemindPaid.Enabled = true;
                checkBoxBillRemindTerminated.Enabled = false;
                dateTimePickerBillRemindDate.Enabled = true;
                textBoxBillRemindNumber.ReadOnly = true;
                // Credit bills in this tier allow only the date; the billed and terminated flags
                // and the number stay locked.
                dateTimePickerCreditBillDate.Enabled = true;
                checkBoxCreditBillBilled.Enabled = false;
                checkBoxCreditBillTerminated.Enabled = false;
                ToolStripMenuItemOcr.Enabled = false;
                textBoxCreditBillNumber.ReadOnly = true;
            }
            else
            {
                // Full opens every bill, reminder and credit bill field, including the billed and
                // terminated flags.
                dateTimePickerBillDate.Enabled = true;
                dateTimePickerBillPayDate.Enabled = true;
                checkBoxBillBilled.Enabled = true;
                checkBoxBillPaid.Enabled = true;
                checkBoxBillCollect.Enabled = true;
                checkBoxBillTerminated.Enabled = true;
                checkBoxBillLast.Enabled = true;
                textBoxBillCustomerOCR.ReadOnly = false;
                textBoxBillCustomerBillNumber.ReadOnly = false;
                buttonBillOCR.Enabled = true;
                checkBoxBillRemindBilled.Enabled = true;
                checkBoxBillRemindPaid.Enabled = true;
                checkBoxBillRemindTerminated.Enabled = true;
                dateTimePickerBillRemindDate.Enabled = true;
                textBoxBillRemindNumber.ReadOnly = false;
                dateTimePickerCreditBillDate.Enabled = true;
                checkBoxCreditBillBilled.Enabled = true;
                checkBoxCreditBillTerminated.Enabled = true;
                // ToolStripMenuItemOcr is on only in this tier; both lower tiers turn it off.
                ToolStripMenuItemOcr.Enabled = true;
                textBoxCreditBillNumber.ReadOnly = false;
            }

            // Offers use the three-tier rule on OfferSaveNew and OfferSaveChanges. At the partial
            // level, customer, offer date, currency and status flags stay locked. References, due
            // date, title and text are editable.
            if (loggedInUser.OfferSaveNew == UserAccess.None && loggedInUser.OfferSaveChanges == UserAccess.None)
            {
                // The locked offer tier covers customer, references, both dates, title, both
                // flags, currency and text, plus the customer search button.
                comboBoxOfferCustomerNumber.Enabled = false;
                comboBoxOfferOrganisationNumber.Enabled = false;
                comboBoxOfferCustomerName.Enabled = false;
                comboBoxOfferYourReference.Enabled = false;
                buttonOfferSearchCustomer.Enabled = false;
                dateTimePickerOfferDate.Enabled = false;
                dateTimePickerOfferDueDate.Enabled = false;
                comboBoxOfferOurReference.Enabled = false;
                textBoxOfferTitle.ReadOnly = true;
                checkBoxOfferFinalised.Enabled = false;
                checkBoxOfferTerminated.Enabled = false;
                comboBoxOfferCurrency.Enabled = false;
                textBoxOfferText.ReadOnly = true;
            }
            else if (loggedInUser.OfferSaveNew != UserAccess.Full && loggedInUser.OfferSaveChanges != UserAccess.Full)
            {
                // Example: OfferSaveNew None with OfferSaveChanges between None and Full lands
                // here. References, due date, title and text open; customer, offer date, currency
                // and both flags stay locked.
                comboBoxOfferCustomerNumber.Enabled = false;
                comboBoxOfferOrganisationNumber.Enabled = false;
                comboBoxOfferCustomerName.Enabled = false;
                comboBoxOfferYourReference.Enabled = true;
                buttonOfferSearchCustomer.Enabled = false;
                dateTimePickerOfferDate.Enabled = false;
                dateTimePickerOfferDueDate.Enabled = true;
                comboBoxOfferOurReference.Enabled = true;
                textBoxOfferTitle.ReadOnly = false;
                checkBoxOfferFinalised.Enabled = false;
                checkBoxOfferTerminated.Enabled = false;
                comboBoxOfferCurrency.Enabled = false;
                textBoxOfferText.ReadOnly = false;
            }
            else
            {
                // Either offer right at Full opens every offer field, including the customer
                // search button.
                comboBoxOfferCustomerNumber.Enabled = true;
                comboBoxOfferOrganisationNumber.Enabled = true;
                comboBoxOfferCustomerName.Enabled = true;
                comboBoxOfferYourReference.Enabled = true;
                buttonOfferSearchCustomer.Enabled = true;
                dateTimePickerOfferDate.Enabled = true;
                dateTimePickerOfferDueDate.Enabled = true;
                comboBoxOfferOurReference.Enabled = true;
                textBoxOfferTitle.ReadOnly = false;
                checkBoxOfferFinalised.Enabled = true;
                checkBoxOfferTerminated.Enabled = true;
                comboBoxOfferCurrency.Enabled = true;
                textBoxOfferText.ReadOnly = false;
            }

            // Documents, agreement documents and cancel confirmations share one rule pair,
            // DocumentSaveNew and DocumentSaveChanges. All three tabs always land in the same
            // tier.
            if (loggedInUser.DocumentSaveNew == UserAccess.None && loggedInUser.DocumentSaveChanges == UserAccess.None)
            {
                // The template buttons on all three document tabs are off only in this tier; both
                // higher tiers enable them.
                buttonCustomerTemplate.Enabled = false;
                buttonAgreementTemplate.Enabled = false;
                buttonCancelConfirmTemplate.Enabled = false;
                comboBoxDocumentCustomerNumber.Enabled = false;
                comboBoxDocumentOrganisationNumber.Enabled = false;
                comboBoxDocumentCustomerName.Enabled = false;
                comboBoxDocumentYourReference.Enabled = false;
                dateTimePickerDocument.Enabled = false;
                comboBoxDocumentOurReference.Enabled = false;
                textBoxDocumentTitle.ReadOnly = true;
                checkBoxDocumentFinalised.Enabled = false;
                checkBoxDocumentTerminated.Enabled = false;
                comboBoxDocumentCurrency.Enabled = false;
                buttonDocumentSearchCustomer.Enabled = false;
                textBoxDocumentDescription.ReadOnly = true;

                comboBoxAgreementCustomerNumber.Enabled = false;
                comboBoxAgreementOrganisationNumber.Enabled = false;
                comboBoxAgreementCustomerName.Enabled = false;
                comboBoxAgreementYourReference.Enabled = false;
                dateTimePickerAgreement.Enabled = false;
                comboBoxAgreementOurReference.Enabled = false;
                textBoxAgreementTitle.ReadOnly = true;
                checkBoxAgreementFinalised.Enabled = false;
                checkBoxAgreementTerminated.Enabled = false;
                comboBoxAgreementCurrency.Enabled = false;
                buttonAgreementSearchCustomer.Enabled = false;
                textBoxAgreementDescription.ReadOnly = true;

                comboBoxCancelConfirmCustomerNumber.Enabled = false;
                comboBoxCancelConfirmOrganisationNumber.Enabled = false;
                comboBoxCancelConfirmCustomerName.Enabled = false;
                comboBoxCancelConfirmYourReference.Enabled = false;
                dateTimePickerCancelConfirm.Enabled = false;
                comboBoxCancelConfirmOurReference.Enabled = false;
                textBoxCancelConfirmTitle.ReadOnly = true;
                checkBoxCancelConfirm.Enabled = false;
                checkBoxCancelConfirmTerminated.Enabled = false;
                comboBoxCancelConfirmCurrency.Enabled = false;
                buttonCancelConfirmSearchCustomer.Enabled = false;
                textBoxCancelConfirmDescription.ReadOnly = true;
            }
            else if (loggedInUser.DocumentSaveNew != UserAccess.Full && loggedInUser.DocumentSaveChanges != UserAccess.Full)
            {
                // At the partial level the template buttons stay enabled, along with references,
                // title and description. Customer, date, currency and the finalised and terminated
                // flags stay locked.
                buttonCustomerTemplate.Enabled = true;
                buttonAgreementTemplate.Enabled = true;
                buttonCancelConfirmTemplate.Enabled = true;
                // Customer combos and the customer search button stay off, so the document's
                // customer cannot be changed in this tier.
                comboBoxDocumentCustomerNumber.Enabled = false;
                comboBoxDocumentOrganisationNumber.Enabled = false;
                comboBoxDocumentCustomerName.Enabled = false;
                comboBoxDocumentYourReference.Enabled = true;
                dateTimePickerDocument.Enabled = false;
                comboBoxDocumentOurReference.Enabled = true;
                textBoxDocumentTitle.ReadOnly =  false ;
                checkBoxDocumentFinalised.Enabled = false;
                checkBoxDocumentTerminated.Enabled = false;
                comboBoxDocumentCurrency.Enabled = false;
                buttonDocumentSearchCustomer.Enabled = false;
                textBoxDocumentDescription.ReadOnly = false;

                // Agreement documents repeat the document pattern field for field.
                comboBoxAgreementCustomerNumber.Enabled = false;
                comboBoxAgreementOrganisationNumber.Enabled = false;
                comboBoxAgreementCustomerName.Enabled = false;
                comboBoxAgreementYourReference.Enabled = true;
                dateTimePickerAgreement.Enabled = false;
                comboBoxAgreementOurReference.Enabled = true;
                textBoxAgreementTitle.ReadOnly = false;
                checkBoxAgreementFinalised.Enabled = false;
                checkBoxAgreementTerminated.Enabled = false;
                comboBoxAgreementCurrency.Enabled = false;
                buttonAgreementSearchCustomer.Enabled = false;
                textBoxAgreementDescription.ReadOnly = false;


                // Cancel confirmations repeat the pattern again; checkBoxCancelConfirm sits where
                // the other tabs have their finalised box and is locked like it.
                comboBoxCancelConfirmCustomerNumber.Enabled = false;
                comboBoxCancelConfirmOrganisationNumber.Enabled = false;
                comboBoxCancelConfirmCustomerName.Enabled = false;
                comboBoxCancelConfirmYourReference.Enabled = true;
                dateTimePickerCancelConfirm.Enabled = false;
                comboBoxCancelConfirmOurReference.Enabled = true;
                textBoxCancelConfirmTitle.ReadOnly = false;
                checkBoxCancelConfirm.Enabled = false;
                checkBoxCancelConfirmTerminated.Enabled = false;
                comboBoxCancelConfirmCurrency.Enabled = false;
                buttonCancelConfirmSearchCustomer.Enabled = false;
                textBoxCancelConfirmDescription.ReadOnly = false;
            }
            else
            {
                // The top tier opens all three document tabs completely.
                buttonCustomerTemplate.Enabled = true;
                buttonAgreementTemplate.Enabled = true;
                buttonCancelConfirmTemplate.Enabled = true;
                comboBoxDocumentCustomerNumber.Enabled = true;
                comboBoxDocumentOrganisationNumber.Enabled = true;
                comboBoxDocumentCustomerName.Enabled = true;
                comboBoxDocumentYourReference.Enabled = true;
                dateTimePickerDocument.Enabled = true;
                comboBoxDocumentOurReference.Enabled = true;
                textBoxDocumentTitle.ReadOnly = false;
                checkBoxDocumentFinalised.Enabled = true;
                checkBoxDocumentTerminated.Enabled = true;
                comboBoxDocumentCurrency.Enabled = true;
                buttonDocumentSearchCustomer.Enabled = true;
                textBoxDocumentDescription.ReadOnly = false;

                comboBoxAgreementCustomerNumber.Enabled = true;
                comboBoxAgreementOrganisationNumber.Enabled = true;
                comboBoxAgreementCustomerName.Enabled = true;
                comboBoxAgreementYourReference.Enabled = true;
                dateTimePickerAgreement.Enabled = true;
                comboBoxAgreementOurReference.Enabled = true;
                textBoxAgreementTitle.ReadOnly = false;
                checkBoxAgreementFinalised.Enabled = true;
                checkBoxAgreementTerminated.Enabled = true;
                comboBoxAgreementCurrency.Enabled = true;
                buttonAgreementSearchCustomer.Enabled = true;
                textBoxAgreementDescription.ReadOnly = false;

                comboBoxCancelConfirmCustomerNumber.Enabled = true;
                comboBoxCancelConfirmOrganisationNumber.Enabled = true;
                comboBoxCancelConfirmCustomerName.Enabled = true;
                comboBoxCancelConfirmYourReference.Enabled = true;
                dateTimePickerCancelConfirm.Enabled = true;
                comboBoxCancelConfirmOurReference.Enabled = true;
                textBoxCancelConfirmTitle.ReadOnly = false;
                checkBoxCancelConfirm.Enabled = true;
                checkBoxCancelConfirmTerminated.Enabled = true;
                comboBoxCancelConfirmCurrency.Enabled = true;
                buttonCancelConfirmSearchCustomer.Enabled = true;
                textBoxCancelConfirmDescription.ReadOnly = false;
            }

            // Manual OCR payment entry and the customer transaction menu depend on PaymentSaveNew
            // alone.
            if (loggedInUser.PaymentSaveNew == UserAccess.None)
            {
                // Example: PaymentSaveNew None with PaymentSaveChanges Full turns these two off,
                // even though the payment fields below reach the top tier.
                buttonPaymentOcr.Enabled = false;
                ToolStripMenuItemCustomerTransaction.Enabled = false;
            }
            else
            {
                buttonPaymentOcr.Enabled = true;
                ToolStripMenuItemCustomerTransaction.Enabled = true;
            }

            // Payments follow the three-tier rule on PaymentSaveNew and PaymentSaveChanges. At the
            // partial level, amount, date, currency and the status flags stay locked. Reference
            // and account fields are editable.
            if (loggedInUser.PaymentSaveNew == UserAccess.None && loggedInUser.PaymentSaveChanges == UserAccess.None)
            {
                // The locked tier also disables the suggest and verify buttons outright; BillRead
                // is not consulted when both payment rights are None.
                buttonPaymentInfo.Enabled = false;
                textBoxPaymentOcr2.ReadOnly = true;
                textBoxPaymentReference.ReadOnly = true;
                textBoxPaymentAmount.ReadOnly = true;
                dateTimePickerPaymentDate.Enabled = false;
                textBoxPaymentFromAccount.ReadOnly = true;
                textBoxPaymentToAccount.ReadOnly = true;
                checkBoxPaymentFinalised.Enabled = false;
                checkBoxPaymentDoNotAccount.Enabled = false;
                checkBoxPaymentImported.Enabled = false;
                comboBoxPaymentCurrency.Enabled = false;
                buttonPaymentSuggest.Enabled = false;
                buttonPaymentVerify.Enabled = false;
            }
            else if (loggedInUser.PaymentSaveNew != UserAccess.Full && loggedInUser.PaymentSaveChanges != UserAccess.Full)
            {
                // Example: PaymentSaveNew between None and Full with PaymentSaveChanges None lands
                // here. OCR, reference and both account fields open; amount, date, currency and
                // the three flags stay locked.
                buttonPaymentInfo.Enabled = true;
                textBoxPaymentOcr2.ReadOnly = false;
                textBoxPaymentReference.ReadOnly = false;
                textBoxPaymentAmount.ReadOnly = true;
                dateTimePickerPaymentDate.Enabled = false;
                textBoxPaymentFromAccount.ReadOnly = false;
                textBoxPaymentToAccount.ReadOnly = false;
                checkBoxPaymentDoNotAccount.Enabled = false;
                checkBoxPaymentImported.Enabled = false;
                checkBoxPaymentFinalised.Enabled = false;
                comboBoxPaymentCurrency.Enabled = false;
                // Verify stays off below the top tier, whatever BillRead is.
                buttonPaymentVerify.Enabled = false;
                // Suggesting a match needs read access to bills in addition to payment save
                // rights. This check is repeated in the Full branch.
                if (loggedInUser.BillRead != UserAccess.None)
                {
                    // Example: BillRead None with partial payment rights leaves suggest off; any
                    // bill read level above None turns it on.
                    buttonPaymentSuggest.Enabled = true;
                }
                else
                {
                    buttonPaymentSuggest.Enabled = false;
                }
                
            }
            else
            {
                // The top tier also opens amount, date, currency and the three flags.
                buttonPaymentInfo.Enabled = true;
                textBoxPaymentOcr2.ReadOnly = false;
                textBoxPaymentReference.ReadOnly = false;
                textBoxPaymentAmount.ReadOnly = false;
                dateTimePickerPaymentDate.Enabled = true;
                textBoxPaymentFromAccount.ReadOnly = false;
                textBoxPaymentToAccount.ReadOnly = false;
                checkBoxPaymentDoNotAccount.Enabled = true;
                checkBoxPaymentImported.Enabled = true;
                checkBoxPaymentFinalised.Enabled = true;
                comboBoxPaymentCurrency.Enabled = true;
                if (loggedInUser.BillRead != UserAccess.None)
                {
                    buttonPaymentSuggest.Enabled = true;
                }
                else
                {
                    buttonPaymentSuggest.Enabled = false;
                }
                // Verify turns on here without a BillRead check, unlike suggest.
                buttonPaymentVerify.Enabled = true;
            }

            // Tickets follow the three-tier rule on TicketSaveNew and TicketSaveChanges. At the
            // partial level, the customer and the main ticket title are locked, while dates,
            // finalised flags, sub-ticket and note fields are editable.
            if (loggedInUser.TicketSaveNew == UserAccess.None && loggedInUser.TicketSaveChanges == UserAccess.None)
            {
                // Ticket locking spans the customer, main ticket, sub-ticket and note fields
                // together, plus the customer search button.
                comboBoxTicketCustomerNumber.Enabled = false;
                comboBoxTicketOrganisationNumber.Enabled = false;
                comboBoxTicketCustomerName.Enabled = false;
                buttonTicketSearchCustomer.Enabled = false;
                comboBoxMainTicketTitle.Enabled = false;
                comboBoxMainTicketYourReference.Enabled = false;
                checkBoxMainTicketFinalised.Enabled = false;
                dateTimePickerMainTicketFinalised.Enabled = false;
                dateTimePickerMainTicketDate.Enabled = false;
                comboBoxMainTicketOurReference.Enabled = false;
                comboBoxTicketTitle.Enabled = false;
                comboBoxTicketYourReference.Enabled = false;
                checkBoxTicketFinalised.Enabled = false;
                dateTimePickerTicketFinalised.Enabled = false;
                dateTimePickerTicketDate.Enabled = false;
                comboBoxTicketNoteTitle.Enabled = false;
                textBoxTicketNoteText.ReadOnly = true;
                dateTimePickerTicketNoteDate.Enabled = false;
            }
            else if (loggedInUser.TicketSaveNew != UserAccess.Full && loggedInUser.TicketSaveChanges != UserAccess.Full)
            {
                // Customer combos, the customer search button and the main ticket title stay off,
                // while the sub-ticket title, both finalised boxes, dates and the note fields
                // open.
                comboBoxTicketCustomerNumber.Enabled = false;
                comboBoxTicketOrganisationNumber.Enabled = false;
                comboBoxTicketCustomerName.Enabled = false;
                buttonTicketSearchCustomer.Enabled = false;
                comboBoxMainTicketTitle.Enabled = false;
                comboBoxMainTicketYourReference.Enabled = true;
                checkBoxMainTicketFinalised.Enabled = true;
                dateTimePickerMainTicketFinalised.Enabled = true;
                dateTimePickerMainTicketDate.Enabled = true;
                comboBoxMainTicketOurReference.Enabled = true;
                comboBoxTicketTitle.Enabled = true;
                comboBoxTicketYourReference.Enabled = true;
                checkBoxTicketFinalised.Enabled = true;
                dateTimePickerTicketFinalised.Enabled = true;
                dateTimePickerTicketDate.Enabled = true;
                comboBoxTicketNoteTitle.Enabled = true;
                textBoxTicketNoteText.ReadOnly = false;
                dateTimePickerTicketNoteDate.Enabled = true;
            }
            else
            {
                // Either ticket right at Full also opens the customer fields, the customer search
                // button and the main ticket title.
                comboBoxTicketCustomerNumber.Enabled = true;
                comboBoxTicketOrganisationNumber.Enabled = true;
                comboBoxTicketCustomerName.Enabled = true;
                buttonTicketSearchCustomer.Enabled = true;
                comboBoxMainTicketTitle.Enabled = true;
                comboBoxMainTicketYourReference.Enabled = true;
                checkBoxMainTicketFinalised.Enabled = true;
                dateTimePickerMainTicketFinalised.Enabled = true;
                dateTimePickerMainTicketDate.Enabled = true;
                comboBoxTicketTitle.Enabled = true;
                comboBoxTicketYourReference.Enabled = true;
                checkBoxTicketFinalised.Enabled = true;
                dateTimePickerTicketFinalised.Enabled = true;
                dateTimePickerTicketDate.Enabled = true;
                comboBoxTicketNoteTitle.Enabled = true;
                textBoxTicketNoteText.ReadOnly = false;
                dateTimePickerTicketNoteDate.Enabled = true;
            }

            // This closes the ProcessStart call made at the top. It must remain the last statement
            // so that it runs after every control has been updated.
            ProcessStop();
        }

    }
}
