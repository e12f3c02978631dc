// coding: utf-8

namespace Ekonomi {
    using System;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO.Compression;
    using System.Management;
    using System.Management.Instrumentation;
    using System.Net.Mail;
    using System.Globalization;
    using System.Data.Odbc;
    using System.Drawing.Printing;
    using System.Threading;
    using System.Web;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using System.DirectoryServices;
    using BarcodeLib;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Security.Cryptography;
    using System.ComponentModel;
    using System.Security.Principal;
    using System.Security.AccessControl;

    public partial class SettingsPdf : Form {
        /// <summary>
        /// The controls are public, so other forms can read or set them directly.
        /// </summary>
        public System.Windows.Forms.Label labelUserPassword;
        /// <summary>
        /// MaxLength caps typed input at 30 characters. The limit applies to typing only and does
        /// not apply to text assigned in code.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxUserPassword;
        /// <summary>
        /// This box has the same 30 character typing limit as the user password box.
        /// </summary>
        public System.Windows.Forms.TextBox textBoxOwnerPassword;
        public System.Windows.Forms.Label labelOwnerPassword;
        public System.Windows.Forms.CheckBox checkBoxPdfBill;
        public System.Windows.Forms.CheckBox checkBoxPdfBillRemind;
        public System.Windows.Forms.CheckBox checkBoxPdfCreditBill;
        public System.Windows.Forms.CheckBox checkBoxPdfDocumentCustomer;
        public System.Windows.Forms.CheckBox checkBoxPdfDocumentAgreement;
        public System.Windows.Forms.CheckBox checkBoxPdfDocumentCancel;
        /// <summary>
        /// The checkbox text says that checking it selects 40 bit instead of 128 bit encryption.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxPdfEncrypt40bit;
        public System.Windows.Forms.CheckBox checkBoxPermitAccessibilityExtractContent;
        public System.Windows.Forms.CheckBox checkBoxPermitAssembleDocument;
        public System.Windows.Forms.CheckBox checkBoxPermitExtractContent;
        public System.Windows.Forms.CheckBox checkBoxPermitFormsFill;
        public System.Windows.Forms.CheckBox checkBoxPermitModifyDocument;
        public System.Windows.Forms.CheckBox checkBoxPermitFullQualityPrint;
        public System.Windows.Forms.CheckBox checkBoxPermitAnnotations;
        public System.Windows.Forms.CheckBox checkBoxPermitPrint;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// This stays null unless it is assigned elsewhere, which is why DisposeComponents checks
        /// it first.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Public so that other forms can read whether loading has finished.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// The autoScale values are public and are set from outside. Only the Extra pair is read in
        /// the shown code, in ResizeFormOnce.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        /// <summary>
        /// Added, after rounding to the nearest integer, to the form's width in ResizeFormOnce.
        /// </summary>
        public double autoScaleExtraX;
        /// <summary>
        /// Added, after rounding to the nearest integer, to the form's height in ResizeFormOnce.
        /// </summary>
        public double autoScaleExtraY;

        public Color colorSavedText; // Färg på text i textboxes som indikerar "sparade" data.
        public Color colorChangedText; // Färg på text i textboxes som indikerar "ändrade" data som inte sparats ännu.
        public Color colorInvalidText; // Färg på text i textboxes som indikerar felaktig inmatning i textboxen.

        public short connectionAttempt; // Antal försök att öppna databas-kopplingen som gjorts.
        public short maxConnectionAttempt; // Max antal försök att öppna databas-kopplingen som gjorts.
        /// <summary>
        /// Readonly, so the reference can only be assigned in a declaration or a constructor.
        /// </summary>
        public readonly Random randNum;
        public short licenseType;

        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;

        private string strHistorySqlQuery; // Används för att repetera databas-sök.
        private ToolTip toolTipListView;

        public string mainDirectory;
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
        
        // Parameters to avoid "file used by another process" at loading and saving data.
        private short maxLoadAttempts; // Used at opening files with data from files.
        private short maxSaveAttempts; // Used at saving files with data to files.
        private short timeBetweenSaveLoad; // Used at opening/saving files with data from/to file.
        
        private bool boolLocalServer;
        private string currentServer; 
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword; 
        
        private short serverTimeOut; // Server local sqlqueries.
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp; // antal uppräkningar
        private int serverTimeOutTcpIncrement; // uppräkning
        
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        
        /// <summary>
        /// Formatting values with en-US gives the same decimal and date format in SQL text whatever
        /// the user's culture is.
        /// </summary>
        private CultureInfo cultureSql; // Props for "en-US" culture info. Används för att fylla i sql-fråga i enhetliga format.

        /// <summary>
        /// Readonly, so the timer instance cannot be replaced after construction.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait; // Används för att avbryta/fortsätta program.
        private MainDatabaseTables[] mainDatabaseTable; // Används för tabell-information.
        private DocumentSize[] documentSize; // Används för sid-storlekar.
        private float floatPixelPerCm;
        private Users[] user; // Används för att hålla inloggade användares inställningar.
        private Users2[] user2; // Används för att hålla inloggade användares inställningar.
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
        
        // Bools for if yes/no MessageFrom was clicked.
        private bool boolMessageValidate; // Används för att se om "Ja" knappen klickats i delete-, save-, ... message dialogen.
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        // Program properties
        private short searchMaxResults; // Anger max antal poster som utskrivs i senaste sökning.
        /// <summary>
        /// Numbers advance by increamentOrderNumber on each lookup. For example, with a minimum of
        /// 1000 and an increment of 1, the next lookups give 1001, 1002 and so on. An increment of
        /// 0 would give the same number on every lookup.
        /// </summary>
        private long minimumOrderNumber; // Anger högsta ordernummer angett i settings eller högsta ordernummer i databasens orderdel, ordernumret ökas med increamentOrderNumber för varje uppslag till databasen.
        private bool separateOrderNumber; // Om en separat nummerserie ska användas för ej bekräftade offerter.
        private int increamentOrderNumber; // Ökningen som sker vid nummeruppslag till databasens orderdel.
        private long minimumTicketNumber; // Anger högsta ticketnumret angett i settings eller högsta ticketnumret i databasens ticketdel, ticketnumret ökas med increamentTicketNumber för varje uppslag till databasen.
        private int increamentTicketNumber; // Ökningen som sker vid nummeruppslag till databasens ticketdel.
        private long minimumAgreementNumber; // Anger högsta avtalsnumret angett i settings eller högsta avtalsnumret i databasens avtalsdel, avtalsnumret ökas med increamentAgreementNumber för varje uppslag till databasen.
        private int increamentAgreementNumber; // Ökningen som sker vid nummeruppslag till databasens avtalsdel.
        private long minimumCustomerNumber; // Anger högsta kundnumret angett i settings eller högsta kundnumret i databasens kunddel, kundnumret ökas med increamentNumber för varje uppslag till databasen.
        private int increamentCustomerNumber; // Ökningen som sker vid nummeruppslag till databasens kunddel.
        private bool generateCustomerNumber;
        private long minimumFeeNumber; // Anger högsta avgiftsnumret angett i settings eller högsta avgiftsnumret i databasens avgiftsdel, avgiftsnumret ökas med increamentFeeNumber för varje uppslag till databasen.
        private int increamentFeeNumber; // Ökningen som sker vid nummeruppslag till databasens avgiftsdel.
        private bool useAdvancedFileSettings; // om det ska visas ut huruvida inställnings- och användarfil ska sparas och hämtas från lokal disk eller från server
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        /// <summary>
        /// The only valid values are 0, 1 and 2, as listed in the comment above.
        /// </summary>
        private short currentPasswordSecurity; // Aktuell lösenordssäkerhet, 0=lösenord krävs ej, 1=lösenorden används, men alla behöver ej använda dem, 2=alla måste använda lösenorden
        private long minimumBillNumber; // Anger högsta fakturanumret angett i settings eller högsta fakturanumret i databasens fakturadel, fakturanumret ökas med increamentBillNumber för varje uppslag till databasen.
        private int increamentBillNumber; // Ökningen som sker vid nummeruppslag till databasens fakturadel.
        private long minimumCreditBillNumber; // Anger högsta kreditfakturanumret angett i settings eller högsta kreditfakturanumret i databasens fakturadel, kreditfakturanumret ökas med increamentCreditBillNumber för varje uppslag till databasen.
        private int increamentCreditBillNumber; // Ökningen som sker vid nummeruppslag till databasens fakturadel.
        private bool ocrUse; // inleder OCR i settings
        private bool ocrCustomerNumber; // Om en ocr-sträng ska genereras med kundnummer.
        private bool ocrBillNumber; // Om en ocr-sträng ska genereras med fakturanummer.
        private bool ocrOrganisationNumber; // Om en ocr-sträng ska genereras med organisationsnummer.
        private short ocrCustomerNumberOrder; // Numerisk ordningsföljd igenom sammansatt sträng.
        private short ocrBillNumberOrder; // Numerisk ordningsföljd igenom sammansatt sträng.
        private short ocrOrganisationNumberOrder; // Numerisk ordningsföljd igenom sammansatt sträng.
        private short maximumOcrNumber; // Längd enbart på OCR-delen.
        private short minimumOcrNumber; // Längd enbart på OCR-delen.
        private string fillOcrNumber;
        private short maxBillRemind;
        /// <summary>
        /// The only valid values are 0, 1 and 2, as listed in the comment above.
        /// </summary>
        private short feeBillRemind; // anger på vilken nivå avgiftsgenereringen sker, 0=konto, 1=kund, 2=avtal
        private bool maxOneBillRemind; // anger om avgifter ska ligga med på samma påminnelse eller inte
        private bool boolRebillRees; // om ändring av faktureringstext ska ske på alla relaterade tabeller.
        private bool boolUpdateFeeDescription; // Anger om fritextändring på avtal ska ändras på avtalets avgifter.
        private string strUpdateFeeDescription; // Avtalsbeskrivning som används för att uppdatera avgifterna knutna till avtalet.
        private short intDecimals;
        private bool saveFileAuto; // Pdf-filer med underlag till fakturor/påminnelser/kreditfakturor sparas i angiven filöppning alltid (utan att fråga).
        /// <summary>
        /// The stored value is the step number, 1 to 4, and not the resolution itself.
        /// </summary>
        private short saveFileResolution; // Upplösning på graden som används är 100 (1), 150 (2), 300 (3) eller 600 (4).
        private short saveFileBit; // Antal bitar på pdfen som skapas.
        private string saveFileFormat; // skapa en pdf-fil med tillhörande bilaga, skapa en pdf-fil med tillhörande tif-bilaga, skapa en tif-fil eller skapa en pdf-fil
        private bool saveFileTransparent; // om bakgrunden i tif-filen, som skapats, ska vara transparent eller inte.
        private string saveFileNameBill; // suffixet, robust namnsättning
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathBill; // filens prefix
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;
        private bool saveFileBillPrintDate; // anger om det sker ett tillägg till filnamnet av aktuellt datum eller ett versonstillägg och dylikt.
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileBillDocumentDate; // om utskrivet fakturadatum ska skrivas ut eller om aktuellt (dagens) datum ska skrivas ut
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;
        private string pdfTitle; // Pdf document properties that are created.
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        /// <summary>
        /// The pdfSecurity flags choose which document types get protection, one flag for each
        /// checkbox in the left column.
        /// </summary>
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        /// <summary>
        /// This field holds the password in plain text in memory.
        /// </summary>
        private string pdfUserPassword;
        /// <summary>
        /// This field also holds the password in plain text in memory.
        /// </summary>
        private string pdfOwnerPassword;
        /// <summary>
        /// When this is true, the weaker 40 bit encryption is used instead of 128 bit, which
        /// matches the checkbox text.
        /// </summary>
        private bool pdfEncrypted40Bit;
        /// <summary>
        /// The pdfPermit flags are the reader actions that correspond to the Permit checkboxes in
        /// the right column.
        /// </summary>
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool boolOptimizePerformance;
        private short maxDropDown; // Maximum number of drop down rows for ComboBoxes.
        private bool fillCustomerComboBoxes; // Anger om kundcomboboxarna ska fyllas i sett-/custcomb-klasserna.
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

        // Properties for Email-settings.
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName; // Mottagarnas namn som kan innehålla mottagarens fullständiga email-address.
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode; // Anger om datorn ska förhindra vilolägen under tiden applikationen är igång.
        private string emailUsername;
        /// <summary>
        /// Like the PDF passwords, this field holds the password in plain text in memory.
        /// </summary>
        private string emailPassword;
        private bool emailSsl; // Om datorn ska skicka epost med kryptering.
        private string cultureName;
        public int encodingCodePage;
        
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        public bool customerAddCities; // Anger om inlagd ort ska spara den orten i ortdatabasen eller inte.
        public bool customerAddCitiesCapital; // Anger om inlagd ort ska sparas med versal eller gemen i ortdatabasen.
        public bool customerSuggestCity; // Anger om en tidigare angiven ort ska föreslås för nästa kund som läggs upp vid nyskapande av kund.
        public bool customerSuggestCountry; // Anger om ett tidigare angivet land ska föreslås för nästa kund som läggs upp vid nyskapande av kund.
        
        // Localized strings for standards that should always exist.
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

        /// <summary>
        /// db.Custom
        /// </summary>
        private string strStandard_Custom;

        /// <summary>
        /// db.Files
        /// </summary>
        private string strStandard_Files;

        /// <summary>
        /// db.TextDocument
        /// </summary>
        private string strStandard_TextDocument;

        /// <summary>
        /// db.Specified
        /// </summary>
        private string strStandard_PrintedFile;

        /// <summary>
        /// db.StoreInDatabase
        /// </summary>
        private string strStandard_StoredFileDatabase;

        /// <summary>
        /// db.StoreInFolder
        /// </summary>
        private string strStandard_StoredFileDirectory;

        private string strStandard_CreatedFiles;
        private string strStandard_None;
        public short showToolTipListView;

        /// <summary>
        /// Disposes the designer container only when it exists. The field starts as null, and
        /// InitializeComponent never assigns it.
        /// </summary>
        private void DisposeComponents() {
            if (components != null) {
                components.Dispose();
            }
        }

        /// <summary>
        /// Builds the dialog's controls. TabIndex follows the visual order: the user password, then
        /// the owner password, then 40 bit, then the document types in the left column, then the
        /// permissions in the right column, and finally Stäng.
        /// </summary>
        private void InitializeComponent() {
            this.labelUserPassword = new System.Windows.Forms.Label();
            this.textBoxUserPassword = new System.Windows.Forms.TextBox();
            this.textBoxOwnerPassword = new System.Windows.Forms.TextBox();
            this.labelOwnerPassword = new System.Windows.Forms.Label();
            this.checkBoxPdfBill = new System.Windows.Forms.CheckBox();
            this.checkBoxPdfBillRemind = new System.Windows.Forms.CheckBox();
            this.checkBoxPdfCreditBill = new System.Windows.Forms.CheckBox();
            this.checkBoxPdfDocumentCustomer = new System.Windows.Forms.CheckBox();
            this.checkBoxPdfDocumentAgreement = new System.Windows.Forms.CheckBox();
            this.checkBoxPdfDocumentCancel = new System.Windows.Forms.CheckBox();
            this.checkBoxPdfEncrypt40bit = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitAccessibilityExtractContent = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitAssembleDocument = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitExtractContent = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitFormsFill = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitModifyDocument = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitFullQualityPrint = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitAnnotations = new System.Windows.Forms.CheckBox();
            this.checkBoxPermitPrint = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelUserPassword
            // 
            this.labelUserPassword.AutoSize = true;
            this.labelUserPassword.Location = new System.Drawing.Point(9, 15);
            this.labelUserPassword.Name = "labelUserPassword";
            this.labelUserPassword.Size = new System.Drawing.Size(105, 13);
            this.labelUserPassword.TabIndex = 0;
            this.labelUserPassword.Text = "Lösenord användare";
            // 
            // textBoxUserPassword
            // 
            this.textBoxUserPassword.Location = new System.Drawing.Point(178, 12);
            this.textBoxUserPassword.MaxLength = 30;
            this.textBoxUserPassword.Name = "textBoxUserPassword";
            this.textBoxUserPassword.Size = new System.Drawing.Size(151, 20);
            this.textBoxUserPassword.TabIndex = 1;
            // 
            // textBoxOwnerPassword
            // 
            this.textBoxOwnerPassword.Location = new System.Drawing.Point(178, 38);
            this.textBoxOwnerPassword.MaxLength = 30;
            this.textBoxOwnerPassword.Name = "textBoxOwnerPassword";
            this.textBoxOwnerPassword.Size = new System.Drawing.Size(151, 20);
            this.textBoxOwnerPassword.TabIndex = 3;
            // 
            // labelOwnerPassword
            // 
            this.labelOwnerPassword.AutoSize = true;
            this.labelOwnerPassword.Location = new System.Drawing.Point(9, 41);
            this.labelOwnerPassword.Name = "labelOwnerPassword";
            this.labelOwnerPassword.Size = new System.Drawing.Size(128, 13);
            this.labelOwnerPassword.TabIndex = 2;
            this.labelOwnerPassword.Text = "Lösenord dokumentägare";
            // 
            // checkBoxPdfBill
            // 
            this.checkBoxPdfBill.AutoSize = true;
            this.checkBoxPdfBill.Location = new System.Drawing.Point(12, 119);
            this.checkBoxPdfBill.Name = "checkBoxPdfBill";
            this.checkBoxPdfBill.Size = new System.Drawing.Size(65, 17);
            this.checkBoxPdfBill.TabIndex = 5;
            this.checkBoxPdfBill.Text = "Fakturor";
            this.checkBoxPdfBill.UseVisualStyleBackColor = true;
            // 
            // checkBoxPdfBillRemind
            // 
            this.checkBoxPdfBillRemind.AutoSize = true;
            this.checkBoxPdfBillRemind.Location = new System.Drawing.Point(12, 142);
            this.checkBoxPdfBillRemind.Name = "checkBoxPdfBillRemind";
            this.checkBoxPdfBillRemind.Size = new System.Drawing.Size(83, 17);
            this.checkBoxPdfBillRemind.TabIndex = 6;
            this.checkBoxPdfBillRemind.Text = "Påminnelser";
            this.checkBoxPdfBillRemind.UseVisualStyleBackColor = true;
            // 
            // checkBoxPdfCreditBill
            // 
            this.checkBoxPdfCreditBill.AutoSize = true;
            this.checkBoxPdfCreditBill.Location = new System.Drawing.Point(12, 165);
            this.checkBoxPdfCreditBill.Name = "checkBoxPdfCreditBill";
            this.checkBoxPdfCreditBill.Size = new System.Drawing.Size(89, 17);
            this.checkBoxPdfCreditBill.TabIndex = 7;
            this.checkBoxPdfCreditBill.Text = "Kreditfakturor";
            this.checkBoxPdfCreditBill.UseVisualStyleBackColor = true;
            // 
            // checkBoxPdfDocumentCustomer
            // 
            this.checkBoxPdfDocumentCustomer.AutoSize = true;
            this.checkBoxPdfDocumentCustomer.Location = new System.Drawing.Point(12, 188);
            this.checkBoxPdfDocumentCustomer.Name = "checkBoxPdfDocumentCustomer";
            this.checkBoxPdfDocumentCustomer.Size = new System.Drawing.Size(98, 17);
            this.checkBoxPdfDocumentCustomer.TabIndex = 8;
            this.checkBoxPdfDocumentCustomer.Text = "Kunddokument";
            this.checkBoxPdfDocumentCustomer.UseVisualStyleBackColor = true;
            // 
            // checkBoxPdfDocumentAgreement
            // 
            this.checkBoxPdfDocumentAgreement.AutoSize = true;
            this.checkBoxPdfDocumentAgreement.Location = new System.Drawing.Point(12, 211);
            this.checkBoxPdfDocumentAgreement.Name = "checkBoxPdfDocumentAgreement";
            this.checkBoxPdfDocumentAgreement.Size = new System.Drawing.Size(102, 17);
            this.checkBoxPdfDocumentAgreement.TabIndex = 9;
            this.checkBoxPdfDocumentAgreement.Text = "Avtalsdokument";
            this.checkBoxPdfDocumentAgreement.UseVisualStyleBackColor = true;
            // 
            // checkBoxPdfDocumentCancel
            // 
            this.checkBoxPdfDocumentCancel.AutoSize = true;
            this.checkBoxPdfDocumentCancel.Location = new System.Drawing.Point(12, 234);
            this.checkBoxPdfDocumentCancel.Name = "checkBoxPdfDocumentCancel";
            this.checkBoxPdfDocumentCancel.Size = new System.Drawing.Size(143, 17);
            this.checkBoxPdfDocumentCancel.TabIndex = 10;
            this.checkBoxPdfDocumentCancel.Text = "Uppsägningsbekräftelser";
            this.checkBoxPdfDocumentCancel.UseVisualStyleBackColor = true;
            // 
            // checkBoxPdfEncrypt40bit
            // 
            this.checkBoxPdfEncrypt40bit.AutoSize = true;
            this.checkBoxPdfEncrypt40bit.Location = new System.Drawing.Point(12, 73);
            this.checkBoxPdfEncrypt40bit.Name = "checkBoxPdfEncrypt40bit";
            this.checkBoxPdfEncrypt40bit.Size = new System.Drawing.Size(140, 17);
            this.checkBoxPdfEncrypt40bit.TabIndex = 4;
            this.checkBoxPdfEncrypt40bit.Text = "40 bit (istället för 128 bit)";
            this.checkBoxPdfEncrypt40bit.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitAccessibilityExtractContent
            // 
            this.checkBoxPermitAccessibilityExtractContent.AutoSize = true;
            this.checkBoxPermitAccessibilityExtractContent.Location = new System.Drawing.Point(238, 73);
            this.checkBoxPermitAccessibilityExtractContent.Name = "checkBoxPermitAccessibilityExtractContent";
            this.checkBoxPermitAccessibilityExtractContent.Size = new System.Drawing.Size(191, 17);
            this.checkBoxPermitAccessibilityExtractContent.TabIndex = 11;
            this.checkBoxPermitAccessibilityExtractContent.Text = "Permit Accessibility Extract Content";
            this.checkBoxPermitAccessibilityExtractContent.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitAssembleDocument
            // 
            this.checkBoxPermitAssembleDocument.AutoSize = true;
            this.checkBoxPermitAssembleDocument.Location = new System.Drawing.Point(238, 119);
            this.checkBoxPermitAssembleDocument.Name = "checkBoxPermitAssembleDocument";
            this.checkBoxPermitAssembleDocument.Size = new System.Drawing.Size(155, 17);
            this.checkBoxPermitAssembleDocument.TabIndex = 13;
            this.checkBoxPermitAssembleDocument.Text = "Permit Assemble Document";
            this.checkBoxPermitAssembleDocument.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitExtractContent
            // 
            this.checkBoxPermitExtractContent.AutoSize = true;
            this.checkBoxPermitExtractContent.Location = new System.Drawing.Point(238, 142);
            this.checkBoxPermitExtractContent.Name = "checkBoxPermitExtractContent";
            this.checkBoxPermitExtractContent.Size = new System.Drawing.Size(131, 17);
            this.checkBoxPermitExtractContent.TabIndex = 14;
            this.checkBoxPermitExtractContent.Text = "Permit Extract Content";
            this.checkBoxPermitExtractContent.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitFormsFill
            // 
            this.checkBoxPermitFormsFill.AutoSize = true;
            this.checkBoxPermitFormsFill.Location = new System.Drawing.Point(238, 165);
            this.checkBoxPermitFormsFill.Name = "checkBoxPermitFormsFill";
            this.checkBoxPermitFormsFill.Size = new System.Drawing.Size(101, 17);
            this.checkBoxPermitFormsFill.TabIndex = 15;
            this.checkBoxPermitFormsFill.Text = "Permit Forms Fill";
            this.checkBoxPermitFormsFill.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitModifyDocument
            // 
            this.checkBoxPermitModifyDocument.AutoSize = true;
            this.checkBoxPermitModifyDocument.Location = new System.Drawing.Point(238, 211);
            this.checkBoxPermitModifyDocument.Name = "checkBoxPermitModifyDocument";
            this.checkBoxPermitModifyDocument.Size = new System.Drawing.Size(141, 17);
            this.checkBoxPermitModifyDocument.TabIndex = 17;
            this.checkBoxPermitModifyDocument.Text = "Permit Modify Document";
            this.checkBoxPermitModifyDocument.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitFullQualityPrint
            // 
            this.checkBoxPermitFullQualityPrint.AutoSize = true;
            this.checkBoxPermitFullQualityPrint.Location = new System.Drawing.Point(238, 188);
            this.checkBoxPermitFullQualityPrint.Name = "checkBoxPermitFullQualityPrint";
            this.checkBoxPermitFullQualityPrint.Size = new System.Drawing.Size(133, 17);
            this.checkBoxPermitFullQualityPrint.TabIndex = 16;
            this.checkBoxPermitFullQualityPrint.Text = "Permit Full Quality Print";
            this.checkBoxPermitFullQualityPrint.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitAnnotations
            // 
            this.checkBoxPermitAnnotations.AutoSize = true;
            this.checkBoxPermitAnnotations.Location = new System.Drawing.Point(238, 96);
            this.checkBoxPermitAnnotations.Name = "checkBoxPermitAnnotations";
            this.checkBoxPermitAnnotations.Size = new System.Drawing.Size(114, 17);
            this.checkBoxPermitAnnotations.TabIndex = 12;
            this.checkBoxPermitAnnotations.Text = "Permit Annotations";
            this.checkBoxPermitAnnotations.UseVisualStyleBackColor = true;
            // 
            // checkBoxPermitPrint
            // 
            this.checkBoxPermitPrint.AutoSize = true;
            this.checkBoxPermitPrint.Location = new System.Drawing.Point(238, 234);
            this.checkBoxPermitPrint.Name = "checkBoxPermitPrint";
            this.checkBoxPermitPrint.Size = new System.Drawing.Size(79, 17);
            this.checkBoxPermitPrint.TabIndex = 18;
            this.checkBoxPermitPrint.Text = "Permit Print";
            this.checkBoxPermitPrint.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(401, 265);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 19;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // SettingsPdf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(488, 300);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.checkBoxPermitPrint);
            this.Controls.Add(this.checkBoxPermitAnnotations);
            this.Controls.Add(this.checkBoxPermitFullQualityPrint);
            this.Controls.Add(this.checkBoxPermitModifyDocument);
            this.Controls.Add(this.checkBoxPermitFormsFill);
            this.Controls.Add(this.checkBoxPermitExtractContent);
            this.Controls.Add(this.checkBoxPermitAssembleDocument);
            this.Controls.Add(this.checkBoxPermitAccessibilityExtractContent);
            this.Controls.Add(this.checkBoxPdfEncrypt40bit);
            this.Controls.Add(this.checkBoxPdfDocumentCancel);
            this.Controls.Add(this.checkBoxPdfDocumentAgreement);
            this.Controls.Add(this.checkBoxPdfDocumentCustomer);
            this.Controls.Add(this.checkBoxPdfCreditBill);
            this.Controls.Add(this.checkBoxPdfBillRemind);
            this.Controls.Add(this.checkBoxPdfBill);
            this.Controls.Add(this.textBoxOwnerPassword);
            this.Controls.Add(this.labelOwnerPassword);
            this.Controls.Add(this.textBoxUserPassword);
            this.Controls.Add(this.labelUserPassword);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(504, 338);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(504, 338);
            this.Name = "SettingsPdf";
            this.ShowIcon = false;
            this.Text = "Pdf inställningar";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SettingsPdf_FormClosing);
            this.Load += new System.EventHandler(this.SettingsPdf_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Grows the form by autoScaleExtraX/autoScaleExtraY and then locks it at that size,
        /// because the new minimum and maximum are equal. Each call adds the extras again on top of
        /// the current size, so calling it twice grows the form twice. For example, with extras of
        /// 16 and 8, the designer size of 504 x 338 becomes 520 x 346, and a second call would give
        /// 536 x 354.
        /// </summary>
        private void ResizeFormOnce(Form form) {
            var sizeForm = form.Size;
            // Convert.ToInt32 rounds a double to the nearest integer, with halves going to the
            // even number, so an extra of 2.5 adds 2 and 3.5 adds 4. Negative extras shrink the
            // form instead of growing it.
            var sizeMin = new Size(System.Convert.ToInt32(autoScaleExtraX) + sizeForm.Width, System.Convert.ToInt32(autoScaleExtraY) + sizeForm.Height);
            // The maximum is set equal to the minimum so that the user cannot resize the dialog,
            // just as the designer's equal MinimumSize and MaximumSize prevent it.
            var sizeMax = sizeMin;
            // The maximum has to be raised before Size is set. Otherwise the new size is clamped
            // to the old maximum, which InitializeComponent fixes at 504 x 338, and the form would
            // not grow.
            try {
                form.MaximumSize = sizeMax;
            } catch (Exception) {
            }
            // Each step has its own try block, so a failure in one step does not stop the
            // remaining ones from running. A failed step leaves that property at its previous
            // value.
            try {
                form.Size = sizeMin;
            } catch (Exception) {
            }
            // The minimum is set last so that it never goes above a maximum that has not yet been
            // raised while the form is growing.
            try {
                form.MinimumSize = sizeMin;
            } catch (Exception) {
            }
        }

    }
}
