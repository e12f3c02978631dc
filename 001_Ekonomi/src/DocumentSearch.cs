using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Reflection.Emit;
using System.Runtime.Serialization.Formatters;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security;
using System.Text;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;
using System.Xml.Serialization;
using BarcodeLib;

namespace Ekonomi
{	
    /// <summary>
    /// Search document
    /// </summary>
    public partial class DocumentSearch: System.Windows.Forms.Form
    {
        // START VARIABLES =============================================================
        /// Controls that other forms read or fill are public and labels private. Making a public
        /// control private breaks any caller that reads the search criteria directly from it.
        /// </summary>
        
        /// Customer group filter. Like the company box, its items are filled from outside this
        /// file, so it starts empty.
        /// </summary>
        
        /// <summary>
        /// The search button is public and the clear and cancel buttons are private. Only the
        /// search button is exposed to other forms.
        /// </summary>
        
        /// <summary>
        /// Date range pair. The "to" and "from" pickers are separate controls with no link to each
        /// other, so nothing here stops "to" from being earlier than "from".
        /// </summary>
        /// <summary>
        /// The check box decides whether the date range takes part in the search. The pickers
        /// always hold some value, even when the check box is off.
        /// </summary>
        
        /// <summary>
        /// Yes and No are two separate check boxes rather than one radio pair. Both can be ticked,
        /// or neither.
        /// </summary>
        
        /// <summary>
        /// Currency filter. It is paired with checkBoxCurrency, so the chosen item only matters
        /// while that box is ticked.
        /// </summary>
        
        /// <summary>
        /// The Created check box sits apart from its pickers. It still gates
        /// dateTimePickerCreatedFrom and dateTimePickerCreatedTo below.
        /// </summary>
        
        
        
        
        /// <summary>
        /// Terminated follows the same two-box Yes/No pattern as Finalised and Accepted.
        /// </summary>
        
        /// <summary>
        /// Stays null unless designer code creates it. gb checks for null before disposing it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Starts false and is set elsewhere. Code that reads it before the form has opened sees
        /// false.
        /// </summary>
        private bool formOpen = false;
        
        
        
        
        
        // Form behaves differently if form was loaded for the first time.
        public bool firstLoad = true;
        /// <summary>
        /// Starts false. It pairs with firstLoad, which starts true, so early events can tell a
        /// load in progress from a finished one.
        /// </summary>
        public bool boolLoadFinished = false;

        // *****   GLOBALS   *****
        // Language in use
        public string selectedLanguage = "";
        /// <summary>
        /// Empty until the language and culture are read. Code that formats decimals before then
        /// gets an empty separator.
        /// </summary>
        public string strDecimal = "";

        // Compilation key
        private bool releaseVersion = true;

        // Program date and version collected from "AssemblyInfo.cs"
        private string thisProgramName;
        /// <summary>
        /// Filled from assembly information. Until then it is null, and the date keeps
        /// DateTime.MinValue.
        /// </summary>
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;

        // Form-size
        // Form elements (controls) do not adjust themselves automatically when font size
        // is changed.
        // By using these variables we can use the properties autoScaleRatioX and autoScaleRatioY
        // to resize and reposition all the elements (controls) on the form.
        // To use: set the properties equal to the ratio of the new and old font size
        public double autoScaleRatioX = 1, autoScaleRatioY = 1;

        // Extra width / height because font size change also affects the size of
        // text and other controls
        public double autoScaleExtraX = 1, autoScaleExtraY = 1;

        // Text color of text fields in tabs when information has been saved
        public Color colorSavedText = Color.Black;

        // Text color of text fields in tabs when information has been changed and is NOT yet saved
        public Color colorChangedText = Color.Blue;

        // Text color of text fields in tabs when invalid characters have been entered
        public Color colorInvalidText = Color.Red;

        // Connecting to the database (shared)
        public short connectionAttempt = 1, maxConnectionAttempt = 10;

        // Shared variables (valid for all forms)

        // Aleatory number generator
        public readonly Random randNum = new Random();

        // License type
        public short licenseType;

        // Current server
        private string serverKey;
        /// <summary>
        /// The server fields have no initial value, so they are null until the settings are loaded.
        /// </summary>
        private string serverPipe;
        private string userDefinedServerKey;

        // History search query. Save this to display it again when going back to the form.
        private string strHistorySqlQuery;

        // Tool tip list view
        private ToolTip toolTipListView;
        // END VARIABLES =============================================================

        
        // START GLOBALS =============================================================

        // Default values
        // Directory
        public string mainDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Only mainDirectory gets a value on construction. The subdirectories stay null until they
        /// are set from settings, so building paths from them before loading fails.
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

        // Security
        private short maxLoadAttempts;
        /// <summary>
        /// Load and save attempt limits and the delay between tries. These shorts default to 0
        /// until settings are read.
        /// </summary>
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;

        // Database
        private bool boolLocalServer;
        /// <summary>
        /// These hold database connection details, including a password kept in memory as a plain
        /// string.
        /// </summary>
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        /// <summary>
        /// Server timeout, a short with a default of 0 until set.
        /// </summary>
        private short serverTimeOut;

        // Tcp/Ip
        private bool boolTcpClient = false;
        /// <summary>
        /// Address and port for the TCP client. They are only meaningful while boolTcpClient is
        /// true, and boolTcpClient starts false.
        /// </summary>
        private string currentTcpIPAdress;
        private Int32 currentTcpPort;

        // Timeout
        private short serverTimeOutTcp;
        /// <summary>
        /// TCP timeout, attempt count and timeout increment all default to 0 until loaded.
        /// </summary>
        private short serverAttemptsTcp;
        private Int32 serverTimeOutTcpIncrement;

        // IP address
        private string localIpAddress;

        // Local computer info
        private string localMachineName;
        /// <summary>
        /// Local computer and user names stay null until read.
        /// </summary>
        private string localUserName;

        // Format for saving dates and decimal numbers to database
        private CultureInfo cultureSql;

        // Wait
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

        // Copy of database table
        private MainDatabaseTables[] mainDatabaseTable;

        // Document Size
        private DocumentSize[] documentSize;

        // Convert centimeter to pixel
        // Use this formula: 1 centimeter = 0.39370078740157 inch
        private float floatPixelPerCm;

        // Users
        private Users[] user;
        /// <summary>
        /// Two user arrays and the logged-in user. All are null until filled, so indexing them
        /// earlier throws.
        /// </summary>
        private Users2[] user2;

        // Terms
        private Terms[] term;

        // Units
        private Units[] unit;

        // Currency

        // VAT
        private Vats[] vat;

        // Price group
        private PriceGroup[] priceGroup;

        // Databse connections
        private DatabaseConnections[] databaseConnection;
        /// <summary>
        /// A single connection kept apart from the databaseConnection array.
        /// </summary>

        // Countries
        private Countries[] country;

        // Backup
        private Backups[] backup;

        // Titles

        // Standard Discounts
        private StandardDiscounts[] standardDiscount;

        // Options (obsolete)
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        // Customers
        private short searchMaxResults;

        // Order
        private long minimumOrderNumber;
        /// <summary>
        /// Order numbering. The increment starts at 1, while the minimum number defaults to 0 until
        /// set.
        /// </summary>
        private bool separateOrderNumber = false;
        private int increamentOrderNumber = 1;

        // Ticket
        private long minimumTicketNumber;
        /// <summary>
        /// Ticket numbering follows the same rule, with a default increment of 1.
        /// </summary>
        private int increamentTicketNumber = 1;

        // Agreement
        private long minimumAgreementNumber;
        /// <summary>
        /// Agreement numbering follows the same rule, with a default increment of 1.
        /// </summary>
        private int increamentAgreementNumber = 1;

        // Customer
        private long minimumCustomerNumber;
        /// <summary>
        /// Customer numbering has a default increment of 1. Whether numbers are generated at all
        /// follows generateCustomerNumber, which defaults to false.
        /// </summary>
        private int increamentCustomerNumber = 1;
        private bool generateCustomerNumber;

        // Fee
        private long minimumFeeNumber;
        /// <summary>
        /// Fee numbering follows the same rule, with a default increment of 1.
        /// </summary>
        private int increamentFeeNumber = 1;

        // Advanced File settings
        private bool useAdvancedFileSettings;
        /// <summary>
        /// The file name only applies while useAdvancedFileSettings is true.
        /// </summary>
        private string fileNameFileSettings;

        // Advanced user settings
        private string fileNameFileUsers;
        /// <summary>
        /// Password security level, a short that defaults to 0.
        /// </summary>
        private short currentPasswordSecurity;

        // Save bill information
        private long minimumBillNumber;
        /// <summary>
        /// Unlike order, ticket, agreement, customer and fee numbering, the bill increment has no
        /// initializer and stays 0 until loaded.
        /// </summary>
        private int increamentBillNumber;

        // Save credit bill information
        private long minimumCreditBillNumber;
        /// <summary>
        /// The credit bill increment also has no initializer and stays 0 until loaded.
        /// </summary>
        private int increamentCreditBillNumber;
        
        // OCR
        private bool ocrUse;
        /// <summary>
        /// Each OCR part has an on flag and its own order value. The maximum and minimum OCR
        /// lengths and the fill text default to 0 and null.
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

        // Bill remind
        private short maxBillRemind;
        /// <summary>
        /// Bill reminder limits. maxOneBillRemind is a separate flag from the numeric maximum.
        /// </summary>
        private short feeBillRemind;
        private bool maxOneBillRemind;

        // Rebill rees
        private bool boolRebillRees;

        // Update fee description
        private bool boolUpdateFeeDescription;
        /// <summary>
        /// The description text applies only while boolUpdateFeeDescription is true.
        /// </summary>
        private string strUpdateFeeDescription;

        // Number format to print when generating documents
        private short intDecimals;

        // Save file when printing / automatically
        private bool saveFileAuto;
        /// <summary>
        /// Settings for saving files: resolution, bit depth, format and transparency. The numbers
        /// default to 0 and the format to null until loaded.
        /// </summary>
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;

        // Save file name
        private string saveFileNameBill;
        /// <summary>
        /// One name, path and date option per document type. When adding a document type, add an
        /// entry to each of these groups.
        /// </summary>
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;

        // Save file path
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;

        // Save file date
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileOfferPrintDate;

        // Append document date to new file path
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;

        // Save PDF Settings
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
        /// <summary>
        /// PDF passwords kept as plain strings. The permission flags below all default to false.
        /// </summary>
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

        // Optimize performance of list
        private bool boolOptimizePerformance;

        // Maximum number of items in drop down list in customer form
        private short maxDropDown;

        // Fill customer comboboxes
        private bool fillCustomerComboBoxes;

        // Insert document agreement
        private bool boolInsertDocumentAgreement;
        /// <summary>
        /// Each insert option has a companion Ask flag, kept apart from the option itself.
        /// </summary>
        private bool boolInsertDocumentAgreementAsk;

        // Insert document cancel
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;

        // Advanced search
        private bool boolAdvancedSearchAuto;
        /// <summary>
        /// Advanced search options, read from settings and defaulting to false.
        /// </summary>
        private bool boolAdvancedSearchOpen;

        // Unmark new
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        /// <summary>
        /// The day count is only used together with boolUnmarkNewDays.
        /// </summary>
        private short intUnmarkNewDays;

        // All substrings
        private bool boolIncludeAllSubstrings = true;

        // Search result history
        public int customerSearchHistory = 1;

        // Result order
        private string sqlOrderResults;

        // E-mail
        // Smtp server
        private string emailSmptServer;
        /// <summary>
        /// The port is held as a string, not a number, so it must be parsed where it is used.
        /// </summary>
        private string emailPort;
        private short emailTimeOut;

        // Pickup directory if local server is used
        private string emailPickupDirectoryLocation;
        /// <summary>
        /// The pickup directory only applies while emailSpecifiedPickupDirectory is true.
        /// </summary>
        private bool emailSpecifiedPickupDirectory;

        // E-mail file name
        private string emailFileName;

		// E-mail wait
		private short emailWait;

		// E-mail max
		private short emailMax;

		// E-mail prevent sleep mode
		private bool emailPreventSleepMode;

		// E-mail username
        private string emailUsername;

        // E-mail password
        private string emailPassword;

        // E-mail encryption
        private bool emailSsl;

        // System culture name
        private string cultureName;

        // Encoding
        public int encodingCodePage = 1252;

        // Number of rows to browse through and check for changes of "UpdateCurrentList" 
        public int intUpdateCurrentListMax = 0;

        // Notes
        public int noteFileOption = 0;
        /// <summary>
        /// Note storage option and folder. The folder starts as an empty string, not null.
        /// </summary>
        public string noteFileFolder = "";

        // Customer Notes
        public int customerFileOption = 0;
        /// <summary>
        /// Customer note storage uses the same pattern, with an empty folder by default.
        /// </summary>
        public string customerFileFolder = "";


        // Text Documents
        public string saveFileNameTextDocument = "";
        /// <summary>
        /// Text document save settings start empty or false rather than null.
        /// </summary>
        public string saveFilePathTextDocument = "";
        public bool saveFileDateTextDocument = false;

        // Customer suggest memory
        public bool customerAddCities;
        /// <summary>
        /// Customer suggestion flags are public and default to false.
        /// </summary>
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;






        // STANDARD TEXTS
        //New customer form
        private string strStandard_CustomerName;
        /// <summary>
        /// Standard texts for each language. They are null until the language strings are loaded,
        /// so showing one earlier gives nothing.
        /// </summary>
        private string strStandard_CustomerNumber;
        private string strStandard_OrgNr;

        // Common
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

        // Functions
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

        // Tabs
        private string strStandard_PrimaryConnection;
        /// <summary>
        /// Tab texts, loaded with the other standard texts.
        /// </summary>
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;     
    
        // Documents
        private string strStandard_Files;
        /// <summary>
        /// File and document texts, loaded with the other standard texts.
        /// </summary>
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;

        // Customer Info form
        private string strStandard_None;
        // END STANDARD TEXTS


        // Show tool tip in list view
        public short showToolTipListView;
        // END GLOBALS =============================================================

        private void DisposeComponents() {
            // Disposal only runs when components was created, so a form built without designer
            // components does not fail here.
            if(components != null) {
                components.Dispose();
            }
        }
    }
}
