/*
 * Declares the state of a Windows Forms dialog for an export list template. Each exportable item,
 * such as unit, currency, VAT, five prices, description, template name and number, supplier,
 * balance and stock figures, gets a public ComboBox and a public CheckBox. Private combo boxes
 * select file, data and text type. Public string arrays and integers for data, file and text type
 * are exposed so other code can read or set these choices directly. Alongside them sits a large
 * block of application settings covering connections, numbering, billing, saved files, PDF, e-mail
 * and standard texts, with their declared defaults. The only method releases the components
 * container.
 */
namespace Ekonomi
{
    #region

    using System;
    using System.Windows.Forms;

    #endregion

    public partial class ExportListTemplateService : Form
    {
        #region Constructors and Destructors
        #endregion

        #region Fields

        /// <summary>
        /// No initializer, so this flag starts false, as does boolLoadFinished below.
        /// </summary>
        private bool formOpen;
        /// <summary>
        /// Items come in ComboBox and CheckBox pairs with a matching suffix. The fields are public
        /// so code outside the form can read both the chosen entry and the checked state of each
        /// item.
        /// </summary>
        public ComboBox comboBoxUnit;
        public CheckBox checkBoxUnit;
        public ComboBox comboBoxCurrency;
        public CheckBox checkBoxCurrency;
        public ComboBox comboBoxVat;
        public CheckBox checkBoxVat;
        private Button buttonCancel;
        private Button buttonOK;
        public ComboBox comboBoxPrice5;
        public CheckBox checkBoxPrice5;
        public ComboBox comboBoxPrice4;
        public CheckBox checkBoxPrice4;
        public ComboBox comboBoxDescription;
        /// <summary>
        /// Declaration order does not follow the pairs: these price combo boxes sit here while
        /// their check boxes come further down, so match controls by suffix, not by position.
        /// </summary>
        public ComboBox comboBoxPrice3;
        public ComboBox comboBoxPrice2;
        public ComboBox comboBoxTemplateName;
        public ComboBox comboBoxPrice1;
        public ComboBox comboBoxTemplateNumber;
        public CheckBox checkBoxDescription;
        public CheckBox checkBoxPrice3;
        public CheckBox checkBoxTemplateNumber;
        public CheckBox checkBoxTemplateName;
        public CheckBox checkBoxPrice1;
        public CheckBox checkBoxPrice2;
        /// <summary>
        /// The file group box and the file, data and text type selectors are private, unlike the
        /// item pairs, so only this class can reach them directly.
        /// </summary>
        private GroupBox groupBoxFile;
        private ComboBox comboBoxTextType;
        private Label labelTextType;
        private Label label1;
        private ComboBox comboBoxFileType;
        private Label labelDataType;
        private ComboBox comboBoxDataType;
        public ComboBox comboBoxSupplier;
        public CheckBox checkBoxSupplier;
        public ComboBox comboBoxBalance;
        public CheckBox checkBoxBalance;
        public ComboBox comboBoxOrderPoint;
        public CheckBox checkBoxOrderPoint;
        public ComboBox comboBoxStockValue;
        public CheckBox checkBoxStockValue;
        public ComboBox comboBoxValue;
        public CheckBox checkBoxValue;
        public ComboBox comboBoxBuffer;
        public CheckBox checkBoxBuffer;
        public ComboBox comboBoxWarehouse;
        public CheckBox checkBoxWarehouse;
        public ComboBox comboBoxStockLocation;
        public CheckBox checkBoxStockLocation;

        /// <summary>
        /// Starts null, so DisposeComponents has nothing to release until a container is assigned
        /// here.
        /// </summary>
        public System.ComponentModel.Container components = null;

        /// <summary>
        /// Reads the field once into a local so the null test and the Dispose call act on the same
        /// reference even if the field is reassigned in between. On null nothing happens. The field
        /// is not cleared afterwards, so it still points at the disposed container.
        /// </summary>
        private void DisposeComponents() {
            System.ComponentModel.Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }
        /// <summary>
        /// Public and without an initializer, so it reads false until some code sets it.
        /// </summary>
        public bool boolLoadFinished;

        public string selectedLanguage;

        public string strDecimal;

        /// <summary>
        ///     Versions
        /// </summary>

        private bool releaseVersion = false;
        private string thisProgramName = "Invsys";
        private string thisProgramVersion = "1.0.8119.20181";
        private DateTime thisProgramVersionDate = new DateTime(2018, 07, 02);

        /// <summary>
        ///     Form display resolution ratio variables
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        // Colors
        public System.Drawing.Color colorSavedText;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;

        /// <summary>
        /// Connection retry counter starts at 0 against a limit of 2. Both are short, as are most
        /// small counts in this class.
        /// </summary>
        public short connectionAttempt = 0;
        public short maxConnectionAttempt = 2;
        /// <summary>
        /// Readonly, so this single generator is created with the form and cannot be replaced.
        /// Reusing one instance avoids creating several Random objects in quick succession, which
        /// can yield identical sequences on .NET Framework.
        /// </summary>
        public readonly Random randNum = new Random();
        public short licenseType = 0;
        // Build and release server key
        private string serverKey = @"server";
        /// <summary>
        /// Verbatim strings keep the backslashes literal; the value has the form of a local
        /// named-pipe path.
        /// </summary>
        private string serverPipe = @"\\.\pipe\sql\query";
        private string userDefinedServerKey = "";
        private string strHistorySqlQuery = "";

        // Directories 
        // ToolTip
        private System.Windows.Forms.ToolTip toolTipListView;

#pragma warning disable CS0108, CS0109
        public string mainDirectory;
#pragma warning restore CS0108, CS0109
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
        // Main settings 
        private short maxLoadAttempts = 5;
        private short maxSaveAttempts = 7;
        private short timeBetweenSaveLoad = 6;
        // Database sql connection properties 
        private bool boolLocalServer = true;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient = true;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        // System database sql query search culture
        private System.Globalization.CultureInfo cultureSql;
        /// <summary>
        /// A readonly field can only be assigned at its declaration or in a constructor; with no
        /// initializer here, it stays null unless a constructor sets it.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        // Databases 
        private MainDatabaseTables[] mainDatabaseTable;
        // Form settings 
        private DocumentSize[] documentSize;
        /// <summary>
        /// Starts at 0; dividing a float by it before it is set gives infinity or NaN rather than
        /// an exception.
        /// </summary>
        private float floatPixelPerCm = 0;
        // Users 
        private Users[] user;
        private Users2[] user2;
        /// <summary>
        /// A single Users2 held apart from the user2 array.
        /// </summary>
        private Users2 loggedInUser;
        // Terms 
        private Terms[] term;
        // Units 
        private Units[] unit;
        public Currencies[] currency;
        // Vats 
        private Vats[] vat;
        // Price Groups 
        private PriceGroup[] priceGroup;
        // Database Connection 
        private DatabaseConnections[] databaseConnection;
        /// <summary>
        /// A single connection held apart from the databaseConnection array.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        // Countries 
        private Countries[] country;
        // Database backups 
        private Backups[] backup;
        // Titles 
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        // Settings 
        // Messages 
        private bool boolMessageValidate = true;
        private bool boolMessageDelete = true;
        private bool boolMessageHelp = true;
        // Search 
        private short searchMaxResults = 200;
        // Create and increment 
        private long minimumOrderNumber = 1000;
        private bool separateOrderNumber = true;
        private int increamentOrderNumber = 1;
        private long minimumTicketNumber = 1000;
        private int increamentTicketNumber = 1;
        private long minimumAgreementNumber = 1000;
        private int increamentAgreementNumber = 1;
        private long minimumCustomerNumber = 1000;
        private int increamentCustomerNumber = 1;
        private bool generateCustomerNumber = true;
        private long minimumFeeNumber = 1000;
        private int increamentFeeNumber = 1;
        // Database sql connection file, users file 
        private bool useAdvancedFileSettings = false;
        private string fileNameFileSettings = @"";
        private string fileNameFileUsers = @"";
        // Password security 
        private short currentPasswordSecurity = 0;
        // Agreement service, fee bill 
        private long minimumBillNumber = 1000;
        private int increamentBillNumber = 1;
        private long minimumCreditBillNumber = 1000;
        private int increamentCreditBillNumber = 1;
        // Bills ocr numres
        private bool ocrUse = false;
        private bool ocrCustomerNumber = false;
        private bool ocrBillNumber = false;
        private bool ocrOrganisationNumber = false;
        private short ocrCustomerNumberOrder = 0;
        private short ocrBillNumberOrder = 0;
        private short ocrOrganisationNumberOrder = 0;
        private short maximumOcrNumber = 10;
        private short minimumOcrNumber = 5;
        private string fillOcrNumber = "0";
        /// <summary>
        /// The explicit (short) cast on 0 changes nothing, since a constant 0 converts to short
        /// implicitly.
        /// </summary>
        private short maxBillRemind = 5;
        private short feeBillRemind = (short)0;
        private bool maxOneBillRemind = false;
        private bool boolRebillRees = false;
        private bool boolUpdateFeeDescription = false;
        private string strUpdateFeeDescription = "";
        // Number decimal points and minimum length
        private short intDecimals = 2;
        // Save file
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
        /// <summary>
        /// The security flags cover six kinds; offer has none. All permit flags and the 40-bit flag
        /// start false.
        /// </summary>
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
        // Options
        private bool boolOptimizePerformance;
        private short maxDropDown;
        private bool boolIncludeAllSubstrings;
        /// <summary>
        /// Public counter starting at 0, while the neighbouring option flags are private and
        /// default false.
        /// </summary>
        public int customerSearchHistory = 0;
        private bool fillCustomerComboBoxes = false;
        private bool boolInsertDocumentAgreement = false;
        private bool boolInsertDocumentAgreementAsk = false;
        private bool boolInsertDocumentCancel = false;
        private bool boolInsertDocumentCancelAsk = false;
        private bool boolAdvancedSearchAuto = false;
        private bool boolAdvancedSearchOpen = false;
        private bool boolUnmarkNewAuto = false;
        private bool boolUnmarkNewDays = false;
        private short intUnmarkNewDays;

        private string sqlOrderResults;

        /// <summary>
        /// The port is held as a string, not a number. Wait and max default to 3 and 5, sleep
        /// prevention is on and SSL is off.
        /// </summary>
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;

        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;

        private string emailFileName;

        private short emailWait = 3;
        private short emailMax = 5;
        private bool emailPreventSleepMode = true;

        private string emailUsername = "";
        private string emailPassword = "";
        private bool emailSsl = false;

        // text file
        private string cultureName;
        /// <summary>
        /// Code page starts at 0, like the other public integers in this block.
        /// </summary>
        public int encodingCodePage = 0;

        public int intUpdateCurrentListMax = 0;

        // notes transfer to email
        public int noteFileOption = 0;
        public string noteFileFolder = "";

        // customers transfer to email
        public int customerFileOption = 0;
        public string customerFileFolder = "";

        public string saveFileNameTextDocument = "";
        public string saveFilePathTextDocument = "";
        public bool saveFileDateTextDocument = true;

        // batch
        public bool customerAddCities = false;
        public bool customerAddCitiesCapital = true;
        public bool customerSuggestCity = false;
        public bool customerSuggestCountry = false;

        // Standard texts to use with some functions 
        private string strStandard_CustomerName = "";
        private string strStandard_CustomerNumber = "";
        private string strStandard_OrgNr = "";
        private string strStandard_Order = "";
        private string strStandard_OrderAgreement = "";
        private string strStandard_OrderService = "";
        private string strStandard_OrderFee = "";
        private string strStandard_Bill = "";
        private string strStandard_BillRemind = "";
        private string strStandard_CreditBill = "";
        private string strStandard_Payment = "";
        private string strStandard_OCRfile = "";
        private string strStandard_Customer = "";
        private string strStandard_All = "";
        private string strStandard_Yes = "";
        private string strStandard_No = "";
        private string strStandard_UnknownFormat = "";
        private string strStandard_Message = "";
        private string strStandard_ErrorMessage = "";
        private string strStandard_QuestionMessage = "";
        private string strStandard_CouldNotFindAny = "";
        private string strStandard_ThatMatchesCriteria = "";
        private string strStandard_Bills = "";
        private string strStandard_BillReminds = "";
        private string strStandard_CreditBills = "";
        private string strStandard_Document = "";
        private string strStandard_Documents = "";
        private string strStandard_DocumentCustomer = "";
        private string strStandard_DocumentsCustomer = "";
        private string strStandard_DocumentAgreement = "";
        private string strStandard_DocumentsAgreement = "";
        private string strStandard_DocumentCancel = "";
        private string strStandard_DocumentsCancel = "";
        private string strStandard_Offer = "";
        private string strStandard_Offers = "";
        private string strStandard_Template = "";
        private string strStandard_TemplateService = "";
        private string strStandard_TemplateAgreement = "";
        private string strStandard_TemplateFee = "";
        private string strStandard_CancelConfirm = "";
        private string strStandard_Ticket = "";
        private string strStandard_Tickets = "";
        private string strStandard_Note = "";
        private string strStandard_TableNote = "";
        private string strStandard_Email = "";
        private string strStandard_EmailTemplate = "";
        private string strStandard_NewName = "";
        private string strStandard_Search = "";
        private string strStandard_PrimaryConnection = "";
        private string strStandard_Company = "";
        private string strStandard_OurReference = "";
        private string strStandard_YourReference = "";
        private string strStandard_Verification = "";
        private string strStandard_SearchString = "";
        private string strStandard_Terminated = "";
        private string strStandard_StockTransaction = "";
        private string strStandard_Custom = "";
        private string strStandard_Files = "";
        private string strStandard_TextDocument = "";
        private string strStandard_PrintedFile = "";
        private string strStandard_StoredFileDatabase = "";
        private string strStandard_StoredFileDirectory = "";
        private string strStandard_CreatedFiles = "";
        private string strStandard_None = "";

        // Notes
        // int
        public short showToolTipListView = 2;
        // Export
        public string[] strDataType;
        public string[] strFileType;
        public string[] strTextType;

        // Usage
        public bool Export;

        /// <summary>
        /// The selected data, file and text types default to 0 until set.
        /// </summary>
        public int intDataType;
        public int intFileType;
        public int intTextType;

        #endregion

        #region Public Methods and Operators
        #endregion

        #region Methods
        #endregion
    }
}
