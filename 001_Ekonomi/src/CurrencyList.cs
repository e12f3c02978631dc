/*
 * Declares the state of a Windows Forms window as one part of a partial class: the child controls,
 * a component container, and many fields for settings and replaceable standard texts. Most
 * settings get their defaults from field initializers, which run when an instance is created.
 * Controls, directories, connection details and texts have no initializers, so they start at their
 * type defaults until assigned. Several collections start as one-element arrays. The only method
 * disposes the component container when one exists.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Threading;

namespace Ekonomi
{
    public partial class CurrencyList : System.Windows.Forms.Form
    {        
        bool formOpen;

        /// <summary>
        /// None of the control fields below has an initializer, so each one is null until it is
        /// assigned, and any member access on it before then throws a NullReferenceException.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCurrencyDefault;
        private System.Windows.Forms.CheckBox checkBoxCurrencyRoundDown;
        private System.Windows.Forms.CheckBox checkBoxCurrencyRoundUp;
        private System.Windows.Forms.GroupBox groupBoxCurrencyBill;
        private System.Windows.Forms.TextBox textBoxCurrencyRedebit;
        private System.Windows.Forms.Label labelCurrencyRedebit;
        private System.Windows.Forms.TextBox textBoxCurrencyIgnore;
        private System.Windows.Forms.Label labelCurrencyIgnore;
        private System.Windows.Forms.ComboBox comboBoxCurrencyRound;
        private System.Windows.Forms.TextBox textBoxCurrencyExample;
        private System.Windows.Forms.ComboBox comboBoxCurrencyDivider;
        private System.Windows.Forms.Label labelCurrencyRound;
        private System.Windows.Forms.CheckBox checkBoxCurrencyAbbreviation;
        private System.Windows.Forms.CheckBox checkBoxCurrencyInternational;
        private System.Windows.Forms.CheckBox checkBoxCurrencyDivider;
        private System.Windows.Forms.Label labelCurrencyDecimal;
        private System.Windows.Forms.NumericUpDown numericUpDownCurrencyDecimal;
        private System.Windows.Forms.Label labelCurrencyExample;
        private System.Windows.Forms.RadioButton radioButtonCurrencySuffix;
        private System.Windows.Forms.RadioButton radioButtonCurrencyPrefix;
        private System.Windows.Forms.TextBox textBoxCurrencyAbbreviation;
        private System.Windows.Forms.TextBox textBoxCurrencyName;
        private System.Windows.Forms.TextBox textBoxCurrencyInternational;
        private System.Windows.Forms.Label labelCurrencyAbbreviation;
        private System.Windows.Forms.Label labelCurrencyName;
        private System.Windows.Forms.Label labelCurrencyInternational;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonDelete;
        private System.Windows.Forms.Button buttonSaveChanges;
        private System.Windows.Forms.Button buttonSaveNew;
        private System.Windows.Forms.ListView listViewCurrency;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.GroupBox groupBoxCurrency;
        /// <summary>
        /// Set explicitly to null so that DisposeComponents can tell whether a container was ever
        /// created; disposing a Container also disposes every component that was added to it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The column index starts at 0 and the ascending flag at false; as instance fields they
        /// keep their values between calls for as long as the form exists.
        /// </summary>
        short currentColumnCurrency;
        bool currentSortAscendingCurrency;
        string currentCurrency;
        bool boolChangeText;
        /// <summary>
        /// Public, so code outside the form can read or set it; it starts false.
        /// </summary>
        public bool boolLoadFinished;

        public string selectedLanguage;
        public string strDecimal;

        bool releaseVersion;
        string thisProgramName;
        string thisProgramVersion;
        DateTime thisProgramVersionDate;


        /* +++++ Ändra +++++ design */
        public double autoScaleRatioX = 0.6341;
        /// <summary>
        /// The four autoscale values and the three colours are public instance fields, not
        /// constants, so other code can change them on each instance after construction; Color is a
        /// struct, so assigning one copies the value.
        /// </summary>
        public double autoScaleRatioY = 0.6337;
        public double autoScaleExtraX = -3.184;
        public double autoScaleExtraY = -3.485;

        public Color colorSavedText = Color.Silver;
        public Color colorChangedText = Color.Black;
        public Color colorInvalidText = Color.Orange;


        /* +++++ Ändra +++++ informationsuppgiftet */
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// Readonly with no initializer, so it can be assigned only in a constructor of this class
        /// and stays null otherwise; timerWait below follows the same rule.
        /// </summary>
        public readonly Random randNum;
        string serverKey;
        string serverPipe;
        string userDefinedServerKey;
        string strHistorySqlQuery;

        public short licenseType;
        
        private System.Windows.Forms.ToolTip toolTipListView;

        public string mainDirectory;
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
        /// These three shorts start at 0, and any value stored in them must fit the short range,
        /// which ends at 32767.
        /// </summary>
        short maxLoadAttempts;
        short maxSaveAttempts;
        short timeBetweenSaveLoad;

        bool boolLocalServer;
        string currentServer;
        string currentConnectionName;
        string currentUserName;
        string currentUserPassword;
        short serverTimeOut;
        bool boolTcpClient;
        string currentTcpIPAdress;
        int currentTcpPort;
        short serverTimeOutTcp;
        short serverAttemptsTcp;
        int serverTimeOutTcpIncrement;

        string localIpAddress;
        string localMachineName;
        string localUserName;

        System.Globalization.CultureInfo cultureSql;
        readonly System.Windows.Forms.Timer timerWait;

        /// <summary>
        /// Each collection below starts as an array of length 1, so index 0 exists from
        /// construction and holds the element type's default value; array length is fixed, so
        /// holding more items needs a new array.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable = new MainDatabaseTables[1];
        DocumentSize[] documentSize = new DocumentSize[1];
        float floatPixelPerCm;
        
        Users[] user = new Users[1];
        Users2[] user2 = new Users2[1];
        /// <summary>
        /// These are single values rather than arrays, so they start at their type's default and
        /// not as one-element collections.
        /// </summary>
        Users2 loggedInUser;
        Terms[] term = new Terms[1];
        Units[] unit = new Units[1];
        public Currencies[] currency = new Currencies[1];
        Vats[] vat = new Vats[1];
        PriceGroup[] priceGroup = new PriceGroup[1];
        DatabaseConnections[] databaseConnection = new DatabaseConnections[1];
        DatabaseConnections databaseConnection2;
        Countries[] country = new Countries[1];
        Backups[] backup = new Backups[1];
        Titles[] title = new Titles[1];
        StandardDiscounts[] standardDiscount = new StandardDiscounts[1];

        bool boolMessageValidate;
        bool boolMessageDelete;
        bool boolMessageHelp;

        /* +++++ Ändra +++++ Inställningar sviter */
        private short searchMaxResults = 500;
        /// <summary>
        /// The defaults here come from field initializers, which run before any constructor body,
        /// so a constructor that assigns one of these fields overrides it; for example,
        /// searchMaxResults is 500 and minimumOrderNumber is 1001 right after construction.
        /// </summary>
        private long minimumOrderNumber = 1001;
        private bool separateOrderNumber = false;
        /// <summary>
        /// Each minimum is a long and each increment is an int, so adding one to the other promotes
        /// the result to long.
        /// </summary>
        private int increamentOrderNumber = 1;
        private long minimumTicketNumber = 1;
        private int increamentTicketNumber = 1;
        private long minimumAgreementNumber = 1;
        private int increamentAgreementNumber = 1;
        private long minimumCustomerNumber = 1001;
        private int increamentCustomerNumber = 1;
        private bool generateCustomerNumber = false;
        private long minimumFeeNumber = 1;
        private int increamentFeeNumber = 1;
        private bool useAdvancedFileSettings = false;
        private string fileNameFileSettings = "";
        private string fileNameFileUsers = "";
        private short currentPasswordSecurity = 0;
        private long minimumBillNumber = 1;
        private int increamentBillNumber = 1;
        private long minimumCreditBillNumber = 1;
        private int increamentCreditBillNumber = 1;
        private bool ocrUse = false;
        private bool ocrCustomerNumber = true;
        private bool ocrBillNumber = true;
        private bool ocrOrganisationNumber = true;
        private short ocrCustomerNumberOrder = 2;
        private short ocrBillNumberOrder = 1;
        private short ocrOrganisationNumberOrder = 3;
        private short maximumOcrNumber = 5;
        private short minimumOcrNumber = 0;
        private string fillOcrNumber = "0";
        private short maxBillRemind = 2;
        private short feeBillRemind = 1;
        private bool maxOneBillRemind = true;
        private bool boolRebillRees = true;
        private bool boolUpdateFeeDescription = true;
        private string strUpdateFeeDescription = "#";
        private short intDecimals = 2;
        private bool saveFileAuto = true;
        /// <summary>
        /// Unlike the fields around them, these four have no initializers, so they start at 0, 0,
        /// null and false; saveFileFormat is therefore null rather than an empty string, and
        /// calling a string method on it throws until it is assigned.
        /// </summary>
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private string saveFileNameBill = "";
        private string saveFileNameBillRemind = "";
        private string saveFileNameCreditBill = "";
        private string saveFileNameDocumentCustomer = "";
        private string saveFileNameDocumentAgreement = "";
        private string saveFileNameDocumentCancel = "";
        private string saveFileNameOffer = "";
        private string saveFilePathBill = "";
        private string saveFilePathBillRemind = "";
        private string saveFilePathCreditBill = "";
        private string saveFilePathDocumentCustomer = "";
        private string saveFilePathDocumentAgreement = "";
        private string saveFilePathDocumentCancel = "";
        private string saveFilePathOffer = "";
        /// <summary>
        /// For every document kind listed, the print-date flag defaults to true and the
        /// document-date flag defaults to false.
        /// </summary>
        private bool saveFileBillPrintDate = true;
        private bool saveFileBillRemindPrintDate = true;
        private bool saveFileCreditBillPrintDate = true;
        private bool saveFileDocumentCustomerPrintDate = true;
        private bool saveFileDocumentAgreementPrintDate = true;
        private bool saveFileDocumentCancelPrintDate = true;
        private bool saveFileOfferPrintDate = true;
        private bool saveFileBillDocumentDate = false;
        private bool saveFileBillRemindDocumentDate = false;
        private bool saveFileCreditBillDocumentDate = false;
        private bool saveFileDocumentCustomerDocumentDate = false;
        private bool saveFileDocumentAgreementDocumentDate = false;
        private bool saveFileDocumentCancelDocumentDate = false;
        private bool saveFileOfferDocumentDate = false;
        private string pdfTitle = "";
        private string pdfAuthor = "";
        private string pdfSubject = "";
        private string pdfKeywords = "";
        /// <summary>
        /// All six security flags start false; among the permission flags, only
        /// pdfPermitFullQualityPrint and pdfPermitPrint start true, and pdfEncrypted40Bit also
        /// starts true.
        /// </summary>
        private bool pdfSecurityBill = false;
        private bool pdfSecurityBillRemind = false;
        private bool pdfSecurityCreditBill = false;
        private bool pdfSecurityDocumentAgreement = false;
        private bool pdfSecurityDocumentCustomer = false;
        private bool pdfSecurityDocumentCancel = false;
        private string pdfUserPassword = "";
        private string pdfOwnerPassword = "";
        private bool pdfEncrypted40Bit = true;
        private bool pdfPermitAccessibilityExtractContent = false;
        private bool pdfPermitAnnotations = false;
        private bool pdfPermitAssembleDocument = false;
        private bool pdfPermitExtractContent = false;
        private bool pdfPermitFormsFill = false;
        private bool pdfPermitFullQualityPrint = true;
        private bool pdfPermitModifyDocument = false;
        private bool pdfPermitPrint = true;
        private bool boolOptimizePerformance = true;
        private short maxDropDown = 25;
        private bool fillCustomerComboBoxes = true;
        private bool boolInsertDocumentAgreement = true;
        private bool boolInsertDocumentAgreementAsk = true;
        private bool boolInsertDocumentCancel = false;
        private bool boolInsertDocumentCancelAsk = false;
        /// <summary>
        /// These fields have no access modifier, but they are still private, because private is the
        /// default accessibility for class members in C#.
        /// </summary>
        bool boolAdvancedSearchAuto = true;
        bool boolAdvancedSearchOpen = false;
        bool boolUnmarkNewAuto = true;
        bool boolUnmarkNewDays = true;
        short intUnmarkNewDays = 180;
        bool boolIncludeAllSubstrings = true;
        /// <summary>
        /// Public, unlike most of the settings around it, so code outside the form can change it.
        /// </summary>
        public int customerSearchHistory = 50;

        /// <summary>
        /// Takes its value from Sql.TableCustomer.OrganisationNumber when the field initializers
        /// run, so it starts as whatever that member holds at construction.
        /// </summary>
        private string sqlOrderResults = Sql.TableCustomer.OrganisationNumber;

        string emailSmptServer = "";
        /// <summary>
        /// The port is stored as the string "25" while the timeout is a short, so any code that
        /// needs the port as a number has to parse it.
        /// </summary>
        string emailPort= "25";
        short emailTimeOut = 30;
        string emailPickupDirectoryLocation = "";
        bool emailSpecifiedPickupDirectory = false;
        string emailFileName = "";
        short emailWait = 0;
        short emailMax = 25;
        bool emailPreventSleepMode = false;
        string emailUsername = "";
        string emailPassword = "";
        bool emailSsl = false;


        /// <summary>
        /// These fields have no initializers, so the ints start at 0 and the strings at null; the
        /// text-document and customer fields that follow do have initializers.
        /// </summary>
        string cultureName;
        public int encodingCodePage;
        public int intUpdateCurrentListMax;

        public int noteFileOption;
        public string noteFileFolder;

        public int customerFileOption;
        public string customerFileFolder;

        public string saveFileNameTextDocument = "";
        public string saveFilePathTextDocument = "";
        public bool saveFileDateTextDocument = true;

        public bool customerAddCities = true;
        public bool customerAddCitiesCapital = false;
        public bool customerSuggestCity = true;
        public bool customerSuggestCountry = true;


        /* ===== Standardtexter - möjlig att ändra ===== */
        string strStandard_CustomerName;
        /// <summary>
        /// None of the standard-text strings has an initializer, so each is null until assigned;
        /// concatenating a null string simply leaves the other operand, but calling a method on one
        /// throws.
        /// </summary>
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

        /* +++++ Ändra +++++ för listView*/
        public short showToolTipListView;
        /// <summary>
        /// The null check covers the case where no container was ever created; when one exists,
        /// disposing it releases every component that was added to it.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
    }
}
