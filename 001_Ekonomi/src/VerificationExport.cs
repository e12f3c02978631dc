/*
 * Declares the state of the verification export form. It holds the UI controls that
 * InitializeComponent builds, and per-instance settings for database connections, numbering, OCR,
 * file saving, PDF output and e-mail. It also holds a set of English label texts. Fields with an
 * initializer are set when the form object is created, before the constructor body calls
 * InitializeComponent, so WaitForm, timerWait and randNum exist before any control does. Fields
 * without an initializer keep the C# default of null, zero or false until other members of the
 * class assign them.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Net.Mail;

namespace Ekonomi
{
	public partial class VerificationExport : Form
	{
		#region VARIABLES, GLOBAL

        /// <summary>
        /// Created by a field initializer, so each form instance gets its own Wait object at
        /// construction, before InitializeComponent runs. The field is not readonly, so the
        /// reference can still be replaced later.
        /// </summary>
        private Wait WaitForm = new Wait();

		private bool formOpen = false;
		/// <summary>
		/// Public and false when the form is created, so outside code can read it to learn whether
		/// loading has finished. It stays false until some member of the class assigns it.
		/// </summary>
		public bool boolLoadFinished = false;
		public string selectedLanguage;
		public string strDecimal;
		
		/// <summary>
		/// Null until assigned, so reading Length or indexing it before then throws a
		/// NullReferenceException.
		/// </summary>
		private string[] transaction;
		/// <summary>
		/// Sort state starts at the first column, index 0, in ascending order.
		/// </summary>
		private short currentColumn = 0;
		private bool currentSortAscending = true;

		#region VARIABLES, PROGRAM SETTINGS

        private bool releaseVersion = false;
		/// <summary>
		/// Application.ProductName and Application.ProductVersion are read from the entry
		/// assembly's attributes once, when this form instance is created.
		/// </summary>
		private string thisProgramName = Application.ProductName;
		private string thisProgramVersion = Application.ProductVersion;
		private DateTime thisProgramVersionDate = new DateTime(2023, 5, 20);
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;

		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;
		public short connectionAttempt;
		public short maxConnectionAttempt;
        /// <summary>
        /// Readonly fixes only the reference. One Random, built with the parameterless constructor
        /// when the form is created, is shared by every caller through this public field.
        /// </summary>
        public readonly Random randNum = new Random();
        public short licenseType = 1;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        /// <summary>
        /// Starts as an empty string rather than null, so Length, comparison and concatenation work
        /// on it before the first assignment.
        /// </summary>
        private string strHistorySqlQuery = "";
        /// <summary>
        /// Separate from the designer toolTip field, which InitializeComponent registers with
        /// components. This one is null at construction.
        /// </summary>
        private ToolTip toolTipListView;

		#region VARIABLES, DIRECTORY

        /// <summary>
        /// The only public directory field. It and the other empty directory fields start as empty
        /// strings, not null.
        /// </summary>
        public string mainDirectory = "";
		private	string formDirectory = "";
		/// <summary>
		/// tempDirectory, serverDirectory and binDirectory each begin with a forward slash, unlike
		/// the directory fields that start empty.
		/// </summary>
		private	string tempDirectory = "/Temp";
		private	string serverDirectory = "/Server";
		private	string binDirectory = "/bin";
		private string resourcesDirectory = "";
		private string exeDirectory = "";
		private string databaseDirectory = "";
		private string backupDirectory = "";
        private string templateDirectory = "";
        private string webDirectory = "";

		#endregion

		#region VARIABLES, DATABASE

        /// <summary>
        /// Both attempt limits start at 10 and the delay value at 1, all typed short.
        /// </summary>
        private short maxLoadAttempts = 10;
        private  short maxSaveAttempts = 10;
        private short timeBetweenSaveLoad = 1;

        /// <summary>
        /// The defaults describe a local connection: boolLocalServer is true with currentServer
        /// localhost, and boolTcpClient is false with its own localhost address and port 20100.
        /// </summary>
        private bool boolLocalServer = true;
        private string currentServer = "localhost";
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        
        /// <summary>
        /// serverTimeOut (30) and serverTimeOutTcp (5) are separate values for the two connection
        /// modes. serverAttemptsTcp starts at 10 and serverTimeOutTcpIncrement at 0.
        /// </summary>
        private short serverTimeOut = 30;
        private bool boolTcpClient = false;
        private string currentTcpIPAdress = "localhost";
        private int currentTcpPort = 20100;
        private short serverTimeOutTcp = 5;
        private short serverAttemptsTcp = 10;
        private int serverTimeOutTcpIncrement = 0;
        
        private string localIpAddress = "00.00.00.00";
        private string localMachineName = "NoName";
        private string localUserName = "NoName";
        
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private System.Globalization.CultureInfo cultureSql;

        #region VARIABLES, MAIN DATABASE

        /// <summary>
        /// Fully qualified because the file imports both System.Threading and System.Windows.Forms,
        /// and each defines a Timer type, so the bare name would be ambiguous and would not
        /// compile. Readonly keeps this single instance for the form's lifetime.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

        /// <summary>
        /// These array fields, from here through standardDiscount, have no initializer and are null
        /// at construction. Code must create or assign each one before reading Length or indexing
        /// it.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;

		private DocumentSize[] documentSize;

		private float floatPixelPerCm;

		private Users[] user;
        private Users2[] user2;
        private Users2 loggedInUser;
		private Terms[] term;
		private Units[] unit;
		/// <summary>
		/// The only public array in this group, so other classes can read or replace the currency
		/// list directly.
		/// </summary>
		public Currencies[] currency;
		private Vats[] vat;
		private PriceGroup[] priceGroup;
		private DatabaseConnections[] databaseConnection;
        private DatabaseConnections databaseConnection2;
        private Countries[] country;
		private Backups[] backup;
		private Titles[] title;
		private StandardDiscounts[] standardDiscount;

        /// <summary>
        /// All three message flags start true.
        /// </summary>
        private bool boolMessageValidate = true;
        private bool boolMessageDelete = true;
        private bool boolMessageHelp = true;

        private short searchMaxResults;

		/// <summary>
		/// The numbering settings from here on have no initializer. Every minimum and increment
		/// starts at 0 and every flag at false until a member of the class assigns them.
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

		/// <summary>
		/// useAdvancedFileSettings starts false, and both file name strings start null.
		/// </summary>
		private bool useAdvancedFileSettings;
		private string fileNameFileSettings;
		private string fileNameFileUsers;

		private short currentPasswordSecurity;

		private long minimumBillNumber;
		private int increamentBillNumber;

		private long minimumCreditBillNumber;
		private int increamentCreditBillNumber;

		private bool ocrUse;
		private bool ocrCustomerNumber;
		private bool ocrBillNumber;
		private bool ocrOrganisationNumber;
		/// <summary>
		/// The three order values all start at 0, so they are equal until assigned.
		/// </summary>
		private short ocrCustomerNumberOrder;
		private short ocrBillNumberOrder;
		private short ocrOrganisationNumberOrder;
		/// <summary>
		/// maximumOcrNumber and minimumOcrNumber both start at 0, and fillOcrNumber starts null.
		/// </summary>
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

		/// <summary>
		/// None of the save-file settings has an initializer, so every path and name is null and
		/// every flag false until assigned.
		/// </summary>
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
		/// <summary>
		/// Public, unlike most settings here, and starts at 0.
		/// </summary>
		public int customerSearchHistory;

		private string sqlOrderResults;

        /// <summary>
        /// The port is kept as a string, while the timeout, wait and maximum are short.
        /// SmtpClient.Port is an int, so the port text must be converted before it is assigned
        /// there.
        /// </summary>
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

        /// <summary>
        /// Public and starts at 0 until assigned.
        /// </summary>
        public int intUpdateCurrentListMax;

        public int noteFileOption;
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

        #endregion

        #endregion

        #region VARIABLES, LANGUAGE

        /// <summary>
        /// Default English label texts. None is readonly, so each one can be overwritten at run
        /// time.
        /// </summary>
        private string strStandard_CustomerName = "Customer Name";
        private string strStandard_CustomerNumber = "Customer Number";
        private string strStandard_OrgNr = "Org Nr";
        private string strStandard_Order = "Order";
        private string strStandard_OrderAgreement = "Agreement";
        private string strStandard_OrderService = "Service";
        private string strStandard_OrderFee = "MonthFee";
        private string strStandard_Bill = "Invoice";
        private string strStandard_BillRemind = "Reminder";
        private string strStandard_CreditBill = "Credit Invoice";
        private string strStandard_Payment = "Payment";
        private string strStandard_OCRfile = "OCR file";
        private string strStandard_Customer = "Customer";
        private string strStandard_All = "All";
        private string strStandard_Yes = "Yes";
        private string strStandard_No = "No";
        private string strStandard_UnknownFormat = "Unknown Format";
        private string strStandard_Message = "Message";
        private string strStandard_ErrorMessage = "Error Message";
        private string strStandard_QuestionMessage = "Question Message";
        private string strStandard_CouldNotFindAny = "Could not find any";
        private string strStandard_ThatMatchesCriteria = "that matches your criteria";
        private string strStandard_Bills = "Invoices";
        private string strStandard_BillReminds = "Reminders";
        private string strStandard_CreditBills = "Credit Invoices";
        private string strStandard_Document = "Document";
        private string strStandard_Documents = "Documents";
        private string strStandard_DocumentCustomer = "Customer Card";
        private string strStandard_DocumentsCustomer = "Customer Cards";
        private string strStandard_DocumentAgreement = "Agreement";
        private string strStandard_DocumentsAgreement = "Agreements";
        private string strStandard_DocumentCancel = "Cancellation";
        private string strStandard_DocumentsCancel = "Cancellations";
        private string strStandard_Offer = "Offer";
        private string strStandard_Offers = "Offers";
        private string strStandard_Template = "Template";
        private string strStandard_TemplateService = "Service Template";
        private string strStandard_TemplateAgreement = "Agreement Template";
        private string strStandard_TemplateFee = "Monthly Fee Template";
        private string strStandard_CancelConfirm = "Cancel Confirmation";
        private string strStandard_Ticket = "Ticket";
        private string strStandard_Tickets = "Tickets";
        private string strStandard_Note = "Note";
        private string strStandard_TableNote = "Table Note";
        private string strStandard_Email = "Email";
        private string strStandard_EmailTemplate = "Email Template";
        private string strStandard_NewName = "New ...";
        private string strStandard_Search = "Search ...";
        private string strStandard_PrimaryConnection = "Primary Connection";
        private string strStandard_Company = "Company";
        private string strStandard_OurReference = "Our Reference";
        private string strStandard_YourReference = "Your Reference";
        private string strStandard_Verification = "Verification";
        private string strStandard_SearchString = "Search String";
        private string strStandard_Terminated = "Terminated";
        private string strStandard_StockTransaction = "Stock Transaction";
        private string strStandard_Custom = "Custom";
        private string strStandard_Files = "Files";
        private string strStandard_TextDocument = "Text Document";
        private string strStandard_PrintedFile = "Printed File";
        private string strStandard_StoredFileDatabase = "File Stored in Database";
        private string strStandard_StoredFileDirectory = "File Stored in Directory";
        private string strStandard_CreatedFiles = "Files Created";
        /// <summary>
        /// Written with angle brackets, unlike the other labels.
        /// </summary>
        private string strStandard_None = "<NONE>";

        #endregion

        /// <summary>
        /// The #region blocks nest, so this field sits inside the program settings region, and the
        /// control fields that follow sit outside every region.
        /// </summary>
        public short showToolTipListView;
        #endregion

        #endregion
        /// <summary>
        /// The control fields are only declared here. InitializeComponent creates each one, so they
        /// are null if any code reaches them before the constructor's call to it returns.
        /// </summary>
        private System.Windows.Forms.DateTimePicker dateTimePickerFrom;
		private System.Windows.Forms.DateTimePicker dateTimePickerTo;
		private System.Windows.Forms.Button buttonExport;
		/// <summary>
		/// comboBoxCompany and comboBoxCurrency are public, unlike the other controls, so other
		/// classes can read or set their items and selection directly.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxCompany;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.CheckBox checkBoxExported;
		private System.Windows.Forms.GroupBox groupBoxSearch;
		private System.Windows.Forms.GroupBox groupBoxExport;
		private System.Windows.Forms.Label labelNumber;
		private System.Windows.Forms.TextBox textBoxNumber;
		private System.Windows.Forms.CheckBox checkBoxMarkExported;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.SaveFileDialog saveFileDialog;
		private System.Windows.Forms.Label labelCurrency;
		public System.Windows.Forms.ComboBox comboBoxCurrency;

		private System.Windows.Forms.Label labelNumberTo;
		private System.Windows.Forms.TextBox textBoxNumberTo;
		private System.Windows.Forms.TextBox textBoxNumberFrom;
		private System.Windows.Forms.RadioButton radioButtonNotKeepNumber;
		private System.Windows.Forms.RadioButton radioButtonKeepNumber;
		private System.Windows.Forms.CheckBox checkBoxNotExported;
		private System.Windows.Forms.Label labelNumberFrom;
		private System.Windows.Forms.Label labelDateFrom;
		private System.Windows.Forms.GroupBox groupBoxDoExport;
		private System.Windows.Forms.ListView listViewDoExport;
		private System.Windows.Forms.ColumnHeader columnHeaderDoExport;
		private System.Windows.Forms.GroupBox groupBoxDontExport;
		private System.Windows.Forms.ListView listViewDontExport;
		private System.Windows.Forms.ColumnHeader columnHeaderDontExport;
        private Label labelSerie;
        private TextBox textBoxSerie;
        private Label labelSelectSerie;
        private TextBox textBoxSelectSerie;
        /// <summary>
        /// Constructed with the components container in InitializeComponent, so disposing
        /// components also disposes it. The other controls are released through the form's Controls
        /// collection.
        /// </summary>
        private ToolTip toolTip;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
	}
}
