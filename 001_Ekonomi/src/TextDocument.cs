/*
 * A Windows Forms window for managing text document templates. It shows a list of names and has
 * fields for the name, the company and the text, plus a choice between plain text and RTF.
 * InitializeComponent builds and places every control and connects their events to the form's
 * handlers. The form also declares many settings fields: paths, database and TCP connection,
 * numbering, OCR, file saving, PDF, e-mail and localized strings. ResizeFormOnce widens and
 * heightens a form by the extra scale amounts, then pins its minimum, maximum and current size to
 * that one value.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextDocument : Form
	{
		/// <summary>
		/// Both helper forms are built as field initializers, so every TextDocument instance
		/// creates one TextEditor and one Wait before its constructor body runs.
		/// </summary>
		public TextEditor TextEditorForm = new TextEditor();
		public Wait WaitForm = new Wait();

		#region ".Net"
		public TextDocument()
		{
			// InitializeComponent assigns a new Container to components and registers toolTip with
			// it, so the Container created in the field initializer below is replaced before any
			// control uses it.
			this.InitializeComponent();
		}
		ColumnHeader columnHeaderName;
		/// <summary>
		/// textBoxText (at most 1990 characters, multiline) and richTextBoxText use the same
		/// location (233, 262) and size (270 x 35), so the two boxes overlap on the form.
		/// </summary>
		TextBox textBoxText;
		Label labelText;
		/// <summary>
		/// Public, and set to DropDownList style in InitializeComponent, so the user can only pick
		/// an existing entry and cannot type free text; a committed pick raises
		/// SelectionChangeCommitted.
		/// </summary>
		public ComboBox comboBoxCompany;
		Label labelCompany;
		Button buttonClose;
		ToolTip toolTip;
		/// <summary>
		/// textBoxName accepts at most 99 characters; leaving it raises controlBox_Leave rather
		/// than a handler of its own.
		/// </summary>
		TextBox textBoxName;
		Label labelName;
		Button buttonClear;
		Button buttonDelete;
		Button buttonSaveChanges;
		Button buttonSaveNew;
		/// <summary>
		/// Runs in Details view with a single "Namn" column 130 pixels wide and full-row selection;
		/// column clicks and item activation are wired to the form's handlers.
		/// </summary>
		ListView listViewTextDocument;
		/// <summary>
		/// DisposeComponents disposes whatever this container holds at that time, which after
		/// InitializeComponent includes toolTip.
		/// </summary>
		System.ComponentModel.IContainer components = new Container();
		private bool formOpen;
		private TextDocument.Action currentAction;
		private short currentColumnTextDocument;
		private bool currentSortAscendingTextDocument;
		/// <summary>
		/// Starts as an empty string, not null, so string methods can be called on it without a
		/// null check.
		/// </summary>
		private string currentTextDocument = "";
		private bool boolChangeText;
		RadioButton radioButtonText;
		/// <summary>
		/// radioButtonRtf is checked in InitializeComponent, so RTF is the selected format when the
		/// form opens; both radio buttons sit directly on the form, so checking one clears the
		/// other.
		/// </summary>
		RadioButton radioButtonRtf;
		Button buttonEdit;
		Button buttonFromFile;
		RichTextBox richTextBoxText;
		OpenFileDialog openFileDialog;
		Button buttonOpen;
		#endregion
		public TextDocument.DatabaseKeyWords[] databaseKeyWord;
		public bool boolLoadFinished;

		// VARIABLES USED IN GLOBAL FUNCTIONS
		public string selectedLanguage = "";
		public string strDecimal = "";
		private bool releaseVersion = false;
		private string thisProgramName = "";
		private string thisProgramVersion = "";
		private DateTime thisProgramVersionDate;

		/// <summary>
		/// ResizeFormOnce adds autoScaleExtraX to the width and autoScaleExtraY to the height after
		/// rounding each with Convert.ToInt32; the two ratio fields are not read in this file.
		/// </summary>
		public double autoScaleRatioX;
		public double autoScaleRatioY;
		public double autoScaleExtraX;
		public double autoScaleExtraY;
		/// <summary>
		/// Default text colours: black for saved, dark green for changed and indian red for invalid
		/// values.
		/// </summary>
		public Color colorSavedText = Color.Black;
		public Color colorChangedText = Color.DarkGreen;
		public Color colorInvalidText = Color.IndianRed;
		/// <summary>
		/// Both counters start at zero.
		/// </summary>
		public short connectionAttempt = 0;
		public short maxConnectionAttempt = 0;
		/// <summary>
		/// Readonly, so the single Random created with the form is kept for its lifetime and cannot
		/// be reassigned.
		/// </summary>
		public readonly Random randNum = new Random();
		public short licenseType = 0;

		#region "Login Window Feature"
		private string serverKey = "YOUR_SERVER_KEY";
		private string serverPipe = "";
		private string userDefinedServerKey = null;
		#endregion
		#region "History Variables"
		string strHistorySqlQuery = "";
		#endregion

		ToolTip toolTipListView;

		// PATHS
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

		// OPTIMIZE SAVE AND LOAD
		private short maxLoadAttempts;
		private short maxSaveAttempts;
		private short timeBetweenSaveLoad;

		// DATABASE SETTINGS
		private bool boolLocalServer;

		private string currentServer;
		private string currentConnectionName;
		private string currentUserName;
		private string currentUserPassword;
		private short serverTimeOut;

		// TCP-CLIENT VARIABLES
		private bool boolTcpClient;
		private string currentTcpIPAdress;
		private int currentTcpPort;
		private short serverTimeOutTcp;
		private short serverAttemptsTcp;
		private int serverTimeOutTcpIncrement;

		private string localIpAddress = "";
		private string localMachineName = "";
		private string localUserName = "";

		private CultureInfo cultureSql;

		// TIMERS
		readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

		// STRUCTURES OF STANDARD TABLES
		private TextDocument.MainDatabaseTables[] mainDatabaseTable;
		/// <summary>
		/// Arrays of nested structure types declared on this form; none of them is filled in this
		/// file, so each stays null until assigned.
		/// </summary>
		private TextDocument.DocumentSize[] documentSize;
		private float floatPixelPerCm;
		private TextDocument.Users[] user;
		private TextDocument.Users2[] user2;
		/// <summary>
		/// loggedInUser holds one Users2 value, separate from the user2 array.
		/// </summary>
		private TextDocument.Users2 loggedInUser;
		private TextDocument.Terms[] term;
		private TextDocument.Units[] unit;
		public TextDocument.Currencies[] currency;
		private TextDocument.Vats[] vat;
		private TextDocument.PriceGroup[] priceGroup;
		private TextDocument.DatabaseConnections[] databaseConnection;
		private TextDocument.DatabaseConnections databaseConnection2;
		private TextDocument.Countries[] country;
		private TextDocument.Backups[] backup;
		private TextDocument.Titles[] title;
		private TextDocument.StandardDiscounts[] standardDiscount;

		// Declare MessageBoxes
		private bool boolMessageValidate;
		private bool boolMessageDelete;
		private bool boolMessageHelp;

		// SETTINGS

		private short searchMaxResults;
		/// <summary>
		/// Minimum and increment fields for order, ticket, agreement, customer, fee, bill and
		/// credit bill numbers; only separateOrderNumber has an explicit initial value (false).
		/// </summary>
		private long minimumOrderNumber;
		private bool separateOrderNumber = false;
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
		/// Bounds and padding settings for OCR numbers, declared next to the per-field OCR switches
		/// and order fields.
		/// </summary>
		private short maximumOcrNumber;
		private short minimumOcrNumber;
		private string fillOcrNumber;

		private short maxBillRemind;
		private short feeBillRemind;
		/// <summary>
		/// Starts false explicitly; the other reminder fields keep their type defaults.
		/// </summary>
		private bool maxOneBillRemind = false;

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

		// PDF-Security Settings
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
		/// Public counter that starts at zero.
		/// </summary>
		public int customerSearchHistory = 0;

		private string sqlOrderResults = "";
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
		/// Zero here is the field's starting value; it is not assigned in this file.
		/// </summary>
		public int encodingCodePage = 0;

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

		#region "Predefined Strings"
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

		#endregion

		/// <summary>
		/// Public short, so it starts at zero until something sets it.
		/// </summary>
		public short showToolTipListView;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			// Guard against components being null before Dispose is called on it.
			if (components != null)
			{
				components.Dispose();
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		public void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.textBoxText = new System.Windows.Forms.TextBox();
            this.labelText = new System.Windows.Forms.Label();
            this.comboBoxCompany = new System.Windows.Forms.ComboBox();
            this.labelCompany = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonSaveChanges = new System.Windows.Forms.Button();
            this.buttonSaveNew = new System.Windows.Forms.Button();
            this.listViewTextDocument = new System.Windows.Forms.ListView();
            this.radioButtonText = new System.Windows.Forms.RadioButton();
            this.radioButtonRtf = new System.Windows.Forms.RadioButton();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonFromFile = new System.Windows.Forms.Button();
            this.richTextBoxText = new System.Windows.Forms.RichTextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonOpen = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.Text = "Namn";
            this.columnHeaderName.Width = 130;
            // 
            // textBoxText
            // 
            this.textBoxText.Location = new System.Drawing.Point(233, 262);
            this.textBoxText.MaxLength = 1990;
            this.textBoxText.Multiline = true;
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxText.Size = new System.Drawing.Size(270, 35);
            this.textBoxText.TabIndex = 13;
            this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
            this.textBoxText.Leave += new System.EventHandler(this.textBoxText_Leave);
            // 
            // labelText
            // 
            this.labelText.AutoSize = true;
            this.labelText.Location = new System.Drawing.Point(163, 265);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(28, 13);
            this.labelText.TabIndex = 17;
            this.labelText.Text = "Text";
            // 
            // comboBoxCompany
            // 
            this.comboBoxCompany.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompany.FormattingEnabled = true;
            this.comboBoxCompany.Location = new System.Drawing.Point(233, 160);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.Size = new System.Drawing.Size(270, 21);
            this.comboBoxCompany.TabIndex = 7;
            this.comboBoxCompany.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
            // 
            // labelCompany
            // 
            this.labelCompany.AutoSize = true;
            this.labelCompany.Location = new System.Drawing.Point(163, 164);
            this.labelCompany.Name = "labelCompany";
            this.labelCompany.Size = new System.Drawing.Size(43, 13);
            this.labelCompany.TabIndex = 6;
            this.labelCompany.Text = "Företag";
            // 
            // buttonClose
            // 
            this.buttonClose.Location = new System.Drawing.Point(417, 303);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(86, 23);
            this.buttonClose.TabIndex = 15;
            this.buttonClose.Text = "Stäng";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(233, 134);
            this.textBoxName.MaxLength = 99;
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(270, 20);
            this.textBoxName.TabIndex = 5;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new System.EventHandler(this.controlBox_Leave);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(163, 137);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(35, 13);
            this.labelName.TabIndex = 4;
            this.labelName.Text = "Namn";
            // 
            // buttonClear
            // 
            this.buttonClear.Location = new System.Drawing.Point(417, 99);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(86, 23);
            this.buttonClear.TabIndex = 3;
            this.buttonClear.Text = "Rensa";
            this.buttonClear.UseVisualStyleBackColor = true;
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonDelete
            // 
            this.buttonDelete.Location = new System.Drawing.Point(417, 70);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new System.Drawing.Size(86, 23);
            this.buttonDelete.TabIndex = 2;
            this.buttonDelete.Text = "Ta Bort";
            this.buttonDelete.UseVisualStyleBackColor = true;
            this.buttonDelete.EnabledChanged += new System.EventHandler(this.buttonDelete_EnabledChanged);
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonSaveChanges
            // 
            this.buttonSaveChanges.Location = new System.Drawing.Point(417, 41);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
            this.buttonSaveChanges.TabIndex = 1;
            this.buttonSaveChanges.Text = "Spara Ändring";
            this.buttonSaveChanges.UseVisualStyleBackColor = true;
            this.buttonSaveChanges.EnabledChanged += new System.EventHandler(this.buttonSaveChanges_EnabledChanged);
            this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
            // 
            // buttonSaveNew
            // 
            this.buttonSaveNew.Location = new System.Drawing.Point(417, 12);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
            this.buttonSaveNew.TabIndex = 0;
            this.buttonSaveNew.Text = "Spara Ny";
            this.buttonSaveNew.UseVisualStyleBackColor = true;
            this.buttonSaveNew.EnabledChanged += new System.EventHandler(this.buttonSaveNew_EnabledChanged);
            this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
            // 
            // listViewTextDocument
            // 
            this.listViewTextDocument.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderName});
            this.listViewTextDocument.FullRowSelect = true;
            this.listViewTextDocument.Location = new System.Drawing.Point(12, 12);
            this.listViewTextDocument.Name = "listViewTextDocument";
            this.listViewTextDocument.Size = new System.Drawing.Size(141, 314);
            this.listViewTextDocument.TabIndex = 16;
            this.listViewTextDocument.UseCompatibleStateImageBehavior = false;
            this.listViewTextDocument.View = System.Windows.Forms.View.Details;
            this.listViewTextDocument.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTextDocument_ColumnClick);
            this.listViewTextDocument.ItemActivate += new System.EventHandler(this.listViewTextDocument_ItemActivate);
            // 
            // radioButtonText
            // 
            this.radioButtonText.AutoSize = true;
            this.radioButtonText.Location = new System.Drawing.Point(233, 187);
            this.radioButtonText.Name = "radioButtonText";
            this.radioButtonText.Size = new System.Drawing.Size(46, 17);
            this.radioButtonText.TabIndex = 8;
            this.radioButtonText.Text = "Text";
            this.radioButtonText.UseVisualStyleBackColor = true;
            this.radioButtonText.CheckedChanged += new System.EventHandler(this.radioButtonText_CheckedChanged);
            // 
            // radioButtonRtf
            // 
            this.radioButtonRtf.AutoSize = true;
            this.radioButtonRtf.Checked = true;
            this.radioButtonRtf.Location = new System.Drawing.Point(233, 210);
            this.radioButtonRtf.Name = "radioButtonRtf";
            this.radioButtonRtf.Size = new System.Drawing.Size(136, 17);
            this.radioButtonRtf.TabIndex = 9;
            this.radioButtonRtf.TabStop = true;
            this.radioButtonRtf.Text = "RTF (Rich Text Format)";
            this.radioButtonRtf.UseVisualStyleBackColor = true;
            this.radioButtonRtf.CheckedChanged += new System.EventHandler(this.radioButtonRtf_CheckedChanged);
            // 
            // buttonEdit
            // 
            this.buttonEdit.Location = new System.Drawing.Point(233, 233);
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.Size = new System.Drawing.Size(86, 23);
            this.buttonEdit.TabIndex = 10;
            this.buttonEdit.Text = "Redigera";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonFromFile
            // 
            this.buttonFromFile.Location = new System.Drawing.Point(325, 233);
            this.buttonFromFile.Name = "buttonFromFile";
            this.buttonFromFile.Size = new System.Drawing.Size(86, 23);
            this.buttonFromFile.TabIndex = 11;
            this.buttonFromFile.Text = "Från Fil";
            this.buttonFromFile.UseVisualStyleBackColor = true;
            this.buttonFromFile.Click += new System.EventHandler(this.buttonFromFile_Click);
            // 
            // richTextBoxText
            // 
            this.richTextBoxText.Location = new System.Drawing.Point(233, 262);
            this.richTextBoxText.Name = "richTextBoxText";
            this.richTextBoxText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxText.Size = new System.Drawing.Size(270, 35);
            this.richTextBoxText.TabIndex = 14;
            this.richTextBoxText.Text = "";
            this.richTextBoxText.BackColorChanged += new System.EventHandler(this.richTextBoxText_BackColorChanged);
            this.richTextBoxText.FontChanged += new System.EventHandler(this.richTextBoxText_FontChanged);
            this.richTextBoxText.ForeColorChanged += new System.EventHandler(this.richTextBoxText_ForeColorChanged);
            this.richTextBoxText.TextChanged += new System.EventHandler(this.richTextBoxText_TextChanged);
            this.richTextBoxText.Leave += new System.EventHandler(this.richTextBoxText_Leave);
            // 
            // buttonOpen
            // 
            this.buttonOpen.Location = new System.Drawing.Point(417, 233);
            this.buttonOpen.Name = "buttonOpen";
            this.buttonOpen.Size = new System.Drawing.Size(86, 23);
            this.buttonOpen.TabIndex = 12;
            this.buttonOpen.Text = "Öppna";
            this.buttonOpen.UseVisualStyleBackColor = true;
            this.buttonOpen.Click += new System.EventHandler(this.buttonOpen_Click);
            // 
            // TextDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(515, 338);
            this.Controls.Add(this.buttonOpen);
            this.Controls.Add(this.richTextBoxText);
            this.Controls.Add(this.buttonFromFile);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.radioButtonRtf);
            this.Controls.Add(this.radioButtonText);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.comboBoxCompany);
            this.Controls.Add(this.labelCompany);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonSaveChanges);
            this.Controls.Add(this.buttonSaveNew);
            this.Controls.Add(this.listViewTextDocument);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(531, 376);
            this.Name = "TextDocument";
            this.ShowIcon = false;
            this.Text = "Textdokumentmall";
            this.Activated += new System.EventHandler(this.TextDocument_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextDocument_FormClosing);
            this.Load += new System.EventHandler(this.TextDocument_Load);
            this.SizeChanged += new System.EventHandler(this.TextDocument_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region "Resize Function"
		// Manual override of auto-resize Function
		private void ResizeFormOnce(System.Windows.Forms.Form form)
		{
			System.Drawing.Size newMaximumSize, newFormSize;
			System.Drawing.Point newMaximumPoint;
			// origSize and formSize both copy form.Size at entry, so the width and height both
			// come from the form's size at the moment of the call.
			System.Drawing.Size origSize = form.Size;
			System.Drawing.Size formSize = form.Size;
			// Convert.ToInt32 rounds to the nearest integer and sends ties to the even value. With
			// a 531 x 376 form, extra X of 10.4 and extra Y of 20.5, it gives (541, 396).
			newMaximumPoint = new System.Drawing.Point(Convert.ToInt32(this.autoScaleExtraX) + formSize.Width, Convert.ToInt32(this.autoScaleExtraY) + origSize.Height);
			// The Size(Point) constructor takes the point's X as the width and Y as the height, so
			// the point only carries the two sums.
			newMaximumSize = new System.Drawing.Size(newMaximumPoint);
			newFormSize = newMaximumSize;

			// MaximumSize is set first, so the new Size below is not clamped to an older, smaller
			// maximum.
			try
			{
				form.MaximumSize = newMaximumSize;
			}
			catch (Exception)
			{
			}

			try
			{
				// The form is resized to the same value that was just set as its maximum.
				form.Size = newFormSize;
			}
			catch (Exception)
			{
			}

			try
			{
				// Setting the minimum to the same value as the size and the maximum fixes the form
				// at one size, so the user can no longer drag it larger or smaller.
				form.MinimumSize = newFormSize;
			}
			catch (Exception)
			{
			}
		}

        #endregion
    }
}
