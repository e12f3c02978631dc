/*
 * Prepares the main window and every dialog it owns in one Load handler, before the user sees
 * anything. It runs the client and date checks and derives the program directory. It then copies
 * that path, a not-loaded flag, four screen-scaling values and the licence type into each dialog
 * object reached from the main form, so dialogs read these shared values instead of working them
 * out. Next it wires dialog controls to main-form handlers, fills combos, date ranges, placeholder
 * keywords and customer list columns, and hides what the licence does not allow. ProcessStart and
 * ProcessStop bracket the whole body.
 */
namespace Ekonomi
{
    #region Namespace imports

    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Linq;
    using System.Xml.XPath;
    using System.Xml.Xsl;
    using BarcodeLib;
    using ZXing;
    using ZXing.Common;


    #endregion Namespace imports

    public partial class Form1 : Form
    {
        #region Events

        /// <summary>
        /// Runs once when the main window loads. It prepares shared paths, dialog state, screen
        /// scaling, event wiring, lists, placeholder keywords and licence limits. The order matters
        /// in several places, noted below.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            // This check comes first, so the rest of startup does not run its setup before the
            // running-client check has been done.
            CheckIfClientIsRunning();

            // ProcessStart is matched by ProcessStop on the last line of this method. No
            // try/finally surrounds the body, so an exception thrown by any step in between leaves
            // ProcessStop uncalled. An early return placed anywhere below would do the same.
            ProcessStart();

            // The global date check runs before any dialog receives settings.
            CheckGlobalDate();
            // Set before the branch further down that shows or hides the test controls. With true,
            // the test text box and both test buttons stay hidden.
            releaseVersion = true;

            // The path of the running program is the directory of its executable. It
            // always ends in a backslash, because the form, temp and server paths below are built
            // by appending to it.
            mainDirectory = Application.StartupPath.TrimEnd('\\') + @"\";
            // Common parameters and language strings must be set before the verification
            // transaction names are built below, because those names are read from strStandard_
            // and strCommon_ strings.
            DeclareCommonParameters();
            // Runs right after DeclareCommonParameters. The strStandard_ and strCommon_ values
            // used for the seven verification transaction names further down are only read after
            // this call. The language for all dialogs is applied separately by
            // SetSelectedLanguageForAllForms near the end, once every dialog has been set up.
            SetCommonLanguageStrings();
            // Cleared on every start. Nothing in this method sets it back to true, so it stays
            // false through the whole of startup unless a called method changes it.
            boolForceCloseServer = false;

            // A single empty entry, so code reading the search history never meets a null element.
            searchHistory = new string[1];
            // The loop walks the array's own Length. If the size above is ever raised, only that
            // number has to change, and every slot still starts as an empty string.
            for (int i = 0; i < searchHistory.Length; i++)
            {
                // Empty strings rather than nulls let readers call members such as Length or Trim
                // on any entry without a null check first.
                searchHistory[i] = "";
            }
            // An empty user is declared before any login, so user-dependent code has something to
            // read until LoginBoxForm is confirmed.
            DeclareEmptyUser();

            // Every dialog gets the same program directory. A new dialog added to the program
            // needs its own line here, or it will have no directory to read its files from.
            SettingsForm.mainDirectory = mainDirectory;
            // The same string reference is handed to each dialog below. Because it ends in a
            // backslash, a dialog can append a bare file name to it, such as mainDirectory +
            // "x.txt", and get a full path without adding a separator.
            PrintForm.mainDirectory = mainDirectory;
            CompanyForm.mainDirectory = mainDirectory;
            ApplicationFilesForm.mainDirectory = mainDirectory;
            // LoginBoxForm gets its directory here. Its OK button is wired to
            // LoginBoxForm_buttonOK_Click further down, and its licence type is assigned near the
            // end of the method.
            LoginBoxForm.mainDirectory = mainDirectory;
            PasswordForm.mainDirectory = mainDirectory;
            // BillForm holds dialogs of its own, MonthsForm, BillExceptionForm and a
            // CustomerSearchForm. Those are reached only in the nested scaling block further down
            // and are not given a directory here.
            BillForm.mainDirectory = mainDirectory;
            PrintBillForm.mainDirectory = mainDirectory;
            ListPostsForm.mainDirectory = mainDirectory;
            CreditAgreementForm.mainDirectory = mainDirectory;
            VerificationTemplateForm.mainDirectory = mainDirectory;
            AccountsForm.mainDirectory = mainDirectory;
            // VerificationForm and VerificationTemplateForm, set just above, both get the same
            // seven-entry transaction array and the same combo entries later in this method, so
            // they are set up as a pair.
            VerificationForm.mainDirectory = mainDirectory;
            VerificationListForm.mainDirectory = mainDirectory;
            VerificationExportForm.mainDirectory = mainDirectory;
            AdvancedSearchAgreementForm.mainDirectory = mainDirectory;
            SearchResultsForm.mainDirectory = mainDirectory;
            BillDivideForm.mainDirectory = mainDirectory;
            CommentsForm.mainDirectory = mainDirectory;
            BillMergeForm.mainDirectory = mainDirectory;
            CustomerTransactionForm.mainDirectory = mainDirectory;
            // This is the top-level customer search dialog. BillForm, CustomerTransactionForm and
            // PrintBillForm's PrintBillAddForm each hold their own CustomerSearchForm. Those are
            // separate objects reached through their owners, so setting this one does not reach
            // them.
            CustomerSearchForm.mainDirectory = mainDirectory;
            UserSettingsForm.mainDirectory = mainDirectory;
            ServerSelectionForm.mainDirectory = mainDirectory;
            ChangeBillDateForm.mainDirectory = mainDirectory;
            ChangeAgreementDateForm.mainDirectory = mainDirectory;
            ChangeBillPostForm.mainDirectory = mainDirectory;
            // Like every dialog in this list, AboutForm receives the same directory string.
            AboutForm.mainDirectory = mainDirectory;
            TemplateSearchForm.mainDirectory = mainDirectory;
            OCRSettingsForm.mainDirectory = mainDirectory;
            ExportListOrderAgreementForm.mainDirectory = mainDirectory;
            ExportListOrderServiceForm.mainDirectory = mainDirectory;
            ExportListOrderFeeForm.mainDirectory = mainDirectory;
            ExportListTemplateAgreementForm.mainDirectory = mainDirectory;
            ExportListTemplateServiceForm.mainDirectory = mainDirectory;
            ExportListTemplateFeeForm.mainDirectory = mainDirectory;
            ExportListBillForm.mainDirectory = mainDirectory;
            ExportListBillRemindForm.mainDirectory = mainDirectory;
            ExportListCreditBillForm.mainDirectory = mainDirectory;
            ExportListCustomerForm.mainDirectory = mainDirectory;
            ExportListPaymentForm.mainDirectory = mainDirectory;
            ExportListOcrForm.mainDirectory = mainDirectory;
            CampaignForm.mainDirectory = mainDirectory;
            SupplierForm.mainDirectory = mainDirectory;
            DatabaseEditForm.mainDirectory = mainDirectory;
            ExportListForm.mainDirectory = mainDirectory;
            CustomerGroupForm.mainDirectory = mainDirectory;
            CustomerGroupAddForm.mainDirectory = mainDirectory;
            CancelConfirmAgreementForm.mainDirectory = mainDirectory;
            OrderAgreementInfoForm.mainDirectory = mainDirectory;
            NoteForm.mainDirectory = mainDirectory;
            LogEntryForm.mainDirectory = mainDirectory;
            LogListForm.mainDirectory = mainDirectory;
            NoteFollowUpForm.mainDirectory = mainDirectory;
            StatisticsMainForm.mainDirectory = mainDirectory;
            NoteFollowUpQueryForm.mainDirectory = mainDirectory;
            BillSearchForm.mainDirectory = mainDirectory;
            DatabaseRowInfoForm.mainDirectory = mainDirectory;
            MassUpdateColumnForm.mainDirectory = mainDirectory;
            MassUpdateDateForm.mainDirectory = mainDirectory;
            MassUpdateBooleanForm.mainDirectory = mainDirectory;
            MassUpdateStringForm.mainDirectory = mainDirectory;
            FileLinkForm.mainDirectory = mainDirectory;
            AddPaymentForm.mainDirectory = mainDirectory;
            AddNoteForm.mainDirectory = mainDirectory;
            LogTransactionForm.mainDirectory = mainDirectory;
            LogErrorForm.mainDirectory = mainDirectory;
            DatabaseBackupForm.mainDirectory = mainDirectory;
            BackupFilesForm.mainDirectory = mainDirectory;
            VerificationYearForm.mainDirectory = mainDirectory;
            EmailListForm.mainDirectory = mainDirectory;
            // This is the top-level EmailAddForm, whose OK button is wired to
            // EmailAddForm_buttonOK_Click below. PrintBillForm holds a different EmailAddForm that
            // only receives scaling values.
            EmailAddForm.mainDirectory = mainDirectory;
            HistoryForm.mainDirectory = mainDirectory;
            PaymentInfoForm.mainDirectory = mainDirectory;
            // DocumentAddForm owns a DocumentTemplateForm of its own. That nested one is distinct
            // from the top-level DocumentTemplateForm set twenty lines below and gets only scaling
            // values.
            DocumentAddForm.mainDirectory = mainDirectory;
            PaymentSearchForm.mainDirectory = mainDirectory;
            DocumentSearchForm.mainDirectory = mainDirectory;
            PaymentsVerifyForm.mainDirectory = mainDirectory;
            TicketSearchForm.mainDirectory = mainDirectory;
            BillCreditForm.mainDirectory = mainDirectory;
            StatisticsDataForm.mainDirectory = mainDirectory;
            SumFromListForm.mainDirectory = mainDirectory;
            LoggedInUsersForm.mainDirectory = mainDirectory;
            MassCreditBillForm.mainDirectory = mainDirectory;
            BillListForm.mainDirectory = mainDirectory;
            TicketTitleForm.mainDirectory = mainDirectory;
            OfferAddOrderForm.mainDirectory = mainDirectory;
            OrderAddOfferForm.mainDirectory = mainDirectory;
            TicketReferenceForm.mainDirectory = mainDirectory;
            ExportListOfferForm.mainDirectory = mainDirectory;
            ExportListDocumentForm.mainDirectory = mainDirectory;
            CurrencyListForm.mainDirectory = mainDirectory;
            StandardListForm.mainDirectory = mainDirectory;
            DatabaseSettingsForm.mainDirectory = mainDirectory;
            // This is the top-level DocumentTemplateForm, whose OK button is wired to
            // DocumentTemplateForm_buttonOK_Click further down. It is not the one nested inside
            // DocumentAddForm.
            DocumentTemplateForm.mainDirectory = mainDirectory;
            CustomerTemplateForm.mainDirectory = mainDirectory;
            DatabaseMaintenanceForm.mainDirectory = mainDirectory;
            VatForm.mainDirectory = mainDirectory;
            ImportFromFileForm.mainDirectory = mainDirectory;
            ExportListStockForm.mainDirectory = mainDirectory;
            ProcessButtonsForm.mainDirectory = mainDirectory;
            AddOrderForm.mainDirectory = mainDirectory;
            StockInfoForm.mainDirectory = mainDirectory;
            TextDocumentForm.mainDirectory = mainDirectory;
            TextDocumentCreateForm.mainDirectory = mainDirectory;
            PrintLabelForm.mainDirectory = mainDirectory;
            PrintCustomerLabelsForm.mainDirectory = mainDirectory;
            StoredListForm.mainDirectory = mainDirectory;
            CommentSingleLineForm.mainDirectory = mainDirectory;
            ColorCodeForm.mainDirectory = mainDirectory;
            CustomerListSettingsForm.mainDirectory = mainDirectory;
            TextSearchForm.mainDirectory = mainDirectory;
            CustomerListToFromDateForm.mainDirectory = mainDirectory;
            CustomerListColorSettingsForm.mainDirectory = mainDirectory;
            ListViewPickerForm.mainDirectory = mainDirectory;
            SalesToolsForm.mainDirectory = mainDirectory;
            ErrorReportForm.mainDirectory = mainDirectory;
            DownloadWaitForm.mainDirectory = mainDirectory;
            CustomerGroupSearchForm.mainDirectory = mainDirectory;
            // Last entry of the directory list. The load-flag, scaling and licence lists below
            // follow largely the same dialog order, so comparing the lists side by side shows
            // where one dialog has a line the others lack.
            CustomerGroupMassAddForm.mainDirectory = mainDirectory;

            // Every dialog starts with its load-finished flag false. This marks it as not yet
            // loaded until its own load code says otherwise.
            SettingsForm.boolLoadFinished = false;
            PrintForm.boolLoadFinished = false;
            CompanyForm.boolLoadFinished = false;
            ApplicationFilesForm.boolLoadFinished = false;
            // Nothing in this method sets any of these flags back to true. They stay false until
            // the dialogs themselves change them.
            LoginBoxForm.boolLoadFinished = false;
            PasswordForm.boolLoadFinished = false;
            BillForm.boolLoadFinished = false;
            PrintBillForm.boolLoadFinished = false;
            ListPostsForm.boolLoadFinished = false;
            CreditAgreementForm.boolLoadFinished = false;
            VerificationTemplateForm.boolLoadFinished = false;
            AccountsForm.boolLoadFinished = false;
            VerificationForm.boolLoadFinished = false;
            VerificationListForm.boolLoadFinished = false;
            VerificationExportForm.boolLoadFinished = false;
            AdvancedSearchAgreementForm.boolLoadFinished = false;
            SearchResultsForm.boolLoadFinished = false;
            BillDivideForm.boolLoadFinished = false;
            CommentsForm.boolLoadFinished = false;
            BillMergeForm.boolLoadFinished = false;
            CustomerTransactionForm.boolLoadFinished = false;
            CustomerSearchForm.boolLoadFinished = false;
            UserSettingsForm.boolLoadFinished = false;
            ServerSelectionForm.boolLoadFinished = false;
            ChangeBillDateForm.boolLoadFinished = false;
            ChangeAgreementDateForm.boolLoadFinished = false;
            ChangeBillPostForm.boolLoadFinished = false;
            AboutForm.boolLoadFinished = false;
            TemplateSearchForm.boolLoadFinished = false;
            OCRSettingsForm.boolLoadFinished = false;
            ExportListOrderAgreementForm.boolLoadFinished = false;
            ExportListOrderServiceForm.boolLoadFinished = false;
            ExportListOrderFeeForm.boolLoadFinished = false;
            ExportListTemplateAgreementForm.boolLoadFinished = false;
            ExportListTemplateServiceForm.boolLoadFinished = false;
            ExportListTemplateFeeForm.boolLoadFinished = false;
            ExportListBillForm.boolLoadFinished = false;
            ExportListBillRemindForm.boolLoadFinished = false;
            ExportListCreditBillForm.boolLoadFinished = false;
            ExportListCustomerForm.boolLoadFinished = false;
            ExportListPaymentForm.boolLoadFinished = false;
            ExportListOcrForm.boolLoadFinished = false;
            CampaignForm.boolLoadFinished = false;
            SupplierForm.boolLoadFinished = false;
            DatabaseEditForm.boolLoadFinished = false;
            ExportListForm.boolLoadFinished = false;
            CustomerGroupForm.boolLoadFinished = false;
            CustomerGroupAddForm.boolLoadFinished = false;
            CancelConfirmAgreementForm.boolLoadFinished = false;
            OrderAgreementInfoForm.boolLoadFinished = false;
            NoteForm.boolLoadFinished = false;
            LogEntryForm.boolLoadFinished = false;
            LogListForm.boolLoadFinished = false;
            NoteFollowUpForm.boolLoadFinished = false;
            StatisticsMainForm.boolLoadFinished = false;
            NoteFollowUpQueryForm.boolLoadFinished = false;
            BillSearchForm.boolLoadFinished = false;
            DatabaseRowInfoForm.boolLoadFinished = false;
            MassUpdateColumnForm.boolLoadFinished = false;
            MassUpdateDateForm.boolLoadFinished = false;
            MassUpdateBooleanForm.boolLoadFinished = false;
            MassUpdateStringForm.boolLoadFinished = false;
            FileLinkForm.boolLoadFinished = false;
            AddPaymentForm.boolLoadFinished = false;
            AddNoteForm.boolLoadFinished = false;
            LogTransactionForm.boolLoadFinished = false;
            LogErrorForm.boolLoadFinished = false;
            DatabaseBackupForm.boolLoadFinished = false;
            BackupFilesForm.boolLoadFinished = false;
            VerificationYearForm.boolLoadFinished = false;
            EmailListForm.boolLoadFinished = false;
            EmailAddForm.boolLoadFinished = false;
            HistoryForm.boolLoadFinished = false;
            PaymentInfoForm.boolLoadFinished = false;
            DocumentAddForm.boolLoadFinished = false;
            PaymentSearchForm.boolLoadFinished = false;
            DocumentSearchForm.boolLoadFinished = false;
            PaymentsVerifyForm.boolLoadFinished = false;
            TicketSearchForm.boolLoadFinished = false;
            BillCreditForm.boolLoadFinished = false;
            StatisticsDataForm.boolLoadFinished = false;
            SumFromListForm.boolLoadFinished = false;
            LoggedInUsersForm.boolLoadFinished = false;
            MassCreditBillForm.boolLoadFinished = false;
            BillListForm.boolLoadFinished = false;
            TicketTitleForm.boolLoadFinished = false;
            OfferAddOrderForm.boolLoadFinished = false;
            OrderAddOfferForm.boolLoadFinished = false;
            TicketReferenceForm.boolLoadFinished = false;
            ExportListOfferForm.boolLoadFinished = false;
            ExportListDocumentForm.boolLoadFinished = false;
            CurrencyListForm.boolLoadFinished = false;
            StandardListForm.boolLoadFinished = false;
            DatabaseSettingsForm.boolLoadFinished = false;
            DocumentTemplateForm.boolLoadFinished = false;
            CustomerTemplateForm.boolLoadFinished = false;
            DatabaseMaintenanceForm.boolLoadFinished = false;
            VatForm.boolLoadFinished = false;
            ImportFromFileForm.boolLoadFinished = false;
            ExportListStockForm.boolLoadFinished = false;
            ProcessButtonsForm.boolLoadFinished = false;
            AddOrderForm.boolLoadFinished = false;
            StockInfoForm.boolLoadFinished = false;
            TextDocumentForm.boolLoadFinished = false;
            TextDocumentCreateForm.boolLoadFinished = false;
            PrintLabelForm.boolLoadFinished = false;
            PrintCustomerLabelsForm.boolLoadFinished = false;
            StoredListForm.boolLoadFinished = false;
            CommentSingleLineForm.boolLoadFinished = false;
            ColorCodeForm.boolLoadFinished = false;
            CustomerListSettingsForm.boolLoadFinished = false;
            TextSearchForm.boolLoadFinished = false;
            CustomerListToFromDateForm.boolLoadFinished = false;
            CustomerListColorSettingsForm.boolLoadFinished = false;
            ListViewPickerForm.boolLoadFinished = false;
            SalesToolsForm.boolLoadFinished = false;
            ErrorReportForm.boolLoadFinished = false;
            DownloadWaitForm.boolLoadFinished = false;
            CustomerGroupSearchForm.boolLoadFinished = false;
            // Last load flag. This list holds the same dialogs, in the same order, as the
            // directory list above.
            CustomerGroupMassAddForm.boolLoadFinished = false;

            // # Scaling
            autoScaleRatioX = Convert.ToDouble(this.CurrentAutoScaleDimensions.Width) / Convert.ToDouble(96);
            // The ratio compares the current scaling dimensions with the 96 baseline. For example,
            // a height of 120 gives 1.25, and 96 gives 1.0.
            autoScaleRatioY = Convert.ToDouble(this.CurrentAutoScaleDimensions.Height) / Convert.ToDouble(96);
            // The extra margin is 80 units for each full step of ratio above 1. A ratio of 1.25
            // gives 20 extra, 1.5 gives 40, and 1.0 gives 0. A ratio below 1 gives a negative
            // extra.
            autoScaleExtraX = (autoScaleRatioX - 1) * 80;
            // Worked example: a current height of 192 gives a ratio of 192 / 96 = 2.0 and a
            // vertical extra of (2.0 - 1) * 80 = 80. The X and Y pairs are computed independently
            // from width and height, so they only match when both dimensions scale alike.
            autoScaleExtraY = (autoScaleRatioY - 1) * 80;

            // # Scaling
            SettingsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // Every top-level dialog receives the same horizontal ratio as the main window, so all
            // dialogs scale alike. DisplayMessageForm appears in this scaling list but not in the
            // directory or load-flag lists above.
            PrintForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // Each assignment copies the current number into the dialog. Later changes to the main
            // form's own autoScaleRatioX would not reach the dialogs unless these lines ran again.
            CompanyForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ApplicationFilesForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            LoginBoxForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PasswordForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // BillForm receives the ratio here. Its three nested dialogs get the same value
            // separately in the nested block further down.
            BillForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintBillForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ListPostsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CreditAgreementForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VerificationTemplateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AccountsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VerificationForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VerificationListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VerificationExportForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AdvancedSearchAgreementForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            SearchResultsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillDivideForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CommentsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillMergeForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerTransactionForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            UserSettingsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ServerSelectionForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ChangeBillDateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ChangeAgreementDateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ChangeBillPostForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AboutForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TemplateSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            OCRSettingsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListOrderAgreementForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListOrderServiceForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListOrderFeeForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListTemplateAgreementForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListTemplateServiceForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListTemplateFeeForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListBillForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListBillRemindForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListCreditBillForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListCustomerForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListPaymentForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListOcrForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CampaignForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            SupplierForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DatabaseEditForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerGroupForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerGroupAddForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CancelConfirmAgreementForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            OrderAgreementInfoForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            NoteForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            LogEntryForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            LogListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            NoteFollowUpForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            StatisticsMainForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            NoteFollowUpQueryForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DatabaseRowInfoForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            MassUpdateColumnForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            MassUpdateDateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            MassUpdateBooleanForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            MassUpdateStringForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            FileLinkForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AddPaymentForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AddNoteForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            LogTransactionForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            LogErrorForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DatabaseBackupForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BackupFilesForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VerificationYearForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            EmailListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            EmailAddForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            HistoryForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PaymentInfoForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DocumentAddForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PaymentSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DocumentSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PaymentsVerifyForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TicketSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillCreditForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            StatisticsDataForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            SumFromListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            LoggedInUsersForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            MassCreditBillForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TicketTitleForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            OfferAddOrderForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            OrderAddOfferForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TicketReferenceForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListOfferForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListDocumentForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CurrencyListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            StandardListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DatabaseSettingsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DocumentTemplateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerTemplateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DatabaseMaintenanceForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VatForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ImportFromFileForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ExportListStockForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ProcessButtonsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AddOrderForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            StockInfoForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TextDocumentForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TextDocumentCreateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintLabelForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintCustomerLabelsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            StoredListForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CommentSingleLineForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ColorCodeForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerListSettingsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TextSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerListToFromDateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerListColorSettingsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ListViewPickerForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            SalesToolsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // Besides the four scaling values, DisplayMessageForm has its OK and Close buttons
            // wired further down. It receives no licence type in this method.
            DisplayMessageForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ErrorReportForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            DownloadWaitForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerGroupSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerGroupMassAddForm.autoScaleRatioX = autoScaleRatioX; // # Scaling

            // # Scaling
            SettingsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            // The vertical ratio is handed out in the same order and to the same dialogs as the
            // horizontal one.
            PrintForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            // Each dialog gets both ratios even when they differ. A display reporting a width of
            // 120 and a height of 96 gives every dialog an X ratio of 1.25 but a Y ratio of 1.0.
            CompanyForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ApplicationFilesForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            LoginBoxForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PasswordForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintBillForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ListPostsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CreditAgreementForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VerificationTemplateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AccountsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VerificationForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VerificationListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VerificationExportForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AdvancedSearchAgreementForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            SearchResultsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillDivideForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CommentsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillMergeForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerTransactionForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            UserSettingsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ServerSelectionForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ChangeBillDateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ChangeAgreementDateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ChangeBillPostForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AboutForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TemplateSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            OCRSettingsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListOrderAgreementForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListOrderServiceForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListOrderFeeForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListTemplateAgreementForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListTemplateServiceForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListTemplateFeeForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListBillForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListBillRemindForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListCreditBillForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListCustomerForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListPaymentForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListOcrForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CampaignForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            SupplierForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DatabaseEditForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerGroupForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerGroupAddForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CancelConfirmAgreementForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            OrderAgreementInfoForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            NoteForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            LogEntryForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            LogListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            NoteFollowUpForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            StatisticsMainForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            NoteFollowUpQueryForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DatabaseRowInfoForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            MassUpdateColumnForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            MassUpdateDateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            MassUpdateBooleanForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            MassUpdateStringForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            FileLinkForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AddPaymentForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AddNoteForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            LogTransactionForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            LogErrorForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DatabaseBackupForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BackupFilesForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VerificationYearForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            EmailListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            EmailAddForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            HistoryForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PaymentInfoForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DocumentAddForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PaymentSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DocumentSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PaymentsVerifyForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TicketSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillCreditForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            StatisticsDataForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            SumFromListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            LoggedInUsersForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            MassCreditBillForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TicketTitleForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            OfferAddOrderForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            OrderAddOfferForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TicketReferenceForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListOfferForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListDocumentForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CurrencyListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            StandardListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DatabaseSettingsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DocumentTemplateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerTemplateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DatabaseMaintenanceForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VatForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ImportFromFileForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ExportListStockForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ProcessButtonsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AddOrderForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            StockInfoForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TextDocumentForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TextDocumentCreateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintLabelForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintCustomerLabelsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            StoredListForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CommentSingleLineForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ColorCodeForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerListSettingsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TextSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerListToFromDateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerListColorSettingsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ListViewPickerForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            SalesToolsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DisplayMessageForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ErrorReportForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DownloadWaitForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerGroupSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerGroupMassAddForm.autoScaleRatioY = autoScaleRatioY; // # Scaling

            // # Scaling
            SettingsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            // The horizontal extra margin goes to the same dialog set.
            PrintForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            // The extra margin is an absolute number of units, not a ratio. At 1.25 scaling every
            // dialog gets the same 20 extra units, whatever its own size.
            CompanyForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ApplicationFilesForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            LoginBoxForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PasswordForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintBillForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ListPostsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CreditAgreementForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VerificationTemplateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AccountsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VerificationForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VerificationListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VerificationExportForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AdvancedSearchAgreementForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            SearchResultsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillDivideForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CommentsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillMergeForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerTransactionForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            UserSettingsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ServerSelectionForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ChangeBillDateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ChangeAgreementDateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ChangeBillPostForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AboutForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TemplateSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            OCRSettingsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListOrderAgreementForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListOrderServiceForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListOrderFeeForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListTemplateAgreementForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListTemplateServiceForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListTemplateFeeForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListBillForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListBillRemindForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListCreditBillForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListCustomerForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListPaymentForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListOcrForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CampaignForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            SupplierForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DatabaseEditForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerGroupForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerGroupAddForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CancelConfirmAgreementForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            OrderAgreementInfoForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            NoteForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            LogEntryForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            LogListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            NoteFollowUpForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            StatisticsMainForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            NoteFollowUpQueryForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DatabaseRowInfoForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            MassUpdateColumnForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            MassUpdateDateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            MassUpdateBooleanForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            MassUpdateStringForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            FileLinkForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AddPaymentForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AddNoteForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            LogTransactionForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            LogErrorForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DatabaseBackupForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BackupFilesForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VerificationYearForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            EmailListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            EmailAddForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            HistoryForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PaymentInfoForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DocumentAddForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PaymentSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DocumentSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PaymentsVerifyForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TicketSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillCreditForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            StatisticsDataForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            SumFromListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            LoggedInUsersForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            MassCreditBillForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TicketTitleForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            OfferAddOrderForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            OrderAddOfferForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TicketReferenceForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListOfferForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListDocumentForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CurrencyListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            StandardListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DatabaseSettingsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DocumentTemplateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerTemplateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DatabaseMaintenanceForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VatForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ImportFromFileForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ExportListStockForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ProcessButtonsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AddOrderForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            StockInfoForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TextDocumentForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TextDocumentCreateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintLabelForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintCustomerLabelsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            StoredListForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CommentSingleLineForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ColorCodeForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerListSettingsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TextSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerListToFromDateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerListColorSettingsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ListViewPickerForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            SalesToolsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DisplayMessageForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ErrorReportForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DownloadWaitForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerGroupSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerGroupMassAddForm.autoScaleExtraX = autoScaleExtraX; // # Scaling

            // # Scaling
            SettingsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            // The vertical extra margin goes to the same dialog set. All four values must be
            // assigned before any of these dialogs is first shown.
            PrintForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            // Below 96 the extras turn negative. A height of 72 gives a ratio of 0.75 and a
            // vertical extra of (0.75 - 1) * 80 = -20, which every dialog receives unchanged.
            CompanyForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ApplicationFilesForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            LoginBoxForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PasswordForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintBillForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ListPostsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CreditAgreementForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VerificationTemplateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AccountsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VerificationForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VerificationListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VerificationExportForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AdvancedSearchAgreementForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            SearchResultsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillDivideForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CommentsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillMergeForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerTransactionForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            UserSettingsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ServerSelectionForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ChangeBillDateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ChangeAgreementDateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ChangeBillPostForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AboutForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TemplateSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            OCRSettingsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListOrderAgreementForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListOrderServiceForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListOrderFeeForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListTemplateAgreementForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListTemplateServiceForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListTemplateFeeForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListBillForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListBillRemindForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListCreditBillForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListCustomerForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListPaymentForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListOcrForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CampaignForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            SupplierForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DatabaseEditForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerGroupForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerGroupAddForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CancelConfirmAgreementForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            OrderAgreementInfoForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            NoteForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            LogEntryForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            LogListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            NoteFollowUpForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            StatisticsMainForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            NoteFollowUpQueryForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DatabaseRowInfoForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            MassUpdateColumnForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            MassUpdateDateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            MassUpdateBooleanForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            MassUpdateStringForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            FileLinkForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AddPaymentForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AddNoteForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            LogTransactionForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            LogErrorForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DatabaseBackupForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BackupFilesForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VerificationYearForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            EmailListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            EmailAddForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            HistoryForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PaymentInfoForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DocumentAddForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PaymentSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DocumentSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PaymentsVerifyForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TicketSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillCreditForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            StatisticsDataForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            SumFromListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            LoggedInUsersForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            MassCreditBillForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TicketTitleForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            OfferAddOrderForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            OrderAddOfferForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TicketReferenceForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListOfferForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListDocumentForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CurrencyListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            StandardListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DatabaseSettingsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DocumentTemplateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerTemplateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DatabaseMaintenanceForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VatForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ImportFromFileForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ExportListStockForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ProcessButtonsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AddOrderForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            StockInfoForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TextDocumentForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TextDocumentCreateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintLabelForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintCustomerLabelsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            StoredListForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CommentSingleLineForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ColorCodeForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerListSettingsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TextSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerListToFromDateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerListColorSettingsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ListViewPickerForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            SalesToolsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DisplayMessageForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ErrorReportForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DownloadWaitForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerGroupSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            // Last top-level dialog. From here on only dialogs reached through an owner are
            // scaled.
            CustomerGroupMassAddForm.autoScaleExtraY = autoScaleExtraY; // # Scaling

            // # Scaling
            EmailListForm.EmailViewForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // Dialogs owned by other dialogs, nested one or two levels deep, are reached through
            // their owners and given the same four scaling values. A new nested dialog must be
            // added here as well.
            EmailListForm.EmailViewForm.EmailAttachmentsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // Nested dialogs are reached through their owner's member, so each owner object must
            // already exist when these lines run. They take the main form's values directly, not
            // the copy their owner was just given.
            EmailListForm.EmailAddressForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            EmailListForm.EmailCompanyAddressForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AccountsForm.AccountsImportForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            AdvancedSearchAgreementForm.SearchMonthForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BackupFilesForm.BackupFilesPositionForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillForm.MonthsForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            BillForm.BillExceptionForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // BillForm's CustomerSearchForm is a different object from the top-level
            // CustomerSearchForm and from the one inside CustomerTransactionForm on the next line,
            // so each needs its own assignment.
            BillForm.CustomerSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerTransactionForm.CustomerSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            CustomerGroupForm.CustomerGroupAdvancedForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintForm.PrintTextForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintForm.PrintPostForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintForm.PrintBarcodeForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintBillForm.PrintBillAddForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // PrintBillForm's EmailAddForm is not the top-level EmailAddForm that received values
            // earlier. Setting one does not reach the other.
            PrintBillForm.EmailAddForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // This path goes two levels down, from PrintBillForm to PrintBillAddForm to its own
            // CustomerSearchForm. The intermediate PrintBillAddForm was set two lines up.
            PrintBillForm.PrintBillAddForm.CustomerSearchForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            VerificationYearForm.VerificationYearDateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // DocumentAddForm's DocumentTemplateForm is set here, separately from the top-level
            // DocumentTemplateForm, which was handled in the main lists.
            DocumentAddForm.DocumentTemplateForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            SettingsForm.SettingsPdfForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            ImportFromFileForm.ImportProfilesForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            TextDocumentForm.TextEditorForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            PrintCustomerLabelsForm.ImageViewerForm.autoScaleRatioX = autoScaleRatioX; // # Scaling
            // The Y-ratio block lists the same 24 nested dialogs in the same order as the X block
            // above. The two extra-margin blocks below repeat that order again.
            EmailListForm.EmailViewForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            EmailListForm.EmailViewForm.EmailAttachmentsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            EmailListForm.EmailAddressForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            EmailListForm.EmailCompanyAddressForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AccountsForm.AccountsImportForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            AdvancedSearchAgreementForm.SearchMonthForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BackupFilesForm.BackupFilesPositionForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillForm.MonthsForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillForm.BillExceptionForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            BillForm.CustomerSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerTransactionForm.CustomerSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            CustomerGroupForm.CustomerGroupAdvancedForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintForm.PrintTextForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintForm.PrintPostForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintForm.PrintBarcodeForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintBillForm.PrintBillAddForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintBillForm.EmailAddForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintBillForm.PrintBillAddForm.CustomerSearchForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            VerificationYearForm.VerificationYearDateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            DocumentAddForm.DocumentTemplateForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            SettingsForm.SettingsPdfForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            ImportFromFileForm.ImportProfilesForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            TextDocumentForm.TextEditorForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            PrintCustomerLabelsForm.ImageViewerForm.autoScaleRatioY = autoScaleRatioY; // # Scaling
            // From here the nested dialogs get the two margins. With a ratio of exactly 1.0 both
            // margins are 0.
            EmailListForm.EmailViewForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            EmailListForm.EmailViewForm.EmailAttachmentsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            EmailListForm.EmailAddressForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            EmailListForm.EmailCompanyAddressForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AccountsForm.AccountsImportForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            AdvancedSearchAgreementForm.SearchMonthForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BackupFilesForm.BackupFilesPositionForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillForm.MonthsForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillForm.BillExceptionForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            BillForm.CustomerSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerTransactionForm.CustomerSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            CustomerGroupForm.CustomerGroupAdvancedForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintForm.PrintTextForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintForm.PrintPostForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintForm.PrintBarcodeForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintBillForm.PrintBillAddForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintBillForm.EmailAddForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintBillForm.PrintBillAddForm.CustomerSearchForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            VerificationYearForm.VerificationYearDateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            DocumentAddForm.DocumentTemplateForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            SettingsForm.SettingsPdfForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            ImportFromFileForm.ImportProfilesForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            TextDocumentForm.TextEditorForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            PrintCustomerLabelsForm.ImageViewerForm.autoScaleExtraX = autoScaleExtraX; // # Scaling
            EmailListForm.EmailViewForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            EmailListForm.EmailViewForm.EmailAttachmentsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            EmailListForm.EmailAddressForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            EmailListForm.EmailCompanyAddressForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AccountsForm.AccountsImportForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            AdvancedSearchAgreementForm.SearchMonthForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BackupFilesForm.BackupFilesPositionForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillForm.MonthsForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillForm.BillExceptionForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            BillForm.CustomerSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerTransactionForm.CustomerSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            CustomerGroupForm.CustomerGroupAdvancedForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintForm.PrintTextForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintForm.PrintPostForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintForm.PrintBarcodeForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintBillForm.PrintBillAddForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintBillForm.EmailAddForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            PrintBillForm.PrintBillAddForm.CustomerSearchForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            VerificationYearForm.VerificationYearDateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            DocumentAddForm.DocumentTemplateForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            SettingsForm.SettingsPdfForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            ImportFromFileForm.ImportProfilesForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            TextDocumentForm.TextEditorForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            // All 24 nested dialogs have now received all four values, 96 assignments in all,
            // before the values are logged below.
            PrintCustomerLabelsForm.ImageViewerForm.autoScaleExtraY = autoScaleExtraY; // # Scaling
            // These diagnostic lines record the scaling values that were just computed.
            TempText(autoScaleExtraX.ToString());
            // The extras are logged first and the ratios second, each as ToString of the computed
            // double.
            TempText(autoScaleExtraY.ToString());
            TempText(autoScaleRatioX.ToString());
            TempText(autoScaleRatioY.ToString());
            // CurrentAutoScaleDimensions is the scaling the form actually runs with, while
            // AutoScaleDimensions on the next line is the value it was designed with.
            TempText(this.CurrentAutoScaleDimensions.ToString());
            // The ratios above divide by a fixed 96, not by this value. Logging both sizes lets
            // the two be compared.
            TempText(this.AutoScaleDimensions.ToString());

            // Subfolders of the program directory. Each ends in a backslash so file names can be
            // appended straight on.
            formDirectory = mainDirectory + "Form" + @"\";
            // Built by the same rule as mainDirectory: for a program directory P ending in a
            // backslash, the form path is P + "Form\".
            tempDirectory = mainDirectory + "Temp" + @"\";
            // The three subfolder paths are built only as strings here. Nothing in this method
            // creates the folders or checks that they exist.
            serverDirectory = mainDirectory + "Server" + @"\";
            // # NoteFollowUp
            NoteFollowUpForm.listViewNote.ItemActivate += new System.EventHandler(NoteFollowUp_listViewNote_ItemActivate); // # NoteFollowUp
            // The don't-follow-up button of NoteFollowUpForm is handled on the main form, next to
            // the list activation and date change of the same dialog.
            NoteFollowUpForm.buttonDontFollowUp.Click += new System.EventHandler(NoteFollowUp_buttonDontFollowUp_Click); // # NoteFollowUp
            // ValueChanged on a DateTimePicker also fires when Value is set from code, so this
            // handler runs for programmatic date changes as well as user picks.
            NoteFollowUpForm.dateTimePickerFollowUp.ValueChanged += new System.EventHandler(NoteFollowUp_DateTimePickerFollowUp_ValueChanged); // # NoteFollowUp
            // # BillSearch
            BillSearchForm.buttonSearch.Click += new System.EventHandler(BillSearchForm_buttonSearch_Click); // # BillSearch
            // # MassUpdate
            MassUpdateColumnForm.buttonOK.Click += new System.EventHandler(MassUpdateColumn_buttonOK_Click); // # MassUpdate
            // Each mass-update dialog type has its own OK handler on the main form.
            MassUpdateDateForm.buttonOK.Click += new System.EventHandler(MassUpdateDate_buttonOK_Click); // # MassUpdate
            // Each mass-update dialog type is paired with its own OK handler, so the date, boolean
            // and string variants never share update code through this wiring.
            MassUpdateBooleanForm.buttonOK.Click += new System.EventHandler(MassUpdateBoolean_buttonOK_Click); // # MassUpdate
            // The string dialog's data type and its MaxValue and MinValue bounds are reset further
            // down in this method, after this wiring.
            MassUpdateStringForm.buttonOK.Click += new System.EventHandler(MassUpdateString_buttonOK_Click); // # MassUpdate
            // # Payment
            AddPaymentForm.buttonOK.Click += new System.EventHandler(AddPaymentForm_buttonOK_Click); // # Payment
            // The amount is checked or formatted when the box loses focus, not on every keystroke.
            AddPaymentForm.textBoxAmount.Leave += new System.EventHandler(AddPaymentForm_textBoxAmount_Leave); // # Payment
            // # ChangePassword
            ChangePasswordForm.buttonOK.Click += new System.EventHandler(ChangePasswordForm_buttonOK_Click); // # ChangePassword
            // Both OK and Cancel of the change-password dialog go to main-form handlers, so what
            // those buttons do is decided by the main form.
            ChangePasswordForm.buttonCancel.Click += new System.EventHandler(ChangePasswordForm_buttonCancel_Click); // # ChangePassword
            // TextChanged fires on every keystroke in the first new-password box, so its handler
            // runs once per character typed. No handler is attached to any other box of that
            // dialog here.
            ChangePasswordForm.textBoxNew1.TextChanged += new System.EventHandler(ChangePasswordForm_textBoxNew1_TextChanged); // # ChangePassword
            // # AddNote
            AddNoteForm.buttonOk.Click += new System.EventHandler(AddNoteForm_buttonOK_Click); // # AddNote
            // # DocumentAdd
            EmailAddForm.buttonOK.Click += new System.EventHandler(EmailAddForm_buttonOK_Click); // # DocumentAdd
            // # PaymentInfo
            PaymentInfoForm.buttonClose.Click += new System.EventHandler(PaymentInfoForm_buttonClose_Click); // # PaymentInfo
            // The document-add OK handler is grouped with the payment-info wiring, but it belongs
            // to DocumentAddForm.
            DocumentAddForm.buttonOK.Click += new System.EventHandler(DocumentAddForm_buttonOK_Click); // # PaymentInfo
            // All payment-info text boxes share one TextChanged handler, so any change in any
            // field goes through the same code.
            PaymentInfoForm.textBoxToBGAccount.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            // textBoxToBGAccount is the first of nine boxes sharing
            // textBoxPaymentInfo_TextChanged. A new field added to the dialog needs its own line
            // here to go through that handler.
            PaymentInfoForm.textBoxText.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            PaymentInfoForm.textBoxName1.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            PaymentInfoForm.textBoxName2.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            PaymentInfoForm.textBoxAddress.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            PaymentInfoForm.textBoxZipCode.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            PaymentInfoForm.textBoxCity.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            PaymentInfoForm.textBoxCountry.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            // The ninth and last box on the shared handler. The handler gets the changed box as
            // its sender.
            PaymentInfoForm.textBoxOrganisationNumber.TextChanged += new System.EventHandler(textBoxPaymentInfo_TextChanged); // # PaymentInfo
            // # PaymentSearch
            PaymentSearchForm.buttonSearch.Click += new System.EventHandler(PaymentSearchForm_buttonSearch_Click); // # PaymentSearch
            // # DocumentSearch
            DocumentSearchForm.buttonSearch.Click += new System.EventHandler(DocumentSearchForm_buttonSearch_Click); // # DocumentSearch
            // # PaymentsVerify
            PaymentsVerifyForm.buttonOK.Click += new System.EventHandler(PaymentsVerifyForm_buttonOK_Click); // # PaymentsVerify
            // # LoginBox
            LoginBoxForm.buttonOK.Click += new System.EventHandler(LoginBoxForm_buttonOK_Click); // # LoginBox
            // # TicketSearch
            TicketSearchForm.buttonSearch.Click += new System.EventHandler(TicketSearchForm_buttonSearch_Click); // # TicketSearch
            // # BillCreditSearch
            BillCreditForm.buttonOK.Click += new System.EventHandler(BillCreditForm_buttonOK_Click); // # BillCreditSearch
            // # SumFromList
            SumFromListForm.buttonOK.Click += new System.EventHandler(SumFromListForm_buttonOK_Click); // # SumFromList
            // # ServerSelection
            ServerSelectionForm.buttonCancel.Click += new System.EventHandler(ServerSelectionForm_buttonCancel_Click); // # ServerSelection
            // # MassCreditBill
            MassCreditBillForm.buttonOK.Click += new System.EventHandler(MassCreditBillForm_buttonOK_Click); // # MassCreditBill
            // # BillList
            BillListForm.buttonOK.Click += new System.EventHandler(BillListForm_buttonOK_Click); // # BillList
            // # OrderAddOffer
            OfferAddOrderForm.buttonOK.Click += new System.EventHandler(OfferAddOrderForm_buttonOK_Click); // # OrderAddOffer
            // OfferAddOrderForm and OrderAddOfferForm are two separate dialogs with separate OK
            // handlers, even though both lines carry the same group tag.
            OrderAddOfferForm.buttonOK.Click += new System.EventHandler(OrderAddOfferForm_buttonOK_Click); // # OrderAddOffer
            // # TicketReference
            TicketReferenceForm.buttonOK.Click += new System.EventHandler(TicketReferenceForm_buttonOK_Click); // # TicketReference
            // Changing the reference type goes through this handler. The type list is filled
            // further down in this method.
            TicketReferenceForm.comboBoxType.TextChanged += new System.EventHandler(TicketReferenceForm_comboBoxType_TextChanged); // # TicketReference
            // # DocumentTemplate
            DocumentTemplateForm.buttonOK.Click += new System.EventHandler(DocumentTemplateForm_buttonOK_Click); // # DocumentTemplate
            // # CustomerTemplate
            CustomerTemplateForm.buttonSelect.Click += new System.EventHandler(CustomerTemplateForm_buttonSelect_Click); // # CustomerTemplate
            // # DisplayMessage
            DisplayMessageForm.buttonOK.Click += new System.EventHandler(DisplayMessageForm_buttonOK_Click); // # DisplayMessage
            // OK and Close on the message dialog have separate handlers.
            DisplayMessageForm.buttonClose.Click += new System.EventHandler(DisplayMessageForm_buttonClose_Click); // # DisplayMessage
            // # StockInfo
            StockInfoForm.textBoxWarehouse.TextChanged += new System.EventHandler(StockInfo_textBox_TextChanged); // # StockInfo
            // The stock text boxes share one change handler. The value and order-point boxes also
            // get Leave handlers and mouse-click handlers.
            StockInfoForm.textBoxStockLocation.TextChanged += new System.EventHandler(StockInfo_textBox_TextChanged); // # StockInfo
            // The value and order-point boxes join the same shared TextChanged handler as the
            // warehouse and location boxes, so all four stock boxes report changes through one
            // method.
            StockInfoForm.textBoxTemplateServiceValue.TextChanged += new System.EventHandler(StockInfo_textBox_TextChanged); // # StockInfo
            // Fourth and last box on the shared stock handler.
            StockInfoForm.textBoxTemplateServiceOrderPoint.TextChanged += new System.EventHandler(StockInfo_textBox_TextChanged); // # StockInfo
            // Leave handlers run when focus moves out of the value and order-point boxes.
            StockInfoForm.textBoxTemplateServiceValue.Leave += new System.EventHandler(textBoxTemplateServiceValue_Leave); // # StockInfo
            // Together with the shared TextChanged handler above, editing either box runs the
            // shared handler on each keystroke and its own Leave handler once focus moves on.
            StockInfoForm.textBoxTemplateServiceOrderPoint.Leave += new System.EventHandler(textBoxTemplateServiceOrderPoint_Leave); // # StockInfo
            // Both boxes share controlBox_MouseClick, so that handler must tell the two apart
            // through its sender argument.
            StockInfoForm.textBoxTemplateServiceValue.MouseClick += new System.Windows.Forms.MouseEventHandler(controlBox_MouseClick); // # StockInfo
            StockInfoForm.textBoxTemplateServiceOrderPoint.MouseClick += new System.Windows.Forms.MouseEventHandler(controlBox_MouseClick); // # StockInfo
            // # TextDocumentCreate
            TextDocumentCreateForm.buttonOK.Click += new System.EventHandler(TextDocumentCreateForm_buttonOK_Click); // # TextDocumentCreate
            // # StoredList
            StoredListForm.listView.ItemActivate += new System.EventHandler(StoredListForm_listView_ItemActivate); // # StoredList
            // Text typed in the stored-list box is handled when focus leaves it.
            StoredListForm.textBoxText.Leave += new System.EventHandler(StoredListForm_textBoxText_Leave); // # StoredList
            // KeyDown on the stored-list view goes to the main form alongside ItemActivate, so key
            // presses and activation of an item are handled in two separate methods.
            StoredListForm.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(StoredListForm_listView_KeyDown); // # StoredList
            // # CommentSingleLine
            CommentSingleLineForm.buttonOK.Click += new System.EventHandler(CommentSingleLineForm_buttonOK_Click); // # CommentSingleLine
            // Key presses in the single-line comment box are handled by the main form.
            CommentSingleLineForm.textBoxComment.KeyDown += new System.Windows.Forms.KeyEventHandler(CommentSingleLineForm_textBoxComment_KeyDown); // # CommentSingleLine
            // # CustomerListSettings
            CustomerListSettingsForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(CustomerListSettingsForm_FormClosing); // # CustomerListSettings
            // The customer list settings are handled both on close of the form and on its Close
            // button.
            CustomerListSettingsForm.buttonClose.Click += new System.EventHandler(CustomerListSettingsForm_buttonClose_Click); // # CustomerListSettings
            // # TextSearch
            TextSearchForm.buttonSearch.Click += new System.EventHandler(TextSearchForm_buttonSearch_Click); // # TextSearch
            // Key presses in the search combo reach a main-form handler as well, separate from the
            // Search button's Click on the line above.
            TextSearchForm.comboBoxSearch.KeyDown += new System.Windows.Forms.KeyEventHandler(TextSearchForm_comboBoxSearch_KeyDown); // # TextSearch
            // # CustomerTimeSetting
            CustomerListToFromDateForm.buttonOK.Click += new System.EventHandler(CustomerListToFromDateForm_buttonOK_Click); // # CustomerTimeSetting
            // # CustomerGroupMassAdd
            CustomerGroupMassAddForm.buttonOK.Click += new System.EventHandler(CustomerGroupMassAddForm_buttonOK_Click); // # CustomerGroupMassAdd
            // # ListViewPicker
            ListViewPickerForm.listView.ItemActivate += new System.EventHandler(ListViewPickerForm_listView_ItemActivate); // # ListViewPicker
            // # CustomerListColorSettings
            CustomerListColorSettingsForm.listView.ItemActivate += new System.EventHandler(CustomerListColorSettingsForm_listView_ItemActivate); // # CustomerListColorSettings
            // The colour settings form is wired for item activation, change, no-colour and
            // closing.
            CustomerListColorSettingsForm.buttonChange.Click += new System.EventHandler(CustomerListColorSettingsForm_buttonChange_Click); // # CustomerListColorSettings
            // FormClosing also fires when the form is closed from code or from the title bar. This
            // handler therefore covers closes that never touch buttonChange or buttonNoColor.
            CustomerListColorSettingsForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(CustomerListColorSettingsForm_FormClosing); // # CustomerListColorSettings
            // The no-colour button has its own handler, separate from buttonChange, so clearing a
            // colour and changing it follow different code.
            CustomerListColorSettingsForm.buttonNoColor.Click += new System.EventHandler(CustomerListColorSettingsForm_buttonNoColor_Click); // # CustomerListColorSettings
            // # SalesTools
            SalesToolsForm.ResizeEnd += new System.EventHandler(SalesToolsForm_ResizeEnd); // # SalesTools
            // Resizing the sales tools form is handled once the resize ends, not during the drag.
            SalesToolsForm.buttonAction.Click += new System.EventHandler(SalesToolsForm_buttonAction_Click); // # SalesTools
            // # DownloadWait
            DownloadWaitForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler(DownloadWait_FormClosing); // # DownloadWait
            // The wait dialog can be cancelled by closing it or by its cancel button.
            DownloadWaitForm.buttonCancel.Click += new System.EventHandler(DownloadWait_buttonCancel_Click); // # DownloadWait
            // # CustomerGroupSearch
            CustomerGroupSearchForm.VisibleChanged += new System.EventHandler(CustomerGroupSearch_VisibleChanged); // # CustomerGroupSearch

            #region Statistics init
            // Ten statistics table views are created up front, so every slot is non-null before
            // first use.
            StatisticsDataForm.StatisticsTableViewForm = new StatisticsTableView[10];
            // The loop runs over the array's own Length, so raising the size 10 above is enough to
            // get more slots, each filled with a new view.
            for (int i = 0; i < StatisticsDataForm.StatisticsTableViewForm.Length; i++)
            {
                // Each slot gets its own new StatisticsTableView. No object is shared between
                // slots, so views can be changed one at a time.
                StatisticsDataForm.StatisticsTableViewForm[i] = new StatisticsTableView();
            }
            #endregion Statistics init

            #region Class init

            // This worker runs its DoWork handler off the UI thread. No completion handler is
            // attached to it here.
            backgroundWorkerDownloadPages = new System.ComponentModel.BackgroundWorker();
            // DoWork runs on a thread-pool thread, so its handler must not touch controls
            // directly. WorkerSupportsCancellation keeps its default false here, and with that
            // setting a call to CancelAsync on this worker throws InvalidOperationException.
            backgroundWorkerDownloadPages.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorkerDownloadPages_DoWork);

            // The pending-command worker has a completion handler and accepts cancellation, so a
            // running command can be asked to stop.
            backgroundWorkerPendingCommand = new System.ComponentModel.BackgroundWorker();
            // The pending-command worker gets a DoWork and a completion handler. Both must be
            // attached before RunWorkerAsync is first called, which this method does not do.
            backgroundWorkerPendingCommand.DoWork += new System.ComponentModel.DoWorkEventHandler(backgroundWorkerPendingCommand_DoWork);
            // When the worker is started from the UI thread, RunWorkerCompleted is raised through
            // that thread's synchronization context. The completion handler can then update
            // controls, unlike DoWork.
            backgroundWorkerPendingCommand.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(backgroundWorkerPendingCommand_RunWorkerCompleted);
            // With cancellation enabled, CancelAsync only sets CancellationPending. The DoWork
            // handler has to poll that flag and stop by itself for a cancel to take effect.
            backgroundWorkerPendingCommand.WorkerSupportsCancellation = true;

            // # OrderAddOffer
            TicketReferenceForm.comboBoxType.Items.Add("");
            // The combo index of each reference type is fixed by this order. Index 0 is blank,
            // then OrderAgreement 1, OrderService 2 and OrderFee 3. The shown text comes from
            // GetNameForDatabaseTable, not from the table names written here.
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("OrderAgreement"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("OrderService"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("OrderFee"));
            // Bill lands at index 4, after the blank entry and the three order types.
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("Bill"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("BillRemind"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("CreditBill"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("Payment"));
            // Offer sits at index 8, followed by the three document types at 9, 10 and 11.
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("Offer"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("DocumentCustomer"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("DocumentAgreement"));
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("DocumentCancel"));
            // Ticket is the last entry at index 12, giving 13 items counting the blank.
            TicketReferenceForm.comboBoxType.Items.Add(GetNameForDatabaseTable("Ticket"));

            // Seven transaction names. The array index is the identity of each transaction type,
            // so both forms must keep the same index for the same type.
            VerificationTemplateForm.transaction = new string[7];
            // VerificationForm gets its own new array rather than a reference to the template's.
            // Replacing an entry in one array later does not change the other.
            VerificationForm.transaction = new string[7];
            // Indices 0, 1 and 2 take the bill, credit-bill and payment names unchanged.
            VerificationTemplateForm.transaction[0] = strStandard_Bill;
            VerificationTemplateForm.transaction[1] = strStandard_CreditBill;
            // Index 2 is the plain payment name. Index 3 below builds on the same string.
            VerificationTemplateForm.transaction[2] = strStandard_Payment;
            // This entry is the standard payment name with "OCR" and a space in front of it.
            VerificationTemplateForm.transaction[3] = Convert.ToString("OCR" + " " + strStandard_Payment);
            // Index 4, the reminder name, comes after the OCR variant at 3. The array order is
            // therefore not the order the combos show below.
            VerificationTemplateForm.transaction[4] = strStandard_BillRemind;
            // The credit-bill variants append a bracketed expense label to the standard
            // credit-bill name.
            VerificationTemplateForm.transaction[5] = strStandard_CreditBill + " " + "(" + strCommon_FearedExpense + ")";
            // Worked example: if strStandard_CreditBill is "C" and strCommon_DetectedExpense is
            // "D", this entry becomes "C (D)". Index 5 follows the same pattern with the
            // feared-expense label.
            VerificationTemplateForm.transaction[6] = strStandard_CreditBill + " " + "(" + strCommon_DetectedExpense + ")";
            // VerificationForm copies the template names one by one, so both dialogs show
            // identical texts.
            VerificationForm.transaction[0] = VerificationTemplateForm.transaction[0];
            // Strings are immutable, so copying the same references into the second array is
            // enough to give both dialogs identical, independent texts.
            VerificationForm.transaction[1] = VerificationTemplateForm.transaction[1];
            VerificationForm.transaction[2] = VerificationTemplateForm.transaction[2];
            VerificationForm.transaction[3] = VerificationTemplateForm.transaction[3];
            VerificationForm.transaction[4] = VerificationTemplateForm.transaction[4];
            VerificationForm.transaction[5] = VerificationTemplateForm.transaction[5];
            // After this line all seven entries of both arrays hold the same texts.
            VerificationForm.transaction[6] = VerificationTemplateForm.transaction[6];

            // The combo order differs from the array order. After the empty first entry come
            // indices 0, 4, 1, 5, 6, 2, 3. A combo index is therefore not the array index; map
            // through the text.
            VerificationTemplateForm.comboBoxTransaction.Items.Add("");
            // Combo index 1 shows transaction[0].
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[0]);
            // Combo index 2 shows transaction[4], so the reminder is listed directly after the
            // bill rather than after the payment variants.
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[4]);
            // Combo index 3 shows transaction[1], the credit bill.
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[1]);
            // Combo indices 4 and 5 show the two bracketed credit-bill variants, transaction[5]
            // and transaction[6].
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[5]);
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[6]);
            // Combo index 6 shows transaction[2], the payment.
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[2]);
            // Combo index 7 shows transaction[3]. Worked example: a user picking item 7 gets the
            // OCR payment text, whose array index is 3.
            VerificationTemplateForm.comboBoxTransaction.Items.Add(VerificationTemplateForm.transaction[3]);

            // Same entries in the same order as the template dialog's combo.
            VerificationForm.comboBoxTransaction.Items.Add("");
            // Filled from VerificationForm's own array, which holds the same texts as the
            // template's, so both combos end up with the same eight items.
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[0]);
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[4]);
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[1]);
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[5]);
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[6]);
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[2]);
            // Eight items in all: the blank plus the seven transaction names in the reordered
            // sequence.
            VerificationForm.comboBoxTransaction.Items.Add(VerificationForm.transaction[3]);
            #endregion Class init

            #region Form initialize dialog

            // The initial-test and connection flags start pessimistic, until a server connection
            // has been confirmed.
            initialSqlTest = true;
            // -1 is the starting value for this shared module field.
            Module1.g_int = -1;
            // An empty string is the no-value state here, as with the current-selection fields
            // further down.
            currentControlText = "";
            // Customer core data starts unchanged, so nothing counts as edited at the moment the
            // window opens.
            customerCoreDataChanged = false;
            // Stays false until a server connection is confirmed somewhere other than this method,
            // which never sets it to true.
            serverConnectionOK = false;
            // The email timer starts here, before login has taken place.
            timerEmail.Start();
            // The S markers passed to TempText follow the order of the steps (S3, S31, S32, S4 up
            // to S14), so each marker locates the point startup reached.
            TempText("S3");

            // Amounts are shown with two decimals by default.
            intDecimals = 2;
            // Each search range starts two months back. The "to" picker's MinDate is set from the
            // "from" value, so the end cannot be chosen before the start.
            dateTimePickerOrderServiceDateFrom.Value = DateTime.Now.AddMonths(-2);
            // Worked example for AddMonths: run on the 31st of a month, two months back lands on
            // the last valid day of that earlier month if it is shorter. DateTime.Now includes the
            // time of day, so MinDate carries that time as well.
            dateTimePickerOrderServiceDateTo.MinDate = dateTimePickerOrderServiceDateFrom.Value;
            dateTimePickerOrderAgreementDateFrom.Value = DateTime.Now.AddMonths(-2);
            // Same rule for the agreement range. This pair is set again a few lines below.
            dateTimePickerOrderAgreementDateTo.MinDate = dateTimePickerOrderAgreementDateFrom.Value;
            dateTimePickerOrderFeeDateFrom.Value = DateTime.Now.AddMonths(-2);
            // The fee range follows the same two-months-back rule.
            dateTimePickerOrderFeeDateTo.MinDate = dateTimePickerOrderFeeDateFrom.Value;
            dateTimePickerBillDateFrom.Value = DateTime.Now.AddMonths(-2);
            // The bill range follows the same rule. This pair is also set again a few lines below.
            dateTimePickerBillDateTo.MinDate = dateTimePickerBillDateFrom.Value;
            // The agreement, bill and payment "from" dates are assigned again, and their "to"
            // minimums are reset from those values.
            dateTimePickerOrderAgreementDateFrom.Value = DateTime.Now.AddMonths(-2);
            // DateTime.Now is read afresh on each line, so the from values can differ by the
            // milliseconds between calls. Each to-picker's MinDate is taken from its own from
            // value, not from a shared time.
            dateTimePickerBillDateFrom.Value = DateTime.Now.AddMonths(-2);
            dateTimePickerPaymentDateFrom.Value = DateTime.Now.AddMonths(-2);
            dateTimePickerOrderAgreementDateTo.MinDate = dateTimePickerOrderAgreementDateFrom.Value;
            dateTimePickerBillDateTo.MinDate = dateTimePickerBillDateFrom.Value;
            // The payment range appears only in this second block. Its from/to pair follows the
            // same rule as the others.
            dateTimePickerPaymentDateTo.MinDate = dateTimePickerPaymentDateFrom.Value;
            dateTimePickerCreditBillDateFrom.Value = DateTime.Now.AddMonths(-2);
            // The credit-bill range follows the same two-months-back rule.
            dateTimePickerCreditBillDateTo.MinDate = dateTimePickerCreditBillDateFrom.Value;
            // # AddImport
            dateTimePickerImportFrom.Value = DateTime.Now.AddMonths(-2);
            // The import range also starts two months back, with its end bounded by its start.
            dateTimePickerImportTo.MinDate = dateTimePickerImportFrom.Value;
            // # TicketSearch
            dateTimePickerTicketSearchFrom.Value = DateTime.Now.AddMonths(-2);
            // The ticket search range is the last of the two-month pairs.
            dateTimePickerTicketSearchTo.MinDate = dateTimePickerTicketSearchFrom.Value;

            // Marks the point after all the two-month date ranges have been set.
            TempText("S31");
            // The index in this array is the tooltip setting that gets stored, so the order of
            // entries must not change.
            strShowToolTipListView = new string[] { "Alltid", "Vid behov", "Aldrig" }; // # ToolTip
            // Items are appended in array order, and nothing in this method sorts this combo. The
            // combo index therefore equals the array index.
            foreach (string ostemp in strShowToolTipListView) { toolStripComboBoxShowToolTipListView.Items.Add(ostemp); } // # ToolTip
            // Marks the point after the tooltip combo has been filled.
            TempText("S32");
            // Six password strength labels. The position in the array is the strength level,
            // starting at 0.
            passwordSecurity = new string[] { "Ingen", "Mycket låg", "Låg", "Medel", "Hög", "Mycket hög" };
            // Marks the point after the password strength labels have been set.
            TempText("S4");

            // An empty string means nothing is selected in that list yet.
            currentCustomer = "";
            currentTemplateService = "";
            currentOrderService = ""; // # OrderService
            currentTemplateAgreement = "";
            currentOrderAgreement = ""; // # OrderAgreement
            currentBill = ""; // # Bill
            currentCreditBill = ""; // # Credit
            currentYourReference = ""; // # YourReference
            currentTicket = "";
            // Holds a file path rather than an id, but uses the same empty-string no-value state.
            currentTicketFilePath = "";
            currentPayment = ""; // # Payment
            // currentPaymentBill is tracked separately from currentPayment, so the two selections
            // are reset and held independently.
            currentPaymentBill = ""; // # Payment
            currentMainTicket = "";
            currentNote = "";
            currentTemplateFee = "";
            currentOrderFee = ""; // # OrderFee
            currentBillRemind = ""; // # BillRemind
            currentCancelConfirm = ""; // # Confirm
            currentDocument = "";
            currentAgreement = "";
            currentOffer = ""; // # PriceOffer
            currentStock = "";
            // Last of the current-selection fields. Every list starts with nothing selected.
            currentStockTemplateService = "";

            // -1 means no column has been chosen for sorting yet.
            currentColumnCustomer = -1;
            // -1 lies outside any valid column index, which starts at 0, so it cannot match a real
            // column until a header has been clicked.
            currentColumnTemplateService = -1;
            currentColumnTemplateAgreement = -1;
            currentColumnTemplateFee = -1;
            currentColumnOrderService = -1; // # OrderService
            currentColumnOrderAgreement = -1; // # OrderAgreement
            currentColumnOrderFee = -1; // # OrderFee
            currentColumnBill = -1; // # Bill
            currentColumnBillRemind = -1; // # BillRemind
            currentColumnBillRemindOther = -1; // # BillRemind
            currentColumnBillRemindFee = -1; // # BillRemind
            currentColumnAgreementPost = -1; // # BillRemind
            currentColumnPayment = -1; // # Payment
            currentColumnPaymentBill = -1; // # Payment
            currentColumnYourReference = -1; // # YourReference
            currentColumnTicket = -1; // # Ticket
            currentColumnMainTicket = -1; // # Ticket
            currentColumnNote = -1; // # Notes
            currentColumnCreditBill = -1; // # CreditBill
            currentColumnCreditBillPosts = -1; // # CreditBill
            currentColumnOcr = -1; // # CreditBill
            currentColumnCustomerGroup = -1; // # CreditBill
            currentColumnCancelConfirmAgreement = -1; // # CancelConfirm
            currentColumnCancelConfirm = -1; // # CancelConfirm
            currentColumnDocument = -1; //# Document
            currentColumnAgreementDocumentPost = -1; //# Document
            currentColumnAgreementDocument = -1; //# Document
            currentColumnOffer = -1; //# PriceOffer
            currentColumnCustomerOverview = -1; // # Statistics
            currentColumnStockTransaction = -1;
            currentColumnStockTemplate = -1;
            // Last of the column fields. Each list has exactly one such field, paired with an
            // ascending flag below.
            currentColumnCustomerFile = -1; // # CustomerLocalFile

            // Every list sorts ascending until the user clicks a column header.
            currentSortAscendingCustomer = true;
            // Paired with the -1 column above. Each list's column index and ascending flag start
            // together, so a list's first sort is ascending.
            currentSortAscendingTemplateService = true;
            currentSortAscendingTemplateAgreement = true;
            currentSortAscendingTemplateFee = true;
            currentSortAscendingOrderService = true; // # OrderService
            currentSortAscendingOrderAgreement = true; // # OrderAgreement
            currentSortAscendingOrderFee = true; // # OrderFee
            currentSortAscendingBill = true; // # Bill
            currentSortAscendingBillRemind = true; // # BillRemind
            currentSortAscendingBillRemindOther = true; // # BillRemind
            currentSortAscendingBillRemindFee = true; // # BillRemind
            currentSortAscendingAgreementPost = true; // # AgreementPost
            currentSortAscendingPayment = true; // # Payment
            currentSortAscendingPaymentBill = true; // # Payment
            currentSortAscendingYourReference = true; // # YourReference
            currentSortAscendingTicket = true; // # Ticket
            currentSortAscendingMainTicket = true; // # Ticket
            currentSortAscendingNote = true; // # Notes
            currentSortAscendingCreditBill = true; // # CreditBill
            currentSortAscendingCreditBillPosts = true; // # CreditBill
            currentSortAscendingOcr = true; // # CreditBill
            currentSortAscendingCustomerGroup = true; // # CreditBill
            currentSortAscendingCancelConfirmAgreement = true; // # CancelConfirm
            currentSortAscendingCancelConfirm = true; // # CancelConfirm
            currentSortAscendingDocument = true; // # Document
            currentSortAscendingAgreementDocument = true; // # Document
            currentSortAscendingAgreementDocumentPost = true; // # Document
            currentSortAscendingOffer = true; // # PriceOffer
            currentSortAscendingCustomerOverview = true; // # Statistics
            currentSortAscendingStockTransaction = true;
            currentSortAscendingStockTemplate = true;
            // Last of the ascending flags, matching the customer-file column field above.
            currentSortAscendingCustomerFile = true; // # CustomerLocalFile

            // No company is selected at startup. This uses the same empty-string rule as the other
            // selections.
            currentCompany = "";
            // Price groups for service and agreement orders start empty, as do the five price
            // fields of each below.
            selectedOrderServicePriceGroup = "";
            selectedOrderAgreementPriceGroup = "";
            // Five price fields for service orders and five for agreement orders, all reset to
            // empty strings.
            selectedOrderServicePrice1 = "";
            selectedOrderServicePrice2 = "";
            selectedOrderServicePrice3 = "";
            selectedOrderServicePrice4 = "";
            selectedOrderServicePrice5 = "";
            selectedOrderAgreementPrice1 = "";
            selectedOrderAgreementPrice2 = "";
            selectedOrderAgreementPrice3 = "";
            selectedOrderAgreementPrice4 = "";
            selectedOrderAgreementPrice5 = "";

            // The empty entry lets the country be left unset.
            comboBoxCustomerCountry.Items.Add("");
            // The only named country added here. Any other country has to be typed or added later.
            comboBoxCustomerCountry.Items.Add("Sverige");
            // Setting Text to empty after adding the items leaves the combo showing the blank
            // entry rather than the country.
            comboBoxCustomerCountry.Text = "";

            // Marks the point after the country combo has been filled.
            TempText("S5");
            // The progress bar and its label are hidden together, so neither shows until something
            // later makes them visible.
            toolStripProgressBar.Visible = false; // # NewCode
            toolStripStatusLabelProgressBar.Visible = false; // # NewCode
            // The default country starts empty, which matches the blank entry selected in the
            // country combo above.
            strDefaultCountry = "";
            // Quantities 1 to 10. The loop stops before 11.
            for (int i = 1; i < 11; i++)
            {
                // Each pass adds the same number to both combos, so both list 1 through 10 in the
                // same order. The copies into intTemp0 and intTemp1 leave the values unchanged.
                int intTemp0 = i;
                comboBoxOrderServiceAmount.Items.Add(intTemp0.ToString());
                int intTemp1 = i;
                // The agreement amount combo gets the same ten values as the service amount combo.
                comboBoxOrderAgreementAmount.Items.Add(intTemp1.ToString());
            }

            // The allowed billing intervals. The same set goes into the customer, agreement,
            // template and customer-template combos, so all four offer the same choices.
            string[] arrayStringOrderBillIntervall = new string[8] { "1", "2", "3", "4", "6", "12", "24", "36" };
            // The loop uses the array's Length, so adding a value to the array is enough to offer
            // it in all four combos. A value left out, such as 5, is not offered by any of them.
            for (int i = 0; i < arrayStringOrderBillIntervall.Length; i++)
            {
                // The customer combo is filled first, then the agreement, template and
                // customer-template combos get the same value in the same pass.
                comboBoxCustomerBillIntervall.Items.Add(arrayStringOrderBillIntervall[i]);
                comboBoxOrderAgreementBillIntervall.Items.Add(arrayStringOrderBillIntervall[i]);
                comboBoxTemplateAgreementBillIntervall.Items.Add(arrayStringOrderBillIntervall[i]);
                // CustomerTemplateForm gets the intervals here, on a dialog object rather than on
                // the main form.
                CustomerTemplateForm.comboBoxCustomerBillIntervall.Items.Add(arrayStringOrderBillIntervall[i]);
            }

            // The agreement lengths offered for both templates and orders.
            string[] arrayStringOrderPeriod = new string[8] { "1", "2", "3", "6", "12", "18", "24", "36" };
            // 18 is offered as a length but not as a billing interval, and 4 the other way round.
            // The two sets overlap but are not the same.
            for (int i = 0; i < arrayStringOrderPeriod.Length; i++)
            {
                // The template and order length combos get the same eight values in the same
                // order.
                comboBoxTemplateAgreementLength.Items.Add(arrayStringOrderPeriod[i]);
                comboBoxOrderAgreementLength.Items.Add(arrayStringOrderPeriod[i]);
            }

            // The cancellation times offered for both templates and orders.
            string[] arrayStringOrderCancelTime = new string[8] { "1", "2", "3", "4", "6", "9", "12", "24" };
            // 9 appears only in the cancellation set. The rest overlaps with the other two lists.
            for (int i = 0; i < arrayStringOrderCancelTime.Length; i++)
            {
                // The template and order cancellation combos get the same eight values in the same
                // order.
                comboBoxTemplateAgreementCancelTime.Items.Add(arrayStringOrderCancelTime[i]);
                comboBoxOrderAgreementCancelTime.Items.Add(arrayStringOrderCancelTime[i]);
            }

            // The "from" and "to" name ranges get identical letter lists, A to Z followed by the
            // Nordic letters, so any from/to pair can be picked.
            comboBoxCustomerSearchNameFrom.Items.Add("A");
            // Both combos get each letter in the same pass, so a given index is the same letter in
            // the from and to lists.
            comboBoxCustomerSearchNameTo.Items.Add("A");
            comboBoxCustomerSearchNameFrom.Items.Add("B");
            comboBoxCustomerSearchNameTo.Items.Add("B");
            comboBoxCustomerSearchNameFrom.Items.Add("C");
            comboBoxCustomerSearchNameTo.Items.Add("C");
            comboBoxCustomerSearchNameFrom.Items.Add("D");
            comboBoxCustomerSearchNameTo.Items.Add("D");
            comboBoxCustomerSearchNameFrom.Items.Add("E");
            comboBoxCustomerSearchNameTo.Items.Add("E");
            comboBoxCustomerSearchNameFrom.Items.Add("F");
            comboBoxCustomerSearchNameTo.Items.Add("F");
            comboBoxCustomerSearchNameFrom.Items.Add("G");
            comboBoxCustomerSearchNameTo.Items.Add("G");
            comboBoxCustomerSearchNameFrom.Items.Add("H");
            comboBoxCustomerSearchNameTo.Items.Add("H");
            comboBoxCustomerSearchNameFrom.Items.Add("I");
            comboBoxCustomerSearchNameTo.Items.Add("I");
            comboBoxCustomerSearchNameFrom.Items.Add("J");
            comboBoxCustomerSearchNameTo.Items.Add("J");
            comboBoxCustomerSearchNameFrom.Items.Add("K");
            comboBoxCustomerSearchNameTo.Items.Add("K");
            comboBoxCustomerSearchNameFrom.Items.Add("L");
            comboBoxCustomerSearchNameTo.Items.Add("L");
            comboBoxCustomerSearchNameFrom.Items.Add("M");
            comboBoxCustomerSearchNameTo.Items.Add("M");
            comboBoxCustomerSearchNameFrom.Items.Add("N");
            comboBoxCustomerSearchNameTo.Items.Add("N");
            comboBoxCustomerSearchNameFrom.Items.Add("O");
            comboBoxCustomerSearchNameTo.Items.Add("O");
            comboBoxCustomerSearchNameFrom.Items.Add("P");
            comboBoxCustomerSearchNameTo.Items.Add("P");
            comboBoxCustomerSearchNameFrom.Items.Add("Q");
            comboBoxCustomerSearchNameTo.Items.Add("Q");
            comboBoxCustomerSearchNameFrom.Items.Add("R");
            comboBoxCustomerSearchNameTo.Items.Add("R");
            comboBoxCustomerSearchNameFrom.Items.Add("S");
            comboBoxCustomerSearchNameTo.Items.Add("S");
            comboBoxCustomerSearchNameFrom.Items.Add("T");
            comboBoxCustomerSearchNameTo.Items.Add("T");
            comboBoxCustomerSearchNameFrom.Items.Add("U");
            comboBoxCustomerSearchNameTo.Items.Add("U");
            comboBoxCustomerSearchNameFrom.Items.Add("V");
            comboBoxCustomerSearchNameTo.Items.Add("V");
            comboBoxCustomerSearchNameFrom.Items.Add("W");
            comboBoxCustomerSearchNameTo.Items.Add("W");
            comboBoxCustomerSearchNameFrom.Items.Add("X");
            comboBoxCustomerSearchNameTo.Items.Add("X");
            comboBoxCustomerSearchNameFrom.Items.Add("Y");
            comboBoxCustomerSearchNameTo.Items.Add("Y");
            // Z is index 25, the last of the 26 plain letters.
            comboBoxCustomerSearchNameFrom.Items.Add("Z");
            comboBoxCustomerSearchNameTo.Items.Add("Z");
            // Å, Ä, Æ, Ö and Ø follow Z in the order added, so index 26 is Å and the last index,
            // 30, is Ø.
            comboBoxCustomerSearchNameFrom.Items.Add("Å");
            comboBoxCustomerSearchNameTo.Items.Add("Å");
            comboBoxCustomerSearchNameFrom.Items.Add("Ä");
            comboBoxCustomerSearchNameTo.Items.Add("Ä");
            comboBoxCustomerSearchNameFrom.Items.Add("Æ");
            comboBoxCustomerSearchNameTo.Items.Add("Æ");
            comboBoxCustomerSearchNameFrom.Items.Add("Ö");
            comboBoxCustomerSearchNameTo.Items.Add("Ö");
            comboBoxCustomerSearchNameFrom.Items.Add("Ø");
            // Thirty-one letters in each combo, indices 0 to 30.
            comboBoxCustomerSearchNameTo.Items.Add("Ø");
            // The customer search modes that addtoquery compares against; "Exakt Fras" is its literal.
            comboBoxCustomerSearch.Items.AddRange(new object[] { strSearchContainsAll, strSearchContainsPart, "Exakt Fras", strSearchStartsWith, strSearchEndsWith });
            // Index 0 is strSearchContainsAll, the first item in the AddRange above. Setting
            // SelectedIndex raises SelectedIndexChanged if a handler is attached to this combo.
            comboBoxCustomerSearch.SelectedIndex = 0;
            // Marks the point after the customer search combos have been filled.
            TempText("S6");

            // The customer search covers the last month. Its "to" minimums follow the "from"
            // values.
            dateTimePickerCustomerSearchCreatedFrom.Value = DateTime.Now.AddMonths(-1); // # CustomerSearch
            // The modified-from date uses the same one-month-back start as the created-from date.
            dateTimePickerCustomerSearchModifiedFrom.Value = DateTime.Now.AddMonths(-1); // # CustomerSearch
            dateTimePickerCustomerSearchCreatedTo.MinDate = dateTimePickerCustomerSearchCreatedFrom.Value; // # CustomerSearch
            // As with the other ranges, the to picker's MinDate carries the time of day from the
            // from value.
            dateTimePickerCustomerSearchModifiedTo.MinDate = dateTimePickerCustomerSearchModifiedFrom.Value; // # CustomerSearch

            // Background colours for edited, saved and invalid text fields.
            colorBackChangedText = System.Drawing.Color.FromArgb(230, 230, 0);
            // The system window colour makes a saved field look like an ordinary text box under
            // the current Windows colour scheme.
            colorBackSavedText = System.Drawing.SystemColors.Window; // SystemColors.Window or Transparent
            // Changed uses 230,230,0 and invalid uses 230,0,0. The two colours differ only in the
            // green channel.
            colorBackInvalidText = System.Drawing.Color.FromArgb(230, 0, 0);
            // Text-change tracking starts on.
            boolChangeText = true;

            // The first string is the comment prompt text and the second the empty-comment marker.
            // Code comparing against these must use the same strings.
            strCommentTextText = "Kommentar...";
            // The two strings differ only by the trailing three dots. A StartsWith test for
            // "Kommentar" would therefore also match the prompt text.
            strCommentTextEmpty = "Kommentar";

            // An empty string means no row limit has been set for that query yet.
            strSqlRowMax = "";
            // One limit per list, so each list's query can be given its own maximum independently
            // of the others.
            strSqlRowMaxCustomer = "";
            strSqlRowMaxBill = "";
            strSqlRowMaxPayment = "";
            strSqlRowMaxOrder = "";
            strSqlRowMaxDocument = "";
            // The offer limit is the last. All seven start as empty strings.
            strSqlRowMaxOffer = "";

            // Startup is marked as the current action, before any login or user command.
            currentAction = Action.StartUpMessage;

            // Reset before the culture test below, so it stays empty if neither separator is
            // found.
            strDecimal = "";
            // The decimal separator is taken from how the current culture formats 1.2. For
            // example, "1,2" gives "," and "1.2" gives ".". If neither appears, the separator
            // stays empty.
            string strTemp = Convert.ToString(1.2);
            // Convert.ToString uses the current culture, so a Swedish culture formats 1.2 as "1,2"
            // and an English one as "1.2".
            if (strTemp.Contains(",") == true) { strDecimal = ","; }
            // Both tests always run. If the text ever held both characters, "." would win because
            // it is tested last.
            if (strTemp.Contains(".") == true) { strDecimal = "."; }
            // Marks the point after the decimal separator has been detected.
            TempText("S7");
            // No connection, no user and not logged in, until a login succeeds.
            Module1.g_usedConnection = 0;
            // Connection and user numbers start at 0 and the logged-in flag at false. Together
            // they form the not-logged-in state read until a login succeeds.
            Module1.g_usedUser = 0;
            Module1.g_loggedIn = false;

            //Tempvisa
            if (releaseVersion == false)
            {
                // This branch is never taken in this method, because releaseVersion was set to
                // true near the top.
                textBoxTemp.Visible = true;
                button1.Visible = true;
                // button1 and button2 follow textBoxTemp's visibility in both branches.
                button2.Visible = true;
            }
            else
            {
                // With releaseVersion true, the test box and both test buttons are hidden on every
                // start.
                textBoxTemp.Visible = false;
                button1.Visible = false;
                button2.Visible = false;
            }

            // The saved window values are applied only when loading the main form succeeds.
            // Otherwise the window opens centred.
            if (LoadMainForm() == true) { CheckFormValues(this, 0, 0); } else { this.StartPosition = FormStartPosition.CenterScreen; }
            // ResizeForm runs after the position has been set, whichever branch LoadMainForm took.
            ResizeForm(true);

            // It also runs before ResetTheme further down, so the theme covers the items it adds.
            RepopulateComboBox(); // MUST BE PLACED AFTER LoadMainForm()!!!
            // No pending command at startup, matching the pending-command worker created earlier
            // with nothing started.
            strPendingCommandID = "";
            // Thirty list-view slots are reserved. The entries themselves are not created here.
            ShowListViewForm = new ShowListView[30];
            // The ids and names passed between dialogs start empty, so no dialog acts on a
            // leftover selection.
            CustomerGroupAddForm.customerID = "";
            // Three dialogs get their customer id cleared: group add, offer-add-order and ticket
            // reference.
            OfferAddOrderForm.customerID = "";
            TicketReferenceForm.customerID = "";
            // The wait dialog's label text starts empty.
            DownloadWaitForm.strLabelText = "";
            TextDocumentCreateForm.strCustomerSelectionString = ""; // # TextDocumentCreate
            PrintCustomerLabelsForm.strCustomerSelectionString = ""; // # NewCode
            // PrintCustomerLabelsForm gets both its selection string and its additional table
            // cleared.
            PrintCustomerLabelsForm.additionalTable = ""; // # NewCode
            CancelConfirmAgreementForm.documentID = "";
            // The dialog's current post is set to the None member of CancelConfirmAgreement.Post,
            // which is its empty state, next to the cleared document id.
            CancelConfirmAgreementForm.currentPost = CancelConfirmAgreement.Post.None;
            OrderAgreementInfoForm.orderAgreementID = "";
            // FileLinkForm and NoteForm each take a table-name and row-id pair. Both halves of
            // each pair are cleared together.
            FileLinkForm.tableName = "";
            FileLinkForm.tableID = "";
            NoteForm.tableName = "";
            NoteForm.tableID = "";
            // DatabaseRowInfoForm's table and id are cleared as a pair, like the file-link and
            // note pairs above.
            DatabaseRowInfoForm.table = "";
            DatabaseRowInfoForm.id = "";
            MassUpdateColumnForm.currentTable = "";
            // The string mass-update dialog starts with data type None.
            MassUpdateStringForm.currentDataType = MassUpdateString.DataTypes.None;
            // MaxValue and MinValue both start at 0, alongside the None data type.
            MassUpdateStringForm.MaxValue = 0;
            MassUpdateStringForm.MinValue = 0;
            ImportFromFileForm.importType = "";
            // PendingForm is touched here only to clear its message text.
            PendingForm.message = "";
            // strCanSendReports starts empty on the error report dialog.
            ErrorReportForm.strCanSendReports = "";
            // The logged-in-user timer starts only after the dialog fields above have been reset.
            timerUserLoggedIn.Start();

            // Runs after the dialog fields above have been cleared and the logged-in-user timer
            // has started.
            ResetSearchTextBox();

            // These combos keep their items sorted, so the order in which items are added does not
            // matter.
            comboBoxOrderServiceCampaign.Sorted = true;
            // With Sorted set, a ComboBox sorts items added later as well as those already
            // present. SelectedIndex then follows the sorted order, not the order of adding.
            comboBoxOrderServiceSupplier.Sorted = true;
            comboBoxOrderServiceOurReference.Sorted = true;
            comboBoxOrderAgreementCampaign.Sorted = true;
            comboBoxOrderAgreementSupplier.Sorted = true;
            comboBoxOrderAgreementOurReference.Sorted = true;
            // The four currency combos all sort, so currencies appear in order whatever order they
            // are added in.
            comboBoxPaymentCurrency.Sorted = true;
            comboBoxDocumentCurrency.Sorted = true;
            comboBoxAgreementCurrency.Sorted = true;
            comboBoxCancelConfirmCurrency.Sorted = true;
            // Last of the sorted combos.
            comboBoxOfferDelivery.Sorted = true;

            // No emails counted yet at startup.
            numberOfEmailsFound = 0;

            // Marks the point before the theme is reset.
            TempText("S8");
            #region Init Theme stuff

            // The theme is reset after all controls have been filled, so it also applies to the
            // items added above.
            ResetTheme(true);

            #endregion Init Theme stuff
            #region Command line interpreter

            // If the first argument contains "wait" in any letter case, startup pauses for one
            // second. Any further arguments are not read here.
            commandLine = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program itself at index 0, so a Length above 1 means at
            // least one real argument was given.
            if (commandLine.Length > 1)
            {
                // The test is a substring match after lower-casing, so arguments such as "WAIT",
                // "/wait" or "nowait" all cause the pause.
                if (commandLine[1].ToLower().Contains("wait") == true)
                {
                    // The pause runs inside Load, before the window is first shown, so the whole
                    // startup takes a second longer.
                    System.Threading.Thread.Sleep(1000);
                }
            }

            #endregion Command line interpreter
            #region Declare databaseKeyWords

            // Thirty-nine placeholder entries, each tying a %KEY% text to a table and column.
            // Every slot is created first, so none is null even if it is left unfilled.
            databaseKeyWord = new DatabaseKeyWords[39];
            // The loop uses the array's Length, so raising 39 is enough to create the extra slots.
            // Each new slot still needs its own fields set below.
            for (int i = 0; i < databaseKeyWord.Length; i++)
            {
                // Each slot gets a new DatabaseKeyWords object, so entries never share state.
                databaseKeyWord[i] = new DatabaseKeyWords();
            }

            // Entries 0 to 22 read from the Customer table and entries 23 to 38 from the Company
            // table.
            databaseKeyWord[0].Table = "Customer";
            databaseKeyWord[0].Column = "Name";
            // Customer columns keep an empty alias. Only the company columns that share a name
            // with a customer column get one.
            databaseKeyWord[0].Alias = "";
            // One column can have up to three alternative placeholders. An empty string means no
            // alternative.
            databaseKeyWord[0].KeyWord1 = "%NAME%";
            // %NAME% and %CUSTOMERNAME% both sit on entry 0 and so point to the same Name column.
            databaseKeyWord[0].KeyWord2 = "%CUSTOMERNAME%";
            databaseKeyWord[0].KeyWord3 = "";
            // Every entry in this table is a string and none is a date, so these two flags are the
            // same for all 39 entries.
            databaseKeyWord[0].TypeString = true;
            databaseKeyWord[0].TypeDate = false;
            databaseKeyWord[1].Table = "Customer";
            // # CustomerNumberFormat
            databaseKeyWord[1].Column = "CustomerNumber";
            databaseKeyWord[1].Alias = "";
            // %NUMBER% and %CUSTOMERNUMBER% are alternative texts for the same CustomerNumber
            // column.
            databaseKeyWord[1].KeyWord1 = "%NUMBER%";
            databaseKeyWord[1].KeyWord2 = "%CUSTOMERNUMBER%";
            databaseKeyWord[1].KeyWord3 = "";
            databaseKeyWord[1].TypeString = true;
            databaseKeyWord[1].TypeDate = false;
            databaseKeyWord[2].Table = "Customer";
            databaseKeyWord[2].Column = "OrganisationNumber";
            databaseKeyWord[2].Alias = "";
            databaseKeyWord[2].KeyWord1 = "%ORGNR%";
            databaseKeyWord[2].KeyWord2 = "%ORGANISATIONNUMBER%";
            // This entry is one of two that fill all three keyword slots. The other is its company
            // counterpart at index 24.
            databaseKeyWord[2].KeyWord3 = "%ORGNO%";
            databaseKeyWord[2].TypeString = true;
            databaseKeyWord[2].TypeDate = false;
            databaseKeyWord[3].Table = "Customer";
            databaseKeyWord[3].Column = "Address1";
            databaseKeyWord[3].Alias = "";
            databaseKeyWord[3].KeyWord1 = "%ADDRESS1%";
            // From here most entries have a single placeholder, and the two spare slots stay
            // empty.
            databaseKeyWord[3].KeyWord2 = "";
            databaseKeyWord[3].KeyWord3 = "";
            databaseKeyWord[3].TypeString = true;
            databaseKeyWord[3].TypeDate = false;
            databaseKeyWord[4].Table = "Customer";
            databaseKeyWord[4].Column = "Address2";
            databaseKeyWord[4].Alias = "";
            databaseKeyWord[4].KeyWord1 = "%ADDRESS2%";
            databaseKeyWord[4].KeyWord2 = "";
            databaseKeyWord[4].KeyWord3 = "";
            databaseKeyWord[4].TypeString = true;
            databaseKeyWord[4].TypeDate = false;
            databaseKeyWord[5].Table = "Customer";
            databaseKeyWord[5].Column = "ZipCode";
            databaseKeyWord[5].Alias = "";
            databaseKeyWord[5].KeyWord1 = "%ZIPCODE%";
            databaseKeyWord[5].KeyWord2 = "";
            databaseKeyWord[5].KeyWord3 = "";
            databaseKeyWord[5].TypeString = true;
            databaseKeyWord[5].TypeDate = false;
            databaseKeyWord[6].Table = "Customer";
            databaseKeyWord[6].Column = "City";
            databaseKeyWord[6].Alias = "";
            databaseKeyWord[6].KeyWord1 = "%CITY%";
            databaseKeyWord[6].KeyWord2 = "";
            databaseKeyWord[6].KeyWord3 = "";
            databaseKeyWord[6].TypeString = true;
            databaseKeyWord[6].TypeDate = false;
            databaseKeyWord[7].Table = "Customer";
            databaseKeyWord[7].Column = "Country";
            databaseKeyWord[7].Alias = "";
            databaseKeyWord[7].KeyWord1 = "%COUNTRY%";
            databaseKeyWord[7].KeyWord2 = "";
            databaseKeyWord[7].KeyWord3 = "";
            databaseKeyWord[7].TypeString = true;
            databaseKeyWord[7].TypeDate = false;
            databaseKeyWord[8].Table = "Customer";
            databaseKeyWord[8].Column = "Phone";
            databaseKeyWord[8].Alias = "";
            databaseKeyWord[8].KeyWord1 = "%PHONE%";
            databaseKeyWord[8].KeyWord2 = "";
            databaseKeyWord[8].KeyWord3 = "";
            databaseKeyWord[8].TypeString = true;
            databaseKeyWord[8].TypeDate = false;
            databaseKeyWord[9].Table = "Customer";
            databaseKeyWord[9].Column = "Fax";
            databaseKeyWord[9].Alias = "";
            databaseKeyWord[9].KeyWord1 = "%FAX%";
            databaseKeyWord[9].KeyWord2 = "";
            databaseKeyWord[9].KeyWord3 = "";
            databaseKeyWord[9].TypeString = true;
            databaseKeyWord[9].TypeDate = false;
            databaseKeyWord[10].Table = "Customer";
            databaseKeyWord[10].Column = "Email";
            databaseKeyWord[10].Alias = "";
            databaseKeyWord[10].KeyWord1 = "%EMAIL%";
            databaseKeyWord[10].KeyWord2 = "";
            databaseKeyWord[10].KeyWord3 = "";
            databaseKeyWord[10].TypeString = true;
            databaseKeyWord[10].TypeDate = false;
            databaseKeyWord[11].Table = "Customer";
            databaseKeyWord[11].Column = "Campaign";
            databaseKeyWord[11].Alias = "";
            databaseKeyWord[11].KeyWord1 = "%CAMPAIGN%";
            databaseKeyWord[11].KeyWord2 = "";
            databaseKeyWord[11].KeyWord3 = "";
            databaseKeyWord[11].TypeString = true;
            databaseKeyWord[11].TypeDate = false;
            databaseKeyWord[12].Table = "Customer";
            databaseKeyWord[12].Column = "Web";
            databaseKeyWord[12].Alias = "";
            databaseKeyWord[12].KeyWord1 = "%WEB%";
            databaseKeyWord[12].KeyWord2 = "";
            databaseKeyWord[12].KeyWord3 = "";
            databaseKeyWord[12].TypeString = true;
            databaseKeyWord[12].TypeDate = false;
            databaseKeyWord[13].Table = "Customer";
            databaseKeyWord[13].Column = "Other";
            databaseKeyWord[13].Alias = "";
            databaseKeyWord[13].KeyWord1 = "%OTHER%";
            databaseKeyWord[13].KeyWord2 = "";
            databaseKeyWord[13].KeyWord3 = "";
            databaseKeyWord[13].TypeString = true;
            databaseKeyWord[13].TypeDate = false;
            databaseKeyWord[14].Table = "Customer";
            databaseKeyWord[14].Column = "Interest";
            databaseKeyWord[14].Alias = "";
            databaseKeyWord[14].KeyWord1 = "%INTEREST%";
            databaseKeyWord[14].KeyWord2 = "";
            databaseKeyWord[14].KeyWord3 = "";
            databaseKeyWord[14].TypeString = true;
            databaseKeyWord[14].TypeDate = false;
            databaseKeyWord[15].Table = "Customer";
            databaseKeyWord[15].Column = "BillName";
            databaseKeyWord[15].Alias = "";
            databaseKeyWord[15].KeyWord1 = "%BILLNAME%"; // # SearchBillAdress
            databaseKeyWord[15].KeyWord2 = "";
            databaseKeyWord[15].KeyWord3 = "";
            databaseKeyWord[15].TypeString = true;
            databaseKeyWord[15].TypeDate = false;
            databaseKeyWord[16].Table = "Customer";
            databaseKeyWord[16].Column = "BillAddress1";
            databaseKeyWord[16].Alias = "";
            databaseKeyWord[16].KeyWord1 = "%BILLADDRESS1%"; // # SearchBillAdress
            databaseKeyWord[16].KeyWord2 = "";
            databaseKeyWord[16].KeyWord3 = "";
            databaseKeyWord[16].TypeString = true;
            databaseKeyWord[16].TypeDate = false;
            databaseKeyWord[17].Table = "Customer";
            databaseKeyWord[17].Column = "BillAddress2";
            databaseKeyWord[17].Alias = "";
            databaseKeyWord[17].KeyWord1 = "%BILLADDRESS2%"; // # SearchBillAdress
            databaseKeyWord[17].KeyWord2 = "";
            databaseKeyWord[17].KeyWord3 = "";
            databaseKeyWord[17].TypeString = true;
            databaseKeyWord[17].TypeDate = false;
            databaseKeyWord[18].Table = "Customer";
            databaseKeyWord[18].Column = "BillZipCode";
            databaseKeyWord[18].Alias = "";
            databaseKeyWord[18].KeyWord1 = "%BILLZIPCODE%"; // # SearchBillAdress
            databaseKeyWord[18].KeyWord2 = "";
            databaseKeyWord[18].KeyWord3 = "";
            databaseKeyWord[18].TypeString = true;
            databaseKeyWord[18].TypeDate = false;
            databaseKeyWord[19].Table = "Customer";
            databaseKeyWord[19].Column = "BillCity";
            databaseKeyWord[19].Alias = "";
            databaseKeyWord[19].KeyWord1 = "%BILLCITY%"; // # SearchBillAdress
            databaseKeyWord[19].KeyWord2 = "";
            databaseKeyWord[19].KeyWord3 = "";
            databaseKeyWord[19].TypeString = true;
            databaseKeyWord[19].TypeDate = false;
            databaseKeyWord[20].Table = "Customer";
            databaseKeyWord[20].Column = "BillCountry";
            databaseKeyWord[20].Alias = "";
            databaseKeyWord[20].KeyWord1 = "%BILLCOUNTRY%"; // # SearchBillAdress
            databaseKeyWord[20].KeyWord2 = "";
            databaseKeyWord[20].KeyWord3 = "";
            databaseKeyWord[20].TypeString = true;
            databaseKeyWord[20].TypeDate = false;
            databaseKeyWord[21].Table = "Customer";
            databaseKeyWord[21].Column = "OurReference";
            databaseKeyWord[21].Alias = "";
            databaseKeyWord[21].KeyWord1 = "%OURREFERENCE%"; // # NewCode
            databaseKeyWord[21].KeyWord2 = "";
            databaseKeyWord[21].KeyWord3 = "";
            databaseKeyWord[21].TypeString = true;
            databaseKeyWord[21].TypeDate = false;
            // YourReference at index 22 is the last Customer entry.
            databaseKeyWord[22].Table = "Customer"; // # YourReference
            databaseKeyWord[22].Column = "YourReference";
            databaseKeyWord[22].Alias = "";
            databaseKeyWord[22].KeyWord1 = "%YOURREFERENCE%"; // # YourReference
            databaseKeyWord[22].KeyWord2 = "";
            databaseKeyWord[22].KeyWord3 = "";
            databaseKeyWord[22].TypeString = true;
            databaseKeyWord[22].TypeDate = false;
            databaseKeyWord[23].Table = "Company";
            databaseKeyWord[23].Column = "Name";
            // Company columns share names with customer columns, such as Name and Address1, so
            // they carry an alias to keep the two apart in one query. Company columns without a
            // matching customer column leave the alias empty.
            databaseKeyWord[23].Alias = "CompanyName";
            // %COMPANYNAME% is a different text from %NAME% on entry 0. The company prefix keeps
            // the two placeholders from clashing.
            databaseKeyWord[23].KeyWord1 = "%COMPANYNAME%";
            databaseKeyWord[23].KeyWord2 = "";
            databaseKeyWord[23].KeyWord3 = "";
            databaseKeyWord[23].TypeString = true;
            databaseKeyWord[23].TypeDate = false;
            databaseKeyWord[24].Table = "Company";
            databaseKeyWord[24].Column = "OrganisationNumber";
            // The alias is the column name with "Company" in front, for example OrganisationNumber
            // becomes CompanyOrganisationNumber.
            databaseKeyWord[24].Alias = "CompanyOrganisationNumber";
            databaseKeyWord[24].KeyWord1 = "%COMPANYORGNR%"; // # CompanyOrganisation
            databaseKeyWord[24].KeyWord2 = "%COMPANYORGANISATIONNUMBER%";
            // The three company org-number forms mirror the three customer forms on entry 2, each
            // with a COMPANY prefix.
            databaseKeyWord[24].KeyWord3 = "%COMPANYORGNO%";
            databaseKeyWord[24].TypeString = true;
            databaseKeyWord[24].TypeDate = false;
            databaseKeyWord[25].Table = "Company";
            databaseKeyWord[25].Column = "Address1";
            databaseKeyWord[25].Alias = "CompanyAddress1";
            databaseKeyWord[25].KeyWord1 = "%COMPANYADDRESS1%"; // # CompanyAddress
            databaseKeyWord[25].KeyWord2 = "";
            databaseKeyWord[25].KeyWord3 = "";
            databaseKeyWord[25].TypeString = true;
            databaseKeyWord[25].TypeDate = false;
            databaseKeyWord[26].Table = "Company";
            databaseKeyWord[26].Column = "Address2";
            databaseKeyWord[26].Alias = "CompanyAddress2";
            databaseKeyWord[26].KeyWord1 = "%COMPANYADDRESS2%"; // # CompanyAddress
            databaseKeyWord[26].KeyWord2 = "";
            databaseKeyWord[26].KeyWord3 = "";
            databaseKeyWord[26].TypeString = true;
            databaseKeyWord[26].TypeDate = false;
            databaseKeyWord[27].Table = "Company";
            databaseKeyWord[27].Column = "ZipCode";
            databaseKeyWord[27].Alias = "CompanyZipCode";
            databaseKeyWord[27].KeyWord1 = "%COMPANYZIPCODE%"; // # CompanyAddress
            databaseKeyWord[27].KeyWord2 = "";
            databaseKeyWord[27].KeyWord3 = "";
            databaseKeyWord[27].TypeString = true;
            databaseKeyWord[27].TypeDate = false;
            databaseKeyWord[28].Table = "Company";
            databaseKeyWord[28].Column = "City";
            databaseKeyWord[28].Alias = "CompanyCity";
            databaseKeyWord[28].KeyWord1 = "%COMPANYCITY%"; // # CompanyAddress
            databaseKeyWord[28].KeyWord2 = "";
            databaseKeyWord[28].KeyWord3 = "";
            databaseKeyWord[28].TypeString = true;
            databaseKeyWord[28].TypeDate = false;
            databaseKeyWord[29].Table = "Company";
            databaseKeyWord[29].Column = "Country";
            databaseKeyWord[29].Alias = "CompanyCountry";
            databaseKeyWord[29].KeyWord1 = "%COMPANYCOUNTRY%"; // # CompanyAddress
            databaseKeyWord[29].KeyWord2 = "";
            databaseKeyWord[29].KeyWord3 = "";
            databaseKeyWord[29].TypeString = true;
            databaseKeyWord[29].TypeDate = false;
            databaseKeyWord[30].Table = "Company";
            databaseKeyWord[30].Column = "Phone";
            databaseKeyWord[30].Alias = "CompanyPhone";
            databaseKeyWord[30].KeyWord1 = "%COMPANYPHONE%"; // # CompanyContact
            databaseKeyWord[30].KeyWord2 = "";
            databaseKeyWord[30].KeyWord3 = "";
            databaseKeyWord[30].TypeString = true;
            databaseKeyWord[30].TypeDate = false;
            databaseKeyWord[31].Table = "Company";
            databaseKeyWord[31].Column = "Fax";
            databaseKeyWord[31].Alias = "CompanyFax";
            databaseKeyWord[31].KeyWord1 = "%COMPANYFAX%"; // # CompanyContact
            databaseKeyWord[31].KeyWord2 = "";
            databaseKeyWord[31].KeyWord3 = "";
            databaseKeyWord[31].TypeString = true;
            databaseKeyWord[31].TypeDate = false;
            databaseKeyWord[32].Table = "Company";
            databaseKeyWord[32].Column = "Email";
            databaseKeyWord[32].Alias = "CompanyEmail";
            databaseKeyWord[32].KeyWord1 = "%COMPANYEMAIL%"; // # CompanyContact
            databaseKeyWord[32].KeyWord2 = "";
            databaseKeyWord[32].KeyWord3 = "";
            databaseKeyWord[32].TypeString = true;
            databaseKeyWord[32].TypeDate = false;
            databaseKeyWord[33].Table = "Company";
            databaseKeyWord[33].Column = "Web";
            databaseKeyWord[33].Alias = "CompanyWeb";
            databaseKeyWord[33].KeyWord1 = "%COMPANYWEB%"; // # CompanyContact
            databaseKeyWord[33].KeyWord2 = "";
            databaseKeyWord[33].KeyWord3 = "";
            databaseKeyWord[33].TypeString = true;
            databaseKeyWord[33].TypeDate = false;
            databaseKeyWord[34].Table = "Company";
            // From here to index 38 the placeholders carry no COMPANY prefix, for example
            // %VATNUMBER%.
            databaseKeyWord[34].Column = "VatNumber";
            databaseKeyWord[34].Alias = "";
            databaseKeyWord[34].KeyWord1 = "%VATNUMBER%";
            databaseKeyWord[34].KeyWord2 = "";
            databaseKeyWord[34].KeyWord3 = "";
            databaseKeyWord[34].TypeString = true;
            databaseKeyWord[34].TypeDate = false;
            databaseKeyWord[35].Table = "Company";
            databaseKeyWord[35].Column = "Domicile";
            databaseKeyWord[35].Alias = "";
            databaseKeyWord[35].KeyWord1 = "%DOMICILE%";
            databaseKeyWord[35].KeyWord2 = "";
            databaseKeyWord[35].KeyWord3 = "";
            databaseKeyWord[35].TypeString = true;
            databaseKeyWord[35].TypeDate = false;
            databaseKeyWord[36].Table = "Company";
            databaseKeyWord[36].Column = "PlusGiro";
            databaseKeyWord[36].Alias = "";
            // PlusGiro and BankGiro each get their own entry and placeholder.
            databaseKeyWord[36].KeyWord1 = "%PLUSGIRO%"; // # PlusBankGiro
            databaseKeyWord[36].KeyWord2 = "";
            databaseKeyWord[36].KeyWord3 = "";
            databaseKeyWord[36].TypeString = true;
            databaseKeyWord[36].TypeDate = false;
            databaseKeyWord[37].Table = "Company";
            databaseKeyWord[37].Column = "BankGiro";
            databaseKeyWord[37].Alias = "";
            databaseKeyWord[37].KeyWord1 = "%BANKGIRO%"; // # PlusBankGiro
            databaseKeyWord[37].KeyWord2 = "";
            databaseKeyWord[37].KeyWord3 = "";
            databaseKeyWord[37].TypeString = true;
            databaseKeyWord[37].TypeDate = false;
            databaseKeyWord[38].Table = "Company";
            databaseKeyWord[38].Column = "Account";
            databaseKeyWord[38].Alias = "";
            // %ACCOUNT% is on the last entry, index 38, which is databaseKeyWord.Length - 1. A new
            // placeholder needs the array size above raised first.
            databaseKeyWord[38].KeyWord1 = "%ACCOUNT%";
            databaseKeyWord[38].KeyWord2 = "";
            databaseKeyWord[38].KeyWord3 = "";
            databaseKeyWord[38].TypeString = true;
            databaseKeyWord[38].TypeDate = false;
            // Marks the point after all placeholder entries have been filled.
            TempText("S9");

            #endregion Declare databaseKeyWords
            #region Customer list columns

            // Fifty column slots, each with Index set to its own position. Only slots 0 to 35 are
            // given names here.
            customerTableColumn = new CustomerTableColumns[50];
            // The loop covers all 50 slots, including the fourteen left without names.
            for (int i = 0; i < customerTableColumn.Length; i++)
            {
                customerTableColumn[i] = new CustomerTableColumns();
                // Index equals the slot number, so customerTableColumn[i].Index is i for every
                // slot. A column object can be traced back to its slot.
                customerTableColumn[i].Index = i;
            }

            // The id and colour-code columns are kept for lookup but never shown.
            customerTableColumn[0].HeaderText = "CustomerID"; // # CustomerForm
            // The id column carries the same text as header and name, and is both hidden and
            // read-only.
            customerTableColumn[0].Name = "CustomerID"; // # CustomerForm
            customerTableColumn[0].NeverVisible = true; // # CustomerForm
            customerTableColumn[0].ReadOnly = true; // # CustomerForm
            customerTableColumn[1].HeaderText = "ColorCodeID"; // # ColorCode
            customerTableColumn[1].Name = "ColorCodeID"; // # ColorCode
            customerTableColumn[1].NeverVisible = true; // # ColorCode
            customerTableColumn[1].ReadOnly = true; // # ColorCode
            // Header texts are Swedish, while Name holds the English column name.
            customerTableColumn[2].HeaderText = "Företag";
            customerTableColumn[2].Name = "CompanyName";
            // The company name is read-only in the customer list.
            customerTableColumn[2].ReadOnly = true;
            customerTableColumn[3].HeaderText = "Kundnummer";
            customerTableColumn[3].Name = "CustomerNumber";
            // Input length limits apply only to the columns that set them.
            customerTableColumn[3].MaxInputLength = 30;
            // Customer number and organisation number share the 30-character input limit.
            customerTableColumn[4].HeaderText = "Org. Nr.";
            customerTableColumn[4].Name = "OrganisationNumber";
            customerTableColumn[4].MaxInputLength = 30; // # CustomerForm
            customerTableColumn[5].HeaderText = "Namn";
            customerTableColumn[5].Name = "Name";
            customerTableColumn[6].HeaderText = "Adress 1";
            customerTableColumn[6].Name = "Address1";
            customerTableColumn[7].HeaderText = "Adress 2";
            customerTableColumn[7].Name = "Address2";
            customerTableColumn[8].HeaderText = "Postnummer";
            customerTableColumn[8].Name = "ZipCode"; // PostalCode
            customerTableColumn[9].HeaderText = "Ort";
            customerTableColumn[9].Name = "City";
            customerTableColumn[10].HeaderText = "Land";
            customerTableColumn[10].Name = "Country";
            customerTableColumn[11].HeaderText = "Fax";
            customerTableColumn[11].Name = "Fax";
            customerTableColumn[12].HeaderText = "Telefon";
            customerTableColumn[12].Name = "Phone";
            customerTableColumn[13].HeaderText = "Hemsida";
            customerTableColumn[13].Name = "Web";
            customerTableColumn[14].HeaderText = "E-post";
            customerTableColumn[14].Name = "Email";
            customerTableColumn[15].HeaderText = "Kampanj";
            customerTableColumn[15].Name = "Campaign";
            customerTableColumn[16].HeaderText = "Övrigt";
            customerTableColumn[16].Name = "Other";
            // Other allows up to 32000 characters, by far the largest limit set here.
            customerTableColumn[16].MaxInputLength = 32000; // # CustomerForm
            customerTableColumn[17].HeaderText = "Namn på faktura"; // # SearchBillAdress
            customerTableColumn[17].Name = "BillName"; // # SearchBillAdress
            customerTableColumn[18].HeaderText = "Fakturaadress 1"; // # SearchBillAdress
            customerTableColumn[18].Name = "BillAddress1"; // # SearchBillAdress
            customerTableColumn[19].HeaderText = "Fakturaadress 2"; // # SearchBillAdress
            customerTableColumn[19].Name = "BillAddress2"; // # SearchBillAdress
            customerTableColumn[20].HeaderText = "Faktura postnummer"; // # SearchBillAdress
            customerTableColumn[20].Name = "BillZipCode"; // # SearchBillAdress
            customerTableColumn[21].HeaderText = "Fakturaort"; // # SearchBillAdress
            customerTableColumn[21].Name = "BillCity"; // # SearchBillAdress
            customerTableColumn[22].HeaderText = "Fakturaland"; // # SearchBillAdress
            customerTableColumn[22].Name = "BillCountry"; // # SearchBillAdress
            customerTableColumn[23].HeaderText = "Er referens"; // # YourReference
            customerTableColumn[23].Name = "YourReference"; // # YourReference
            customerTableColumn[24].HeaderText = "Vår referens"; // # NewCode
            customerTableColumn[24].Name = "OurReference"; // # NewCode
            customerTableColumn[25].HeaderText = "Avslutad";
            customerTableColumn[25].Name = "ListFinalised";
            // The list-state columns are check boxes or dates. Each has its own background colour,
            // which applies only when CustomColor is true.
            customerTableColumn[25].Type = ColumnType.CheckBox;
            // Finalised rows are marked red, return rows light green and priority rows orange,
            // each through its own column.
            customerTableColumn[25].BackColor = System.Drawing.Color.Red;
            customerTableColumn[25].CustomColor = true;
            customerTableColumn[26].HeaderText = "Återkom";
            customerTableColumn[26].Name = "ListReturn";
            customerTableColumn[26].Type = ColumnType.CheckBox;
            customerTableColumn[26].BackColor = System.Drawing.Color.LightGreen;
            customerTableColumn[26].CustomColor = true;
            customerTableColumn[27].HeaderText = "Prioritet";
            customerTableColumn[27].Name = "ListPriority";
            customerTableColumn[27].Type = ColumnType.CheckBox;
            customerTableColumn[27].BackColor = System.Drawing.Color.Orange;
            customerTableColumn[27].CustomColor = true;
            customerTableColumn[28].HeaderText = "XXXXXxxX"; // # OrderStockTransaction
            customerTableColumn[28].Name = "XXXXXxxXXX"; // # OrderStockTransaction
            // Type None, unlike the CheckBox and DateTime types of its neighbours.
            customerTableColumn[28].Type = ColumnType.None; // # OrderStockTransaction
            // This slot is a hidden placeholder and never shown.
            customerTableColumn[28].NeverVisible = true; // # CustomerList userSettings
            customerTableColumn[29].HeaderText = "Datum från";
            customerTableColumn[29].Name = "ListDateTimeFrom";
            // The two date columns and the two time columns below all use light green, the same
            // colour as the return flag.
            customerTableColumn[29].Type = ColumnType.DateTime;
            customerTableColumn[29].BackColor = System.Drawing.Color.LightGreen;
            customerTableColumn[29].CustomColor = true;
            customerTableColumn[30].HeaderText = "Datum till";
            customerTableColumn[30].Name = "ListDateTimeTo";
            customerTableColumn[30].Type = ColumnType.DateTime;
            customerTableColumn[30].BackColor = System.Drawing.Color.LightGreen;
            customerTableColumn[30].CustomColor = true;
            customerTableColumn[31].HeaderText = "Notering"; // # CommentSingleLine
            customerTableColumn[31].Name = "ListNote";
            // The note column allows up to 1000 characters.
            customerTableColumn[31].MaxInputLength = 1000; // # CommentSingleLine
            customerTableColumn[32].HeaderText = "Tid från";
            customerTableColumn[32].Name = "ListTimeFrom";
            customerTableColumn[32].Type = ColumnType.DateTime;
            customerTableColumn[32].BackColor = System.Drawing.Color.LightGreen;
            customerTableColumn[32].CustomColor = true;
            customerTableColumn[33].HeaderText = "Tid till";
            customerTableColumn[33].Name = "ListTimeTo";
            customerTableColumn[33].Type = ColumnType.DateTime;
            customerTableColumn[33].BackColor = System.Drawing.Color.LightGreen;
            customerTableColumn[33].CustomColor = true;
            customerTableColumn[34].HeaderText = "Ignorera";
            customerTableColumn[34].Name = "ListIgnore";
            customerTableColumn[34].Type = ColumnType.CheckBox;
            customerTableColumn[34].BackColor = System.Drawing.Color.LightYellow;
            // Ignore uses light yellow, a colour no other column uses.
            customerTableColumn[34].CustomColor = true;
            customerTableColumn[35].HeaderText = "Inaktiv";
            customerTableColumn[35].Name = "Inactivated";
            // Inactivated is a check box like the list flags but sets neither BackColor nor
            // CustomColor here.
            customerTableColumn[35].Type = ColumnType.CheckBox;
            // The inactive flag is shown but cannot be edited from the list.
            customerTableColumn[35].ReadOnly = true;
            // Marks the point after the customer list columns have been defined.
            TempText("S10");

            #endregion Customer list columns
            // # NewCode
            // # NoteFollowUp

            TextDocumentForm.InitializeDatabaseKeyWords(databaseKeyWord.Length); // # TextDocument
            // Both forms get their keyword storage initialised with the same count,
            // databaseKeyWord.Length, which is 39.
            PrintCustomerLabelsForm.InitializeDatabaseKeyWords(databaseKeyWord.Length); // # NewCode
            // The loop runs over the text-document form's keyword array and copies entry i of the
            // main table into slot i of both forms. Both forms therefore end up with the same
            // placeholder at the same index.
            for (int i = 0; i < TextDocumentForm.databaseKeyWord.Length; i++)
            {
                // Arguments go in a fixed order: table, column, alias, the three keyword texts,
                // then the string and date flags.
                TextDocumentForm.SetDatabaseKeyWord(i, databaseKeyWord[i].Table, databaseKeyWord[i].Column, databaseKeyWord[i].Alias, databaseKeyWord[i].KeyWord1, databaseKeyWord[i].KeyWord2, databaseKeyWord[i].KeyWord3, databaseKeyWord[i].TypeString, databaseKeyWord[i].TypeDate); // # TextDocument
                // The label printer gets exactly the same arguments in the same pass.
                PrintCustomerLabelsForm.SetDatabaseKeyWord(i, databaseKeyWord[i].Table, databaseKeyWord[i].Column, databaseKeyWord[i].Alias, databaseKeyWord[i].KeyWord1, databaseKeyWord[i].KeyWord2, databaseKeyWord[i].KeyWord3, databaseKeyWord[i].TypeString, databaseKeyWord[i].TypeDate); // # NewCode
            }

            #endregion Form initialize dialog
            // Marks the point before the licence is checked.
            TempText("S11");
            #region Check parameters from license point-of-view

            // The licence has to be read before the switch below uses licenseType.
            CheckProductLicence();
            // The cases cast the enum values to short, so licenseType is compared as a number. Any
            // value that matches neither Full nor SalesTools falls to default.
            switch (licenseType)
            {
                // The full and sales-tools licences keep every control as designed.
                case (short)LicenseTypes.Full:
                    // Full leaves every control as designed.
                    break;

                case (short)LicenseTypes.SalesTools:
                    // SalesTools also leaves every control as designed, the same as Full.
                    break;

                // Every other licence value hides the server, statistics, accounting, export,
                // mass-update, import and sales-tools menus. It also locks agreement creation and
                // stock ordering, and disables the sales tab.
                default:
                    // These lines only set Visible to false on menus and Enabled to false on
                    // controls. Nothing is removed, so the items still exist on the form.
                    ToolStripMenuItemServerSelect.Visible = false;
                    ToolStripMenuItemLoggedInUsers.Visible = false;
                    ToolStripMenuItemStatisticsDocuments.Visible = false; // # Static
                    toolStripMenuItemAccounting.Visible = false; // # AddAccounting
                    ToolStripMenuItemListViewExport.Visible = false; // # UserSettings
                    ToolStripMenuItemMassUpdate.Visible = false; // # MassUpdate
                    toolStripMenuItemImport.Visible = false; // # ImportCustomer
                    // The separator above the import items is hidden with them, so no stray
                    // divider remains in the menu.
                    toolStripSeparator21.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportCustomer.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportTemplate.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportTemplateService.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportTemplateAgreement.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportTemplateFee.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportOrder.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportOrderService.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportOrderAgreement.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportOrderFee.Visible = false; // # ImportCustomer
                    ToolStripMenuItemImportAutomatic.Visible = false; // # ImportCustomer
                    // Both the add and save-change buttons for agreements are disabled, so a new
                    // agreement cannot be added or an existing one saved.
                    buttonOrderAgreementAdd.Enabled = false; // # OrderAgreement
                    buttonOrderAgreementSaveChange.Enabled = false; // # OrderAgreement
                    comboBoxStockSupplier.Enabled = false;
                    comboBoxStockDescription.Enabled = false;
                    // The quantity box is made read-only rather than disabled, so its value can
                    // still be read and selected.
                    textBoxStockQuantity.ReadOnly = true;
                    dateTimePickerStockDate.Enabled = false;
                    // Disabling the order button together with the supplier, description, quantity
                    // and date controls shuts off the whole stock-order input.
                    buttonStockOrder.Enabled = false;
                    toolStripMenuItemSalesTools.Visible = false; // # SalesTools
                    toolStripSeparator31.Visible = false; // # SalesTools
                    // Disabling a TabPage disables the controls on that page.
                    tabPageCustomerSale.Enabled = false;
                    // After this break the dialogs and the menus outside this switch are left as
                    // they were.
                    break;
            }

            // Expiry is checked after the licence type has been applied.
            CheckProductExpiration();
            // Marks the point after the licence type and expiry have been checked.
            TempText("S12");
            #endregion Check parameters from license point-of-view
            #region Global form settings

            // Runs after the licence switch and before the licence type is handed to the dialogs.
            SetAllTabIndexes();
            // Each dialog gets the licence type after CheckProductLicence has run, so they all see
            // the same value the main window used.
            SettingsForm.licenseType = licenseType;
            // Each dialog receives the same short value the switch above used.
            PrintForm.licenseType = licenseType;
            CompanyForm.licenseType = licenseType;
            ApplicationFilesForm.licenseType = licenseType;
            LoginBoxForm.licenseType = licenseType;
            PasswordForm.licenseType = licenseType;
            BillForm.licenseType = licenseType;
            PrintBillForm.licenseType = licenseType;
            ListPostsForm.licenseType = licenseType;
            CreditAgreementForm.licenseType = licenseType;
            VerificationTemplateForm.licenseType = licenseType;
            AccountsForm.licenseType = licenseType;
            VerificationForm.licenseType = licenseType;
            VerificationListForm.licenseType = licenseType;
            VerificationExportForm.licenseType = licenseType;
            AdvancedSearchAgreementForm.licenseType = licenseType;
            SearchResultsForm.licenseType = licenseType;
            BillDivideForm.licenseType = licenseType;
            CommentsForm.licenseType = licenseType;
            BillMergeForm.licenseType = licenseType;
            CustomerTransactionForm.licenseType = licenseType;
            CustomerSearchForm.licenseType = licenseType;
            UserSettingsForm.licenseType = licenseType;
            ServerSelectionForm.licenseType = licenseType;
            ChangeBillDateForm.licenseType = licenseType;
            ChangeAgreementDateForm.licenseType = licenseType;
            ChangeBillPostForm.licenseType = licenseType;
            AboutForm.licenseType = licenseType;
            TemplateSearchForm.licenseType = licenseType;
            OCRSettingsForm.licenseType = licenseType;
            ExportListOrderAgreementForm.licenseType = licenseType;
            ExportListOrderServiceForm.licenseType = licenseType;
            ExportListOrderFeeForm.licenseType = licenseType;
            ExportListTemplateAgreementForm.licenseType = licenseType;
            ExportListTemplateServiceForm.licenseType = licenseType;
            ExportListTemplateFeeForm.licenseType = licenseType;
            ExportListBillForm.licenseType = licenseType;
            ExportListBillRemindForm.licenseType = licenseType;
            ExportListCreditBillForm.licenseType = licenseType;
            ExportListCustomerForm.licenseType = licenseType;
            ExportListPaymentForm.licenseType = licenseType;
            ExportListOcrForm.licenseType = licenseType;
            CampaignForm.licenseType = licenseType;
            SupplierForm.licenseType = licenseType;
            DatabaseEditForm.licenseType = licenseType;
            ExportListForm.licenseType = licenseType;
            CustomerGroupForm.licenseType = licenseType;
            CustomerGroupAddForm.licenseType = licenseType;
            CancelConfirmAgreementForm.licenseType = licenseType;
            OrderAgreementInfoForm.licenseType = licenseType;
            NoteForm.licenseType = licenseType;
            LogEntryForm.licenseType = licenseType;
            LogListForm.licenseType = licenseType;
            NoteFollowUpForm.licenseType = licenseType; // # NoteFollowUp
            StatisticsMainForm.licenseType = licenseType;
            NoteFollowUpQueryForm.licenseType = licenseType;
            BillSearchForm.licenseType = licenseType; // # BillSearch
            DatabaseRowInfoForm.licenseType = licenseType; // # DatabaseRowInfo
            MassUpdateColumnForm.licenseType = licenseType; // # MassUpdate
            MassUpdateDateForm.licenseType = licenseType; // # MassUpdate
            MassUpdateBooleanForm.licenseType = licenseType; // # MassUpdate
            MassUpdateStringForm.licenseType = licenseType; // # MassUpdate
            FileLinkForm.licenseType = licenseType; // # FileLink
            AddPaymentForm.licenseType = licenseType; // # Payment
            AddNoteForm.licenseType = licenseType; // # AddNote
            LogTransactionForm.licenseType = licenseType;
            LogErrorForm.licenseType = licenseType;
            DatabaseBackupForm.licenseType = licenseType;
            BackupFilesForm.licenseType = licenseType;
            VerificationYearForm.licenseType = licenseType;
            EmailListForm.licenseType = licenseType;
            EmailAddForm.licenseType = licenseType; // # DocumentAdd
            HistoryForm.licenseType = licenseType;
            PaymentInfoForm.licenseType = licenseType; // # PaymentInfo
            DocumentAddForm.licenseType = licenseType;
            PaymentSearchForm.licenseType = licenseType;
            DocumentSearchForm.licenseType = licenseType;
            PaymentsVerifyForm.licenseType = licenseType;
            TicketSearchForm.licenseType = licenseType; // # TicketSearch
            BillCreditForm.licenseType = licenseType;
            StatisticsDataForm.licenseType = licenseType; // # Statistics
            SumFromListForm.licenseType = licenseType; // # SumFromList
            LoggedInUsersForm.licenseType = licenseType; // # LoggedInUsers
            MassCreditBillForm.licenseType = licenseType; // # MassCreditBill
            BillListForm.licenseType = licenseType; // # BillList
            TicketTitleForm.licenseType = licenseType; // # Ticket
            OfferAddOrderForm.licenseType = licenseType; // # OrderAddOffer
            OrderAddOfferForm.licenseType = licenseType; // # OrderAddOffer
            TicketReferenceForm.licenseType = licenseType; // # TicketReference
            ExportListOfferForm.licenseType = licenseType;
            ExportListDocumentForm.licenseType = licenseType;
            CurrencyListForm.licenseType = licenseType; // # CurrencyList
            StandardListForm.licenseType = licenseType; // # StandardList
            DatabaseSettingsForm.licenseType = licenseType; // # DatabaseSettings
            DocumentTemplateForm.licenseType = licenseType; // # DocumentTemplate
            CustomerTemplateForm.licenseType = licenseType; // # CustomerTemplate
            DatabaseMaintenanceForm.licenseType = licenseType; // # DatabaseMaintenance
            VatForm.licenseType = licenseType; // # Vat
            ImportFromFileForm.licenseType = licenseType; // # Import
            ExportListStockForm.licenseType = licenseType;
            ProcessButtonsForm.licenseType = licenseType;
            AddOrderForm.licenseType = licenseType;
            StockInfoForm.licenseType = licenseType;
            TextDocumentForm.licenseType = licenseType;
            TextDocumentCreateForm.licenseType = licenseType;
            PrintLabelForm.licenseType = licenseType; // # PrintLabel
            PrintCustomerLabelsForm.licenseType = licenseType; // # PrintCustomerLabels
            ErrorReportForm.licenseType = licenseType; // # ErrorReport
            DownloadWaitForm.licenseType = licenseType; // # DownloadWait
            CustomerGroupSearchForm.licenseType = licenseType; // # CustomerGroupSearch
            // Last dialog to receive the licence type.
            CustomerGroupMassAddForm.licenseType = licenseType; // # CustomerGroupMassAdd

            // # ToggleButtonVisibility
            strTemp = GetValueFromArray(GetStringArrayFromFile(mainDirectory + "EEsettings.txt"), "AdvancedEdit").Trim().ToLower();
            // strTemp is reused here for the AdvancedEdit value read from EEsettings.txt in the
            // program directory. The value is trimmed and lower-cased before GetBooleanFromString
            // decides.
            if (GetBooleanFromString(strTemp) == true)
            {
                // The separator and the Advanced menu are shown together, so a divider never
                // appears without its menu.
                toolStripSeparator10.Visible = true;
                ToolStripMenuItemAdvanced.Visible = true;
            }
            else
            {
                // On false, both are hidden together, matching the true branch.
                toolStripSeparator10.Visible = false;
                ToolStripMenuItemAdvanced.Visible = false;
            }

            // Marks the point after the AdvancedEdit setting has been applied.
            TempText("S13");
            #endregion Global form settings
            #region Initialize resources and run-once functions

            // The language is applied to every form after all of them have been set up.
            SetSelectedLanguageForAllForms();
            // Runs after the language has been applied to every form.
            CheckParametersInSettingsFile();
            // The document is created before the load attempt. If loading fails it stays empty,
            // and code reading xmlDocumentData finds no nodes rather than a null.
            xmlDocumentData = new XmlDocument();
            // The file path is built from resourcesDirectory plus "data.xml".
            try
            {
                // If data.xml cannot be loaded, the error is logged and startup continues with an
                // empty document.
                xmlDocumentData.Load(resourcesDirectory + "data.xml");
            }
            catch (Exception err)
            {
                // The error time is taken when the failure is caught and passed to the log entry
                // with the exception message.
                DateTime dtError = DateTime.Now;
                SaveErrorLogEntry(dtError, "Could not load data.xml", err.Message);
            }
            // Marks the point after the data.xml load attempt.
            TempText("S14");
            // This try block covers both the existence test and the read and write, so any file
            // error in them ends the block silently.
            try
            {
                // The VERSION file is created or overwritten only when its text differs from the
                // running version. Any file error is ignored.
                string strNewVersionFilePath = binDirectory + "VERSION";
                // Worked example: no VERSION file means it is created with thisProgramVersion. An
                // existing file holding the same text is left alone. An existing file with
                // different text is overwritten.
                if (System.IO.File.Exists(strNewVersionFilePath) == false)
                {
                    System.IO.File.WriteAllText(strNewVersionFilePath, thisProgramVersion);
                }
                else
                {
                    // ReadAllText returns the whole file, so any extra whitespace or line break
                    // makes it unequal to thisProgramVersion and triggers a rewrite.
                    string strCurrentVersion = System.IO.File.ReadAllText(strNewVersionFilePath);
                    if (strCurrentVersion != thisProgramVersion)
                    {
                        // The whole file is replaced, not appended to.
                        System.IO.File.WriteAllText(strNewVersionFilePath, thisProgramVersion);
                    }
                }
            }
            catch (Exception) { }
            // The START file is reset to NOACTION on every launch. A failed write is ignored.
            try { System.IO.File.WriteAllText(binDirectory + "START", "NOACTION"); } catch (Exception) { }
            #endregion Initialize resources and run-once functions

            // Everything above, including the START file write, runs before this call.
            ProcessStop(); // # This must be the last thing processed in this function!!!
        }

        #endregion Events
    }
}
