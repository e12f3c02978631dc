/*
 * Holds, as one part of a partial Windows Forms class, the declarations for a dialog's state. That
 * state covers public string arrays and int selections other code can read, the check box and
 * combo box controls, and a large set of settings for paths, SQL and TCP connections, number
 * series, OCR, printing, PDF, email, culture and translated captions. Only randNum gets a value at
 * construction, so every other field starts at its type's default (null, false, 0,
 * DateTime.MinValue or Color.Empty) until something assigns it. DisposeComponents is the only
 * method and releases the components container when one exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

using System.IO;
using System.Management;
// ManagementObjectSearcher
using System.Reflection;
// ProcessorArchitecture
using System.Runtime.InteropServices;
// DllImportAttribute StructLayoutAttribute LayoutKind
using System.Security.Cryptography;
using System.Text;
using System.Threading;
// Thread
using System.Windows.Forms;

using System.Globalization;
// CultureInfo // NumberStyles
using System.Net;
// Dns Needs (using System.Net;) in addtion to (using System.Net.NetworkInformation;) in .Net 1 and 2

using Microsoft.Win32;
using System.Security.Principal;
using System.Net.NetworkInformation;

namespace Ekonomi
{
    public partial class ExportListTemplateFee : Form
    {
        /// <summary>
        /// Public, so any code holding the form instance can read or replace these arrays; each is
        /// null until an array is assigned, so indexing one before that throws
        /// NullReferenceException.
        /// </summary>
        public string[] strDataType;
        public string[] strFileType;
        public string[] strTextType;

        /// <summary>
        /// Starts as false on construction; being public, it can be set or read by whatever holds
        /// the form.
        /// </summary>
        public bool Export;
        /// <summary>
        /// These selections start at 0, which is also a valid first index, so an unassigned value
        /// looks the same as a deliberate choice of the first entry.
        /// </summary>
        public int intDataType;
        public int intFileType;
        public int intTextType;

        #region variable

        #region variables control

        /// <summary>
        /// Private flag that starts false when the form is constructed.
        /// </summary>
        private bool formOpen;

        /// <summary>
        /// Declared public so other forms can reach these controls directly; every one is null
        /// until a control instance is assigned to it.
        /// </summary>
        public ComboBox comboBoxInterest;
        public CheckBox checkBoxInterest;
        public ComboBox comboBoxCurrency;
        public CheckBox checkBoxCurrency;
        public ComboBox comboBoxVat;
        public CheckBox checkBoxVat;
        /// <summary>
        /// The two buttons are private, unlike the check boxes and combo boxes above, so only code
        /// inside this class can reach them.
        /// </summary>
        private Button buttonCancel;
        private Button buttonOK;
        public ComboBox comboBoxDescription;
        public ComboBox comboBoxTemplateName;
        public ComboBox comboBoxPrice;
        public ComboBox comboBoxTemplateNumber;
        public CheckBox checkBoxDescription;
        public CheckBox checkBoxTemplateNumber;
        public CheckBox checkBoxTemplateName;
        public CheckBox checkBoxPrice;
        /// <summary>
        /// The group box and the file, text and data type controls are private as well.
        /// </summary>
        private GroupBox groupBoxFile;
        private ComboBox comboBoxTextType;
        private Label labelTextType;
        private Label label1;
        private ComboBox comboBoxFileType;
        private Label labelDataType;
        private ComboBox comboBoxDataType;
        /// <summary>
        /// The bill fee combo box and check box are public, like the other option pairs.
        /// </summary>
        public ComboBox comboBoxBillFee;
        public CheckBox checkBoxBillFee;

        /// <summary>
        /// Container owned by the form; DisposeComponents below disposes it, and it stays null
        /// until a Container is assigned.
        /// </summary>
        public System.ComponentModel.Container components;

        /// <summary>
        /// Starts false at construction.
        /// </summary>
        public bool boolLoadFinished;

        /// <summary>
        /// Both strings are null until assigned, so string operations on them before then throw.
        /// </summary>
        public string selectedLanguage;
        /// <summary>
        /// Like selectedLanguage, this string is null until it is assigned.
        /// </summary>
        public string strDecimal;

        // PROGRAM INFORMATION AND CHANGE THIS ON SERVER
        // program
        private bool releaseVersion;

        /// <summary>
        /// Program name and version strings stay null until they are assigned.
        /// </summary>
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// Starts at DateTime.MinValue.
        /// </summary>
        private DateTime thisProgramVersionDate;

        // Auto Scale Form Size
        public double autoScaleRatioX;
        /// <summary>
        /// These scale values start at 0.0.
        /// </summary>
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        // Font Colors
        public Color colorSavedText;
        /// <summary>
        /// Each colour starts as Color.Empty, whose IsEmpty is true and whose alpha is 0, so it
        /// draws nothing visible until a real colour is assigned.
        /// </summary>
        public Color colorChangedText;
        public Color colorInvalidText;

        //Network connecton attempts
        public short connectionAttempt;
        /// <summary>
        /// Stored as short, so the counter and its limit hold values from -32768 to 32767.
        /// </summary>
        public short maxConnectionAttempt;

        // Used to get random for random()
        public readonly Random randNum = new Random();

        // Server License
        public short licenseType;

        /// <summary>
        /// Key, pipe, user key and history query strings are all null until assigned.
        /// </summary>
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;

        #endregion variables control

        #region ToolTip

        /// <summary>
        /// Null until a ToolTip is created and assigned.
        /// </summary>
        private ToolTip toolTipListView;

        #endregion ToolTip

        #region paths

        /// <summary>
        /// The main directory is public; the other directory paths are private and, like it, null
        /// until set.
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

        #endregion paths

        #region Database

        //Database Fail
        //Many failed attempts to save information
        private short maxLoadAttempts;

        /// <summary>
        /// Short counts and a short wait time, each 0 until assigned.
        /// </summary>
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;

        // Current Database Connection
        private bool boolLocalServer; //Global Current Server isLocalDB = false;

        /// <summary>
        /// Connection name, server, user name and password are held as plain strings and are null
        /// until assigned.
        /// </summary>
        private string currentServer; // SQL Server Name
        private string currentConnectionName; // Connection Name
        private string currentUserName; // SQL Server Standard User Name
        private string currentUserPassword; // SQL Server Standard User Password
        /// <summary>
        /// Stored as short, so the timeout cannot exceed 32767.
        /// </summary>
        private short serverTimeOut; // SQL communication Time out

        // Tcp Connection Variables
        private bool boolTcpClient;//Global Current TCP Client is EE.Net.tcpClient = false;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string currentTcpIPAdress; // TCP IP Adress
        /// <summary>
        /// TCP ports run from 0 to 65535, which fits an int but would not fit the short used for
        /// the neighbouring timeout fields.
        /// </summary>
        private int currentTcpPort; // TCP Port
        /// <summary>
        /// The TCP wait time and attempt count are shorts.
        /// </summary>
        private short serverTimeOutTcp; // TCP waiting time for Execute
        private short serverAttemptsTcp; // TCP connection attempts
        /// <summary>
        /// Unlike the other TCP timing fields this one is an int.
        /// </summary>
        private int serverTimeOutTcpIncrement; // TCP connection attempts

        #endregion Database

        #region Network settings

        // Used when starting program for Tcp
        private string localIpAddress;

        /// <summary>
        /// Machine and user name strings are null until assigned.
        /// </summary>
        private string localMachineName;
        private string localUserName;

        // Used for DataReader
        private CultureInfo cultureSql;

        #endregion Network settings

        #region Timers

        // This timer is used in case there is a Multi Layer Server to check for server status
        // when the program is working
        readonly private System.Windows.Forms.Timer timerWait;

        #endregion Timers

        #region Database Standard Tables

        //Main Database Table
        private MainDatabaseTables[] mainDatabaseTable;


        /// <summary>
        /// Array references like this one are null until an array is assigned, so checking Length
        /// first throws.
        /// </summary>
        private DocumentSize[] documentSize;


        /// <summary>
        /// Float that starts at 0.
        /// </summary>
        private float floatPixelPerCm;


        //Users
        private Users[] user;


        /// <summary>
        /// Second user array of type Users2, separate from the Users array above.
        /// </summary>
        private Users2[] user2;


        /// <summary>
        /// Holds one Users2 value rather than an array.
        /// </summary>
        Users2 loggedInUser;

        //Terms
        private Terms[] term;


        //Units
        private Units[] unit;


        //Currencys
        public Currencies[] currency;


        //Vats
        private Vats[] vat;


        //PriceGroups
        private PriceGroup[] priceGroup;


        //DatabaseConnection
        private DatabaseConnections[] databaseConnection;

        /// <summary>
        /// Holds a single DatabaseConnections value alongside the array declared just above.
        /// </summary>
        private DatabaseConnections databaseConnection2;


        //Countrys
        private Countries[] country;


        //Backup
        private Backups[] backup;


        //Title
        private Titles[] title;


        // Standard Discounts

        private StandardDiscounts[] standardDiscount;


        // Bool if message should be shown
        private bool boolMessageValidate;

        /// <summary>
        /// Starts false like boolMessageValidate.
        /// </summary>
        private bool boolMessageDelete;

        /// <summary>
        /// Starts false.
        /// </summary>
        private bool boolMessageHelp;

        #endregion Database Standard Tables

        #region search settings

        // Maximum result when searching
        private short searchMaxResults;

        #endregion search settings

        #region numberintegers

        /// <summary>
        /// Each minimum is a long and each increment an int; adding an int to a long is evaluated
        /// in long arithmetic, so 2147483647 + 1 gives 2147483648 instead of wrapping to
        /// -2147483648.
        /// </summary>
        private long minimumOrderNumber;
        /// <summary>
        /// Starts false at construction.
        /// </summary>
        private bool separateOrderNumber;
        private int increamentOrderNumber;

        /// <summary>
        /// Ticket series pairs a long minimum with an int increment, the same shape as the order
        /// series.
        /// </summary>
        private long minimumTicketNumber;
        private int increamentTicketNumber;

        /// <summary>
        /// Agreement series uses the same long minimum and int increment shape.
        /// </summary>
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;

        /// <summary>
        /// Customer series uses the same long minimum and int increment shape.
        /// </summary>
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        /// <summary>
        /// Starts false at construction.
        /// </summary>
        private bool generateCustomerNumber;

        /// <summary>
        /// Fee series uses the same long minimum and int increment shape.
        /// </summary>
        private long minimumFeeNumber;
        private int increamentFeeNumber;

        /// <summary>
        /// Starts false at construction.
        /// </summary>
        private bool useAdvancedFileSettings;
        /// <summary>
        /// Both file names are null until assigned.
        /// </summary>
        private string fileNameFileSettings;
        private string fileNameFileUsers;

        #endregion numberintegers

        // At login
        private short currentPasswordSecurity;

        #region Bill

        //Bill
        private long minimumBillNumber;

        /// <summary>
        /// Int increment paired with the long bill minimum above.
        /// </summary>
        private int increamentBillNumber;

        //Credit Bill
        private long minimumCreditBillNumber;

        /// <summary>
        /// Int increment paired with the long credit bill minimum above.
        /// </summary>
        private int increamentCreditBillNumber;

        #endregion Bill

        #region Customer Number

        // Customer OCR
        private bool ocrUse;

        /// <summary>
        /// The three OCR flags each start false.
        /// </summary>
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        /// <summary>
        /// The order values and the OCR length bounds are shorts that start at 0.
        /// </summary>
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string fillOcrNumber;

        #endregion Customer Number

        #region Bill Remind

        // Bill Remind
        private short maxBillRemind;
        /// <summary>
        /// A short, starting at 0.
        /// </summary>
        private short feeBillRemind;
        /// <summary>
        /// Both flags start false.
        /// </summary>
        private bool maxOneBillRemind;
        private bool boolRebillRees;

        // Update Fee Description
        private bool boolUpdateFeeDescription;
        /// <summary>
        /// Null until assigned; its flag above starts false.
        /// </summary>
        private string strUpdateFeeDescription;

        #endregion Bill Remind

        #region Local Settings

        /// <summary>
        /// A short, starting at 0.
        /// </summary>
        private short intDecimals;

        #endregion Local Settings

        #region Print Settings

        // Print
        private bool saveFileAuto;

        /// <summary>
        /// Resolution and bit depth are shorts; the format is a string and starts null.
        /// </summary>
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;

        // Filename Prefix
        private string saveFileNameBill;

        /// <summary>
        /// Every file name prefix string is null until assigned.
        /// </summary>
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;

        // File Path
        private string saveFilePathBill;

        /// <summary>
        /// Every file path string is null until assigned.
        /// </summary>
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;

        // Add Infromation
        private bool saveFileBillPrintDate;

        /// <summary>
        /// All of these per-document flags start false at construction.
        /// </summary>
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

        #endregion Print Settings

        #region PDF Settings

        // PDF Document Information
        private string pdfTitle;

        /// <summary>
        /// PDF information strings start null.
        /// </summary>
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;

        // PDF Document Security
        private bool pdfSecurityBill;

        /// <summary>
        /// Each PDF security and permission flag starts false; both password strings start null.
        /// </summary>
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

        #endregion PDF Settings

        #region Search Settings

        /// <summary>
        /// All search flags start false and the short limits start at 0.
        /// </summary>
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
        /// Public int, readable and writable from outside the class.
        /// </summary>
        public int customerSearchHistory;

        #endregion Search Settings

        #region Sending Settings

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string sqlOrderResults;

        #endregion Sending Settings

        #region Email

        /// <summary>
        /// The SMTP port is kept as a string, not a number, so any numeric use has to parse it
        /// first.
        /// </summary>
        private string emailSmptServer;
        private string emailPort;
        /// <summary>
        /// Timeout, wait and maximum are shorts starting at 0.
        /// </summary>
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        private short emailWait;
        private short emailMax;
        /// <summary>
        /// Flags start false; user name and password strings start null.
        /// </summary>
        private bool emailPreventSleepMode;
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;

        #endregion Email

        #region Culture Name

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string cultureName;

        #endregion Culture Name

        #region Encoding

        /// <summary>
        /// An int, the same type Encoding.GetEncoding(int) accepts for a code page identifier; it
        /// starts at 0.
        /// </summary>
        public int encodingCodePage;

        #endregion Encoding

        #region Update ContiuneLoading

        //*******************************************
        //*******************************************
        // Update ContiuneLoading Update Current List
        //*******************************************
        //*******************************************

        public int intUpdateCurrentListMax;

        #endregion Update ContiuneLoading

        #region customer note

        /// <summary>
        /// Public note and customer file settings: the ints start at 0, the strings null, the bool
        /// false.
        /// </summary>
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        #endregion customer note

        #region Customer city

        /// <summary>
        /// Public city and country flags, all false at construction.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        #endregion Customer city

        #region TranslateStatic

        /// <summary>
        /// Caption strings, each null until assigned, so concatenating one yields an empty piece
        /// and calling a method on one throws.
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

        /// <summary>
        /// Null until assigned, like the captions above.
        /// </summary>
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;

        /// <summary>
        /// Message caption strings, null until assigned.
        /// </summary>
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;

        /// <summary>
        /// Plural document captions, null until assigned.
        /// </summary>
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;

        /// <summary>
        /// Document and offer captions, null until assigned.
        /// </summary>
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

        /// <summary>
        /// Template captions, null until assigned.
        /// </summary>
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;

        /// <summary>
        /// Ticket captions, null until assigned.
        /// </summary>
        private string strStandard_Ticket;
        private string strStandard_Tickets;

        /// <summary>
        /// Note captions, null until assigned.
        /// </summary>
        private string strStandard_Note;
        private string strStandard_TableNote;

        /// <summary>
        /// Email captions, null until assigned.
        /// </summary>
        private string strStandard_Email;
        private string strStandard_EmailTemplate;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string strStandard_NewName;
        private string strStandard_Search;

        /// <summary>
        /// Connection and reference captions, null until assigned.
        /// </summary>
        private string strStandard_PrimaryConnection;
        private string strStandard_Company;
        private string strStandard_OurReference;
        private string strStandard_YourReference;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string strStandard_Verification;
        private string strStandard_SearchString;
        private string strStandard_Terminated;
        private string strStandard_StockTransaction;
        private string strStandard_Custom;

        /// <summary>
        /// File captions, null until assigned.
        /// </summary>
        private string strStandard_Files;
        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;

        /// <summary>
        /// Null until assigned.
        /// </summary>
        private string strStandard_CreatedFiles;
        private string strStandard_None;

        #endregion TranslateStatic

        #region ToolTips

        /// <summary>
        /// Public short that starts at 0.
        /// </summary>
        public short showToolTipListView;

        #endregion ToolTips

        #endregion variable

        /// <summary>
        /// Disposes the form's component container, if one has been assigned, and leaves the
        /// reference unchanged.
        /// </summary>
        private void DisposeComponents()
        {
            // components is null until a Container is assigned, and calling Dispose on a null
            // reference would throw NullReferenceException, so the check comes first.
            if(components != null)
            {
                // Container.Dispose disposes every component added to the container and removes
                // them from it.
                components.Dispose();
            }
        }
    } // End of Public ExportListTemplateFee class
} // End of Namespace
