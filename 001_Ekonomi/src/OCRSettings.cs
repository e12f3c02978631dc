using System;
using System.Collections; // Arraylist
using System.Collections.Generic; // List
using System.Drawing;
using System.Diagnostics; // StackTrace
using System.Globalization; // CultureInfo, NumberStyles, DateTimeFormatInfo, NumberFormatInfo
using System.IO;
using System.IO.Compression; // GZipStream, CompressionMode
using System.Linq; // Convert IEnumerable to array etc
using System.Net.Mail; // MailMessage, SmtpClient, SmtpDeliveryMethod
using System.Net.NetworkInformation; // NetworkInterface
using System.Net.Sockets; // AddressFamily.Net.Sockets
using System.Runtime.InteropServices;
using System.Text; // StringBuilder
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
    // ##################################################################################################################################################################

    public partial class OCRSettings : System.Windows.Forms.Form
    {
        #region Variables

        #region Form
        /// <summary>
        /// Set while the form is being shown and filled, so change handlers can tell loading from
        /// user edits.
        /// </summary>
        private bool formOpen;
        /// <summary>
        /// Working text for a profile name that is being created, kept apart from currentProfile
        /// until it is applied.
        /// </summary>
        private string newString;
        /// <summary>
        /// Name of the profile being edited. It identifies which entry in listViewOcr the controls
        /// currently show.
        /// </summary>
        private string currentProfile;
        /// <summary>
        /// Holds the check digit method names offered in comboBoxModulus. The order of entries is
        /// the order the combo box shows them.
        /// </summary>
        private string[] strModulus;
        /// <summary>
        /// Value of a field when editing started, so later text can be compared with it to decide
        /// whether the field has changed.
        /// </summary>
        private string enterString;
        /// <summary>
        /// Holds the fill position names offered in comboBoxFillPosition. The order of entries is
        /// the order the combo box shows them.
        /// </summary>
        private string[] strFillPosition;

        private System.Windows.Forms.Label labelLengthMax;
        /// <summary>
        /// Position of the organisation number among the included parts. Each included part should
        /// get a distinct position, or the build order is ambiguous.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxOrganisationNumber;
        private System.Windows.Forms.CheckBox checkBoxOrganisationNumber;
        /// <summary>
        /// Position of the bill number among the included parts.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxBillNumber;
        /// <summary>
        /// Position of the customer number among the included parts.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxCustomerNumber;
        /// <summary>
        /// Fill character for the reference number. Only one character is meaningful, because it is
        /// repeated to reach the fixed length.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxFill;
        private System.Windows.Forms.Label labelFill;
        private System.Windows.Forms.Label labelLengthMin;
        private System.Windows.Forms.CheckBox checkBoxBillNumber;
        private System.Windows.Forms.CheckBox checkBoxCustomerNumber;
        private System.Windows.Forms.ListView listViewOcr;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        /// <summary>
        /// When checked, numbers outside the min and max length are rejected.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCheckLength;
        /// <summary>
        /// When checked, numbers are validated with the check digit method chosen in
        /// comboBoxModulus.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxCheckModulus;
        private System.Windows.Forms.Label labelModulus;
        private System.Windows.Forms.ComboBox comboBoxModulus;
        private System.Windows.Forms.GroupBox groupBoxProfile;
        private System.Windows.Forms.GroupBox groupBoxCurrency;
        private System.Windows.Forms.Button buttonCurrency;
        /// <summary>
        /// Public so other forms can read or fill the currency choices.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxCurrency;
        /// <summary>
        /// Currencies the selected profile applies to. It is edited with buttonCurrency and
        /// buttonCurrencyRemove.
        /// </summary>
        private System.Windows.Forms.ListView listViewCurrency;
        private System.Windows.Forms.GroupBox groupBoxCompany;
        private System.Windows.Forms.Button buttonCompany;
        private System.Windows.Forms.ComboBox comboBoxCompany;
        /// <summary>
        /// Companies the selected profile applies to. It is edited with buttonCompany and
        /// buttonCompanyRemove.
        /// </summary>
        private System.Windows.Forms.ListView listViewCompany;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonNew;
        private System.Windows.Forms.Button buttonDelete;
        /// <summary>
        /// Upper length of the whole reference number. It should not be set below
        /// numericUpDownLengthMin, or no number can pass the length check.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownLengthMax;
        /// <summary>
        /// Lower length of the whole reference number, checked against the number including any
        /// fill characters.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownLengthMin;
        private System.Windows.Forms.Button buttonCurrencyRemove;
        private System.Windows.Forms.Button buttonCompanyRemove;
        /// <summary>
        /// Chooses where fill characters go in the number. The choices come from strFillPosition.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxFillPosition;
        private System.Windows.Forms.Label labelFillPosition;
        /// <summary>
        /// When checked, the fill is random rather than the character in textBoxFill.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxFillRandom;
        /// <summary>
        /// Fixed length for the organisation number part. It only counts when
        /// checkBoxOrganisationNumberLength is checked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownOrganisationNumberLength;
        private System.Windows.Forms.CheckBox checkBoxOrganisationNumberLength;
        /// <summary>
        /// Fixed length for the bill number part. It only counts when checkBoxBillNumberLength is
        /// checked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownBillNumberLength;
        private System.Windows.Forms.CheckBox checkBoxBillNumberLength;
        /// <summary>
        /// Fixed length for the customer number part. It only counts when
        /// checkBoxCustomerNumberLength is checked.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numericUpDownCustomerNumberLength;
        private System.Windows.Forms.CheckBox checkBoxCustomerNumberLength;
        /// <summary>
        /// Start text for the reference number, placed before the generated parts.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxStart;
        private System.Windows.Forms.Label labelStart;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        /// <summary>
        /// Container for non-control components that must be disposed with the form.
        /// DisposeComponents releases it, and the field may stay null.
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// Tells callers whether loading has finished. Handlers that react to control changes
        /// should check it first, or they will act on half-loaded values.
        /// </summary>
        public bool boolLoadFinished;

        public string selectedLanguage;

        /// <summary>
        /// Decimal symbol between currency (SEK) and amount (45,23 NSK)
        /// </summary>
        public string strDecimal;

        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;

        /// <summary>
        /// Original screen resolution when the program was designed
        /// </summary>
        public double autoScaleRatioX;
        /// <summary>
        /// Original screen resolution when the program was designed
        /// </summary>
        public double autoScaleRatioY;
        /// <summary>
        /// Extra setting that may be needed when resolution is used over two monitors. Only <b>ResizeFactorX</b> is implemented.
        ///</summary>
        public double autoScaleExtraX;
        /// <summary>
        /// Extra setting that may be needed when resolution is used over two monitors. Only <b>ResizeFactorX</b> is implemented.
        ///</summary>
        public double autoScaleExtraY;
        /// <summary>
        /// Text colour for saved values. It is used together with colorChangedText and
        /// colorInvalidText to show the state of a field.
        /// </summary>
        public System.Drawing.Color colorSavedText;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;

        /// <summary>
        /// Counts connection tries so far. It is compared with maxConnectionAttempt to stop
        /// retrying.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;

        /// <summary>
        /// Readonly, so one generator is reused for the form's lifetime. Creating new Random
        /// instances quickly in a row can repeat the same sequence.
        /// </summary>

        /// <summary>
        /// 0 invalid, otherwise 1 limited, 2 test or 3 full version
        /// </summary> 
        public short licenseType;

        private string serverKey;

        private string serverPipe;
        private string userDefinedServerKey;
        private string strHistorySqlQuery;

        /// <summary>
        /// Tooltip shown over list view rows when showToolTipListView enables it.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipListView;
        #endregion

        #region Declare directories (paths)
        /// <summary>
        /// Main directory where the AssemblyInfo.cs is located, normally ../Ekonomi or ../Ekonomi_Release
        /// </summary>
        public string mainDirectory;

        /// <summary>
        /// Main directory where the projekt file (.sln) is located
        /// </summary>
        private string formDirectory;

        /// <summary>
        /// Directory for temporary data
        /// </summary>
        private string tempDirectory;

        /// <summary>
        /// Directory where server files are
        /// </summary>
        private string serverDirectory;

        /// <summary>
        /// Directory where the server files are placed when compiled, normally ../EkonomiServer/EkonomiServer/bin/Debug_EE/
        /// </summary>
        private string binDirectory;

        /// <summary>
        /// Directory where program resource files (translation files, database creator files and icons) are located, normally ../Ekonomi/Resources
        /// </summary>
        private string resourcesDirectory;

        /// <summary>
        /// Directory where the program file are placed when compiled, normally .../Ekonomi/Ekonomi/bin/Debug_EE
        /// </summary>
        private string exeDirectory;

        /// <summary>
        /// Directory where backup databases will be placed
        /// </summary>
        private string databaseDirectory;

        /// <summary>
        /// Directory where backupsare backup files will be placed
        /// </summary>
        private string backupDirectory;

        private string templateDirectory;
        private string webDirectory;
        #endregion

        #region Settings
        /// <summary>
        /// Limit on how many times loading is retried before giving up.
        /// </summary>
        private short maxLoadAttempts;
        /// <summary>
        /// Limit on how many times saving is retried before giving up.
        /// </summary>
        private short maxSaveAttempts;
        /// <summary>
        /// Wait between save or load retries.
        /// </summary>
        private short timeBetweenSaveLoad;

        /// <summary>
        /// Are we on local or company server. False for company server.
        /// </summary>
        private bool boolLocalServer;

        /// <summary>
        /// Name of current server
        /// </summary>
        private string currentServer;

        /// <summary>
        /// Name of database name, can not start with number. Ekonomi and EkonomiSQL can not be used.
        /// </summary>
        private string currentConnectionName;

        /// <summary>
        /// User name on server that is allowed to edit databases
        /// </summary>
        private string currentUserName;

        /// <summary>
        /// Password on server that is allowed to edit databases (maximum 27 characters)
        /// </summary>
        private string currentUserPassword;

        /// <summary>
        /// This option might be used to extend the default time out time
        ///</summary>
        private short serverTimeOut;

        /// <summary>
        /// Use TCP client to communicate
        ///</summary>
        private bool boolTcpClient;

        /// <summary>
        /// TCP IP adress for database to connect to
        ///</summary>
        private string currentTcpIPAdress;

        /// <summary>
        /// TCP port  number for database to connect to
        ///</summary>
        private int currentTcpPort;

        /// <summary>
        /// This option might be used to extend the default time out time
        ///</summary>
        private short serverTimeOutTcp;

        /// <summary>
        /// Times to send request on server, default 2, max 10
        ///</summary>
        private short serverAttemptsTcp;

        /// <summary>
        /// Adding milliseconds to timeout
        ///</summary>
        private int serverTimeOutTcpIncrement;

        /// <summary>
        /// Local network values for this machine, taken when connecting.
        /// </summary>
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        /// <summary>
        /// Culture used when formatting values for SQL. It is kept apart from the user's display
        /// culture, so decimal and date separators stay fixed.
        /// </summary>
        private CultureInfo cultureSql;

        #endregion

        #region Timer

        /// <summary>
        /// A Windows Forms timer runs its Tick on the UI thread, so handlers may touch controls
        /// directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        #endregion

        #region Databases
        private MainDatabaseTables[] mainDatabaseTable;
        
        private DocumentSize[] documentSize;
        
        /// <summary>
        /// Value should vary between 26,78 / 588,06 (16x) and 28,37 / 623,01 (24x)
        ///</summary>
        private float floatPixelPerCm;

        /// <summary>
        /// Special list where some data is empty, used to SELECT when one user case
        ///</summary>
        private Users[] user;
        /// <summary>
        /// Available users
        ///</summary>
        private Users2[] user2;
        /// <summary>
        /// Currently logged in user
        ///</summary>

        private Terms[] term;
        
        private Units[] unit;

        /// <summary>
        /// Option to have multiple currencies, user can change current active currency. Default SEK.
        ///</summary>

        /// <summary>
        /// <p>The program fetches any active VAT for customer when connecting again or adding a new voucher. This is to avoid adding the wrong VAT type.</p>
        /// <p>Application privilege VAT change to be added</p>
        ///</summary> 
        private Vats[] vat;

        private PriceGroup[] priceGroup;
        
        /// <summary>
        /// XML file where user may specify multiple connections to different databases. User may select desired database at startup.
        ///</summary>
        private DatabaseConnections[] databaseConnection;

        /// <summary>
        /// Single connection entry, kept apart from the databaseConnection array.
        /// </summary>

        private Countries[] country;
        private Backups[] backup;
        #endregion

        /// <summary>
        /// is used in DataGridFilter to store the displayed title
        ///</summary>

        /// <summary>
        /// Predefined discounts, user may select number of discounts. User can apply discount on value Net, Ext or Total
        ///</summary>
        private StandardDiscounts[] standardDiscount;

        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        /// <summary>
        /// Used when searching in tables, to limit number of results fetched
        ///</summary>
        private short searchMaxResults;

        /// <summary>
        /// Minimum order number, order number can not be less, otherwise saving order fails. Default 1 000 000.
        ///</summary>
        private long minimumOrderNumber;

        /// <summary>
        /// Order and ticket file may be separated by different order types.
        /// </summary>
        private bool separateOrderNumber;
        
        /// <summary>
        /// Increament number for order number between each new order
        ///</summary>
        private int increamentOrderNumber;

        /// <summary>
        /// Minimum ticket number, ticket number can not be less, othewise saving fails. Default 1 000 000.
        ///</summary>
        private long minimumTicketNumber;

        /// <summary>
        /// Increament number for ticket number between each new ticket
        ///</summary>
        private int increamentTicketNumber;

        /// <summary>
        /// Minimum agreement number, agreement number can not be less, othewise saving fails. Default 1 000 000.
        ///</summary>
        private long minimumAgreementNumber;
        
        /// <summary>
        /// Increament number for agreement number between each new agreement
        ///</summary>
        private int increamentAgreementNumber;
        
        /// <summary>
        /// Minimum customer number, customer number can not be less, othewise saving fails. Default 1 000 000.
        ///</summary>
        private long minimumCustomerNumber;

        /// <summary>
        /// Increament number for customer number between each new customer
        ///</summary>
        private int increamentCustomerNumber;
        
        /// <summary>
        /// Customer number is generated when saving new customer
        ///</summary>
        private bool generateCustomerNumber;

        /// <summary>
        /// Minimum fee number, fee number can not be less, otherwise saving fails. Default 1 000 000.
        ///</summary>
        private long minimumFeeNumber;

        /// <summary>
        /// Increament number for fee number between each new fee
        ///</summary>
        private int increamentFeeNumber;

        #region Backup

        private bool useAdvancedFileSettings;
        /// <summary>
        /// Settings file used when useAdvancedFileSettings is set.
        /// </summary>
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        #endregion

        #region User password minimum security
        /// <summary>
        /// Minimum password security for users, set by administrator.<br />
        /// 0 no limitations.<br />
        /// 1 minimum 12 characters, uppercase, lowercase, numbers and special characters (limited to ~!?#%&).<br />
        /// 2 minimum 15 characters, special characters removed.<br />
        /// 3 minimum 18 characters.<br />
        /// 4 minimum 22 characters.<br />
        /// 5 minimum 27 characters.<br />
        /// </summary> 
        private short currentPasswordSecurity;
        #endregion

        /// <summary>
        /// Bill numbers below this value are not used.
        /// </summary>
        private long minimumBillNumber;
        /// <summary>
        /// Step added between consecutive bill numbers.
        /// </summary>
        private int increamentBillNumber;

        /// <summary>
        /// Credit bill numbers below this value are not used.
        /// </summary>
        private long minimumCreditBillNumber;
        /// <summary>
        /// Step added between consecutive credit bill numbers.
        /// </summary>
        private int increamentCreditBillNumber;

        #region OCR
        /// <summary>
        /// Use Optical Caracter Recognition (OCR) for bills and customer number. Customer has 14 positions, with one modulus and bill 13 positions.
        ///</summary>
        private bool ocrUse;

        /// <summary>
        /// Tells whether the customer number is part of the reference number.
        /// </summary>
        private bool ocrCustomerNumber;
        /// <summary>
        /// Tells whether the bill number is part of the reference number.
        /// </summary>
        private bool ocrBillNumber;
        /// <summary>
        /// Tells whether the organisation number is part of the reference number.
        /// </summary>
        private bool ocrOrganisationNumber;

        /// <summary>
        /// Separate order of OCR numbers in bills
        ///</summary>
        private short ocrCustomerNumberOrder;

        /// <summary>
        /// Separate order of OCR numbers in customers
        ///</summary>
        private short ocrBillNumberOrder;

        /// <summary>
        /// Separate order of OCR numbers in customers
        ///</summary>
        private short ocrOrganisationNumberOrder;
        
        /// <summary>
        /// The maximum number of characters the OCR number should contain
        ///</summary>
        private short maximumOcrNumber;

        /// <summary>
        /// The minimum number of characters the OCR number should contain
        ///</summary>
        private short minimumOcrNumber;

        /// <summary>
        /// Fill character, OCR number should have fixed amount of characters in string. Then this character is used to fill string.
        ///</summary>
        private string fillOcrNumber;
        #endregion

        #region Bill remind / rebill
        
        /// <summary>
        /// Bill may only be remind this amount of times
        ///</summary>
        private short maxBillRemind;

        /// <summary>
        /// This fee will be added when rebilled
        ///</summary>
        private short feeBillRemind;

        /// <summary>
        /// User may only have one rebill remind at time for each customer. If this option is set user will get a warning if there is other bill reminds.
        ///</summary>
        private bool maxOneBillRemind;
        #endregion

        #region rebill rees
        private bool boolRebillRees;
        #endregion

        #region Update fee descriptions with ID
        /// <summary>
        /// Default option is true, when printing bill. Update fee description with ID when printing bill
        ///</summary>
        private bool boolUpdateFeeDescription;

        /// <summary>
        /// String to compare in description for fees. Fee for Location 47 -> Fee for Location {0}
        ///</summary>
        private string strUpdateFeeDescription;

        /// <summary>
        /// Number of decimals used when amounts are shown.
        /// </summary>
        private short intDecimals;
        #endregion

        #region Automatic save as file when printing

        /// <summary>
        /// When set, all printed reports will are also saved as file
        ///</summary>
        private bool saveFileAuto;

        /// <summary>
        /// For images <b>96</b> dpi default or <b>600</b> dpi
        ///</summary>
        private short saveFileResolution;

        /// <summary>
        /// For images <b>24</b> bits is default
        ///</summary>
        private short saveFileBit;

        /// <summary>
        /// Available formats <b>jpg</b>, <b>gif</b>, <b>png</b>, <b>bmp</b> and <b>tif</b>
        ///</summary>
        private string saveFileFormat;
        
        /// <summary>
        /// If Transparent is checked and format png, then image is saved with transparent background.
        ///</summary>
        private bool saveFileTransparent;

        #region Image file name

        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameOffer;
        #endregion

        #region Image File Path

        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathOffer;
        #endregion

        #region File name print date
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileOfferPrintDate;
        #endregion

        #region File name document date

        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferDocumentDate;
        #endregion

        #region Pdf document info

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
        
        /// <summary>
        /// Password needed to open protected PDF files.
        /// </summary>
        private string pdfUserPassword;
        /// <summary>
        /// Password that allows the permission limits on a PDF to be changed.
        /// </summary>
        private string pdfOwnerPassword;

        /// <summary>
        /// Selects the weaker 40-bit PDF encryption when set.
        /// </summary>
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        #endregion
        #endregion

        /// <summary>
        /// When set, some work is skipped to speed up the program.
        /// </summary>
        private bool boolOptimizePerformance;

        /// <summary>
        /// Specify maximum number of options in a comboBox
        ///</summary>
        private short maxDropDown;

        /// <summary>
        /// If set, user may toggle button to fill in all customer infromation in dropdown boxes
        ///</summary>
        private bool fillCustomerComboBoxes;

        #region Insert document on sample
        /// <summary>
        /// Agreement is saved in database, automatic insert document on sample
        ///</summary>
        private bool boolInsertDocumentAgreement;

        /// <summary>
        /// Agreement is saved in database, ask to insert document on sample
        ///</summary>
        private bool boolInsertDocumentAgreementAsk;

        /// <summary>
        /// Cancel document is saved in database, automatic insert document on sample
        ///</summary>
        private bool boolInsertDocumentCancel;

        /// <summary>
        /// Cancel document is saved in database, ask to insert document on sample
        ///</summary>
        private bool boolInsertDocumentCancelAsk;
        #endregion

        #region Search
        
        /// <summary>
        /// Customer Number Search is performed on the fly
        ///</summary>
        private bool boolAdvancedSearchAuto;
        
        /// <summary>
        /// Open Advanced Search view every time it's toggled
        ///</summary>
        private bool boolAdvancedSearchOpen;
        #endregion

        #region New customer

        /// <summary>
        /// Remove customers that were added after user logged in and unmark all new
        ///</summary>
        private bool boolUnmarkNewAuto;

        /// <summary>
        /// Remove customers older then specified number of days
        ///</summary>
        private bool boolUnmarkNewDays;

        /// <summary>
        /// Number of days new customers are marked as new
        ///</summary>
        private short intUnmarkNewDays;

        /// <summary>
        /// When ctrl-s kontrl f is applied in customer search box, return customer where any part of name contains string
        ///</summary>
        private
        bool boolIncludeAllSubstrings;

        /// <summary>
        /// Number of customer searches kept in the history.
        /// </summary>
        public int customerSearchHistory;

        #endregion

        /// <summary>
        /// ORDER BY text appended to result queries.
        /// </summary>
        private string sqlOrderResults;

        #region Email

        private string emailSmptServer;
        /// <summary>
        /// Kept as text and parsed when the SMTP client is set up. A non-numeric value fails at
        /// that point.
        /// </summary>
        private string emailPort;
        private short emailTimeOut;

        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;

        /// <summary>
        /// File with .cvc extension
        ///</summary>
        private string emailFileName;

        /// <summary>
        /// Number of seconds to wait until send next email
        ///</summary>
        private short emailWait;

        /// <summary>
        /// Maximum number of emails that will be send per session
        ///</summary>
        private short emailMax;

        /// <summary>
        /// Prevent computer to sleep while sending email
        ///</summary>
        private bool emailPreventSleepMode;

        /// <summary>
        /// Username that may send emails
        ///</summary>
        private string emailUsername;

        /// <summary>
        /// Google may need passwords from less secure apps turned on
        ///</summary>
        private string emailPassword;
        
        /// <summary>
        /// Use SSL (Secure Sockets Layer) to connect server
        ///</summary>
        private bool emailSsl;
        #endregion

        #region Language resource

        private string cultureName;

        /// <summary>
        /// 65001, Unicode(UTF-8).<br />
        /// 1200, Unicode .<br />
        /// 1201, Unicode (Big-Endian).<br />
        /// 12000, Unicode (UTF-32).<br />
        /// 12001, Unicode (UTF-32 Big-Endian).<br />
        /// 20127, US-ASCII (7-bit).<br />
        /// 28591, ISO-8859-1 Latin 1; Western European (ISO).<br />
        /// 50220, ISO-2022-JP; Japanese(JIS), 7-bit jis encoding (from RFC 1468).<br />
        /// 50227, ISO-2022-JP; Japanese(JIS-Allow 1 byte Kana-SO/SI), 7-bit jis encoding with single-byte Kana support (from RFC 1468 + RFC 1415).<br />
        /// 50229, ISO-2022-JP; Japanese(JIS-Allow 1 byte Kana), 7-bit jis encoding with single-byte Kana support.<br />
        /// 52936, Chinese Simplified (HZ) gb2312 encoding scheme via HZ encodings.<br />
        /// 54936, Chinese Simplified (GB18030) gb2312 encoding scheme.<br />
        /// 57002, ISCII Devanagari ISCII Devanagari encoding scheme.<br />
        /// 57003, ISCII Bengali ISCII Bengali encoding scheme.<br />
        /// 57004, ISCII Tamil ISCII Tamil encoding scheme.<br />
        /// 57005, ISCII Telugu ISCII Telugu encoding scheme.<br />
        /// 57006, ISCII Assamese ISCII Assamese encoding scheme.<br />
        /// 57007, ISCII Oriya ISCII Oriya encoding scheme.<br />
        /// 57008, ISCII Kannada ISCII Kannada encoding scheme.<br />
        /// 57009, ISCII Malayalam ISCII Malayalam encoding scheme. 
        ///</summary>
        public int encodingCodePage;
        #endregion

        #region Notifications

        /// <summary>
        /// How often should list be updated, default <b>1</b>, turn off <b>0</b>
        ///</summary>
        public int intUpdateCurrentListMax;
        #endregion
        #region File system

        // Notes
        /// <summary>
        /// 0 = Default <br />
        /// 1 = Predefined <br />
        /// 2 = Selected
        ///</summary>
        public int noteFileOption;
        /// <summary>
        /// Default folder is used when 2 is selected
        ///</summary>
        public string noteFileFolder;
        
        // Customer
        /// <summary>
        /// 0 = Default <br />
        /// 1 = Predefined <br />
        /// 2 = Selected
        ///</summary>
        public int customerFileOption;
        /// <summary>
        /// Default folder is used when 2 is selected
        ///</summary>
        public string customerFileFolder;

        // Text document
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        #endregion

        #region Customer - Create new

        /// <summary>
        /// Helps to create new customers in Ekonomi include all cities in Sweden.<br />
        /// http://www.post.se/sendahelp/adressandringar.html<br />
        /// In default settings only postcode 11150 - 11152 is without city.<br />
        /// Set intCustomerAddCities to <b>true</b>.
        ///</summary>
        public bool customerAddCities;

        /// <summary>
        /// Add all cities in Sweden as capital letters (for inexperienced programmers).<br />
        /// May affect databases, make sure intCustomerAddCities is set first.<br />
        /// Set intCustomerAddCitiesCapital to <b>true</b>.
        ///</summary>
        public bool customerAddCitiesCapital;

        /// <summary>
        /// Suggest city, depends on zip code<br />
        /// Set intCustomerSuggestCity to <b>true</b>.
        ///</summary>
        public bool customerSuggestCity;

        /// <summary>
        /// Suggest country while typing<br />
        /// Set intCustomerSuggestCountry to <b>true</b>.
        ///</summary>
        public bool customerSuggestCountry;
        #endregion

        #region User definision
        // For new database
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

        /// <summary>
        /// Default name for OCR files, used when a new database is created.
        /// </summary>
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
        /// Show popup Tooltips in Search Lists
        ///</summary>
        public short showToolTipListView;
        #endregion

        #endregion // Variables

        #region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			// The designer creates the component container only when the form has components that
			// need it, so it can be null and is disposed only when present.
			if ( components != null )
			{
				// Disposing the container disposes every component added to it, such as tooltips
				// and timers. Controls on the form are not in it and are released with the form.
				components.Dispose();
			}
		}
		#endregion
    }
}    // ##################################################################################################################################################################
