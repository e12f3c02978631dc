/*
 * Holds the state of one Windows Forms dialog, declared partial, whose only method here disposes
 * its component container. Thirty-one public check boxes sit beside thirty-one public combo boxes,
 * and each check box has a combo box whose name ends in the same word. Private buttons and file,
 * data and text type selectors sit beside public export arrays and integer choices. A long run of
 * settings fields follows: directories, server and TCP connection values, number ranges, OCR,
 * reminders, file saving, PDF options, email, culture and localized standard strings. Fields
 * without initializers start at null, false, zero or the default struct value until something
 * assigns them.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.IO.Compression;
using System.ComponentModel;
using System.Globalization;

namespace Ekonomi {
    public partial class ExportListOrderAgreement : System.Windows.Forms.Form {
        /// <summary>
        /// Starts as false, like every bool field in this class that has no initializer.
        /// </summary>
        private bool formOpen;
        /// <summary>
        /// Public, so any code holding a reference to the form can read or change these check boxes
        /// directly. Each one pairs by name suffix with a combo box below, for example
        /// checkBoxOrderNumber with comboBoxOrderNumber.
        /// </summary>
        public CheckBox checkBoxOrderNumber;
        public CheckBox checkBoxOrderDate;
        public CheckBox checkBoxFirstBillStart;
        public CheckBox checkBoxFirstStart;
        public CheckBox checkBoxCustomerNumber;
        public CheckBox checkBoxPriceYear;
        public CheckBox checkBoxEnd;
        public CheckBox checkBoxPriceMonth;
        public CheckBox checkBoxBillEnd;
        public CheckBox checkBoxBillStart;
        public CheckBox checkBoxStart;
        public CheckBox checkBoxTemplateName;
        public CheckBox checkBoxTemplateNumber;
        public CheckBox checkBoxCustomerName;
        public CheckBox checkBoxOurReference;
        public CheckBox checkBoxSupplier;
        public CheckBox checkBoxCampaign;
        public CheckBox checkBoxCancelTime;
        public CheckBox checkBoxBillIntervall;
        public CheckBox checkBoxLength;
        public CheckBox checkBoxAmount;
        public CheckBox checkBoxTotalpriceBill;
        public CheckBox checkBoxTotalpriceYear;
        public CheckBox checkBoxTotalpriceMonth;
        public CheckBox checkBoxPriceBill;
        public CheckBox checkBoxRenew;
        public CheckBox checkBoxUpdatePrice;
        public CheckBox checkBoxOther;
        public CheckBox checkBoxAgreementReference;
        public CheckBox checkBoxDescription;
        /// <summary>
        /// Private, unlike the check boxes and combo boxes, so only this class can reach the two
        /// buttons.
        /// </summary>
        private Button buttonOK;
        private Button buttonCancel;
        /// <summary>
        /// Declared after the buttons but still one of the thirty-one public check boxes; its name
        /// partner is comboBoxCustomerOrganisationNumber.
        /// </summary>
        public CheckBox checkBoxCustomerOrganisationNumber;

        /// <summary>
        /// Public for the same reason as the check boxes. The combo boxes are listed in a different
        /// order, so matching one to its check box goes by name, not by position.
        /// </summary>
        public ComboBox comboBoxOrderNumber;
        public ComboBox comboBoxCustomerOrganisationNumber;
        public ComboBox comboBoxCustomerName;
        public ComboBox comboBoxCustomerNumber;
        public ComboBox comboBoxFirstStart;
        public ComboBox comboBoxFirstBillStart;
        public ComboBox comboBoxOrderDate;
        public ComboBox comboBoxTemplateName;
        public ComboBox comboBoxStart;
        public ComboBox comboBoxEnd;
        public ComboBox comboBoxBillStart;
        public ComboBox comboBoxBillEnd;
        public ComboBox comboBoxPriceMonth;
        public ComboBox comboBoxTemplateNumber;
        public ComboBox comboBoxCancelTime;
        public ComboBox comboBoxUpdatePrice;
        public ComboBox comboBoxBillIntervall;
        public ComboBox comboBoxPriceBill;
        public ComboBox comboBoxTotalpriceMonth;
        public ComboBox comboBoxTotalpriceYear;
        public ComboBox comboBoxTotalpriceBill;
        public ComboBox comboBoxAmount;
        public ComboBox comboBoxLength;
        public ComboBox comboBoxPriceYear;
        public ComboBox comboBoxRenew;
        public ComboBox comboBoxSupplier;
        public ComboBox comboBoxDescription;
        public ComboBox comboBoxAgreementReference;
        public ComboBox comboBoxOther;
        public ComboBox comboBoxCampaign;
        public ComboBox comboBoxOurReference;

        /// <summary>
        /// Stays false until assigned, so any check against it reads false before that point.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        # region Variables
        /// <summary>
        /// A plain string with no initializer, so it is null rather than a separator character
        /// until set.
        /// </summary>
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue when never assigned.
        /// </summary>
        private DateTime thisProgramVersionDate; 
        /// <summary>
        /// These four doubles start at 0.0 until assigned.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Color is a struct, so these three start as Color.Empty, not as black or any visible
        /// colour.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        /// <summary>
        /// short caps these counters at 32767; one more step past that wraps to -32768 in unchecked
        /// arithmetic.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// Created once with the form and readonly, so the reference cannot be replaced later.
        /// Every draw through this field continues one sequence from one seed.
        /// </summary>
        public readonly Random randNum = new Random();
        public short licenseType;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey = "";
        // history
        private string strHistorySqlQuery;
        /// <summary>
        /// Fully qualified, yet it names the same ToolTip type the imported System.Windows.Forms
        /// namespace already provides.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipListView;

        /// <summary>
        /// Private controls for the output options. Their public counterparts for passing choices
        /// on are the string arrays and integers near the end of the class.
        /// </summary>
        private GroupBox groupBoxFile;
        private ComboBox comboBoxTextType;
        private Label labelTextType;
        private Label label1;
        private ComboBox comboBoxFileType;
        private Label labelDataType;
        private ComboBox comboBoxDataType;

        /// <summary>
        /// The only public directory field; the ten that follow are private.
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
        
        // timeouts and attempts
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        /// <summary>
        /// Timer here resolves to System.Windows.Forms.Timer, the only Timer among the imported
        /// namespaces, so its Tick events run on the UI thread. readonly allows assignment only in
        /// a field initializer or constructor.
        /// </summary>
        private readonly Timer timerWait;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        /// <summary>
        /// An int holds the whole TCP port range of 0 to 65535, which a short, topping out at
        /// 32767, could not.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// int rather than short like the neighbouring TCP timeout and attempt counts, so it can
        /// hold values above 32767.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        /// <summary>
        /// Arrays with no initializer are null, so reading Length or indexing any of them before
        /// assignment throws NullReferenceException.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users[] user;
        private Users2[] user2;
        /// <summary>
        /// A single Users2 value kept apart from the user2 array.
        /// </summary>
        private Users2 loggedInUser;
        private Terms[] term;
        private Units[] unit;
        /// <summary>
        /// The only public lookup array in this group; the others stay private.
        /// </summary>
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

        // SEARCH
        private short searchMaxResults;

        /// <summary>
        /// The minimum numbers are long while their increments are int, so a counter can start well
        /// above the int limit of 2147483647 yet still step by an int amount.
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

        // OCR
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        /// <summary>
        /// These three shorts sit beside the three OCR bool flags above, one per named part.
        /// </summary>
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        /// <summary>
        /// Maximum and minimum OCR lengths are both short, so the bounds stay within -32768 to
        /// 32767.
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
        
        // Number of decimals
        private short intDecimals;

        // Automatically save bills as pdf
        private bool saveFileAuto;
        /// <summary>
        /// Resolution and bit depth are shorts, while the format is a free string with no fixed set
        /// of values in this class.
        /// </summary>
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
        /// <summary>
        /// Each of the seven saved-file kinds has its own path, name, print-date flag and
        /// document-date flag. Adding a kind means adding a field to each of these groups.
        /// </summary>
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

        // PDF security
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        /// <summary>
        /// One security flag per document kind, though the list has no offer entry, unlike the
        /// save-file groups above.
        /// </summary>
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private bool pdfEncrypted40Bit;
        /// <summary>
        /// Each permission is its own bool, all false until assigned.
        /// </summary>
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;

        // optimize performance for complex queries
        private bool boolOptimizePerformance;

        // dropdown
        private short maxDropDown;
        /// <summary>
        /// Paired with maxDropDown above, which as a short limits any stored count to 32767.
        /// </summary>
        private bool fillCustomerComboBoxes;

        // DOCUMENTS
        // automatic generation of document
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;

        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;

        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;

        // search substrings
        private bool boolIncludeAllSubstrings;

        // searches
        public int customerSearchHistory;

        // order search results
        private string sqlOrderResults;
        
        // Email SMTP settings
        private string emailSmptServer;
        /// <summary>
        /// The port is a string here, unlike currentTcpPort, so turning it into a number needs a
        /// parse step that can fail on non-numeric text.
        /// </summary>
        private string emailPort;
        /// <summary>
        /// short, like emailWait and emailMax below.
        /// </summary>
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
        # endregion

        # region Culture
        /// <summary>
        /// A culture name string beside a CultureInfo object. The name alone does not change
        /// formatting until it is turned into a CultureInfo.
        /// </summary>
        private string cultureName;
        /// <summary>
        /// A CultureInfo sets separators when passed to ToString or Parse; for example 1.5 formats
        /// as "1,5" under sv-SE and as "1.5" under the invariant culture.
        /// </summary>
        private CultureInfo cultureSql;

        /// <summary>
        /// A numeric code page, such as 65001 for UTF-8 under Windows code page numbering.
        /// </summary>
        public int encodingCodePage;
        #endregion
        # region Various Settings
        /// <summary>
        /// Public like the settings after it, so other classes can read or set these values
        /// directly.
        /// </summary>
        public int intUpdateCurrentListMax;
        
        /// <summary>
        /// Each file option int sits next to a folder string. Note and customer files use the same
        /// pattern.
        /// </summary>
        public int noteFileOption;
        public string noteFileFolder;

        public int customerFileOption;
        public string customerFileFolder;

        // save text documents
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        /// <summary>
        /// Four independent flags, all false until assigned.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

#region Standards
        /// <summary>
        /// The strStandard_ strings below are private and null until assigned.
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

        // OpenFileDialog
        private string strStandard_Files;

        private string strStandard_TextDocument;
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        #endregion
        # endregion
        // tooltip
        public short showToolTipListView;
        // Export
        public string[] strDataType;
        /// <summary>
        /// Public string arrays with no initializer, so each is null until assigned.
        /// </summary>
        public string[] strFileType;
        public string[] strTextType;
        /// <summary>
        /// A public bool field sharing its name with nothing else in the class; it starts false.
        /// </summary>
        public bool Export;
        /// <summary>
        /// Three public ints beside the three string arrays, each starting at 0.
        /// </summary>
        public int intDataType;
        public int intFileType;
        public int intTextType;

        /// <summary>
        /// Stays null until a container is assigned; Container comes from System.ComponentModel.
        /// </summary>
        private Container components;

        /// <summary>
        /// The null check keeps a form that never got a container from throwing
        /// NullReferenceException here. When one exists, Container.Dispose disposes every component
        /// added to it.
        /// </summary>
        private void DisposeComponents() { if (components != null) { components.Dispose(); } }
    }
}
