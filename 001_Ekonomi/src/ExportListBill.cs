/*
 * Holds the state of a partial Form subclass used to choose what gets exported. It has private
 * selector combo boxes for data, file and text type, with their labels and OK and Cancel buttons.
 * It has a public CheckBox and ComboBox for each of many bill and customer fields. It also has a
 * large set of settings fields covering paths, numbering, OCR, file output, PDF, e-mail and
 * localized strings. No field has an initializer, so reference fields start null, bools false and
 * numbers zero until assigned. The one method, DisposeComponents, releases whatever the components
 * container holds.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Globalization;
using System.Runtime;
using System.Security;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class ExportListBill : Form
	{
		private GroupBox groupBoxFile;
		/// <summary>
		/// These selector combo boxes, together with their labels, the group box and the two
		/// buttons, are private, so only code inside this class can reach them.
		/// </summary>
		private ComboBox comboBoxTextType;
		private Label labelTextType;
		private Label labelFileType;
		private ComboBox comboBoxFileType;
		private Label labelDataType;
		private ComboBox comboBoxDataType;
		private Button buttonCancel;
		private Button buttonOK;
		/// <summary>
		/// Each exported field has a public ComboBox and a public CheckBox with the same suffix,
		/// for example comboBoxCountry and checkBoxCountry. Because they are public, any code
		/// holding a reference to the form can read or change them directly.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxCountry;
		public System.Windows.Forms.ComboBox comboBoxCity;
		public System.Windows.Forms.ComboBox comboBoxZipCode;
		public System.Windows.Forms.ComboBox comboBoxAddress2;
		public System.Windows.Forms.ComboBox comboBoxAddress1;
		public System.Windows.Forms.ComboBox comboBoxName;
		public System.Windows.Forms.ComboBox comboBoxCustomerNumber;
		public System.Windows.Forms.ComboBox comboBoxTermDays;
		public System.Windows.Forms.ComboBox comboBoxPriceExcl;
		public System.Windows.Forms.ComboBox comboBoxPriceIncl;
		public System.Windows.Forms.ComboBox comboBoxPaid;
		public System.Windows.Forms.ComboBox comboBoxCollect;
		public System.Windows.Forms.ComboBox comboBoxRemind;
		public System.Windows.Forms.ComboBox comboBoxTerminated;
		public System.Windows.Forms.ComboBox comboBoxBillNumber;
		public System.Windows.Forms.ComboBox comboBoxOcr;
		public System.Windows.Forms.ComboBox comboBoxBillDate;
		public System.Windows.Forms.ComboBox comboBoxDueDate;
		public System.Windows.Forms.ComboBox comboBoxAccounted;
		public System.Windows.Forms.ComboBox comboBoxCurrency;
		/// <summary>
		/// The check boxes are declared in the same order as the combo boxes above, from Country
		/// through Currency, so matching suffixes line up one to one.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxCountry;
		public System.Windows.Forms.CheckBox checkBoxCity;
		public System.Windows.Forms.CheckBox checkBoxZipCode;
		public System.Windows.Forms.CheckBox checkBoxAddress2;
		public System.Windows.Forms.CheckBox checkBoxAddress1;
		public System.Windows.Forms.CheckBox checkBoxName;
		public System.Windows.Forms.CheckBox checkBoxCustomerNumber;
		public System.Windows.Forms.CheckBox checkBoxTermDays;
		public System.Windows.Forms.CheckBox checkBoxPriceExcl;
		public System.Windows.Forms.CheckBox checkBoxPriceIncl;
		public System.Windows.Forms.CheckBox checkBoxPaid;
		public System.Windows.Forms.CheckBox checkBoxCollect;
		public System.Windows.Forms.CheckBox checkBoxRemind;
		public System.Windows.Forms.CheckBox checkBoxTerminated;
		public System.Windows.Forms.CheckBox checkBoxBillNumber;
		public System.Windows.Forms.CheckBox checkBoxOcr;
		public System.Windows.Forms.CheckBox checkBoxBillDate;
		public System.Windows.Forms.CheckBox checkBoxDueDate;
		public System.Windows.Forms.CheckBox checkBoxAccounted;
		public System.Windows.Forms.CheckBox checkBoxCurrency;
		/// <summary>
		/// Private and false until set, so unlike the public boolLoadFinished below, only code in
		/// this class can change it.
		/// </summary>
		private bool formOpen;

		/// <summary>
		/// Billed, OrganisationNumber, the two fee fields, the two price-with-fee fields and the
		/// two payment fields follow the same pairing, each declared check box first and then combo
		/// box.
		/// </summary>
		public System.Windows.Forms.CheckBox checkBoxBilled;

		public System.Windows.Forms.ComboBox comboBoxBilled;

		public System.Windows.Forms.CheckBox checkBoxOrganisationNumber;

		public System.Windows.Forms.ComboBox comboBoxOrganisationNumber;

		public System.Windows.Forms.CheckBox checkBoxFeeIncl;

		public System.Windows.Forms.ComboBox comboBoxFeeIncl;

		public System.Windows.Forms.CheckBox checkBoxFeeExcl;

		public System.Windows.Forms.ComboBox comboBoxFeeExcl;

		public System.Windows.Forms.CheckBox checkBoxPriceFeeIncl;

		public System.Windows.Forms.ComboBox comboBoxPriceFeeIncl;

		public System.Windows.Forms.CheckBox checkBoxPriceFeeExcl;

		public System.Windows.Forms.ComboBox comboBoxPriceFeeExcl;

		public System.Windows.Forms.CheckBox checkBoxPaymentReceived;

		public System.Windows.Forms.ComboBox comboBoxPaymentReceived;

		public System.Windows.Forms.CheckBox checkBoxPaymentLeft;

		public System.Windows.Forms.ComboBox comboBoxPaymentLeft;

		/// <summary>
		/// Public and false by default, so any reader sees false until something sets it.
		/// </summary>
		public bool boolLoadFinished;

		public string selectedLanguage;

		/// <summary>
		/// Held as a string, not a char, and null until assigned. Concatenating null yields an
		/// empty string, but calling a method on it throws NullReferenceException.
		/// </summary>
		public string strDecimal;

		/// <summary>
		/// DisposeComponents disposes whatever this container holds. Since the field is public,
		/// code outside the class can replace it and so change what gets disposed.
		/// </summary>
		public System.ComponentModel.Container components;

		private bool releaseVersion;

		private string thisProgramName;

		private string thisProgramVersion;

		/// <summary>
		/// A DateTime field defaults to DateTime.MinValue, not the current date, until it is
		/// assigned.
		/// </summary>
		private DateTime thisProgramVersionDate;

		/// <summary>
		/// These four doubles start at 0.0, so multiplying a size by them before assignment gives
		/// zero.
		/// </summary>
		public double autoScaleRatioX;

		public double autoScaleRatioY;

		public double autoScaleExtraX;

		public double autoScaleExtraY;

		/// <summary>
		/// Color is a struct, so these start as default(Color), which equals Color.Empty with alpha
		/// 0, not as black.
		/// </summary>
		public Color colorSavedText;

		public Color colorChangedText;

		public Color colorInvalidText;

		/// <summary>
		/// Counters of type short hold -32768 to 32767. In the default unchecked context,
		/// incrementing 32767 wraps to -32768 instead of throwing.
		/// </summary>
		public short connectionAttempt;

		public short maxConnectionAttempt;

		/// <summary>
		/// Readonly means the reference can be set only in a constructor. The Random object itself
		/// stays mutable and is shared by every caller, and System.Random is not thread-safe.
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

		/// <summary>
		/// maxLoadAttempts, maxSaveAttempts and timeBetweenSaveLoad are shorts, so each is capped
		/// at 32767.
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
		/// Declared int because TCP ports run from 0 to 65535, and values above 32767 would not fit
		/// in a short.
		/// </summary>
		private int currentTcpPort;

		private short serverTimeOutTcp;

		private short serverAttemptsTcp;

		/// <summary>
		/// This is an int while serverTimeOutTcp is a short. Adding the two yields an int, so the
		/// sum needs an explicit cast before it can be stored back into the short.
		/// </summary>
		private int serverTimeOutTcpIncrement;

		private string localIpAddress;

		private string localMachineName;

		private string localUserName;

		/// <summary>
		/// Null until assigned; a CultureInfo decides number and date formatting wherever it is
		/// passed to Parse or ToString.
		/// </summary>
		private CultureInfo cultureSql;

		/// <summary>
		/// A Windows Forms timer raises Tick on the UI thread. Being readonly with no initializer,
		/// it stays null unless a constructor creates it.
		/// </summary>
		private readonly System.Windows.Forms.Timer timerWait;

		/// <summary>
		/// All the settings arrays from here down to standardDiscount are null until assigned, so
		/// reading Length or indexing them earlier throws NullReferenceException.
		/// </summary>
		private MainDatabaseTables[] mainDatabaseTable;

		private DocumentSize[] documentSize;

		private float floatPixelPerCm;

		private Users[] user;

		private Users2[] user2;

		/// <summary>
		/// Unlike the user and user2 arrays above, loggedInUser and databaseConnection2 each hold a
		/// single value.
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
		/// Every minimum number is a long, up to 9223372036854775807, while every increment is an
		/// int. Adding an int to a long yields a long, so no cast is needed.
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
		/// Three bool switches, each paired with a short order field, then short bounds and a fill
		/// string. These declarations do not force minimumOcrNumber to be at most maximumOcrNumber.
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

		private short maxBillRemind;

		private short feeBillRemind;

		private bool maxOneBillRemind;

		private bool boolRebillRees;

		private bool boolUpdateFeeDescription;

		private string strUpdateFeeDescription;

		private short intDecimals;

		/// <summary>
		/// saveFileResolution and saveFileBit are shorts, while the format string is null until
		/// assigned.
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

		/// <summary>
		/// There are two bool flags per document kind, one PrintDate and one DocumentDate, each
		/// covering the same seven kinds as the name and path fields above.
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

		private string pdfTitle;

		private string pdfAuthor;

		private string pdfSubject;

		private string pdfKeywords;

		/// <summary>
		/// There is one bool per document kind. Unlike the print-date flags above, there is no
		/// Offer entry.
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
		/// These permission flags are independent bools, all false until assigned.
		/// </summary>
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

		/// <summary>
		/// emailPort is a string, unlike the int currentTcpPort, so it must be parsed before any
		/// numeric use.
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

		/// <summary>
		/// An int that defaults to 0 until assigned.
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
		/// Every strStandard string below is private and null until assigned; concatenation treats
		/// null as empty, but string methods called on it throw.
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
		/// A short, unlike the bool flags elsewhere, so it can hold more than two states.
		/// </summary>
		public short showToolTipListView;

		/// <summary>
		/// Public string arrays that are null until assigned, so their length must be checked
		/// before any index is read.
		/// </summary>
		public string[] strDataType;

		public string[] strFileType;

		public string[] strTextType;

		/// <summary>
		/// Public and false by default.
		/// </summary>
		public bool Export;

		/// <summary>
		/// These three ints match the type of ComboBox.SelectedIndex, where -1 means no item is
		/// selected.
		/// </summary>
		public int intDataType;

		public int intFileType;

		public int intTextType;

		/// <summary>
		/// This does not override Form.Dispose; it has effect only when some caller invokes it. It
		/// leaves the components field set, so a second call reaches the same container again.
		/// </summary>
		private void DisposeComponents()
		{
			// Reading the field once into a local means the null check and the Dispose call use
			// the same reference, even if the public field is reassigned in between.
			System.ComponentModel.Container container = components;
			// The field is null when no container was ever created, and in that case nothing is
			// disposed.
			if (container != null)
			{
				container.Dispose();
			}
		}
	}
}
