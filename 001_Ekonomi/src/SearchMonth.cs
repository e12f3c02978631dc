/*
 * Holds the state of a Windows Forms dialog that lets the user pick months: each month, January to
 * December, has a Yes and a No check box, a matching pair of bool flags and a label, and OK,
 * Cancel and Clear buttons sit alongside them. The class also carries a large set of settings
 * fields covering directories, server and TCP connection values, number series, OCR, saved-file
 * and PDF options, email and localized display strings, all private or public fields with no logic
 * attached here. The only behaviour shown is DisposeComponents, which releases the components
 * container when one has been assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.IO.Compression;
using System.Management;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Net.Mail;
using System.Net.Mime;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.Media;
using System.DirectoryServices;


using BarcodeLib;

using ZXing;
using ZXing.Common;
using ZXing.QrCode;
using ZXing.Datamatrix;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class SearchMonth : Form
    {
        #region Var
        // Declare
        private bool formOpen;
        /// <summary>
        /// January's pair of boxes is public, so other classes can read or change Checked directly,
        /// and can even replace the reference; code that holds an earlier box would then still see
        /// the old control.
        /// </summary>
        public CheckBox checkBoxJanNo;
        public CheckBox checkBoxJanYes;
        /// <summary>
        /// Twelve Yes flags, one per month. As plain fields they do not track any CheckBox.Checked
        /// value on their own and start as false; agreement between a flag and its box holds only
        /// where code assigns both.
        /// </summary>
        private bool boolJanYes;
        private bool boolFebYes;
        private bool boolMarYes;
        private bool boolAprYes;
        private bool boolMayYes;
        private bool boolJunYes;
        private bool boolJulYes;
        private bool boolAugYes;
        private bool boolSepYes;
        private bool boolOctYes;
        private bool boolNovYes;
        private bool boolDecYes;
        /// <summary>
        /// February through December follow as No/Yes pairs, giving 24 public month check boxes in
        /// all, two per month.
        /// </summary>
        public CheckBox checkBoxFebNo;
        public CheckBox checkBoxFebYes;
        public CheckBox checkBoxMarNo;
        public CheckBox checkBoxMarYes;
        public CheckBox checkBoxAprNo;
        public CheckBox checkBoxAprYes;
        public CheckBox checkBoxMayNo;
        public CheckBox checkBoxMayYes;
        public CheckBox checkBoxJunNo;
        public CheckBox checkBoxJunYes;
        public CheckBox checkBoxJulNo;
        public CheckBox checkBoxJulYes;
        public CheckBox checkBoxAugNo;
        public CheckBox checkBoxAugYes;
        public CheckBox checkBoxSepNo;
        public CheckBox checkBoxSepYes;
        public CheckBox checkBoxOctNo;
        public CheckBox checkBoxOctYes;
        public CheckBox checkBoxNovNo;
        public CheckBox checkBoxNovYes;
        public CheckBox checkBoxDecNo;
        public CheckBox checkBoxDecYes;
        /// <summary>
        /// Twelve No flags, one per month, kept apart from the Yes flags, so a month can have both
        /// false, both true or one of each; nothing in the type rules out a month being marked Yes
        /// and No at once.
        /// </summary>
        private bool boolJanNo;
        private bool boolFebNo;
        private bool boolMarNo;
        private bool boolAprNo;
        private bool boolMayNo;
        private bool boolJunNo;
        private bool boolJulNo;
        private bool boolAugNo;
        private bool boolSepNo;
        private bool boolOctNo;
        private bool boolNovNo;
        private bool boolDecNo;
        /// <summary>
        /// One private label per month, twelve in all, reachable only from inside this class.
        /// </summary>
        private Label labelJan;
        private Label labelFeb;
        private Label labelMar;
        private Label labelApr;
        private Label labelMay;
        private Label labelJun;
        private Label labelJul;
        private Label labelAug;
        private Label labelSep;
        private Label labelOct;
        private Label labelNov;
        private Label labelDec;
        /// <summary>
        /// Cancel is private while OK is public, so other classes can reach the OK button but not
        /// Cancel.
        /// </summary>
        private Button buttonCancel;
        public Button buttonOK;
        /// <summary>
        /// Public and false by default; it stays false until some code sets it, so any check on it
        /// before that point sees an unfinished load.
        /// </summary>
        public bool boolLoadFinished;
        public string selectedLanguage;
        /// <summary>
        /// Held as a string rather than a char, so it can hold any separator text, or null until
        /// assigned.
        /// </summary>
        public string strDecimal;
        private bool releaseVersion;
        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// A DateTime field defaults to DateTime.MinValue, not to today, until it is assigned.
        /// </summary>
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// These four doubles default to 0.0; a scale ratio left at zero and used as a multiplier
        /// would shrink any size to 0.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Color is a struct, so these default to Color.Empty rather than to a visible text color
        /// until assigned.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;
        /// <summary>
        /// Both counters are short, so they range from -32768 to 32767.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// readonly lets this reference be set only in a field initializer or a constructor of this
        /// class; after that the same Random object is kept, though each call to it still advances
        /// its internal state.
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
        /// <summary>
        /// Stored as int, but a TCP port is a 16-bit value, so only 0 to 65535 are meaningful here.
        /// </summary>
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// A CultureInfo decides decimal separators and date patterns when passed to formatting or
        /// parsing calls; for example, 1.5 formats as "1,5" under a culture that uses a comma.
        /// </summary>
        private CultureInfo cultureSql;
        private Button buttonClear;
        /// <summary>
        /// Starts as null; DisposeComponents only disposes it once something has assigned a
        /// container.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, and being readonly it can only be
        /// created in an initializer or constructor of this class.
        /// </summary>
        private readonly System.Windows.Forms.Timer timerWait;
        /// <summary>
        /// These arrays stay null until assigned, so reading Length or an element before that
        /// throws NullReferenceException.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        private float floatPixelPerCm;
        private Users[] user;
        private Users2[] user2;
        /// <summary>
        /// A single Users2 value, kept apart from the user2 array, so changing one does not on its
        /// own update the other.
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
        /// Each number series pairs a long starting value with an int step; long reaches about 9.2
        /// × 10^18, while a step above 2,147,483,647 cannot be stored.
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
        /// <summary>
        /// The three OCR sources each have a use flag and a short order value, so their order is
        /// held as numbers rather than by the sequence of the fields.
        /// </summary>
        private bool ocrUse;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        /// <summary>
        /// Both bounds are short, so OCR length limits above 32767 cannot be stored.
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
        private short intDecimals;
        private bool saveFileAuto;
        /// <summary>
        /// Resolution and bit depth are shorts and format is free text, so nothing in the type
        /// restricts them to values an image encoder accepts.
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
        /// Six per-document-kind security flags, all false by default, which sit apart from the
        /// shared passwords and permission flags below.
        /// </summary>
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        /// <summary>
        /// The user and owner passwords are shared by all document kinds rather than held per kind.
        /// </summary>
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
        /// Public int, so other classes can set the history count directly.
        /// </summary>
        public int customerSearchHistory;
        private string sqlOrderResults;
        private string emailSmptServer;
        /// <summary>
        /// The port is kept as text, so a value such as "587" must be parsed before it can go
        /// anywhere an int port is needed.
        /// </summary>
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
        /// <summary>
        /// Strings named strStandard_ hold display text; each stays null until assigned, so
        /// concatenating one early adds nothing, since a null string joins as empty.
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
        /// Public and false by default; it is a separate field from the 24 boxes, so it reflects
        /// their state only when code sets it.
        /// </summary>
        public bool anyCheckBoxChecked;
        public short showToolTipListView;
        #endregion

        #region Dispose
        /// <summary>
        /// Releases the designer container and, through it, every component that was added to it.
        /// </summary>
        private void DisposeComponents()
        {
            // The null check covers the case where no container was ever created, which would
            // otherwise throw on Dispose.
            if (components != null)
                components.Dispose();
        }
        #endregion
    }
}
