/*
 * Holds the field state of the PrintBill window, a partial Windows Forms class, plus one helper
 * that releases its component container. The fields hold controls, references to other forms,
 * numbers, flags, strings and arrays of other record types. None has an initializer here, so every
 * reference field starts as null and every numeric and bool field starts as zero or false until
 * something assigns it. DisposeComponents is the only method here, and it disposes whatever
 * container the components field holds, if any.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Xml;

namespace Ekonomi {
    public partial class PrintBill : Form {

        /// <summary>
        /// Public, so code outside this class can read or replace this form reference; like the
        /// other child form fields it is null until assigned.
        /// </summary>
        public PrintBillAdd PrintBillAddForm;
        public EmailAdd EmailAddForm;
        private TextBox textBoxMergeLength;
        private CheckBox checkBoxMergeLength;
        private TextBox textBoxMergeMax;
        private CheckBox checkBoxMergeMax;
        private GroupBox groupBoxPrint;
        private CheckBox checkBoxPrintFileSecondPage;
        private CheckBox checkBoxPrintSecondPage;
        private CheckBox checkBoxVerification;
        private Button buttonEmail;
        private OpenFileDialog openFileDialog;
        private CheckBox checkBoxIncludeTerminated;
        private Button buttonXml;
        private Button buttonEmailXml;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel;
        /// <summary>
        /// The Wait form reference is private, unlike PrintBillAddForm and EmailAddForm, so only
        /// members of this class can reach it.
        /// </summary>
        private Wait WaitForm;
        private PrintDialog printDialog;
        /// <summary>
        /// Public, while printDialog next to it is private, so other classes can reach the print
        /// document directly. A PrintDocument raises its PrintPage event once for each page while
        /// printing runs.
        /// </summary>
        public PrintDocument printDocument;
        private Button buttonPrint;
        /// <summary>
        /// This container is the one DisposeComponents releases. Only components placed in it are
        /// disposed there; other disposable fields of this class, such as the pens, are not covered
        /// by that call.
        /// </summary>
        private IContainer components;
        public ComboBox comboBoxCompany;
        private GroupBox groupBoxCompany;
        private GroupBox groupBoxBill;
        public DateTimePicker dateTimePickerBillDateTo;
        private Label labelBillDate;
        public DateTimePicker dateTimePickerBillDateFrom;
        private CheckBox checkBoxBillDate;
        private CheckBox checkBoxBillAll;
        private Panel panelGraphics;
        /// <summary>
        /// A short holds values up to 32767, and the field is 0 until assigned.
        /// </summary>
        private short numberPosts;
        private string currentCompany;
        private bool showAdvanced;
        private bool boolToPrinter;
        private bool boolToFile;
        private bool boolToEmail;
        private bool boolToXml;
        /// <summary>
        /// Null until assigned, so any reader must either run after it is loaded or check for null
        /// first.
        /// </summary>
        private XmlDocument xmlDocumentData;
        private GroupBox groupBoxType;
        public DateTimePicker dateTimePickerNewDate;
        private CheckBox checkBoxMarkAsBilled;
        private CheckBox checkBoxNewDate;
        private GroupBox groupBoxUpdate;
        private CheckBox checkBoxBilled;
        private Button buttonAdvanced;
        private GroupBox groupBoxAdvanced;
        private TextBox textBoxMergeDivider;
        private Label labelMerge;
        private TextBox textBoxMerge;
        private CheckBox checkBoxMerge;
        private TextBox textBoxMulti;
        private Label labelMulti;
        private ComboBox comboBoxMulti;
        private CheckBox checkBoxMulti;
        private CheckBox checkBoxMergeDescription;
        private CheckBox checkBoxMergeIgnore;
        private Button buttonClose;
        private ComboBox comboBoxPageTo;
        private Label labelPageTo;
        private ComboBox comboBoxPageFrom;
        private Label labelPage;
        private CheckBox checkBoxBillFee;
        private Label labelMergeOrder;
        private TextBox textBoxMergeOrder;
        private CheckBox checkBoxMergeOrder;
        private CheckBox checkBoxMergeOrderAgreement;
        private CheckBox checkBoxMergeOrderAmount;
        private Button buttonSaveFile;
        private FolderBrowserDialog folderBrowserDialog;
        private bool formOpen;
        /// <summary>
        /// An Action delegate takes no arguments and returns nothing. Invoking it while it is still
        /// null throws a NullReferenceException, so it must be assigned, or checked, before any
        /// call.
        /// </summary>
        private Action currentAction;
        /// <summary>
        /// Public array; its length and contents depend entirely on whatever assigns it, and it is
        /// null before that.
        /// </summary>
        public string[] strDocumentType;
        private short currentColumnPrint;
        private bool currentSortAscendingPrint;
        private bool printingCanceled;
        private string[] customerGroupsBill;
        private string[] customerGroupsBillRemind;
        private string[] customerGroupsCreditBill;
        private string[] customerGroupsDocumentCustomer;
        private string[] customerGroupsDocumentAgreement;
        private string[] customerGroupsDocumentCancel;
        private string[] customerGroupsBillFile;
        private string[] customerGroupsBillRemindFile;
        private string[] customerGroupsCreditBillFile;
        private string[] customerGroupsDocumentCustomerFile;
        private string[] customerGroupsDocumentAgreementFile;
        private string[] customerGroupsDocumentCancelFile;
        private ListView listViewPrint;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private Button buttonAdd;
        private ColumnHeader columnHeader4;
        private ContextMenuStrip contextMenuStripListView;
        private ToolStripMenuItem ToolStripMenuItemClear;
        public ComboBox comboBoxDocumentType;
        /// <summary>
        /// Public and false by default, so outside code that reads it before anything sets it sees
        /// false.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Color is a struct, so these three fields start as Color.Empty rather than null until
        /// they are assigned.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// Readonly, so it can be assigned only in its declaration or in a constructor of this
        /// class. After that, every method shares the same Random instance and the reference cannot
        /// be swapped.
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
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private System.Globalization.CultureInfo cultureSql;
        /// <summary>
        /// A Windows Forms timer raises its Tick event on the UI thread through the message loop.
        /// Readonly fixes the reference after construction, although the timer itself can still be
        /// started, stopped and reconfigured.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        /// <summary>
        /// Array fields such as this one are null until assigned, and no length is fixed by the
        /// declaration.
        /// </summary>
        private Users[] user;
        private Users2[] user2;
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
        private short searchMaxResults;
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
        private string strStandard_Custom;
        private string strStandard_Files;
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        public short showToolTipListView;
        public bool propertyChanged;
        /// <summary>
        /// Pen wraps a GDI+ object and implements IDisposable. These pens are plain fields, not
        /// entries in the components container, so DisposeComponents does not release them.
        /// </summary>
        public Pen penObject;
        public Pen penSelected;
        public Pen penHovered;
        private ObjectType SelectedObject;
        private ObjectType HoveredObject;
        private RichTextBox richTextBoxTemp;
        private PrintObject[] printObject;
        private PrintObject backupObject;
        private PrintObject[] undoObject;
        private PrintObject copyObject;
        private int intTemplateX;
        private int intTemplateY;
        /// <summary>
        /// Rectangle is a struct, so before assignment this margin is Rectangle.Empty, with X, Y,
        /// Width and Height all 0.
        /// </summary>
        private Rectangle rectangleMargin;
        /// <summary>
        /// Both page counters are shorts that start at 0.
        /// </summary>
        private short intNumberPages;
        private short intPageToPrint;
        private string strCurrentFileName;
        private string strDocumentTitleBill;
        private string strDocumentTitleBillRemind;
        private string strDocumentTitleCreditBill;
        private string strDocumentTitleLastBill;
        private string strDocumentTitleCustomer;
        private string strDocumentTitleAgreement;
        private string strDocumentTitleCancelConfirm;
        private string strDocumentTitleOffer;
        /// <summary>
        /// False until assigned.
        /// </summary>
        private bool printOnBothPages;
        private BarcodePositions[] barcodePositions;
        private BarcodeTypeValidation[] barcodeTypeValidation;
        private BillExceptions[] billException;

        /// <summary>
        /// Disposes the designer component container if one exists; when components is null the
        /// method does nothing. For a System.ComponentModel.Container, Dispose disposes each
        /// component it holds and removes it from the container. The field itself is not cleared,
        /// so after this call it still points at the disposed container.
        /// </summary>
        private void DisposeComponents() {
            // Reading the field once into a local makes the null check and the Dispose call use
            // the same reference.
            IContainer container = components;
            if (container != null) {
                container.Dispose();
            }
        }
    }
}
