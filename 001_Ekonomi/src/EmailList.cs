/*
 * Holds the control, form-reference and settings fields of the EmailList form, together with a
 * method that disposes its component container. The controls are typed for a mail view: From, To,
 * Cc, Bcc, Subject and Attachment text boxes, a rich text box, a tab control, and four list views
 * (out, sent, deleted and templates) with their column headers. Next to them sit sort state for
 * each list, references to other forms, and a long run of connection, numbering, file-saving, PDF,
 * e-mail and text-string settings. None of these fields is initialised here apart from three
 * explicit nulls, so each holds its type's default until some other code assigns it.
 * DisposeComponents releases the designer's container when it exists.
 */
using System;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Threading;

namespace Ekonomi
{
    public partial class EmailList: Form
    {
        /// <summary>
        /// Public reference to another form, set to null explicitly, which is the same value the
        /// field would get by default. Because it is public, code outside this class can assign it,
        /// so it must be checked for null before each use.
        /// </summary>
        public EmailView EmailViewForm = null;
        /// <summary>
        /// Designer controls stay null until they are created and assigned, so no member may touch
        /// them before the form's controls are set up.
        /// </summary>
        private TextBox textBoxFrom;
        private Label labelFrom;
        private TabPage tabPage4;
        private ListView listViewTemplate;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private Label labelInfo;
        private Button buttonNewTemplate;
        private ColumnHeader columnHeader15;
        private ColumnHeader columnHeader14;
        private ColumnHeader columnHeader16;
        private ColumnHeader columnHeader17;
        /// <summary>
        /// A second public form reference that starts as null. The same null check applies before
        /// it is used.
        /// </summary>
        public EmailAddress EmailAddressForm = null;
        private Button buttonClose;
        private RichTextBox richTextBox;
        private ToolTip toolTip;
        /// <summary>
        /// Unlike the other buttons this one is public, so code outside the form can reach it, for
        /// example to enable or disable it.
        /// </summary>
        public Button buttonResendAll;
        /// <summary>
        /// A third public form reference that starts as null.
        /// </summary>
        public EmailCompanyAddress EmailCompanyAddressForm = null;
        private SplitContainer splitContainer1;
        private TabControl tabControl;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TextBox textBoxAttachments;
        private Label labelAttachments;
        private TextBox textBoxSubject;
        private Label labelSubject;
        private TextBox textBoxBcc;
        private Label labelBcc;
        private TextBox textBoxCc;
        private Label labelCc;
        private TextBox textBoxTo;
        private Label labelTo;
        private ListView listViewOut;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ListView listViewSent;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader8;
        private TabPage tabPage3;
        private ListView listViewDeleted;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private Button buttonNew;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// All of the state fields below start at their type defaults: false, 0, or null for
        /// strings, arrays and object references.
        /// </summary>
        private bool formOpen;
        private string currentEmail;
        private string currentTemplate;
        /// <summary>
        /// Four short column indexes and four bool direction flags, one of each per list view named
        /// out, sent, deleted and template. Every index starts at 0 and every flag starts false
        /// until something sets them.
        /// </summary>
        private short currentColumnOut;
        private short currentColumnSent;
        private short currentColumnDeleted;
        private short currentColumnTemplate;
        private bool currentSortAscendingOut;
        private bool currentSortAscendingSent;
        private bool currentSortAscendingDeleted;
        private bool currentSortAscendingTemplate;
        private Action currentAction;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        public bool boolLoadFinished;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// Declared without an initialiser, so it holds DateTime.MinValue until it is assigned.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// Color is a struct, so these three fields start as Color.Empty rather than null, and
        /// reading them is never a null error.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        /// <summary>
        /// Both counters start at 0, and a short tops out at 32767. With the maximum also at 0, any
        /// comparison between the two sees them as equal until the maximum is set.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// Because the field is readonly, it can only be assigned in its declaration or in a
        /// constructor of this class, and the reference cannot change after that.
        /// </summary>
        public readonly Random randNum;
        public short licenseType;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        /// <summary>
        /// A ToolTip kept apart from toolTip, so the list views can have tooltip settings of their
        /// own.
        /// </summary>
        private ToolTip toolTipListView;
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
        private CultureInfo cultureSql;
        /// <summary>
        /// The type is written out in full because both System.Threading and System.Windows.Forms
        /// are imported and both declare a Timer type, so a bare Timer would be ambiguous. It is
        /// readonly, so only a constructor can assign it.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// These lookup arrays start as null, so each must be created before it is indexed or its
        /// Length is read.
        /// </summary>
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users2[] user2;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        private DatabaseConnections[] databaseConnection;
        private Countries[] country;
        private Backups[] backup;
        private Titles[] title;
        private StandardDiscounts[] standardDiscount;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        /// <summary>
        /// Each numbering series pairs a long minimum with an int step. In C# an int added to a
        /// long is widened to long, so minimum plus step is not limited to the int range. For
        /// example, 9999999999 plus 1 gives 10000000000.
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
        private string fileNameFileUsers;
        private short currentPasswordSecurity;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;
        /// <summary>
        /// Three independent flags. Nothing here stops all three from being true, or all three from
        /// being false, at the same time.
        /// </summary>
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        /// <summary>
        /// The three OCR order values are separate shorts, so nothing in the types stops two parts
        /// from sharing the same position.
        /// </summary>
        /// <summary>
        /// Both OCR length limits are shorts, so the maximum and minimum can be compared directly
        /// without any conversion.
        /// </summary>
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        /// <summary>
        /// Stored as a short, so a decimal count read from here must be converted before it is
        /// passed to an API that expects an int.
        /// </summary>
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
        private bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        private string sqlOrderResults;
        /// <summary>
        /// The port is held as a string, while currentTcpPort is an int. SmtpClient.Port takes an
        /// int, so this value would have to be parsed, and could fail to parse, before it can be
        /// used there.
        /// </summary>
        private string emailSmptServer;
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        /// <summary>
        /// The wait and maximum values are shorts, so each is limited to the range -32768 to 32767.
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
        /// These strings start as null. Concatenating a null string in C# yields the other operand
        /// unchanged, so null text here disappears silently rather than throwing.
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
        /// Held as a short rather than a bool, so it can hold more than two states.
        /// </summary>
        public short showToolTipListView;
        private void DisposeComponents()
        {
            // The local copy shadows the field, so the null check and the Dispose call act on the
            // same reference. Disposing an IContainer disposes every component that was added to
            // it. The field is not set to null afterwards, so a later call will call Dispose on
            // the same container again.
            System.ComponentModel.IContainer components = this.components;
            if (components != null) {
                components.Dispose();
            }
        }
    }
}
