/*
 * Moves payment files into the server's payment download folder in three stages, then refreshes
 * the payment list and runs the bill check. PaymentsFindServerFilesToCopy renames .edi files
 * already in that folder and calls PaymentsFindFilesToCopy. That stage copies the client's .edi
 * files into a per-machine subfolder of the download folder and copies bank backup files to the
 * OCR download folder. It then calls PaymentsFindFilesToCopyMoveToServer, which lifts the files
 * out of each subfolder and empties it through DeleteFolder. Each stage re-invokes itself on the
 * UI thread when called from another thread, because they all write progress text into
 * textBoxPaymentOcr2. Both copy stages ask PaymentHasNotBeenImported, a database lookup by file
 * path, whether a file should be moved or deleted.
 */
using BarcodeLib;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Xml;
using static Ekonomi.Form1;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Public references to the program's other windows, one field per window type, so other
        /// windows can reach them through this form. Reference fields start as null, so any code
        /// that uses one must create it or test it for null first.
        /// </summary>
        public Settings SettingsForm;
        public ApplicationFiles ApplicationFilesForm;
        public Password PasswordForm;
        public PrintBill PrintBillForm;
        public ListPosts ListPostsForm;
        public CreditAgreement CreditAgreementForm;
        public VerificationTemplate VerificationTemplateForm;
        public Accounts AccountsForm;
        public Verification VerificationForm;
        public VerificationList VerificationListForm;
        public VerificationExport VerificationExportForm;
        public AdvancedSearchAgreement AdvancedSearchAgreementForm;
        public SearchResults SearchResultsForm;
        public BillDivide BillDivideForm;
        public Comments CommentsForm;
        public BillMerge BillMergeForm;
        public CustomerTransaction CustomerTransactionForm;
        public CustomerSearch CustomerSearchForm;
        public Wait WaitForm;
        public SQLError SQLErrorForm;
        public UserSettings UserSettingsForm;
        public LoginBox LoginBoxForm;
        public ServerSelection ServerSelectionForm;
        public ChangeBillDate ChangeBillDateForm;
        public ChangeAgreementDate ChangeAgreementDateForm;
        public ChangeBillPost ChangeBillPostForm;
        public About AboutForm;
        public TemplateSearch TemplateSearchForm;
        /// <summary>
        /// ToolStripMenuItemCompany is public, while the other menu items of this form are private,
        /// so other classes can reach this one item directly. Like the rest, it is null until
        /// assigned.
        /// </summary>
        public ToolStripMenuItem ToolStripMenuItemCompany;
        public OCRSettings OCRSettingsForm;
        public ExportListOrderAgreement ExportListOrderAgreementForm;
        public ExportListOrderService ExportListOrderServiceForm;
        public ExportListOrderFee ExportListOrderFeeForm;
        public ExportListCustomer ExportListCustomerForm;
        public ExportListBill ExportListBillForm;
        public ExportListBillRemind ExportListBillRemindForm;
        public ExportListCreditBill ExportListCreditBillForm;
        public ExportListTemplateAgreement ExportListTemplateAgreementForm;
        public ExportListTemplateService ExportListTemplateServiceForm;
        public ExportListTemplateFee ExportListTemplateFeeForm;
        public ExportListPayment ExportListPaymentForm;
        public ExportListOcr ExportListOcrForm;
        public Campaign CampaignForm;
        public Supplier SupplierForm;
        public DatabaseEdit DatabaseEditForm;
        public ExportList ExportListForm;
        public CustomerGroups CustomerGroupForm;
        public CustomerGroupAdd CustomerGroupAddForm;
        public CancelConfirmAgreement CancelConfirmAgreementForm;
        public OrderAgreementInfo OrderAgreementInfoForm;
        public Note NoteForm;
        public LogEntry LogEntryForm;
        public LogList LogListForm;
        public NoteFollowUp NoteFollowUpForm;
        public StatisticsSQL StatisticsMainForm;
        public NoteFollowUpQuery NoteFollowUpQueryForm;
        public DatabaseRowInfo DatabaseRowInfoForm;
        public MassUpdateColumn MassUpdateColumnForm;
        public MassUpdateDate MassUpdateDateForm;
        public MassUpdateBoolean MassUpdateBooleanForm;
        public MassUpdateString MassUpdateStringForm;
        public FileLink FileLinkForm;
        public AddPayment AddPaymentForm;
        public ChangePassword ChangePasswordForm;
        public AddNote AddNoteForm;
        public LogTransaction LogTransactionForm;
        public LogError LogErrorForm;
        public DatabaseBackup DatabaseBackupForm;
        public BackupFiles BackupFilesForm;
        public VerificationYear VerificationYearForm;
        public EmailList EmailListForm;
        public EmailAdd EmailAddForm;
        public History HistoryForm;
        public DocumentSearch DocumentSearchForm;
        public PaymentsVerify PaymentsVerifyForm;
        public TicketSearch TicketSearchForm;
        public StatisticsData StatisticsDataForm;
        public BillCredit BillCreditForm;
        public LoggedInUsers LoggedInUsersForm;
        public MassCreditBill MassCreditBillForm;
        public BillList BillListForm;
        public TicketTitle TicketTitleForm;
        public OfferAddOrder OfferAddOrderForm;
        public OrderAddOffer OrderAddOfferForm;
        public TicketReference TicketReferenceForm;
        public ExportListOffer ExportListOfferForm;
        public ExportListDocument ExportListDocumentForm;
        public CurrencyList CurrencyListForm;
        public StandardList StandardListForm;
        public DatabaseSettings DatabaseSettingsForm;
        public DocumentTemplate DocumentTemplateForm;
        public CustomerTemplate CustomerTemplateForm;
        public DatabaseMaintenance DatabaseMaintenanceForm;
        public Vat VatForm;
        public DisplayMessage DisplayMessageForm;
        public ImportFromFile ImportFromFileForm;
        public ExportListStock ExportListStockForm;
        public ProcessButtons ProcessButtonsForm;
        public AddOrder AddOrderForm;
        public StockInfo StockInfoForm;
        public TextDocument TextDocumentForm;
        public TextDocumentCreate TextDocumentCreateForm;
        public PrintLabel PrintLabelForm;
        public PrintCustomerLabels PrintCustomerLabelsForm;
        public StoredList StoredListForm;
        public CommentSingleLine CommentSingleLineForm;
        public ColorCode ColorCodeForm;
        public CustomerListSettings CustomerListSettingsForm;
        public TextSearch TextSearchForm;
        public CustomerListToFromDate CustomerListToFromDateForm;
        public CustomerListColorSettings CustomerListColorSettingsForm;
        public ListViewPicker ListViewPickerForm;
        public SalesTools SalesToolsForm;
        public Pending PendingForm;
        public ErrorReport ErrorReportForm;
        public DownloadWait DownloadWaitForm;
        public CustomerGroupSearch CustomerGroupSearchForm;
        public CustomerGroupMassAdd CustomerGroupMassAddForm;
        /// <summary>
        /// The private controls of this form begin here and run to the end of this block. Each is
        /// null until it is constructed and assigned, so no method may touch a control before the
        /// form's controls have been built.
        /// </summary>
        private ComboBox comboBoxCustomerCompany;
        private Label labelCustomerCompany;
        private ToolStripMenuItem toolStripMenuItemSettings;
        private ToolStripMenuItem toolStripMenuItemFileSettings;
        private ToolStripMenuItem toolStripMenuItemLogin;
        private ToolStripMenuItem toolStripMenuItemLogout;
        private StatusStrip statusStrip;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripStatusLabel toolStripStatusLabelUser;
        private ToolStripStatusLabel toolStripStatusLabelUserName;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem avslutaToolStripMenuItem;
        private GroupBox groupBoxCustomerList;
        private GroupBox groupBoxCustomerSearch;
        private Label labelCustomerSearchModifiedTo;
        private DateTimePicker dateTimePickerCustomerSearchModifiedTo;
        private DateTimePicker dateTimePickerCustomerSearchModifiedFrom;
        private Label labelCustomerSearchCreatedTo;
        private DateTimePicker dateTimePickerCustomerSearchCreatedTo;
        private DateTimePicker dateTimePickerCustomerSearchCreatedFrom;
        private TextBox textBoxCustomerSearchNumberFrom;
        private CheckBox checkBoxCustomerSearchNumber;
        private CheckBox checkBoxCustomerSearchModified;
        private CheckBox checkBoxCustomerSearchCreated;
        private Label labelCustomerSearchNumber;
        private TextBox textBoxCustomerSearchNumberTo;
        private Button buttonCustomerListSearch;
        private ComboBox comboBoxCustomerSearchNameTo;
        private Label labelCustomerSearchName;
        private ComboBox comboBoxCustomerSearchNameFrom;
        private CheckBox checkBoxCustomerSearchName;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ComboBox comboBoxTemplateAgreementBillIntervall;
        private CheckBox checkBoxTemplateAgreementUpdatePrice;
        private Label abelTemplateAgreementBillIntervall;
        private CheckBox checkBoxTemplateAgreementRenew;
        private TextBox textBoxTemplateServiceDescription;
        private Label labelTemplateServiceDescription;
        private TextBox textBoxTemplateAgreementDescription;
        private Label labelTemplateAgreementDescription;
        private ColumnHeader columnHeaderTemplateAgreement1;
        private ColumnHeader columnHeaderTemplateAgreement2;
        private ColumnHeader columnHeaderTemplateAgreement3;
        private Button buttonOrderAgreementClear;
        private Button buttonOrderAgreementDelete;
        private Button buttonOrderAgreementSaveChange;
        private Button buttonOrderAgreementAdd;
        private Label label19;
        private DateTimePicker dateTimePickerOrderAgreementDateTo;
        private DateTimePicker dateTimePickerOrderAgreementDateFrom;
        private ListView listViewOrderAgreement;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private GroupBox groupBoxOrderAgreementOrder;
        private DateTimePicker dateTimePickerOrderAgreementStartDate;
        private Label labelOrderAgreementStartDate;
        private TextBox textBoxOrderAgreementOrderNumber;
        private DateTimePicker dateTimePickerOrderAgreementOrderDate;
        private Label labelOrderAgreementOrderNumber;
        private Label labelOrderAgreementOrderDate;
        private GroupBox groupBoxOrderAgreement;
        private ComboBox comboBoxOrderAgreementOurReference;
        private Label labelOrderAgreementOurReference;
        private Label labelOrderAgreementBillIntervall;
        private Label labelOrderAgreementLength;
        private Label labelOrderAgreementVat;
        private Label labelOrderAgreementCurrency;
        private TextBox textBoxOrderAgreementOther;
        private Label labelOrderAgreementOther;
        private TextBox textBoxOrderAgreementDescription;
        private Label labelOrderAgreementDescription;
        private CheckBox checkBoxOrderAgreementRenew;
        private ComboBox comboBoxOrderAgreementBillIntervall;
        private CheckBox checkBoxOrderAgreementUpdatePrice;
        private ComboBox comboBoxOrderAgreementLength;
        private TextBox textBoxOrderAgreementTotalPrice;
        private Label labelOrderAgreementTotalPrice;
        private ComboBox comboBoxOrderAgreementDiscount;
        private Label labelOrderAgreementDiscount;
        private TextBox textBoxOrderAgreementPrice;
        private Label labelPrice;
        private ComboBox comboBoxOrderAgreementAmount;
        private Label labelOrderAgreementAmount;
        private ComboBox comboBoxOrderAgreementName;
        private Label labelOrderAgreementName;
        private ComboBox comboBoxOrderAgreementNumber;
        private Label labelOrderAgreementNumber;
        private GroupBox groupBoxOrderAgreementCustomer;
        private ComboBox comboBoxOrderAgreementYourReference;
        private Label labelOrderAgreementYourReference;
        private Label labelOrderAgreementCustomerNumber;
        private Label labelOrderAgreementCustomerName;
        private ComboBox comboBoxOrderAgreementCustomerNumber;
        private Label labelOrderAgreementOrganisationNumber;
        private ComboBox comboBoxOrderAgreementOrganisationNumber;
        private ComboBox comboBoxOrderAgreementCustomerName;
        private DateTimePicker dateTimePickerOrderAgreementCanceledDate;
        private CheckBox checkBoxOrderAgreementTerminated;
        private CheckBox checkBoxOrderAgreementCanceled;
        private ComboBox comboBoxTemplateAgreementCancelTime;
        private Label labelTemplateAgreementCancelTime;
        private Label labelOrderAgreementEndDate;
        private Label labelOrderAgreementCancelTime;
        private ComboBox comboBoxOrderAgreementCancelTime;
        private System.Windows.Forms.TabPage tabPageMainBill;
        private TabControl tabControlBill;
        private System.Windows.Forms.TabPage tabPageBill;
        private Button buttonBill;
        private ListView listViewAgreementPost;
        private ColumnHeader columnHeaderAgreementNumber;
        private ColumnHeader columnHeaderTemplateName;
        private ColumnHeader columnHeader26;
        private ColumnHeader columnHeader27;
        private ColumnHeader columnHeader28;
        private ColumnHeader columnHeader29;
        private ColumnHeader columnHeader30;
        private ColumnHeader columnHeader31;
        private ListView listViewBill;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        private ColumnHeader columnHeader18;
        private ColumnHeader columnHeader19;
        private ColumnHeader columnHeader20;
        private ColumnHeader columnHeader22;
        private System.Windows.Forms.TabPage tabPageCreditBill;
        private Label labelBillCustomerOCR;
        private Label labelBillCustomerBillNumber;
        private Label labelBillCustomerNumber;
        private Label labelBillCustomerName;
        private CheckBox checkBoxBillBilled;
        private TextBox textBoxBillCustomerNumber;
        private TextBox textBoxBillCustomerOCR;
        private TextBox textBoxBillCustomerBillNumber;
        private TextBox textBoxBillCustomerName;
        private DateTimePicker dateTimePickerBillDateTo;
        private DateTimePicker dateTimePickerBillDateFrom;
        private DateTimePicker dateTimePickerBillDate;
        private TabControl tabControlCustomerExpanded;
        private System.Windows.Forms.TabPage tabPageCustomerYourReference;
        private ComboBox comboBoxYourReferenceTitle;
        private Label labelYourReferenceTitle;
        private Button buttonYourReferenceDelete;
        private Button buttonYourReferenceClear;
        private Button buttonYourReferenceSaveChanges;
        private Button buttonYourReferenceSaveNew;
        private Label labelYourReferencePhone;
        private TextBox textBoxYourReferencePhone;
        private Label labelYourReferenceEmail;
        private TextBox textBoxYourReferenceEmail;
        private Label labelYourReferenceOther;
        private TextBox textBoxYourReferenceOther;
        private Label labelYourReferenceName;
        private ListView listViewYourReference;
        private ColumnHeader columnHeaderYourReferenceName;
        private TextBox textBoxYourReferenceName;
        private System.Windows.Forms.TabPage tabPageTicket;
        private Button buttonTicketDelete;
        private Button buttonTicketClear;
        private Button buttonTicketSaveChanges;
        private Button buttonTicketSaveNew;
        private ComboBox comboBoxTicketTitle;
        private Label labelTicketTitle;
        private Label labelTicketYourReference;
        private Label labelTicketNumber;
        private ListView listViewTicket;
        private ColumnHeader columnHeaderTicketNumber;
        private ColumnHeader columnHeaderTicketDate;
        private ColumnHeader columnHeaderTicketTitle;
        private TextBox textBoxTicketNumber;
        private DateTimePicker dateTimePickerTicketDate;
        private DateTimePicker dateTimePickerTicketFinalised;
        private CheckBox checkBoxTicketFinalised;
        private Label labelTicketDate;
        private GroupBox groupBoxCustomerBill;
        private ComboBox comboBoxCustomerBillCountry;
        private TextBox textBoxCustomerBillZipCode;
        private TextBox textBoxCustomerBillAddress2;
        private TextBox textBoxCustomerBillAddress1;
        private Label labelCustomerBillCountry;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label8;
        private ComboBox comboBoxCustomerYourReference;
        private Label labelCustomerYourReference;
        private CheckBox checkBoxCustomerNoVat;
        private CheckBox checkBoxCustomerBillSameAddress;
        private Label labelTemplateServiceVatPercent;
        private TextBox textBoxTemplateServiceVat;
        private TextBox textBoxTemplateAgreementVat;
        private Label labelTemplateAgreementVatPercent;
        private Label labelOrderServiceYourReference;
        private TextBox textBoxOrderAgreementVat;
        private TextBox textBoxOrderAgreementCurrency;
        private TextBox textBoxOrderAgreementUnit;
        private GroupBox groupBoxOrderAgreementBill;
        private Label labelOrderAgreementBillPeriod;
        private GroupBox groupBoxOrderAgreementSearch;
        private Label labelOrderAgreementPeriodEnd;
        private TextBox textBoxOrderAgreementBillEnd;
        private TextBox textBoxOrderAgreementBillStart;
        private TextBox textBoxOrderAgreementEnd;
        private TextBox textBoxOrderAgreementStart;
        private Label labelOrderAgreementPeriod;
        private GroupBox groupBoxOrderServiceBillMonitor;
        private Label labelOrderServiceOurReference;
        private Label labelOrderServiceOther;
        private Label labeOrderServiceDescription;
        private Label labelOrderAgreementPerPeriod;
        private Label labelOrderAgreementPerMonth;
        private TextBox textBoxOrderAgreementPeriodTotalPrice;
        private TextBox textBoxOrderAgreementPeriodPrice;
        private DateTimePicker dateTimePickerCustomerBillDate;
        private Label labelCustomerBillDate;
        private Label labelCustomerBillIntervall;
        private ComboBox comboBoxCustomerBillIntervall;
        private CheckBox checkBoxCustomerBillScheme;
        private Label labelBillSearchDate;
        private GroupBox groupBoxBill;
        private Button buttonBillLoadCustomer;
        private Button buttonCustomerService;
        private Button buttonCustomerBill;
        private CheckBox checkBoxBillSearchFinalised;
        private CheckBox checkBoxBillSearchDate;
        private GroupBox groupBoxBillSearch;
        private Button buttonBillSearch;
        private CheckBox checkBoxBillSearchNotFinalised;
        private Button buttonBillClear;
        private Button buttonBillSaveChanges;
        private TextBox textBoxBillTotalPrice;
        private Label labelBoxBillTotalPriceExcl;
        private Button buttonOrderAgreementSearch;
        private DateTimePicker dateTimePickerBillPayDate;
        private CheckBox checkBoxBillPaid;
        private Label labelBillDueDate;
        private TextBox textBoxBillAmountRemain;
        private Label labelBillAmountRemain;
        private TextBox textBoxBillAmountPaid;
        private Label labelBillAmountPaid;
        private Label labelBillTotalPriceIncl;
        private CheckBox checkBoxBillTerminated;
        private System.Windows.Forms.TabPage tabPagePayment;
        private ListView listViewPayment;
        private ColumnHeader columnHeader24;
        private ColumnHeader columnHeader25;
        private ColumnHeader columnHeader32;
        private ColumnHeader columnHeader40;
        private ColumnHeader columnHeader41;
        private ColumnHeader columnHeader42;
        private ColumnHeader columnHeader43;
        private Button buttonPaymentClear;
        private Button buttonPaymentDelete;
        private Button buttonPaymentSaveChanges;
        private Button buttonPaymentSaveNew;
        private ListView listViewPaymentBill;
        private ColumnHeader columnHeader44;
        private ColumnHeader columnHeader45;
        private ColumnHeader columnHeader46;
        private ColumnHeader columnHeader47;
        private ColumnHeader columnHeader48;
        private ColumnHeader columnHeader49;
        private ColumnHeader columnHeader50;
        private ColumnHeader columnHeader51;
        private GroupBox groupBoxPaymentInfo;
        private CheckBox checkBoxPaymentFinalised;
        private Label labelPaymentDate;
        private TextBox textBoxPaymentOcr;
        private Label labelPaymentOcr;
        private TextBox textBoxPaymentAmount;
        private Label labelPaymentBillNumber;
        private TextBox textBoxPaymentBillNumber;
        private Button buttonPaymentSuggest;
        private DateTimePicker dateTimePickerPaymentDate;
        private Label labelPaymentAmount;
        private Label labelPaymentReference;
        private TextBox textBoxPaymentReference;
        private TextBox textBoxBillTotalPriceIncl;
        private CheckBox checkBoxPaymentSearchDate;
        private Button buttonPaymentSearch;
        private DateTimePicker dateTimePickerPaymentDateFrom;
        private CheckBox checkBoxPaymentSearchFinalised;
        private Label labelPaymentSearchDate;
        private CheckBox checkBoxPaymentSearchNotFinalised;
        private DateTimePicker dateTimePickerPaymentDateTo;
        private Label labelPaymentToAccount;
        private TextBox textBoxPaymentToAccount;
        private TextBox textBoxPaymentFromAccount;
        private Label labelPaymentFromAccount;
        /// <summary>
        /// The file dialogs here and at saveFileDialog and folderBrowserDialog are components that
        /// hold native resources; they belong to this form and are released when it is disposed, if
        /// they are registered with its components container.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private Label labelBillVat;
        private TextBox textBoxBillVat;
        private Button buttonPaymentVerify;
        private ColumnHeader columnHeaderTemplateAgreement5;
        private Button buttonBillPayments;
        private Button buttonBillPrint;
        /// <summary>
        /// printDialog and printDocument work as a pair: a PrintDialog edits the PrinterSettings of
        /// the document it is given, and PrintDocument raises its PrintPage event once for each
        /// page it prints.
        /// </summary>
        private PrintDialog printDialog;
        private PrintDocument printDocument;
        private Label labelCustomerOurReference;
        private ComboBox comboBoxCustomerOurReference;
        private GroupBox groupBoxTemplateServiceSearch;
        private GroupBox groupBoxPaymentSerach;
        private CheckBox checkBoxOrderAgreementSearchProduct;
        private CheckBox checkBoxOrderAgreementSearchCustomer;
        private CheckBox checkBoxOrderAgreementSearchDate;
        private CheckBox checkBoxBillSearchNotPaid;
        private CheckBox checkBoxBillSearchPaid;
        private CheckBox checkBoxBillSearchDue;
        private System.Windows.Forms.TabPage tabPageMainTicket;
        private GroupBox groupBoxMainTicket;
        private GroupBox groupBoxTicketNote;
        private Label labelTicketNoteText;
        private TextBox textBoxTicketNoteText;
        private Label labelTicketNoteTitle;
        private Label labelTicketNoteDate;
        private DateTimePicker dateTimePickerTicketNoteDate;
        private ComboBox comboBoxTicketNoteTitle;
        private Button buttonTicketNoteDelete;
        private Button buttonTicketNoteClear;
        private Button buttonTicketNoteSaveChanges;
        private Button buttonTicketNoteSaveNew;
        private ListView listViewTicketNote;
        private ColumnHeader columnHeaderTicketNoteDate;
        private ColumnHeader columnHeaderTicketNoteTitle;
        private Label labelMainTicketTitle;
        private Label labelMainTicketNumber;
        private Button buttonMainTicketDelete;
        private Label labelMainTicketYourReference;
        private Button buttonMainTicketClear;
        private ComboBox comboBoxMainTicketYourReference;
        private Label labelMainTicketDate;
        private Button buttonMainTicketSaveNew;
        private DateTimePicker dateTimePickerMainTicketDate;
        private ComboBox comboBoxMainTicketTitle;
        private Label labelTicketCustomerNumber;
        private Label labelTicketCustomerName;
        private TextBox textBoxMainTicketNumber;
        private ComboBox comboBoxTicketCustomerNumber;
        private Label labelTicketOrganisationNumber;
        private ComboBox comboBoxTicketOrganisationNumber;
        private ComboBox comboBoxTicketCustomerName;
        private GroupBox groupBoxTicketSearch;
        private Button buttonTicketSearch;
        private Label labelTicketSearchDate;
        private DateTimePicker dateTimePickerTicketSearchTo;
        private DateTimePicker dateTimePickerTicketSearchFrom;
        private CheckBox checkBoxTicketSearchDate;
        private ListView listViewMainTicket;
        private ColumnHeader columnHeaderMainTicketDate;
        private ColumnHeader columnHeaderMainTicketNumber;
        private ColumnHeader columnHeaderMainTicketCustomer;
        private ColumnHeader columnHeaderMainTicketTitle;
        private ComboBox comboBoxTicketYourReference;
        private DateTimePicker dateTimePickerMainTicketFinalised;
        private CheckBox checkBoxMainTicketFinalised;
        private ColumnHeader columnHeaderMainTicketFinalised;
        private ColumnHeader columnHeaderNoteNumber;
        private TextBox textBoxTicketNoteNumber;
        private Label labelNoteNumber;
        private Button buttonOrderAgreementBills;
        private Button buttonBillDelete;
        private System.Windows.Forms.TabPage tabPageTemplateFee;
        private ListView listViewTemplateFee;
        private ColumnHeader columnHeader58;
        private ColumnHeader columnHeader59;
        private ColumnHeader columnHeader61;
        private TextBox textBoxTemplateFeePrice;
        private Label labelTemplateFeePrice;
        private ComboBox comboBoxTemplateFeeCurrency;
        private Label labelTemplateFeeCurrency;
        private TextBox textBoxTemplateFeeDescription;
        private Label labelTemplateFeeDescription;
        private Label labelTemplateFeeName;
        private TextBox textBoxTemplateFeeName;
        private TextBox textBoxTemplateFeeNumber;
        private Label labelTemplateFeeNumber;
        private ListView listViewCreditBill;
        private ColumnHeader columnHeader21;
        private ColumnHeader columnHeader23;
        private ColumnHeader columnHeader53;
        private ColumnHeader columnHeader54;
        private ColumnHeader columnHeader55;
        private Button buttonTemplateFeeClear;
        private Button buttonTemplateFeeDelete;
        private Button buttonTemplateFeeSaveChanges;
        private Button buttonTemplateFeeSaveNew;
        private System.Windows.Forms.TabPage tabPageOrderFee;
        private GroupBox groupBoxOrderFeeSearch;
        private CheckBox checkBoxOrderFeeSearchFee;
        private CheckBox checkBoxOrderFeeSearchCustomer;
        private CheckBox checkBoxOrderFeeSearchDate;
        private DateTimePicker dateTimePickerOrderFeeDateFrom;
        private Button buttonOrderFeeSearch;
        private Label labelOrderFeeDateTo;
        private DateTimePicker dateTimePickerOrderFeeDateTo;
        private GroupBox groupBoxOrderFeeFollowUp;
        private DateTimePicker dateTimePickerOrderFeeBillDate;
        private Label labelOrderFeeBillDate;
        private CheckBox checkBoxOrderFeeTerminated;
        private CheckBox checkBoxOrderFeeBilled;
        private ListView listViewOrderFee;
        private ColumnHeader columnHeader60;
        private ColumnHeader columnHeader63;
        private ColumnHeader columnHeader64;
        private ColumnHeader columnHeader65;
        private ColumnHeader columnHeader66;
        private ColumnHeader columnHeader67;
        private ColumnHeader columnHeader69;
        private Button buttonOrderFeeClear;
        private GroupBox groupBoxOrderFeeOrder;
        private TextBox textBoxOrderFeeOrderNumber;
        private DateTimePicker dateTimePickerOrderFeeOrderDate;
        private Label labelOrderFeeOrderNumber;
        private Label labelOrderFeeOrderDate;
        private Button buttonOrderFeeDelete;
        private Button buttonOrderFeeSaveChanges;
        private Button buttonOrderFeeSaveNew;
        private GroupBox groupBoxOrderFee;
        private TextBox textBoxOrderFeeCurrency;
        private Label labelOrderFeeCurrency;
        private TextBox textBoxOrderFeeOther;
        private Label labelOrderFeeOther;
        private TextBox textBoxOrderFeeDescription;
        private Label labelOrderFeeDescription;
        private TextBox textBoxOrderFeePrice;
        private Label labelOrderFeePrice;
        private ComboBox comboBoxOrderFeeName;
        private Label labelOrderFeeName;
        private ComboBox comboBoxOrderFeeNumber;
        private Label labelOrderFeeNumber;
        private GroupBox groupBoxOrderFeeCustomer;
        private Label labelOrderFeeCustomerNumber;
        private Label labelOrderFeeCustomerName;
        private ComboBox comboBoxOrderFeeCustomerNumber;
        private Label labelOrderFeeOrganisationNumber;
        private ComboBox comboBoxOrderFeeOrganisationNumber;
        private ComboBox comboBoxOrderFeeCustomerName;
        private ComboBox comboBoxCustomerFee;
        private CheckBox checkBoxCustomerFee;
        private System.Windows.Forms.TabPage tabPageBillRemind;
        private GroupBox groupBoxBillRemind1;
        private ListView listViewBillRemind;
        private ColumnHeader columnHeader70;
        private ColumnHeader columnHeader71;
        private ColumnHeader columnHeader73;
        private ColumnHeader columnHeader74;
        private ColumnHeader columnHeader75;
        private ColumnHeader columnHeader76;
        private ColumnHeader columnHeader77;
        private GroupBox groupBoxBillRemindSearch;
        private CheckBox checkBoxBillRemindSearchNotPaid;
        private CheckBox checkBoxBillRemindSearchPaid;
        private CheckBox checkBoxBillRemindSearchDate;
        private DateTimePicker dateTimePickerBillRemindDateFrom;
        private Label labelBillRemindSearchDate;
        private DateTimePicker dateTimePickerBillRemindDateTo;
        private Button buttonBillRemindCustomer;
        private Button buttonBillRemindBill;
        private Button buttonBillRemindClear;
        private Button buttonBillRemindDelete;
        private Button buttonBillRemindSaveChanges;
        private DateTimePicker dateTimePickerBillRemindDate;
        private TextBox textBoxBillRemindBillDate;
        private TextBox textBoxBillRemindCustomerNumber;
        private TextBox textBoxBillRemindCustomerName;
        private TextBox textBoxBillRemindBillNumber;
        private TextBox textBoxBillRemindNumber;
        private Label labelBillRemindDate;
        private Label labelBillRemindBillDate;
        private Label labelBillRemindCustomerName;
        private Label labelBillRemindCustomerNumber;
        private Label labelBillRemindBillNumber;
        private Label labelBillRemindNumber;
        private Button buttonBillRemindSearch;
        private CheckBox checkBoxBillCollect;
        private Label labelBillDate;
        private CheckBox checkBoxBillRemindBilled;
        private DateTimePicker dateTimePickerBillRemindDueDate;
        private Label labelBillRemindDueDate;
        private Button buttonBillRemind;
        private CheckBox checkBoxBillRemindCollect;
        private CheckBox checkBoxBillRemindPaid;
        private ColumnHeader columnHeader78;
        private ColumnHeader columnHeader79;
        private CheckBox checkBoxBillSearchCollect;
        private CheckBox checkBoxBillSearchNotTerminated;
        private CheckBox checkBoxBillSearchTerminated;
        private CheckBox checkBoxBillRemindTerminated;
        private CheckBox checkBoxBillRemindSearchNotBilled;
        private CheckBox checkBoxBillRemindSearchBilled;
        private CheckBox checkBoxBillRemindSearchNotTerminated;
        private CheckBox checkBoxBillRemindSearchTerminated;
        private GroupBox groupBoxCreditBill;
        private TextBox textBoxCreditBillTotalPriceIncl;
        private TextBox textBoxCreditBillTotalPriceExcl;
        private Label labelCreditBillVat;
        private Label labelCreditBillTotalPriceIncl;
        private Label labelCreditBillTotalPriceExcl;
        private TextBox textBoxCreditBillCustomerNumber;
        private TextBox textBoxCreditBillCustomerName;
        private TextBox textBoxCreditBillNumber;
        private Label labelCreditBillCustomerNumber;
        private Label labelCreditBillCustomerName;
        private Label labelCreditBillNumber;
        private TextBox textBoxCreditBillVat;
        private Button buttonCreditBillCustomer;
        private Button buttonCreditBillDelete;
        private Button buttonCreditBillClear;
        private Button buttonCreditBillSaveChanges;
        private DateTimePicker dateTimePickerCreditBillDate;
        private Label labelCreditBillDate;
        private CheckBox checkBoxCreditBillBilled;
        private ListView listViewCreditBillPosts;
        private ColumnHeader columnHeader57;
        private ColumnHeader columnHeader80;
        private ColumnHeader columnHeader81;
        private ColumnHeader columnHeader82;
        private ColumnHeader columnHeader83;
        private ColumnHeader columnHeader84;
        private CheckBox checkBoxCreditBillTerminated;
        private GroupBox groupBoxCreditBillSearch;
        private Button buttonCreditBillSearch;
        private DateTimePicker dateTimePickerCreditBillDateTo;
        private Label labelCreditBillSearchDate;
        private DateTimePicker dateTimePickerCreditBillDateFrom;
        private CheckBox checkBoxCreditBillSearchDate;
        private Button buttonCreditBill;
        private ColumnHeader columnHeader56;
        private ColumnHeader columnHeader86;
        private ColumnHeader columnHeader87;
        private Label labelBillCreditPrice;
        private TextBox textBoxBillTotalPriceCredit;
        private CheckBox checkBoxCustomerInactive;
        private CheckBox checkBoxCustomerSearchInactive;
        private TextBox textBoxBillCurrency;
        private Label labelBillCurrency;
        private Label labelBillRound;
        private TextBox textBoxBillRound;
        private Label labelPaymentCurrency;
        private ComboBox comboBoxPaymentCurrency;
        private ToolStripMenuItem toolStripMenuItemAccounting;
        private ToolStripMenuItem ToolStripMenuItemVerification;
        private ToolStripSeparator toolStripSeparator6;
        private TextBox textBoxTemplateAgreementMonthlyPrice5;
        private TextBox textBoxTemplateAgreementMonthlyPrice4;
        private TextBox textBoxTemplateAgreementMonthlyPrice3;
        private TextBox textBoxTemplateAgreementMonthlyPrice2;
        private TextBox textBoxTemplateAgreementMonthlyPrice1;
        private Label labelTemplateAgreementAnnualPrice;
        private Label labelTemplateAgreementMonthlyPrice;
        private TextBox textBoxOrderAgreementMonthlyTotalPrice;
        private TextBox textBoxOrderAgreementMonthlyPrice;
        private Label labelOrderAgreementPerYear;
        private TextBox textBoxCustomerBillName;
        private Label labelCustomerBillName;
        private Label labelOrderAgreementMonths;
        private CheckBox checkBoxOrderAgreementDec;
        private CheckBox checkBoxOrderAgreementNov;
        private CheckBox checkBoxOrderAgreementOct;
        private CheckBox checkBoxOrderAgreementSep;
        private CheckBox checkBoxOrderAgreementAug;
        private CheckBox checkBoxOrderAgreementJul;
        private CheckBox checkBoxOrderAgreementJun;
        private CheckBox checkBoxOrderAgreementMay;
        private CheckBox checkBoxOrderAgreementApr;
        private CheckBox checkBoxOrderAgreementMar;
        private CheckBox checkBoxOrderAgreementFeb;
        private CheckBox checkBoxOrderAgreementJan;
        private ComboBox comboBoxOrderAgreementSupplier;
        private ComboBox comboBoxOrderAgreementCampaign;
        private Label labelOrderAgreementSupplier;
        private TextBox textBoxOrderAgreementReference;
        private Label labelOrderAgreementReference;
        private Label labelOrderAgreementCampaign;
        private CheckBox checkBoxOrderAgreementAllMonths;
        private Label labelOrderServiceReference;
        private Label labelOrderServiceSupplier;
        private Label labelOrderServiceCampaign;
        private ToolStripMenuItem ToolStripMenuItemPerformMaintenance;
        private ToolStripMenuItem ToolStripMenuItemAccounts;
        private ToolStripSeparator toolStripSeparator7;
        private CheckBox checkBoxBillAccounted;
        private CheckBox checkBoxCreditBillAccounted;
        private CheckBox checkBoxPaymentAccounted;
        private ToolStripMenuItem ToolStripMenuItemVerificationList;
        private ToolStripMenuItem ToolStripMenuItemExport;
        private Label labelTemplateAgreementPeriodPrice;
        private TextBox textBoxTemplateAgreementPeriodPrice5;
        private TextBox textBoxTemplateAgreementPeriodPrice4;
        private TextBox textBoxTemplateAgreementPeriodPrice3;
        private TextBox textBoxTemplateAgreementPeriodPrice2;
        private TextBox textBoxTemplateAgreementPeriodPrice1;
        private TabControl tabControlPayment;
        private System.Windows.Forms.TabPage tabPagePaymentIn;
        private System.Windows.Forms.TabPage tabPagePaymentImport;
        private Button buttonPaymentOcr;
        private Button buttonMainTicketSaveChanges;
        private ListView listViewImport;
        private GroupBox groupBoxImportSearch;
        private Button buttonImportSearch;
        private DateTimePicker dateTimePickerImportTo;
        private Label labelImportSearchDate;
        private DateTimePicker dateTimePickerImportFrom;
        private CheckBox checkBoxImportSearchDate;
        private CheckBox checkBoxBillLast;
        private ComboBox comboBoxCustomerBillFee;
        private CheckBox checkBoxCustomerBillFee;
        private CheckBox checkBoxTemplateFeeBill;
        private CheckBox checkBoxOrderFeeBill;
        private ColumnHeader columnHeaderTemplateAgreement4;
        private TextBox textBoxTemplateFeeVat;
        private Label labelTemplateFeeVatPercent;
        private ComboBox comboBoxTemplateFeeVat;
        private Label labelTemplateFeeVat;
        private TextBox textBoxOrderFeeVat;
        private Label labelOrderFeeVat;
        private ListView listViewBillRemindFee;
        private ColumnHeader columnHeader88;
        private ColumnHeader columnHeader89;
        private ColumnHeader columnHeader90;
        private ColumnHeader columnHeader93;
        private ListView listViewBillRemindOther;
        private ColumnHeader columnHeader91;
        private ColumnHeader columnHeader92;
        private GroupBox groupBoxBillRemind2;
        private CheckBox checkBoxBillRemindTerminated2;
        private CheckBox checkBoxBillRemindPaid2;
        private TextBox textBoxBillLatestRemind;
        private Label labelBillLatestRemind;
        private Label labelBillTotalPriceFinal;
        private TextBox textBoxBillTotalPriceFinal;
        private TextBox textBoxBillTotalPriceFee;
        private Label labelBillTotalPriceFee;
        private TextBox textBoxBillRemindCount;
        private Label labelBillRemindCount;
        private DateTimePicker dateTimePickerBillDueDate;
        private Button buttonOrderAgreementAdvancedSearch;
        private ToolStripMenuItem toolStripMenuItemDatabase;
        private ToolStripMenuItem toolStripMenuItemAgreement;
        private ToolStripMenuItem toolStripMenuItemAgreementList;
        private Button button1;
        private Button buttonBillDivide;
        private Button buttonBillComment;
        private Button buttonBillRemindComment;
        private Button buttonCreditBillComment;
        private Button buttonPaymentComment;
        private ComboBox comboBoxCustomerLateFee;
        private CheckBox checkBoxCustomerLateFee;
        private Label labelCustomerInterest;
        private ComboBox comboBoxCustomerInterest;
        private CheckBox checkBoxTemplateFeeInterest;
        private CheckBox checkBoxOrderFeeInterest;
        private TextBox textBoxBillInterest;
        private Label labelBillInterest;
        private Button buttonBillMerge;
        private ToolStripMenuItem ToolStripMenuItemCustomerTransaction;
        private Button buttonOrderServiceSearchCustomer;
        private Button buttonOrderAgreementSearchCustomer;
        private Button buttonOrderFeeSearchCustomer;
        private Button buttonTicketSearchCustomer;
        private Button buttonCustomerSearchCustomer;
        private DateTimePicker dateTimePickerOrderAgreementBillStartDate;
        private Label labelOrderAgreementBillStartDate;
        private ToolStripMenuItem toolStripMenuItemServer;
        private ColumnHeader columnHeader94;
        private Button buttonOrderAgreementBillDateChange;
        private Button buttonOrderAgreementDateChange;
        private Button buttonChangePost;
        private ColumnHeader columnHeader52;
        private ToolStripMenuItem toolStripMenuItemHelp;
        private ToolStripMenuItem toolStripMenuItemAbout;
        private Button buttonOrderServiceTemplateSearch;
        private Button buttonOrderAgreementSearchTemplate;
        private Button buttonOrderFeeSearchTemplate;
        private Button buttonTemplateServiceSearch;
        private Button buttonTemplateAgreementSearch;
        private Button buttonTemplateFeeSearch;
        private ToolStripMenuItem ToolStripMenuItemOcr;
        private ContextMenuStrip contextMenuStripListView;
        private ToolStripMenuItem ToolStripMenuItemClear;
        private ToolStripMenuItem ToolStripMenuItemListViewExport;
        private SaveFileDialog saveFileDialog;
        private Button buttonCustomerBillCreate;
        private Button buttonCustomerWeb;
        private ToolStripMenuItem ToolStripMenuItemServerSelect;
        private ToolStripMenuItem ToolStripMenuItemServerOpen;
        private ToolStripMenuItem ToolStripMenuItemCampaign;
        private ToolStripMenuItem ToolStripMenuItemSupplier;
        private ToolStripMenuItem ToolStripMenuItemAdvanced;
        private ToolStripMenuItem ToolStripMenuItemDatabaseEdit;
        private ToolStripMenuItem ToolStripMenuItemDatabaseRowInfo;
        private ToolStripMenuItem ToolStripMenuItemList;
        private Button buttonOrderFeeBill;
        private ToolStripMenuItem ToolStripMenuItemCustomerGroup;
        private System.Windows.Forms.TabPage tabPageCustomerGroup;
        private GroupBox groupBoxCustomerGroupsOther;
        private TextBox textBoxCustomerGroups;
        private GroupBox groupBoxCustomerGroups;
        private ListView listViewCustomerGroups;
        private Button buttonCustomerGroupAdd;
        private ColumnHeader columnHeader97;
        private SplitContainer splitContainer3;
        private SplitContainer splitContainer4;
        private SplitContainer splitContainer5;
        private Label labelBillRemindOther;
        private Label labelBillRemindFee;
        private SplitContainer splitContainer6;
        private SplitContainer splitContainer7;
        private SplitContainer splitContainer9;
        private SplitContainer splitContainer8;
        private System.Windows.Forms.TabPage tabPageDocument;
        private Label labelCustomerCampaign;
        private ComboBox comboBoxCustomerCampaign;
        private System.Windows.Forms.TabPage tabPageCustomerOther;
        private CheckBox checkBoxCustomerIgnore;
        private ToolStripMenuItem ToolStripMenuItemShow;
        private SplitContainer splitContainer10;
        private Label labelPaymentBillSearchResults;
        private TabControl tabControlDocument;
        private System.Windows.Forms.TabPage tabPageCancelConfirm;
        private System.Windows.Forms.TabPage tabPageCustomerDocument;
        private GroupBox groupBoxCancelConfirm;
        private GroupBox groupBoxCancelConfirmCustomer;
        private Button buttonCancelConfirmSearchCustomer;
        private Label label1;
        private ComboBox comboBoxCancelConfirmYourReference;
        private Label labelCancelConfirmCustomerNumber;
        private Label labelCancelConfirmCustomerName;
        private ComboBox comboBoxCancelConfirmCustomerNumber;
        private Label labelCancelConfirmOrganisationNumber;
        private ComboBox comboBoxCancelConfirmOrganisationNumber;
        private ComboBox comboBoxCancelConfirmCustomerName;
        private Button buttonCancelConfirmClear;
        private Button buttonCancelConfirmDelete;
        private Button buttonCancelConfirmSaveChanges;
        private Button buttonCancelConfirmSaveNew;
        private SplitContainer splitContainer11;
        private ListView listViewCancelConfirmAgreement;
        private ColumnHeader columnHeader98;
        private ColumnHeader columnHeader100;
        private ColumnHeader columnHeader101;
        private ColumnHeader columnHeader99;
        private ColumnHeader columnHeader102;
        private Label labelCancelConfirmAgreement;
        private Button buttonCancelConfirmComment;
        private Button buttonCancelConfirmAgreement;
        private TextBox textBoxCancelConfirmDescription;
        private Label labelCancelConfirmDescription;
        private DateTimePicker dateTimePickerCancelConfirm;
        private Label labelCancelConfirmDate;
        private ListView listViewCancelConfirm;
        private ColumnHeader columnHeader103;
        private ColumnHeader columnHeader104;
        private ColumnHeader columnHeader105;
        private ColumnHeader columnHeader106;
        private GroupBox groupBoxCancelConfirmSearch;
        private CheckBox checkBoxCancelConfirmSearchDate;
        private DateTimePicker dateTimePickerCancelConfirmSearchDateFrom;
        private Button buttonCancelConfirmSearch;
        private Label labelCancelConfirmSearchDate;
        private DateTimePicker dateTimePickerCancelConfirmSearchDateTo;
        private CheckBox checkBoxCancelConfirm;
        private Label labelCancelConfirmOurReference;
        private ComboBox comboBoxCancelConfirmOurReference;
        private CheckBox checkBoxBillRemindAccounted;
        private Label labelBillOrganisationNumber;
        private TextBox textBoxBillOrganisationNumber;
        private Label labelBillRemindOrganisationNumber;
        private TextBox textBoxBillRemindOrganisationNumber;
        private Label labelCreditBillOrganisationNumber;
        private TextBox textBoxCreditBillOrganisationNumber;
        private Button buttonOrderAgreementInfo;
        private Button buttonOrderAgreementNote;
        private Button buttonOrderFeeNote;
        private Button buttonBillNote;
        private Button buttonBillRemindNote;
        private Button buttonCreditBillNote;
        private Button buttonCustomerNote;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem ToolStripMenuItemTableNote;
        private ToolStripMenuItem ToolStripMenuItemTableNoteFollowUp;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripMenuItem ToolStripMenuItemLog;
        private TextBox textBoxCancelConfirmNumber;
        private Label labelCancelConfirmNumber;
        private ComboBox comboBoxCancelConfirmCurrency;
        private Label labelCancelConfirmCurrency;
        private CheckBox checkBoxCancelConfirmTerminated;
        private ToolStripMenuItem ToolStripMenuItemStatistics;
        private ToolStripMenuItem ToolStripMenuItemStatisticsSQL;
        private SplitContainer splitContainer12;
        private TextBox textBoxDocumentDescription;
        private Label labelDocumentDescription;
        private GroupBox groupBoxDocumentSearch;
        private CheckBox checkBoxDocumentSearchDate;
        private DateTimePicker dateTimePickerDocumentSearchFrom;
        private Button buttonDocumentSearch;
        private Label labelDocumentSearchDateTo;
        private DateTimePicker dateTimePickerDocumentSearchTo;
        private ListView listViewDocument;
        private ColumnHeader columnHeader112;
        private ColumnHeader columnHeader113;
        private ColumnHeader columnHeader114;
        private ColumnHeader columnHeader115;
        private Button buttonDocumentComment;
        private Button buttonDocumentClear;
        private Button buttonDocumentDelete;
        private Button buttonDocumentSaveChanges;
        private Button buttonDocumentSaveNew;
        private GroupBox groupBoxDocumentCustomer;
        private Button buttonDocumentSearchCustomer;
        private Label labelDocumentYourReference;
        private ComboBox comboBoxDocumentYourReference;
        private Label labelDocumentCustomerNumber;
        private Label labelDocumentCustomerName;
        private ComboBox comboBoxDocumentCustomerNumber;
        private Label labelDocumentOrganisationNumber;
        private ComboBox comboBoxDocumentOrganisationNumber;
        private ComboBox comboBoxDocumentCustomerName;
        private GroupBox groupBoxDocument;
        private TextBox textBoxDocumentNumber;
        private Label labelDocumentNumber;
        private CheckBox checkBoxDocumentTerminated;
        private Label labelDocumentOurReference;
        private ComboBox comboBoxDocumentOurReference;
        private CheckBox checkBoxDocumentFinalised;
        private DateTimePicker dateTimePickerDocument;
        private Label labelDocumentDate;
        private TextBox textBoxDocumentTitle;
        private Label labelDocumentTitle;
        private System.Windows.Forms.TabPage tabPageAgreementDocument;
        private Button buttonAgreementComment;
        private Button buttonAgreement;
        private Button buttonAgreementClear;
        private Button buttonAgreementDelete;
        private Button buttonAgreementSaveChanges;
        private Button buttonAgreementSaveNew;
        private GroupBox groupBoxAgreementCustomer;
        private Button buttonAgreementSearchCustomer;
        private Label labelAgreementYourReference;
        private ComboBox comboBoxAgreementYourReference;
        private Label labelAgreementCustomerNumber;
        private Label labelAgreementCustomerName;
        private ComboBox comboBoxAgreementCustomerNumber;
        private Label labelAgreementOrganisationNumber;
        private ComboBox comboBoxAgreementOrganisationNumber;
        private ComboBox comboBoxAgreementCustomerName;
        private GroupBox groupBoxAgreement;
        private TextBox textBoxAgreementNumber;
        private Label labelAgreementNumber;
        private Label labelAgreementOurReference;
        private ComboBox comboBoxAgreementOurReference;
        private CheckBox checkBoxAgreementFinalised;
        private TextBox textBoxAgreementTitle;
        private Label labelAgreementTitle;
        private DateTimePicker dateTimePickerAgreement;
        private Label labelAgreementDate;
        private SplitContainer splitContainer13;
        private Label labelCancelConfirmTitle;
        private TextBox textBoxCancelConfirmTitle;
        private ComboBox comboBoxDocumentCurrency;
        private Label labelDocumentCurrency;
        private SplitContainer splitContainer14;
        private SplitContainer splitContainer15;
        private TextBox textBoxAgreementDescription;
        private Label labelAgreementDescription;
        private Label labelAgreementPost;
        private ListView listViewAgreementDocumentPost;
        private ColumnHeader columnHeader107;
        private ColumnHeader columnHeader108;
        private ColumnHeader columnHeader109;
        private ColumnHeader columnHeader110;
        private ColumnHeader columnHeader111;
        private GroupBox groupBoxAgreementDocumentSearch;
        private CheckBox checkBoxAgreementDocumentSearchDate;
        private DateTimePicker dateTimePickerAgreementDocumentSearchFrom;
        private Button buttonAgreementDocumentSearch;
        private Label labelAgreementDocumentSearchDate;
        private DateTimePicker dateTimePickerAgreementDocumentSearchTo;
        private ListView listViewAgreementDocument;
        private ColumnHeader columnHeader116;
        private ColumnHeader columnHeader117;
        private ColumnHeader columnHeader118;
        private ColumnHeader columnHeader119;
        private ComboBox comboBoxAgreementCurrency;
        private Label labelAgreementCurrency;
        private CheckBox checkBoxAgreementTerminated;
        private Button buttonOrderServiceAdvancedSearch;
        private Button buttonOrderFeeAdvancedSearch;
        private Button buttonBillAdvancedSearch;
        private Button buttonBillRemindAdvancedSearch;
        private Button buttonCreditBillAdvancedSearch;
        private Button buttonDocumentAdvancedSearch;
        private Button buttonAgreementAdvancedSearch;
        private Button buttonCancelConfirmAdvancedSearch;
        private ComboBox comboBoxSearch;
        private Button buttonSearch;
        private ToolStripMenuItem ToolStripMenuItemMassUpdate;
        private CheckBox checkBoxPrintFileIgnore;
        private CheckBox checkBoxPrintIgnore;
        private CheckBox checkBoxBillRemindIgnore;
        private ComboBox comboBoxCustomerSearchGroup;
        private Label labelCustomerSearchGroup;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem ToolStripMenuItemChangePassword;
        private Button buttonDocumentNote;
        private Button buttonAgreementNote;
        private Button buttonCancelConfirmNote;
        private Button buttonPaymentNote;
        private ToolStripMenuItem ToolStripMenuItemAddNote;
        private ToolStripMenuItem ToolStripMenuItemLogText;
        private ToolStripMenuItem ToolStripMenuItemLogTransaction;
        private ToolStripMenuItem ToolStripMenuItemLogError;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem ToolStripMenuItemBackup;
        private ToolStripMenuItem ToolStripMenuItemDatabaseBackup;
        private ToolStripMenuItem ToolStripMenuItemBackupFiles;
        private ToolStripMenuItem ToolStripMenuItemVerificationTemplate;
        private ToolStripMenuItem toolStripMenuItemVerify;
        private ToolStripMenuItem toolStripMenuItemVerificationYear;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread. Any such work that
        /// reaches the payment methods below is sent back to the UI thread by their InvokeRequired
        /// checks before it touches a control.
        /// </summary>
        private BackgroundWorker backgroundWorkerEmail;
        private Button button2;
        private ToolStripMenuItem ToolStripMenuItemEmail;
        private ToolStripMenuItem ToolStripMenuItemMainEmail;
        private ToolStripMenuItem ToolStripMenuItemEmailShow;
        private ToolStripMenuItem ToolStripMenuItemEmailSend;
        /// <summary>
        /// A System.Windows.Forms.Timer raises Tick on the UI thread, so Tick handlers may use
        /// controls directly, unlike BackgroundWorker DoWork handlers; a long handler blocks the
        /// window while it runs.
        /// </summary>
        private System.Windows.Forms.Timer timerEmail;
        private ColumnHeader columnHeader120;
        private ColumnHeader columnHeader121;
        private ColumnHeader columnHeader122;
        private ToolStripMenuItem toolStripMenuItemCurrent;
        private ToolStripMenuItem ToolStripMenuItemHistory;
        private ColumnHeader columnHeader33;
        private ColumnHeader columnHeader34;
        private ColumnHeader columnHeader35;
        private ColumnHeader columnHeader36;
        private Button buttonPaymentInfo;
        /// <summary>
        /// Running progress log for the payment file stages. Each += builds a new string from the
        /// whole current text and sets it again, so the work per append grows with the length of
        /// the log. The stages never clear it, so their output piles up across runs.
        /// </summary>
        private TextBox textBoxPaymentOcr2;
        private Label labelPaymentOcr2;
        private ToolStripMenuItem ToolStripMenuItemDocument;
        private Button buttonPaymentAdvancedSearch;
        private DateTimePicker dateTimePickerMainTicketFollowUp;
        private CheckBox checkBoxMainTicketFollowUp;
        private ComboBox comboBoxMainTicketOurReference;
        private Label labelMainTicketOurReference;
        private ColumnHeader columnHeader62;
        private ColumnHeader columnHeader68;
        private ColumnHeader columnHeader72;
        private ColumnHeader columnHeader37;
        private ColumnHeader columnHeader38;
        private ColumnHeader columnHeader39;
        private ColumnHeader columnHeader95;
        private ColumnHeader columnHeader96;
        private ColumnHeader columnHeader123;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripMenuItem toolStripMenuItemTheme;
        private ToolStripMenuItem ToolStripMenuItemThemeWindows;
        private ToolStripMenuItem ToolStripMenuItemThemeText;
        private ToolStripMenuItem ToolStripMenuItemThemeTextNormal;
        private ToolStripMenuItem ToolStripMenuItemThemeTextLarger;
        private ToolStripMenuItem ToolStripMenuItemThemeTextLargest;
        private Button buttonTicketSearchAdvanced;
        private Button buttonTicketSearchMine;
        private Button buttonBillCredit;
        private ToolStripMenuItem toolStripMenuItemNumberOfRows;
        private ToolStripMenuItem ToolStripMenuItemSum;
        private ToolStripMenuItem ToolStripMenuItemStatisticsDocuments;
        private ToolStripMenuItem toolStripMenuItemShortHistory;
        private ToolStripMenuItem ToolStripMenuItemCurrentFiles;
        /// <summary>
        /// Second UI-thread timer. Because Tick runs on the UI thread, it cannot fire while a
        /// payment stage is running there, since that stage holds the UI thread until it returns.
        /// </summary>
        private System.Windows.Forms.Timer timerUserLoggedIn;
        private ToolStripMenuItem ToolStripMenuItemLoggedInUsers;
        private BackgroundWorker backgroundWorkerUserLoggedIn;
        private CheckBox checkBoxOrderAgreementKeepBilling;
        private ColumnHeader columnHeader85;
        private ToolStripMenuItem toolStripMenuItemCreditBill;
        /// <summary>
        /// Two separate ToolTip components, this one and toolTipListView; each keeps its own
        /// control-to-text table, so text set through one is not shown by the other.
        /// </summary>
        private ToolTip toolTip;
        private ToolStripMenuItem toolStripMenuItemShowToolTipListView;
        private ToolStripComboBox toolStripComboBoxShowToolTipListView;
        private ToolStripMenuItem toolStripMenuItemPrintDocuments;
        private ToolStripMenuItem ToolStripMenuItemPrintCurrent;
        private CheckBox checkBoxPaymentImported;
        private CheckBox checkBoxPaymentDoNotAccount;
        private Button buttonBillCopyPost;
        private Button buttonBillPostMove;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripMenuItem ToolStripMenuItemRegister;
        private Button buttonCustomerTicketNew;
        private Button buttonOrderAgreementOffer;
        private System.Windows.Forms.TabPage tabPageOffer;
        private Button buttonOfferNote;
        private Button buttonOfferComment;
        private Button buttonOfferClear;
        private Button buttonOfferDelete;
        private Button buttonOfferSaveChanges;
        private Button buttonOfferSaveNew;
        private GroupBox groupBoxOfferInformation;
        private ComboBox comboBoxOfferCurrency;
        private Label labelOfferCurrency;
        private TextBox textBoxOfferTitle;
        private Label labelOfferTitle;
        private TextBox textBoxOfferNumber;
        private Label labelOfferNumber;
        private CheckBox checkBoxOfferTerminated;
        private Label labelOfferOurReference;
        private ComboBox comboBoxOfferOurReference;
        private CheckBox checkBoxOfferFinalised;
        private DateTimePicker dateTimePickerOfferDate;
        private Label labelOfferDate;
        private GroupBox groupBoxOfferCustomer;
        private Button buttonOfferSearchCustomer;
        private Label labelOfferYourReference;
        private ComboBox comboBoxOfferYourReference;
        private Label labelOfferCustomerNumber;
        private Label labelOfferCustomerName;
        private ComboBox comboBoxOfferCustomerNumber;
        private Label labelOfferOrganisationNumber;
        private ComboBox comboBoxOfferOrganisationNumber;
        private ComboBox comboBoxOfferCustomerName;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private TextBox textBoxOfferText;
        private Label labelOfferText;
        private Label labelOfferPosts;
        private ListView listViewOfferPosts;
        private ColumnHeader columnHeader124;
        private ColumnHeader columnHeader127;
        private ColumnHeader columnHeader125;
        private ColumnHeader columnHeader126;
        private ColumnHeader columnHeader128;
        private GroupBox groupBoxOfferSearch;
        private Button buttonOfferSearchAdvanced;
        private CheckBox checkBoxOfferSearchDate;
        private DateTimePicker dateTimePickerOfferSearchDateFrom;
        private Button buttonOfferSearch;
        private Label labelOfferSearch;
        private DateTimePicker dateTimePickerOfferSearchDateTo;
        private ListView listViewOffer;
        private ColumnHeader columnHeader129;
        private ColumnHeader columnHeader130;
        private ColumnHeader columnHeader131;
        private ColumnHeader columnHeader132;
        private ColumnHeader columnHeader133;
        private ColumnHeader columnHeader134;
        private Button buttonOfferOrder;
        private ColumnHeader columnHeader135;
        private Button buttonOfferBill;
        private DateTimePicker dateTimePickerOfferDueDate;
        private Label labelOfferDueDate;
        private Button buttonTicketReferenceGoTo;
        private Button buttonTicketReferenceChange;
        private TextBox textBoxTicketReferenceType;
        private Label labelTicketReference;
        private ListView listViewTicketFiles;
        private ColumnHeader columnHeader136;
        private TextBox textBoxTicketReferenceNumber;
        private ToolStripMenuItem ToolStripMenuItemBackupToFile;
        private ToolStripMenuItem toolStripMenuItemCurrency;
        private ToolStripMenuItem toolStripMenuItemTables;
        private ToolStripMenuItem toolStripMenuItemTerms;
        private ToolStripMenuItem toolStripMenuItemTitle;
        private ToolStripMenuItem toolStripMenuItemUnit;
        private ToolStripMenuItem toolStripMenuItemDiscount;
        private ToolStripMenuItem toolStripMenuItemTicketTitle;
        private ToolStripMenuItem toolStripMenuItemCountry;
        private ToolStripMenuItem toolStripMenuItemInterest;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem toolStripMenuItemDatabaseSettings;
        private ToolStripMenuItem toolStripMenuItemPrintSetup;
        private ToolStripSeparator toolStripSeparator19;
        private PageSetupDialog pageSetupDialog;
        private ColumnHeader columnHeader137;
        private ColumnHeader columnHeader138;
        private ColumnHeader columnHeader139;
        private ColumnHeader columnHeader140;
        private ColumnHeader columnHeader141;
        private ColumnHeader columnHeader142;
        private Button buttonCustomerTemplate;
        private Button buttonAgreementTemplate;
        private Button buttonCancelConfirmTemplate;
        private ToolStripMenuItem toolStripMenuItemDocumentTemplate;
        private ToolStripMenuItem toolStripMenuItemThemeDate;
        private ToolStripMenuItem ToolStripMenuItemThemeDateShort;
        private ToolStripMenuItem ToolStripMenuItemThemeDateLong;
        private Button buttonCustomerTemplate2;
        private Button buttonCustomerDocument;
        private ToolStripMenuItem toolStripMenuItemCustomerTemplate;
        private Button buttonOrderServiceCopy;
        private Button buttonOrderAgreementCopy;
        private Button buttonBillOCR;
        private Label labelCustomerDeliveryTerms;
        private ComboBox comboBoxCustomerDeliveryTerms;
        private ComboBox comboBoxTemplateServiceAccountVat;
        private Label labelTemplateServiceAccountVat;
        private ComboBox comboBoxTemplateServiceAccountPrice;
        private Label labelTemplateServiceAccountPrice;
        private ComboBox comboBoxTemplateAgreementAccountVat;
        private Label labelTemplateAgreementAccountVat;
        private ComboBox comboBoxTemplateAgreementAccountPrice;
        private Label labelTemplateAgreementAccountPrice;
        private ComboBox comboBoxTemplateFeeAccountVat;
        private Label labelTemplateFeeAccountVat;
        private ComboBox comboBoxTemplateFeeAccountPrice;
        private Label labelTemplateFeeAccountPrice;
        private Label labelOfferDeliveryTerms;
        private ComboBox comboBoxOfferDeliveryTerms;
        private Label labelOfferTerms;
        private ComboBox comboBoxOfferTerms;
        private Label labelBillDeliveryTerms;
        private ComboBox comboBoxBillDeliveryTerms;
        private Label labelBillTerms;
        private ComboBox comboBoxBillTerms;
        private ToolStripMenuItem toolStripMenuItemTermDelivery;
        private Label labelOfferDelivery;
        private ComboBox comboBoxOfferDelivery;
        private DateTimePicker dateTimePickerOfferDeliveryDate;
        private Label labelOfferDeliveryDate;
        private ToolStripMenuItem toolStripMenuItemDeliveryMethod;
        private Button buttonOfferBill2;
        private Button buttonBillOffer;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripMenuItem toolStripMenuItemManual;
        private ToolStripMenuItem toolStripMenuItemVat;
        private ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.TabPage tabPageCustomerOverview;
        private ListView listViewCustomerOverview;
        private ColumnHeader columnHeader143;
        private ColumnHeader columnHeader144;
        private ColumnHeader columnHeader145;
        private ColumnHeader columnHeader146;
        private ColumnHeader columnHeader147;
        private ColumnHeader columnHeader148;
        private ColumnHeader columnHeader149;
        private ColumnHeader columnHeader150;
        private ColumnHeader columnHeader151;
        private ColumnHeader columnHeader152;
        private ColumnHeader columnHeader153;
        private ColumnHeader columnHeader154;
        private Button buttonBillCopy;
        private ColumnHeader columnHeader155;
        private Button buttonBillRemindChangePost;
        private ToolStripStatusLabel toolStripStatusLabelProgressBar;
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripMenuItem toolStripMenuItemEmailSendNow;
        private ToolStripMenuItem toolStripMenuItemImport;
        private ToolStripMenuItem ToolStripMenuItemImportCustomer;
        private ToolStripMenuItem ToolStripMenuItemImportTemplate;
        private ToolStripMenuItem ToolStripMenuItemImportTemplateService;
        private ToolStripMenuItem ToolStripMenuItemImportTemplateAgreement;
        private ToolStripMenuItem ToolStripMenuItemImportTemplateFee;
        private ToolStripSeparator toolStripSeparator21;
        private TextBox textBoxOrderAgreementDaysBeforeBill;
        private Label labelOrderAgreementDaysBeforeBill;
        private Button buttonCreditBillDeletePost;
        private CheckBox checkBoxCreditBillActualLoss;
        private CheckBox checkBoxCreditBillSuspectedLoss;
        private ColumnHeader columnHeader156;
        private ToolStripMenuItem ToolStripMenuItemRegisterNew;
        private ToolStripMenuItem ToolStripMenuRegisterCurrent;
        private System.Windows.Forms.TabPage tabPageStock;
        private SplitContainer splitContainer16;
        private ComboBox comboBoxTemplateServiceSupplier;
        private Label labelTemplateServiceSupplier;
        private ComboBox comboBoxTemplateAgreementSupplier;
        private Label labelTemplateAgreementSupplier;
        private Button buttonStockNote;
        private Button buttonStockComment;
        private GroupBox groupBoxStockTransaction;
        private TextBox textBoxStockTransactionBalance;
        private Label labelStockTransactionBalance;
        private Label labelStockQuantity;
        private ComboBox comboBoxStockSupplier;
        private TextBox textBoxStockQuantity;
        private Label labelStockSupplier;
        private DateTimePicker dateTimePickerStockDate;
        private Label labelStockDate;
        private ComboBox comboBoxStockDescription;
        private Label labelStockDescription;
        private GroupBox groupBoxStockTemplate;
        private Label labelStockValue;
        private TextBox textBoxStockValue;
        private Label labelStockUnit;
        private TextBox textBoxStockUnit;
        private Label labelStockBalance;
        private TextBox textBoxStockBalance;
        private TextBox textBoxStockTemplateName;
        private Label labelStockTemplateNumber;
        private Label labelStockTemplateName;
        private TextBox textBoxStockTemplateNumber;
        private Button buttonStockClear;
        private Button buttonStockDelete;
        private Button buttonStockSaveChanges;
        private Button buttonStockSaveNew;
        private ListView listViewStockTransaction;
        private ColumnHeader columnHeader160;
        private ColumnHeader columnHeader161;
        private ColumnHeader columnHeader162;
        private ColumnHeader columnHeader163;
        private ColumnHeader columnHeader164;
        private ListView listViewStockTemplate;
        private ColumnHeader columnHeader157;
        private ColumnHeader columnHeader158;
        private ColumnHeader columnHeader159;
        private Button buttonStockOrder;
        private Label labelStockCurrency;
        private TextBox textBoxStockCurrency;
        private ToolStripMenuItem toolStripMenuItemStockTransaction;
        private ColumnHeader columnHeader165;
        private Button buttonScript4;
        private Button buttonScript3;
        private Button buttonScript2;
        private Button buttonScript1;
        private ToolStripMenuItem ToolStripMenuItemImportOrder;
        private ToolStripMenuItem ToolStripMenuItemImportOrderService;
        private ToolStripMenuItem ToolStripMenuItemImportOrderAgreement;
        private ToolStripMenuItem ToolStripMenuItemImportOrderFee;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripMenuItem toolStripMenuItemProcessButtons;
        private ColumnHeader columnHeader166;
        private ColumnHeader columnHeader167;
        private ColumnHeader columnHeader168;
        private Button buttonOrderServiceStock;
        private ToolStripMenuItem StripMenuItemOrder;
        private ToolStripMenuItem ToolStripMenuItemOrderAddToCustomer;
        private ToolStripMenuItem ToolStripMenuItemOrderAddToBill;
        private ToolStripMenuItem ToolStripMenuItemOrderAddToBillRemind;
        private Label labelStockLocation;
        private TextBox textBoxStockLocation;
        private Label labelStockWarehouse;
        private TextBox textBoxStockWarehouse;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem ToolStripMenuItemImportAutomatic;
        private ToolStripMenuItem toolStripMenuItemRefresh;
        private ContextMenuStrip contextMenuStripCustomerComboBox;
        private ToolStripMenuItem ToolStripMenuItemCustomerRefresh;
        private ColumnHeader columnHeader169;
        private ColumnHeader columnHeader170;
        private ColumnHeader columnHeader171;
        private ColumnHeader columnHeader172;
        private ColumnHeader columnHeader173;
        private ToolStripMenuItem toolStripMenuItemCustomerList;
        private ToolStripMenuItem toolStripMenuItemTextDocument;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripMenuItem ToolStripMenuItemTextDocumentCreate;
        private ToolStripMenuItem toolStripMenuItemTextDocumentMassCreate;
        private ToolStripMenuItem toolStripMenuItemPrintLabel;
        private ToolStripMenuItem toolStripMenuItemPrintCustomerLabels;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripMenuItem ToolStripMenuItemStoredList;
        private ToolStripMenuItem toolStripMenuItemStoreCurrentList;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripMenuItem toolStripMenuItemCurrentTicket;
        private FolderBrowserDialog folderBrowserDialog;
        private ContextMenuStrip contextMenuStripTicketFile;
        private ToolStripMenuItem ToolStripMenuItemTicketSaveFiles;
        private ColumnHeader columnHeader174;
        private ColumnHeader columnHeader175;
        private System.Windows.Forms.TabPage tabPageCustomerFiles;
        private ListView listViewCustomerFiles;
        private ColumnHeader columnHeader176;
        private ColumnHeader columnHeader177;
        private ColumnHeader columnHeader178;
        private ColumnHeader columnHeader179;
        private ColumnHeader columnHeader180;
        private ColumnHeader columnHeader181;
        private ToolStripMenuItem ToolStripMenuItemTicketDeleteFiles;
        private ContextMenuStrip contextMenuStripCustomerFile;
        private ToolStripMenuItem toolStripMenuItemCustomerFileComment;
        private ToolStripMenuItem toolStripMenuItemCustomerSaveFiles;
        private ToolStripMenuItem ToolStripMenuItemCustomerDeleteFiles;
        private ToolStripMenuItem ToolStripMenuItemTicketFileOpen;
        private ToolStripMenuItem toolStripMenuItemCustomerFileReference;
        private ToolStripMenuItem ToolStripMenuItemCustomerFileOpen;
        private ColumnHeader columnHeader182;
        private ToolStripSeparator toolStripSeparator29;
        private ToolStripSeparator toolStripSeparator30;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripMenuItem toolStripMenuItemFastBackupPerform;
        private ToolStripMenuItem toolStripMenuItemFastBackupRestore;
        private ComboBox comboBoxCustomerCity;
        private ComboBox comboBoxCustomerBillCity;
        /// <summary>
        /// A BindingSource placed between a data source and bound controls such as
        /// dataGridViewCustomer; changing its DataSource rebinds every control attached to it.
        /// </summary>
        private BindingSource bindingSourceCustomer;
        private TabControl tabControlCustomerList;
        private System.Windows.Forms.TabPage tabPageCustomerListSimple;
        private System.Windows.Forms.TabPage tabPageCustomerListAdvanced;
        private DataGridView dataGridViewCustomer;
        private ToolStripMenuItem toolStripMenuItemSale;
        private ToolStripMenuItem toolStripMenuItemSaleColor;
        private ContextMenuStrip contextMenuStripCustomerList;
        private ToolStripMenuItem ToolStripMenuItemCustomerListColor;
        private ToolStripMenuItem ToolStripMenuItemCustomerListMobile;
        private ToolStripMenuItem ToolStripMenuItemCustomerListEmail;
        private ToolStripMenuItem ToolStripMenuItemCustomerListMobileCall;
        private ToolStripMenuItem ToolStripMenuItemCustomerListMobileOpen;
        private ToolStripComboBox toolStripComboBoxColorCode;
        private Button buttonCustomerEmail;
        private ToolStripMenuItem toolStripMenuItemCustomerListNumberOfRows;
        private ToolStripMenuItem toolStripMenuItemCustomerListClear;
        private ToolStripMenuItem toolStripMenuItemColorCodeNone;
        private ToolStripMenuItem toolStripMenuItemCustomerListSettings;
        private ToolStripMenuItem toolStripMenuItemCustomerListSearch;
        private System.Windows.Forms.TabPage tabPageCustomerSale;
        private GroupBox groupBoxCustomerListNote;
        private TextBox textBoxCustomerListNote;
        private GroupBox groupBoxCustomerMobile;
        private Button buttonCustomerMobileSms;
        private Button buttonCustomerMobileOpen;
        private Button buttonCustomerMobileEmail;
        private Button buttonCustomerMobileCall;
        private GroupBox groupBoxCustomerCategory;
        private CheckBox checkBoxCustomerListPriority;
        private CheckBox checkBoxCustomerListReturn;
        private CheckBox checkBoxCustomerListFinalised;
        private CheckBox checkBoxCustomerListIgnore;
        private Label labelCustomerColorCode;
        private ComboBox comboBoxCustomerColorCode;
        private GroupBox groupBoxCustomerDateTime;
        private CheckBox checkBoxCustomerTimeTo;
        private DateTimePicker dateTimePickerCustomerTimeTo;
        private DateTimePicker dateTimePickerCustomerTimeFrom;
        private DateTimePicker dateTimePickerCustomerDateTimeTo;
        private DateTimePicker dateTimePickerCustomerDateTo;
        private CheckBox checkBoxCustomerTimeFrom;
        private CheckBox checkBoxCustomerDateTimeTo;
        private DateTimePicker dateTimePickerCustomerDateTimeFrom;
        private CheckBox checkBoxCustomerDateTimeFrom;
        private DateTimePicker dateTimePickerCustomerDateFrom;
        private Label labelCustomerAssignedReference;
        private ComboBox comboBoxCustomerAssignedReference;
        private ComboBox comboBoxCustomerSearchAssignedReference;
        private Label labelCustomerSearchAssignedReference;
        private Label labelCustomerAssignedReferenceDateTime;
        private ToolStripSeparator toolStripSeparator31;
        private ToolStripMenuItem toolStripMenuItemSalesTools;
        private ToolStripMenuItem ToolStripMenuItemCustomerListSettingsList;
        private ToolStripMenuItem ToolStripMenuItemCustomerListSettingsColors;
        private ToolStripMenuItem toolStripMenuItemListMobileSms;
        private ToolStripSeparator toolStripSeparator32;
        private ToolStripMenuItem toolStripMenuItemErrorReport;
        private ToolStripSeparator toolStripSeparator33;
        private ToolStripMenuItem toolStripMenuItemLanguage;
        private ToolStripMenuItem toolStripMenuItemUpdate;
        private ToolStripSeparator toolStripSeparator34;
        private Label labelPaymentDropFilesHere;
        private ToolStripMenuItem ToolStripMenuItemUppdateNow;
        private ToolStripMenuItem ToolStripMenuItemUpdateRemind;
        private Button buttonCustomerListGroups;
        private Button buttonCustomerListSearchClear;
        private ToolStripMenuItem toolStripMenuItemCustomerGroups;
        private ToolStripMenuItem ToolStripMenuItemCustomerListOpen;
        private TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageMainStart;
        private System.Windows.Forms.TabPage tabPageMainCustomer;
        private TabControl tabControlCustomer;
        private System.Windows.Forms.TabPage tabPageCustomer;
        private System.Windows.Forms.TabPage tabPageCustomerList;
        private Label labelCustomerAddress1;
        private Label labelCustomerName;
        private Label labelCustomerOrganisationNumber;
        private Label labelCustomerNumber;
        private MenuStrip menuStrip;
        private Label labelCustomerAddress2;
        private Label labelCustomerZipCode;
        private Label labelCustomerCountry;
        private Label labelCustomerCity;
        private Label labelCustomerEmail;
        private Label labelCustomerWeb;
        private Label labelCustomerFax;
        private Label labelCustomerPhone;
        private TextBox textBoxCustomerEmail;
        private TextBox textBoxCustomerWeb;
        private TextBox textBoxCustomerFax;
        private TextBox textBoxCustomerPhone;
        private ComboBox comboBoxCustomerCountry;
        private TextBox textBoxCustomerZipCode;
        private TextBox textBoxCustomerAddress2;
        private TextBox textBoxCustomerAddress1;
        private Label labelCustomerPrice;
        private Label labelCustomerTerms;
        private TextBox textBoxCustomerOther;
        private ComboBox comboBoxCustomerPrice;
        private ComboBox comboBoxCustomerTerms;
        private Button buttonCustomerSearch;
        private Button buttonCustomerClear;
        private Button buttonCustomerSaveChanges;
        private Button buttonCustomerSaveNew;
        private ListView listViewCustomerList;
        private ColumnHeader columnHeader1;
        private Button buttonCustomerListClear;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        /// <summary>
        /// Array fields such as this one are null until allocated, so code reading Length or
        /// indexing must allocate them or test for null first.
        /// </summary>
        private string[] commandLine;
        private string strDefaultCountry;
        private string currentTemplateService;
        private string currentTemplateAgreement;
        private string currentCreditBill;
        private string currentYourReference;
        private string currentTicket;
        private string currentTicketFilePath;
        private string currentPaymentBill;
        private string currentMainTicket;
        private string currentNote;
        private string currentTemplateFee;
        private string currentOrderFee;
        private string currentBillRemind;
        private string currentCancelConfirm;
        private string currentDocument;
        private string currentAgreement;
        private string currentOffer;
        private string currentStockTemplateService;
        /// <summary>
        /// Read by PaymentHasNotBeenImported: when this is false, that method skips both the file
        /// read and the database lookup and returns true. The backup stage then deletes the client
        /// file, and the move stage moves the file instead of deleting it.
        /// </summary>
        private bool serverConnectionOK;
        private string currentCompany;
        private Color colorBackSavedText;
        private Color colorBackChangedText;
        private Color colorBackInvalidText;
        private int customerArray;
        private string defaultCurrency;
        /// <summary>
        /// SqlDataAdapter holds its own select, insert, update and delete commands and is
        /// IDisposable; as a form field it lives as long as the form unless it is disposed earlier.
        /// </summary>
        private SqlDataAdapter dataAdapterCustomer;
        private bool customerCoreDataChanged;
        /// <summary>
        /// Typed as Form1.Action, a nested type of this class. Inside Form1 the simple name Action
        /// refers to that nested type, not to System.Action, even though System is imported.
        /// </summary>
        private Form1.Action nextAction;
        private SelectedListView currentListView;
        private BackgroundWorker backgroundWorkerCheckDates;
        private BackgroundWorker backgroundWorkerUpdate;
        private string strErrorMessageBackgroundWorkerUpdate;
        private string strDownloadUpdateDirectory;
        private System.Windows.Forms.Timer timerDownload;
        private int downloadFileSize;
        /// <summary>
        /// Declared as ValueType, so any struct stored here is boxed, and reading it back needs a
        /// cast that unboxes to the exact type stored. The default is null, not a zero value.
        /// </summary>
        private ValueType nistDate;
        private short currentConnection;
        /// <summary>
        /// String-array fields, null until allocated; code that adds to one must allocate it at a
        /// fixed length first, because arrays cannot grow in place.
        /// </summary>
        private string[] selectionSearchDeleted;
        private string[] strSumFromListSelection;
        private bool initialSqlTest;
        private string[] searchHistory;
        /// <summary>
        /// Graphics wraps a native device context and is IDisposable; a Graphics kept in a field
        /// stays bound to the surface it was created for and must not be used after that surface is
        /// disposed.
        /// </summary>
        private Graphics graphicsBackground;
        private int numberOfEmailsFound;
        private string[] strShowToolTipListView;
        /// <summary>
        /// An XmlDocument loads a whole XML tree into memory; it is null until created, and nodes
        /// from it cannot be appended to another XmlDocument without ImportNode.
        /// </summary>
        private XmlDocument xmlDocumentData;
        /// <summary>
        /// Arrays of the program's own record types, null until allocated, like the other typed
        /// arrays in this block.
        /// </summary>
        private DatabaseKeyWords[] databaseKeyWord;
        private CustomerTableColumns[] customerTableColumn;
        private AddressInformation[] addressInformation;
        /// <summary>
        /// Public so other windows can read the theme; themeSettingsPrint is a second, independent
        /// field of the same type.
        /// </summary>
        public ThemeSettings themeSettings;
        public ThemeSettings themeSettingsPrint;
        private string currentControlText;
        private string stringDescending;
        private string stringNone;
        private string stringAscending;
        private bool boolForceCloseServer;
        /// <summary>
        /// One short per list view, holding a column index; each starts at 0.
        /// </summary>
        private short currentColumnCustomer;
        private short currentColumnTemplateService;
        private short currentColumnTemplateAgreement;
        private short currentColumnTemplateFee;
        private short currentColumnOrderService;
        private short currentColumnOrderAgreement;
        private short currentColumnOrderFee;
        private short currentColumnBill;
        private short currentColumnBillRemind;
        private short currentColumnBillRemindOther;
        private short currentColumnBillRemindFee;
        private short currentColumnAgreementPost;
        private short currentColumnPayment;
        private short currentColumnPaymentBill;
        private short currentColumnYourReference;
        private short currentColumnTicket;
        private short currentColumnMainTicket;
        private short currentColumnNote;
        private short currentColumnCreditBill;
        private short currentColumnCreditBillPosts;
        private short currentColumnOcr;
        private short currentColumnCustomerGroup;
        private short currentColumnCancelConfirmAgreement;
        private short currentColumnCancelConfirm;
        private short currentColumnDocument;
        private short currentColumnAgreementDocumentPost;
        private short currentColumnAgreementDocument;
        private short currentColumnOffer;
        private short currentColumnCustomerOverview;
        private short currentColumnStockTransaction;
        private short currentColumnStockTemplate;
        private short currentColumnCustomerFile;
        /// <summary>
        /// One bool per list view, each starting false. Every currentColumn field above has a
        /// currentSortAscending field here with the same suffix (32 of each), so a new list view
        /// needs a new field in both groups.
        /// </summary>
        private bool currentSortAscendingCustomer;
        private bool currentSortAscendingTemplateService;
        private bool currentSortAscendingTemplateAgreement;
        private bool currentSortAscendingTemplateFee;
        private bool currentSortAscendingOrderService;
        private bool currentSortAscendingOrderAgreement;
        private bool currentSortAscendingOrderFee;
        private bool currentSortAscendingBill;
        private bool currentSortAscendingBillRemind;
        private bool currentSortAscendingBillRemindOther;
        private bool currentSortAscendingBillRemindFee;
        private bool currentSortAscendingAgreementPost;
        private bool currentSortAscendingPayment;
        private bool currentSortAscendingPaymentBill;
        private bool currentSortAscendingYourReference;
        private bool currentSortAscendingTicket;
        private bool currentSortAscendingMainTicket;
        private bool currentSortAscendingNote;
        private bool currentSortAscendingCreditBill;
        private bool currentSortAscendingCreditBillPosts;
        private bool currentSortAscendingOcr;
        private bool currentSortAscendingCustomerGroup;
        private bool currentSortAscendingCancelConfirmAgreement;
        private bool currentSortAscendingCancelConfirm;
        private bool currentSortAscendingDocument;
        private bool currentSortAscendingAgreementDocument;
        private bool currentSortAscendingAgreementDocumentPost;
        private bool currentSortAscendingOffer;
        private bool currentSortAscendingCustomerOverview;
        private bool currentSortAscendingStockTransaction;
        private bool currentSortAscendingStockTemplate;
        private bool currentSortAscendingCustomerFile;
        private string strCommentTextText;
        private string strCommentTextEmpty;
        private string strSearchContainsAll;
        private string strSearchContainsPart;
        private string strSearchStartsWith;
        private string strSearchEndsWith;
        /// <summary>
        /// Stored as strings rather than numbers, so code that uses these as counts must parse them
        /// first.
        /// </summary>
        private string strSqlRowMax;
        private string strSqlRowMaxCustomer;
        private string strSqlRowMaxOrder;
        private string strSqlRowMaxBill;
        private string strSqlRowMaxPayment;
        private string strSqlRowMaxDocument;
        private string strSqlRowMaxOffer;
        private string[] passwordSecurity;
        /// <summary>
        /// Array of ShowListView windows; null until allocated, and each slot is null until a
        /// window is stored in it.
        /// </summary>
        private ShowListView[] ShowListViewForm;
        private BackgroundWorker backgroundWorkerPendingCommand;
        private bool boolPendingCommandConsumed;
        private string strPendingCommandID;
        /// <summary>
        /// A Mutex is owned by the thread that acquires it and must be released on that same
        /// thread; it wraps a native handle and is IDisposable.
        /// </summary>
        private System.Threading.Mutex mutexMain;
        private ComboBox comboBoxCustomerSearch;
        private Button buttonCustomerDelete;
        private ComboBox comboBoxCustomerName;
        private ComboBox comboBoxCustomerOrganisationNumber;
        private ComboBox comboBoxCustomerNumber;
        private ToolStripMenuItem toolStripMenuItemFile;
        private Button buttonCustomerListSelect;
        private System.Windows.Forms.TabPage tabPageTemplate;
        private TabControl tabControlTemplate;
        private System.Windows.Forms.TabPage tabPageTemplateService;
        private System.Windows.Forms.TabPage tabPageTemplateAgreement;
        private ListView listViewTemplateService;
        private TextBox textBoxTemplateServiceName;
        private TextBox textBoxTemplateServiceNumber;
        private Label labelTemplateServiceName;
        private Label labelTemplateServiceNumber;
        private GroupBox groupBoxTemplateServicePrice;
        private Label labelTemplateServiceNumber4;
        private Label labelTemplateServiceNumber3;
        private Label labellabelTemplateServiceNumber2;
        private Label labelTemplateServiceNumber1;
        private Label labelTemplateServicePriceNumber;
        private Label labelTemplateServiceNumber5;
        private TextBox textBoxTemplateServicePriceName5;
        private TextBox textBoxTemplateServicePriceName4;
        private TextBox textBoxTemplateServicePriceName3;
        private TextBox textBoxTemplateServicePriceName2;
        private TextBox textBoxTemplateServicePriceName1;
        private Label labelTemplateServicePrice;
        private Label labelTemplateServicePriceGroup;
        private TextBox textBoxTemplateServicePrice5;
        private TextBox textBoxTemplateServicePrice4;
        private TextBox textBoxTemplateServicePrice3;
        private TextBox textBoxTemplateServicePrice2;
        private TextBox textBoxTemplateServicePrice1;
        private Label labelTemplateServiceUnit;
        private ComboBox comboBoxTemplateServiceUnit;
        private ComboBox comboBoxTemplateServiceVat;
        private Label labelTemplateServiceVat;
        private ComboBox comboBoxTemplateServiceCurrency;
        private Label labelTemplateServiceCurrency;
        private Button buttonTemplateServiceClear;
        private Button buttonTemplateServiceDelete;
        private Button buttonTemplateServiceSaveChanges;
        private Button buttonTemplateServiceSaveNew;
        private ColumnHeader columnHeaderTemplateService1;
        private ColumnHeader columnHeaderTemplateService2;
        private ColumnHeader columnHeaderTemplateService3;
        private TextBox textBoxTemplateAgreementNumber;
        private Label labelTemplateAgreementNumber;
        private ListView listViewTemplateAgreement;
        private TextBox textBoxTemplateAgreementName;
        private Label labelTemplateAgreementName;
        private ComboBox comboBoxTemplateAgreementUnit;
        private Label labelTemplateAgreementUnit;
        private ComboBox comboBoxTemplateAgreementVat;
        private Label labelTemplateAgreementVat;
        private ComboBox comboBoxTemplateAgreementCurrency;
        private Label labelTemplateAgreementCurrency;
        private GroupBox groupBoxTemplateAgreementPrice;
        private TextBox textBoxTemplateAgreementPrice5;
        private TextBox textBoxTemplateAgreementPrice4;
        private TextBox textBoxTemplateAgreementPrice3;
        private TextBox textBoxTemplateAgreementPrice2;
        private TextBox textBoxTemplateAgreementPrice1;
        private TextBox textBoxTemplateAgreementPriceName5;
        private TextBox textBoxTemplateAgreementPriceName4;
        private TextBox textBoxTemplateAgreementPriceName3;
        private TextBox textBoxTemplateAgreementPriceName2;
        private TextBox textBoxTemplateAgreementPriceName1;
        private Label labelTemplateAgreementPrice;
        private Label labelTemplateAgreementPriceGroup;
        private Label labelTemplateAgreementPrice5;
        private Label labelTemplateAgreementPrice4;
        private Label labelTemplateAgreementPrice3;
        private Label labelTemplateAgreementPrice2;
        private Label labelTemplateAgreementPrice1;
        private Label labelTemplateAgreementNr;
        private Button buttonTemplateAgreementClear;
        private Button buttonTemplateAgreementDelete;
        private Button buttonTemplateAgreementSaveChanges;
        private Button buttonTemplateAgreementSaveNew;
        private ComboBox comboBoxTemplateAgreementLength;
        private Label labelTemplateAgreementLength;
        private System.Windows.Forms.TabPage tabPageOrder;
        private TabControl tabControlOrder;
        private System.Windows.Forms.TabPage tabPageOrderService;
        private System.Windows.Forms.TabPage tabPageOrderAgreement;
        private Label labelOrderServiceCustomerName;
        private Label labelOrderServiceOrganisationNumber;
        private Label labelorderServiceCustomerNumber;
        private GroupBox groupBoxOrderService;
        private Label labelOrderServiceNumber;
        private GroupBox groupBoxOrderServiceCustomer;
        private Label labelOrderServiceName;
        private Label labelOrderServicePrice;
        private Label labelOrderServiceAmount;
        private Label labelOrderServiceDiscount;
        private GroupBox groupBoxOrderServiceOrder;
        private Label labelOrderServiceOrderNumber;
        private Label labelOrderServiceDateTo;
        private TextBox textBoxOrderServiceTotalPrice;
        private Label labelOrderServiceToralPrice;
        private Button buttonOrderServiceClear;
        private ColumnHeader columnHeaderOrderService1;
        private ColumnHeader columnHeaderOrderService5;
        private ColumnHeader columnHeaderOrderService6;
        private ColumnHeader columnHeaderOrderService7;
        private ColumnHeader columnHeaderOrderService8;
        private ColumnHeader columnHeaderOrderService9;
        private ColumnHeader columnHeaderOrderService3;
        private ColumnHeader columnHeaderOrderService4;
        private ColumnHeader columnHeaderOrderService2;
        private Button buttonOrderServiceSearch;
        private ToolStripMenuItem toolStripMenuItemTools;
        private ToolStripMenuItem toolStripMenuItemPrinter;
        private ToolStripMenuItem toolStripMenuItemMainPrinter;
        /// <summary>
        /// Container for components that are not controls. Disposing it disposes every component
        /// added to it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Public flag that other windows can read; a bool field starts false.
        /// </summary>
        public bool boolLoadFinished;
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// Public scale factors and offsets held as doubles; all four start at 0.0 until assigned,
        /// so a multiplication that runs before assignment yields 0.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public Color colorChangedText;
        public Color colorInvalidText;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// readonly fixes only the reference after construction; the Random object itself keeps
        /// changing state with each call, and its instance methods are not thread-safe.
        /// </summary>
        public readonly Random randNum;
        public short licenseType;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;
        private ToolTip toolTipListView;
        private string serverDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;
        /// <summary>
        /// Fields named localIpAddress, localMachineName and localUserName. PaymentsFindFilesToCopy
        /// declares locals with the same names, which hide these fields, so its
        /// GetComputerInformation call fills the locals and leaves these fields unchanged.
        /// </summary>
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// CultureInfo for formatting or parsing values; number and date text depends on the
        /// culture passed, for example the decimal separator.
        /// </summary>
        private System.Globalization.CultureInfo cultureSql;
        /// <summary>
        /// readonly WinForms timer; the reference cannot be replaced after construction, but the
        /// timer itself can still be started, stopped and reconfigured.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// Arrays of the program's own record types, each null until allocated.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users2[] user2;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        private DatabaseConnections[] databaseConnection;
        private Countries[] country;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private short searchMaxResults;
        /// <summary>
        /// Pairs of a long minimum and an int increment per number series; both start at 0 until
        /// assigned.
        /// </summary>
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private short currentPasswordSecurity;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        private bool ocrUse;
        /// <summary>
        /// Read by PaymentsFindFilesToCopy together with ocrBillNumber and ocrOrganisationNumber.
        /// Only the combination ocrBillNumber true, ocrCustomerNumber false and
        /// ocrOrganisationNumber false skips the client download folder step.
        /// </summary>
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private short intDecimals;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool boolOptimizePerformance;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;
        private string cultureName;
        public int encodingCodePage;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        /// <summary>
        /// Text fields for user-facing words, null until assigned; concatenating a null string in
        /// C# yields the other operand, so a missing value shows as empty text rather than
        /// throwing.
        /// </summary>
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderService;
        private string strStandard_OrderFee;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_CreditBill;
        private string strStandard_Payment;
        private string strStandard_OCRfile;
        private string strStandard_Customer;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_Note;
        private string strStandard_TableNote;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_NewName;
        private string strStandard_Search;
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        public short showToolTipListView;
        /// <summary>
        /// Public text fields that other windows can read, null until assigned.
        /// </summary>
        public string strCommon_Name;
        public string strCommon_Number;
        public string strCommon_OrderNumber;
        public string strCommon_ProductNumber;
        public string strCommon_ProductName;
        public string strCommon_BillNumber;
        public string strCommon_Date;
        public string strCommon_Reference;
        public string strCommon_Amount;
        public string strCommon_Currency;
        public string strCommon_ToAccount;
        public string strCommon_Payments;
        public string strCommon_Text;
        public string strCommon_PeriodStart;
        public string strCommon_PeriodEnd;
        public string strCommon_From;
        public string strCommon_To;
        public string strCommon_Subject;
        public string strCommon_LabelTemplate;
        public string strCommon_TextDocumentTemplate;
        public string strCommon_AccountingYear;
        public string strCommon_VerificationTemplate;
        public string strCommon_AccountingAccount;
        public string strCommon_Supplier;
        public string strCommon_SearchTemplate;
        public string strCommon_CustomerTransaction;
        public string strCommon_CustomerGroup;
        public string strCommon_Campaign;
        public string strCommon_OCRfile;
        public string strCommon_NextBillDate;
        public string strCommon_StartDateAgreement;
        public string strCommon_AgreementLength;
        public string strCommon_BillIntervall;
        public string strCommon_CancelTime;
        public string strCommon_Description;
        public string strCommon_Other;
        public string strCommon_AgreementReference;
        public string strCommon_Discount;
        public string strCommon_Price;
        public string strCommon_Terminated;
        public string strCommon_Canceled;
        public string strCommon_CanceledDate;
        public string strCommon_BillDate;
        public string strCommon_Billed;
        public string strCommon_DueDate;
        public string strCommon_Paid;
        public string strCommon_PayDate;
        public string strCommon_Collect;
        public string strCommon_LastBill;
        public string strCommon_Comment;
        public string strCommon_Address1;
        public string strCommon_Address2;
        public string strCommon_ZipCode;
        public string strCommon_City;
        public string strCommon_Country;
        public string strCommon_Phone;
        public string strCommon_Fax;
        public string strCommon_Web;
        public string strCommon_Email;
        public string strCommon_PriceGroup;
        public string strCommon_Interest;
        public string strCommon_BillSameAddress;
        public string strCommon_BillName;
        public string strCommon_BillAddress1;
        public string strCommon_BillAddress2;
        public string strCommon_BillZipCode;
        public string strCommon_BillCity;
        public string strCommon_BillCountry;
        public string strCommon_BillScheme;
        public string strCommon_Inactivated;
        public string strCommon_Ignore;
        public string strCommon_PaymentDate;
        public string strCommon_FromAccount;
        public string strCommon_Finalised;
        public string strCommon_Renew;
        public string strCommon_UpdatePrice;
        public string strCommon_Title;
        public string strCommon_Unit;
        public string strCommon_Price1;
        public string strCommon_Price2;
        public string strCommon_Price3;
        public string strCommon_Price4;
        public string strCommon_Price5;
        public string strCommon_Length;
        public string strCommon_BillFee;
        public string strCommon_Jan;
        public string strCommon_Feb;
        public string strCommon_Mar;
        public string strCommon_Apr;
        public string strCommon_May;
        public string strCommon_Jun;
        public string strCommon_Jul;
        public string strCommon_Aug;
        public string strCommon_Sep;
        public string strCommon_Oct;
        public string strCommon_Nov;
        public string strCommon_Dec;
        public string strCommon_IgnoreBillRemind;
        public string strCommon_IgnorePrint;
        public string strCommon_IgnorePrintFile;
        public string strCommon_FinalisedDate;
        public string strCommon_FollowUp;
        public string strCommon_FollowUpDate;
        public string strCommon_DaysBeforeBill;
        public string strCommon_KeepBilling;
        public string strCommon_Name1;
        public string strCommon_Name2;
        public string strCommon_Address;
        public string strCommon_DoNotAccount;
        public string strCommon_Imported;
        public string strCommon_FreeText;
        public string strCommon_Company;
        public string strCommon_BillTotalAmount;
        public string strCommon_BillVat;
        public string strCommon_Post;
        public string strCommon_EachPrice;
        public string strCommon_TotalPrice;
        public string strCommon_ExclDiscount;
        public string strCommon_InclDiscount;
        public string strCommon_Vat;
        public string strCommon_PostBillPeriod;
        public string strCommon_RoundAmount;
        public string strCommon_AgreementPeriod;
        public string strCommon_StartDate;
        public string strCommon_EndDate;
        public string strCommon_Period;
        public string strCommon_CurrentAgreement;
        public string strCommon_ExclVat;
        public string strCommon_InclVat;
        public string strCommon_DiscountAmount;
        public string strCommon_Page;
        public string strCommon_TotalAmountVat;
        public string strCommon_PaidAmount;
        public string strCommon_RemindTotal;
        public string strCommon_DueAmount;
        public string strCommon_RemindFee;
        public string strCommon_VatTotal;
        public string strCommon_DaysDue;
        public string strCommon_PrintDate;
        public string strCommon_VerificationNumber;
        public string strCommon_VerificationText;
        public string strCommon_VerificationDate;
        public string strCommon_Row;
        public string strCommon_CreditedAmount;
        public string strCommon_DocumentTitle;
        public string strCommon_DocumentText;
        public string strCommon_TermDays;
        public string strCommon_TotalDiscount;
        public string strCommon_BankAccount;
        public string strCommon_DeliveryDate;
        public string strCommon_DeliveryMethod;
        public string strCommon_VatNumber;
        public string strCommon_PaymentTerm;
        public string strCommon_DeliveryTerm;
        public string strCommon_OrderDate;
        public string strCommon_Document;
        public string strCommon_Customer;
        public string strCommon_DocumentPost;
        public string strCommon_Verification;
        public string strCommon_Abbreviation;
        public string strCommon_ReferenceTitle;
        public string strCommon_Domicile;
        public string strCommon_Days;
        public string strCommon_Debit;
        public string strCommon_Credit;
        public string strCommon_DetectedExpense;
        public string strCommon_FearedExpense;

        #region New Version 16.8

        /// <summary>
        /// First stage of the chain. It renames .edi files in serverPaymentDownloadDirectory
        /// through ConvertCharacter, then runs PaymentsFindFilesToCopy. Nothing here catches
        /// exceptions, so a missing folder or a locked file ends the whole chain and the later
        /// stages do not run.
        /// </summary>
        private void PaymentsFindServerFilesToCopy()
        {
            // Controls may only be touched on the thread that created them. Invoke is synchronous:
            // it runs the same method on the UI thread, blocks the caller until it finishes, and
            // rethrows any exception from it on the calling thread.
            if (InvokeRequired == true)
            {
                // The argument array must match the delegate's parameter list; readDataDelegate
                // wraps a parameterless method, so the array is empty.
                object[] argList = new object[] { };
                Invoke(new readDataDelegate(PaymentsFindServerFilesToCopy),
                argList);
                // Without this return the body would run a second time on the worker thread after
                // the UI-thread call had already done the work, and would touch controls from the
                // wrong thread.
                return;
            }
            else
            {
                // Lists only the folder's top level, so the per-machine subfolders that the last
                // stage sweeps are not renamed here. GetFiles throws DirectoryNotFoundException if
                // the folder is missing and ArgumentException if the string is empty.
                string[] fileName = Directory.GetFiles(serverPaymentDownloadDirectory, "*.edi");
                // When no file is found, only a log line is written; both branches fall through to
                // the hand-off below, so the chain continues either way.
                if(fileName.Length> 0)
                {
                    // "D" formats the count as plain digits with no group separator; for example,
                    // 1200 files give "1200".
                    textBoxPaymentOcr2.Text += "There are" + fileName.Length.ToString("D") + " files on the secondary server - will try to copy them to the server";
                    foreach (string foundFileName in fileName)
                    {
                        // The string returned for the full path is used as the new file name. If
                        // it is itself a rooted path, Path.Combine on the next line returns it
                        // unchanged, and the destination is whatever folder that string names.
                        string convertFileName = ConvertCharacter(foundFileName, "UTF8",true);
                        string destFile = System.IO.Path.Combine(serverPaymentDownloadDirectory, convertFileName);
                        // Case-insensitive ordinal comparison, matching Windows path rules. For
                        // example, "C:\P\a.edi" and "C:\p\A.EDI" count as equal and the file is
                        // left alone. Copying a file onto itself and then deleting the source
                        // would leave no copy.
                        if (string.Equals(destFile, foundFileName, StringComparison.OrdinalIgnoreCase) == false)
                        {
                            // Copy with overwrite, then delete: a move that replaces any file
                            // already at the destination, which File.Move with two arguments
                            // refuses to do.
                            File.Copy(foundFileName, destFile, true);
                            File.Delete(foundFileName);
                        }
                    }
                    // Logs the number of files found, which includes files left alone by the
                    // equality check above, not just the files renamed.
                    LogComment("Copied " + fileName.Length.ToString("D") + " files to the secondary server...");
                }
                else
                {
                    LogComment("No files in directory " + serverPaymentDownloadDirectory + " to copy...");
                }

                // This point is reached only in the UI-thread branch, so InvokeRequired is false
                // here and the direct call below is taken. The next stage runs before this method
                // returns.
                if (InvokeRequired == true)
                {
                    object[] argList = new object[] { };
                    Invoke(new readDataDelegate(PaymentsFindFilesToCopy),
                    argList);
                    return;
                }
                else
                {
                    PaymentsFindFilesToCopy();
                }
            }    
        }

        /// <summary>
        /// Second stage. It copies the client's .edi files into a per-machine subfolder of
        /// serverPaymentDownloadDirectory, then copies matching files from the bank backup folder
        /// to serverOcrDownloadDirectory, and finally runs PaymentsFindFilesToCopyMoveToServer.
        /// Exceptions are not caught and end the chain.
        /// </summary>
        private void PaymentsFindFilesToCopy()
        {
            // Same hand-off to the UI thread as in the first stage. Because the if-branch returns,
            // every line after this block runs only on the UI thread.
            if(InvokeRequired==true)
            {
                object[] argList = new object[] { };
                Invoke(new readDataDelegate(PaymentsFindFilesToCopy),
                argList);
                return;
            }
            else
            {
                // Appended with no line break, so it follows the earlier log text directly on the
                // same line.
                textBoxPaymentOcr2.Text += "Will now try to find files to copy...";
            }
            // Logs the value of currentOcrFile, which decides below whether the client download
            // folder is read.
            LogComment(currentOcrFile);
            bool boolBillOcr;
            boolBillOcr = false;
            // boolBillOcr becomes true only for bill true, customer false and organisation false.
            // Any other mix, such as bill true with customer true, leaves it false.
            if (ocrBillNumber == true && ocrCustomerNumber == false && ocrOrganisationNumber == false)
            {
                boolBillOcr = true;
            }
            // The folder step runs when currentOcrFile holds either the literal key or the text
            // that GetLanguageText returns for it, so both stored forms match, and only while
            // boolBillOcr is false. The backup step below runs regardless.
            if ((currentOcrFile == "PaymentsFolderForImport" || currentOcrFile == GetLanguageText("PaymentsFolderForImport",true))
                && boolBillOcr==false)
            {
                // An empty setting skips the step. A non-empty path that does not exist makes
                // GetFiles throw.
                if (EksNet.Settings.paymentsDownloadDirectory.Length > 0)
                {
                    // Only the top level of the client folder, and only .edi files; other files
                    // there stay put.
                    string[] fileName = Directory.GetFiles(EksNet.Settings.paymentsDownloadDirectory, "*.edi");
                    foreach (string foundFileName in fileName)
                    {
                        // These locals hide the fields of the same names, and they are reset to
                        // empty on each pass, so computer information is fetched again for every
                        // file.
                        string localIpAddress = "";
                        string localMachineName = "";
                        string localUserName = "";
                        // Fills the three locals through ref; only the machine name is used
                        // afterwards.
                        GetComputerInformation(ref localIpAddress, ref localMachineName, ref localUserName);
                        // The result of GetNetworkID replaces the machine name and is used only as
                        // the subfolder name on the server.
                        localMachineName = GetNetworkID("MAC",localMachineName);
                        // When the value is non-empty it is wrapped in backslashes, for example
                        // "ABC" becomes "\ABC\". When it is empty, no subfolder is used and files
                        // go straight into serverPaymentDownloadDirectory.
                        if(localMachineName.Length > 0)
                        {
                            localMachineName = "\\" + localMachineName + "\\";
                        }

                        // The result of FindFileName is used as the destination file name.
                        string convertFileName = FindFileName(foundFileName);
                        // This value is replaced on the next line, so only the concatenated path
                        // is used.
                        string destFile = System.IO.Path.Combine(serverPaymentDownloadDirectory, convertFileName);
                        // Builds the path by concatenation. With serverPaymentDownloadDirectory
                        // "S:\Pay" and an empty id, this gives "S:\Pay\f.edi". With id "ABC", the
                        // file goes into folder "S:\Pay\ABC", which the last stage later sweeps.
                        destFile = serverPaymentDownloadDirectory + localMachineName + @"\" + convertFileName;
                        LogComment("destFile=" + destFile);
                        // File.Copy fails when the destination folder is missing, so the folder is
                        // created first. CreateDirectory does nothing when the folder already
                        // exists.
                        Directory.CreateDirectory(serverPaymentDownloadDirectory + localMachineName);
                        // Overwrites a same-named file already in the subfolder, then deletes the
                        // client copy. There is no import check at this point, so every .edi file
                        // leaves the client folder.
                        File.Copy(foundFileName, destFile, true);
                        File.Delete(foundFileName);
                        textBoxPaymentOcr2.Text += Environment.NewLine;
                        textBoxPaymentOcr2.Text += "Copied this file to the server... " + Environment.NewLine + destFile;
                        textBoxPaymentOcr2.Text += Environment.NewLine;
                        textBoxPaymentOcr2.Text += "...and deleted this file from the client...";
                        textBoxPaymentOcr2.Text += Environment.NewLine + convertFileName;
                        // One log line per file, naming only the file name, not the full
                        // destination path.
                        LogComment("Copied payment file to the server: " + convertFileName);
                    }
                }
            }
            // Runs on every call, whatever currentOcrFile and the OCR flags hold; an empty path
            // skips it.
            if (EksNet.Settings.backupFilePathOCR.Length > 0)
            {
                // Removes trailing backslashes and writes the result back into the shared setting,
                // so the change lasts beyond this call. For example, "C:\Bank\\" becomes
                // "C:\Bank".
                EksNet.Settings.backupFilePathOCR = EksNet.Settings.backupFilePathOCR.TrimEnd('\\');
                // "*.*" lists every file in the top level; the name test below does the selecting.
                string[] fileName2 = Directory.GetFiles(EksNet.Settings.backupFilePathOCR, "*.*");
                foreach (string foundFileName2 in fileName2)
                {
                    string convertFileName2 = FindFileName(foundFileName2);
                    // The .EDI test ignores case because of ToUpper, but the "BgMax" prefix and
                    // "bgmax.txt" suffix tests are case-sensitive. For example, "BgMax1.txt" and
                    // "x_bgmax.txt" pass, while "BGMAX1.TXT" is skipped.
                    if (convertFileName2.ToUpper().EndsWith(".EDI") == true
                    || convertFileName2.StartsWith("BgMax") == true
                    || convertFileName2.EndsWith("bgmax.txt") == true)
                    {
                        // Targets serverOcrDownloadDirectory, not the payment download folder used
                        // above.
                        string destFile2 = System.IO.Path.Combine(serverOcrDownloadDirectory, convertFileName2);
                        // The server copy is written, overwriting any same-named file, before the
                        // import check, so it exists whatever the check returns.
                        File.Copy(foundFileName2, destFile2, true);
                        // Checks the server copy's path. When a database row matches that path,
                        // the backup file is kept and will be copied again on the next run.
                        // Otherwise, including when offline, the backup file is deleted.
                        if (PaymentHasNotBeenImported(destFile2)==true)
                        {
                            // Deletes the backup file only if it is still present at its original
                            // path.
                            if (File.Exists (foundFileName2)==true)
                            {
                                File.Delete(foundFileName2);
                            }
                            textBoxPaymentOcr2.Text += Environment.NewLine;
                            textBoxPaymentOcr2.Text += "Copied this file to the server... " + Environment.NewLine + destFile2;
                            textBoxPaymentOcr2.Text += Environment.NewLine;
                            textBoxPaymentOcr2.Text += "...and deleted this file from the client...";
                            textBoxPaymentOcr2.Text += Environment.NewLine + convertFileName2;
                            // Logged only when the backup file was removed; copies of files that
                            // were kept are not logged.
                            LogComment("Copied bank backup file to the server: " + convertFileName2);
                        }
                    }
                }
            }
            // Reached only on the UI thread, so the direct call below runs the last stage before
            // this method returns.
            if (InvokeRequired == true)
            {
                object[] argList = new object[] { };
                Invoke(new readDataDelegate(PaymentsFindFilesToCopyMoveToServer),
                argList);
                return;
            }
            else
            {
                PaymentsFindFilesToCopyMoveToServer();
            }
        }

        /// <summary>
        /// Last stage. For every subfolder of serverPaymentDownloadDirectory, it moves payment
        /// files up into the folder itself, deletes those that PaymentHasNotBeenImported reports
        /// false for, and removes the subfolder through DeleteFolder. It then runs
        /// AddFilesToListViewPayment and CheckBills.
        /// </summary>
        private void PaymentsFindFilesToCopyMoveToServer()
        {
            // Same hand-off to the UI thread as the other stages; the code below runs only on the
            // UI thread.
            if (InvokeRequired == true)
            {
                object[] argList = new object[] { };
                Invoke(new readDataDelegate(PaymentsFindFilesToCopyMoveToServer),
                argList);
                return;
            }
            else
            {
                textBoxPaymentOcr2.Text += Environment.NewLine;
                textBoxPaymentOcr2.Text += "Will now try to move the copied files to the correct folder...";
            }

            // Holds the current subfolder so that DeleteFolder can be called on it after its files
            // are handled.
            string foldername = "";
            // An empty folder setting skips the sweep, but the list refresh and the bill check at
            // the end still run.
            if (serverPaymentDownloadDirectory.Length > 0)
            {
                // Trims trailing backslashes and writes the result back into the member, so later
                // code sees the trimmed value. It also keeps the path built below to a single
                // separator: "S:\Pay\" becomes "S:\Pay", giving "S:\Pay\f.edi".
                serverPaymentDownloadDirectory = serverPaymentDownloadDirectory.TrimEnd('\\');
                // Only immediate subfolders, such as the per-machine folders made by the second
                // stage; deeper levels are left to DeleteFolder.
                string[] subDirs = Directory.GetDirectories(serverPaymentDownloadDirectory);
                foreach (string subDir in subDirs)
                {
                    foldername = subDir;
                    // One try covers the whole subfolder. Any exception, such as a failed lookup
                    // or a move onto an existing name, skips the rest of its files and its
                    // DeleteFolder call, so the remaining files wait for the next run. The catch
                    // logs one fixed message whatever the cause.
                    try
                    {
                        // These two listings only test whether the subfolder holds any payment
                        // file; the loop below walks every file in it.
                        string[] fileName = Directory.GetFiles(subDir, "*.edi");
                        string[] fileName2 = Directory.GetFiles(subDir, "BgMax*.txt");
                        // When neither pattern matches, no file is moved and the subfolder goes
                        // straight to DeleteFolder with whatever files it holds.
                        if (fileName.Length > 0 || fileName2.Length > 0)
                        {
                            // All files are listed, not just the matched ones. Files that fail the
                            // name test below are not moved and are then removed by DeleteFolder.
                            string[] files = Directory.GetFiles(subDir);
                            foreach (string file in files)
                            {
                                textBoxPaymentOcr2.Text += Environment.NewLine;
                                textBoxPaymentOcr2.Text += "-------" + Environment.NewLine + FindDirectoryName(file) + Environment.NewLine;
                                // Compares in upper case. Any name ending in .EDI or TXT passes,
                                // for example "a.edi", "BgMax2.txt" or "notes.txt".
                                if (FindDirectoryName(file).ToUpper().EndsWith(".EDI") == true
                                || FindDirectoryName(file).ToUpper().EndsWith("TXT") == true)
                                {
                                    // The target is the top of the download folder, under the name
                                    // that FindDirectoryName returns for the file.
                                    string newFileName = serverPaymentDownloadDirectory + "\\" + FindDirectoryName(file);
                                    // String inequality is case-sensitive; it skips a file whose
                                    // path already equals the target.
                                    if (newFileName != file)
                                    {
                                        // The lookup uses the subfolder path. A row stored under a
                                        // different path, such as the top-level path, does not
                                        // match.
                                        if (PaymentHasNotBeenImported(file) == true)
                                        {
                                            // File.Move throws IOException when the target name
                                            // already exists. The catch then keeps this subfolder
                                            // and its remaining files until a later run.
                                            System.IO.File.Move(file, newFileName);
                                            textBoxPaymentOcr2.Text += "Moved payment file from copied folder to the download folder..." + Environment.NewLine;
                                            textBoxPaymentOcr2.Text += file + Environment.NewLine;
                                            LogComment("Moved payment file from copied folder to the download folder: " + newFileName);
                                        }
                                        else
                                        {
                                            // A matching database row means the file is deleted
                                            // from the subfolder instead of being moved up.
                                            textBoxPaymentOcr2.Text += "Alreay imported - just delete it..." + Environment.NewLine;
                                            File.Delete(file);
                                            LogComment("Payment file already copied to server, just delete the copied file: " + file);
                                        }
                                    }
                                }
                            }
                        }
                        // Runs for every subfolder that got this far without an exception,
                        // including subfolders that held no payment files, so their files are
                        // deleted as well.
                        DeleteFolder(foldername);
                    }
                    catch
                    {
                        LogComment("Error: deleting folder");
                    }



                }
            }
            // Runs once after all subfolders are handled, whether or not any file moved.
            AddFilesToListViewPayment();
            CheckBills();
        }

        /// <summary>
        /// Empties one folder and removes it. Files go one at a time, child folders are removed
        /// only if they are already empty, and then the folder itself is removed. Each step logs
        /// its own failure instead of throwing, so the caller carries on.
        /// </summary>
        private void DeleteFolder(string folderName)
        {
            if (InvokeRequired == true)
            {
                // The array carries the folder name as the single argument that
                // readDataDelegateString takes.
                object[] argList = new object[] { folderName};
                Invoke(new readDataDelegateString(DeleteFolder),
                argList);
                return;
            }

            // A folder that does not exist is skipped silently, without a log line.
            if (Directory.Exists(folderName))
            {

                //Delete all files from the Directory

                foreach (string file in Directory.GetFiles(folderName))
                {
                    // Each delete has its own try, so one locked or read-only file does not stop
                    // the others from being removed.
                    try
                    {
                        File.Delete(file);
                        LogComment("Deleted file from copied folder: " + file);
                    }
                    catch
                    {
                        LogComment("Error: deleting file from copied folder");
                    }

                }

                //Delete all child Directories

                foreach (string dir in Directory.GetDirectories(folderName))
                {
                    try
                    {
                        // Directory.Delete without the recursive flag throws when the child folder
                        // is not empty. Such folders stay, and the failure is logged.
                        Directory.Delete(dir);
                        LogComment("Deleted directory from copied folder: " + dir);
                    }
                    catch
                    {
                        LogComment("Error: deleting directory from copied folder");
                    }
                }

                //Delete a Directory

                try
                {
                    // Fails if any file or child folder survived the steps above. The folder then
                    // remains as a subfolder and is swept again on the next run of the last stage.
                    Directory.Delete(folderName);
                }
                catch
                {
                    LogComment("Error: deleting the copied folder itself");
                }

            }
        }

        /// <summary>
        /// Returns true unless the database holds a row for the given path. It also returns true
        /// when serverConnectionOK is false or when the file reads as empty, and false only when
        /// the query returns at least one row.
        /// </summary>
        private bool PaymentHasNotBeenImported(string foundFileName)
        {
            bool fileHasBeenImported;
                // Starts true; only a matching row below sets it to false.
                fileHasBeenImported = true;
            // When offline, neither the file nor the database is read, and the method returns
            // true.
            if (serverConnectionOK == true)
            {
                // This placeholder array is replaced by the converted contents read below.
                string[] sAllData = new string[1];
                // The using block closes the file before the query runs. Callers move or delete
                // the file right after this returns, so an open handle would block them. A missing
                // file throws FileNotFoundException here.
                using (StreamReader read = new StreamReader(foundFileName, EncodingCodePage.Latin1))
                {
                    sAllData = ConvertStreamReaderToStringArray(read);
                }
                // When the converted content has no entries, the query is skipped and the method
                // returns true.
                if (sAllData.Length > 0)
                {
                    // ClearCurrentAll("Offline") runs before each lookup of a non-empty file.
                    ClearCurrentAll("Offline");
                    using (SqlCommand cmd = new SqlCommand())
                    {
                        // The SQL text comes from the SQLcommand lookup under the key
                        // "PaymentSearchByFileName".
                        cmd.CommandText = SQLcommand("PaymentSearchByFileName");

                        // Uses the shared connection. ExecuteReader throws
                        // InvalidOperationException if that connection is not open.
                        cmd.Connection = EksNet.databaseConnection;
                        // A query that runs longer than 30 seconds throws a SqlException.
                        cmd.CommandTimeout = 30;
                        // The full path is passed as given, so "S:\Pay\ABC\f.edi" and
                        // "S:\Pay\f.edi" are different values for the lookup.
                        cmd.Parameters.AddWithValue("@Value1", foundFileName).SqlDbType = SqlDbType.NVarChar;

                        // Prepares the command on the server before it runs.
                        cmd.Prepare();

                        using (SqlDataReader dr = cmd.ExecuteReader())
                        {
                            // Any row at all sets the result to false; the loop keeps reading to
                            // the end, but the result no longer changes.
                            while (dr.Read())
                            {
                                fileHasBeenImported = false;

                            }
                        }
                    }
                }
            }
            // For example: offline gives true, a row found gives false, and no row gives true.
            return fileHasBeenImported;
        }

        #endregion New Version 16.6
    }
}
