/*
 * Declares the SearchResults Windows Forms form in the Ekonomi namespace. It holds per-instance
 * fields for directory paths, server and TCP connection settings, lookup tables, numbering and
 * file-saving options, PDF and e-mail settings, localized standard text, list-view sort state and
 * the form's controls, plus a helper that disposes the form's component container. A few fields
 * are filled by instance field initializers that read static Global values once, when the form
 * object is constructed, and keep their own copies afterwards. Every field without an initializer
 * starts at its type's default: false for bools, zero for numbers, and null for strings, arrays,
 * controls and other references.
 */
namespace Ekonomi {
  using System;
  using System.ComponentModel;
  using System.Drawing;
  using System.Threading;
  using System.Drawing.Imaging;
  using System.Windows.Forms;
  using System.Data.SqlClient;
  using System.Drawing.Drawing2D;
  using System.Net.Sockets;

  public partial class SearchResults : System.Windows.Forms.Form {
    /// <summary>
    /// Public and initialized to false, so it reads false until some code sets it after
    /// construction.
    /// </summary>
    public bool boolLoadFinished = false;
    public string selectedLanguage;
    public string strDecimal;
    /// <summary>
    /// Private flag that starts true for every new form instance.
    /// </summary>
    bool releaseVersion    = true;
    string thisProgramName = "EE:Search results";
    /// <summary>
    /// A field initializer cannot reference instance members, so firstFive must be static. It runs
    /// once per form, before the constructor body, on whatever Global.progVersion holds at that
    /// moment.
    /// </summary>
    string thisProgramVersion = firstFive(Global.progVersion);
    /// <summary>
    /// DateTime is a value type, so this field keeps the value Global.progVersionTime had at
    /// construction even if the global changes later.
    /// </summary>
    DateTime thisProgramVersionDate = Global.progVersionTime;
    /// <summary>
    /// Every new form starts with both ratios at 0.68 and both extras at 0. Because these are
    /// public fields, outside code can overwrite them directly.
    /// </summary>
    public Double autoScaleRatioX = 0.68, autoScaleRatioY = 0.68;
    public Double autoScaleExtraX = 0, autoScaleExtraY = 0;
    /// <summary>
    /// Color is a struct, so all three start as Color.Empty until assigned.
    /// </summary>
    public Color colorSavedText, colorChangedText, colorInvalidText;
    /// <summary>
    /// Both counters are short, so each holds -32768 to 32767, and both start at 0.
    /// </summary>
    public short connectionAttempt;
    public short maxConnectionAttempt;
    /// <summary>
    /// readonly stops the reference being replaced after construction. Keeping one Random per form
    /// lets successive calls continue one sequence instead of creating a new generator each time.
    /// </summary>
    public readonly Random randNum = new Random();
    /// <summary>
    /// Copied from Global.licenseType at construction. Since short is a value type, a later change
    /// to the global does not reach this field.
    /// </summary>
    public short licenseType = Global.licenseType;
    /// <summary>
    /// These four strings start null, so any string operation on them needs an assigned value
    /// first.
    /// </summary>
    private string serverKey;
    private string serverPipe;
    private string userDefinedServerKey;
    private string strHistorySqlQuery;

    /// <summary>
    /// The tooltip reference starts null. DisposeComponents disposes only the components container,
    /// so this tooltip is released there only if it was added to that container.
    /// </summary>
    private System.Windows.Forms.ToolTip toolTipListView;
    /// <summary>
    /// mainDirectory is public while the other directory paths are private, so it is the only path
    /// outside code can read or change directly.
    /// </summary>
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

    /// <summary>
    /// Both attempt limits and the save/load gap are short, so each is capped at 32767; all three
    /// start at 0.
    /// </summary>
    private short maxLoadAttempts;
    private short maxSaveAttempts;
    private short timeBetweenSaveLoad;

    /// <summary>
    /// The local-server flag starts false, the server, connection and user strings start null, and
    /// serverTimeOut starts at 0.
    /// </summary>
    private bool boolLocalServer;
    private string currentServer;
    private string currentConnectionName;
    private string currentUserName;
    private string currentUserPassword;
    private short serverTimeOut;

    /// <summary>
    /// The TCP flag starts false, the address null and the port 0. serverTimeOutTcpIncrement is an
    /// int while the TCP timeout and attempt count are short, so only the increment can exceed
    /// 32767.
    /// </summary>
    private bool boolTcpClient;
    private string currentTcpIPAdress;
    private int currentTcpPort;
    private short serverTimeOutTcp;
    private short serverAttemptsTcp;
    private int serverTimeOutTcpIncrement;

    /// <summary>
    /// Local machine and user identity strings stay null until assigned.
    /// </summary>
    private string localIpAddress;
    private string localMachineName;
    private string localUserName;
    /// <summary>
    /// cultureSql starts null, so culture-dependent formatting that uses it needs it assigned
    /// first.
    /// </summary>
    private System.Globalization.CultureInfo cultureSql;
    /// <summary>
    /// A readonly field can be assigned only in its declaration or in a constructor. With no
    /// initializer here, it stays null unless a constructor assigns it.
    /// </summary>
    readonly private System.Windows.Forms.Timer timerWait;

    //Main database tables
    /// <summary>
    /// Arrays in this class start as null until they are filled, so code must check for null, not
    /// only for zero length, before reading them.
    /// </summary>
    private MainDatabaseTables[] mainDatabaseTable;

    //Document size
    /// <summary>
    /// Sizes of paper formats. Width and height are floats so that fractional measures hold without
    /// rounding.
    /// </summary>
    private DocumentSize[] documentSize;
    /// <summary>
    /// Holds 0 until assigned.
    /// </summary>
    private float floatPixelPerCm;

    //Users
    private Users[] user;

    //Users2
    private Users2[] user2;
    /// <summary>
    /// A single Users2 value kept apart from the user2 array.
    /// </summary>
    private Users2 loggedInUser;

    //Terms
    private Terms[] term;

    //Units
    private Units[] unit;

    //Currency
    public Currencies[] currency;

    //Vat
    private Vats[] vat;

    //Price Group
    private PriceGroup[] priceGroup;

    //EE EEDatabaseConnections
    private DatabaseConnections[] databaseConnection;
    /// <summary>
    /// A single DatabaseConnections value kept apart from the databaseConnection array.
    /// </summary>
    private DatabaseConnections databaseConnection2;

    //Country
    private Countries[] country;

    //EE Backups
    private Backups[] backup;

    //Title
    private Titles[] title;

    //Standard discounts
    private StandardDiscounts[] standardDiscount;
   
    //Buttons in text boxes
    private bool boolMessageValidate;
    /// <summary>
    /// All three message flags start false.
    /// </summary>
    private bool boolMessageDelete;
    private bool boolMessageHelp;

    //Settings
    private short searchMaxResults;
    /// <summary>
    /// Each numbering series pairs a long minimum with an int step, so a minimum can go past
    /// 2147483647 while a single step cannot.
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
    /// <summary>
    /// Starts false, like every other flag here without an initializer.
    /// </summary>
    private bool generateCustomerNumber;

    private long minimumFeeNumber;
    private int increamentFeeNumber;

    /// <summary>
    /// The advanced-file flag starts false, both file names start null, and currentPasswordSecurity
    /// is a short starting at 0.
    /// </summary>
    private bool useAdvancedFileSettings;
    private string fileNameFileSettings;
    private string fileNameFileUsers;
    private short currentPasswordSecurity;

    private long minimumBillNumber;
    private int increamentBillNumber;
    private long minimumCreditBillNumber;
    private int increamentCreditBillNumber;
    /// <summary>
    /// The OCR flags start false and each order value starts at 0; the minimum and maximum OCR
    /// values are short.
    /// </summary>
    private bool ocrUse;
    private bool ocrCustomerNumber;
    private bool ocrBillNumber;
    private bool ocrOrganisationNumber;
    private short ocrCustomerNumberOrder;
    private short ocrBillNumberOrder;
    private short ocrOrganisationNumberOrder;
    private short maximumOcrNumber;
    private short minimumOcrNumber;
    /// <summary>
    /// Unlike the numeric OCR settings, this one is a string and is null until assigned.
    /// </summary>
    private string fillOcrNumber;
    /// <summary>
    /// Both reminder counts are short and start at 0; both reminder flags start false.
    /// </summary>
    private short maxBillRemind;
    private short feeBillRemind;
    private bool maxOneBillRemind;
    private bool boolRebillRees;

    /// <summary>
    /// The flag and its text form a pair; the flag starts false and the text starts null.
    /// </summary>
    private bool boolUpdateFeeDescription;
    private string strUpdateFeeDescription;

    /// <summary>
    /// Declared short despite the int prefix in its name, so it holds at most 32767.
    /// </summary>
    private short intDecimals;

    /// <summary>
    /// Seven document kinds each get a file name, a path, a print-date flag and a document-date
    /// flag: bill, bill remind, credit bill, customer document, agreement document, cancel document
    /// and offer. The text-document equivalents are declared further down as public fields.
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

    /// <summary>
    /// The security flags cover six document kinds, and offer is not among them. All eight
    /// permission flags start false, and every string here starts null.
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

    /// <summary>
    /// Both flags start false and maxDropDown starts at 0.
    /// </summary>
    private bool boolOptimizePerformance;
    private short maxDropDown;
    private bool fillCustomerComboBoxes;

    /// <summary>
    /// One declaration statement creates four private bool fields, each starting false.
    /// </summary>
    private bool boolInsertDocumentAgreement,
                 boolInsertDocumentAgreementAsk,
                 boolInsertDocumentCancel,
                 boolInsertDocumentCancelAsk;

    /// <summary>
    /// Advanced-search and unmark flags start false and intUnmarkNewDays starts at 0.
    /// customerSearchHistory is public, unlike its neighbours.
    /// </summary>
    private bool boolAdvancedSearchAuto, boolAdvancedSearchOpen;
    private bool boolUnmarkNewAuto, boolUnmarkNewDays;
    private short intUnmarkNewDays;
    private bool boolIncludeAllSubstrings;
    public int customerSearchHistory;

    /// <summary>
    /// Starts null until a result ordering is assigned.
    /// </summary>
    private string sqlOrderResults;

    private string emailSmptServer;
    /// <summary>
    /// The port is stored as a string, while the timeout, wait and max values are short.
    /// </summary>
    private string emailPort;
    private short emailTimeOut;
    private string emailPickupDirectoryLocation;
    private bool emailSpecifiedPickupDirectory;
    private string emailFileName;
    private short emailWait;
    private short emailMax;
    private bool emailPreventSleepMode;
    /// <summary>
    /// The username and password start null, and emailSsl starts false.
    /// </summary>
    private string emailUsername;
    private string emailPassword;
    private bool emailSsl;
    private string cultureName;

    /// <summary>
    /// Starts false for every new form.
    /// </summary>
    private bool formOpen;

    private string currentSearchOrderAgreement;
    private string currentSearchOrderAgreementResult;

    /// <summary>
    /// Before any assignment, currentColumnOld and currentColumnNew are both 0 and both sort flags
    /// are false, so each old/new pair compares equal.
    /// </summary>
    private string strAll;
    private string strAllNew;
    private string strCurrentName;
    private short currentColumnOld;
    private short currentColumnNew;
    private bool currentSortAscendingOld;
    private bool currentSortAscendingNew;

    /// <summary>
    /// A public int that starts at 0 until a code page is assigned.
    /// </summary>
    public int encodingCodePage;

    /// <summary>
    /// These public list, note and customer-file settings start at 0 or null.
    /// </summary>
    public int intUpdateCurrentListMax;
    public int noteFileOption;
    public string noteFileFolder;
    public int customerFileOption;
    public string customerFileFolder;

    /// <summary>
    /// Public counterparts of the private per-document save settings, kept for text documents.
    /// </summary>
    public string saveFileNameTextDocument;
    public string saveFilePathTextDocument;
    public bool saveFileDateTextDocument;

    /// <summary>
    /// The four public customer flags start false.
    /// </summary>
    public bool customerAddCities;
    public bool customerAddCitiesCapital;
    public bool customerSuggestCity;
    public bool customerSuggestCountry;

    //Standard strings
    private string strStandard_CustomerName;
    /// <summary>
    /// Each standard string starts null, so text built from them needs them assigned first.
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

    //Tooltip
    public short showToolTipListView;

    //Labels and text boxes
    private System.Windows.Forms.Label labelOrderAgreementCancelTime;
    /// <summary>
    /// Every control field starts null; DisposeComponents releases a control only if it was added
    /// to the components container.
    /// </summary>
    private System.Windows.Forms.Label labelOrderAgreementReference;
    private System.Windows.Forms.Label labelOrderAgreementOurReference;
    private System.Windows.Forms.Label labelOrderAgreementBillIntervall;
    private System.Windows.Forms.Label labelOrderAgreementLength;
    private System.Windows.Forms.Label labelOrderAgreementPeriodEnd;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.CheckBox checkBoxOrderAgreementTerminated;
    private System.Windows.Forms.CheckBox checkBoxOrderAgreementCanceled;
    private System.Windows.Forms.Label labelOrderAgreementDiscount;
    private System.Windows.Forms.Label labelOrderAgreementTotalPrice;
    private System.Windows.Forms.Label labelOrderAgreementEndDate;
    private System.Windows.Forms.Label labelOrderAgreementPeriod;
    private System.Windows.Forms.Label labelOrderAgreementDescription;
    private System.Windows.Forms.Label labelOrderAgreementYourReference;
    private System.Windows.Forms.Label labelOrderAgreementVat;
    private System.Windows.Forms.Label labelOrderAgreementPerYear;
    private System.Windows.Forms.Label labelOrderAgreementPerPeriod;
    private System.Windows.Forms.Label labelOrderAgreementPerMonth;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label labelOrderAgreementSupplier;
    private System.Windows.Forms.Label labelOrderAgreementCampaign;
    private System.Windows.Forms.Label labelOrderAgreementOther;
    private System.Windows.Forms.CheckBox checkBoxOrderAgreementRenew;
    private System.Windows.Forms.CheckBox checkBoxOrderAgreementUpdatePrice;
    private System.Windows.Forms.TextBox textBoxOrderAgreementBillEnd;
    private System.Windows.Forms.TextBox textBoxOrderAgreementBillStart;
    private System.Windows.Forms.TextBox textBoxOrderAgreementEnd;
    private System.Windows.Forms.TextBox textBoxOrderAgreementStart;
    private System.Windows.Forms.TextBox textBoxOrderAgreementPeriodTotalPrice;
    private System.Windows.Forms.TextBox textBoxOrderAgreementPeriodPrice;
    private System.Windows.Forms.TextBox textBoxOrderAgreementDescription;
    private System.Windows.Forms.TextBox textBoxOrderAgreementReference;
    private System.Windows.Forms.TextBox textBoxOrderAgreementVat;
    private System.Windows.Forms.TextBox textBoxOrderAgreementMonthlyTotalPrice;
    private System.Windows.Forms.TextBox textBoxOrderAgreementMonthlyPrice;
    private System.Windows.Forms.TextBox textBoxOrderAgreementCurrency;
    private System.Windows.Forms.TextBox textBoxOrderAgreementOther;
    private System.Windows.Forms.Label labelOrderAgreementCustomerNumber;
    private System.Windows.Forms.TextBox textBoxCustomerNumber;
    private System.Windows.Forms.Label labelOrderAgreementOrganisationNumber;
    private System.Windows.Forms.TextBox textBoxOrganisationNumber;
    private System.Windows.Forms.Label labelOrderAgreementCustomerName;
    private System.Windows.Forms.TextBox textBoxCustomerName;
    private System.Windows.Forms.TextBox textBoxYourReference;
    private System.Windows.Forms.TextBox textBoxOrderAgreementTotalPrice;
    private System.Windows.Forms.TextBox textBoxDiscount;
    private System.Windows.Forms.Label labelOrderAgreementAmount;
    private System.Windows.Forms.TextBox textBoxAmount;
    private System.Windows.Forms.Label labelPrice;
    private System.Windows.Forms.TextBox textBoxOrderAgreementPrice;
    private System.Windows.Forms.Label labelOrderAgreementName;
    private System.Windows.Forms.TextBox textBoxName;
    private System.Windows.Forms.Label labelOrderAgreementNumber;
    private System.Windows.Forms.TextBox textBoxNumber;
    private System.Windows.Forms.TextBox textBoxOurReference;
    private System.Windows.Forms.TextBox textBoxBillIntervall;
    private System.Windows.Forms.TextBox textBoxLength;
    private System.Windows.Forms.TextBox textBoxCanceledDate;
    private System.Windows.Forms.TextBox textBoxCancelTime;
    private System.Windows.Forms.TextBox textBoxSupplier;
    private System.Windows.Forms.TextBox textBoxCampaign;
    /// <summary>
    /// The finalised and not-finalised lists are separate ListView fields, each inside its own
    /// group box field.
    /// </summary>
    private System.Windows.Forms.ListView listViewFinalised;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.ColumnHeader columnHeader7;
    private System.Windows.Forms.ColumnHeader columnHeader8;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ComboBox comboBoxSearchCriteria;
    private System.Windows.Forms.CheckBox checkBoxIncludeInactive;
    private System.Windows.Forms.Label labelSearchCriteria;
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.ListView listViewNotFinalised;
    private System.Windows.Forms.GroupBox groupBoxAgreement;
    private System.Windows.Forms.GroupBox groupBoxMonitor;
    private System.Windows.Forms.Button buttonAgreement;
    private System.Windows.Forms.Button buttonDelete;
    private System.Windows.Forms.Button buttonSaveChanges;
    private System.Windows.Forms.CheckBox checkBoxInactive;
    private System.Windows.Forms.CheckBox checkBoxFinalised;
    private System.Windows.Forms.CheckBox checkBoxNew;
    private System.Windows.Forms.Label labelNumber;
    private System.Windows.Forms.TextBox textBoxResultNumber;
    private System.Windows.Forms.TextBox textBoxComment;
    private System.Windows.Forms.Label labelComment;
    private System.Windows.Forms.GroupBox groupBoxNotFinalised;
    private System.Windows.Forms.GroupBox groupBoxFinalised;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.ColumnHeader columnHeader6;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    /// <summary>
    /// Null until a Container is created and assigned.
    /// </summary>
    private System.ComponentModel.Container components;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>

    private void DisposeComponents() {
      // Container.Dispose disposes each component added to it. The null check avoids a
      // NullReferenceException when no container was ever created.
      if (components != null) {
        // The field keeps its reference after this call, so components does not become null again
        // here.
        components.Dispose();
      }
    }
  }
}
