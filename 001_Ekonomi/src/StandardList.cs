/*
 * A Windows Forms window for editing one list of records: a single-column details list view on the
 * left, up to three captioned text boxes in the middle, and five action buttons stacked on the
 * right. Columns 2 and 3 each also have a check box placed on the same row as their label.
 * InitializeComponent creates the controls, lays them out and subscribes handlers for text
 * changes, focus leaving, check changes, column-header clicks, item activation and the form's
 * Load, Activated, Resize and FormClosing events. The form also holds per-column metadata, sort
 * state, connection, numbering, file, email and interface-text fields. ResizeFormOnce pins a form
 * to one enlarged size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi {
  public partial class StandardList : System.Windows.Forms.Form {
   /// <summary>
   /// Designer-created controls. They are null until InitializeComponent has run, because that
   /// method is where each one is instantiated, positioned and given its event handlers.
   /// </summary>
   private System.Windows.Forms.Button buttonClose;
   private System.Windows.Forms.TextBox textBoxColumn1;
   private System.Windows.Forms.Label labelColumn1;
   private System.Windows.Forms.Button buttonClear;
   private System.Windows.Forms.Button buttonDelete;
   private System.Windows.Forms.Button buttonSaveChanges;
   private System.Windows.Forms.Button buttonSaveNew;
   private System.Windows.Forms.ListView listView;
   private System.Windows.Forms.ColumnHeader columnHeaderName;
   private System.Windows.Forms.TextBox textBoxColumn2;
   private System.Windows.Forms.Label labelColumn2;
   private System.Windows.Forms.TextBox textBoxColumn3;
   private System.Windows.Forms.Label labelColumn3;
   private System.Windows.Forms.CheckBox checkBoxColumn2;
   private System.Windows.Forms.CheckBox checkBoxColumn3;
   /// <summary>
   /// Only DisposeComponents reads this, and InitializeComponent never assigns it, so the container
   /// can still be null at disposal time.
   /// </summary>
   private System.ComponentModel.Container components;

   private bool formOpen;
   /// <summary>
   /// Sort column, sort direction and current record id have no initializers, so they start as 0,
   /// false and null until something assigns them.
   /// </summary>
   private short currentColumn;
   private bool currentSortAscending;
   private string currentID;
   
   /// <summary>
   /// Table identifiers and display text start as null because they have no initializer.
   /// </summary>
   private string tableName;
   private string tableNameID;
   private string tableText;
   
   /// <summary>
   /// The suffix 1 to 3 groups the fields into one set per column, in step with the 1 to 3 suffix
   /// on textBoxColumn, labelColumn and checkBoxColumn. Each set holds a column name, caption text,
   /// DataType, maximum value (long), maximum width (short) and required flag.
   /// </summary>
   private string columnName1;
   private string columnName2;
   private string columnName3;
   private string columnText1;
   private string columnText2;
   private string columnText3;
   private DataType columnType1;
   private DataType columnType2;
   private DataType columnType3;
   private long columnMaxValue1;
   private long columnMaxValue2;
   private long columnMaxValue3;
   private short columnMaxWidth1;
   private short columnMaxWidth2;
   private short columnMaxWidth3;
   private bool columnRequired1;
   private bool columnRequired2;
   private bool columnRequired3;
   
   /// <summary>
   /// Left null here; it holds no entries until an array is assigned.
   /// </summary>
   private string[] referenceTable;

   /// <summary>
   /// Public and initialised to false, so any code holding the form can test it.
   /// </summary>
   public bool boolLoadFinished=false;

   /// <summary>
   /// Public strings with no initializer, so both are null until a caller or the form sets them.
   /// </summary>
   public string selectedLanguage;
   public string strDecimal;
   private bool releaseVersion;
   private string thisProgramName;
   private string thisProgramVersion;
   private DateTime thisProgramVersionDate;

   /// <summary>
   /// All four scale values default to 0. ResizeFormOnce reads only the two Extra values, so with
   /// the defaults it pins a form at its current size.
   /// </summary>
   public double autoScaleRatioX=0;
   public double autoScaleRatioY=0;
   public double autoScaleExtraX=0;
   public double autoScaleExtraY=0;

   /// <summary>
   /// Public text colours with defaults: SystemColors.ControlText, blue and red. Because they are
   /// public, a caller can replace them.
   /// </summary>
   public Color colorSavedText=SystemColors.ControlText;
   public Color colorChangedText=Color.Blue;
   public Color colorInvalidText=Color.Red;

   /// <summary>
   /// Counter and ceiling for connection attempts, starting at 0 with a limit of 10.
   /// </summary>
   public short connectionAttempt=0;
   public short maxConnectionAttempt=10;
   /// <summary>
   /// A single Random instance created with the form and never reassigned, because it is readonly.
   /// Every draw from it shares one seed sequence.
   /// </summary>
   public readonly Random randNum=new Random();
  
   public short licenseType=0;
   private string serverKey;
   private string serverPipe;
   /// <summary>
   /// Both strings start empty rather than null, so they can be compared or concatenated without a
   /// null check.
   /// </summary>
   private string userDefinedServerKey="";
   
   private string strHistorySqlQuery="";

   private ToolTip toolTipListView;
   
   //Directory
   public string mainDirectory;
   /// <summary>
   /// Directory paths have no initializer and start as null.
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
   
   //Settings
   private short maxLoadAttempts;
   private short maxSaveAttempts;
   private short timeBetweenSaveLoad;

     /// <summary>
     /// The connection defaults to a local server with empty server, connection, user and password
     /// strings and a timeout value of 300.
     /// </summary>
     private bool boolLocalServer=true;
     private string currentServer="";
     private string currentConnectionName="";
     private string currentUserName="";
     private string currentUserPassword="";
     private short serverTimeOut=300;
     
     /// <summary>
     /// TCP use starts off. The TCP address is empty, and the port, timeout and attempt fields
     /// default to 0 because they have no initializer.
     /// </summary>
     private bool boolTcpClient=false;
     private string currentTcpIPAdress="";
     private int currentTcpPort;
     private short serverTimeOutTcp;
     private short serverAttemptsTcp;
     private int serverTimeOutTcpIncrement;

   //MachineInfo
   private string localIpAddress;
   private string localMachineName;
   private string localUserName;

   /// <summary>
   /// CultureInfo field kept separate from cultureName. It is null until assigned.
   /// </summary>
   private System.Globalization.CultureInfo cultureSql;
   
  /// <summary>
  /// Arrays of lookup records, plus the single loggedInUser and databaseConnection2 records. All
  /// are null until assigned, so code that reads them needs them filled first.
  /// </summary>
  private MainDatabaseTables[] mainDatabaseTable;
  private DocumentSize[] documentSize;
  /// <summary>
  /// A float scale factor with no initializer, so it is 0 until set.
  /// </summary>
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
  /// Each numbered document kind pairs a long minimum with an int increment. Customer numbers add
  /// the generateCustomerNumber flag, and order numbers add separateOrderNumber.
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

  private bool useAdvancedFileSettings=false;//Default false
  
  //Only on server
  private string fileNameFileSettings;
  private string fileNameFileUsers;
  
  #region SecuritySettings
  private readonly System.Windows.Forms.Timer timerWait;//To wait x seconds after a user have inputed password x times
  private short currentPasswordSecurity;//0 = Not logged in, 1 = The password was invalid, 2 = It is valid
  #endregion
  
  #region BillNumberingSettings
  private long minimumBillNumber;
  private int increamentBillNumber;
  #endregion
  
  #region CreditBillNumberingSettings
  private long minimumCreditBillNumber;
  private int increamentCreditBillNumber;
  #endregion

  #region OcrSettings
  private bool ocrUse=false;//Should we use OCR on bill?
  private bool ocrCustomerNumber=false;//Should we use customer number in this field
  private bool ocrBillNumber=true;//Should we use bill number in this field
  private bool ocrOrganisationNumber=false;//Should we use organisation_number in this field
  private short ocrCustomerNumberOrder=1;//What order should we print field
  private short ocrBillNumberOrder=2;//What order should we print field
  private short ocrOrganisationNumberOrder=2;//What order should we print field
  /// <summary>
  /// The maximum and minimum both default to 11, so with the defaults the two bounds are equal.
  /// </summary>
  private short maximumOcrNumber=11;
  private short minimumOcrNumber=11;
  private string fillOcrNumber="Left";
  #endregion
     
  #region BillSettings
  /// <summary>
  /// Defaults: maxBillRemind 3, feeBillRemind 0, and the rebill and fee-description flags off, with
  /// strUpdateFeeDescription set to "None".
  /// </summary>
  private short maxBillRemind=3;
  private short feeBillRemind=0;
  private bool maxOneBillRemind;
  private bool boolRebillRees=false;
  private bool boolUpdateFeeDescription=false;
  private string strUpdateFeeDescription="None";
  #endregion

  #region FileSettings
  /// <summary>
  /// Decimal count defaults to 2. The other file settings below have no initializer and start as
  /// false, 0 or null.
  /// </summary>
  private short intDecimals=2;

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
  
  /// <summary>
  /// PDF password strings are null by default, and every permission flag starts false.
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
  #endregion
  
  #region CustomerSettings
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
  /// Public int with no initializer, so it starts at 0.
  /// </summary>
  public int customerSearchHistory;
  private string sqlOrderResults;
  #endregion

  #region EmailSettings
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
  #endregion
  
  #region GeneralSettings
  private string cultureName;
  /// <summary>
  /// Both public ints start at 0 until assigned.
  /// </summary>
  public int encodingCodePage;
  public int intUpdateCurrentListMax;
  #endregion

    #region SettingStandardList
    public int noteFileOption;
    public string noteFileFolder;
    #endregion
    
    #region SettingCustomer
    public int customerFileOption;
    public string customerFileFolder;
    #endregion

    #region SettingTextDocument
    public string saveFileNameTextDocument;
    public string saveFilePathTextDocument;
    public bool saveFileDateTextDocument;
    #endregion
    
    #region SettingStandard
    public bool customerAddCities;
    public bool customerAddCitiesCapital;
    public bool customerSuggestCity;
    public bool customerSuggestCountry;
    #endregion
  #region Language
  /// <summary>
  /// Interface text strings. The strStandard ones are private and the strCommon ones below are
  /// public. None has an initializer, so each is null until filled.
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
  public short showToolTipListView;
  
    #region Common
    /// <summary>
    /// Public, so code outside this form can read or set these captions directly.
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
    public string strCommon_Debit;
    public string strCommon_Credit;
    public string strCommon_DetectedExpense;
    public string strCommon_FearedExpense;
    #endregion
  #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void DisposeComponents()
		{
			// The null check is needed because InitializeComponent does not create the components
			// container.
			if (components != null) {
				components.Dispose();
			}
		}

		/// <summary>
		/// Creates every control, then sets location, size, tab index, caption and event handler
		/// for each, adds them to Controls and hooks the form's events. Tab order runs from the
		/// list (0) through label, check box and text box per row (1 to 8), then the buttons (9 to
		/// 13). The buttons sit at x 331 and y 12, 41, 70 and 99, with Close at 236. Text boxes cap
		/// input at 99 characters. Both check boxes share checkBox_CheckedChanged. SuspendLayout,
		/// then ResumeLayout(false) followed by PerformLayout, runs one layout pass after all
		/// properties are set. AutoScaleMode Dpi with 96x96 scales by the screen DPI relative to
		/// 96.
		/// </summary>
		private void InitializeComponent() {
			this.buttonClose = new System.Windows.Forms.Button();
			this.textBoxColumn1 = new System.Windows.Forms.TextBox();
			this.labelColumn1 = new System.Windows.Forms.Label();
			this.buttonClear = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonSaveChanges = new System.Windows.Forms.Button();
			this.buttonSaveNew = new System.Windows.Forms.Button();
			this.listView = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.textBoxColumn2 = new System.Windows.Forms.TextBox();
			this.labelColumn2 = new System.Windows.Forms.Label();
			this.textBoxColumn3 = new System.Windows.Forms.TextBox();
			this.labelColumn3 = new System.Windows.Forms.Label();
			this.checkBoxColumn2 = new System.Windows.Forms.CheckBox();
			this.checkBoxColumn3 = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			this.buttonClose.Location = new System.Drawing.Point(331, 236);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(86, 23);
			this.buttonClose.TabIndex = 13;
			this.buttonClose.Text = "Stäng";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			this.textBoxColumn1.Location = new System.Drawing.Point(299, 146);
			this.textBoxColumn1.MaxLength = 99;
			this.textBoxColumn1.Name = "textBoxColumn1";
			this.textBoxColumn1.Size = new System.Drawing.Size(118, 20);
			this.textBoxColumn1.TabIndex = 2;
			this.textBoxColumn1.TextChanged += new System.EventHandler(this.textBoxColumn1_TextChanged);
			this.textBoxColumn1.Leave += new System.EventHandler(this.textBoxColumn1_Leave);
			this.labelColumn1.AutoSize = true;
			this.labelColumn1.Location = new System.Drawing.Point(168, 149);
			this.labelColumn1.Name = "labelColumn1";
			this.labelColumn1.Size = new System.Drawing.Size(48, 13);
			this.labelColumn1.TabIndex = 1;
			this.labelColumn1.Text = "Column1";
			this.buttonClear.Location = new System.Drawing.Point(331, 99);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(86, 23);
			this.buttonClear.TabIndex = 12;
			this.buttonClear.Text = "Rensa";
			this.buttonClear.UseVisualStyleBackColor = true;
			this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
			this.buttonDelete.Location = new System.Drawing.Point(331, 70);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(86, 23);
			this.buttonDelete.TabIndex = 11;
			this.buttonDelete.Text = "Ta Bort";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			this.buttonSaveChanges.Location = new System.Drawing.Point(331, 41);
			this.buttonSaveChanges.Name = "buttonSaveChanges";
			this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
			this.buttonSaveChanges.TabIndex = 10;
			this.buttonSaveChanges.Text = "Spara Ändring";
			this.buttonSaveChanges.UseVisualStyleBackColor = true;
			this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
			this.buttonSaveNew.Location = new System.Drawing.Point(331, 12);
			this.buttonSaveNew.Name = "buttonSaveNew";
			this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
			this.buttonSaveNew.TabIndex = 9;
			this.buttonSaveNew.Text = "Spara Ny";
			this.buttonSaveNew.UseVisualStyleBackColor = true;
			this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderName});
			this.listView.FullRowSelect = true;
			this.listView.Location = new System.Drawing.Point(12, 12);
			this.listView.Name = "listView";
			this.listView.Size = new System.Drawing.Size(150, 247);
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewStandardList_ColumnClick);
			this.listView.ItemActivate += new System.EventHandler(this.listView_ItemActivate);
			this.columnHeaderName.Text = "Namn";
			this.columnHeaderName.Width = 117;
			this.textBoxColumn2.Location = new System.Drawing.Point(299, 172);
			this.textBoxColumn2.MaxLength = 99;
			this.textBoxColumn2.Name = "textBoxColumn2";
			this.textBoxColumn2.Size = new System.Drawing.Size(118, 20);
			this.textBoxColumn2.TabIndex = 5;
			this.textBoxColumn2.TextChanged += new System.EventHandler(this.textBoxColumn2_TextChanged);
			this.textBoxColumn2.Leave += new System.EventHandler(this.textBoxColumn2_Leave);
			this.labelColumn2.AutoSize = true;
			this.labelColumn2.Location = new System.Drawing.Point(168, 175);
			this.labelColumn2.Name = "labelColumn2";
			this.labelColumn2.Size = new System.Drawing.Size(48, 13);
			this.labelColumn2.TabIndex = 3;
			this.labelColumn2.Text = "Column2";
			this.textBoxColumn3.Location = new System.Drawing.Point(299, 198);
			this.textBoxColumn3.MaxLength = 99;
			this.textBoxColumn3.Name = "textBoxColumn3";
			this.textBoxColumn3.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textBoxColumn3.Size = new System.Drawing.Size(118, 20);
			this.textBoxColumn3.TabIndex = 8;
			this.textBoxColumn3.TextChanged += new System.EventHandler(this.textBoxColumn3_TextChanged);
			this.textBoxColumn3.Leave += new System.EventHandler(this.textBoxColumn3_Leave);
			this.labelColumn3.AutoSize = true;
			this.labelColumn3.Location = new System.Drawing.Point(168, 201);
			this.labelColumn3.Name = "labelColumn3";
			this.labelColumn3.Size = new System.Drawing.Size(48, 13);
			this.labelColumn3.TabIndex = 6;
			this.labelColumn3.Text = "Column3";
			this.checkBoxColumn2.AutoSize = true;
			this.checkBoxColumn2.Location = new System.Drawing.Point(176, 174);
			this.checkBoxColumn2.Name = "checkBoxColumn2";
			this.checkBoxColumn2.Size = new System.Drawing.Size(80, 17);
			this.checkBoxColumn2.TabIndex = 4;
			this.checkBoxColumn2.Text = "checkBox1";
			this.checkBoxColumn2.UseVisualStyleBackColor = true;
			this.checkBoxColumn2.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			this.checkBoxColumn3.AutoSize = true;
			this.checkBoxColumn3.Location = new System.Drawing.Point(176, 200);
			this.checkBoxColumn3.Name = "checkBoxColumn3";
			this.checkBoxColumn3.Size = new System.Drawing.Size(80, 17);
			this.checkBoxColumn3.TabIndex = 7;
			this.checkBoxColumn3.Text = "checkBox2";
			this.checkBoxColumn3.UseVisualStyleBackColor = true;
			this.checkBoxColumn3.CheckedChanged += new System.EventHandler(this.checkBox_CheckedChanged);
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(429, 271);
			this.Controls.Add(this.checkBoxColumn3);
			this.Controls.Add(this.checkBoxColumn2);
			this.Controls.Add(this.textBoxColumn3);
			this.Controls.Add(this.labelColumn3);
			this.Controls.Add(this.textBoxColumn2);
			this.Controls.Add(this.labelColumn2);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.textBoxColumn1);
			this.Controls.Add(this.labelColumn1);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonSaveChanges);
			this.Controls.Add(this.buttonSaveNew);
			this.Controls.Add(this.listView);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(440, 309);
			this.Name = "StandardList";
			this.ShowIcon = false;
			this.Text = "StandardList";
			this.Activated += new System.EventHandler(this.StandardList_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(StandardList_FormClosing);
			this.Load += new System.EventHandler(this.StandardList_Load);
			this.Resize += new System.EventHandler(this.StandardList_SizeChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

    /// <summary>
    /// Grows the given form by autoScaleExtraX and autoScaleExtraY, then sets its maximum size,
    /// size and minimum size to that same value. After that the user can no longer resize it.
    /// </summary>
    private void ResizeFormOnce(System.Windows.Forms.Form form) {
      System.Drawing.Size tempSize=form.Size;
      // Convert.ToInt32 rounds half to even. For a 440x309 form with an X extra of 12.6 and a Y
      // extra of 6.5, the result is 453x315 (6.5 rounds to 6).
      System.Drawing.Size rightSize=new System.Drawing.Size(tempSize.Width+System.Convert.ToInt32(autoScaleExtraX), tempSize.Height+System.Convert.ToInt32(autoScaleExtraY));
      try {
        // The maximum is raised first. Setting Size is constrained by MaximumSize, so a lower
        // existing maximum would otherwise clamp the larger size.
        form.MaximumSize=rightSize;
      } catch (System.Exception) {}
      // Each assignment sits in its own try, so a failure in one still lets the next run.
      // Exceptions are discarded and nothing reports them.
      try {
        form.Size=rightSize;
      } catch (System.Exception) {}
      // Setting the minimum last makes it equal to the maximum, so the form is fixed at rightSize.
      try {
        form.MinimumSize=rightSize;
      } catch (System.Exception) {}
    }
  }
}
