/*
 * Holds the state of the Verification form as fields: its child controls, a wait form created with
 * it, listing and connection values, many settings, and text strings. It also releases the
 * component container through DisposeComponents. WaitForm and components are the only fields that
 * shown code sets or reads, along with the five strCommon_Price strings, which have initializers.
 * Every other field starts at its type default (null, false, 0, or an empty struct), so code that
 * reads one must run after it has been assigned. Public fields such as the three combo boxes and
 * the strCommon strings can be read and written by other classes directly.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Management;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Cryptography;
using BarcodeLib;


namespace Ekonomi
{
    public partial class Verification : Form
    {
        /// <summary>
        /// The field initializer builds a Wait instance as part of creating a Verification, before
        /// any constructor body runs. DisposeComponents does not dispose it, because that method
        /// touches only the components container.
        /// </summary>
        private Wait WaitForm = new Wait();

        /// <summary>
        /// A private flag that starts false when the form is created, since no initializer is
        /// given.
        /// </summary>
        private bool formOpen;

        /// <summary>
        /// These four start at their defaults: currentColumn is 0 and currentSortAscending is
        /// false. Because currentColumn is a short, it holds -32768 to 32767, and comparing it with
        /// an int index widens it without loss.
        /// </summary>
        private VerificationType currentVerificationType;
        private string currentVerificationTemplate;
        private short currentColumn;
        private bool currentSortAscending;
        /// <summary>
        /// comboBoxCompany is public while most other controls are private, so other classes can
        /// fill it or read its selection directly. comboBoxCurrency and comboBoxTransaction below
        /// follow the same pattern.
        /// </summary>
        public ComboBox comboBoxCompany;
        private Label labelCompany;
        private ListView listViewVerification;
        private Button buttonGet;
        private Label labelCurrency;
        public ComboBox comboBoxCurrency;
        private Label labelTransaction;
        public ComboBox comboBoxTransaction;
        private Label labelVerificationTemplate;
        private Button buttonCreate;
        private Button buttonClose;
        private CheckBox checkBoxDate;
        private DateTimePicker dateTimePickerFrom;
        private Label labelDate;
        private DateTimePicker dateTimePickerTo;
        private Button buttonClear;
        private Button buttonRemove;
        /// <summary>
        /// columnHeader7 and toolTip use the full System.Windows.Forms path, while the other
        /// headers use the short name. The using directive makes both spellings resolve to the same
        /// types.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ToolTip toolTip;
        private CheckBox checkBoxIncludeNonbound;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;

        /// <summary>
        /// components starts null, which is why DisposeComponents checks it before disposing.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CheckBox checkBoxMerge;

        /// <summary>
        /// A public flag, false until some code sets it.
        /// </summary>
        public bool boolLoadFinished;

        public string selectedLanguage;

        /// <summary>
        /// strDecimal is a public string with no initializer, so it stays null until assigned.
        /// </summary>
        public string strDecimal;

        /// <summary>
        /// releaseVersion has no access modifier, so, like the other unmarked fields in this class,
        /// it is private.
        /// </summary>
        bool releaseVersion;

        private string thisProgramName;
        private string thisProgramVersion;
        /// <summary>
        /// thisProgramVersionDate is a DateTime struct, so until assigned it holds
        /// DateTime.MinValue rather than null.
        /// </summary>
        private DateTime thisProgramVersionDate;

        /// <summary>
        /// The four auto-scale doubles start at 0.0. Any size multiplied by a ratio that is still
        /// zero comes out as 0, so a ratio must be set before such a product is useful.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;

        /// <summary>
        /// Color is a struct, so these three start as Color.Empty, whose IsEmpty is true, and not
        /// as any named color.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        /// <summary>
        /// connectionAttempt and maxConnectionAttempt are both short. In an unchecked context,
        /// incrementing a counter at 32767 wraps it to -32768.
        /// </summary>
        public short connectionAttempt;
        public short maxConnectionAttempt;
        /// <summary>
        /// randNum is readonly and has no initializer here, so only a constructor can assign it.
        /// After construction the reference stays fixed, though the Random object's own state still
        /// changes as numbers are drawn from it.
        /// </summary>
        public readonly Random randNum;

        /// <summary>
        /// licenseType is a public short that starts at 0.
        /// </summary>
        public short licenseType;

        /// <summary>
        /// serverKey and serverPipe are private strings that start null. userDefinedServerKey below
        /// has no modifier and is therefore private as well.
        /// </summary>
        private string serverKey;
        private string serverPipe;

        string userDefinedServerKey;

        /// <summary>
        /// strHistorySqlQuery stores query text as a plain string and starts null.
        /// </summary>
        string strHistorySqlQuery;

        /// <summary>
        /// toolTipListView is a second ToolTip field, separate from the designer-style toolTip
        /// above. It is null until an instance is assigned.
        /// </summary>
        ToolTip toolTipListView;

        /// <summary>
        /// mainDirectory is the only public path among these eleven directory strings. All of them
        /// are null at creation.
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

        /// <summary>
        /// The two attempt limits and timeBetweenSaveLoad are shorts that start at 0.
        /// </summary>
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;

        /// <summary>
        /// The connection settings mix types: currentTcpPort and serverTimeOutTcpIncrement are
        /// ints, while the other timeouts and attempt counts are shorts, capped at 32767.
        /// </summary>
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        /// <summary>
        /// currentUserPassword is an ordinary private string field, null until set.
        /// </summary>
        private string currentUserPassword;
        private short serverTimeOut;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement;

        /// <summary>
        /// The local IP address, machine name and user name are held as strings that start null.
        /// </summary>
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        /// <summary>
        /// cultureSql is a CultureInfo object and is separate from the cultureName string further
        /// down. Both start null.
        /// </summary>
        private CultureInfo cultureSql;
        /// <summary>
        /// The type is written as System.Windows.Forms.Timer because System.Threading and
        /// System.Timers are also imported and each defines a Timer. A bare Timer would therefore
        /// not compile. Being readonly, the field can be assigned only in an initializer or a
        /// constructor.
        /// </summary>
        readonly System.Windows.Forms.Timer timerWait;

        /// <summary>
        /// These arrays of records all start null. For example, on a freshly created form user is
        /// null, so reading user.Length before the array is assigned throws a
        /// NullReferenceException.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        private DocumentSize[] documentSize;
        /// <summary>
        /// floatPixelPerCm is a float that starts at 0.
        /// </summary>
        private float floatPixelPerCm;
        /// <summary>
        /// Ekonomi.Verification.Users spells out the Users type nested in this class by its full
        /// path. user2 and loggedInUser refer to Users2 without qualification.
        /// </summary>
        private Ekonomi.Verification.Users[] user;
        private Users2[] user2;
        /// <summary>
        /// loggedInUser holds a single Users2 value, separate from the user2 array.
        /// </summary>
        private Users2 loggedInUser;
        private Terms[] term;
        private Units[] unit;
        public Currencies[] currency;
        private Vats[] vat;
        private PriceGroup[] priceGroup;
        DatabaseConnections[] databaseConnection;
        /// <summary>
        /// databaseConnection2 holds a single DatabaseConnections value, separate from the
        /// databaseConnection array above. Like the array, it has no access modifier and is
        /// private.
        /// </summary>
        DatabaseConnections databaseConnection2;
        private Countries[] country;
        private Backups[] backup;
        Titles[] title;
        private StandardDiscounts[] standardDiscount;

        /// <summary>
        /// The three message flags are private bools that start false.
        /// </summary>
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        /// <summary>
        /// searchMaxResults is a short, so it cannot hold a value above 32767.
        /// </summary>
        private short searchMaxResults;

        //Settings set in File Settings
        private long minimumOrderNumber;
        /// <summary>
        /// In these number settings the minimums are long while the increaments are int. For
        /// example, a minimum above int.MaxValue (2147483647) fits here, but a step that large does
        /// not.
        /// </summary>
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

        /// <summary>
        /// A flag and two file-name strings, plus currentPasswordSecurity as a short that starts at
        /// 0.
        /// </summary>
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private short currentPasswordSecurity;

        /// <summary>
        /// Bill and credit bill numbering uses the same split: a long minimum and an int
        /// increament.
        /// </summary>
        private long minimumBillNumber;
        private int increamentBillNumber;
        private long minimumCreditBillNumber;
        private int increamentCreditBillNumber;

        /// <summary>
        /// The OCR flags each pair with a short order value. The minimum and maximum lengths are
        /// also shorts, and fillOcrNumber is a string that starts null.
        /// </summary>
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

        /// <summary>
        /// Reminder limits are shorts. maxOneBillRemind and boolRebillRees start false.
        /// </summary>
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;

        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;

        /// <summary>
        /// intDecimals is declared as a short, despite the prefix in its name.
        /// </summary>
        private short intDecimals;

        /// <summary>
        /// File-saving options: resolution and bit depth as shorts, the format as a string, and two
        /// flags.
        /// </summary>
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;

        /// <summary>
        /// Each of the seven document kinds gets a file name, a path, a print-date flag and a
        /// document-date flag. All of them start null or false.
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

        /// <summary>
        /// Four PDF metadata strings, null until assigned.
        /// </summary>
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;

        /// <summary>
        /// Per-kind PDF security flags. Unlike the file-name groups above, there is no entry for
        /// Offer.
        /// </summary>
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;

        /// <summary>
        /// Two PDF password strings and a set of permit flags, all private and all starting null or
        /// false.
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

        /// <summary>
        /// A private bool that starts false.
        /// </summary>
        private bool boolOptimizePerformance;

        /// <summary>
        /// maxDropDown is a short that starts at 0.
        /// </summary>
        private short maxDropDown;

        private bool fillCustomerComboBoxes;

        /// <summary>
        /// These insert flags come in pairs, each with an Ask variant, for the agreement and cancel
        /// documents.
        /// </summary>
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;

        /// <summary>
        /// Two advanced-search flags, both false at creation.
        /// </summary>
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;

        /// <summary>
        /// intUnmarkNewDays is a short day count that sits beside the boolUnmarkNewDays flag.
        /// </summary>
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;

        /// <summary>
        /// customerSearchHistory is public and an int. sqlOrderResults is a private string that
        /// starts null.
        /// </summary>
        private bool boolIncludeAllSubstrings;
        public int customerSearchHistory;
        private string sqlOrderResults;

        /// <summary>
        /// Email settings: the port is kept as a string, while the timeout, wait and max values are
        /// shorts.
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
        /// <summary>
        /// The email username and password are private strings that start null. emailSsl starts
        /// false.
        /// </summary>
        private string emailUsername;
        private string emailPassword;
        private bool emailSsl;

        /// <summary>
        /// cultureName is a plain string, separate from the cultureSql CultureInfo object.
        /// </summary>
        private string cultureName;

        /// <summary>
        /// encodingCodePage is a public int that starts at 0.
        /// </summary>
        public int encodingCodePage;

        /// <summary>
        /// Public int options and folder strings for notes and customer files.
        /// </summary>
        public int intUpdateCurrentListMax;
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;

        /// <summary>
        /// Public name, path and date settings for text documents.
        /// </summary>
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        /// <summary>
        /// Four public customer input flags, all false at creation.
        /// </summary>
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;

        //Standard
        string strStandard_CustomerName;
        /// <summary>
        /// The strStandard strings have no modifier, so they are private. In contrast, the
        /// strCommon strings below are public.
        /// </summary>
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

        /// <summary>
        /// Further private strStandard strings with no initializer, null until assigned.
        /// </summary>
        string strStandard_Files;
        string strStandard_TextDocument;
        string strStandard_PrintedFile;
        string strStandard_StoredFileDatabase;
        string strStandard_StoredFileDirectory;
        string strStandard_CreatedFiles;

        /// <summary>
        /// strStandard_None closes the private string group.
        /// </summary>
        string strStandard_None;

        //Strings from standarddatabase but used in program
        public short showToolTipListView;
        /// <summary>
        /// These public strCommon strings start null, except the five price labels below that have
        /// initializers. The public short showToolTipListView comes just before this group.
        /// </summary>
        public string strCommon_Name;
        public string strCommon_Number;
        public string strCommon_OrderNumber;
        public string strCommon_ProductNumber;
        public string strCommon_ProductName;
        public string strCommon_BillNumber;
        public string strCommon_Date;
        public string strCommon_Reference;
        public string strCommon_Amount;
        public string strCommon_Currency;
        public string strCommon_ToAccount;
        public string strCommon_Payments;
        public string strCommon_Text;
        public string strCommon_PeriodStart;
        public string strCommon_PeriodEnd;
        public string strCommon_From;
        public string strCommon_To;
        public string strCommon_Subject;
        public string strCommon_LabelTemplate;
        public string strCommon_TextDocumentTemplate;
        public string strCommon_AccountingYear;
        public string strCommon_VerificationTemplate;
        public string strCommon_AccountingAccount;
        public string strCommon_Supplier;
        public string strCommon_SearchTemplate;
        public string strCommon_CustomerTransaction;
        public string strCommon_CustomerGroup;
        public string strCommon_Campaign;
        public string strCommon_OCRfile;
        public string strCommon_NextBillDate;
        public string strCommon_StartDateAgreement;
        public string strCommon_AgreementLength;
        public string strCommon_BillIntervall;
        public string strCommon_CancelTime;
        public string strCommon_Description;
        public string strCommon_Other;
        public string strCommon_AgreementReference;
        public string strCommon_Discount;
        public string strCommon_Price;
        public string strCommon_Terminated;
        public string strCommon_Canceled;
        public string strCommon_CanceledDate;
        public string strCommon_BillDate;
        public string strCommon_Billed;
        public string strCommon_DueDate;
        public string strCommon_Paid;
        public string strCommon_PayDate;
        public string strCommon_Collect;
        public string strCommon_LastBill;
        public string strCommon_Comment;
        public string strCommon_Address1;
        public string strCommon_Address2;
        public string strCommon_ZipCode;
        public string strCommon_City;
        public string strCommon_Country;
        public string strCommon_Phone;
        public string strCommon_Fax;
        public string strCommon_Web;
        public string strCommon_Email;
        public string strCommon_PriceGroup;
        public string strCommon_Interest;
        public string strCommon_BillSameAddress;
        public string strCommon_BillName;
        public string strCommon_BillAddress1;
        public string strCommon_BillAddress2;
        public string strCommon_BillZipCode;
        public string strCommon_BillCity;
        public string strCommon_BillCountry;
        public string strCommon_BillScheme;
        public string strCommon_Inactivated;
        public string strCommon_Ignore;
        public string strCommon_PaymentDate;
        public string strCommon_FromAccount;
        public string strCommon_Finalised;
        public string strCommon_Renew;
        public string strCommon_UpdatePrice;
        public string strCommon_Title;
        public string strCommon_Unit;
        /// <summary>
        /// strCommon_Price1 to strCommon_Price5 are the only strCommon fields with initializers.
        /// They hold literal text from construction onward, while the rest stay null until
        /// assigned.
        /// </summary>
        public string strCommon_Price1 = "Pris 1";
        public string strCommon_Price2 = "Pris 2";
        public string strCommon_Price3 = "Pris 3";
        public string strCommon_Price4 = "Pris 4";
        public string strCommon_Price5 = "Pris 5";
        public string strCommon_Length;
        public string strCommon_BillFee;
        public string strCommon_Jan;
        public string strCommon_Feb;
        public string strCommon_Mar;
        public string strCommon_Apr;
        public string strCommon_May;
        public string strCommon_Jun;
        public string strCommon_Jul;
        public string strCommon_Aug;
        public string strCommon_Sep;
        public string strCommon_Oct;
        public string strCommon_Nov;
        public string strCommon_Dec;
        public string strCommon_IgnoreBillRemind;
        public string strCommon_IgnorePrint;
        public string strCommon_IgnorePrintFile;
        public string strCommon_FinalisedDate;
        public string strCommon_FollowUp;
        public string strCommon_FollowUpDate;
        public string strCommon_DaysBeforeBill;
        public string strCommon_KeepBilling;
        public string strCommon_Name1;
        public string strCommon_Name2;
        public string strCommon_Address;
        public string strCommon_DoNotAccount;
        public string strCommon_Imported;
        public string strCommon_FreeText;
        public string strCommon_Company;
        public string strCommon_BillTotalAmount;
        public string strCommon_BillVat;
        public string strCommon_Post;
        public string strCommon_EachPrice;
        public string strCommon_TotalPrice;
        public string strCommon_ExclDiscount;
        public string strCommon_InclDiscount;
        public string strCommon_Vat;
        public string strCommon_PostBillPeriod;
        public string strCommon_RoundAmount;
        public string strCommon_AgreementPeriod;
        public string strCommon_StartDate;
        public string strCommon_EndDate;
        public string strCommon_Period;
        public string strCommon_CurrentAgreement;
        public string strCommon_ExclVat;
        public string strCommon_InclVat;
        public string strCommon_DiscountAmount;
        public string strCommon_Page;
        public string strCommon_TotalAmountVat;
        public string strCommon_PaidAmount;
        public string strCommon_RemindTotal;
        public string strCommon_DueAmount;
        public string strCommon_RemindFee;
        public string strCommon_VatTotal;
        public string strCommon_DaysDue;
        public string strCommon_PrintDate;
        public string strCommon_VerificationNumber;
        public string strCommon_VerificationText;
        public string strCommon_VerificationDate;
        public string strCommon_Row;
        public string strCommon_CreditedAmount;
        public string strCommon_DocumentTitle;
        public string strCommon_DocumentText;
        public string strCommon_TermDays;
        public string strCommon_TotalDiscount;
        public string strCommon_BankAccount;
        public string strCommon_DeliveryDate;
        public string strCommon_DeliveryMethod;
        public string strCommon_VatNumber;
        public string strCommon_PaymentTerm;
        public string strCommon_DeliveryTerm;
        public string strCommon_OrderDate;
        public string strCommon_Document;
        public string strCommon_Customer;
        public string strCommon_DocumentPost;
        public string strCommon_Verification;
        public string strCommon_Abbreviation;
        public string strCommon_ReferenceTitle;
        public string strCommon_Domicile;
        public string strCommon_Days;
        public string strCommon_Debit;
        public string strCommon_Credit;
        public string strCommon_DetectedExpense;
        /// <summary>
        /// The last strCommon field, public and null at creation like most of this group.
        /// </summary>
        public string strCommon_FearedExpense;
        
        /// <summary>
        /// Releases the components container, if one has been assigned. It does not touch WaitForm,
        /// the timers or any other field.
        /// </summary>
        private void DisposeComponents()
        {
            // components starts null, and calling Dispose on a null reference would throw a
            // NullReferenceException, so the call is made only when a container exists.
            if (components != null)
            {
                // The container's Dispose call releases the container and whatever it holds,
                // following the IContainer contract.
                components.Dispose();
            }
        }
    }
}
