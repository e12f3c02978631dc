/*
 * Declares the state of a Windows Forms form class that is split across partial declarations, plus
 * a helper that disposes its component container. The fields form three groups: controls typed as
 * Button, CheckBox, DateTimePicker, ComboBox, TextBox and Label; scalar settings typed as bool,
 * short, int, long, double, float, string, Color, DateTime and CultureInfo; and arrays of
 * record-like types. Only components, set to null, and the strStandard_ strings, set to empty, get
 * a value here. Every other field holds its type's default until it is assigned.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Timers;
using System.Globalization;
using System.ComponentModel;
using System.Net.Mail;
using BarcodeLib;
using ZXing;
using System.Windows.Forms.VisualStyles;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.IO.Compression;

namespace Ekonomi {
    /// <summary>
    /// Searchform
    /// </summary>
    public partial class PaymentSearch : Form {
        #region Member variables
        /// <summary>
        /// Explicitly null. DisposeComponents checks for null before disposing, so the form can be
        /// torn down even when no container was ever created. When a Container is disposed, it
        /// disposes every component that was added to it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private bool formOpen;
        //------------------ START Autorsource gen/designer code --------------------------
        private Button buttonClear;
        private Button buttonCancel;
        /// <summary>
        /// Public, unlike buttonClear and buttonCancel, so code outside this class can reach the
        /// search button directly.
        /// </summary>
        public Button buttonSearch;
        /// <summary>
        /// Each Yes and No pair is two independent CheckBox controls rather than one control with
        /// three states. Each box keeps its own Checked value, so both, either or neither of a pair
        /// can be checked at once; the same holds for every Yes/No pair declared below.
        /// </summary>
        public CheckBox checkBoxAccountedNo;
        public CheckBox checkBoxAccountedYes;
        private Label labelAccounted;
        public DateTimePicker dateTimePickerDateTo;
        public Label labelDate;
        /// <summary>
        /// Each date range is a from picker and a to picker with a CheckBox declared next to them.
        /// The same trio appears for the general date, created and modified ranges.
        /// DateTimePicker.Value is a DateTime, so each end holds a full date and time.
        /// </summary>
        public DateTimePicker dateTimePickerDateFrom;
        public CheckBox checkBoxDate;
        public CheckBox checkBoxVerifiedNo;
        public CheckBox checkBoxVerifiedYes;
        private Label labelVerified;
        public ComboBox comboBoxCurrency;
        public CheckBox checkBoxCurrency;
        public CheckBox checkBoxCreated;
        public DateTimePicker dateTimePickerModifiedTo;
        public Label labelModified;
        public DateTimePicker dateTimePickerModifiedFrom;
        public CheckBox checkBoxModified;
        public DateTimePicker dateTimePickerCreatedTo;
        public Label labelCreated;
        public DateTimePicker dateTimePickerCreatedFrom;
        public TextBox textBoxComment;
        private Label labelComment;
        public TextBox textBoxBill;
        private Label labelBill;
        public CheckBox checkBoxTerminatedNo;
        public CheckBox checkBoxTerminatedYes;
        private Label labelTerminated;
        /// <summary>
        /// The amount bounds are TextBox text, not numeric controls. Whatever reads them gets
        /// strings and must parse them, because a TextBox accepts empty or non-numeric input
        /// without complaint.
        /// </summary>
        public TextBox textBoxAmountFrom;
        private Label labelAmount;
        public Label labelAmountTo;
        public TextBox textBoxAmountTo;
        public TextBox textBoxReference;
        private Label labelReference;
        public TextBox textBoxInfo;
        private Label labelInfo;
        public CheckBox checkBoxBillReferenceNo;
        public CheckBox checkBoxBillReferenceYes;
        private Label labelBillReference;
        public CheckBox checkBoxImportedNo;
        public CheckBox checkBoxImportedYes;
        private Label labelImported;
        public CheckBox checkBoxDoNotAccountNo;
        public CheckBox checkBoxDoNotAccountYes;
        private Label labelDoNotAccount;
        //-------------------- END Autorsource gen/designer code --------------------------
        public bool firstLoad;
        /// <summary>
        /// These public bool fields have no initializer, so firstLoad and boolLoadFinished both
        /// read false until something assigns them.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        /// <summary>
        /// String fields without an initializer start as null, not empty, unlike the strStandard_
        /// strings further down. Code that compares or concatenates selectedLanguage or strDecimal
        /// must allow for null.
        /// </summary>
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// DateTime is a struct, so thisProgramVersionDate equals DateTime.MinValue until it is
        /// assigned.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// The four public doubles default to 0.0. Any size scaled by one of them before assignment
        /// becomes zero.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Color is a struct. Until they are assigned, these three fields equal Color.Empty, whose
        /// alpha is zero, rather than any visible colour.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        /// <summary>
        /// A short holds values from -32768 to 32767. Both connectionAttempt and
        /// maxConnectionAttempt start at 0.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// Readonly with no initializer, so it can be assigned only in a constructor. If no
        /// constructor assigns it, it stays null and any call on it throws NullReferenceException.
        /// </summary>
        public readonly Random randNum;
        public short licenseType;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;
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
        /// <summary>
        /// maxLoadAttempts, maxSaveAttempts and timeBetweenSaveLoad are shorts, so each is limited
        /// to 32767 and starts at 0.
        /// </summary>
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        /// <summary>
        /// An int, so it can hold any port number from 0 to 65535, which would overflow a short
        /// above 32767.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// This field is an int, while serverTimeOutTcp and serverAttemptsTcp are shorts. In C#,
        /// adding a short to an int yields an int, so storing the result back into a short field
        /// needs an explicit cast. For example, 30000 + 5000 = 35000 does not fit in a short.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// A CultureInfo reference that is null until assigned. Formatting calls that accept an
        /// IFormatProvider fall back to the current culture when given null.
        /// </summary>
        private CultureInfo cultureSql;
        /// <summary>
        /// Readonly like randNum, so it can be set only in a constructor; without that it stays
        /// null.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// Array fields start as null, not as empty arrays. Reading Length or indexing one before
        /// it is assigned throws NullReferenceException, and this applies to every array field from
        /// here to standardDiscount.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users[] user;
        private Users2[] user2;
        /// <summary>
        /// loggedInUser and databaseConnection2 are single values, not arrays. Their default is
        /// null if Users2 and DatabaseConnections are classes, or a zeroed value if they are
        /// structs.
        /// </summary>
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
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        /// <summary>
        /// As a short, searchMaxResults cannot exceed 32767.
        /// </summary>
        private short searchMaxResults;
        /// <summary>
        /// The minimum fields are long while the increment fields are int. A minimum can therefore
        /// go beyond the int limit of 2,147,483,647 while each step stays within it. Adding an int
        /// increment to a long minimum gives a long in C#.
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
        /// Both OCR bounds are shorts that start at 0, so until they are assigned the minimum and
        /// maximum are equal.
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
        public int customerSearchHistory;

        private string sqlOrderResults;
        private string emailSmptServer;
        /// <summary>
        /// emailPort is a string, unlike currentTcpPort, which is an int. Any numeric use needs
        /// parsing first, and an unset value is null.
        /// </summary>
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        /// <summary>
        /// emailWait and emailMax are shorts, so each is capped at 32767 and defaults to 0.
        /// </summary>
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;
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
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        /// <summary>
        /// The strStandard_ strings start as empty strings rather than null. They can be
        /// concatenated, measured or shown before any text is loaded into them, without a null
        /// check; the empty value carries no meaning beyond that.
        /// </summary>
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
        /// <summary>
        /// A public short that starts at 0 and can be changed by code outside the class.
        /// </summary>
        public short showToolTipListView;
        #endregion Member variables

        #region Dispose function
        /// <summary>
        /// Releases the form's component container when one exists. Disposing a Container disposes
        /// the components registered with it in turn, so this single call covers all of them.
        /// </summary>
        private void DisposeComponents() {
            // The guard keeps disposal from throwing NullReferenceException when components still
            // holds its initial null.
            if (components != null) {
                components.Dispose();
            }
        }
        #endregion Dispose function
    }
}
