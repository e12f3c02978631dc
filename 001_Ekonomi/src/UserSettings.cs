/*
 * Declares the state of a Windows Forms settings dialog: the controls on its user, database and
 * backup tabs, plus a large set of program, connection, document and display settings kept as
 * fields. Most user-tab controls come in repeated groups, with one group box per record area
 * holding four permission combo boxes and four labels. The database and backup tabs each pair a
 * list view with new, delete and detail controls. The only behaviour here is DisposeComponents,
 * which releases the designer component container when one exists; every other member is plain
 * state that starts at its language default until something assigns it.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Management.Instrumentation;
using System.Globalization;

using System.Security;
using System.Security.Cryptography;

namespace Ekonomi
{
	public partial class UserSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Start of the repeated permission block. Each record area (Verification, Payment, Bill,
		/// Order, Template, Customer, Ticket, Company) has one GroupBox, four ComboBoxes named
		/// Read, SaveNew, SaveChanges and Delete, and one Label per ComboBox, always declared in
		/// the order Delete, SaveChanges, SaveNew, Read. Adding an area means adding all nine
		/// fields so it matches the others.
		/// </summary>
		private GroupBox groupBoxVerification;
		private ComboBox comboBoxVerificationDelete;
		private ComboBox comboBoxVerificationSaveChanges;
		private ComboBox comboBoxVerificationSaveNew;
		private ComboBox comboBoxVerificationRead;
		private Label labelVerificationDelete;
		private Label labelVerificationSaveChanges;
		private Label labelVerificationSaveNew;
		private Label labelVerificationRead;
		private GroupBox groupBoxPayment;
		private ComboBox comboBoxPaymentDelete;
		private ComboBox comboBoxPaymentSaveChanges;
		private ComboBox comboBoxPaymentSaveNew;
		private ComboBox comboBoxPaymentRead;
		private Label labelPaymentDelete;
		private Label labelPaymentSaveChanges;
		private Label labelPaymentSaveNew;
		private Label labelPaymentRead;
		private GroupBox groupBoxBill;
		private ComboBox comboBoxBillDelete;
		private ComboBox comboBoxBillSaveChanges;
		private ComboBox comboBoxBillSaveNew;
		private ComboBox comboBoxBillRead;
		private Label labelBillDelete;
		private Label labelBillSaveChanges;
		private Label labelBillSaveNew;
		private Label labelBillRead;
		private GroupBox groupBoxOrder;
		private ComboBox comboBoxOrderDelete;
		private ComboBox comboBoxOrderSaveChanges;
		private ComboBox comboBoxOrderSaveNew;
		private ComboBox comboBoxOrderRead;
		private Label labelOrderDelete;
		private Label labelOrderSaveChanges;
		private Label labelOrderSaveNew;
		private Label labelOrderRead;
		private GroupBox groupBoxTemplate;
		private ComboBox comboBoxTemplateDelete;
		private ComboBox comboBoxTemplateSaveChanges;
		private ComboBox comboBoxTemplateSaveNew;
		private ComboBox comboBoxTemplateRead;
		private Label labelTemplateDelete;
		private Label labelTemplateSaveChanges;
		private Label labelTemplateSaveNew;
		private Label labelTemplateRead;
		private GroupBox groupBoxCustomer;
		private ComboBox comboBoxCustomerDelete;
		private ComboBox comboBoxCustomerSaveChanges;
		private ComboBox comboBoxCustomerSaveNew;
		private ComboBox comboBoxCustomerRead;
		private Label labelCustomerDelete;
		private Label labelCustomerSaveChanges;
		private Label labelCustomerSaveNew;
		private Label labelCustomerRead;
		/// <summary>
		/// Identity block of the selected user: role choice, user name, full name, password text,
		/// and a password check box, each with its label.
		/// </summary>
		private GroupBox groupBoxInformation;
		private ComboBox comboBoxRole;
		private Label labelRole;
		private CheckBox checkBoxPassword;
		private TextBox textBoxPassword;
		private TextBox textBoxFullName;
		private TextBox textBoxUserName;
		private Label labelPassword;
		private Label labelFullName;
		private Label labelUserName;
		/// <summary>
		/// List of users on the user tab; the detail controls above describe whichever entry is
		/// being edited.
		/// </summary>
		private ListView listViewUser;
		/// <summary>
		/// As a bool field it starts false until assigned.
		/// </summary>
		private bool formOpen;
		private string[] strAccess;
		/// <summary>
		/// These three ints start at 0 until assigned, so 0 is also what they hold before any
		/// selection is recorded.
		/// </summary>
		private int currentUser;
		private int currentDbConnection;
		private int currentBackup;
		/// <summary>
		/// Starts false; being a single flag, it cannot tell which of the many controls changed.
		/// </summary>
		private bool propertyChanged;
		/// <summary>
		/// Array fields such as these are null until assigned, so reading Length or an element
		/// before that throws NullReferenceException.
		/// </summary>
		private string[] userSelectionUser;
		private string[] backupSelectionFrequency;
		private string[] backupSelectionMessage;
		private string[] passwordSecurity;
		/// <summary>
		/// A string field, null until assigned.
		/// </summary>
		private string originalText;
		/// <summary>
		/// NumericUpDown.Value is a decimal, and Windows Forms defaults Minimum to 0 and Maximum to
		/// 100 unless they are set. Any copy into an Int16 field such as searchMaxResults needs an
		/// explicit conversion.
		/// </summary>
		private NumericUpDown numericUpDownPaymentMaxSearchResults;
		private Label labelPaymentMaxSearchResults;
		private NumericUpDown numericUpDownBillMaxSearchResults;
		private Label labelBillMaxSearchResults;
		private NumericUpDown numericUpDownOrderMaxSearchResults;
		private Label labelMaxOrderSearchResults;
		private NumericUpDown numericUpDownCustomerMaxSearchResults;
		private Label labelCustomerMaxSearchResults;
		/// <summary>
		/// Password rule choice, shown beside the separate passwordSecurity string array and
		/// currentPasswordSecurity value.
		/// </summary>
		private ComboBox comboBoxPasswordCriteria;
		private Label labelPasswordCriteria;
		/// <summary>
		/// Dialog command buttons: New, Copy and Delete act on list entries, while OK and Cancel
		/// close the form.
		/// </summary>
		private Button buttonNew;
		private Button buttonCopy;
		private Button buttonDelete;
		private Button buttonOK;
		private Button buttonCancel;
		/// <summary>
		/// Holds the three tab pages declared as tabPageUser, tabPageDatabase and tabPageBackup.
		/// </summary>
		private TabControl tabControlMain;
		private TabPage tabPageUser;
		/// <summary>
		/// Ticket and Company follow the same nine-field permission layout as the groups above.
		/// </summary>
		private GroupBox groupBoxTicket;
		private ComboBox comboBoxTicketDelete;
		private ComboBox comboBoxTicketSaveChanges;
		private ComboBox comboBoxTicketSaveNew;
		private ComboBox comboBoxTicketRead;
		private Label labelTicketDelete;
		private Label labelTicketSaveChanges;
		private Label labelTicketSaveNew;
		private Label labelTicketRead;
		private GroupBox groupBoxCompany;
		private ComboBox comboBoxCompanyDelete;
		private ComboBox comboBoxCompanySaveChanges;
		private ComboBox comboBoxCompanySaveNew;
		private ComboBox comboBoxCompanyRead;
		private Label labelCompanyDelete;
		private Label labelCompanySaveChanges;
		private Label labelCompanySaveNew;
		private Label labelCompanyRead;
		private TabPage tabPageDatabase;
		private TabPage tabPageBackup;
		/// <summary>
		/// Designer container for non-visual components; DisposeComponents disposes it only when it
		/// is not null.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// Tooltip for list views, with showToolTipListView as a related Int16 setting at the end
		/// of the class.
		/// </summary>
		private ToolTip toolTipListView;
		/// <summary>
		/// Database tab: a test button, integrated-security and user-instance check boxes, a data
		/// source combo box with an open button, a timeout combo box, an import button, file name
		/// and name text boxes, and New/Delete buttons for listViewDatabase.
		/// </summary>
		private Button buttonDatabaseTest;
		private CheckBox checkBoxDatabaseUserInstance;
		private CheckBox checkBoxDatabaseIntegratedSecurity;
		private ComboBox comboBoxDatabaseDataSource;
		private Button buttonDatabaseOpen;
		private Label labelDatabaseDataSource;
		private ComboBox comboBoxDatabaseTimeOut;
		private Label labelDatabaseTimeOut;
		private Button buttonDatabaseImport;
		private TextBox textBoxDatabaseFileName;
		private Label labelDatabaseFileName;
		private Label labelDatabaseName;
		private TextBox textBoxDatabaseName;
		private Button buttonDatabaseDelete;
		private Button buttonDatabaseNew;
		private ListView listViewDatabase;
		/// <summary>
		/// Shared open and save dialogs. Any tab can reuse the same instances, so settings left on
		/// one (filter, initial directory) carry over to the next use.
		/// </summary>
		private OpenFileDialog openFileDialog;
		private SaveFileDialog saveFileDialog;
		/// <summary>
		/// Two list views, added and removed, with Add and Remove buttons that move entries between
		/// them.
		/// </summary>
		private GroupBox groupBoxBackupUser;
		private Label labelBackupUser2;
		private Label labelBackupUser1;
		private Button buttonBackupUserRemove;
		private Button buttonBackupUserAdd;
		private ListView listViewBackupUserRemoved;
		private ListView listViewBackupUserAdded;
		/// <summary>
		/// Backup tab details: name and folder text boxes, frequency, message and database combo
		/// boxes, and check boxes choosing users, settings, database and overwrite behaviour.
		/// </summary>
		private GroupBox groupBoxBackup;
		private Button buttonBackup;
		private TextBox textBoxBackupName;
		private Label labelBackupName;
		private Button buttonBackupOpen;
		private CheckBox checkBoxBackupUsers;
		private CheckBox checkBoxBackupSettings;
		private CheckBox checkBoxBackupDatabase;
		private CheckBox checkBoxBackupOverwrite;
		private ComboBox comboBoxBackupFrequency;
		private Label labelBackupFrequency;
		private TextBox textBoxBackupFolder;
		private Label labelBackupFolder;
		private ComboBox comboBoxBackupDatabase;
		private Label label1;
		private ComboBox comboBoxBackupMessage;
		private Button buttonBackupDelete;
		private Button buttonBackupNew;
		private ListView listViewBackup;
		/// <summary>
		/// Folder picker, separate from the file dialogs above.
		/// </summary>
		private FolderBrowserDialog folderBrowserDialog;
		private Button button1;
		
		
		
		/// <summary>
		/// Public flag that starts false; as a plain field it has no change notification, so
		/// readers must poll it.
		/// </summary>
		public bool boolLoadFinished;
		

		/// <summary>
		/// Program identity values. thisProgramVersionDate is a DateTime struct and holds
		/// DateTime.MinValue until assigned.
		/// </summary>
		private bool releaseVersion;
		private string thisProgramName;
		private string thisProgramVersion;
		private DateTime thisProgramVersionDate;
		
		/// <summary>
		/// Public scale ratios as doubles; their default is 0.0, and multiplying a size by an
		/// unassigned ratio gives 0.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		
		// Specific size ratios,
		// Default 90: 1.06
		public double autoScaleExtraX;
		// Default 90: 1.06
		public double autoScaleExtraY;
		
		// Text color for saved text fields
		public Color colorSavedText;
		// Text color for changed text fields
		public Color colorChangedText;
		// Text color for invalid text fields
		public Color colorInvalidText;
		
		// Check how many times user tries to connect to the database
		public Int16 connectionAttempt;
		// Stop checking after MaxConnectionAttempt
		public Int16 maxConnectionAttempt;

		// For random number generation
		public readonly Random randNum = new Random();
		
		
		
		/// <summary>
		/// Licence and server key values; the strings are null until assigned.
		/// </summary>
		public Int16 licenseType;
		private string serverKey;
		private string serverPipe;
		private string userDefinedServerKey;
		
		// Description of all SQL history commands
		private string strHistorySqlQuery;
		
		
		
		
		
		/// <summary>
		/// Ten directory paths, all null until assigned. Path.Combine throws ArgumentNullException
		/// when given a null part.
		/// </summary>
		private string formDirectory;
		private string tempDirectory;
		private string serverDirectory;
		private string binDirectory;
		private string resourcesDirectory;
		private string exeDirectory;
		private string databaseDirectory;
		private string backupDirectory;
		private string templateDirectory;
		private string webDirectory;

		/// <summary>
		/// Retry limits and delay as short (Int16), so the largest value each can hold is 32767.
		/// </summary>
		private short maxLoadAttempts;
		private short maxSaveAttempts;
		private short timeBetweenSaveLoad;
		

		// Store connection information
		private bool boolLocalServer;
		/// <summary>
		/// Connection target and credentials for the active database connection; serverTimeOut is
		/// Int16.
		/// </summary>
		private string currentServer;
		private string currentConnectionName;
		private string currentUserName;
		private string currentUserPassword;
		private Int16 serverTimeOut;
		
		// TCP Client (Embedded)
		private bool boolTcpClient;
		/// <summary>
		/// TCP endpoint and retry settings. A TCP port is valid from 0 to 65535, which fits in the
		/// int. serverTimeOutTcpIncrement is Int32, so it can exceed the Int16 range of
		/// serverTimeOutTcp.
		/// </summary>
		private string currentTcpIPAdress;
		private int currentTcpPort;
		private Int16 serverTimeOutTcp;
		private Int16 serverAttemptsTcp;
		private Int32 serverTimeOutTcpIncrement;
		
		// Get user machine network computer name, IP Address &  user name
		private string localIpAddress;
		/// <summary>
		/// Local machine identity, null until assigned.
		/// </summary>
		private string localMachineName;
		private string localUserName;

		// For the SQL calculations always use EN-US values
		System.Globalization.CultureInfo cultureSql = new System.Globalization.CultureInfo("en-US", false);
		
		// Add a one session delay for unexpected errors counter
		private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
		
		// Main database variables
		private MainDatabaseTables[] mainDatabaseTable;
		
		// General database variables
		private DocumentSize[] documentSize;
		/// <summary>
		/// Float conversion factor between pixels and centimetres. At 0 (its default), any size
		/// derived by dividing by it becomes infinity or NaN.
		/// </summary>
		private float floatPixelPerCm;
		/// <summary>
		/// Lookup tables as arrays, null until assigned. loggedInUser and databaseConnection2 are
		/// single values, not arrays.
		/// </summary>
		private Users[] user;
		private Users2[] user2;
		private Users2 loggedInUser;
		private Terms[] term;
		private Units[] unit;
		public Currencies[] currency;
		private Vats[] vat;
		private PriceGroup[] priceGroup;
		private DatabaseConnections[] databaseConnection;
		private DatabaseConnections databaseConnection2;
		private Countries[] country;
		private Backups[] backup;
		private Titles[] title;
		private StandardDiscounts[] standardDiscount;
			
		// Message dialog
		private bool boolMessageValidate;
		/// <summary>
		/// Message dialog switches; all start false.
		/// </summary>
		private bool boolMessageDelete;
		private bool boolMessageHelp;
		
		// Search settings
		private Int16 searchMaxResults;
		
		// Numbers settings
		private long minimumOrderNumber;
		/// <summary>
		/// Each number series pairs a long minimum with an Int32 step. The minimums use long to
		/// reach beyond the Int32 limit of 2147483647, while a single step stays within Int32.
		/// generateCustomerNumber and separateOrderNumber are on/off switches beside them.
		/// </summary>
		private bool separateOrderNumber;
		private Int32 increamentOrderNumber;
		private long minimumTicketNumber;
		private Int32 increamentTicketNumber;
		private long minimumAgreementNumber;
		private Int32 increamentAgreementNumber;
		private long minimumCustomerNumber;
		private Int32 increamentCustomerNumber;
		private bool generateCustomerNumber;
		private long minimumFeeNumber;
		private Int32 increamentFeeNumber;
		
		// File settings
		private string fileNameFileUsers;
		
		// Password security
		private Int16 currentPasswordSecurity;
		
		// Bill settings
		private long minimumBillNumber;
		/// <summary>
		/// Bill and credit bill series use the same long minimum and Int32 step layout as the
		/// number settings above.
		/// </summary>
		private Int32 increamentBillNumber;
		private long minimumCreditBillNumber;
		private Int32 increamentCreditBillNumber;
		
		// The calculated OCR-numbers
		private bool ocrCustomerNumber;
		/// <summary>
		/// Three on/off flags, one per OCR number part: customer number, bill number and
		/// organisation number.
		/// </summary>
		private bool ocrBillNumber;
		private bool ocrOrganisationNumber;
		/// <summary>
		/// Each OCR part has its own Int16 order value beside its on/off flag.
		/// </summary>
		/// <summary>
		/// The maximum and minimum OCR values are a pair. A maximum below the minimum leaves no
		/// valid range.
		/// </summary>
		/// <summary>
		/// fillOcrNumber is a string, not a number.
		/// </summary>
		
		// Bill remind settings
		private Int16 maxBillRemind;
		/// <summary>
		/// Reminder count and fee as Int16, plus a flag limiting reminders to one.
		/// </summary>
		private Int16 feeBillRemind;
		private bool maxOneBillRemind;

		// Rebill settings
		private bool boolRebillRees;
		
		// Fee settings
		private bool boolUpdateFeeDescription;
		/// <summary>
		/// Switch and replacement text for fee descriptions.
		/// </summary>
		private string strUpdateFeeDescription;
		
		// Default is two decimals
		private Int16 intDecimals;
		
		// Save documents as files
		private bool saveFileAuto;
		/// <summary>
		/// Document file output. The seven document kinds (Bill, BillRemind, CreditBill,
		/// DocumentCustomer, DocumentAgreement, DocumentCancel, Offer) each have a name field, a
		/// path field, a print-date flag and a document-date flag. Resolution and bit depth are
		/// Int16 and format is a string.
		/// </summary>
		private Int16 saveFileResolution;
		private Int16 saveFileBit;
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

		// To create encrypted Adobe PDF-files (Advanced settings)
		private string pdfTitle;
		/// <summary>
		/// PDF metadata strings and passwords. pdfEncrypted40Bit selects the key length, and the
		/// eight pdfPermit flags each map to one PDF permission.
		/// </summary>
		private string pdfAuthor;
		private string pdfSubject;
		private string pdfKeywords;
		/// <summary>
		/// Six per-document security flags; unlike the save-file settings, Offer has none.
		/// </summary>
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
		
		// Optimize settings
		private bool boolOptimizePerformance;
		
		// Customer ComboBox
		private Int16 maxDropDown;
		/// <summary>
		/// Drop-down limit as Int16 and a switch for filling customer combo boxes.
		/// </summary>
		private bool fillCustomerComboBoxes;
		
		// Insert cancel document
		private bool boolInsertDocumentAgreement;
		/// <summary>
		/// Each insert option is paired with an Ask flag of the same name.
		/// </summary>
		private bool boolInsertDocumentAgreementAsk;
		private bool boolInsertDocumentCancel;
		private bool boolInsertDocumentCancelAsk;
		
		// Default is only advanced search is always open
		private bool boolAdvancedSearchAuto;
		/// <summary>
		/// Two flags covering automatic and always-open advanced search.
		/// </summary>
		private bool boolAdvancedSearchOpen;
		
		// Unmark New settings
		private bool boolUnmarkNewAuto;
		/// <summary>
		/// boolUnmarkNewDays switches day-based unmarking, and intUnmarkNewDays (Int16) holds the
		/// day count.
		/// </summary>
		private bool boolUnmarkNewDays;
		private Int16 intUnmarkNewDays;

		// Default is only search using the words from the first letter
		private bool boolIncludeAllSubstrings;
		
		// Keep the customer history
		public Int32 customerSearchHistory;
		
		// Keep track of order result string
		private string sqlOrderResults;

		// Email (client) settings
		private string emailSmptServer;
		/// <summary>
		/// Mail client settings. emailPort is a string, so it must be parsed to a number before any
		/// use as a port. emailTimeOut, emailWait and emailMax are Int16.
		/// </summary>
		private string emailPort;
		private Int16 emailTimeOut;
		private string emailPickupDirectoryLocation;
		private bool emailSpecifiedPickupDirectory;
		private string emailFileName;
		private Int16 emailWait;
		private Int16 emailMax;
		private bool emailPreventSleepMode;
		private string emailUsername;
		private string emailPassword;
		private bool emailSsl;
		
		// UTF-8
		private string cultureName;
		/// <summary>
		/// Windows code page identifier; 65001 is UTF-8, and 0 (the default) is not a valid code
		/// page for Encoding.GetEncoding.
		/// </summary>
		public int encodingCodePage;
		/// <summary>
		/// Public int, 0 until assigned.
		/// </summary>
		public int intUpdateCurrentListMax;

		// Note settings
		public int noteFileOption;
		/// <summary>
		/// Option number and folder for notes; customerFileOption and customerFileFolder below
		/// follow the same layout.
		/// </summary>
		public string noteFileFolder;
		
		// Customer file settings
		public int customerFileOption;
		public string customerFileFolder;
		
		// Save text file settings
		public string saveFileNameTextDocument;
		/// <summary>
		/// Name, path and date flag for saved text documents, matching the pattern of the other
		/// save-file settings.
		/// </summary>
		public string saveFilePathTextDocument;
		public bool saveFileDateTextDocument;
		
		// Customer settings
		public bool customerAddCities;
		/// <summary>
		/// Four customer entry switches, all false until assigned.
		/// </summary>
		public bool customerAddCitiesCapital;
		public bool customerSuggestCity;
		public bool customerSuggestCountry;
		
		// Standard strings
		private string strStandard_CustomerName;
		/// <summary>
		/// Display strings for labels and messages, each null until assigned. Concatenating a null
		/// string yields an empty part rather than an exception.
		/// </summary>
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
		
		/// <summary>
		/// Public Int16 paired with toolTipListView.
		/// </summary>
		public Int16 showToolTipListView;
		
		// Clean up the component list
		private void DisposeComponents ()
		{
			// The null check is needed because components may never be created. Container.Dispose
			// then disposes every component added to it and removes them from the container.
			if (components != null) {
				components.Dispose ();
			}
		}
	}
}
