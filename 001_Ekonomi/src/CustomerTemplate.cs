/*
 * Declares the state of a Windows Forms customer-template form: its buttons, list view and input
 * controls, the fields holding the current list sort, and a large set of settings defaults for
 * numbering, OCR, file saving, PDF output, email and display text. The fields are instance state,
 * so every method of the class reads and writes the same values for a given form object. Most
 * settings carry literal initial values, and the lookup arrays start empty rather than null. The
 * one method here, DisposeComponents, releases the component container only when one exists.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using Microsoft.Win32;
using System.Management;
using ZXing;
using BarcodeLib;


namespace Ekonomi
{
	public partial class CustomerTemplate : Form
	{
		#region Form Designer Variables
		
			/// <summary>
			/// These control fields have no initializer, so each one stays null until code assigns
			/// a control to it, and any use before that throws NullReferenceException.
			/// </summary>
			private Button buttonClose;
			private Button buttonClear;
			private Button buttonDelete;
			private Button buttonSaveChanges;
			private Button buttonSaveNew;
			private ListView listView;
			private ColumnHeader columnHeaderName;
			/// <summary>
			/// May be null; DisposeComponents checks for null before calling Dispose on it.
			/// </summary>
			private IContainer components;
			
			/// <summary>
			/// Without initializers these start as false, 0, false and null, so the sort state
			/// begins at column 0 in the descending direction of the flag until code sets it.
			/// </summary>
			private bool formOpen;
			private short currentColumn;
			private bool currentSortAscending;
			private string currentCustomerTemplate;
			
			/// <summary>
			/// Public access lets code outside this class read or replace these controls directly,
			/// not only through the form's own methods.
			/// </summary>
			public CheckBox checkBoxCustomerIgnore;
			public Label labelCustomerCampaign;
			public ComboBox comboBoxCustomerCampaign;
			public CheckBox checkBoxPrintFileIgnore;
			public CheckBox checkBoxPrintIgnore;

			public CheckBox checkBoxBillRemindIgnore;
			private GroupBox groupBoxCustomerBill;
			public ComboBox comboBoxCustomerLateFee;
			public CheckBox checkBoxCustomerLateFee;
			private Label labelCustomerInterest;
			public ComboBox comboBoxCustomerInterest;
			public ComboBox comboBoxCustomerBillFee;
			public CheckBox checkBoxCustomerBillFee;
			public ComboBox comboBoxCustomerFee;
			public CheckBox checkBoxCustomerFee;
			private Label labelCustomerBillIntervall;
			public ComboBox comboBoxCustomerBillIntervall;
			public CheckBox checkBoxCustomerBillScheme;
			public CheckBox checkBoxCustomerNoVat;
			public CheckBox checkBoxCustomerBillSameAddress;
			public ComboBox comboBoxCustomerCountry;
			private Label labelCustomerBillCountry;
			private Label labelCustomerTerms;
			private Label labelCustomerPrice;
			public ComboBox comboBoxCustomerTerms;
			public ComboBox comboBoxCustomerPrice;
			private Label labelName;
			private TextBox textBoxName;
			private ToolTip toolTip;
			public Button buttonSelect;
			/// <summary>
			/// Public and uninitialized, so it starts false.
			/// </summary>
			public bool boolChangeText;
			private Label labelCustomerDeliveryTerms;
			public ComboBox comboBoxCustomerDeliveryTerms;
			/// <summary>
			/// Starts false because it has no initializer.
			/// </summary>
			private bool edit;
			
		#endregion
		
		#region Global Variables
			
			/// <summary>
			/// Stays false until code sets it; the field has no initializer.
			/// </summary>
			public bool boolLoadFinished;
			public string selectedLanguage;
			public string strDecimal;
			
			/// <summary>
			/// Initialized to true, unlike the other flags here, which default to false.
			/// </summary>
			private bool releaseVersion = true;
			
			private string thisProgramName = "Hyra Köp";
			private string thisProgramVersion = "4.0.2";
			private DateTime thisProgramVersionDate = new DateTime(2018, 1, 19);

			/// <summary>
			/// No initializers, so all four start at 0.0 until assigned.
			/// </summary>
			public double autoScaleRatioX;
			public double autoScaleRatioY;
			public double autoScaleExtraX;
			public double autoScaleExtraY;

			/// <summary>
			/// Three distinct default text colors (black, red, dark orange); they are public, so
			/// other code can change them at runtime.
			/// </summary>
			public Color colorSavedText = Color.Black;
			public Color colorChangedText = Color.Red;
			public Color colorInvalidText = Color.DarkOrange;
			
			/// <summary>
			/// The attempt counter starts at 1, not 0, against a ceiling of 20; both are short, so
			/// neither can exceed 32767.
			/// </summary>
			public short connectionAttempt = 1;
			public short maxConnectionAttempt = 20;
			/// <summary>
			/// Readonly fixes the Random reference for the life of the form, but calls such as Next
			/// still change its internal state.
			/// </summary>
			public readonly Random randNum = new Random();

			public short licenseType = 0;
			private string serverKey = "";
			/// <summary>
			/// In a regular string literal each doubled backslash is one character, so the runtime
			/// value is \\.\pipe\Ekonomi\ , which is the Windows named-pipe path form.
			/// </summary>
			private string serverPipe = "\\\\.\\pipe\\Ekonomi\\";
			
			private string userDefinedServerKey = "";
			
			/// <summary>
			/// Starts null; nothing in this declaration gives it a query.
			/// </summary>
			private string strHistorySqlQuery;
			private ToolTip toolTipListView;

			/// <summary>
			/// All directory paths start as empty strings rather than null, so reading one before
			/// assignment returns "" instead of throwing when a string method is called on it.
			/// </summary>
			public string mainDirectory = "";			
			private string formDirectory = "";			
			private string tempDirectory = "";
			private string serverDirectory = "";
			private string binDirectory = "";
			private string resourcesDirectory = "";
			private string exeDirectory = "";
			private string databaseDirectory = "";			
			private string backupDirectory = "";
			private string templateDirectory = "";
			private string webDirectory = "";
			
			/// <summary>
			/// Limits kept as short values: 60 load attempts, 10 save attempts and a spacing value
			/// of 2; the units of the spacing are not shown.
			/// </summary>
			private short maxLoadAttempts = 60;
			private short maxSaveAttempts = 10;
			private short timeBetweenSaveLoad = 2;
			
			private bool boolLocalServer;			
			private string currentServer;
			private string currentConnectionName;
			private string currentUserName;
			private string currentUserPassword;
			/// <summary>
			/// The SQL server timeout starts at 60, the same value as the TCP timeout below.
			/// </summary>
			private short serverTimeOut = 60;
			
			/// <summary>
			/// Explicitly false; currentTcpIPAdress starts null and currentTcpPort starts at 0
			/// because neither has an initializer.
			/// </summary>
			private bool boolTcpClient = false;
			private string currentTcpIPAdress;
			private int currentTcpPort;						
			private short serverTimeOutTcp = 60;
			/// <summary>
			/// TCP defaults: 3 attempts and an int increment of 30.
			/// </summary>
			private short serverAttemptsTcp = 3;
			private int serverTimeOutTcpIncrement = 30;
			
			private string localIpAddress;
			private string localMachineName;
			private string localUserName;
			
			/// <summary>
			/// Starts null until a CultureInfo is assigned.
			/// </summary>
			private CultureInfo cultureSql;

			/// <summary>
			/// A Windows Forms Timer raises Tick on the UI thread and is disabled after
			/// construction; readonly keeps the same timer object for the whole life of the form.
			/// </summary>
			private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
			
			#region Global Arrays
			
				//Create mainDatabaseTable array
				private MainDatabaseTables[] mainDatabaseTable = new MainDatabaseTables[0];			
				
				//Create documentSize array
				private DocumentSize[] documentSize = new DocumentSize[0];

				/// <summary>
				/// Starts at 0f because it has no initializer.
				/// </summary>
				private float floatPixelPerCm;
				
				//Create user array
				private Users[] user = new Users[0];			
				
				//Create user2 array
				private Users2[] user2 = new Users2[0];			
				
				//Create loggedInUser array
				private Users2 loggedInUser = new Users2();
				
				//Create term array
				private Terms[] term = new Terms[0];			
				
				//Create unit array
				private Units[] unit = new Units[0];			
				
				//Create currency array
				public Currencies[] currency = new Currencies[0];			
				
				//Create vat array
				private Vats[] vat = new Vats[0];			
				
				//Create priceGroup array
				private PriceGroup[] priceGroup = new PriceGroup[0];			
				
				//Create databaseConnection array
				private DatabaseConnections[] databaseConnection = new DatabaseConnections[0];			
				/// <summary>
				/// A single DatabaseConnections object, separate from the empty databaseConnection
				/// array above it.
				/// </summary>
				private DatabaseConnections databaseConnection2 = new DatabaseConnections();
				
				//Create country array
				private Countries[] country = new Countries[0];			
				
				//Create backup array
				private Backups[] backup = new Backups[0];			
				
				//Create title array
				private Titles[] title = new Titles[0];			
				
				//Create standardDiscount array
				private StandardDiscounts[] standardDiscount = new StandardDiscounts[0];

			#endregion

			//OperationMessageText
			private bool boolMessageValidate;
			/// <summary>
			/// The message flags default to false.
			/// </summary>
			private bool boolMessageDelete;
			private bool boolMessageHelp;
			
			//System Settings
			private short searchMaxResults = 20;
			/// <summary>
			/// Each counter pairs a long minimum with an int increment; the long type lets the
			/// minimum go past int's 2147483647 limit.
			/// </summary>
			private long minimumOrderNumber = 10000;
			private bool separateOrderNumber = true;
			private int increamentOrderNumber = 1;
			private long minimumTicketNumber = 0;
			private int increamentTicketNumber = 1;
			private long minimumAgreementNumber = 0;
			private int increamentAgreementNumber = 1;
			private long minimumCustomerNumber = 10000;
			private int increamentCustomerNumber = 1;
			/// <summary>
			/// Defaults to true, alongside a customer-number minimum of 10000 and an increment of
			/// 1.
			/// </summary>
			private bool generateCustomerNumber = true;
			private long minimumFeeNumber = 0;
			private int increamentFeeNumber = 1;			

			//File Savings Settings	
			private bool useAdvancedFileSettings = false;
			/// <summary>
			/// Plain file-name strings; they are resolved only when combined with a directory
			/// elsewhere.
			/// </summary>
			private string fileNameFileSettings = "FileSettings.dll";
			private string fileNameFileUsers = "FileUsers.dll";
			private short currentPasswordSecurity;
			
			//Bill & Credit Bill Settings
			private long minimumBillNumber = 0;
			/// <summary>
			/// Bill and credit-bill counters both default to a minimum of 0 and an increment of 1.
			/// </summary>
			private int increamentBillNumber = 1;
			
			private long minimumCreditBillNumber = 0;
			private int increamentCreditBillNumber = 1;
			
			//OCR Settings
			private bool ocrUse =  false;

			/// <summary>
			/// All three parts default to on, with the distinct order values 1, 2 and 3.
			/// </summary>
			private bool ocrCustomerNumber = true;
			private bool ocrBillNumber = true;
			private bool ocrOrganisationNumber = true;

			private short ocrCustomerNumberOrder = 1;
			private short ocrBillNumberOrder = 2;
			private short ocrOrganisationNumberOrder = 3;

			/// <summary>
			/// The minimum of 8 lies below the maximum of 24; the fill value is a one-character
			/// string, not a char.
			/// </summary>
			private short maximumOcrNumber = 24;
			private short minimumOcrNumber = 8;
			private string fillOcrNumber = "0";
			
			//Bill Remind Settings
			private short maxBillRemind = 2;
			/// <summary>
			/// Defaults: at most 2 reminders and a fee value of 1; maxOneBillRemind is false.
			/// </summary>
			private short feeBillRemind = 1;
			private bool maxOneBillRemind = false;
			private bool boolRebillRees = true;
			private bool boolUpdateFeeDescription = true;
			/// <summary>
			/// The Swedish default text is a mutable field, so it can be replaced at runtime.
			/// </summary>
			private string strUpdateFeeDescription = "Avgift för senkomna betalningar";
			
			//File Print/Save Settings	
			private short intDecimals = 2;

			/// <summary>
			/// Image output defaults: 300 for resolution, 24 for bit depth, the "pdf" format and no
			/// transparency.
			/// </summary>
			private bool saveFileAuto = false;
			private short saveFileResolution = 300;
			private short saveFileBit = 24;
			private string saveFileFormat = "pdf";
			private bool saveFileTransparent = false;	
			
			/// <summary>
			/// Base file names per document kind, kept in Swedish and mutable; the matching path
			/// fields below default to empty strings.
			/// </summary>
			private string saveFileNameBill = "Faktura";
			private string saveFileNameBillRemind = "Betalningspåminnelse";
			private string saveFileNameCreditBill = "Kreditfaktura";			
			private string saveFileNameDocumentCustomer = "Kundlista";
			private string saveFileNameDocumentAgreement = "Hyresavtal";
			private string saveFileNameDocumentCancel = "Avbrutna_hyresavtal";
			private string saveFileNameOffer = "Offert";
			
			private string saveFilePathBill = "";
			private string saveFilePathBillRemind = "";
			private string saveFilePathCreditBill = "";			
			private string saveFilePathDocumentCustomer = "";
			private string saveFilePathDocumentAgreement = "";
			private string saveFilePathDocumentCancel = "";
			private string saveFilePathOffer = "";

			/// <summary>
			/// The print-date and document-date flags for every document kind default to true.
			/// </summary>
			private bool saveFileBillPrintDate = true;
			private bool saveFileBillRemindPrintDate = true;
			private bool saveFileCreditBillPrintDate = true;
			private bool saveFileDocumentCustomerPrintDate = true;
			private bool saveFileDocumentAgreementPrintDate = true;
			private bool saveFileDocumentCancelPrintDate = true;
			private bool saveFileOfferPrintDate = true;

			private bool saveFileBillDocumentDate = true;
			private bool saveFileBillRemindDocumentDate = true;
			private bool saveFileCreditBillDocumentDate = true;
			private bool saveFileDocumentCustomerDocumentDate = true;
			private bool saveFileDocumentAgreementDocumentDate = true;
			private bool saveFileDocumentCancelDocumentDate = true;
			private bool saveFileOfferDocumentDate = true;

			/// <summary>
			/// PDF metadata fields start as empty strings.
			/// </summary>
			private string pdfTitle = "";
			private string pdfAuthor = "";
			private string pdfSubject = "";
			private string pdfKeywords = "";  
			
			/// <summary>
			/// PDF security defaults to off for each of the six document kinds listed.
			/// </summary>
			private bool pdfSecurityBill = false;
			private bool pdfSecurityBillRemind = false;
			private bool pdfSecurityCreditBill = false;
			private bool pdfSecurityDocumentAgreement = false;
			private bool pdfSecurityDocumentCustomer = false;
			private bool pdfSecurityDocumentCancel = false;

			private string pdfUserPassword = "";
			private string pdfOwnerPassword = "";
			/// <summary>
			/// Only the 40-bit encryption flag defaults to true; every pdfPermit flag defaults to
			/// false.
			/// </summary>
			private bool pdfEncrypted40Bit = true;
			private bool pdfPermitAccessibilityExtractContent = false;
			private bool pdfPermitAnnotations = false;
			private bool pdfPermitAssembleDocument = false;
			private bool pdfPermitExtractContent = false;
			private bool pdfPermitFormsFill = false;
			private bool pdfPermitFullQualityPrint = false;
			private bool pdfPermitModifyDocument = false;
			private bool pdfPermitPrint = false;
			
			//Other Settings			
			private bool boolOptimizePerformance;			
			/// <summary>
			/// The drop-down limit defaults to 24, and fillCustomerComboBoxes defaults to true.
			/// </summary>
			private short maxDropDown = 24;			
			private bool fillCustomerComboBoxes = true;
			
			/// <summary>
			/// Insert and ask defaults differ: both agreement flags are true, while the cancel pair
			/// is true for insert and false for ask.
			/// </summary>
			private bool boolInsertDocumentAgreement = true;
			private bool boolInsertDocumentAgreementAsk = true;
			private bool boolInsertDocumentCancel = true;
			private bool boolInsertDocumentCancelAsk = false;

			private bool boolAdvancedSearchAuto = false;
			private bool boolAdvancedSearchOpen = false;

			/// <summary>
			/// Defaults: both unmark flags off, with a day count of 14.
			/// </summary>
			private bool boolUnmarkNewAuto = false;			
			private bool boolUnmarkNewDays = false;			
			private short intUnmarkNewDays = 14;
			
			private bool boolIncludeAllSubstrings = false;
			/// <summary>
			/// Public int initialized to -1 instead of the default 0.
			/// </summary>
			public int customerSearchHistory = -1;

			/// <summary>
			/// Starts null; it has no initializer.
			/// </summary>
			private string sqlOrderResults;

			//Email Settings
			private string emailSmptServer;
			private string emailPort;
			/// <summary>
			/// 20000 fits in a short, whose maximum is 32767; a value above that would not compile
			/// into this field.
			/// </summary>
			private short emailTimeOut = 20000;
			private string emailPickupDirectoryLocation = "";
			private bool emailSpecifiedPickupDirectory = false;
			private string emailFileName = "eMail.htm";
			/// <summary>
			/// Wait value 200 and count 0, both short.
			/// </summary>
			private short emailWait = 200;
			private short emailMax = 0;
			/// <summary>
			/// emailUsername, emailPassword and emailPort below have no initializer and start null;
			/// emailSsl starts false.
			/// </summary>
			private bool emailPreventSleepMode = false;
			private string emailUsername;
			private string emailPassword;
			private bool emailSsl;
			
			/// <summary>
			/// A standard culture name (Swedish, Sweden) stored as a string, not as a CultureInfo.
			/// </summary>
			private string cultureName = "sv-SE";
			
			/// <summary>
			/// Public code page value, starting at 0.
			/// </summary>
			public int encodingCodePage = 0;

			/// <summary>
			/// Public int limit with a default of 20.
			/// </summary>
			public int intUpdateCurrentListMax = 20;
			
			public int noteFileOption = 0;
			/// <summary>
			/// Verbatim empty folder string; the option field above it defaults to 0.
			/// </summary>
			public string noteFileFolder = @"";
			
			public int customerFileOption = 0;
			/// <summary>
			/// Same pattern as the note settings: option 0 and an empty folder.
			/// </summary>
			public string customerFileFolder = @"";
			
			/// <summary>
			/// Text-document file defaults: base name "Textfil", an empty path and the date flag
			/// on.
			/// </summary>
			public string saveFileNameTextDocument = "Textfil";
			public string saveFilePathTextDocument = "";
			public bool saveFileDateTextDocument = true;

			/// <summary>
			/// All four city and country helper flags default to true.
			/// </summary>
			public bool customerAddCities = true;
			public bool customerAddCitiesCapital = true;
			public bool customerSuggestCity = true;
			public bool customerSuggestCountry = true;
			
		#endregion
		
		#region Translatable Strings
			
			//Standard
			private string strStandard_CustomerName = "Kundnamn";			
			/// <summary>
			/// Display strings default to Swedish text and are neither const nor readonly, so a
			/// language switch can overwrite them at runtime.
			/// </summary>
			private string strStandard_CustomerNumber = "Kundnummer";
			private string strStandard_OrgNr = "Organisationsnummer";
			private string strStandard_Order = "Ordernummer";
			private string strStandard_OrderAgreement = "Avtalsordernummer";
			private string strStandard_OrderService = "Serviceordernummer";
			private string strStandard_OrderFee = "Avgiftsordernummer";
			private string strStandard_Bill = "Fakturanummer";
			private string strStandard_BillRemind = "Betalningspåminnelsenummer";
			private string strStandard_CreditBill = "Kreditfakturanummer";
			private string strStandard_Payment = "Betalningsnummer";
			private string strStandard_OCRfile = "OCR-fil";
			private string strStandard_Customer = "Kund";
			private string strStandard_All = "Alla";
			private string strStandard_Yes = "Ja";
			private string strStandard_No = "Nej";           
			private string strStandard_UnknownFormat = "Okänt format";
			private string strStandard_Message = "Meddelande";
			private string strStandard_ErrorMessage = "Felmeddelande";
			private string strStandard_QuestionMessage = "Frågemeddelande";
			private string strStandard_CouldNotFindAny = "Kunde ej hitta någon/något/några";
			private string strStandard_ThatMatchesCriteria = "som matchar sökkriteriet.";
			private string strStandard_Bills = "Fakturor";
			private string strStandard_BillReminds = "Betalningspåminnelser";
			private string strStandard_CreditBills = "Kreditfakturor";
			private string strStandard_Document = "Dokument";
			private string strStandard_Documents = "Dokument";
			private string strStandard_DocumentCustomer = "Dokument";
			private string strStandard_DocumentsCustomer = "Dokuments.lista";
			private string strStandard_DocumentAgreement = "Hyresavtal";
			private string strStandard_DocumentsAgreement = "Hyresavtal";
			private string strStandard_DocumentCancel = "Avbrutet hyresavtal";
			private string strStandard_DocumentsCancel = "Avbrutna hyresavtal";
			private string strStandard_Offer = "Offert";
			private string strStandard_Offers = "Offerter";
			private string strStandard_Template = "Mall";
			private string strStandard_TemplateService = "Mall";
			private string strStandard_TemplateAgreement = "Hyresmall";
			private string strStandard_TemplateFee = "Avgiftsmall";
			private string strStandard_CancelConfirm = "Avbrottsbekräftelse";
			private string strStandard_Ticket = "Tipskupongnummer";
			private string strStandard_Tickets = "Tipskuponger";
			private string strStandard_Note = "Notering";
			private string strStandard_TableNote = "Note";
			private string strStandard_Email = "E-post";			
			private string strStandard_EmailTemplate = "E-postmall";						
			private string strStandard_NewName = "Nytt namn";			
			private string strStandard_Search = "Sök";
			private string strStandard_PrimaryConnection = "Huvud";
			private string strStandard_Company = "Företag";			
			private string strStandard_OurReference = "Vår ref.";
			private string strStandard_YourReference = "Er ref.";
			private string strStandard_Verification = "Verifikation";
			private string strStandard_SearchString = "Sökord";
			private string strStandard_Terminated = "Avslutad";
			private string strStandard_StockTransaction = "Lagersaldoändrning";			
			private string strStandard_Custom = "Anpassat format";
			private string strStandard_Files = "Filer";
			private string strStandard_TextDocument = "Textdokument";
			private string strStandard_PrintedFile = "Utskriven fil";
			private string strStandard_StoredFileDatabase = "Databaslagrad fil";
			private string strStandard_StoredFileDirectory = "Mapplagrad fil";
			private string strStandard_CreatedFiles = "Skapade filer";
			private string strStandard_None = "Ingen";

		#endregion

		/// <summary>
		/// Public short outside the regions, starting at 0.
		/// </summary>
		public short showToolTipListView;

		#region Functions

			/// <summary>
			/// Disposing the IContainer disposes the components added to it; the null check avoids
			/// a NullReferenceException when no container was created.
			/// </summary>
			private void DisposeComponents (){
				if (components != null){
					components.Dispose();
				}
			}

		#endregion
	}
}
