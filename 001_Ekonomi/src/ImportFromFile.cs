/*
 * Holds the state and the designer layout of a Windows Forms dialog that imports data from files.
 * InitializeComponent builds the controls: a file list that accepts drops, a multi-select open
 * dialog, a mapping area that pairs a column combo box and a data-field combo box with a
 * two-column list, template and company combo boxes, and buttons. It wires their events to the
 * form's handlers and creates a background worker and a one-minute timer. The many fields hold
 * settings, lookup arrays, connection values and per-field positions, and DisposeComponents
 * releases the container that owns the timer.
 */
namespace Ekonomi
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Management;
    using System.Media;
    using System.Reflection.Emit;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.Web.UI.DataVisualization.Charting;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Windows.Forms.VisualStyles;

    public partial class ImportFromFile : Form
    {
        /// <summary>
        /// Main file list. It is set to accept drops and uses Details view with full-row selection.
        /// Its DragEnter, DragDrop, KeyDown and ColumnClick events go to the form's handlers.
        /// </summary>
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.Button buttonOpen;
        /// <summary>
        /// Multiselect is turned on in InitializeComponent, so a single confirmed dialog can return
        /// several file names instead of one.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button buttonImport;
        private System.Windows.Forms.Button buttonClose;
        /// <summary>
        /// Mapping list inside the Data group, built with two column headers. Only the second
        /// header gets an explicit width (181); the first keeps the control's default width.
        /// </summary>
        private System.Windows.Forms.ListView listViewData;
        private System.Windows.Forms.GroupBox groupBoxTemplate;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        /// <summary>
        /// Public rather than private like most controls here, so code holding a reference to the
        /// form can read or set the selected template directly.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxTemplate;
        private System.Windows.Forms.GroupBox groupBoxData;
        private System.Windows.Forms.Button buttonProfiles;
        private System.Windows.Forms.Label labelData;
        private System.Windows.Forms.Label labelColumn;
        /// <summary>
        /// DropDownList style allows only listed entries to be chosen. Sorted is on, so items
        /// appear in alphabetical order whatever order they are added in.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxData;
        /// <summary>
        /// Unlike the other three combo boxes, this one is not Sorted, so its items keep the order
        /// in which they are added.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxColumn;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.GroupBox groupBoxCompany;
        /// <summary>
        /// Public like comboBoxTemplate, and also DropDownList and Sorted. It sits beside the
        /// template box inside the customer import group.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxCompany;

        /// <summary>
        /// Both strings start as null because they have no initializer.
        /// </summary>
        private string backGroundWorkerTemplate;
        private string backGroundWorkerCompany;

        /// <summary>
        /// Direction flags for sorting the two list views. Each pairs with currentColumnImport or
        /// currentColumnData further down, and both start as false, the default for bool.
        /// </summary>
        private bool currentSortAscendingImport;
        private bool currentSortAscendingData;

        /// <summary>
        /// Text values for a customer template, plus a company ID. Because they have no
        /// initializers, all of them start as null.
        /// </summary>
        private string CustomerTemplateName;
        private string CustomerTemplateCountry;
        private string CustomerTemplateNoVat;
        private string CustomerTemplatePrice;
        private string CustomerTemplateInterest;
        private string CustomerTemplateCampaign;
        private string CustomerTemplateBillScheme;
        private string CustomerTemplateBillIntervall;
        private string CustomerTemplateFee;
        private string CustomerTemplateFeeID;
        private string CustomerTemplateBillFee;
        private string CustomerTemplateBillFeeID;
        private string CustomerTemplateLateFee;
        private string CustomerTemplateLateFeeID;
        private string CustomerTemplateIgnore;
        private string CustomerTemplateIgnoreBillRemind;
        private string CustomerTemplateIgnorePrint;
        private string CustomerTemplateIgnorePrintFile;
        private string CustomerTemplateTermID;
        private string CustomerTemplateTermDeliveryID;
        private string CustomerCompanyID;

        /// <summary>
        /// Integer positions grouped into customer, template and order fields, with one per billing
        /// month for agreements. None is assigned in its declaration, so each starts at 0.
        /// </summary>
        private int indexImport;
        private int indexDontImport;
        private int indexCustomerNumber;
        private int indexCustomerOrganisationNumber;
        private int indexCustomerName;
        private int indexCustomerAddress1;
        private int indexCustomerAddress2;
        private int indexCustomerZipCode;
        private int indexCustomerCity;
        private int indexCustomerCountry;
        private int indexCustomerPhone;
        private int indexCustomerFax;
        private int indexCustomerWeb;
        private int indexCustomerEmail;
        private int indexCustomerCampaign;
        private int indexCustomerInterest;
        private int indexCustomerOther;
        private int indexCustomerBillName;
        private int indexCustomerBillAddress1;
        private int indexCustomerBillAddress2;
        private int indexCustomerBillZipCode;
        private int indexCustomerBillCity;
        private int indexCustomerBillCountry;
        private int indexCustomerYourReference;
        private int indexCustomerOurReference;
        private int indexCustomerCompany;
        private int indexTemplateNumber;
        private int indexTemplateName;
        private int indexTemplateCurrency;
        private int indexTemplateVatID;
        private int indexTemplateDescription;
        private int indexTemplateFeePrice;
        private int indexTemplateServicePrice1;
        private int indexTemplateServicePrice2;
        private int indexTemplateServicePrice3;
        private int indexTemplateServicePrice4;
        private int indexTemplateServicePrice5;
        private int indexTemplateServiceUnit;
        private int indexTemplateServiceAgreementBillIntervall;
        private int indexTemplateServiceAgreementCancelTime;
        private int indexTemplateServiceAgreementLength;
        private int indexTemplateServiceSupplier;
        private int indexTemplateServiceOrderPoint;
        private int indexTemplateServiceValue;
        private int indexTemplateServiceWarehouse;
        private int indexTemplateServiceStockLocation;
        private int indexOrder_TEMPLATEID_FROM_NUMBER;
        private int indexOrder_TEMPLATEID_FROM_NAME;
        private int indexOrder_CUSTOMERID_FROM_NUMBER;
        private int indexOrder_CUSTOMERID_FROM_NAME;
        private int indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER;
        private int indexOrderDate;
        private int indexOrderOther;
        private int indexOrderDescription;
        private int indexOrderPrice;
        private int indexOrderFeeInterest;
        private int indexOrderFeeBillFee;
        private int indexOrderServiceAgreementDiscount;
        private int indexOrderServiceAgreementAmount;
        private int indexOrderServiceAgreementYourReference;
        private int indexOrderServiceAgreementOurReference;
        private int indexOrderServiceAgreementBillDate;
        private int indexOrderServiceAgreementCampaign;
        private int indexOrderServiceAgreementSupplier;
        private int indexOrderServiceAgreementAgreementReference;
        private int indexOrderAgreementLength;
        private int indexOrderAgreementBillIntervall;
        private int indexOrderAgreementCancelTime;
        private int indexOrderAgreementRenew;
        private int indexOrderAgreementUpdatePrice;
        private int indexOrderAgreementStartDate;
        private int indexOrderAgreementBillJan;
        private int indexOrderAgreementBillFeb;
        private int indexOrderAgreementBillMar;
        private int indexOrderAgreementBillApr;
        private int indexOrderAgreementBillMay;
        private int indexOrderAgreementBillJun;
        private int indexOrderAgreementBillJul;
        private int indexOrderAgreementBillAug;
        private int indexOrderAgreementBillSep;
        private int indexOrderAgreementBillOct;
        private int indexOrderAgreementBillNov;
        private int indexOrderAgreementBillDec;
        private int indexOrderAgreementKeepBilling;
        private GroupBox groupBoxCustomer;
        private System.Windows.Forms.Label labelDragAndDrop;

        /// <summary>
        /// Same kind of int position as the order agreement fields above. It is declared apart from
        /// them and also starts at 0.
        /// </summary>
        private int indexOrderAgreementDaysBeforeBill;

        /// <summary>
        /// Public flag that starts as false. Code outside the class can read it to check whether
        /// loading has finished.
        /// </summary>
        public bool boolLoadFinished = false;
        public string selectedLanguage = "";

        public string strDecimal = "";

        bool releaseVersion = true;
        string thisProgramName = "EE";
        string thisProgramVersion = "692";
        DateTime thisProgramVersionDate = new DateTime(2018, 12, 16, 18, 1, 0);

        /// <summary>
        /// The changed-text colour uses equal red, green and blue values (186 each), which gives a
        /// neutral light grey.
        /// </summary>
        public Color colorSavedText = Color.FromArgb(39, 110, 53); // Green
        public Color colorChangedText = Color.FromArgb(186, 186, 186);
        public Color colorInvalidText = Color.FromArgb(255, 0, 0); // Red
        
        /// <summary>
        /// Attempt counter that starts at 0, next to a limit of 3. Both are public shorts.
        /// </summary>
        public short connectionAttempt = 0;
        public short maxConnectionAttempt = 3;

        /// <summary>
        /// One shared, readonly generator. Reusing a single Random avoids the repeated sequences
        /// that can come from creating several instances in quick succession with time-based seeds.
        /// </summary>
        public readonly Random randNum = new Random();

        public short licenseType = 1;

        // More global constants

        string serverKey;
        string serverPipe;

        string userDefinedServerKey;

        string strHistorySqlQuery;

        /// <summary>
        /// Tooltip object for list views; the field is declared without being created here.
        /// </summary>
        ToolTip toolTipListView;

        // Directory stuff
        public string mainDirectory;
        /// <summary>
        /// Directory paths, grouped with mainDirectory above. Only mainDirectory is public; the
        /// rest are private by default.
        /// </summary>
        string formDirectory;
        string tempDirectory;
        string serverDirectory;
        string binDirectory;
        string resourcesDirectory;
        string exeDirectory;
        string databaseDirectory;
        string backupDirectory;
        string templateDirectory;
        string webDirectory;

        #region DatabaseConnectionAndTimeOut
        // Database Connection and Timeout
        short maxLoadAttempts = 600;
        /// <summary>
        /// Retry limits for loading and saving, paired with the spacing value that follows. All
        /// three are shorts, so each is capped at 32767.
        /// </summary>
        short maxSaveAttempts = 600;
        short timeBetweenSaveLoad = 100;

        /// <summary>
        /// Starts as false. It is a separate flag from boolTcpClient, which selects the TCP host
        /// and port fields below.
        /// </summary>
        bool boolLocalServer = false;
        string currentServer;
        string currentConnectionName;

        string currentUserName;
        string currentUserPassword;

        short serverTimeOut = 60;

        bool boolTcpClient = false;
        string currentTcpIPAdress;
        int currentTcpPort;

        short serverTimeOutTcp = 90;
        short serverAttemptsTcp = 3;

        /// <summary>
        /// Unlike the short TCP timeout and attempt fields above, this one is an int.
        /// </summary>
        int serverTimeOutTcpIncrement = 6;
        #endregion

        #region DateTimeAndCulture
        string localIpAddress;
        string localMachineName;
        string localUserName;

        /// <summary>
        /// Culture object kept apart from cultureName further down; it is null until assigned.
        /// </summary>
        CultureInfo cultureSql;
        #endregion

        #region Wait
        /// <summary>
        /// A Wait form is created as soon as this form is constructed, so it exists before Load
        /// runs.
        /// </summary>
        public Wait WaitForm = new Wait();
        #endregion
        
        /// <summary>
        /// Readonly, so it can only be assigned in an initializer or a constructor of this class.
        /// </summary>
        private readonly Timer timerWait;

        /// <summary>
        /// Lookup arrays for database tables, users, terms, units, currencies, VAT rates and
        /// similar data. Each stays null until an array is assigned.
        /// </summary>
        MainDatabaseTables[] mainDatabaseTable;

        #region databaseobjects

        DocumentSize[] documentSize;
        /// <summary>
        /// Conversion factor from centimetres to pixels. For example, a 2 cm distance times 28.65
        /// gives 57.3 pixels.
        /// </summary>
        float floatPixelPerCm = (float)28.65;

        Users[] user;
        Users2[] user2;

        /// <summary>
        /// Single Users2 value, kept apart from the user2 array.
        /// </summary>
        Users2 loggedInUser;

        Terms[] term;

        Units[] unit;

        public Currencies[] currency;

        Vats[] vat;

        PriceGroup[] priceGroup;

        DatabaseConnections[] databaseConnection;
        DatabaseConnections databaseConnection2;

        Countries[] country;

        Backups[] backup;

        Titles[] title;

        StandardDiscounts[] standardDiscount;

        #region Settings

        /// <summary>
        /// The three message flags start as true. Every other setting in this region keeps its
        /// type's default: false, 0 or null.
        /// </summary>
        bool boolMessageValidate = true;
        bool boolMessageDelete = true;
        bool boolMessageHelp = true;

        short searchMaxResults;

        long minimumOrderNumber;
        bool separateOrderNumber;
        int increamentOrderNumber;

        long minimumTicketNumber;
        int increamentTicketNumber;

        long minimumAgreementNumber;
        int increamentAgreementNumber;

        long minimumCustomerNumber;
        int increamentCustomerNumber;
        bool generateCustomerNumber;

        long minimumFeeNumber;
        int increamentFeeNumber;

        bool useAdvancedFileSettings;
        string fileNameFileSettings;
        string fileNameFileUsers;

        short currentPasswordSecurity;

        long minimumBillNumber;
        int increamentBillNumber;

        long minimumCreditBillNumber;
        int increamentCreditBillNumber;

        bool ocrUse;
        bool ocrCustomerNumber;
        bool ocrBillNumber;
        bool ocrOrganisationNumber;
        short ocrCustomerNumberOrder;
        short ocrBillNumberOrder;
        short ocrOrganisationNumberOrder;
        short maximumOcrNumber;
        short minimumOcrNumber;
        string fillOcrNumber;

        short maxBillRemind;
        short feeBillRemind;
        bool maxOneBillRemind;

        bool boolRebillRees;

        bool boolUpdateFeeDescription;
        string strUpdateFeeDescription;

        short intDecimals;

        bool saveFileAuto;
        short saveFileResolution;
        short saveFileBit;
        string saveFileFormat;
        bool saveFileTransparent;

        string saveFileNameBill;
        string saveFileNameBillRemind;
        string saveFileNameCreditBill;
        string saveFileNameDocumentCustomer;
        string saveFileNameDocumentAgreement;
        string saveFileNameDocumentCancel;
        string saveFileNameOffer;

        string saveFilePathBill;
        string saveFilePathBillRemind;
        string saveFilePathCreditBill;
        string saveFilePathDocumentCustomer;
        string saveFilePathDocumentAgreement;
        string saveFilePathDocumentCancel;
        string saveFilePathOffer;

        bool saveFileBillPrintDate;
        bool saveFileBillRemindPrintDate;
        bool saveFileCreditBillPrintDate;
        bool saveFileDocumentCustomerPrintDate;
        bool saveFileDocumentAgreementPrintDate;
        bool saveFileDocumentCancelPrintDate;
        bool saveFileOfferPrintDate;

        bool saveFileBillDocumentDate;
        bool saveFileBillRemindDocumentDate;
        bool saveFileCreditBillDocumentDate;
        bool saveFileDocumentCustomerDocumentDate;
        bool saveFileDocumentAgreementDocumentDate;
        bool saveFileDocumentCancelDocumentDate;
        bool saveFileOfferDocumentDate;

        string pdfTitle;
        string pdfAuthor;
        string pdfSubject;
        string pdfKeywords;

        bool pdfSecurityBill;
        bool pdfSecurityBillRemind;
        bool pdfSecurityCreditBill;
        bool pdfSecurityDocumentAgreement;
        bool pdfSecurityDocumentCustomer;
        bool pdfSecurityDocumentCancel;
        string pdfUserPassword;
        string pdfOwnerPassword;

        bool pdfEncrypted40Bit;
        bool pdfPermitAccessibilityExtractContent;
        bool pdfPermitAnnotations;
        bool pdfPermitAssembleDocument;
        bool pdfPermitExtractContent;
        bool pdfPermitFormsFill;
        bool pdfPermitFullQualityPrint;
        bool pdfPermitModifyDocument;
        bool pdfPermitPrint;

        bool boolOptimizePerformance;
        short maxDropDown;

        bool fillCustomerComboBoxes;

        bool boolInsertDocumentAgreement;
        bool boolInsertDocumentAgreementAsk;

        bool boolInsertDocumentCancel;
        bool boolInsertDocumentCancelAsk;

        bool boolAdvancedSearchAuto;
        bool boolAdvancedSearchOpen;

        bool boolUnmarkNewAuto;
        bool boolUnmarkNewDays;
        short intUnmarkNewDays;

        bool boolIncludeAllSubstrings;

        public int customerSearchHistory;

        string sqlOrderResults;
        #endregion
        #region Mail
        string emailSmptServer;
        string emailPort;
        short emailTimeOut;
        string emailPickupDirectoryLocation;
        bool emailSpecifiedPickupDirectory;
        string emailFileName;
        short emailWait;
        short emailMax;
        bool emailPreventSleepMode;
        string emailUsername;
        string emailPassword;
        bool emailSsl;
        #endregion    

        string cultureName;
        /// <summary>
        /// Public code page number, stored as an int. It starts at 0 because no value is given.
        /// </summary>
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
        #endregion

        #region InternalTranslatons

        /// <summary>
        /// Scale ratios start at 1 and extra offsets at 0, so until they change, sizes are
        /// multiplied by one and shifted by nothing.
        /// </summary>
        public double autoScaleRatioX = 1;
        public double autoScaleRatioY = 1;
        public double autoScaleExtraX = 0;
        public double autoScaleExtraY = 0;

        string strStandard_CustomerName;
        string strStandard_CustomerNumber;
        string strStandard_OrgNr;

        string strStandard_Order;

        string strStandard_OrderAgreement;
        string strStandard_OrderService;
        string strStandard_OrderFee;

        string strStandard_Bill;
        string strStandard_BillRemind;
        string strStandard_CreditBill;
        string strStandard_Payment;

        string strStandard_OCRfile;

        string strStandard_Customer;

        string strStandard_All;
        string strStandard_Yes;
        string strStandard_No;

        string strStandard_UnknownFormat;

        string strStandard_Message;
        string strStandard_ErrorMessage;
        string strStandard_QuestionMessage;

        string strStandard_CouldNotFindAny;
        string strStandard_ThatMatchesCriteria;

        string strStandard_Bills;
        string strStandard_BillReminds;
        string strStandard_CreditBills;

        string strStandard_Document;
        string strStandard_Documents;

        string strStandard_DocumentCustomer;
        string strStandard_DocumentsCustomer;
        string strStandard_DocumentAgreement;
        string strStandard_DocumentsAgreement;
        string strStandard_DocumentCancel;
        string strStandard_DocumentsCancel;

        string strStandard_Offer;
        string strStandard_Offers;

        string strStandard_Template;

        string strStandard_TemplateService;
        string strStandard_TemplateAgreement;
        string strStandard_TemplateFee;

        string strStandard_CancelConfirm;

        string strStandard_Ticket;
        string strStandard_Tickets;
        string strStandard_Note;
        string strStandard_TableNote;
        string strStandard_Email;
        string strStandard_EmailTemplate;
        string strStandard_NewName;
        string strStandard_Search;
        string strStandard_PrimaryConnection;
        string strStandard_Company;
        string strStandard_OurReference;
        string strStandard_YourReference;
        string strStandard_Verification;
        string strStandard_SearchString;
        string strStandard_Terminated;
        string strStandard_StockTransaction;
        string strStandard_Custom;
        string strStandard_Files;
        string strStandard_TextDocument;
        string strStandard_PrintedFile;
        string strStandard_StoredFileDatabase;
        string strStandard_StoredFileDirectory;
        string strStandard_CreatedFiles;
        string strStandard_None;
        #endregion

        /// <summary>
        /// Public short that starts at 0.
        /// </summary>
        public short showToolTipListView = 0;


        /// <summary>
        /// Public arrays and a public ImportProfiles form reference, so code outside this class can
        /// read or replace them.
        /// </summary>
        public Tables[] tables;

        public Profile[] profile;
        public ImportProfiles ImportProfilesForm;
        /// <summary>
        /// Its DoWork and RunWorkerCompleted events are wired in InitializeComponent. DoWork runs
        /// on a thread-pool thread, so it must not touch the form's controls directly.
        /// RunWorkerCompleted is raised back on the UI thread when the worker was started from it.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker;
        /// <summary>
        /// The interval is set to 60000 ms (one minute). A Windows Forms timer is not enabled by
        /// default, so Tick fires only after code starts it.
        /// </summary>
        private Timer timerImport;
        /// <summary>
        /// Created first in InitializeComponent and passed to the timer's constructor, so the timer
        /// is added to this container and disposed with it.
        /// </summary>
        private IContainer components;
        private bool formOpen = false;
        /// <summary>
        /// Column starting points for the two list views: the file list starts at 1 and the data
        /// list at 2. They pair with the sort-direction flags.
        /// </summary>
        private short currentColumnImport = 1;
        private short currentColumnData = 2;
        /// <summary>
        /// Public import results. importType starts empty, importPerformed starts false and
        /// countImportedRows starts at 0.
        /// </summary>
        public string importType = "";
        public bool importPerformed = false;
        public int countImportedRows = 0;

        /// <summary>
        /// Releases the container and, with it, the import timer. The null check is needed because
        /// the container is only created in InitializeComponent; calling this before that would
        /// otherwise throw.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Builds every control, then sets its position, size, tab order and text, and hooks its
        /// events. The whole layout runs between SuspendLayout and ResumeLayout(false) plus
        /// PerformLayout, so the controls are arranged once at the end instead of after each
        /// change. Group boxes are nested: template and company boxes go into the customer box, and
        /// the combo boxes, labels, button and data list go into the Data box. The form scales by
        /// DPI from a 96-dpi base and cannot be resized below 692×330.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listView = new System.Windows.Forms.ListView();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonImport = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.listViewData = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.groupBoxTemplate = new System.Windows.Forms.GroupBox();
            this.comboBoxTemplate = new System.Windows.Forms.ComboBox();
            this.groupBoxData = new System.Windows.Forms.GroupBox();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.labelData = new System.Windows.Forms.Label();
            this.labelColumn = new System.Windows.Forms.Label();
            this.comboBoxData = new System.Windows.Forms.ComboBox();
            this.comboBoxColumn = new System.Windows.Forms.ComboBox();
            this.groupBoxCompany = new System.Windows.Forms.GroupBox();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.groupBoxCustomer = new System.Windows.Forms.GroupBox();
            this.labelDragAndDrop = new System.Windows.Forms.Label();
            this.buttonProfiles = new System.Windows.Forms.Button();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.timerImport = new System.Windows.Forms.Timer(this.components);
            this.groupBoxTemplate.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.groupBoxCompany.SuspendLayout();
            this.groupBoxCustomer.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.FullRowSelect = true;
            this.listView.Location = new System.Drawing.Point(12, 41);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(340, 259);
            this.listView.TabIndex = 1;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
            this.listView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_DragEnter);
            this.listView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView_KeyDown);
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewImport_ColumnClick);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(12, 12);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(90, 23);
            this.buttonOpen.TabIndex = 2;
            this.buttonOpen.Text = "Öppna Fil";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Multiselect = true;
            // 
            // buttonImport
            // 
            this.buttonImport.Location = new System.Drawing.Point(108, 12);
            this.buttonImport.Name = "buttonImport";
            this.buttonImport.Size = new System.Drawing.Size(168, 23);
            this.buttonImport.TabIndex = 3;
            this.buttonImport.Text = "Importera";
            this.buttonImport.UseVisualStyleBackColor = true;
            this.buttonImport.Click += new System.EventHandler(this.buttonImport_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(602, 307);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // listViewData
            // 
            this.listViewData.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listViewData.FullRowSelect = true;
            this.listViewData.Location = new System.Drawing.Point(6, 61);
            this.listViewData.Name = "listViewData";
            this.listViewData.Size = new System.Drawing.Size(307, 109);
            this.listViewData.TabIndex = 5;
            this.listViewData.UseCompatibleStateImageBehavior = false;
            this.listViewData.View = System.Windows.Forms.View.Details;
            this.listViewData.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewData_ColumnClick);
            this.listViewData.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewData_KeyDown);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Kolumn";
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Datafält";
            this.columnHeader2.Width = 181;
            // 
            // groupBoxTemplate
            // 
            this.groupBoxTemplate.Controls.Add(this.comboBoxTemplate);
            this.groupBoxTemplate.Location = new System.Drawing.Point(6, 19);
            this.groupBoxTemplate.Name = "groupBoxTemplate";
            this.groupBoxTemplate.Size = new System.Drawing.Size(129, 50);
            this.groupBoxTemplate.TabIndex = 6;
            this.groupBoxTemplate.TabStop = false;
            this.groupBoxTemplate.Text = "Mall";
            // 
            // comboBoxTemplate
            // 
            this.comboBoxTemplate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTemplate.FormattingEnabled = true;
            this.comboBoxTemplate.Location = new System.Drawing.Point(6, 19);
            this.comboBoxTemplate.Name = "comboBoxTemplate";
            this.comboBoxTemplate.Size = new System.Drawing.Size(117, 21);
            this.comboBoxTemplate.Sorted = true;
            this.comboBoxTemplate.TabIndex = 5;
            this.comboBoxTemplate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTemplate_SelectionChangeCommitted);
            // 
            // groupBoxData
            // 
            this.groupBoxData.Controls.Add(this.buttonAdd);
            this.groupBoxData.Controls.Add(this.labelData);
            this.groupBoxData.Controls.Add(this.labelColumn);
            this.groupBoxData.Controls.Add(this.comboBoxData);
            this.groupBoxData.Controls.Add(this.comboBoxColumn);
            this.groupBoxData.Controls.Add(this.listViewData);
            this.groupBoxData.Location = new System.Drawing.Point(358, 124);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new System.Drawing.Size(319, 176);
            this.groupBoxData.TabIndex = 7;
            this.groupBoxData.TabStop = false;
            this.groupBoxData.Text = "Data";
            // 
            // buttonAdd
            // 
            this.buttonAdd.Location = new System.Drawing.Point(238, 32);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(75, 23);
            this.buttonAdd.TabIndex = 8;
            this.buttonAdd.Text = "Lägg Till";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // labelData
            // 
            this.labelData.AutoSize = true;
            this.labelData.Location = new System.Drawing.Point(69, 18);
            this.labelData.Name = "labelData";
            this.labelData.Size = new System.Drawing.Size(44, 13);
            this.labelData.TabIndex = 8;
            this.labelData.Text = "Datafält";
            // 
            // labelColumn
            // 
            this.labelColumn.AutoSize = true;
            this.labelColumn.Location = new System.Drawing.Point(6, 18);
            this.labelColumn.Name = "labelColumn";
            this.labelColumn.Size = new System.Drawing.Size(42, 13);
            this.labelColumn.TabIndex = 7;
            this.labelColumn.Text = "Kolumn";
            // 
            // comboBoxData
            // 
            this.comboBoxData.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxData.FormattingEnabled = true;
            this.comboBoxData.Location = new System.Drawing.Point(68, 34);
            this.comboBoxData.Name = "comboBoxData";
            this.comboBoxData.Size = new System.Drawing.Size(164, 21);
            this.comboBoxData.Sorted = true;
            this.comboBoxData.TabIndex = 6;
            this.comboBoxData.SelectionChangeCommitted += new System.EventHandler(this.comboBoxData_SelectionChangeCommitted);
            // 
            // comboBoxColumn
            // 
            this.comboBoxColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxColumn.FormattingEnabled = true;
            this.comboBoxColumn.Location = new System.Drawing.Point(6, 34);
            this.comboBoxColumn.Name = "comboBoxColumn";
            this.comboBoxColumn.Size = new System.Drawing.Size(56, 21);
            this.comboBoxColumn.TabIndex = 5;
            this.comboBoxColumn.SelectionChangeCommitted += new System.EventHandler(this.comboBoxColumn_SelectionChangeCommitted);
            // 
            // groupBoxCompany
            // 
            this.groupBoxCompany.Controls.Add(this.comboBoxCompany);
            this.groupBoxCompany.Location = new System.Drawing.Point(141, 19);
            this.groupBoxCompany.Name = "groupBoxCompany";
            this.groupBoxCompany.Size = new System.Drawing.Size(171, 50);
            this.groupBoxCompany.TabIndex = 7;
            this.groupBoxCompany.TabStop = false;
            this.groupBoxCompany.Text = "Företag";
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(6, 19);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(159, 21);
            this.comboBoxCompany.Sorted = true;
            this.comboBoxCompany.TabIndex = 5;
            this.comboBoxCompany.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
            // 
            // groupBoxCustomer
            // 
            this.groupBoxCustomer.Controls.Add(this.groupBoxTemplate);
            this.groupBoxCustomer.Controls.Add(this.groupBoxCompany);
            this.groupBoxCustomer.Location = new System.Drawing.Point(358, 41);
            this.groupBoxCustomer.Name = "groupBoxCustomer";
            this.groupBoxCustomer.Size = new System.Drawing.Size(319, 77);
            this.groupBoxCustomer.TabIndex = 8;
            this.groupBoxCustomer.TabStop = false;
            this.groupBoxCustomer.Text = "Kundimport";
            // 
            // labelDragAndDrop
            // 
            this.labelDragAndDrop.AutoSize = true;
            this.labelDragAndDrop.BackColor = System.Drawing.SystemColors.Window;
            this.labelDragAndDrop.Location = new System.Drawing.Point(152, 161);
            this.labelDragAndDrop.Name = "labelDragAndDrop";
            this.labelDragAndDrop.Size = new System.Drawing.Size(62, 13);
            this.labelDragAndDrop.TabIndex = 9;
            this.labelDragAndDrop.Text = "Dra Filer Hit";
            // 
            // buttonProfiles
            // 
            this.buttonProfiles.Location = new System.Drawing.Point(587, 12);
            this.buttonProfiles.Name = "buttonProfiles";
            this.buttonProfiles.Size = new System.Drawing.Size(90, 23);
            this.buttonProfiles.TabIndex = 10;
            this.buttonProfiles.Text = "Schema";
            this.buttonProfiles.UseVisualStyleBackColor = true;
            this.buttonProfiles.Click += new System.EventHandler(this.buttonProfiles_Click);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker_RunWorkerCompleted);
            // 
            // timerImport
            // 
            this.timerImport.Interval = 60000;
            this.timerImport.Tick += new System.EventHandler(this.timerImport_Tick);
            // 
            // ImportFromFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(689, 342);
            this.Controls.Add(this.buttonProfiles);
            this.Controls.Add(this.labelDragAndDrop);
            this.Controls.Add(this.groupBoxCustomer);
            this.Controls.Add(this.groupBoxData);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonImport);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.listView);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(692, 330);
            this.Name = "ImportFromFile";
            this.ShowIcon = false;
            this.Text = "Import från fil";
            this.Activated += new System.EventHandler(this.Import_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Import_FormClosing);
            this.Load += new System.EventHandler(this.ImportFromFile_Load);
            this.Resize += new System.EventHandler(this.ImportFromFile_Resize);
            this.groupBoxTemplate.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.groupBoxData.PerformLayout();
            this.groupBoxCompany.ResumeLayout(false);
            this.groupBoxCustomer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
