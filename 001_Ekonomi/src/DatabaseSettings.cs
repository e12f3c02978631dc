/*
 * Declares the settings form's fields. There are two kinds: the Windows Forms controls it can
 * show, and a long run of setting fields with their default values. The controls include four tab
 * pages, group boxes for the number series (customer, order, fee, agreement, bill, credit bill,
 * offer and ticket), five price group text boxes, bill reminder options, and note-file and
 * customer-file storage choices. The components container declared here is the one
 * DisposeComponents, in the other part of this partial class, checks and disposes, so both parts
 * share that field. Field initializers run before any constructor body, so every default below is
 * in place first. Reference fields with no initializer, such as the data arrays and the
 * strStandard texts, start as null.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;
using System.Drawing;
using System.Net.Mail;
using System.Threading;
using System.Net.NetworkInformation;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        /// <summary>
        /// Control fields are only declared in this code, not created or placed. Each stays null
        /// until something assigns it.
        /// </summary>
        private GroupBox groupBox2;
        private CheckBox checkBoxCustomerNumberGenerate;
        private Label labelCustomerNumberIncreament;
        /// <summary>
        /// Each number series pairs a TextBox for its minimum with a NumericUpDown for its step.
        /// Text box text must be parsed before it can be used as a number, while a NumericUpDown's
        /// Value is already a decimal.
        /// </summary>
        private NumericUpDown numericUpDownCustomerNumberIncreament;
        private TextBox textBoxCustomerNumberMin;
        private Label labelCustomerNumberMin;
        private GroupBox groupBoxPriceGroup;
        private Label labelPriceGroup5;
        private Label labelPriceGroup4;
        private Label labelPriceGroup3;
        private Label labelPriceGroup2;
        private Label labelPriceGroup1;
        private TextBox textBoxPriceGroup5;
        private TextBox textBoxPriceGroup4;
        private TextBox textBoxPriceGroup3;
        private TextBox textBoxPriceGroup2;
        private TextBox textBoxPriceGroup1;
        private GroupBox groupBoxOrderNumber;
        private Label labelFeeNumberIncreament;
        private NumericUpDown numericUpDownFeeNumberIncreament;
        private TextBox textBoxFeeNumberMin;
        private Label labelFeeNumberMin;
        private Label labelAgreementNumberIncreament;
        private NumericUpDown numericUpDownAgreementNumberIncreament;
        private TextBox textBoxAgreementNumberMin;
        private Label labelAgreementNumberMin;
        private Label labelorderNumberIncreament;
        private NumericUpDown numericUpDownOrderNumberIncreament;
        private CheckBox checkBoxOrderNumberSeparate;
        private TextBox textBoxOrderNumberMin;
        private Label labelOrderNumberMin;
        private GroupBox groupBoxCreditBillNumber;
        private NumericUpDown numericUpDownCreditBillNumberIncreament;
        private TextBox textBoxCreditBillNumberMin;
        private Label labelCreditBillNumberIncreament;
        private Label labelCreditBillNumberMin;
        private GroupBox groupBoxBillRemind;
        private TextBox textBoxBillRemindUpdate;
        private CheckBox checkBoxBillRemindUpdate;
        private CheckBox checkBoxBillRemindRebill;
        private CheckBox checkBoxBillRemind;
        private NumericUpDown numericUpDownBillRemindFee;
        private Label labelBillRemindFee;
        private NumericUpDown numericUpDownBillRemindMax;
        private Label labelBillRemindMax;
        private GroupBox groupBoxBillNumber;
        private Label labelBillNumberIncreament;
        private NumericUpDown numericUpDownBillNumberIncreament;
        private TextBox textBoxBillNumberMin;
        private Label labelBillNumberMin;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TabPage tabPage3;
        private Button buttonCancel;
        private Button buttonOK;
        /// <summary>
        /// Stays null until something creates the container, so DisposeComponents must check it for null before
        /// disposing.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private GroupBox groupBoxOfferNumber;
        private Label labelOfferNumberIncrement;
        private NumericUpDown numericUpDownOfferNumberIncrement;
        private TextBox textBoxOfferNumberMin;
        private Label labelOfferNumberMin;
        private TabPage tabPage4;
        private GroupBox groupBoxTicket;
        private Label labelTicketNumberIncreament;
        private NumericUpDown numericUpDownTicketNumberIncreament;
        private TextBox textBoxTicketNumberMin;
        private Label labelTicketNumberMin;
        private GroupBox groupBoxNoteFile;
        private Button buttonNoteFileBrowse;
        private RadioButton radioButtonNoteFileFolder;
        private RadioButton radioButtonNoteFileDatabase;
        private RadioButton radioButtonNoteFileNone;
        private TextBox textBoxNoteFileFolder;
        private FolderBrowserDialog folderBrowserDialog;
        private Button button1;
        private GroupBox groupBoxCustomerFile;
        private Button buttonCustomerFileBrowse;
        private RadioButton radioButtonCustomerFileFolder;
        private RadioButton radioButtonCustomerFileDatabase;
        private RadioButton radioButtonCustomerFileNone;
        private TextBox textBoxCustomerFileFolder;

        bool formOpen = false;
        /// <summary>
        /// Plain public fields like this one can be read and set by any code holding the form. No
        /// property logic checks or reacts to a change.
        /// </summary>
        public bool boolLoadFinished = false;
        public string selectedLanguage = "";
        /// <summary>
        /// Holds the decimal separator as text, a dot by default. It is kept apart from cultureName
        /// below, so changing one leaves the other as it was.
        /// </summary>
        public string strDecimal = ".";
        bool releaseVersion = true;
        string thisProgramName = "EE";
        string thisProgramVersion = "1.0.8119.20181";
        DateTime thisProgramVersionDate = new DateTime(2018, 10, 30);
        /// <summary>
        /// All four auto-scale values start at 0, so they carry no usable ratio until assigned. A
        /// width of 800 multiplied by one of them before then comes out as 0.
        /// </summary>
        public double autoScaleRatioX = 0;
        public double autoScaleRatioY = 0;
        public double autoScaleExtraX = 0;
        public double autoScaleExtraY = 0;
        /// <summary>
        /// Color is a struct, so these three hold Color.Empty until assigned, never null.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        public short connectionAttempt = 0;
        public short maxConnectionAttempt = 3;
        /// <summary>
        /// Being readonly, randNum can only be assigned in an initializer or in a constructor of
        /// this class. It has no initializer, so it is null unless a constructor sets it.
        /// </summary>
        public readonly Random randNum;
        public short licenseType = 0;

        //Nätverksinställningar - Begin
        private string serverKey;
        /// <summary>
        /// These key and pipe strings have no initializer and start as null, unlike the server
        /// fields further down, which start as empty strings. A check for an empty string alone
        /// does not catch the null case.
        /// </summary>
        private string serverPipe;
        private string userDefinedServerKey;
        //Nätverksinställningar - Slut

        private string strHistorySqlQuery;
        private ToolTip toolTipListView;

        //Sökvägar - Begin
        public string mainDirectory = Standard_Path(Application.StartupPath, false);

        /// <summary>
        /// mainDirectory above is set by calling Standard_Path in a field initializer, which may
        /// not use instance members, so that method has to be static. The directory strings here
        /// have no initializer and stay null until assigned.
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
        //Sökvägar - Slut

        private short maxLoadAttempts = 3;
        /// <summary>
        /// Load and save each allow up to 3 attempts, the same limit maxConnectionAttempt sets for
        /// connections. timeBetweenSaveLoad starts at 0.
        /// </summary>
        private short maxSaveAttempts = 3;
        private short timeBetweenSaveLoad = 0;

        private bool boolLocalServer = false;
        private string currentServer = "";
        private string currentConnectionName = "";
        private string currentUserName = "";
        private string currentUserPassword = "";
        private short serverTimeOut = 3;

        /// <summary>
        /// TCP client settings are kept apart from the server settings above: boolTcpClient starts
        /// false and the port starts at 8084. The TCP time-out and attempt counters start at 0,
        /// beside an int increment of 1000.
        /// </summary>
        private bool boolTcpClient = false;
        private string currentTcpIPAdress = "";
        private int currentTcpPort = 8084;
        private short serverTimeOutTcp = 0;
        private short serverAttemptsTcp = 0;
        private int serverTimeOutTcpIncrement = 1000;

        private string localIpAddress = "";
        private string localMachineName = "";
        private string localUserName = "";

        /// <summary>
        /// Until assigned, cultureSql is null. In .NET formatting, a null IFormatProvider falls
        /// back to the current thread's culture.
        /// </summary>
        private System.Globalization.CultureInfo cultureSql;
        /// <summary>
        /// readonly fixes only the reference: the timer can still be started, stopped and given a
        /// new Interval. A Windows Forms timer raises Tick on the thread running the form's message
        /// loop, so its handlers can touch controls directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

        /// <summary>
        /// The data arrays are null, not empty, until loaded. Reading Length or indexing one before
        /// then throws a NullReferenceException.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable;
        DocumentSize[] documentSize;
        /// <summary>
        /// Starts at 0 until set. Dividing a float by it before then yields infinity or NaN instead
        /// of throwing, so a bad size passes on silently.
        /// </summary>
        float floatPixelPerCm = 0;
        Users[] user;
        Users2[] user2;
        Users2 loggedInUser;
        Terms[] term;
        Units[] unit;
        public Currencies[] currency;
        Vats[] vat;
        PriceGroup[] priceGroup;
        DatabaseConnections[] databaseConnection;
        DatabaseConnections databaseConnection2;
        Countries[] country;
        Backups[] backup;
        Titles[] title;
        StandardDiscounts[] standardDiscount;

        bool boolMessageValidate = true;
        bool boolMessageDelete = true;
        bool boolMessageHelp = true;

        //Standard inställningar - Begin
        //search begin
        short searchMaxResults = -1;
        //search end
        //Order number begin
        long minimumOrderNumber = 0;
        /// <summary>
        /// Each series keeps a long minimum and an int step, so a minimum can pass int.MaxValue
        /// (2147483647). Adding the int step to the long minimum widens the step to long, so
        /// 2147483647 + 1 gives 2147483648 instead of wrapping.
        /// </summary>
        bool separateOrderNumber = false;
        int increamentOrderNumber = 1;
        //Order number end
        //Ticket number begin
        long minimumTicketNumber = 0;
        int increamentTicketNumber = 1;
        //Ticket number end
        //Agreement number begin
        long minimumAgreementNumber = 0;
        int increamentAgreementNumber = 1;
        //Agreement number end
        //Customer number begin
        long minimumCustomerNumber = 0;
        int increamentCustomerNumber = 1;
        /// <summary>
        /// generateCustomerNumber starts true. Apart from separateOrderNumber, it is the only
        /// on/off flag among the number series fields.
        /// </summary>
        bool generateCustomerNumber = true;
        //Customer number end
        // Fee number begin
        long minimumFeeNumber = 0;
        int increamentFeeNumber = 1;
        //Fee number end
        //file
        bool useAdvancedFileSettings = false;
        /// <summary>
        /// Built by joining strings with a forward slash. Application.StartupPath has no trailing
        /// separator, and Windows file APIs accept a forward slash, so a start path of C:\App gives
        /// C:\App/Pending Files/FileSettings.ini.
        /// </summary>
        string fileNameFileSettings = Application.StartupPath + "/Pending Files/FileSettings.ini";
        string fileNameFileUsers = Application.StartupPath + "/Pending Files/FileUsers.ini";
        //password
        short currentPasswordSecurity = 0;
        //Bill number begin
        long minimumBillNumber = 0;
        int increamentBillNumber = 1;
        //bill number end
        //Credit Bill number begin
        long minimumCreditBillNumber = 0;
        int increamentCreditBillNumber = 1;
        //Credit Bill number end

        //ocr
        bool ocrUse = false;
        /// <summary>
        /// By default the customer number is left out of the OCR reference, while the bill and
        /// organisation numbers are included. The three order values are distinct, 1, 2 and 3, one
        /// per part. The length bounds start at 3 and 25.
        /// </summary>
        bool ocrCustomerNumber = false;
        bool ocrBillNumber = true;
        bool ocrOrganisationNumber = true;
        short ocrCustomerNumberOrder = 1;
        short ocrBillNumberOrder = 2;
        short ocrOrganisationNumberOrder = 3;
        short maximumOcrNumber = 25;
        short minimumOcrNumber = 3;
        string fillOcrNumber = "0"; //used to fill empty OCR numbers

        //Bill Remind
        short maxBillRemind = 3; //Maximum number of remind bill times
        short feeBillRemind = 0; //Fee, 0 default, added on remind bills
        bool maxOneBillRemind = false;
        bool boolRebillRees = true;
        bool boolUpdateFeeDescription = true;
        /// <summary>
        /// strUpdateFeeDescription has no initializer and is null, even though
        /// boolUpdateFeeDescription above already starts true.
        /// </summary>
        string strUpdateFeeDescription;

        //save file
        short intDecimals = 2;

        //save file auto
        bool saveFileAuto = false;
        /// <summary>
        /// Automatic saving starts off, with format text "None", resolution 5 and bit depth 16, all
        /// as plain values with no check on their range.
        /// </summary>
        short saveFileResolution = 5;
        short saveFileBit = 16;
        string saveFileFormat = "None";
        bool saveFileTransparent = false;

        //file names
        string saveFileNameBill = "Faktura ";
        /// <summary>
        /// Each name prefix ends in a space. Text appended straight after it stays separated, so
        /// "Faktura " followed by 1001 reads "Faktura 1001".
        /// </summary>
        string saveFileNameBillRemind = "Faktura påminnelse ";
        string saveFileNameCreditBill = "Kredit ";
        string saveFileNameDocumentCustomer = "Handlingar ";
        string saveFileNameDocumentAgreement = "Avtal ";
        string saveFileNameDocumentCancel = "Påminnelse ";
        string saveFileNameOffer = "Offert ";

        //file paths
        string saveFilePathBill = "";
        string saveFilePathBillRemind = "";
        string saveFilePathCreditBill = "";
        string saveFilePathDocumentCustomer = "";
        string saveFilePathDocumentAgreement = "";
        string saveFilePathDocumentCancel = "";
        string saveFilePathOffer = "";

        //print date
        bool saveFileBillPrintDate = true;
        /// <summary>
        /// Print-date and document-date defaults differ by type. A bill prints the date but has no
        /// document date, a bill reminder is the reverse, and credit bills and customer and
        /// agreement documents have both on.
        /// </summary>
        bool saveFileBillRemindPrintDate = false;
        bool saveFileCreditBillPrintDate = true;
        bool saveFileDocumentCustomerPrintDate = true;
        bool saveFileDocumentAgreementPrintDate = true;
        bool saveFileDocumentCancelPrintDate = false;
        bool saveFileOfferPrintDate = false;

        //document date
        bool saveFileBillDocumentDate = false;
        bool saveFileBillRemindDocumentDate = true;
        bool saveFileCreditBillDocumentDate = true;
        bool saveFileDocumentCustomerDocumentDate = true;
        bool saveFileDocumentAgreementDocumentDate = true;
        bool saveFileDocumentCancelDocumentDate = false;
        bool saveFileOfferDocumentDate = false;

        //pdf document information
        string pdfTitle = "";
        string pdfAuthor = "";
        string pdfSubject = "";
        string pdfKeywords = "";

        //pdf security
        bool pdfSecurityBill = false;
        /// <summary>
        /// PDF security starts off for every document type listed, and every permit flag below
        /// starts false. pdfEncrypted40Bit is the only flag in this block that starts true.
        /// </summary>
        bool pdfSecurityBillRemind = false;
        bool pdfSecurityCreditBill = false;
        bool pdfSecurityDocumentAgreement = false;
        bool pdfSecurityDocumentCustomer = false;
        bool pdfSecurityDocumentCancel = false;
        string pdfUserPassword = "";
        string pdfOwnerPassword = "";
        bool pdfEncrypted40Bit = true;
        bool pdfPermitAccessibilityExtractContent = false;
        bool pdfPermitAnnotations = false;
        bool pdfPermitAssembleDocument = false;
        bool pdfPermitExtractContent = false;
        bool pdfPermitFormsFill = false;
        bool pdfPermitFullQualityPrint = false;
        bool pdfPermitModifyDocument = false;
        bool pdfPermitPrint = false;

        bool boolOptimizePerformance = false;
        short maxDropDown = 10;
        bool fillCustomerComboBoxes = true;

        //insert documents
        bool boolInsertDocumentAgreement = false;
        /// <summary>
        /// Both automatic insert flags start false, while their matching Ask flags start true.
        /// </summary>
        bool boolInsertDocumentAgreementAsk = true;
        bool boolInsertDocumentCancel = false;
        bool boolInsertDocumentCancelAsk = true;

        //Advanced search
        bool boolAdvancedSearchAuto = true;
        bool boolAdvancedSearchOpen = false;

        //Unmark customers labeled as new
        bool boolUnmarkNewAuto = true;
        bool boolUnmarkNewDays = true;
        /// <summary>
        /// intUnmarkNewDays is a short, so it can hold at most 32767 days. The default of 180 is
        /// far below that.
        /// </summary>
        short intUnmarkNewDays = 180;

        //advanced search
        bool boolIncludeAllSubstrings = false;
        /// <summary>
        /// Public, so other classes can change the search history size directly. It starts at 10,
        /// the same as intUpdateCurrentListMax below.
        /// </summary>
        public int customerSearchHistory = 10;

        //sqlOrderResults
        string sqlOrderResults = "Name ASC, CustomerNumber ASC";

        //email
        //mail server
        string emailSmptServer = "smtp.gmail.com";
        /// <summary>
        /// The SMTP port is kept as the text "587". It has to be parsed before it can be given to
        /// SmtpClient, whose Port property is an int.
        /// </summary>
        string emailPort = "587";
        short emailTimeOut = 0;
        string emailPickupDirectoryLocation = System.Windows.Forms.Application.StartupPath + @"\Email";
        bool emailSpecifiedPickupDirectory = false;
        /// <summary>
        /// Built once, when the field initializer runs at form construction, so the time in the
        /// name is that moment and does not change on later sends unless the field is reassigned. A
        /// form built at 14:05:09 gives a name ending in --14-05-09.eml.
        /// </summary>
        string emailFileName = "Email_" + DateTime.Now.ToString("yyy-MM-dd--HH-mm-ss") + ".eml";

        short emailWait = 50;
        short emailMax = 50;

        //prevent sleep
        bool emailPreventSleepMode = true;

        string emailUsername = "username";
        string emailPassword = "secret";
        bool emailSsl = true;

        /// <summary>
        /// "en-GB" is a .NET culture name. 65001 is the Windows code page number for UTF-8, so
        /// Encoding.GetEncoding(65001) returns UTF-8.
        /// </summary>
        string cultureName = "en-GB";
        public int encodingCodePage = 65001;
        public int intUpdateCurrentListMax = 10;
        //Standard inställningar - Slut

        //Standard File Options - Begin
        public int noteFileOption = 0;
        /// <summary>
        /// Like the Pending Files paths above, this is only a default path string. Nothing here
        /// creates the folder.
        /// </summary>
        public string noteFileFolder = Application.StartupPath + "/Pending Files/Note Files";

        public int customerFileOption = 0;
        public string customerFileFolder = Application.StartupPath + "/Pending Files/Customer Files";
        //Standard File Options - Slut

        public string saveFileNameTextDocument = "Textdokument ";
        public string saveFilePathTextDocument = "";
        public bool saveFileDateTextDocument = false;

        /// <summary>
        /// All four customer helper flags start false.
        /// </summary>
        public bool customerAddCities = false;
        public bool customerAddCitiesCapital = false;
        public bool customerSuggestCity = false;
        public bool customerSuggestCountry = false;

        /// <summary>
        /// The strStandard texts have no initializer and are null until assigned. In C# a null
        /// operand of string + acts as empty, so joining one before it is set adds nothing instead
        /// of throwing.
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
        string strStandard_None;

        /// <summary>
        /// Held as a short starting at 1, not as a bool, so it can carry more than two states.
        /// </summary>
        public short showToolTipListView = 1;
    }
}
