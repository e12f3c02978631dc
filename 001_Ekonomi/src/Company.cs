/*
 * Declares the state of one Windows Forms window. This includes its list views, text boxes, tab
 * pages and browse buttons, plus a large block of settings, directory paths, connection
 * parameters, record containers and localized strings. All of it is instance state of a single
 * form object. The constructor only calls InitializeComponent. DisposeComponents releases the
 * designer's component container when one was created. Apart from the few fields with explicit
 * initializers, nothing here assigns values, so each field starts at its type's default (null,
 * false, zero or Color.Empty) until other code sets it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Company : Form
    {
        // Windows controls
        private ListView listViewCompany;
        /// <summary>
        /// comboBoxCountry and comboBoxOurReferenceTitle are the only public controls, so code
        /// outside the form can fill or read these two directly, while every other control stays
        /// private to the form.
        /// </summary>
        public ComboBox comboBoxCountry;
        private TextBox textBoxCity;
        private TextBox textBoxZipCode;
        private TextBox textBoxAddress2;
        private TextBox textBoxAddress1;
        private Label labelCustomerCountry;
        private Label labelCustomerCity;
        private Label labelCustomerZipCode;
        private Label labelCustomerAddress2;
        private Label labelCustomerAddress1;
        private Label labelCustomerName;
        private Label labelCustomerOrganisationNumber;
        private TextBox textBoxNumber;
        private TextBox textBoxName;
        private Button buttonNew;
        private Button buttonDelete;
        /// <summary>
        /// Starts as null, and DisposeComponents tests for that before disposing, so a form that
        /// never gets a container closes without a NullReferenceException.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Both strings have no initializer, so they hold null rather than an empty string until
        /// assigned; a comparison or a call such as Length on them must allow for null.
        /// </summary>
        private string currentCompany;
        private string currentOurReference;
        /// <summary>
        /// Two separate flags, both false at construction, so the two groups of text fields can be
        /// marked as edited independently of each other.
        /// </summary>
        private bool textChanged;
        private bool textChangedReference;
        /// <summary>
        /// Both are short, so the largest value they hold is 32767; assigning a larger int needs a
        /// cast, which wraps silently when unchecked and throws OverflowException when checked.
        /// </summary>
        private short currentConnection;
        private short numberPosts;
        /// <summary>
        /// Public and false at construction, so other code can read or reset it directly without
        /// going through a method.
        /// </summary>
        public bool companyNameChanged;
        private Button buttonClose;

        public ComboBox comboBoxOurReferenceTitle;
        private Label labelOurReferenceTitle;
        private Button buttonOurReferenceDelete;
        private Button buttonOurReferenceClear;
        private Button buttonOurReferenceSaveChanges;
        private Button buttonOurReferenceSaveNew;
        private Label labelOurReferencePhone;
        private TextBox textBoxOurReferencePhone;
        private Label labelOurReferenceEmail;
        private TextBox textBoxOurReferenceEmail;
        private Label labelOurReferenceOther;
        private TextBox textBoxOurReferenceOther;
        private Label labelOurReferenceName;
        private ListView listViewOurReference;
        private ColumnHeader columnHeaderYourReferenceName;
        private TextBox textBoxOurReferenceName;
        private Button buttonBillBrowse3;
        private Button buttonBillBrowse2;
        private TextBox textBoxBillPath3;
        private TextBox textBoxBillPath2;
        private Button buttonBillBrowse1;
        private TextBox textBoxBillPath1;
        private Button buttonBillBrowse4;
        private TextBox textBoxBillPath4;
        private OpenFileDialog openFileDialog;
        private TabControl tabControlMain;
        private TabPage tabPageReference;
        private TabPage tabPageBill;
        private Label labelBillFileName;
        private Label labelBillPath4;
        private Label labelBillPath3;
        private Label labelBillPath2;
        private Label labelBillPath1;
        private Button button1;
        private CheckBox checkBoxCommon;
        private Label labelBillPath6;
        private Label labelBillPath5;
        private Button buttonBrowse6;
        private TextBox textBoxBillPath6;
        private Button buttonBrowse5;
        private TextBox textBoxBillPath5;
        private TextBox textBoxEmail;
        private Label labelEmail;
        private TextBox textBoxOurReferenceUser;
        private Label labelOurReferenceUser;
        private ToolTip toolTip;
        private Label labelBillPath7;
        private TextBox textBoxBillPath7;
        private Button buttonBillBrowse7;
        private Label labelPhone;
        private TextBox textBoxPhone;
        private TextBox textBoxFax;
        private Label labelFax;
        private TextBox textBoxWeb;
        private Label labelWeb;
        private TextBox textBoxBankgiro;
        private Label labelBankgiro;
        private TextBox textBoxPlusGiro;
        private Label labelPlusGiro;
        private TextBox textBoxDomicile;
        private Label labelDomicile;
        private TextBox textBoxAccount;
        private Label labelAccount;
        private TextBox textBoxVatNumber;
        private Label labelVatNumber;
        private GroupBox groupBoxBankAccount;
        private TextBox textBoxBIC;
        private Label labelBIC;
        private TextBox textBoxIBAN;
        private Label labelIBAN;
        private CheckBox checkBoxFskatt;

        // Global variables.
        private bool formOpen = false;
        /// <summary>
        /// formOpen and boolLoadFinished both begin false, but only boolLoadFinished is visible
        /// outside the form, so external code can poll it while formOpen stays internal.
        /// </summary>
        public bool boolLoadFinished = false;

        public string selectedLanguage;
        public string strDecimal;

        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;

        #region AutoScale

        // Scale ratio for resizing for Windows' users who have different font size settings than "Normal size (96 DPI)". A scale of 1.25 is recommended.
        public double autoScaleRatioX;
        /// <summary>
        /// X and Y ratios are separate doubles, so width and height can be scaled by different
        /// factors. Both start at 0.0, so a size multiplied by an unset ratio would come out as
        /// zero rather than unchanged.
        /// </summary>
        public double autoScaleRatioY;     // Automatically change prefered control size and location at all forms.

        // Extra scale for optimizing form size and resolution in conjunction with the above ratio.
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        #endregion

        // Text log colors. Color instances checks for a character-by-character perfect match.
        public Color colorSavedText;
        /// <summary>
        /// Color is a struct whose equality also compares name and known-color state, so Color.Red
        /// and Color.FromArgb(255, 0, 0) are not equal even though they draw the same. Until
        /// assigned, all three hold Color.Empty.
        /// </summary>
        public Color colorChangedText;
        public Color colorInvalidText;

        /// <summary>
        /// Public shorts starting at 0, so a counter compared against maxConnectionAttempt before
        /// it is set meets a limit of zero.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;

        /// <summary>
        /// One readonly Random per form, reused for every draw; separate Random instances created
        /// in quick succession can share a time-based seed and return identical sequences.
        /// </summary>
        public readonly Random randNum = new Random();

        /// <summary>
        /// The explicit 0 equals the default for short, so the field starts at zero either way.
        /// </summary>
        public short licenseType = 0;

        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;

        private string strHistorySqlQuery;

        //------------------------------------------------------------------------------------------------------------------------------------

        #region Variables

        // Directory where the executable is run from.
        public string mainDirectory;

        // Constant directories.
        private string formDirectory;
        /// <summary>
        /// These directory strings are null until assigned; passing one of them to Path.Combine
        /// before then throws ArgumentNullException.
        /// </summary>
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;

        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;

        // Connection to database.
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;

        // Connection to TCP/IP.
        private bool boolTcpClient;
        /// <summary>
        /// The port is an int because TCP ports run from 0 to 65535, and a short would overflow
        /// above 32767, for example at port 50000.
        /// </summary>
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;

        // Local computer.
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        // Must use Invariant to get text comparison and upper/lower case right even if no characters have special characters.
        private System.Globalization.CultureInfo cultureSql = System.Globalization.CultureInfo.InvariantCulture;

        /// <summary>
        /// Because System.Windows.Forms is imported and none of the other imported namespaces
        /// declares a Timer, this is the Windows Forms timer. It raises Tick on the UI thread, so
        /// ticks are delayed while that thread is busy. It is created outside the components
        /// container.
        /// </summary>
        private readonly Timer timerWait = new Timer();

        /// <summary>
        /// Arrays without initializers are null, so reading Length or indexing them before
        /// assignment throws NullReferenceException rather than seeing an empty array.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;

        /// <summary>
        /// The element type is the nested Company.DocumentSize, so it resolves inside this class;
        /// floatPixelPerCm is a float and starts at 0.
        /// </summary>
        private Company.DocumentSize[] documentSize;
        private float floatPixelPerCm;

        #endregion


        #region Variables - Containers (public)

        /// <summary>
        /// user and user2 are arrays of different element types, while loggedInUser is a single
        /// Users2 instance that holds no link to user2 until code assigns one.
        /// </summary>
        private Users[] user;
        private Users2[] user2;

        // Loaded from Users2
        private Users2 loggedInUser;
        /// <summary>
        /// Of these containers, only currency is public, so other code can read or replace the
        /// whole array directly.
        /// </summary>
        private Terms[] term;
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        private DatabaseConnections[] databaseConnection;
        /// <summary>
        /// A single DatabaseConnections instance kept beside the databaseConnection array, null
        /// until assigned.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        private Countries[] country;
        private Backups[] backup;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;

        #endregion


        #region Setting variables


        // Boolean variables for saving requester's selection.
        private bool boolMessageValidate;
        /// <summary>
        /// All three start false, so before any saved choice exists each one reads as not selected.
        /// </summary>
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        // Settings from file:
        private short searchMaxResults;
        /// <summary>
        /// The minimum numbers are long, reaching 9,223,372,036,854,775,807, while their increments
        /// are int, so one step is limited to 2,147,483,647.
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
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        /// <summary>
        /// Both bounds are short and start at 0, so until they are set the minimum and maximum are
        /// equal.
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
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;   // PNG, GIF only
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
        /// <summary>
        /// A short, so any configured maximum above 32767 cannot be stored here.
        /// </summary>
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
        /// <summary>
        /// emailPort is kept as a string, unlike currentTcpPort, so it must be converted before any
        /// numeric use.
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

        // Special customers settings:
        private string cultureName;
        /// <summary>
        /// Public ints starting at 0, readable and writable from outside the form.
        /// </summary>
        public int encodingCodePage;
        public int intUpdateCurrentListMax;

        // Note settings.
        public int noteFileOption;
        public string noteFileFolder;

        // Customer settings.
        public int customerFileOption;
        public string customerFileFolder;

        /// <summary>
        /// These text-document file settings are public, unlike the private saveFile settings for
        /// bills and documents above.
        /// </summary>
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        /// <summary>
        /// All four are public and false at construction.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        #endregion


        #region Strings


        // Standard words:

        private string strStandard_CustomerName;
        /// <summary>
        /// These localized strings are null until loaded. String concatenation treats null as
        /// empty, so null + " " + "x" yields " x" without an exception, while calling a method on
        /// one throws.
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
        private string strStandard_Yes;     // = Yes
        private string strStandard_No;     // = No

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


#endregion

//------------------------------------------------------------------------------------------------------------------------------------


public Company()
{
// Every control field is null until InitializeComponent assigns it, so this call must come before
// any code touches the controls.
InitializeComponent();
}


#region Strings


/// <summary>
/// A public short, so other code can read or set it; it starts at 0.
/// </summary>
public short showToolTipListView;

/// <summary>
/// Built with the parameterless ToolTip constructor, so it is not registered in components, and
/// DisposeComponents does not reach it.
/// </summary>
private ToolTip toolTipListView = new ToolTip();

#endregion

//------------------------------------------------------------------------------------------------------------------------------------

    private void DisposeComponents()
    {
        // The guard covers a form whose components field was never assigned a container, which
        // would otherwise throw here.
        if (components != null)
        {
            // Disposing the container releases each component registered in it, such as controls
            // or tooltips created with components as their owner.
            components.Dispose();
        }
    }
}
}
