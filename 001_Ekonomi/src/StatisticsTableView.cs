/*
 * Declares the state of a Windows Forms window built around a DataGridView and a Chart, with the
 * menu items, text boxes and standard dialogs for chart palette, 3D view, fonts, colors, title and
 * profiles, plus many settings fields for paths, connections, numbering, OCR, saved files, PDF,
 * e-mail and label text. Most fields have no initializer, so reference fields start as null,
 * numbers as zero and flags as false until assigned. Public fields are reached by direct field
 * access from any code holding the form, not through properties. DisposeComponents is the one
 * method declared here; it releases the components container when one exists.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Globalization;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;
using ZXing;
using ZXing.Common;
using System.Management;
using System.DirectoryServices;

namespace Ekonomi {
    public partial class StatisticsTableView : Form {
        /// <summary>
        /// Public, so code holding the form can reach the menu, grid and chart directly.
        /// </summary>
        public MenuStrip menuStrip;
        public DataGridView dataGridView;
        public System.Windows.Forms.DataVisualization.Charting.Chart chart;
        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// The palette item names match members of the Chart library's ChartColorPalette
        /// enumeration, one item per palette choice.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemPalette;
        private ToolStripMenuItem ToolStripMenuItemPaletteExcel;
        private ToolStripMenuItem ToolStripMenuItemPaletteBright;
        private ToolStripMenuItem ToolStripMenuItemPalettePastel;
        private ToolStripMenuItem ToolStripMenuItemPaletteBrightPastel;
        private ToolStripMenuItem ToolStripMenuItemPaletteFire;
        private ToolStripMenuItem ToolStripMenuItemPaletteSeaGreen;
        private ToolStripMenuItem ToolStripMenuItemPaletteChocolate;
        private ToolStripMenuItem ToolStripMenuItemPaletteBerry;
        private ToolStripMenuItem ToolStripMenuItemPaletteSemiTransparent;
        private ToolStripMenuItem ToolStripMenuItemTitel;
        public ToolStripTextBox toolStripTextBoxTitle;
        /// <summary>
        /// The 3D items and their text boxes match properties of the chart area's ChartArea3DStyle:
        /// Inclination (-90 to 90), Perspective (0 to 100), PointDepth and PointGapDepth (0 to
        /// 1000), Rotation (-180 to 180) and WallWidth (0 to 30). The Chart throws
        /// ArgumentOutOfRangeException for values outside those ranges, so text from these boxes
        /// must be parsed and range-checked before it is applied.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItem3D;
        private ToolStripMenuItem ToolStripMenuItemInclination;
        /// <summary>
        /// ToolStripTextBox holds only text; non-numeric input has to be rejected at parse time
        /// rather than passed on.
        /// </summary>
        private ToolStripTextBox toolStripTextBoxInclination;
        private ToolStripMenuItem ToolStripMenuItemClustered;
        private ToolStripMenuItem ToolStripMenuItemIsRightAngleAxes;
        private ToolStripMenuItem ToolStripMenuItemLightStyle;
        /// <summary>
        /// The three light style items match the None, Simplistic and Realistic members of the
        /// chart's LightStyle enumeration.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemLightStyleNone;
        private ToolStripMenuItem ToolStripMenuItemLightStyleSimplistic;
        private ToolStripMenuItem ToolStripMenuItemLightStyleRealistic;
        private ToolStripMenuItem ToolStripMenuItemPerspective;
        private ToolStripTextBox toolStripTextBoxPerspective;
        private ToolStripMenuItem ToolStripMenuItemPointDepth;
        private ToolStripTextBox toolStripTextBoxPointDepth;
        private ToolStripMenuItem ToolStripMenuItemPointGapDepth;
        private ToolStripTextBox toolStripTextBoxPointGapDepth;
        private ToolStripMenuItem ToolStripMenuItemRotation;
        private ToolStripTextBox toolStripTextBoxRotation;
        private ToolStripMenuItem ToolStripMenuItemWallWidth;
        private ToolStripTextBox toolStripTextBoxWallWidth;
        private ToolStripMenuItem arkivToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemSaveImage;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem ToolStripMenuItemExport;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ToolStripMenuItemClose;
        private ToolStripMenuItem toolStripMenuItemSaveStandardProfile;
        private ToolStripMenuItem ToolStripMenuItemFont;
        private ToolStripMenuItem titelToolStripMenuItem;
        private ToolStripMenuItem serieToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemColor;
        private ToolStripMenuItem ToolStripMenuItemColorBackground;
        private ToolStripMenuItem ToolStripMenuItemColorChart;
        /// <summary>
        /// For these dialogs ShowDialog returns DialogResult.OK only when the user confirms, so a
        /// chosen file, font or color should be applied only on that result.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private FontDialog fontDialog;
        private ColorDialog colorDialog;
        private ToolStripMenuItem ToolStripMenuItemColorTitle;
        private ToolStripMenuItem ToolStripMenuItemColorSerie;
        private ToolStripMenuItem toolStripMenuItemIsValueShownAsLabel;
        private ToolStripMenuItem ToolStripMenuItemFontValueLabel;
        private ToolStripMenuItem ToolStripMenuItemColorValueLabel;
        /// <summary>
        /// May be null; DisposeComponents checks for that before disposing it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Font objects are disposable, but DisposeComponents does not dispose these fields, so
        /// whoever replaces a font decides what happens to the old one.
        /// </summary>
        public Font fontTitle;
        public Font fontLegend;
        public Font fontLabel;
        public Font fontXAxis;
        public Font fontYAxis;
        /// <summary>
        /// Color is a value type, so each field holds its own copy; changing one never alters
        /// another field or a chart element already given that color.
        /// </summary>
        public Color colorTitle;
        public Color colorLegend;
        public Color colorBackground;
        public Color colorChart;
        public Color colorLabel;
        public Color colorXAxis;
        public Color colorYAxis;
        public string[] dataType;
        private ToolStripMenuItem toolStripMenuItemHideAxisLabel;
        private Button buttonSwitch;
        /// <summary>
        /// Created with the form, so indexes 0 to 3 are valid and any other index throws
        /// IndexOutOfRangeException. Each slot starts at the default value of CustomChartTypes
        /// until assigned.
        /// </summary>
        public CustomChartTypes[] chartType = new CustomChartTypes[4];
        /// <summary>
        /// Both flags start false, since bool fields default to false.
        /// </summary>
        public bool formOpen;
        public string strButton_Chart;
        private ToolStripMenuItem ToolStripMenuItemFontXAxis;
        private ToolStripMenuItem ToolStripMenuItemFontYAxis;
        private ToolStripMenuItem ToolStripMenuItemColorXAxis;
        private ToolStripMenuItem ToolStripMenuItemColorYAxis;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem toolStripMenuItemSaveProfile;
        private ToolStripMenuItem toolStripMenuItemOpenProfile;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem ToolStripMenuItemResetProfile;
        private ToolStripMenuItem ToolStripMenuItemAngle;
        private ToolStripMenuItem ToolStripMenuItemAngleXAxis;
        private ToolStripTextBox toolStripTextBoxAngleXAxis;
        private ToolStripMenuItem toolStripMenuItemWidth;
        private ToolStripMenuItem toolStripMenuItemBorderWidth;
        private ToolStripTextBox toolStripTextBoxBorderWidth;
        public string strButton_DataGridView;
        public bool boolLoadFinished;
        public string selectedLanguage;
        public string strDecimal;
        /// <summary>
        /// Set to false explicitly, which matches the bool default.
        /// </summary>
        private bool releaseVersion = false;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// DateTime is a struct, so before assignment this holds DateTime.MinValue rather than
        /// null.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// The four scale values default to 0.0 until assigned.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        /// <summary>
        /// The attempt counters are short, so they cannot exceed 32767.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// One Random created with the form and kept for its lifetime; several Random objects made
        /// in quick succession can share a time-based seed and produce the same numbers.
        /// System.Random is not thread-safe, so calls from threads other than the UI thread need
        /// their own instance or a lock.
        /// </summary>
        public readonly Random randNum = new Random();
        /// <summary>
        /// Starts at 1 instead of the short default of 0.
        /// </summary>
        public short licenseType = 1;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;
        private ToolTip toolTipListView;
        public string mainDirectory;

        /// <summary>
        /// The directory paths are null until assigned; Path.Combine throws ArgumentNullException
        /// if given one of them while still null.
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
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private bool boolLocalServer;
        /// <summary>
        /// Starts as readable text rather than null, so it can be displayed or concatenated before
        /// any connection is recorded.
        /// </summary>
        private string currentServer = "Not connected.";
        private string currentConnectionName = "";
        private string currentUserName = "";
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient;
        private string currentTcpIPAdress = "";
        private int currentTcpPort = 0;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;
        private string localIpAddress = "127.0.0.1";
        private string localMachineName = "";
        private string localUserName = "";
        /// <summary>
        /// Null until assigned; numeric and date formatting given a null provider falls back to the
        /// current thread culture.
        /// </summary>
        private CultureInfo cultureSql;
        /// <summary>
        /// Fully qualified because System.Threading is also imported and has its own Timer, which
        /// would make the short name ambiguous. The Windows Forms timer raises Tick on the UI
        /// thread, so its handler may touch controls directly. Being readonly, it can be set only
        /// in a field initializer or a constructor of this class.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// The lookup arrays are null until filled; reading Length or an element before that throws
        /// NullReferenceException.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users[] user;
        private Users2[] user2;
        /// <summary>
        /// A single Users2 value, separate from the user2 array, so replacing the array does not
        /// change it.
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
        private short searchMaxResults;
        /// <summary>
        /// Minimum numbers are long while the increament steps are int; adding a step to a minimum
        /// is done in long arithmetic, so the sum itself does not overflow int.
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
        /// <summary>
        /// The OCR order and length limits are short values, defaulting to 0 until set.
        /// </summary>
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
        /// <summary>
        /// The port is held as text, so it must be parsed to an integer before any SMTP use, and
        /// non-numeric text fails at that point.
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
        private string cultureName;
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        /// <summary>
        /// The two folder strings start empty rather than null, so string methods can be called on
        /// them before assignment without throwing.
        /// </summary>
        public string noteFileFolder = "";
        public int customerFileOption;
        public string customerFileFolder = "";
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        /// <summary>
        /// The label strings are null until assigned. In C# concatenation a null string acts as
        /// empty, so an unassigned label drops out of a built message without an exception.
        /// </summary>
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
        /// <summary>
        /// A short, so it defaults to 0 like the other numeric fields.
        /// </summary>
        public short showToolTipListView;

        /// <summary>
        /// Disposes the components container and, through it, every component that was added to it.
        /// Controls and dialogs held in fields are released here only if they were placed in that
        /// container. When components is null, nothing happens.
        /// </summary>
        private void DisposeComponents() {
            // The field is read once into a local so the null check and the Dispose call use the
            // same reference.
            IContainer container = components;
            if (container != null) {
                container.Dispose();
            }
        }
    }
}
