/*
 * Holds the controls, settings and lookup state of a Windows Forms dialog for entering server
 * connection details: a masked key, a local-server choice or server name, a timeout, and an
 * optional TCP address, port, attempt count and wait time. InitializeComponent creates every
 * control and sets its range and default value. It also attaches the form's Load, Activated and
 * FormClosing handlers and the control event handlers. It registers the two Windows Forms timers
 * with the components container, which DisposeComponents later disposes. The three
 * BackgroundWorker fields get DoWork handlers, and two of them also get completion handlers, so
 * their work runs off the UI thread. ResizeFormOnce widens and heightens a form by the
 * autoScaleExtra amounts and then pins it at that size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ServerSelection : Form
    {
        #region Designer controls
        private Label labelName;
        private CheckBox checkBoxLocal;
        private ComboBox comboBoxName;
        /// <summary>
        /// buttonCancel is public while every other control field is private, so code outside the
        /// form can reach it; its Click runs buttonCancel_Click.
        /// </summary>
        public Button buttonCancel;
        private Button buttonOK;
        private Label labelTimeOut;
        /// <summary>
        /// InitializeComponent limits this control to whole values from 1 to 180, starting at 15,
        /// and each change raises numericUpDownTimeOut_ValueChanged.
        /// </summary>
        private NumericUpDown numericUpDownTimeOut;
        /// <summary>
        /// When started, backgroundWorker_DoWork runs on a thread-pool thread.
        /// backgroundWorker_RunWorkerCompleted is then raised on the starting thread's context,
        /// which is the UI thread when started from the form, so that handler is where controls can
        /// be touched.
        /// </summary>
        private BackgroundWorker backgroundWorker;
        private Label labelKey;
        /// <summary>
        /// Input is masked with the system password character and capped at 110 characters;
        /// MaxLength limits typing only, not text assigned in code.
        /// </summary>
        private TextBox textBoxKey;
        private CheckBox checkBoxTcp;
        private Label labelIP;
        /// <summary>
        /// Typed input is capped at 6 characters, but no property set here restricts it to digits;
        /// textBoxPort_Leave is raised when focus moves off the box.
        /// </summary>
        private TextBox textBoxPort;
        private Label labelPort;
        /// <summary>
        /// Sorted, so items show alphabetically whatever order they are added in.
        /// SelectionChangeCommitted fires only when the user picks from the list.
        /// SelectedValueChanged also fires for changes made in code. Leave fires when focus moves
        /// away.
        /// </summary>
        private ComboBox comboBoxIP;
        /// <summary>
        /// Paired like backgroundWorker: backgroundWorkerIP_DoWork runs in the background and
        /// backgroundWorkerIP_RunWorkerCompleted follows on the starting thread's context.
        /// </summary>
        private BackgroundWorker backgroundWorkerIP;
        /// <summary>
        /// Ticks every 3000 ms on the UI thread once enabled; InitializeComponent leaves it
        /// disabled, so timer_Tick runs only after it is started elsewhere.
        /// </summary>
        private System.Windows.Forms.Timer timer;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStripProgressBar toolStripProgressBar;
        /// <summary>
        /// The 50 ms interval gives at most 20 calls of timerProgress_Tick per second on the UI
        /// thread; like timer, it starts disabled.
        /// </summary>
        private System.Windows.Forms.Timer timerProgress;
        /// <summary>
        /// Only DoWork is attached, unlike the other two workers, so finishing this worker raises
        /// no completion handler on the form.
        /// </summary>
        private BackgroundWorker backgroundWorkerName;
        /// <summary>
        /// Whole values from 1 to 15, starting at 5; no change handler is attached.
        /// </summary>
        private NumericUpDown numericUpDownAttemptsTcp;
        private Label labelAttemptsTcp;
        /// <summary>
        /// Same 1 to 180 range and starting value of 15 as numericUpDownTimeOut, but no
        /// ValueChanged handler is attached.
        /// </summary>
        private NumericUpDown numericUpDownTimeOutTcp;
        private Label labelTimeOutTcp;
        /// <summary>
        /// InitializeComponent creates this container and passes it to the constructors of timer
        /// and timerProgress, which adds them to it. Of the objects built there, only those two are
        /// registered, so disposing the container disposes exactly them.
        /// </summary>
        private IContainer components;
        #endregion

        #region Public variables
        public bool boolLoadFinished;
        public string selectedLanguage;
        public string[] serverName;
        public string[] ipAddress;
        public short intProgressBarValue;
        #endregion

        #region Private variables

        #region Miscellaneous

        #region progam
        public string strDecimal;
        private bool formOpen;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;

        public double autoScaleRatioX;
        public double autoScaleRatioY;

        /// <summary>
        /// ResizeFormOnce rounds these to whole pixels and adds them to a form's current width and
        /// height; a value of 0 leaves that dimension unchanged.
        /// </summary>
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        public bool valuesChanged;

        public short connectionAttempt;
        public short maxConnectionAttempt;

        /// <summary>
        /// Created with the form object and, being readonly, never replaced afterwards, so every
        /// draw on this instance comes from the same generator.
        /// </summary>
        public readonly Random randNum = new Random();
        #endregion

        #region Security
        public short licenseType;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        #endregion

        #region Temp strings
        private string strHistorySqlQuery;
        #endregion

        #region Temp sizes
        private ToolTip toolTipListView;
        #endregion

        #region Directories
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
        #endregion
        #endregion

        #region Settings Connection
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

        private CultureInfo cultureSql;
        #endregion

        #region Controls
        /// <summary>
        /// readonly with no initializer, so only a constructor of this class can assign it.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        #endregion

        #region Tables
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;

        private float floatPixelPerCm;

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
        #endregion

        #region VARIABLE - Settings
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        private short searchMaxResults;
        #region OrderNumbers
        private long minimumOrderNumber;
        private bool separateOrderNumber;
        private int increamentOrderNumber;
        #endregion
        #region TicketNumbers
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        #endregion
        #region AgreementNumbers
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;

        #endregion
        #region CustomerNumbers
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        #endregion
        #region FeeNumbers
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        #endregion

        #region FileSettings
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private short currentPasswordSecurity;
        #endregion
        #region Bills
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        #endregion
        #region OCR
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
        #endregion
        #region BillRemind
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;

        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;

        private short intDecimals;
        #endregion
        #region Save
        #region Save variables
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
        #endregion
        #region Save PDF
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
        #endregion
        #endregion
        #region SQL
        private bool boolOptimizePerformance;
        #endregion
        #region WPF - Main - ComboBoxes
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        #endregion
        #region WPF - Main - Automatically insert documents
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        #endregion
        #region WPF - Main - Search
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        private string sqlOrderResults;
        #endregion
        #region WPF - E-Mail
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
        #endregion
        #region WPF - Localization
        private string cultureName;
        public int encodingCodePage;
        #endregion
        #region WPF - Customer
        public int intUpdateCurrentListMax;
        #endregion
        #region WPF - Note
        public int noteFileOption;
        public string noteFileFolder;
        #endregion
        #region WPF - Customer file
        public int customerFileOption;
        public string customerFileFolder;
        #endregion
        #region WPF - Save Text Document
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        #endregion
        #region WPF - Cities and countries
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        #endregion
        #endregion

        #region Miscellaneous

        #region Standard names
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

        #endregion

        #region WPF - Main - ListView
        public short showToolTipListView;
        
        #endregion

        #endregion

        #endregion

        #region Designer
        /// <summary>
        /// Releases the components container and, through it, the two timers registered there. The
        /// null check covers a form whose InitializeComponent has not run, since that is the only
        /// place shown where the container is created.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelName = new System.Windows.Forms.Label();
            this.checkBoxLocal = new System.Windows.Forms.CheckBox();
            this.comboBoxName = new System.Windows.Forms.ComboBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelTimeOut = new System.Windows.Forms.Label();
            this.numericUpDownTimeOut = new System.Windows.Forms.NumericUpDown();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.labelKey = new System.Windows.Forms.Label();
            this.textBoxKey = new System.Windows.Forms.TextBox();
            this.checkBoxTcp = new System.Windows.Forms.CheckBox();
            this.labelIP = new System.Windows.Forms.Label();
            this.textBoxPort = new System.Windows.Forms.TextBox();
            this.labelPort = new System.Windows.Forms.Label();
            this.comboBoxIP = new System.Windows.Forms.ComboBox();
            this.backgroundWorkerIP = new System.ComponentModel.BackgroundWorker();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.timerProgress = new System.Windows.Forms.Timer(this.components);
            this.backgroundWorkerName = new System.ComponentModel.BackgroundWorker();
            this.numericUpDownAttemptsTcp = new System.Windows.Forms.NumericUpDown();
            this.labelAttemptsTcp = new System.Windows.Forms.Label();
            this.numericUpDownTimeOutTcp = new System.Windows.Forms.NumericUpDown();
            this.labelTimeOutTcp = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOut)).BeginInit();
            this.statusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAttemptsTcp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOutTcp)).BeginInit();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(12, 68);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(64, 13);
            this.labelName.TabIndex = 3;
            this.labelName.Text = "Servernamn";
            // 
            // checkBoxLocal
            // 
            this.checkBoxLocal.AutoSize = true;
            this.checkBoxLocal.Location = new System.Drawing.Point(12, 45);
            this.checkBoxLocal.Name = "checkBoxLocal";
            this.checkBoxLocal.Size = new System.Drawing.Size(84, 17);
            this.checkBoxLocal.TabIndex = 2;
            this.checkBoxLocal.Text = "Lokal server";
            this.checkBoxLocal.UseVisualStyleBackColor = true;
            this.checkBoxLocal.CheckedChanged += new System.EventHandler(this.checkBoxLocal_CheckedChanged);
            // 
            // comboBoxName
            // 
            this.comboBoxName.FormattingEnabled = true;
            this.comboBoxName.Location = new System.Drawing.Point(103, 65);
            this.comboBoxName.Name = "comboBoxName";
            this.comboBoxName.Size = new System.Drawing.Size(226, 21);
            this.comboBoxName.Sorted = true;
            this.comboBoxName.TabIndex = 4;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(254, 268);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 17;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(173, 268);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 16;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelTimeOut
            // 
            this.labelTimeOut.AutoSize = true;
            this.labelTimeOut.Location = new System.Drawing.Point(12, 94);
            this.labelTimeOut.Name = "labelTimeOut";
            this.labelTimeOut.Size = new System.Drawing.Size(114, 13);
            this.labelTimeOut.TabIndex = 5;
            this.labelTimeOut.Text = "Avbryt efter (sekunder)";
            // 
            // numericUpDownTimeOut
            // 
            this.numericUpDownTimeOut.Location = new System.Drawing.Point(153, 92);
            this.numericUpDownTimeOut.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Name = "numericUpDownTimeOut";
            this.numericUpDownTimeOut.Size = new System.Drawing.Size(46, 20);
            this.numericUpDownTimeOut.TabIndex = 6;
            this.numericUpDownTimeOut.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownTimeOut.ValueChanged += new System.EventHandler(this.numericUpDownTimeOut_ValueChanged);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // labelKey
            // 
            this.labelKey.AutoSize = true;
            this.labelKey.Location = new System.Drawing.Point(12, 15);
            this.labelKey.Name = "labelKey";
            this.labelKey.Size = new System.Drawing.Size(40, 13);
            this.labelKey.TabIndex = 0;
            this.labelKey.Text = "Nyckel";
            // 
            // textBoxKey
            // 
            this.textBoxKey.Location = new System.Drawing.Point(103, 12);
            this.textBoxKey.MaxLength = 110;
            this.textBoxKey.Name = "textBoxKey";
            this.textBoxKey.Size = new System.Drawing.Size(226, 20);
            this.textBoxKey.TabIndex = 1;
            this.textBoxKey.UseSystemPasswordChar = true;
            // 
            // checkBoxTcp
            // 
            this.checkBoxTcp.AutoSize = true;
            this.checkBoxTcp.Location = new System.Drawing.Point(12, 131);
            this.checkBoxTcp.Name = "checkBoxTcp";
            this.checkBoxTcp.Size = new System.Drawing.Size(47, 17);
            this.checkBoxTcp.TabIndex = 7;
            this.checkBoxTcp.Text = "TCP";
            this.checkBoxTcp.UseVisualStyleBackColor = true;
            // 
            // labelIP
            // 
            this.labelIP.AutoSize = true;
            this.labelIP.Location = new System.Drawing.Point(12, 154);
            this.labelIP.Name = "labelIP";
            this.labelIP.Size = new System.Drawing.Size(51, 13);
            this.labelIP.TabIndex = 8;
            this.labelIP.Text = "IP adress";
            // 
            // textBoxPort
            // 
            this.textBoxPort.Location = new System.Drawing.Point(103, 177);
            this.textBoxPort.MaxLength = 6;
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(72, 20);
            this.textBoxPort.TabIndex = 11;
            this.textBoxPort.Leave += new System.EventHandler(this.textBoxPort_Leave);
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(12, 180);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 10;
            this.labelPort.Text = "Port";
            // 
            // comboBoxIP
            // 
            this.comboBoxIP.FormattingEnabled = true;
            this.comboBoxIP.Location = new System.Drawing.Point(103, 151);
            this.comboBoxIP.Name = "comboBoxIP";
            this.comboBoxIP.Size = new System.Drawing.Size(226, 21);
            this.comboBoxIP.Sorted = true;
            this.comboBoxIP.TabIndex = 9;
            this.comboBoxIP.SelectionChangeCommitted += new System.EventHandler(this.comboBoxIP_SelectionChangeCommitted);
            this.comboBoxIP.SelectedValueChanged += new System.EventHandler(this.comboBoxIP_SelectedValueChanged);
            this.comboBoxIP.Leave += new System.EventHandler(this.comboBoxIP_Leave);
            // 
            // backgroundWorkerIP
            // 
            this.backgroundWorkerIP.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerIP_DoWork);
            this.backgroundWorkerIP.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerIP_RunWorkerCompleted);
            // 
            // timer
            // 
            this.timer.Interval = 3000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.Location = new System.Drawing.Point(0, 300);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip.Size = new System.Drawing.Size(341, 22);
            this.statusStrip.TabIndex = 18;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            this.toolStripStatusLabel.Size = new System.Drawing.Size(104, 17);
            this.toolStripStatusLabel.Text = "Söker på nätverket";
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            this.toolStripProgressBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripProgressBar.Size = new System.Drawing.Size(150, 16);
            // 
            // timerProgress
            // 
            this.timerProgress.Interval = 50;
            this.timerProgress.Tick += new System.EventHandler(this.timerProgress_Tick);
            // 
            // backgroundWorkerName
            // 
            this.backgroundWorkerName.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerName_DoWork);
            // 
            // numericUpDownAttemptsTcp
            // 
            this.numericUpDownAttemptsTcp.Location = new System.Drawing.Point(183, 205);
            this.numericUpDownAttemptsTcp.Maximum = new decimal(new int[] {
            15,
            0,
            0,
            0});
            this.numericUpDownAttemptsTcp.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownAttemptsTcp.Name = "numericUpDownAttemptsTcp";
            this.numericUpDownAttemptsTcp.Size = new System.Drawing.Size(46, 20);
            this.numericUpDownAttemptsTcp.TabIndex = 13;
            this.numericUpDownAttemptsTcp.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // labelAttemptsTcp
            // 
            this.labelAttemptsTcp.AutoSize = true;
            this.labelAttemptsTcp.Location = new System.Drawing.Point(12, 207);
            this.labelAttemptsTcp.Name = "labelAttemptsTcp";
            this.labelAttemptsTcp.Size = new System.Drawing.Size(63, 13);
            this.labelAttemptsTcp.TabIndex = 12;
            this.labelAttemptsTcp.Text = "Antal försök";
            // 
            // numericUpDownTimeOutTcp
            // 
            this.numericUpDownTimeOutTcp.Location = new System.Drawing.Point(183, 231);
            this.numericUpDownTimeOutTcp.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.numericUpDownTimeOutTcp.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTimeOutTcp.Name = "numericUpDownTimeOutTcp";
            this.numericUpDownTimeOutTcp.Size = new System.Drawing.Size(46, 20);
            this.numericUpDownTimeOutTcp.TabIndex = 15;
            this.numericUpDownTimeOutTcp.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // labelTimeOutTcp
            // 
            this.labelTimeOutTcp.AutoSize = true;
            this.labelTimeOutTcp.Location = new System.Drawing.Point(12, 233);
            this.labelTimeOutTcp.Name = "labelTimeOutTcp";
            this.labelTimeOutTcp.Size = new System.Drawing.Size(139, 13);
            this.labelTimeOutTcp.TabIndex = 14;
            this.labelTimeOutTcp.Text = "Maximal väntetid (sekunder)";
            // 
            // ServerSelection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(341, 322);
            this.Controls.Add(this.numericUpDownTimeOutTcp);
            this.Controls.Add(this.labelTimeOutTcp);
            this.Controls.Add(this.numericUpDownAttemptsTcp);
            this.Controls.Add(this.labelAttemptsTcp);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.comboBoxIP);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.labelPort);
            this.Controls.Add(this.labelIP);
            this.Controls.Add(this.checkBoxTcp);
            this.Controls.Add(this.textBoxKey);
            this.Controls.Add(this.labelKey);
            this.Controls.Add(this.numericUpDownTimeOut);
            this.Controls.Add(this.labelTimeOut);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.comboBoxName);
            this.Controls.Add(this.checkBoxLocal);
            this.Controls.Add(this.labelName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.Name = "ServerSelection";
            this.Text = "Servernamn";
            this.Activated += new System.EventHandler(this.ServerSelection_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ServerSelection_FormClosing);
            this.Load += new System.EventHandler(this.ServerSelection_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOut)).EndInit();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownAttemptsTcp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOutTcp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion
        #region Resize form
        /// <summary>
        /// Enlarges the given form by autoScaleExtraX and autoScaleExtraY, then makes its maximum,
        /// actual and minimum size all equal. Because it starts from the current Size, each further
        /// call adds the extras again.
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Size is a struct, so this and currentSize are two copies of the same value. The
            // width comes from one and the height from the other, with the same result either way.
            var temporarySize = form.Size;

            var currentSize = form.Size;
            // Convert.ToInt32 rounds a double to the nearest integer, with ties going to the even
            // one. For example, extras of 10.5 and 4.4 on a 357 by 350 form become 10 and 4,
            // giving 367 by 354. NaN, or a value beyond the Int32 range, throws OverflowException
            // here, outside the try blocks and before any size has changed.
            var extendedPoint = new Point(Convert.ToInt32(this.autoScaleExtraX) + currentSize.Width, Convert.ToInt32(this.autoScaleExtraY) + temporarySize.Height);

            // The Size(Point) constructor takes X as Width and Y as Height, so the point only
            // carries the two sums.
            var extendedSize = new Size(extendedPoint);
            var newSize = extendedSize;

            // The maximum is raised first so that the Size assignment below is not clamped by an
            // older, smaller maximum. The empty catch lets the remaining steps run even if this
            // one throws.
            try
            {
                form.MaximumSize = extendedSize;
            }
            catch (Exception)
            {
            }

            // With the maximum already at newSize, the form can grow to it here. Each setter has
            // its own try, so a failure in one does not skip the others.
            try
            {
                form.Size = newSize;
            }
            catch (Exception)
            {
            }

            // The minimum is set last so it ends equal to the maximum, which leaves the form fixed
            // at newSize and keeps the user from resizing it in either direction.
            try
            {
                form.MinimumSize = newSize;
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
