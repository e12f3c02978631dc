/*
 * Declares the state of the PrintCustomerLabels Windows Forms window as one part of a partial
 * class, together with a single helper that disposes its component container. The state covers the
 * window's controls, a print dialog and print document, per-row label arrays, and a long run of
 * settings fields for directories, server and TCP connections, numbering, OCR, file saving, PDF,
 * email, performance and localized strings. No field has an initializer, so each one holds its
 * language default until assigned: null for references and arrays, zero for numbers, false for
 * flags. The two readonly fields, randNum and timerWait, can only be assigned in a constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Principal;
using System.Timers;
using System.Windows.Forms;
using ZXing;
namespace Ekonomi
{
    public partial class PrintCustomerLabels : Form
    {
        /// <summary>
        /// Public, so other classes can read or replace this viewer reference directly; it stays
        /// null until assigned, and any member access before then throws NullReferenceException.
        /// </summary>
        public ImageViewer ImageViewerForm;
        /// <summary>
        /// Holds components registered with the form; DisposeComponents disposes this container,
        /// and disposing a Container disposes every component added to it.
        /// </summary>
        private Container components;

        private Button buttonPrint;
        /// <summary>
        /// PrintDialog lets the user pick a printer; its settings only affect output if they are
        /// applied to a PrintDocument.
        /// </summary>
        private PrintDialog printDialog;
        /// <summary>
        /// A PrintDocument raises PrintPage once per page and asks for another page only while the
        /// handler sets HasMorePages to true.
        /// </summary>
        private PrintDocument printDocument;
        private Button buttonPreview;
        /// <summary>
        /// Defaults to false until assigned.
        /// </summary>
        private bool formOpen;
        /// <summary>
        /// Public and null until set, so readers must handle the null case.
        /// </summary>
        public string strCustomerSelectionString;
        public string additionalTable;
        public string strSavedDocumentSize;
        /// <summary>
        /// Public radio buttons whose Checked state can be read by other classes.
        /// </summary>
        public RadioButton radioButtonNotDistinct;
        public RadioButton radioButtonDistinct;
        private Label labelPrintLabel;
        /// <summary>
        /// Public combo box; SelectedIndex is -1 while nothing is selected, so indexing with it
        /// unchecked throws.
        /// </summary>
        public ComboBox comboBoxPrintLabel;
        private GroupBox groupBoxDocument;
        private TextBox textBoxDocumentMarginYLower;
        private Label labelDocumentMarginYLower;
        private TextBox textBoxDocumentMarginYUpper;
        private Label labelDocumentMarginYUpper;
        private TextBox textBoxDocumentMarginXRight;
        private Label labelDocumentMarginXRight;
        private TextBox textBoxDocumentMarginXLeft;
        private Label labelDocumentMarginXLeft;
        private GroupBox groupBoxLabel;
        private TextBox textBoxLabelMarginYLower;
        private Label labelLabelMarginYLower;
        private TextBox textBoxLabelMarginYUpper;
        private Label labelLabelMarginYUpper;
        private TextBox textBoxLabelMarginXRight;
        private Label labelLabelMarginXRight;
        private TextBox textBoxLabelMarginXLeft;
        private Label labelLabelMarginXLeft;
        /// <summary>
        /// Public combo box; SelectedIndex is -1 while nothing is selected, so it must be checked
        /// before use as an index.
        /// </summary>
        public ComboBox comboBoxDocumentSize;
        private TextBox textBoxDocumentSizeHeight;
        private Label labelDocumentSizeHeight;
        private TextBox textBoxDocumentSizeWidth;
        private Label labelDocumentSizeWidth;
        private GroupBox groupBoxNumberOfLabels;
        private TextBox textBoxNumberOfLabelsY;
        private Label labelNumberOfLabelsY;
        private TextBox textBoxNumberOfLabelsX;
        private Label labelNumberOfLabelsX;
        private GroupBox groupBoxDocumentSize;
        /// <summary>
        /// Array of DatabaseKeyWords elements, null until created.
        /// </summary>
        public DatabaseKeyWords[] databaseKeyWord;
        /// <summary>
        /// RowVisible, RowText, RowFont, RowTextPosition and RowColor are separate arrays, and
        /// nothing here ties their lengths together, so code that indexes them with the same row
        /// number must size them alike. With numberOfRows = 3, for example, each array needs at
        /// least three elements, or index 2 throws IndexOutOfRangeException.
        /// </summary>
        public bool[] RowVisible;
        public string[] RowText;
        /// <summary>
        /// Font and StringFormat instances hold GDI+ resources and implement IDisposable.
        /// </summary>
        public Font[] RowFont;
        public StringFormat[] RowTextPosition;
        public Color[] RowColor;
        /// <summary>
        /// Rectangular two-dimensional array; GetLength(0) and GetLength(1) give its two sizes, and
        /// any index outside either bound throws IndexOutOfRangeException.
        /// </summary>
        public string[,] allLabelRowText;
        /// <summary>
        /// numberOfRows, arrayLabelLength and nextLabelToPrint all start at 0, and printMorePages
        /// starts at false.
        /// </summary>
        public int numberOfRows;
        public int arrayLabelLength;
        public bool printMorePages;
        public int nextLabelToPrint;
        private GroupBox groupBoxStart;
        private TextBox textBoxStartY;
        private Label labelStartY;
        private TextBox textBoxStartX;
        private Label labelStartX;
        private CheckBox checkBoxMaxTextLength;
        private TextBox textBoxMaxTextLength;
        /// <summary>
        /// pageNumber, startX and startY are private ints that start at 0.
        /// </summary>
        private int pageNumber;
        private int startX;
        private int startY;
        private Button buttonClose;
        private GroupBox groupBoxCount;
        private TextBox textBoxCountLabels;
        private Label labelCountLabels;
        private TextBox textBoxCountSheets;
        private Label labelCountDocuments;
        private CheckBox checkBoxAutoDecreaseSize;
        /// <summary>
        /// Null until assigned; string comparisons against a null value need care.
        /// </summary>
        private string strEndOfArray;

        public bool boolLoadFinished;

        public string selectedLanguage;
        public string strDecimal;

        /// <summary>
        /// Private flag that defaults to false.
        /// </summary>
        private bool releaseVersion;

        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// Defaults to DateTime.MinValue until assigned.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// The four auto-scale doubles start at 0.0, so any size multiplied by a ratio before
        /// assignment comes out as 0.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        // Colors
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        /// <summary>
        /// short holds -32768 to 32767, so counts kept in these fields must stay within that range.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// readonly fixes this reference after construction, but the Random object's internal state
        /// still advances with every call.
        /// </summary>
        public readonly Random randNum;

        /// <summary>
        /// licenseType is a short and starts at 0.
        /// </summary>
        public short licenseType;

        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        /// <summary>
        /// Holds text named as an SQL query; it is null until assigned.
        /// </summary>
        private string strHistorySqlQuery;

        // ListView
        private ToolTip toolTipListView;

        //Directories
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

        //Server
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        /// <summary>
        /// Time-out and attempt values here are shorts, with the same -32768 to 32767 range as the
        /// other short fields.
        /// </summary>
        private short serverTimeOut;

        // TCP/IP
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        /// <summary>
        /// Port is an int, while TCP time-out and attempt counts are shorts.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// Unlike the other TCP time-out values, this increment is an int.
        /// </summary>
        private int serverTimeOutTcpIncrement;

        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        /// <summary>
        /// CultureInfo controls number and date formatting; null until assigned.
        /// </summary>
        private CultureInfo cultureSql;

        /// <summary>
        /// Fully qualified because System.Timers is also imported and declares its own Timer, which
        /// would make a bare Timer ambiguous. This Windows Forms timer raises Tick on the UI
        /// thread. Being readonly, it can only be created in a constructor.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;

        //MAIN DATABASE TABLES
        private MainDatabaseTables[] mainDatabaseTable;

        //Prepared printouts
        private DocumentSize[] documentSize;

        /// <summary>
        /// float, so arithmetic with it in double expressions is widened to double.
        /// </summary>
        private float floatPixelPerCm;

        //Database users
        private Users[] user;
        private Users2[] user2;
        private Users2 loggedInUser;
        private Terms[] term;
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        /// <summary>
        /// Holds both an array and a single DatabaseConnections in databaseConnection2; the two are
        /// separate fields.
        /// </summary>
        private DatabaseConnections[] databaseConnection;
        private DatabaseConnections databaseConnection2;
        private Countries[] country;
        private Backups[] backup;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;

        // Message settings
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        //Search history
        private short searchMaxResults;

        //Order Settings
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
        /// Flag that starts at false.
        /// </summary>
        private bool generateCustomerNumber;

        private long minimumFeeNumber;
        private int increamentFeeNumber;

        // Advanced file settings
        private bool useAdvancedFileSettings;

        private string fileNameFileSettings;
        private string fileNameFileUsers;

        //Adancued security settings
        private short currentPasswordSecurity;

        // Bill Settings
        private long minimumBillNumber;

        private int increamentBillNumber;

        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;

        //OCR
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
        /// String, not a char, so it may hold any number of characters or be null.
        /// </summary>
        private string fillOcrNumber;

        // Bill Remind Settings
        private short maxBillRemind;

        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;

        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;

        // Numeric display
        private short intDecimals;

        // Save Files
        private bool saveFileAuto;

        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;

        /// <summary>
        /// Name, path, print-date and document-date fields each come in parallel sets of seven, one
        /// per document kind.
        /// </summary>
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

        // PDF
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


        // Performance settings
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
        /// <summary>
        /// Public int, unlike the private settings around it.
        /// </summary>
        public int customerSearchHistory;

        /// <summary>
        /// String that is null until assigned.
        /// </summary>
        private string sqlOrderResults;

        // Email settings
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;

        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        /// <summary>
        /// Wait and maximum values are shorts.
        /// </summary>
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;

        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;

        /// <summary>
        /// Culture name string; null until set.
        /// </summary>
        private string cultureName;

        /// <summary>
        /// Public int code page; 0 until assigned.
        /// </summary>
        public int encodingCodePage;

        public int intUpdateCurrentListMax;

        // Add journal text
        public int noteFileOption;

        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        //customer suggestions
        public bool customerAddCities;

        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        // String Constants
        //Advanced Search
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

        // Messages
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

        //Misc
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

        //file options
        private string strStandard_Files;

        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;

        // Default
        private string strStandard_None;

        // List view
        public short showToolTipListView;

        /// <summary>
        /// The null check keeps disposal from throwing NullReferenceException when no container was
        /// ever created; when one exists, Dispose releases the container and every component
        /// registered in it.
        /// </summary>
        private void DisposeComponents() {
            if (components != null)
                components.Dispose();
        }
    }
}
