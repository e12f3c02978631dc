/*
 * Declares the state of a Windows Forms form: combo boxes for company, currency, transaction,
 * account, side and transaction type, a posts list view with amount, debit and credit columns,
 * add, remove and close buttons, a text box and two tool tips. Next to the controls sit many plain
 * fields: directory paths, server and connection settings, lookup arrays, numbering and OCR rules,
 * file, PDF and email options, and two groups of word strings. Nothing here assigns these fields,
 * so each starts at its C# default (false, zero, null or the default struct value) until other
 * code sets it. The only method, DisposeComponents, releases the components container and nothing
 * else.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Linq;
using BarcodeLib;
namespace Ekonomi
{
    public partial class VerificationTemplate : System.Windows.Forms.Form
    {
		private bool formOpen;
		/// <summary>
		/// Null until assigned, so calling a string method on it before then throws a
		/// NullReferenceException.
		/// </summary>
		private string currentVerificationTemplate;
		/// <summary>
		/// Public, so code outside the class can replace the array or change its elements; an
		/// array's length is fixed once created, so growing it means allocating a new one.
		/// </summary>
		public string[] transaction;
		/// <summary>
		/// Private arrays declared beside transaction; like it, they are null until assigned and
		/// fixed in length once created.
		/// </summary>
		private string[] transactionType;
		private string[] transactionSide;
		private bool boolChangeText;
		/// <summary>
		/// A short holds -32768 to 32767; an int result must be cast to store here, and in an
		/// unchecked context a value such as 40000 wraps to -25536.
		/// </summary>
		private short currentColumn;
		private bool currentSortAscending;
		/// <summary>
		/// Public, like comboBoxCurrency and comboBoxTransaction, so other classes can read or
		/// change these combo boxes directly, while the remaining controls stay private.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxCompany;
		public System.Windows.Forms.ComboBox comboBoxCurrency;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.Label labelCurrency;
		public System.Windows.Forms.ComboBox comboBoxTransaction;
		private System.Windows.Forms.Label labelTransaction;
		private System.Windows.Forms.GroupBox groupBoxVerificationTemplate;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Label labelAccount;
		private System.Windows.Forms.Label labelSide;
		private System.Windows.Forms.Label labelTransactionType;
		/// <summary>
		/// Its three column headers are the fields below; the order of the columns on screen
		/// depends on the order they are added to the list view, not on the order these fields are
		/// declared in.
		/// </summary>
		private System.Windows.Forms.ListView listViewPosts;
		private System.Windows.Forms.ColumnHeader columnHeaderAmount;
		private System.Windows.Forms.ColumnHeader columnHeaderDebit;
		private System.Windows.Forms.ColumnHeader columnHeaderCredit;
		private System.Windows.Forms.ComboBox comboBoxAccount;
		private System.Windows.Forms.ComboBox comboBoxSide;
		private System.Windows.Forms.ComboBox comboBoxTransactionType;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.Label labelText;
		/// <summary>
		/// One of two ToolTip fields; toolTipListView is a separate instance, so each keeps its own
		/// texts and delays.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		/// <summary>
		/// The container released by DisposeComponents; disposing it disposes the components added
		/// to it, not ones that are only held in fields of this class.
		/// </summary>
		private System.ComponentModel.IContainer components;
		public bool boolLoadFinished;
		public string selectedLanguage;
		public string strDecimal;
		private bool releaseVersion;
		private string thisProgramName;
		private string thisProgramVersion;
		/// <summary>
		/// DateTime is a struct, so until assigned this holds DateTime.MinValue rather than null.
		/// </summary>
		private DateTime thisProgramVersionDate;
		/// <summary>
		/// These four are doubles; turning a result into the int sizes that Windows Forms controls
		/// take needs a cast or rounding, and a cast truncates, so (int)253.75 gives 253.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;
		/// <summary>
		/// Color is a struct, so each of these three is Color.Empty until assigned.
		/// </summary>
		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;
		/// <summary>
		/// Both counters are shorts, so neither can pass 32767.
		/// </summary>
		public short connectionAttempt;
		public short maxConnectionAttempt;
		/// <summary>
		/// Readonly, so only an initializer or a constructor can assign it; the reference then
		/// stays fixed, although the Random object itself still changes state on each call.
		/// </summary>
		public readonly Random randNum;
		public short licenseType;
		private string serverKey;
		private string serverPipe;//Pipe name for communication with the EkonomiTCPHost
		private string userDefinedServerKey;//ServerKey to use the EkonomiTcpHost without password from this program (userdefined/inputted ServerKey)
		//Defining strings for work sent to server
		private string strHistorySqlQuery;
		private System.Windows.Forms.ToolTip toolTipListView;
		//*********************************************************************
		//General settings
		public string mainDirectory;
		/// <summary>
		/// Each directory is its own string, and none is built from mainDirectory here, so changing
		/// mainDirectory alone leaves the others unchanged.
		/// </summary>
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
		private short maxLoadAttempts;//if loading fails, how many times will the loading attempt to be repeated.
		private short maxSaveAttempts;//if saving fails, how many times will the saving attempt to be repeated.
		/// <summary>
		/// As a short this caps the pause at 32767 milliseconds, about 32.8 seconds.
		/// </summary>
		private short timeBetweenSaveLoad;//how many milliseconds between each attempt at loading and saving.
		//Specific user settings
		private bool boolLocalServer;
		private string currentServer;
		private string currentConnectionName;
		private string currentUserName;
		private string currentUserPassword;
		/// <summary>
		/// A short, so this timeout cannot exceed 32767.
		/// </summary>
		private short serverTimeOut;
		private bool boolTcpClient;
		private string currentTcpIPAdress;
		/// <summary>
		/// TCP ports run from 0 to 65535, beyond a short's 32767, so this port field is an int.
		/// </summary>
		private int currentTcpPort;
		private short serverTimeOutTcp;//Standard timeout for receiving data from the EkonomiTcpHost
		private short serverAttemptsTcp;//How many times the server will attempt to connect if the step above fails
		/// <summary>
		/// Adding this int to the short serverTimeOutTcp gives an int, which must be cast back to
		/// store it in the short; for example 30000 + 5000 = 35000 would not fit.
		/// </summary>
		private int serverTimeOutTcpIncrement;//How long the serverTimeOut will be increased if the serverTimeOut fails, (in milliseconds)
		private string localIpAddress;
		private string localMachineName;
		private string localUserName;
		//SQL connection
		private CultureInfo cultureSql;
		//*********************************************************************
		//Useful timers
		private readonly System.Windows.Forms.Timer timerWait;
		//Further Information
        private MainDatabaseTables[] mainDatabaseTable;
		//Document sizes
		private DocumentSize[] documentSize;
		/// <summary>
		/// One inch is 2.54 cm, so at 96 pixels per inch this would be 96 / 2.54, about 37.8, and a
		/// 21 cm width would span about 794 pixels.
		/// </summary>
		private float floatPixelPerCm;//Number of pixels for a cm in a scale 100% print
		//Users
		private Users[] user;
		/// <summary>
		/// Arrays here start null, so reading Length or an element before one is assigned throws a
		/// NullReferenceException.
		/// </summary>
		private Users2[] user2;
		/// <summary>
		/// A single Users2 value held apart from the user2 array.
		/// </summary>
		private Users2 loggedInUser;
		//Term of payment
		private Terms[] term;
		//Unit
		private Units[] unit;
		//Currency
		public Currencies[] currency;
		//Vat
		private Vats[] vat;
		//Price groups
		private PriceGroup[] priceGroup;
		//Database connections
		private DatabaseConnections[] databaseConnection;
		/// <summary>
		/// A single DatabaseConnections value held apart from the databaseConnection array above.
		/// </summary>
		private DatabaseConnections databaseConnection2;
		//Country
		private Countries[] country;
		//Database backups
		private Backups[] backup;
		//Person titles
		private Titles[] title;
		//Standard discounts
		private StandardDiscounts[] standardDiscount;//Common discounts for a customer on a product or service.
		#region Variables from Settings.cs
		//Ask before saving
		bool boolMessageValidate;
		//Ask before deleting
		bool boolMessageDelete;
		//Ask for ekonomiForm_HelpRequested
		bool boolMessageHelp;
		//Customer search variables
        short searchMaxResults;//How many search results will be shown, most recent will be shown first.
		//*************************************************************************
		//Document Number variables
		long minimumOrderNumber;
		bool separateOrderNumber;
		/// <summary>
		/// Each minimum number is a long and each increment an int; long plus int gives a long, so
		/// 9000000000 + 1 still fits even though it is far beyond int's 2147483647.
		/// </summary>
		int increamentOrderNumber;
		long minimumTicketNumber;
		int increamentTicketNumber;
		long minimumAgreementNumber;
		int increamentAgreementNumber;
		long minimumCustomerNumber;
		int increamentCustomerNumber;
		bool generateCustomerNumber;//Not user defined
		long minimumFeeNumber;
		int increamentFeeNumber;
		//File Settings
		bool useAdvancedFileSettings;
		string fileNameFileSettings;
		string fileNameFileUsers;
		//*************************************************************************
		//Password settings
		short currentPasswordSecurity;
		//*************************************************************************
		//Bill, BillRemind & CreditBill, and OCR file variables
		long minimumBillNumber;
		/// <summary>
		/// Bill and credit bill numbers follow the same long minimum and int increment pairing as
		/// the order numbers.
		/// </summary>
		int increamentBillNumber;
		long minimumCreditBillNumber;
		int increamentCreditBillNumber;
		/// <summary>
		/// Each of the three OCR parts has its own use flag and its own order short; the order
		/// values are plain shorts, so any value from -32768 to 32767 can be stored in them.
		/// </summary>
		bool ocrUse;//Use Ocr file on customer number, Bill number and/or Organization number.
		bool ocrCustomerNumber;
		bool ocrBillNumber;
		bool ocrOrganisationNumber;
		short ocrCustomerNumberOrder;
		short ocrBillNumberOrder;
		short ocrOrganisationNumberOrder;
		/// <summary>
		/// The two length limits are separate shorts, and the declarations do not keep the minimum
		/// at or below the maximum, so code that sets them has to keep that pair consistent.
		/// </summary>
		short maximumOcrNumber;//How many characters can be used in OCR-number to be able to create Ocr String
		short minimumOcrNumber;//Minimum number of characters in OCR-number to be able to create Ocr String (not counting zeros)
		string fillOcrNumber;
		short maxBillRemind;
		short feeBillRemind;
		bool maxOneBillRemind;
		bool boolRebillRees;
		bool boolUpdateFeeDescription;
		string strUpdateFeeDescription;
		/// <summary>
		/// A short count of decimals; assigning it to an int needs no cast, but storing an int in
		/// it does.
		/// </summary>
		short intDecimals;
		//Saving Files
		bool saveFileAuto;
		/// <summary>
		/// Resolution and bit depth are shorts, and the format is a free string rather than an
		/// enum, so any text can be stored in it.
		/// </summary>
		short saveFileResolution;
		short saveFileBit;
		string saveFileFormat;
		bool saveFileTransparent;
		/// <summary>
		/// Seven document kinds (bill, bill remind, credit bill, customer, agreement and cancel
		/// documents, and offer) each get one field in each of four groups: file name, path,
		/// print-date flag and document-date flag; a new kind needs a field in all four groups.
		/// </summary>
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
		//Pdf Settings
		string pdfTitle;
		string pdfAuthor;
		string pdfSubject;
		string pdfKeywords;
		/// <summary>
		/// Six document kinds get a PDF security flag; unlike the save-file groups above, there is
		/// no offer entry.
		/// </summary>
		bool pdfSecurityBill;
		bool pdfSecurityBillRemind;
		bool pdfSecurityCreditBill;
		bool pdfSecurityDocumentAgreement;
		bool pdfSecurityDocumentCustomer;
		bool pdfSecurityDocumentCancel;
		string pdfUserPassword;
		string pdfOwnerPassword;
		/// <summary>
		/// The flag for 40-bit encryption and the eight permission flags that follow are separate
		/// bools, each false until assigned.
		/// </summary>
		bool pdfEncrypted40Bit;
		bool pdfPermitAccessibilityExtractContent;
		bool pdfPermitAnnotations;
		bool pdfPermitAssembleDocument;
		bool pdfPermitExtractContent;
		bool pdfPermitFormsFill;
		bool pdfPermitFullQualityPrint;
		bool pdfPermitModifyDocument;
		bool pdfPermitPrint;
		//Misc
		bool boolOptimizePerformance;
		/// <summary>
		/// A short, so the largest value it can hold is 32767.
		/// </summary>
		short maxDropDown;
		bool fillCustomerComboBoxes;
		//Agreement
		bool boolInsertDocumentAgreement;
		/// <summary>
		/// Agreement and cancel documents each have an insert flag paired with an ask flag, and the
		/// two can be set independently.
		/// </summary>
		bool boolInsertDocumentAgreementAsk;
		bool boolInsertDocumentCancel;
		bool boolInsertDocumentCancelAsk;
		//File
		bool boolAdvancedSearchAuto;
		bool boolAdvancedSearchOpen;
		bool boolUnmarkNewAuto;
		bool boolUnmarkNewDays;
		/// <summary>
		/// The day count is a short kept beside the boolUnmarkNewDays flag, so it holds a value
		/// even while that flag is false.
		/// </summary>
		short intUnmarkNewDays;
		bool boolIncludeAllSubstrings;
		//Show
		public int customerSearchHistory;//Which search result to show (0 = one result, 1 = two results etc,.)
		string sqlOrderResults;
		//Email
		string emailSmptServer;
		/// <summary>
		/// The port is stored as a string, so it has to be parsed, for example int.Parse("587"),
		/// before it can be used as a number.
		/// </summary>
		string emailPort;
		short emailTimeOut;
		string emailPickupDirectoryLocation;
		bool emailSpecifiedPickupDirectory;
		string emailFileName;
		/// <summary>
		/// Both are shorts, so neither the wait nor the maximum can exceed 32767.
		/// </summary>
		short emailWait;
		short emailMax;
		bool emailPreventSleepMode;
		string emailUsername;
		string emailPassword;
		bool emailSsl;
		//Program culture name (for printing and aranging the program contents)
		string cultureName;
		/// <summary>
		/// A code page number such as 65001 is beyond a short's 32767, so this is an int.
		/// </summary>
		public int encodingCodePage;
		public int intUpdateCurrentListMax;
		//Notes
		public int noteFileOption;
		/// <summary>
		/// An int option with a folder string beside it; customerFileOption and customerFileFolder
		/// below follow the same pattern.
		/// </summary>
		public string noteFileFolder;
		//Customer outgoing files
		public int customerFileOption;
		public string customerFileFolder;
		//Saving Files
		public string saveFileNameTextDocument;
		public string saveFilePathTextDocument;
		/// <summary>
		/// Text documents have a single date flag, where each of the seven kinds above has a
		/// print-date flag and a document-date flag.
		/// </summary>
		public bool saveFileDateTextDocument;
		//Customer
		public bool customerAddCities;//Add new city to cities list
		/// <summary>
		/// A separate flag from customerAddCities, so as declared both, either or neither can be
		/// true.
		/// </summary>
		public bool customerAddCitiesCapital;//Add new city to cities list with capital first letter.
		public bool customerSuggestCity;//Suggest from cities list
		public bool customerSuggestCountry;//Suggest from countries list
		#endregion
		#region Standard words Singular and plural
		/// <summary>
		/// These standard words are private, unlike the public strCommon_ fields further down, and
		/// each is null until assigned.
		/// </summary>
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
		string strStandard_Email;//1 Email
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
		#region Start of other variables
        /// <summary>
        /// Public and a short, so other classes can set it to any value from -32768 to 32767.
        /// </summary>
        public short showToolTipListView;
        #endregion
		#region Variables from GetSetUpSave.cs
		#region CommonWords
		/// <summary>
		/// Public strings, so code outside the class can read or replace each word; each is null
		/// until assigned.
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
		//From table.(File, Agreement, Reminder, Fee, Import, NewSale)
		public string strCommon_CustomerTransaction;
		public string strCommon_CustomerGroup;
		public string strCommon_Campaign;
		//Not Letter Common words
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
		public string strCommon_Price1;
		public string strCommon_Price2;
		public string strCommon_Price3;
		public string strCommon_Price4;
		public string strCommon_Price5;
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
		/// <summary>
		/// Debit and credit are separate strings, matching the separate debit and credit columns of
		/// the posts list view.
		/// </summary>
		public string strCommon_Debit;
		public string strCommon_Credit;
		public string strCommon_DetectedExpense;
		public string strCommon_FearedExpense;
		#endregion
		#endregion
		#region Dispose
		/// <summary>
		/// Copies components into a local once so the null check and the Dispose call use the same
		/// reference; if no container was ever created, it returns without doing anything. It does
		/// not set components back to null, so a second call passes the check again and calls
		/// Dispose on the same container a second time.
		/// </summary>
		private void DisposeComponents()
		{
			//Clean up any resources being used.
			System.ComponentModel.IContainer container = components;
			if (container != null)
			{
				// Disposes each component that was added to the container; controls and other
				// objects held only in fields of this class are not released here.
				container.Dispose();
			}
		}
		#endregion
	}
}
