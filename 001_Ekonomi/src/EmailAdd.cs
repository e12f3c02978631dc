/*
 * Declares the controls of an email-composing form and a large set of settings fields for each
 * form, then provides a step that releases the form's component container. The controls cover
 * several choices: a template, a sender (company, a custom address, or the template's sender), To
 * and Cc recipients taken from customer and reference checkboxes plus a free-text reference, and
 * an optional scheduled date and time. Most settings fields get their starting values from
 * MainDataSettings and MainConnectionSettings in field initializers. Those initializers run once
 * for each instance, before any constructor body, so later changes to the settings do not reach a
 * form that already exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace Ekonomi
{
	/// <summary>
	/// Summary description for EmailAdd.
	/// </summary>
	public partial class EmailAdd : System.Windows.Forms.Form
	{
		/// <summary>
		/// Public control fields can be read or set by code outside this class: the template box,
		/// sender and recipient options, the schedule controls and buttonOK. The label, group
		/// boxes, Show and Cancel buttons are private.
		/// </summary>
		private System.Windows.Forms.Label labelTemplate;
        public System.Windows.Forms.ComboBox comboBoxTemplate;
		private System.Windows.Forms.GroupBox groupBoxFrom;
		public System.Windows.Forms.TextBox textBoxFromCustom;
        public System.Windows.Forms.RadioButton radioButtonFromCustom;
		public System.Windows.Forms.RadioButton radioButtonFromCompany;
		private System.Windows.Forms.GroupBox groupBoxTo;
        public System.Windows.Forms.CheckBox checkBoxToBillReference;
        public System.Windows.Forms.CheckBox checkBoxToAllReferences;
		public System.Windows.Forms.CheckBox checkBoxToCustomer;
        public System.Windows.Forms.RadioButton radioButtonFromTemplate;
        public System.Windows.Forms.TextBox textBoxToSpecificReference;
        public System.Windows.Forms.CheckBox checkBoxToSpecificReference;
        /// <summary>
        /// The Cc fields mirror the To fields one for one: customer, all references, bill
        /// reference, and a specific reference with its own textbox.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxCc;
        public System.Windows.Forms.TextBox textBoxCcSpecificReference;
        public System.Windows.Forms.CheckBox checkBoxCcSpecificReference;
        public System.Windows.Forms.CheckBox checkBoxCcBillReference;
        public System.Windows.Forms.CheckBox checkBoxCcAllReferences;
        public System.Windows.Forms.CheckBox checkBoxCcCustomer;
        /// <summary>
        /// The date and the time of day are held in two separate DateTimePicker fields.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxScheduled;
        public System.Windows.Forms.DateTimePicker dateTimePickerTime;
        public System.Windows.Forms.DateTimePicker dateTimePickerDate;
        private System.Windows.Forms.Button buttonShow;
        public System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components;

        // Form variables
        bool formOpen = false;
        /// <summary>
        /// These public flags start false and can be set by outside code; boolLoadFinished stays
        /// false until some code assigns it.
        /// </summary>
        public bool insertWithoutFrom = false;
        public bool insertWithoutTo = false;
        public bool insertAsk = false;
        public bool boolLoadFinished = false;
        /// <summary>
        /// selectedLanguage and strDecimal have no initializer, so they are null until assigned.
        /// </summary>
        public string selectedLanguage;
        public string strDecimal;

        // Program version specific
        private bool releaseVersion = true;

        /// <summary>
        /// Without initializers the name and version stay null and the date is DateTime.MinValue
        /// until assigned.
        /// </summary>
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;

        // Autoscaling
        public double autoScaleRatioX = 1.0;
        /// <summary>
        /// The ratios default to 1.0 and the extras to 0.0, the neutral values for multiplying and
        /// adding, so a size of 100 scaled as 100 * 1.0 + 0.0 stays 100.
        /// </summary>
        public double autoScaleRatioY = 1.0;
        public double autoScaleExtraX = 0.0;
        public double autoScaleExtraY = 0.0;

        // Form colors
        public Color colorSavedText = System.Drawing.Color.Empty;
        /// <summary>
        /// Color.Empty marks each text color as not yet chosen; its IsEmpty is true, which no named
        /// or ARGB-built color reports.
        /// </summary>
        public Color colorChangedText = System.Drawing.Color.Empty;
        public Color colorInvalidText = System.Drawing.Color.Empty;

        // Server management
        public short connectionAttempt = 0;
        /// <summary>
        /// The attempt counter starts at 0 against a cap of 5. randNum is a single Random for each
        /// form; it is created at construction and, being readonly, cannot be replaced afterwards.
        /// </summary>
        public short maxConnectionAttempt = 5;
        public readonly Random randNum = new Random();

        // License type
        public short licenseType = -1;

        // PipeName management
        string serverKey = "";
        /// <summary>
        /// These key, pipe and history-query strings start as empty strings, not null.
        /// </summary>
        string serverPipe = "";
        string userDefinedServerKey = "";
        string strHistorySqlQuery = "";

        // ToolTips
        private System.Windows.Forms.ToolTip toolTipListView;

        // Helper string values
        public string mainDirectory; // from MainDataSettings
        /// <summary>
        /// Only mainDirectory is public; none of the directory fields has an initializer, so each
        /// is null until assigned.
        /// </summary>
        string formDirectory;
        string tempDirectory;
        string serverDirectory;
        string binDirectory;
        string resourcesDirectory;
        string exeDirectory;
        string databaseDirectory;
        string backupDirectory;
        string templateDirectory;
        string webDirectory;

        /// <summary>
        /// The load and save attempt limits and the delay between them are read from
        /// MainDataSettings once, when the form is constructed.
        /// </summary>
        private short maxLoadAttempts = MainDataSettings.MaxLoadAttempts;
        private short maxSaveAttempts = MainDataSettings.MaxSaveAttempts;
        private short timeBetweenSaveLoad = MainDataSettings.TimeBetweenSaveLoad;

        // Server and database management
        private bool boolLocalServer = MainConnectionSettings.LocalServer;
        /// <summary>
        /// Server, connection name, user name, password, TCP address and port are read from
        /// MainConnectionSettings once at construction. boolTcpClient has no initializer and so
        /// starts false, while the timeouts of 30, the 5 TCP attempts and the increment of 10 are
        /// fixed defaults.
        /// </summary>
        private string currentServer = MainConnectionSettings.Server;
        private string currentConnectionName = MainConnectionSettings.ConnectionName;
        private string currentUserName = MainConnectionSettings.UserName;
        private string currentUserPassword = MainConnectionSettings.UserPassword;
        private short serverTimeOut = 30;
        private bool boolTcpClient;
        private string currentTcpIPAdress = MainConnectionSettings.TcpIPAdress;
        private int currentTcpPort = MainConnectionSettings.TcpPort;
        private short serverTimeOutTcp = 30;
        private short serverAttemptsTcp = 5;
        private int serverTimeOutTcpIncrement = 10;
        /// <summary>
        /// The local machine, user and address strings and cultureSql are null until assigned.
        /// </summary>
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private System.Globalization.CultureInfo cultureSql;

        /// <summary>
        /// Being readonly with no initializer, timerWait can only be assigned in a constructor of
        /// this class; otherwise it remains null.
        /// </summary>
        readonly Timer timerWait;

        // We initiate the arrays
        MainDatabaseTables[] mainDatabaseTable = null;
        /// <summary>
        /// documentSize and the lookup arrays below start as null, not empty, so indexing one
        /// before it is filled throws a NullReferenceException; floatPixelPerCm starts at 0.
        /// </summary>
        DocumentSize[] documentSize = null;
        float floatPixelPerCm;

        Users[] user = null;
        Users2[] user2 = null;
        /// <summary>
        /// Unlike the arrays around them, loggedInUser and databaseConnection2 are created at
        /// construction, so they are not null from the start.
        /// </summary>
        Users2 loggedInUser = new Users2();
        Terms[] term = null;
        Units[] unit = null;
        public Currencies[] currency = null;
        Vats[] vat = null;
        PriceGroup[] priceGroup = null;
        DatabaseConnections[] databaseConnection = null;
        DatabaseConnections databaseConnection2 = new DatabaseConnections();
        Countries[] country = null;
        Backups[] backup = null;
        Titles[] title = null;
        StandardDiscounts[] standardDiscount = null;

        bool boolMessageValidate = true;
        bool boolMessageDelete = true;
        bool boolMessageHelp = true;

        /// <summary>
        /// The search result limit defaults to 1.
        /// </summary>
        short searchMaxResults = 1;

        /// <summary>
        /// Each number series below pairs a minimum, default 0, with a step, default 1; customer
        /// numbers also have a switch for generating them, off by default.
        /// </summary>
        long minimumOrderNumber = 0;
        bool separateOrderNumber = false;
        int increamentOrderNumber = 1;

        long minimumTicketNumber = 0;
        int increamentTicketNumber = 1;

        long minimumAgreementNumber = 0;
        int increamentAgreementNumber = 1;

        long minimumCustomerNumber = 0;
        int increamentCustomerNumber = 1;
        bool generateCustomerNumber = false;

        long minimumFeeNumber = 0;
        int increamentFeeNumber = 1;

        bool useAdvancedFileSettings = false;
        /// <summary>
        /// The verbatim strings keep the backslash literal, so each path is UserDir followed by
        /// \Settings.ee or \Users.ee, built once at construction.
        /// </summary>
        string fileNameFileSettings = MainDataSettings.UserDir + @"\Settings.ee";
        string fileNameFileUsers = MainDataSettings.UserDir + @"\Users.ee";

        short currentPasswordSecurity = 0;

        long minimumBillNumber = 0;
        int increamentBillNumber = 1;

        long minimumCreditBillNumber = 0;
        int increamentCreditBillNumber = 1;

        bool ocrUse = false;
        bool ocrCustomerNumber = false;
        bool ocrBillNumber = false;
        bool ocrOrganisationNumber = false;

        /// <summary>
        /// The three OCR part positions default to 1, 2 and 3, one each for customer number, bill
        /// number and organisation number. OCR use and every part start switched off, with lengths
        /// bounded 15 to 20 and fill set to "left".
        /// </summary>
        short ocrCustomerNumberOrder = 1;
        short ocrBillNumberOrder = 2;
        short ocrOrganisationNumberOrder = 3;

        short maximumOcrNumber = 20;
        short minimumOcrNumber = 15;
        string fillOcrNumber = "left";

        /// <summary>
        /// Reminder defaults: at most 3 reminders, a value of 180, and 2 decimals for amounts.
        /// </summary>
        short maxBillRemind = 3;
        short feeBillRemind = 180;
        bool maxOneBillRemind = false;
        bool boolRebillRees = false;
        bool boolUpdateFeeDescription = false;
        string strUpdateFeeDescription = "";
        short intDecimals = 2;

        /// <summary>
        /// Saved-file defaults: PNG at 300 resolution and 24 bit with transparency, automatic
        /// saving off.
        /// </summary>
        bool saveFileAuto = false;
        short saveFileResolution = 300;
        short saveFileBit = 24;
        string saveFileFormat = "PNG";
        bool saveFileTransparent = true;

        /// <summary>
        /// The per-document name and path strings are null and their date flags false until
        /// assigned.
        /// </summary>
        string saveFileNameBill;
        string saveFileNameBillRemind;
        string saveFileNameCreditBill;
        string saveFileNameDocumentCustomer;
        string saveFileNameDocumentAgreement;
        string saveFileNameDocumentCancel;
        string saveFileNameOffer;
        string saveFilePathBill;
        string saveFilePathBillRemind;
        string saveFilePathCreditBill;
        string saveFilePathDocumentCustomer;
        string saveFilePathDocumentAgreement;
        string saveFilePathDocumentCancel;
        string saveFilePathOffer;
        bool saveFileBillPrintDate;
        bool saveFileBillRemindPrintDate;
        bool saveFileCreditBillPrintDate;
        bool saveFileDocumentCustomerPrintDate;
        bool saveFileDocumentAgreementPrintDate;
        bool saveFileDocumentCancelPrintDate;
        bool saveFileOfferPrintDate;
        bool saveFileBillDocumentDate;
        bool saveFileBillRemindDocumentDate;
        bool saveFileCreditBillDocumentDate;
        bool saveFileDocumentCustomerDocumentDate;
        bool saveFileDocumentAgreementDocumentDate;
        bool saveFileDocumentCancelDocumentDate;
        bool saveFileOfferDocumentDate;

        /// <summary>
        /// PDF metadata and passwords start null, and every security and permission flag starts
        /// false.
        /// </summary>
        string pdfTitle = null;
        string pdfAuthor = null;
        string pdfSubject = null;
        string pdfKeywords = null;

        bool pdfSecurityBill = false;
        bool pdfSecurityBillRemind = false;
        bool pdfSecurityCreditBill = false;
        bool pdfSecurityDocumentAgreement = false;
        bool pdfSecurityDocumentCustomer = false;
        bool pdfSecurityDocumentCancel = false;

        string pdfUserPassword = null;
        string pdfOwnerPassword = null;
        bool pdfEncrypted40Bit = false;
        bool pdfPermitAccessibilityExtractContent = false;
        bool pdfPermitAnnotations = false;
        bool pdfPermitAssembleDocument = false;
        bool pdfPermitExtractContent = false;
        bool pdfPermitFormsFill = false;
        bool pdfPermitFullQualityPrint = false;
        bool pdfPermitModifyDocument = false;
        bool pdfPermitPrint = false;

        bool boolOptimizePerformance = true;
        short maxDropDown = 256;
        bool fillCustomerComboBoxes = true;
        bool boolInsertDocumentAgreement = true;
        bool boolInsertDocumentAgreementAsk = true;
        bool boolInsertDocumentCancel = true;
        bool boolInsertDocumentCancelAsk = true;
        bool boolAdvancedSearchAuto = false;
        bool boolAdvancedSearchOpen = false;
        bool boolUnmarkNewAuto = true;
        bool boolUnmarkNewDays = true;
        short intUnmarkNewDays = 30;
        bool boolIncludeAllSubstrings = false;
        public int customerSearchHistory = 20;

        /// <summary>
        /// The leading space lets this clause be appended directly to a query string. Rows are
        /// sorted by first name, then surname, name, organisation number and customer number.
        /// </summary>
        string sqlOrderResults = " ORDER BY Customers.CustomerFirstname, Customers.CustomerSurname, Customers.CustomerName, Customers.CustomerOrganisationNumber, Customers.CustomerNumber";

        /// <summary>
        /// The server and port start empty; emailTimeOut has no initializer and so starts at 0.
        /// </summary>
        string emailSmptServer = "";
        string emailPort = "";
        short emailTimeOut;

        string emailPickupDirectoryLocation = "";
        bool emailSpecifiedPickupDirectory = false;
        /// <summary>
        /// emailFileName is built from BinDir once, at construction.
        /// </summary>
        string emailFileName = MainDataSettings.BinDir + @"\email.ee";
        short emailWait = 100;
        short emailMax = 100;
        bool emailPreventSleepMode = true;

        /// <summary>
        /// The email user name and password start as empty strings and SSL starts off.
        /// </summary>
        string emailUsername = "";
        string emailPassword = "";
        bool emailSsl = false;

        /// <summary>
        /// cultureName is null until assigned.
        /// </summary>
        string cultureName = null;
        /// <summary>
        /// 65001 is the Windows code page number for UTF-8.
        /// </summary>
        public int encodingCodePage = 65001;
        public int intUpdateCurrentListMax = 3402;

        /// <summary>
        /// The note and customer file options default to 0 with empty folders.
        /// </summary>
        public int noteFileOption = 0;
        public string noteFileFolder = "";
        public int customerFileOption = 0;
        public string customerFileFolder = "";
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        /// <summary>
        /// The four city and country helper options all start off.
        /// </summary>
        public bool customerAddCities = false;
        public bool customerAddCitiesCapital = false;
        public bool customerSuggestCity = false;
        public bool customerSuggestCountry = false;

        /// <summary>
        /// The strStandard_ text fields have no initializers and stay null until assigned.
        /// </summary>
        string strStandard_CustomerName;
        string strStandard_CustomerNumber;
        string strStandard_OrgNr;
        string strStandard_Order;
        string strStandard_OrderAgreement;
        string strStandard_OrderService;
        string strStandard_OrderFee;
        string strStandard_Bill;
        string strStandard_BillRemind;
        string strStandard_CreditBill;
        string strStandard_Payment;
        string strStandard_OCRfile;
        string strStandard_Customer;
        string strStandard_All;
        string strStandard_Yes;
        string strStandard_No;
        string strStandard_UnknownFormat;
        string strStandard_Message;
        string strStandard_ErrorMessage;
        string strStandard_QuestionMessage;
        string strStandard_CouldNotFindAny;
        string strStandard_ThatMatchesCriteria;
        string strStandard_Bills;
        string strStandard_BillReminds;
        string strStandard_CreditBills;
        string strStandard_Document;
        string strStandard_Documents;
        string strStandard_DocumentCustomer;
        string strStandard_DocumentsCustomer;
        string strStandard_DocumentAgreement;
        string strStandard_DocumentsAgreement;
        string strStandard_DocumentCancel;
        string strStandard_DocumentsCancel;
        string strStandard_Offer;
        string strStandard_Offers;
        string strStandard_Template;
        string strStandard_TemplateService;
        string strStandard_TemplateAgreement;
        string strStandard_TemplateFee;
        string strStandard_CancelConfirm;
        string strStandard_Ticket;
        string strStandard_Tickets;
        string strStandard_Note;
        string strStandard_TableNote;
        string strStandard_Email;
        string strStandard_EmailTemplate;
        string strStandard_NewName;
        string strStandard_Search;
        string strStandard_PrimaryConnection;
        string strStandard_Company;
        string strStandard_OurReference;
        string strStandard_YourReference;
        string strStandard_Verification;
        string strStandard_SearchString;
        string strStandard_Terminated;
        string strStandard_StockTransaction;
        string strStandard_Custom;
        string strStandard_Files;
        string strStandard_TextDocument;

        string strStandard_PrintedFile;
        string strStandard_StoredFileDatabase;
        string strStandard_StoredFileDirectory;
        string strStandard_CreatedFiles;

        // Message types
        string strStandard_None;

        /// <summary>
        /// The list-view tooltip setting defaults to 4.
        /// </summary>
        public short showToolTipListView = 4;
        /// <summary>
        /// components has no initializer here, so it stays null unless assigned. The check skips
        /// Dispose in that case instead of throwing, and disposing the Container disposes every
        /// component added to it.
        /// </summary>
        private void DisposeComponents()
		{
            if ( components != null )
			{
				components.Dispose();
			}
		}
	}
}
