using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using System.Web.UI.DataVisualization.Charting;
namespace Ekonomi
{
	public partial class ExportListCreditBill : Form
	{
		private bool formOpen;
    public CheckBox checkBoxBilled;
    public ComboBox comboBoxBilled;
    public CheckBox checkBoxCurrency;
    public ComboBox comboBoxCurrency;
    public CheckBox checkBoxAccounted;
    public ComboBox comboBoxAccounted;
    public CheckBox checkBoxBillDate;
    public ComboBox comboBoxBillDate;
    public CheckBox checkBoxBillNumber;
    public ComboBox comboBoxBillNumber;
    public CheckBox checkBoxTerminated;
    public ComboBox comboBoxTerminated;
    public CheckBox checkBoxPriceIncl;
    public ComboBox comboBoxPriceIncl;
    public CheckBox checkBoxPriceExcl;
    public ComboBox comboBoxPriceExcl;
    public ComboBox comboBoxCountry;
    public ComboBox comboBoxCity;
    public ComboBox comboBoxZipCode;
    public ComboBox comboBoxAddress2;
    public ComboBox comboBoxAddress1;
    public ComboBox comboBoxName;
    public ComboBox comboBoxCustomerNumber;
    public CheckBox checkBoxCountry;
    public CheckBox checkBoxCity;
    public CheckBox checkBoxZipCode;
    public CheckBox checkBoxAddress2;
    public CheckBox checkBoxAddress1;
    public CheckBox checkBoxName;
    public CheckBox checkBoxCustomerNumber;
    private Button buttonCancel;
    private Button buttonOK;
    private GroupBox groupBoxFile;
    private ComboBox comboBoxTextType;
    private Label labelTextType;
    private Label labelFileType;
    private ComboBox comboBoxFileType;
    private Label labelDataType;
    private ComboBox comboBoxDataType;
    public CheckBox checkBoxOrganisationNumber;
    public ComboBox comboBoxOrganisationNumber;
    public System.ComponentModel.Container components;

		public bool boolLoadFinished;
		public string selectedLanguage;
		public string strDecimal;

		private bool releaseVersion;
		private string thisProgramName;
		private string thisProgramVersion;
		private DateTime thisProgramVersionDate;
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;
		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;
		public short connectionAttempt;
		public short maxConnectionAttempt;
		public readonly Random randNum = new Random (0);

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
		private int currentTcpPort;
		private short serverTimeOutTcp;
		private short serverAttemptsTcp;
		private int serverTimeOutTcpIncrement;
		private string localIpAddress;
		private string localMachineName;
		private string localUserName;

		private System.Globalization.CultureInfo cultureSql = new System.Globalization.CultureInfo("en-US");

		private readonly System.Windows.Forms.Timer timerWait;

		private MainDatabaseTables[] mainDatabaseTable;
		private DocumentSize[] documentSize;
		private float floatPixelPerCm = 96/cmPerInch;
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
		private string cultureName = "sv-SE";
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

		public short showToolTipListView;

		public string[] strDataType;
		public string[] strFileType;
		public string[] strTextType;

		public bool Export;
		public int intDataType;
		public int intFileType;
		public int intTextType;

		private void DisposeComponents()
		{
			if ((components != null))
			{
				components.Dispose();
			}
		}
	}
}
