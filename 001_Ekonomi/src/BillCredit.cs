/*
 * Declares the state of a Windows Forms form named BillCredit: designer controls, including two
 * list views, three radio buttons, three check boxes, two date pickers, two text boxes and two
 * buttons, followed by a long run of public and private fields grouped into regions. Only two
 * fields get a value where they are declared: components is set to null and randNum gets a new
 * System.Random. Every other field keeps its type default (null, false or 0) until code assigns
 * it. The one method, DisposeComponents, disposes the components container when there is one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
// Licens
using BarcodeLib;
// Databas
using System.Data.SqlClient;
// Email
using System.Net.Mail;
// PDF
using System.Drawing.Printing;
using System.Drawing.Text;
namespace Ekonomi
{
    public partial class BillCredit : System.Windows.Forms.Form
    {
        #region designer
        /// <summary>
        /// Designer-declared controls: each field holds null until a control object is assigned to
        /// it, so reaching a member of one before that throws NullReferenceException.
        /// </summary>
        private System.Windows.Forms.GroupBox groupBoxPost;
		/// <summary>
		/// Public, unlike most controls here, so any class holding a BillCredit reference can read
		/// or change this list view and its items directly. The same holds for listViewNotCredited,
		/// the radio buttons, check boxes, date pickers, text boxes and buttonOK, but not
		/// buttonCancel.
		/// </summary>
		public System.Windows.Forms.ListView listViewCredited;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader columnHeader17;
		private System.Windows.Forms.ColumnHeader columnHeader18;
		private System.Windows.Forms.ColumnHeader columnHeader19;
		private System.Windows.Forms.ColumnHeader columnHeader20;
		private System.Windows.Forms.ColumnHeader columnHeader21;
		private System.Windows.Forms.ColumnHeader columnHeader22;
		private System.Windows.Forms.ColumnHeader columnHeader23;
		private System.Windows.Forms.ColumnHeader columnHeader24;
		public System.Windows.Forms.ListView listViewNotCredited;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.Label labelCredited;
		private System.Windows.Forms.Label labelNotCredited;
		/// <summary>
		/// These three are plain fields. Windows Forms makes radio buttons exclusive per parent
		/// container, so whether choosing one clears the others depends on where each is added, not
		/// on these declarations.
		/// </summary>
		public System.Windows.Forms.RadioButton radioButtonAll;
		public System.Windows.Forms.RadioButton radioButtonSelected;
		public System.Windows.Forms.RadioButton radioButtonAmount;
		public System.Windows.Forms.CheckBox checkBoxCreditBillFinalise;
		public System.Windows.Forms.CheckBox checkBoxBillNote;
		public System.Windows.Forms.CheckBox checkBoxCreditBillNote;
		private System.Windows.Forms.GroupBox groupBoxNote;
		public System.Windows.Forms.DateTimePicker dateTimePickerNote;
		public System.Windows.Forms.TextBox textBoxNote;
		private System.Windows.Forms.Button buttonCancel;
		public System.Windows.Forms.Button buttonOK;
        /// <summary>
        /// Explicitly null; DisposeComponents tests for exactly this case and then skips disposal,
        /// so a form that never creates a container can still call it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public System.Windows.Forms.DateTimePicker dateTimePickerCreditBill;
		private System.Windows.Forms.GroupBox groupBoxCreditBill;
		private System.Windows.Forms.Label labelDate;
		private System.Windows.Forms.Label labelDescription;
		public System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        #endregion

        #region default
        #region variables

        #region form
        /// <summary>
        /// formOpen is private and boolLoadFinished public; as bool fields both start false until
        /// something sets them.
        /// </summary>
        private bool formOpen;
        public bool boolLoadFinished;
        #endregion

        #region general
        public string selectedLanguage;
        public string strDecimal;
        private bool releaseVersion;                                    // sätts till true i .exe versionen
        private string thisProgramName;									// skickas automatiskt vid licensanrop
        private string thisProgramVersion;                              // skickas automatiskt vid licensanrop
        private System.DateTime thisProgramVersionDate;                 // datum för senaste versionen av detta program
        /// <summary>
        /// All four start at 0.0 rather than 1.0, so an unassigned ratio is not a neutral factor: a
        /// width of 800 multiplied by it gives 0.
        /// </summary>
        public double autoScaleRatioX;                                  // används i AutoScaleForm01
        public double autoScaleRatioY;                                  // används i AutoScaleForm01
        public double autoScaleExtraX;                                  // används i AutoScaleForm01
        public double autoScaleExtraY;                                  // används i AutoScaleForm01
        /// <summary>
        /// System.Drawing.Color is a struct, so these three start as Color.Empty, not null, and can
        /// be compared without a null check.
        /// </summary>
        public System.Drawing.Color colorSavedText;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        /// <summary>
        /// Declared short, so values above 32767 do not fit; incrementing past that wraps to -32768
        /// in an unchecked context.
        /// </summary>
        public short connectionAttempt;                                 // om anslutningen av något skäl inte fungerar, undersöks hur det ligger till (använder InitialServerConnectionTest)
        public short maxConnectionAttempt;                              // om anslutningen av något skäl inte fungerar, ges maxConnectionAttempt försök
        /// <summary>
        /// Readonly with an initializer, so one generator is created per form instance before the
        /// constructor body runs. The reference can never be replaced, though its internal state
        /// advances on each call. System.Random instance methods are not thread-safe, so it should
        /// be used from one thread at a time.
        /// </summary>
        public readonly System.Random randNum = new System.Random();    // kan användas um program passa på att byta lösenord i settings
        public short licenseType;                                       // om vi har 0 - ingen license, 1 - startlicense, 2 - light licence osv
        private string serverKey;                                       // capture Servername and TCP port from server
        private string serverPipe;                                      // capture Servername and Pipe from server
        private string userDefinedServerKey;
        private string strHistorySqlQuery;                              // används i text/sql-query-loggen
        #endregion

        #region directories
        /// <summary>
        /// A ToolTip field declared among the path strings; like the controls above it stays null
        /// until one is created and assigned.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipListView;
        /// <summary>
        /// mainDirectory alone is public; it and the ten private path strings after it start null,
        /// and System.IO.Path.Combine throws ArgumentNullException if handed one that is still
        /// null.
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
        #endregion

        #region connection variables
        /// <summary>
        /// These three short fields start at 0 until assigned.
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
        /// An int, so it can hold any TCP port from 0 to 65535, which a short (max 32767) could
        /// not.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// Unlike the short timeout and attempt fields beside it, this is an int, so it can reach
        /// 2,147,483,647.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// A CultureInfo reference that is null until assigned; formatting methods that take an
        /// IFormatProvider treat a null provider as the current culture.
        /// </summary>
        private System.Globalization.CultureInfo cultureSql;
        #endregion
        /// <summary>
        /// Readonly without an initializer, so it can be assigned only in a BillCredit constructor
        /// and is null until then. A System.Windows.Forms.Timer raises Tick on the UI thread that
        /// owns the form, so its handlers can touch controls directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;

        #region databas
        /// <summary>
        /// An array of a type nested in BillCredit. The array reference is null until assigned, and
        /// once created its length is fixed, so adding entries means allocating a new array.
        /// </summary>
        private BillCredit.MainDatabaseTables[] mainDatabaseTable;
        #endregion

        #region inställningar
        /// <summary>
        /// Each settings table is an array of a nested type with the same null-until-assigned and
        /// fixed-length rules. user and user2 are separate arrays of different nested types, while
        /// loggedInUser and databaseConnection2 each hold a single value rather than an array.
        /// </summary>
        private BillCredit.DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private BillCredit.Users[] user;
        private BillCredit.Users2[] user2;
        private BillCredit.Users2 loggedInUser;
        private BillCredit.Terms[] term;
        private BillCredit.Units[] unit;
        public BillCredit.Currencies[] currency;
        private BillCredit.Vats[] vat;
        private BillCredit.PriceGroup[] priceGroup;
        private BillCredit.DatabaseConnections[] databaseConnection;
        private BillCredit.DatabaseConnections databaseConnection2;
        private BillCredit.Countries[] country;
        private BillCredit.Backups[] backup;
        private BillCredit.Titles[] title;
        private BillCredit.StandardDiscounts[] standardDiscount;
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private short searchMaxResults;
        /// <summary>
        /// Each minimum number is a long while its increment is an int. Adding an int to a long
        /// promotes the sum to long, so 9,000,000,000 plus 10 stays exactly 9,000,000,010 without
        /// int overflow.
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
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        /// <summary>
        /// Declared short despite its int prefix, so it holds at most 32767.
        /// </summary>
        private short intDecimals;

        /// <summary>
        /// The save-file settings come in parallel sets, with one field per document kind for name,
        /// path, print-date flag and document-date flag, seven kinds in each set. A new kind needs
        /// a field added to every set.
        /// </summary>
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
        /// <summary>
        /// All PDF flags start false and the two password strings start null until assigned.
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
        /// <summary>
        /// Public, so other classes can set it; as an int it starts at 0.
        /// </summary>
        public int customerSearchHistory;
        private string sqlOrderResults;
        private string emailSmptServer;
        /// <summary>
        /// A string, while currentTcpPort is an int, so a numeric port has to be parsed from this
        /// one; System.Net.Mail.SmtpClient.Port takes an int.
        /// </summary>
        private string emailPort;
        private short emailTimeOut;
        private string emailPickupDirectoryLocation;
        private bool emailSpecifiedPickupDirectory;
        private string emailFileName;
        /// <summary>
        /// Both short, starting at 0 until assigned.
        /// </summary>
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;
        private string cultureName;
        /// <summary>
        /// These public fields can be set from outside the class; the int options start at 0 and
        /// the folder strings start null.
        /// </summary>
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;


        /// <summary>
        /// The text-document save settings are public, unlike the private save-file sets above, and
        /// carry one date flag instead of separate print-date and document-date flags.
        /// </summary>
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;
        /// <summary>
        /// Public bool options, all false until assigned.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        #endregion

        #region languages
        /// <summary>
        /// Display strings, all private and null until assigned. Concatenating a null string in C#
        /// yields the other operand unchanged, so an unassigned one shows as nothing rather than
        /// throwing.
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


        #endregion

        #endregion default
        /// <summary>
        /// Public short declared outside the settings regions; it starts at 0.
        /// </summary>
        public short showToolTipListView;
        #endregion

        #region dispose
        // Metod som används av Visual Designer
        private void DisposeComponents()
        {
            // Copies the field into a local first, so the null test and the Dispose call act on
            // the same reference even if the field is reassigned in between. Being private, the
            // method can be called only from code inside BillCredit.
            System.ComponentModel.Container container = components;
            // Skips disposal when components is still null, its declared start value.
            // System.ComponentModel.Container implements IDisposable, so the cast never yields
            // null for a non-null container and Dispose releases every component added to it.
            if (container != null)
                (container as System.IDisposable).Dispose();
        }
        #endregion dispose
    }
}
