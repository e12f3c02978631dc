/*
 * Builds the main window by first laying out its designer controls and then creating a single
 * instance of each of the many dialog classes it works with. Each instance is stored in its own
 * field of the partial Form1 class. The constructor only creates these objects and does not
 * configure, show or dispose any of them. The dialog assignments are independent of one another
 * and none reads another field, so their order among themselves does not matter. What matters is
 * that all of them run before any later code on Form1 uses those fields.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Creates the main window's controls and one instance of every dialog it opens.
        /// Form1_Load then hands each dialog the program's folders, scaling and language and wires
        /// its buttons to the handlers here, so every dialog must exist before the window loads.
        /// BillForm, PaymentInfoForm, DocumentAddForm and PaymentSearchForm are created where they
        /// are declared.
        /// </summary>
        public Form1()
        {
            // InitializeComponent must run before anything touches the designer controls, because
            // they do not exist until it creates them; the dialogs below come afterwards and do
            // not depend on those controls.
            InitializeComponent();

            // Each assignment stores exactly one instance for the lifetime of this window, so any
            // state a dialog keeps between uses lives in that single object. A dialog field that
            // is declared but never assigned here or at its declaration stays null.
            BillSearchForm = new BillSearch();
            SumFromListForm = new SumFromList();
            PrintForm = new Print();
            CompanyForm = new Company();
            SettingsForm = new Settings();
            ApplicationFilesForm = new ApplicationFiles();
            PasswordForm = new Password();
            PrintBillForm = new PrintBill();
            ListPostsForm = new ListPosts();
            CreditAgreementForm = new CreditAgreement();
            VerificationTemplateForm = new VerificationTemplate();
            AccountsForm = new Accounts();
            VerificationForm = new Verification();
            VerificationListForm = new VerificationList();
            VerificationExportForm = new VerificationExport();
            AdvancedSearchAgreementForm = new AdvancedSearchAgreement();
            SearchResultsForm = new SearchResults();
            BillDivideForm = new BillDivide();
            CommentsForm = new Comments();
            BillMergeForm = new BillMerge();
            CustomerTransactionForm = new CustomerTransaction();
            CustomerSearchForm = new CustomerSearch();
            // Every dialog is created eagerly in this constructor, so the cost of building all of
            // them is paid once when the main window is built, not when a dialog is first needed.
            WaitForm = new Wait();
            SQLErrorForm = new SQLError();
            UserSettingsForm = new UserSettings();
            LoginBoxForm = new LoginBox();
            ServerSelectionForm = new ServerSelection();
            ChangeBillDateForm = new ChangeBillDate();
            ChangeAgreementDateForm = new ChangeAgreementDate();
            ChangeBillPostForm = new ChangeBillPost();
            AboutForm = new About();
            TemplateSearchForm = new TemplateSearch();
            OCRSettingsForm = new OCRSettings();
            ExportListOrderAgreementForm = new ExportListOrderAgreement();
            ExportListOrderServiceForm = new ExportListOrderService();
            ExportListOrderFeeForm = new ExportListOrderFee();
            ExportListCustomerForm = new ExportListCustomer();
            ExportListBillForm = new ExportListBill();
            ExportListBillRemindForm = new ExportListBillRemind();
            ExportListCreditBillForm = new ExportListCreditBill();
            ExportListTemplateAgreementForm = new ExportListTemplateAgreement();
            ExportListTemplateServiceForm = new ExportListTemplateService();
            ExportListTemplateFeeForm = new ExportListTemplateFee();
            ExportListPaymentForm = new ExportListPayment();
            ExportListOcrForm = new ExportListOcr();
            CampaignForm = new Campaign();
            SupplierForm = new Supplier();
            DatabaseEditForm = new DatabaseEdit();
            ExportListForm = new ExportList();
            // Field names and class names do not always match, as here (CustomerGroupForm holds a
            // CustomerGroups); search by the class name when tracing which field holds a given
            // dialog.
            CustomerGroupForm = new CustomerGroups();
            CustomerGroupAddForm = new CustomerGroupAdd();
            CancelConfirmAgreementForm = new CancelConfirmAgreement();
            OrderAgreementInfoForm = new OrderAgreementInfo();
            NoteForm = new Note();
            LogEntryForm = new LogEntry();
            LogListForm = new LogList();
            NoteFollowUpForm = new NoteFollowUp();
            // StatisticsMainForm is typed by its field declaration but is filled with a
            // StatisticsSQL instance, so code using the field works with that class.
            StatisticsMainForm = new StatisticsSQL();
            NoteFollowUpQueryForm = new NoteFollowUpQuery();
            DatabaseRowInfoForm = new DatabaseRowInfo();
            MassUpdateColumnForm = new MassUpdateColumn();
            MassUpdateDateForm = new MassUpdateDate();
            MassUpdateBooleanForm = new MassUpdateBoolean();
            MassUpdateStringForm = new MassUpdateString();
            FileLinkForm = new FileLink();
            AddPaymentForm = new AddPayment();
            ChangePasswordForm = new ChangePassword();
            AddNoteForm = new AddNote();
            LogTransactionForm = new LogTransaction();
            LogErrorForm = new LogError();
            DatabaseBackupForm = new DatabaseBackup();
            BackupFilesForm = new BackupFiles();
            VerificationYearForm = new VerificationYear();
            EmailListForm = new EmailList();
            EmailAddForm = new EmailAdd();
            HistoryForm = new History();
            DocumentSearchForm = new DocumentSearch();
            PaymentsVerifyForm = new PaymentsVerify();
            TicketSearchForm = new TicketSearch();
            StatisticsDataForm = new StatisticsData();
            BillCreditForm = new BillCredit();
            LoggedInUsersForm = new LoggedInUsers();
            MassCreditBillForm = new MassCreditBill();
            BillListForm = new BillList();
            TicketTitleForm = new TicketTitle();
            OfferAddOrderForm = new OfferAddOrder();
            OrderAddOfferForm = new OrderAddOffer();
            TicketReferenceForm = new TicketReference();
            ExportListOfferForm = new ExportListOffer();
            ExportListDocumentForm = new ExportListDocument();
            CurrencyListForm = new CurrencyList();
            StandardListForm = new StandardList();
            DatabaseSettingsForm = new DatabaseSettings();
            DocumentTemplateForm = new DocumentTemplate();
            CustomerTemplateForm = new CustomerTemplate();
            DatabaseMaintenanceForm = new DatabaseMaintenance();
            VatForm = new Vat();
            DisplayMessageForm = new DisplayMessage();
            ImportFromFileForm = new ImportFromFile();
            ExportListStockForm = new ExportListStock();
            ProcessButtonsForm = new ProcessButtons();
            AddOrderForm = new AddOrder();
            StockInfoForm = new StockInfo();
            TextDocumentForm = new TextDocument();
            TextDocumentCreateForm = new TextDocumentCreate();
            PrintLabelForm = new PrintLabel();
            PrintCustomerLabelsForm = new PrintCustomerLabels();
            StoredListForm = new StoredList();
            CommentSingleLineForm = new CommentSingleLine();
            ColorCodeForm = new ColorCode();
            CustomerListSettingsForm = new CustomerListSettings();
            TextSearchForm = new TextSearch();
            CustomerListToFromDateForm = new CustomerListToFromDate();
            CustomerListColorSettingsForm = new CustomerListColorSettings();
            ListViewPickerForm = new ListViewPicker();
            SalesToolsForm = new SalesTools();
            PendingForm = new Pending();
            ErrorReportForm = new ErrorReport();
            DownloadWaitForm = new DownloadWait();
            CustomerGroupSearchForm = new CustomerGroupSearch();
            // Appending a new dialog means adding its field to the class and its assignment to
            // this list; keep the assignment here, before the constructor returns, so the field is
            // filled before the window loads.
            CustomerGroupMassAddForm = new CustomerGroupMassAdd();
        }
    }
}
