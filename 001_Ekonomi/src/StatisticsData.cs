/*
 * Holds the state of a Windows Forms statistics window as one part of a partial class. Its members
 * are designer controls for a period between two month calendars, filter check boxes in Yes/No
 * pairs, list views for collections and profiles, and many connection, numbering, file, PDF,
 * e-mail and strStandard_ text settings. The only behavior here is DisposeComponents, which
 * releases the designer container. The DataCollection and Profile arrays share selection state
 * with the currentCollection and currentProfile indexes; currentProfile starts at -1 and
 * currentCollection starts at zero.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Net.Mail;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using BarcodeLib;

namespace Ekonomi
{
	public partial class StatisticsData : Form
	{
		/// <summary>
		/// Public and false for each new instance of the form, so outside code reading it sees
		/// false until the class assigns it.
		/// </summary>
		public bool boolLoadFinished = false;

		public string selectedLanguage = "";

		/// <summary>
		/// Defaults to a period. As a public string it can be replaced from outside the form, and
		/// it may hold more than one character.
		/// </summary>
		public string strDecimal = ".";

		private bool releaseVersion = true;

		private string thisProgramName;

		private string thisProgramVersion;

		private DateTime thisProgramVersionDate;

		/// <summary>
		/// Public, unlike most controls in this class, so other code can read or set the start of
		/// the period directly; monthCalendarTo below is public for the same reason.
		/// </summary>
		public MonthCalendar monthCalendarFrom;

		/// <summary>
		/// The X and Y ratios have no initializer, so they are 0.0 until assigned. The two extra
		/// offsets below are set to 0.0 explicitly.
		/// </summary>
		public double autoScaleRatioX;

		public double autoScaleRatioY;

		public double autoScaleExtraX = 0.0;

		public double autoScaleExtraY = 0.0;

		private GroupBox groupBoxPeriod;

		private CheckBox checkBoxStrictPeriod;

		public MonthCalendar monthCalendarTo;

		private Label labelFrom;

		private Label labelChart;

		public ComboBox comboBoxChart;

		private ComboBox comboBoxPeriod;

		private NumericUpDown numericUpDownPeriod;

		private Label labelPeriod;

		/// <summary>
		/// The designer component container released by DisposeComponents; it stays null unless
		/// something assigns it.
		/// </summary>
		private IContainer components;

		private GroupBox groupBoxCriteria1;

		private Label labelType;

		/// <summary>
		/// These public colors have no initializer, so each is default(Color), which equals
		/// Color.Empty, until assigned.
		/// </summary>
		public Color colorSavedText;

		public Color colorChangedText;

		public Color colorInvalidText;

		private ComboBox comboBoxType;

		public CheckBox checkBoxAccountedNo;

		public CheckBox checkBoxAccountedYes;

		private Label labelAccounted;

		public CheckBox checkBoxCollectNo;

		public CheckBox checkBoxCollectYes;

		private Label labelCollect;

		public CheckBox checkBoxLastBillNo;

		public CheckBox checkBoxLastBillYes;

		private Label labelLastBill;

		public CheckBox checkBoxPaidNo;

		public CheckBox checkBoxPaidYes;

		private Label labelPaid;

		public CheckBox checkBoxBilledNo;

		public CheckBox checkBoxBilledYes;

		private Label labelBilled;

		public CheckBox checkBoxTerminatedNo;

		public CheckBox checkBoxTerminatedYes;

		private Label labelTerminated;

		public CheckBox checkBoxBillReferenceNo;

		public CheckBox checkBoxBillReferenceYes;

		private Label labelBillReference;

		public CheckBox checkBoxVerifiedNo;

		public CheckBox checkBoxVerifiedYes;

		private Label labelVerified;

		private Label labelCurrency;

		public ComboBox comboBoxCurrency;

		private Label labelData;

		private ComboBox comboBoxData;

		private Label labelText;

		private TextBox textBoxText;

		private GroupBox groupBoxCollection;

		private ListView listViewCollection;

		private ColumnHeader columnHeader1;

		private ColumnHeader columnHeader2;

		private ColumnHeader columnHeader3;

		private ColumnHeader columnHeader4;

		private ColumnHeader columnHeader5;

		private ColumnHeader columnHeader6;

		private ColumnHeader columnHeader7;

		private ColumnHeader columnHeader8;

		private ColumnHeader columnHeader9;

		private ColumnHeader columnHeader10;

		private ColumnHeader columnHeader11;

		private ColumnHeader columnHeader12;

		private GroupBox groupBoxCriteria2;

		private Label labelNumber;

		private TextBox textBoxNumber;

		private Button buttonAdd;

		/// <summary>
		/// Fourteen entries kept in this fixed order, so any lookup by position depends on the
		/// order staying unchanged. The first twelve come in pairs that differ only in the first
		/// character, followed by two single entries.
		/// </summary>
		private string[] strPeriod = new string[]
		{
			"äåååü",
			"êåååü",
			"äååü",
			"êååü",
			"äåü",
			"êåü",
			"äåC",
			"êåC",
			"äåû",
			"êåû",
			"äåK",
			"êåK",
			"irit",
			"rotill"
		};

		/// <summary>
		/// Eight entries in fixed order; adding or removing one shifts the position of every entry
		/// after it.
		/// </summary>
		private string[] transaction = new string[]
		{
			"fodran",
			"faktura",
			"kreditfodran",
			"kreditering",
			"inbetalning",
			"påminnelse",
			"pfavgift",
			"kvittofavgift"
		};

		/// <summary>
		/// Nineteen entries with positions 0 to 18. Positions 3 and 9 hold identical text, so a
		/// search by value such as Array.IndexOf returns 3 for both; code that needs slot 9 must
		/// use the index.
		/// </summary>
		private string[] dataType = new string[]
		{
			"kundnummer",
			"ordernummer",
			"avtalsnummer",
			"fodringsnummer",
			"orgnummer",
			"fodrade belopp",
			"faktiska belopp",
			"faktiskt kreditbelopp",
			"skapade fodringar",
			"fodringsnummer",
			"kreditfodringsnummer",
			"allmnnkundnr",
			"automatisktgenereratkundnr",
			"manueltangettkundnr",
			"ofakturerbartordernr",
			"fakturerbartordernr",
			"avtalsnr",
			"supportavtalnr",
			"ofakturerbartavtalsnr"
		};

		/// <summary>
		/// Public array with no initializer, so it is null until assigned and must be checked or
		/// created before use.
		/// </summary>
		public StatisticsTableView[] StatisticsTableViewForm;

		/// <summary>
		/// Array of the nested DataCollection type. It is null until assigned; currentCollection
		/// indexes into it.
		/// </summary>
		private StatisticsData.DataCollection[] dataCollection;

		/// <summary>
		/// Array of the nested Profile type. It is null until assigned; currentProfile indexes into
		/// it.
		/// </summary>
		private StatisticsData.Profile[] profile;

		/// <summary>
		/// Starts at -1, below every valid array index, so profile[currentProfile] would throw
		/// IndexOutOfRangeException until it is set. currentCollection instead defaults to 0, the
		/// first slot.
		/// </summary>
		private int currentProfile = -1;

		private int currentCollection;

		private ColumnHeader columnHeader13;

		/// <summary>
		/// False for each new form until assigned.
		/// </summary>
		private bool formOpen;

		/// <summary>
		/// Each of these short fields has no initializer and starts at 0 until assigned, the same
		/// value as the first position in any array.
		/// </summary>
		private short intColumnType;

		private short intColumnChart;

		private short intColumnCurrency;

		private short intColumnData;

		private short intColumnText;

		private short intColumnNumber;

		private short intColumnAccounted;

		private short intColumnCollect;

		private short intColumnLastBill;

		private short intColumnPaid;

		private short intColumnBilled;

		private short intColumnTerminated;

		private short intColumnBillReference;

		private ColumnHeader columnHeader14;

		private GroupBox groupBoxProfile;

		private Button buttonProfileDelete;

		private Button buttonProfileNew;

		private TextBox textBoxProfileName;

		private Label labelProfileName;

		private ListView listViewProfile;

		private ColumnHeader columnHeader15;

		private Button buttonCollectionDelete;

		private Button buttonCollectionNew;

		private Button buttonCollectData;

		private Button button1;

		private Button buttonClose;

		/// <summary>
		/// Two ToolTip components are kept apart, this one and toolTipListView; the short
		/// showToolTipListView further down has no initializer and starts at 0.
		/// </summary>
		private ToolTip toolTip;

		private TextBox textBoxTitle;

		private Label labelTitle;

		private short intColumnVerified;

		/// <summary>
		/// Public counter that starts at 0. maxConnectionAttempt has no initializer, so it is also
		/// 0 until assigned.
		/// </summary>
		public short connectionAttempt = 0;

		public short maxConnectionAttempt;

		/// <summary>
		/// Created once with the form and readonly, so every draw comes from one sequence. Separate
		/// Random objects made close together in time on .NET Framework can share a clock-based
		/// seed and produce the same numbers.
		/// </summary>
		public readonly Random randNum = new Random();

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

		/// <summary>
		/// The only connection setting here with a nonzero starting value. serverTimeOutTcp,
		/// serverAttemptsTcp and serverTimeOutTcpIncrement have no initializer and start at 0.
		/// </summary>
		private short serverTimeOut = 30;

		private bool boolTcpClient;

		private string currentTcpIPAdress;

		private int currentTcpPort;

		private short serverTimeOutTcp;

		private short serverAttemptsTcp;

		private int serverTimeOutTcpIncrement;

		private string localIpAddress;

		private string localMachineName;

		private string localUserName;

		/// <summary>
		/// Null until assigned, so any formatting call that passes it would get a null provider
		/// until then.
		/// </summary>
		private CultureInfo cultureSql;

		private bool boolMessageValidate;

		private bool boolMessageDelete;

		private bool boolMessageHelp;

		private short searchMaxResults;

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

		private bool boolUnmarkNewAuto;

		private bool boolUnmarkNewDays;

		private short intUnmarkNewDays;

		private bool boolIncludeAllSubstrings;

		public int customerSearchHistory;

		private string sqlOrderResults;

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

		private string cultureName;

		/// <summary>
		/// Created with the form and readonly. The name is fully qualified because
		/// System.Threading, also imported, declares its own Timer. This one raises Tick on the UI
		/// thread.
		/// </summary>
		private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

		/// <summary>
		/// Like the other settings arrays below, it has no initializer and is null until assigned.
		/// </summary>
		private MainDatabaseTables[] mainDatabaseTable;

		private DocumentSize[] documentSize;

		private float floatPixelPerCm;

		private Users[] user;

		private Users2[] user2;

		/// <summary>
		/// A single Users2 value kept apart from the user2 array; as a reference it is null until
		/// assigned.
		/// </summary>
		private Users2 loggedInUser;

		private Terms[] term;

		private Units[] unit;

		private Countries[] country;

		private Backups[] backup;

		private Titles[] title;
		
		private StandardDiscounts[] standardDiscount;

		public Currencies[] currency;

		private Vats[] vat;

		private PriceGroup[] priceGroup;

		private DatabaseConnections[] databaseConnection;

		/// <summary>
		/// A single DatabaseConnections value kept apart from the databaseConnection array, and
		/// null until assigned.
		/// </summary>
		private DatabaseConnections databaseConnection2;

		/// <summary>
		/// None of the strStandard_ text fields has an initializer, so each is null, not empty,
		/// until assigned. This differs from selectedLanguage, which starts as an empty string.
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
		/// These public settings carry no initializers, so the bools start false, the numbers 0 and
		/// the strings null until assigned.
		/// </summary>
		public bool customerAddCities;

		public bool customerAddCitiesCapital;

		public bool customerSuggestCity;

		public bool customerSuggestCountry;

		public int encodingCodePage;

		public int intUpdateCurrentListMax;

		public int noteFileOption;

		public string noteFileFolder;

		public int customerFileOption;

		public string customerFileFolder;

		public string saveFileNameTextDocument;

		public string saveFilePathTextDocument;

		public bool saveFileDateTextDocument;

		public short showToolTipListView;

		/// <summary>
		/// Releases the designer container and everything added to it. It does nothing when the
		/// container was never created.
		/// </summary>
		private void DisposeComponents()
		{
			// Reading the field into a local once means the null check and the Dispose call act on
			// the same reference.
			IContainer components = this.components;
			// Without this check, a form whose container was never created would throw
			// NullReferenceException during disposal.
			if (components != null)
			{
				components.Dispose();
			}
		}
	}
}
