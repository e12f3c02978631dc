/*
 * Declares the field set of a Windows Forms dialog class that is split across partial files. The
 * fields fall into three kinds: public check boxes in parallel sets, settings values for
 * connections, numbering, OCR, output files, PDF and e-mail, and a block of private strings. Only
 * timerWait gets a value here, so every other field starts at its type default (false, 0, null or
 * Color.Empty) until other code in the class assigns it. Public fields can be read and set
 * directly by other classes, while private ones are reachable only from the class's own partial
 * files. The only executable code is DisposeComponents, which releases the component container if
 * one exists.
 */
using System;
using System.Drawing;
using System.IO.Compression;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Drawing.Printing;
using System.Threading;
using System.Data.SqlClient;
using System.Management;
using System.Management.Instrumentation;
using System.Globalization;
using System.Drawing.Drawing2D;
using BarcodeLib;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
	public partial class CustomerGroupAdvanced : Form
	{
		/// <summary>
		/// Public flag that starts as false. Nothing here sets it, so its value depends entirely on
		/// assignments elsewhere in the class.
		/// </summary>
		public bool boolLoadFinished;
		public string selectedLanguage;

		/// <summary>
		/// Each of six document kinds has a matching triple of public boxes: a plain one, one
		/// ending in Print and one ending in PrintFile. That makes eighteen check boxes, all public
		/// so other forms can read or set their Checked state.
		/// </summary>
		public CheckBox checkBoxNextBill;
		public CheckBox checkBoxNextBillRemind;
		public CheckBox checkBoxNextBillPrint;
		public CheckBox checkBoxNextBillRemindPrint;

		/// <summary>
		/// Only the OK button is public; the Cancel button is private and cannot be reached from
		/// outside the class.
		/// </summary>
		public Button buttonOK;
		private Button buttonCancel;

		public TextBox textBoxPrintText;
		private Label labelPrintText;

		/// <summary>
		/// Public string that is null until assigned, so callers must not assume it already holds a
		/// decimal separator.
		/// </summary>
		public string strDecimal;

		/// <summary>
		/// The group boxes are private, while the check boxes declared under them are public.
		/// </summary>
		private GroupBox groupBoxNext;
		public CheckBox checkBoxNextDocumentCancel;
		public CheckBox checkBoxNextDocumentCustomer;
		public CheckBox checkBoxNextDocumentAgreement;
		public CheckBox checkBoxNextCreditBill;

		private GroupBox groupBoxNextPrint;
		public CheckBox checkBoxNextDocumentCancelPrint;
		public CheckBox checkBoxNextDocumentCustomerPrint;
		public CheckBox checkBoxNextDocumentAgreementPrint;
		public CheckBox checkBoxNextCreditBillPrint;

		/// <summary>
		/// This set lists six boxes, bill and bill-remind included. In the two sets above, the bill
		/// and bill-remind boxes are declared apart from the group.
		/// </summary>
		private GroupBox groupBoxNextPrintFile;
		public CheckBox checkBoxNextDocumentCancelPrintFile;
		public CheckBox checkBoxNextDocumentCustomerPrintFile;
		public CheckBox checkBoxNextDocumentAgreementPrintFile;
		public CheckBox checkBoxNextCreditBillPrintFile;
		public CheckBox checkBoxNextBillPrintFile;
		public CheckBox checkBoxNextBillRemindPrintFile;

		/// <summary>
		/// The container released by DisposeComponents. It stays null unless code elsewhere creates
		/// it.
		/// </summary>
		private System.ComponentModel.Container components;

		private bool releaseVersion;
		private string thisProgramName;
		private string thisProgramVersion;
		private DateTime thisProgramVersionDate;

		/// <summary>
		/// Four public scale values that read 0.0 until something assigns them.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;

		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;

		/// <summary>
		/// Both counters are short, so they hold at most 32767. Incrementing past that wraps to a
		/// negative value in an unchecked context.
		/// </summary>
		public short connectionAttempt;
		public short maxConnectionAttempt;
		/// <summary>
		/// Readonly without an initializer, so only a constructor of this class can assign it.
		/// Otherwise it stays null for the form's lifetime.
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
		/// <summary>
		/// A short, like the two attempt limits above it, so it is capped at 32767 in whatever unit
		/// the rest of the class uses.
		/// </summary>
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

		/// <summary>
		/// Null until assigned. Any formatting that passes it before then falls back to whatever
		/// the called API does with a null provider.
		/// </summary>
		private CultureInfo cultureSql;

		/// <summary>
		/// The initializer runs for each new form before the constructor body, giving every
		/// instance its own timer. The reference cannot be replaced, but its interval and handlers
		/// can still change, and its Tick events arrive on the UI thread.
		/// </summary>
		readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

		/// <summary>
		/// These lookup arrays are null, not empty, until filled, so code that reads Length or
		/// indexes them before loading would throw.
		/// </summary>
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

		private bool boolMessageValidate;
		private bool boolMessageDelete;
		private bool boolMessageHelp;

		private short searchMaxResults;

		/// <summary>
		/// Each numbering series pairs a long starting value with an int step. Stepping from a long
		/// start always stays in long arithmetic, so large numbers do not overflow at int range.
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
		/// <summary>
		/// Both OCR length bounds default to 0, so any comparison against them before the settings
		/// are loaded sees a zero range.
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
		/// <summary>
		/// A short count of decimals that defaults to 0 until the settings are read.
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

		/// <summary>
		/// The drop-down limit is a short and starts at 0 until assigned.
		/// </summary>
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
		/// Public int that other classes can read or set directly.
		/// </summary>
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
		/// Public code page number that defaults to 0 until set.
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

		/// <summary>
		/// Private text fields, all null until assigned. Concatenating one before it is set gives
		/// an empty piece rather than an exception, but calling a method on it throws.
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
		/// Public short, so outside code can change it while the form is open.
		/// </summary>
		public short showToolTipListView;

		/// <summary>
		/// Releases the designer component container when one exists.
		/// </summary>
		private void DisposeComponents()
		{
			// Reads the field once into a local, so the null check and the Dispose call act on the
			// same reference.
			System.ComponentModel.Container container = components;
			// When no container was ever assigned, nothing happens. The field is not cleared
			// afterwards, so it still points at the disposed container.
			if (container != null)
			{
				((IDisposable)container).Dispose();
			}
		}
	}
}
