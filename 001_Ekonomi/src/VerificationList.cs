/*
 * Holds the state of one part of the partial Windows Forms class VerificationList. It covers the
 * controls of a form for listing, searching and editing verifications and their posts, and the
 * selection and sort state those lists share. It also keeps a large set of program, server, file,
 * PDF, email and label settings as fields. The one method here, DisposeComponents, releases the
 * designer component container if it was created. Most fields have no initializer, so they start
 * as null, zero or false until other parts of the class assign them.
 */
namespace Ekonomi
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.ComponentModel;
	using System.Windows.Forms;



	public partial class VerificationList : System.Windows.Forms.Form
	{
		#region Variables
		/// <summary>
		/// Starts false each time a form instance is constructed.
		/// </summary>
		private bool formOpen = false;
		/// <summary>
		/// Starts at VariableAction.stringDefault, the same starting value strHistorySqlQuery uses.
		/// currentVerificationPost below starts as an empty string instead.
		/// </summary>
		private string currentVerification = VariableAction.stringDefault;
		private string currentVerificationPost = string.Empty;

		/// <summary>
		/// These three arrays are not allocated at declaration and stay null until assigned, so
		/// indexing any of them before that throws a NullReferenceException.
		/// </summary>
		private string[] transaction;
		private string[] transactionType;
		private string[] transactionSide;

		/// <summary>
		/// Starts false.
		/// </summary>
		private bool boolChangeText = false;
		/// <summary>
		/// ListView column indexes start at 0, so -1 matches no column and marks that no sort
		/// column has been chosen yet for the verification list. currentColumnPost does the same
		/// for the post list.
		/// </summary>
		private short currentColumnVerification = -1;

		private short currentColumnPost = -1;
		/// <summary>
		/// Each list keeps its own sort direction, so sorting one list never flips the other. Both
		/// start ascending.
		/// </summary>
		private bool currentSortAscendingVerification = true;
		private bool currentSortAscendingPost = true;
		/// <summary>
		/// Starts null until assigned.
		/// </summary>
		private string strCompanyTemp;

		/// <summary>
		/// Designer-created controls of the form, all null until the designer code creates them.
		/// </summary>
		private System.Windows.Forms.GroupBox groupBoxVerification;
		private System.Windows.Forms.TextBox textBoxText;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.Label labelText;
		private System.Windows.Forms.Label labelAccount;
		private System.Windows.Forms.Label labelAmount;
		private System.Windows.Forms.ListView listViewPosts;
		private System.Windows.Forms.ColumnHeader columnHeaderAccount;
		private System.Windows.Forms.ColumnHeader columnHeaderDebit;
		private System.Windows.Forms.ColumnHeader columnHeaderCredit;
		private System.Windows.Forms.ComboBox comboBoxAccount;
		private System.Windows.Forms.GroupBox groupBoxPost;
		private System.Windows.Forms.TextBox textBoxAmount;
		private System.Windows.Forms.CheckBox checkBoxExported;
		private System.Windows.Forms.DateTimePicker dateTimePickerDate;
		private System.Windows.Forms.Button buttonPostClear;
		private System.Windows.Forms.Button buttonPostSaveChanges;
		private System.Windows.Forms.Button buttonPostSaveNew;
		private System.Windows.Forms.GroupBox groupBoxSearch;
		private System.Windows.Forms.Button buttonSearch;
		private System.Windows.Forms.CheckBox checkBoxSearchNotExported;
		private System.Windows.Forms.CheckBox checkBoxSearchExported;
		private System.Windows.Forms.DateTimePicker dateTimePickerSearchTo;
		private System.Windows.Forms.Label labelSearchDate;
		private System.Windows.Forms.DateTimePicker dateTimePickerSearchFrom;
		private System.Windows.Forms.CheckBox checkBoxSearchText;
		private System.Windows.Forms.TextBox textBoxSearchText;
		private System.Windows.Forms.CheckBox checkBoxSearchDate;
		/// <summary>
		/// Unlike the other controls, this combo box is public, so code outside the class can read
		/// or change the selected company directly.
		/// </summary>
		public System.Windows.Forms.ComboBox comboBoxCompany;
		private System.Windows.Forms.Label labelCompany;
		private System.Windows.Forms.ListView listViewVerification;
		private System.Windows.Forms.ColumnHeader columnHeaderDate;
		private System.Windows.Forms.ColumnHeader columnHeaderType;
		private System.Windows.Forms.ColumnHeader columnHeaderText;
		private System.Windows.Forms.ColumnHeader columnHeaderExported;
		private System.Windows.Forms.ColumnHeader columnHeaderID;
		private System.Windows.Forms.Button buttonSaveChanges;
		private System.Windows.Forms.TextBox textBoxCurrency;
		private System.Windows.Forms.Label labelCurrency;
		private System.Windows.Forms.Button buttonVerificationRemove;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.TextBox textBoxPostText;
		private System.Windows.Forms.Label labelPostText;
		private System.Windows.Forms.Label labelBalance;
		private System.Windows.Forms.TextBox textBoxBalance;
		private System.Windows.Forms.ColumnHeader columnHeaderPostText;
		private System.Windows.Forms.TextBox textBoxNumber;
		private System.Windows.Forms.Label labelNumber;
		private System.Windows.Forms.ColumnHeader columnHeaderNumber;
		private System.Windows.Forms.TextBox textBoxSerie;
		private System.Windows.Forms.Label labelSerie;
		/// <summary>
		/// toolTip serves the form's controls, and a separate toolTipListView field further down
		/// serves the lists.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.CheckBox checkBoxSearchNumber;
		private System.Windows.Forms.TextBox textBoxSearchNumber;
		#endregion

		/// <summary>
		/// Public and starts false, so code outside the form can check this flag.
		/// </summary>
		public bool boolLoadFinished = false;
		public string selectedLanguage;
		public string strDecimal;

		#region Variables
		/// <summary>
		/// Starts true.
		/// </summary>
		bool releaseVersion = true;
		string thisProgramName;
		string thisProgramVersion;
		DateTime thisProgramVersionDate;

		/// <summary>
		/// The four auto-scale values start at VariableAction.doubleDefault rather than at computed
		/// ratios.
		/// </summary>
		public double autoScaleRatioX = VariableAction.doubleDefault;
		public double autoScaleRatioY = VariableAction.doubleDefault;
		public double autoScaleExtraX = VariableAction.doubleDefault;
		public double autoScaleExtraY = VariableAction.doubleDefault;

		/// <summary>
		/// Text colours for three field states: saved text uses the system control text colour,
		/// while changed and invalid text take their colours from ActionAppearance.
		/// </summary>
		public Color colorSavedText = SystemColors.ControlText;
		public Color colorChangedText = ActionAppearance.colorChanged;
		public Color colorInvalidText = ActionAppearance.colorInvalid;


		/// <summary>
		/// The attempt counter starts at 0 against a public limit of 5.
		/// </summary>
		public short connectionAttempt = 0;
		public short maxConnectionAttempt = 5;
		/// <summary>
		/// A single Random is created with the form. It is readonly, so the reference cannot be
		/// replaced, though its internal state still advances on each call.
		/// </summary>
		public readonly Random randNum = new Random();
		public short licenseType = VariableAction.shortDefault;

		/// <summary>
		/// The three server strings start null.
		/// </summary>
		string serverKey;
		string serverPipe;
		string userDefinedServerKey;

		string strHistorySqlQuery = VariableAction.stringDefault;
		ToolTip toolTipListView;


		public string mainDirectory;

		string formDirectory;
		string tempDirectory;
		string serverDirectory;
		string binDirectory;
		string resourcesDirectory;
		string exeDirectory;
		string databaseDirectory;
		string backupDirectory;
		string templateDirectory;
		string webDirectory;






		/// <summary>
		/// Load and save each allow 3 attempts, and timeBetweenSaveLoad holds 100 in a short.
		/// </summary>
		short maxLoadAttempts = 3;
		short maxSaveAttempts = 3;
		short timeBetweenSaveLoad = 100;




		/// <summary>
		/// Connection details start null or false, and serverTimeOut starts at
		/// VariableAction.shortDefault.
		/// </summary>
		bool boolLocalServer = false;
		string currentServer;
		string currentConnectionName;
		string currentUserName;
		string currentUserPassword;
		short serverTimeOut = VariableAction.shortDefault;

		/// <summary>
		/// TCP client use starts true, with a TCP timeout of 800 and an increment of 600 held as
		/// separate values.
		/// </summary>
		bool boolTcpClient = true;
		string currentTcpIPAdress;
		int currentTcpPort;
		short serverTimeOutTcp = 800;
		short serverAttemptsTcp = VariableAction.shortDefault;
		int serverTimeOutTcpIncrement = 600;
		string localIpAddress;
		string localMachineName;
		string localUserName;

		// Settings
		System.Globalization.CultureInfo cultureSql = new System.Globalization.CultureInfo("en-US", false);	// Used when inserting data in database.


		/// <summary>
		/// With only System.Windows.Forms among the imported timer namespaces, Timer here resolves
		/// to the Windows Forms timer. It is readonly and created with the form.
		/// </summary>
		readonly Timer timerWait = new Timer();
		MainDatabaseTables[] mainDatabaseTable;
		DocumentSize[] documentSize;

		/// <summary>
		/// 100 pixels per inch divided by 2.54 cm per inch gives about 39.37 pixels per cm. A 10 cm
		/// length then maps to about 393.7 pixels.
		/// </summary>
		float floatPixelPerCm = 100.0f / 2.54f;	// 1 inch in 100 pixels. In cm, 2.54 cm equal to 1 inch.

		Users[] user;
		Users2[] user2;
		/// <summary>
		/// loggedInUser is created at once, while the user arrays above stay null until assigned.
		/// </summary>
		Users2 loggedInUser = new Users2();


		/// <summary>
		/// term, unit and title are one-element arrays whose single entry holds the element type's
		/// default value until filled.
		/// </summary>
		Terms[] term = new Terms[1];

		Units[] unit = new Units[1];
		/// <summary>
		/// Sized by ActionData.fileCurrencyMax and public, so other classes can read the currency
		/// entries.
		/// </summary>
		public Currencies[] currency = new Currencies[ActionData.fileCurrencyMax];
		Vats[] vat;
		PriceGroup[] priceGroup;
		DatabaseConnections[] databaseConnection;
		/// <summary>
		/// databaseConnection2 is a ready instance, while the databaseConnection array stays null
		/// until assigned.
		/// </summary>
		DatabaseConnections databaseConnection2 = new DatabaseConnections();
		Countries[] country;
		Backups[] backup;
		Titles[] title = new Titles[1];
		StandardDiscounts[] standardDiscount;


		/// <summary>
		/// The three message flags all start false.
		/// </summary>
		bool boolMessageValidate = false;
		bool boolMessageDelete = false;
		bool boolMessageHelp = false;

		// File settings
		short searchMaxResults;

		/// <summary>
		/// Each number series below pairs a minimum value with an increment. Only order numbers
		/// also have a separateOrderNumber switch, which starts false.
		/// </summary>
		long minimumOrderNumber;
		bool separateOrderNumber = false;
		int increamentOrderNumber;

		long minimumTicketNumber;
		int increamentTicketNumber;

		long minimumAgreementNumber;
		int increamentAgreementNumber;

		long minimumCustomerNumber;
		int increamentCustomerNumber;
		/// <summary>
		/// Starts false.
		/// </summary>
		bool generateCustomerNumber = false;

		long minimumFeeNumber;
		int increamentFeeNumber;

		bool useAdvancedFileSettings = false;
		/// <summary>
		/// Built once as StartupPath\Program\&lt;trimmed Owner&gt;\&lt;Name up to its first
		/// dot&gt;.setting. For a Name of "Ekonomi.exe" the file part becomes "Ekonomi.setting". If
		/// Name has no dot, IndexOf returns -1 and Remove(-1) throws ArgumentOutOfRangeException
		/// while fields initialize, so constructing the form fails.
		/// </summary>
		string fileNameFileSettings = Application.StartupPath + "\\Program\\" + BuildInformation.Owner().Trim() + "\\" + BuildInformation.Name.Remove(BuildInformation.Name.IndexOf('.')) + ".setting";
		/// <summary>
		/// Uses the same path rule as the settings file, with the .user extension, so both files
		/// share one folder and base name.
		/// </summary>
		string fileNameFileUsers = Application.StartupPath + "\\Program\\" + BuildInformation.Owner().Trim() + "\\" + BuildInformation.Name.Remove(BuildInformation.Name.IndexOf('.')) + ".user";

		short currentPasswordSecurity = VariableAction.shortDefault;

		long minimumBillNumber;
		int increamentBillNumber;

		long minimumCreditBillNumber;
		int increamentCreditBillNumber;


		/// <summary>
		/// OCR use starts off. Within it, bill number and organisation number start included,
		/// customer number starts excluded, and each part has its own order field.
		/// </summary>
		bool ocrUse = false;
		bool ocrCustomerNumber = false;
		bool ocrBillNumber = true;
		bool ocrOrganisationNumber = true;
		short ocrCustomerNumberOrder;
		short ocrBillNumberOrder;
		short ocrOrganisationNumberOrder;
		short maximumOcrNumber;
		short minimumOcrNumber;
		string fillOcrNumber;

		/// <summary>
		/// Reminder limits and fee start at zero. maxOneBillRemind, boolRebillRees and
		/// boolUpdateFeeDescription start false.
		/// </summary>
		short maxBillRemind;
		short feeBillRemind;
		bool maxOneBillRemind = false;
		bool boolRebillRees = false;
		bool boolUpdateFeeDescription = false;
		string strUpdateFeeDescription;

		short intDecimals;

		/// <summary>
		/// Automatic file saving starts off. Each of the seven document kinds below has its own
		/// name, path, print-date and document-date setting.
		/// </summary>
		bool saveFileAuto = false;
		short saveFileResolution;
		short saveFileBit;
		string saveFileFormat;
		bool saveFileTransparent;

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


		/// <summary>
		/// The PDF title, author, subject and keywords start null.
		/// </summary>
		string pdfTitle;
		string pdfAuthor;
		string pdfSubject;
		string pdfKeywords;

		/// <summary>
		/// Security switches exist for six document kinds. Offers have no switch here.
		/// </summary>
		bool pdfSecurityBill;
		bool pdfSecurityBillRemind;
		bool pdfSecurityCreditBill;
		bool pdfSecurityDocumentAgreement;
		bool pdfSecurityDocumentCustomer;
		bool pdfSecurityDocumentCancel;

		/// <summary>
		/// The PDF passwords start null, and every PDF permission flag starts false.
		/// </summary>
		string pdfUserPassword;
		string pdfOwnerPassword;
		bool pdfEncrypted40Bit;
		bool pdfPermitAccessibilityExtractContent;
		bool pdfPermitAnnotations;
		bool pdfPermitAssembleDocument;
		bool pdfPermitExtractContent;
		bool pdfPermitFormsFill;
		bool pdfPermitFullQualityPrint;
		bool pdfPermitModifyDocument;
		bool pdfPermitPrint;


		/// <summary>
		/// Starts false.
		/// </summary>
		bool boolOptimizePerformance = false;
		short maxDropDown;

		bool fillCustomerComboBoxes = false;

		bool boolInsertDocumentAgreement = true;
		bool boolInsertDocumentAgreementAsk = false;
		bool boolInsertDocumentCancel = true;
		bool boolInsertDocumentCancelAsk = false;


		// Search settings
		bool boolAdvancedSearchAuto = false;
		/// <summary>
		/// Starts false, like boolAdvancedSearchAuto above.
		/// </summary>
		bool boolAdvancedSearchOpen = false;


		/// <summary>
		/// boolUnmarkNewAuto starts true, boolUnmarkNewDays false, and the day count at
		/// VariableAction.shortDefault.
		/// </summary>
		bool boolUnmarkNewAuto = true;
		bool boolUnmarkNewDays = false;
		short intUnmarkNewDays = VariableAction.shortDefault;


		/// <summary>
		/// Has no initializer, so it starts false.
		/// </summary>
		bool boolIncludeAllSubstrings;
		public int customerSearchHistory;

		public int encodingCodePage;

		public int intUpdateCurrentListMax;

		public int noteFileOption;
		public string noteFileFolder;
		public int customerFileOption;
		public string customerFileFolder;

		public string saveFileNameTextDocument;
		public string saveFilePathTextDocument;
		public bool saveFileDateTextDocument;


		/// <summary>
		/// An SQL ordering fragment that sorts results by custId in ascending order.
		/// </summary>
		string sqlOrderResults = "custId ASC";


		// Email configuration
		string emailSmptServer;
		/// <summary>
		/// The port is kept as a string, not a number. The email settings start null, zero or
		/// false.
		/// </summary>
		string emailPort;
		short emailTimeOut;
		string emailPickupDirectoryLocation;
		bool emailSpecifiedPickupDirectory;
		string emailFileName;
		short emailWait;
		short emailMax;
		bool emailPreventSleepMode;

		string emailUsername;
		string emailPassword;
		bool emailSsl;

		string cultureName;

		/// <summary>
		/// The customer city and country options are public and start false.
		/// </summary>
		public bool customerAddCities;
		public bool customerAddCitiesCapital;
		public bool customerSuggestCity;
		public bool customerSuggestCountry;


		// Global labels
		string strStandard_CustomerName;
		/// <summary>
		/// These label strings start null, so each needs a value before it is shown or concatenated
		/// into messages.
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

		string strStandard_Files;
		string strStandard_TextDocument;
		string strStandard_PrintedFile;
		string strStandard_StoredFileDatabase;
		string strStandard_StoredFileDirectory;

		string strStandard_CreatedFiles;

		string strStandard_None;
		/// <summary>
		/// Public short that starts at 2.
		/// </summary>
		public short showToolTipListView = 2;
		#endregion
		/// <summary>
		/// Starts null. DisposeComponents only releases it when it has been created.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Releases every component held in the designer container.
		/// </summary>
		private void DisposeComponents()
		{
			// Skipping the call when the container was never created avoids a
			// NullReferenceException.
			if (components != null)
			{
				components.Dispose();
			}
		}

	}

}
