/*
 * Declares the state of a Windows Forms ticket search window as one part of a partial class. It
 * holds the search inputs: text boxes, combo boxes, Yes/No check boxes, and date-range pickers for
 * date, created, modified, finalised and follow-up values. It also holds connection, numbering,
 * file-output, PDF, e-mail and display settings, plus a set of text fields. One method releases
 * the component container. Fields with no initializer start at their language defaults (false,
 * zero, null or Color.Empty) until other members of the class assign them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Security.Cryptography;
using System.Windows.Forms;
namespace Ekonomi
{
	public partial class TicketSearch : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both flags start as false because they have no initializer; only code that runs later
		/// can set them to true.
		/// </summary>
		private bool formOpen;
		private bool firstLoad;
		/// <summary>
		/// Controls declared public can be read and set from other classes, for example to pre-fill
		/// the criteria. Controls declared private can be reached only from the parts of this
		/// partial class.
		/// </summary>
		public TextBox textBoxTitleNote;
		private Label labelTitleNote;
		public TextBox textBoxTitle;
		private Label labelTitle;
		private Label labelCompany;
		public ComboBox comboBoxCompany;
		private Label labelCustomerGroup;
		public ComboBox comboBoxCustomerGroup;
		private Button buttonClear;
		private Button buttonCancel;
		public Button buttonSearch;
		/// <summary>
		/// Each range is a From picker and a To picker with a label and a check box. Finalised and
		/// follow-up also each have a Yes and a No check box, which lets both states be chosen at
		/// once.
		/// </summary>
		public DateTimePicker dateTimePickerDateTo;
		public Label labelDate;
		public DateTimePicker dateTimePickerDateFrom;
		public CheckBox checkBoxDate;
		public CheckBox checkBoxFinalisedNo;
		public CheckBox checkBoxFinalisedYes;
		private Label labelFinalised;
		public CheckBox checkBoxCreated;
		public DateTimePicker dateTimePickerModifiedTo;
		public Label labelModified;
		public DateTimePicker dateTimePickerModifiedFrom;
		public CheckBox checkBoxModified;
		public DateTimePicker dateTimePickerCreatedTo;
		public Label labelCreated;
		public DateTimePicker dateTimePickerCreatedFrom;
		public TextBox textBoxTextNote;
		private Label labelTextNote;
		public TextBox textBoxCustomer;
		private Label labelCustomer;
		public CheckBox checkBoxFollowUpNo;
		public CheckBox checkBoxFollowUpYes;
		private Label labelFollowUp;
		public DateTimePicker dateTimePickerFinalisedTo;
		public Label labelFinalised2;
		public DateTimePicker dateTimePickerFollowUpFrom;
		public CheckBox checkBoxFollowUp;
		public DateTimePicker dateTimePickerFollowUpTo;
		public Label labelFollowUp2;
		public DateTimePicker dateTimePickerFinalisedFrom;
		public CheckBox checkBoxFinalised;
		private Label labelOurReference;
		public ComboBox comboBoxOurReference;
		/// <summary>
		/// Starts as null, so DisposeComponents does nothing unless a container has been assigned
		/// to this field first.
		/// </summary>
		public System.ComponentModel.Container components = null;
		/// <summary>
		/// Public, so other classes can read whether loading has finished. It starts as false.
		/// </summary>
		public bool boolLoadFinished;
		public string selectedLanguage;
		public string strDecimal;
		private bool releaseVersion;
		private string thisProgramName;
		private string thisProgramVersion;
		private DateTime thisProgramVersionDate;
		/// <summary>
		/// Doubles default to 0.0. A ratio that is multiplied into a size before it is assigned
		/// would turn that size into zero.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;
		/// <summary>
		/// Color fields default to Color.Empty until assigned, not to a visible colour.
		/// </summary>
		public Color colorSavedText;
		public Color colorChangedText;
		public Color colorInvalidText;
		/// <summary>
		/// Int16 holds at most 32767, so an attempt counter that is only ever incremented would
		/// overflow past that value.
		/// </summary>
		public Int16 connectionAttempt;
		public Int16 maxConnectionAttempt;
		/// <summary>
		/// One Random is created with the form and kept, because it is readonly. Every draw comes
		/// from the same sequence instead of from separate instances made close together, which can
		/// end up with the same seed.
		/// </summary>
		public readonly Random randNum = new Random();
		public Int16 licenseType;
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
		/// <summary>
		/// These limits and the wait time are Int16 values, so each is capped at 32767.
		/// </summary>
		private Int16 maxLoadAttempts;
		private Int16 maxSaveAttempts;
		private Int16 timeBetweenSaveLoad;
		private bool boolLocalServer;
		private string currentServer;
		private string currentConnectionName;
		private string currentUserName;
		private string currentUserPassword;
		private Int16 serverTimeOut;
		private bool boolTcpClient;
		private string currentTcpIPAdress;
		private int currentTcpPort;
		private Int16 serverTimeOutTcp;
		private Int16 serverAttemptsTcp;
		private int serverTimeOutTcpIncrement;
		private string localIpAddress;
		private string localMachineName;
		private string localUserName;
		/// <summary>
		/// A fixed specific culture is created once for each form instance. Text formatted or
		/// parsed through it gives the same decimal separator and date layout whatever culture the
		/// current thread uses.
		/// </summary>
		private CultureInfo cultureSql = CultureInfo.CreateSpecificCulture("en-GB");
		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread, so its handlers can touch the
		/// controls directly. The field is readonly, so the same timer instance lasts as long as
		/// the form.
		/// </summary>
		private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
		/// <summary>
		/// These lookup arrays start as null. Code that indexes or loops over them before they are
		/// filled throws a NullReferenceException.
		/// </summary>
		private MainDatabaseTables[] mainDatabaseTable;
		private DocumentSize[] documentSize;
		private float floatPixelPerCm;
		private Users[] user;
		private Users2[] user2;
		/// <summary>
		/// Holds a single entry, kept apart from the user2 array.
		/// </summary>
		private Users2 loggedInUser;
		private Terms[] term;
		private Units[] unit;
		public Currencies[] currency;
		private Vats[] vat;
		private PriceGroup[] priceGroup;
		private DatabaseConnections[] databaseConnection;
		/// <summary>
		/// A single connection entry, kept apart from the databaseConnection array.
		/// </summary>
		private DatabaseConnections databaseConnection2;
		private Countries[] country;
		private Backups[] backup;
		private Titles[] title;
		private StandardDiscounts[] standardDiscount;
		private bool boolMessageValidate;
		private bool boolMessageDelete;
		private bool boolMessageHelp;
		/// <summary>
		/// Stored as Int16, so the largest possible limit is 32767.
		/// </summary>
		private Int16 searchMaxResults;
		/// <summary>
		/// The minimum numbers are long values, so they can go beyond the int range. Each increment
		/// is an int.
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
		private Int16 currentPasswordSecurity;
		private long minimumBillNumber;
		private int increamentBillNumber;
		private long minimumCreditBillNumber;
		private int increamentCreditBillNumber;
		private bool ocrUse;
		private bool ocrCustomerNumber;
		private bool ocrBillNumber;
		private bool ocrOrganisationNumber;
		/// <summary>
		/// Order positions for up to three number parts, each switched on by the matching ocr flag
		/// above. Because these are Int16, each position defaults to 0 until set.
		/// </summary>
		private Int16 ocrCustomerNumberOrder;
		private Int16 ocrBillNumberOrder;
		private Int16 ocrOrganisationNumberOrder;
		private Int16 maximumOcrNumber;
		private Int16 minimumOcrNumber;
		private string fillOcrNumber;
		private Int16 maxBillRemind;
		private Int16 feeBillRemind;
		private bool maxOneBillRemind;
		private bool boolRebillRees;
		private bool boolUpdateFeeDescription;
		private string strUpdateFeeDescription;
		/// <summary>
		/// A decimal count stored as Int16.
		/// </summary>
		private Int16 intDecimals;
		private bool saveFileAuto;
		private Int16 saveFileResolution;
		private Int16 saveFileBit;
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
		private Int16 maxDropDown;
		private bool fillCustomerComboBoxes;
		private bool boolInsertDocumentAgreement;
		private bool boolInsertDocumentAgreementAsk;
		private bool boolInsertDocumentCancel;
		private bool boolInsertDocumentCancelAsk;
		private bool boolAdvancedSearchAuto;
		private bool boolAdvancedSearchOpen;
		private bool boolUnmarkNewAuto;
		private bool boolUnmarkNewDays;
		private Int16 intUnmarkNewDays;
		private bool boolIncludeAllSubstrings;
		/// <summary>
		/// A public Int32, so other classes can read or change it.
		/// </summary>
		public Int32 customerSearchHistory;
		private string sqlOrderResults;
		private string emailSmptServer;
		private string emailPort;
		private Int16 emailTimeOut;
		private string emailPickupDirectoryLocation;
		private bool emailSpecifiedPickupDirectory;
		private string emailFileName;
		private Int16 emailWait;
		private Int16 emailMax;
		private bool emailPreventSleepMode;
		private string emailUsername;
		private string emailPassword;
		private bool emailSsl;
		private string cultureName;
		/// <summary>
		/// A code page number for an encoding. A value of 0 is the default until this field is
		/// assigned.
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
		/// These strings have no initializer and stay null until assigned. Joining one with other
		/// text or showing it before then yields empty text, and calling a member on it throws.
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
		/// A public short, so other classes can read and change it.
		/// </summary>
		public short showToolTipListView;
		/// <summary>
		/// Releases every component that was added to the components container. It does nothing
		/// when no container was assigned.
		/// </summary>
		private void DisposeComponents()
		{
			// The field is copied into a local first. The null check and the Dispose call then act
			// on the same object even if the field is changed in between.
			System.ComponentModel.Container container = components;
			if (container != null)
			{
				// Disposing the container also disposes each component added to it.
				container.Dispose();
			}
		}
	}
}
