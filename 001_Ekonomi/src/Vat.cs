/*
 * A Windows Forms dialog for keeping a list of rate entries. A single-column list view sits on the
 * left. On the right, a group box holds a name box, a percentage box, five account drop-down lists
 * and two check boxes, with buttons for save new, save changes, delete, clear and close.
 * InitializeComponent creates and places every control and routes their events to handler methods:
 * text edits, leaving the percentage box, list activation and column clicks, drop-down commits,
 * check-box toggles, and form load, activate, close and resize. ExecuteCustomDispose releases the
 * container that InitializeComponent creates. ResizeFormOnce grows a form by the auto-scale extra
 * amounts and pins it to that size.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Ekonomi
{
  public partial class Vat : System.Windows.Forms.Form
  {
    private System.Windows.Forms.Button buttonClose;
    private System.Windows.Forms.TextBox textBoxText;
    private System.Windows.Forms.Label labelText;
    private System.Windows.Forms.Button buttonClear;
    private System.Windows.Forms.Button buttonDelete;
    private System.Windows.Forms.Button buttonSaveChanges;
    private System.Windows.Forms.Button buttonSaveNew;
    private System.Windows.Forms.ListView listViewVat;
    private System.Windows.Forms.ColumnHeader columnHeaderText;
    private System.Windows.Forms.TextBox textBoxVat;
    private System.Windows.Forms.Label labelVat;
    private System.Windows.Forms.Label labelAccountSale;
    /// <summary>
    /// The five account lists are public, so code outside the form can fill and read them. In
    /// InitializeComponent they become DropDownList boxes with Sorted on, so the user can only pick
    /// an existing item and items are kept in alphabetical order whatever order they are added in.
    /// </summary>
    public System.Windows.Forms.ComboBox comboBoxAccountSale;
    public System.Windows.Forms.ComboBox comboBoxAccountVat;
    private System.Windows.Forms.Label labelAccountVat;
    public System.Windows.Forms.ComboBox comboBoxAccountSaleVatFree;
    private System.Windows.Forms.Label labelAccountsaleVatFree;
    private System.Windows.Forms.CheckBox checkBoxRut;
    private System.Windows.Forms.CheckBox checkBoxRot;
    private System.ComponentModel.IContainer components;
    private bool formOpen;
    private short currentColumnVat;
    private bool currentSortAscendingVat;
    private string currentVat;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.GroupBox groupBox;
    public System.Windows.Forms.ComboBox comboBoxAccountSaleVatFreeNotEU;
    private System.Windows.Forms.Label labelAccountsaleVatFreeNotEU;
    public System.Windows.Forms.ComboBox comboBoxAccountSaleVatFreeEU;
    private System.Windows.Forms.Label labelAccountsaleVatFreeEU;
    public bool boolChangeText;
    public bool boolLoadFinished;
    public string selectedLanguage;
    public string strDecimal;
    private bool releaseVersion;
    private string thisProgramName;
    private string thisProgramVersion;
    private System.DateTime thisProgramVersionDate;
    public double autoScaleRatioX;
    public double autoScaleRatioY;
    /// <summary>
    /// The extra width and height that ResizeFormOnce adds to a form's outer size. They are rounded
    /// to whole pixels there, so fractions below half a pixel are lost.
    /// </summary>
    public double autoScaleExtraX;
    public double autoScaleExtraY;
    public System.Drawing.Color colorSavedText;
    public System.Drawing.Color colorChangedText;
    public System.Drawing.Color colorInvalidText;
    public short connectionAttempt;
    public short maxConnectionAttempt;
    /// <summary>
    /// Being readonly, this can only be assigned in its declaration or a constructor; it has no
    /// initializer here, so it stays null unless a constructor sets it.
    /// </summary>
    public readonly Random randNum;
    public short licenseType;
    private string serverKey;
    private string serverPipe;
    private string userDefinedServerKey;
    private string strHistorySqlQuery;
    private System.Windows.Forms.ToolTip toolTipListView;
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
    private System.Globalization.CultureInfo cultureSql;
    /// <summary>
    /// Readonly like randNum, and with no initializer, so only a constructor can give it a value.
    /// </summary>
    private readonly System.Windows.Forms.Timer timerWait;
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
    #region Dispose
    /// <summary>
    /// Disposes the container that InitializeComponent creates first. The ToolTip is registered
    /// with that container, so it is released here. Controls placed in Controls are not part of the
    /// container and are not disposed by this call. The field is copied to a local and
    /// null-checked, so calling this before InitializeComponent has run does nothing rather than
    /// throwing.
    /// </summary>
    private void ExecuteCustomDispose()
    {
      // Reading the field once means the null check and the Dispose call act on the same object
      // even if the field is reassigned in between.
      System.ComponentModel.IContainer local_component = components;
      if (local_component != null)
        local_component.Dispose();
    }
    #endregion
    /// <summary>
    /// Every control is created before any is configured, and layout is suspended on the group box
    /// and the form, so the many property assignments do not trigger a layout pass each. Layout is
    /// resumed only after all children are added. The five account lists share one
    /// SelectionChangeCommitted handler, so that handler must use the sender to tell them apart.
    /// The name box accepts at most 99 characters and the percentage box 8. Scaling is by DPI from
    /// a 96 base: at 144 DPI the 480×432 client area scales by 1.5 to 720×648.
    /// </summary>
    public void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      this.buttonClose = new System.Windows.Forms.Button();
      this.textBoxText = new System.Windows.Forms.TextBox();
      this.labelText = new System.Windows.Forms.Label();
      this.buttonClear = new System.Windows.Forms.Button();
      this.buttonDelete = new System.Windows.Forms.Button();
      this.buttonSaveChanges = new System.Windows.Forms.Button();
      this.buttonSaveNew = new System.Windows.Forms.Button();
      this.listViewVat = new System.Windows.Forms.ListView();
      this.columnHeaderText = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
      this.textBoxVat = new System.Windows.Forms.TextBox();
      this.labelVat = new System.Windows.Forms.Label();
      this.labelAccountSale = new System.Windows.Forms.Label();
      this.comboBoxAccountSale = new System.Windows.Forms.ComboBox();
      this.comboBoxAccountVat = new System.Windows.Forms.ComboBox();
      this.labelAccountVat = new System.Windows.Forms.Label();
      this.comboBoxAccountSaleVatFree = new System.Windows.Forms.ComboBox();
      this.labelAccountsaleVatFree = new System.Windows.Forms.Label();
      this.checkBoxRut = new System.Windows.Forms.CheckBox();
      this.checkBoxRot = new System.Windows.Forms.CheckBox();
      this.toolTip = new System.Windows.Forms.ToolTip(components);
      this.groupBox = new System.Windows.Forms.GroupBox();
      this.comboBoxAccountSaleVatFreeNotEU = new System.Windows.Forms.ComboBox();
      this.labelAccountsaleVatFreeNotEU = new System.Windows.Forms.Label();
      this.comboBoxAccountSaleVatFreeEU = new System.Windows.Forms.ComboBox();
      this.labelAccountsaleVatFreeEU = new System.Windows.Forms.Label();
      this.groupBox.SuspendLayout();
      this.SuspendLayout();
      //
      // buttonClose
      //
      this.buttonClose.Location = new System.Drawing.Point(382, 397);
      this.buttonClose.Name = "buttonClose";
      this.buttonClose.Size = new System.Drawing.Size(86, 23);
      this.buttonClose.TabIndex = 6;
      this.buttonClose.Text = "Stäng";
      this.buttonClose.UseVisualStyleBackColor = true;
      this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
      //
      // textBoxText
      //
      this.textBoxText.Location = new System.Drawing.Point(155, 23);
      this.textBoxText.MaxLength = 99;
      this.textBoxText.Name = "textBoxText";
      this.textBoxText.Size = new System.Drawing.Size(154, 20);
      this.textBoxText.TabIndex = 1;
      this.textBoxText.TextChanged += new System.EventHandler(this.textBoxText_TextChanged);
      //
      // labelText
      //
      this.labelText.AutoSize = true;
      this.labelText.Location = new System.Drawing.Point(8, 26);
      this.labelText.Name = "labelText";
      this.labelText.Size = new System.Drawing.Size(60, 13);
      this.labelText.TabIndex = 0;
      this.labelText.Text = "Benämning";
      //
      // buttonClear
      //
      this.buttonClear.Location = new System.Drawing.Point(382, 99);
      this.buttonClear.Name = "buttonClear";
      this.buttonClear.Size = new System.Drawing.Size(86, 23);
      this.buttonClear.TabIndex = 5;
      this.buttonClear.Text = "Rensa";
      this.buttonClear.UseVisualStyleBackColor = true;
      this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
      //
      // buttonDelete
      //
      this.buttonDelete.Location = new System.Drawing.Point(382, 70);
      this.buttonDelete.Name = "buttonDelete";
      this.buttonDelete.Size = new System.Drawing.Size(86, 23);
      this.buttonDelete.TabIndex = 4;
      this.buttonDelete.Text = "Ta Bort";
      this.buttonDelete.UseVisualStyleBackColor = true;
      this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
      //
      // buttonSaveChanges
      //
      this.buttonSaveChanges.Location = new System.Drawing.Point(382, 41);
      this.buttonSaveChanges.Name = "buttonSaveChanges";
      this.buttonSaveChanges.Size = new System.Drawing.Size(86, 23);
      this.buttonSaveChanges.TabIndex = 3;
      this.buttonSaveChanges.Text = "Spara Ändring";
      this.buttonSaveChanges.UseVisualStyleBackColor = true;
      this.buttonSaveChanges.Click += new System.EventHandler(this.buttonSaveChanges_Click);
      //
      // buttonSaveNew
      //
      this.buttonSaveNew.Location = new System.Drawing.Point(382, 12);
      this.buttonSaveNew.Name = "buttonSaveNew";
      this.buttonSaveNew.Size = new System.Drawing.Size(86, 23);
      this.buttonSaveNew.TabIndex = 2;
      this.buttonSaveNew.Text = "Spara Ny";
      this.buttonSaveNew.UseVisualStyleBackColor = true;
      this.buttonSaveNew.Click += new System.EventHandler(this.buttonSaveNew_Click);
      //
      // listViewVat
      //
      this.listViewVat.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeaderText});
      this.listViewVat.FullRowSelect = true;
      this.listViewVat.Location = new System.Drawing.Point(12, 12);
      this.listViewVat.Name = "listViewVat";
      this.listViewVat.Size = new System.Drawing.Size(131, 379);
      this.listViewVat.TabIndex = 0;
      this.listViewVat.UseCompatibleStateImageBehavior = false;
      this.listViewVat.View = System.Windows.Forms.View.Details;
      this.listViewVat.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewVat_ColumnClick);
      this.listViewVat.ItemActivate += new System.EventHandler(this.listViewVat_ItemActivate);
      //
      // columnHeaderText
      //
      this.columnHeaderText.Text = "Benämning";
      this.columnHeaderText.Width = 117;
      //
      // textBoxVat
      //
      this.textBoxVat.Location = new System.Drawing.Point(233, 49);
      this.textBoxVat.MaxLength = 8;
      this.textBoxVat.Name = "textBoxVat";
      this.textBoxVat.Size = new System.Drawing.Size(76, 20);
      this.textBoxVat.TabIndex = 3;
      this.textBoxVat.TextChanged += new System.EventHandler(this.textBoxVat_TextChanged);
      this.textBoxVat.Leave += new System.EventHandler(this.textBoxVat_Leave);
      //
      // labelVat
      //
      this.labelVat.AutoSize = true;
      this.labelVat.Location = new System.Drawing.Point(8, 52);
      this.labelVat.Name = "labelVat";
      this.labelVat.Size = new System.Drawing.Size(52, 13);
      this.labelVat.TabIndex = 2;
      this.labelVat.Text = "Moms (%)";
      //
      // labelAccountSale
      //
      this.labelAccountSale.AutoSize = true;
      this.labelAccountSale.Location = new System.Drawing.Point(8, 78);
      this.labelAccountSale.Name = "labelAccountSale";
      this.labelAccountSale.Size = new System.Drawing.Size(85, 13);
      this.labelAccountSale.TabIndex = 4;
      this.labelAccountSale.Text = "Konto försäljning";
      //
      // comboBoxAccountSale
      //
      this.comboBoxAccountSale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAccountSale.FormattingEnabled = true;
      this.comboBoxAccountSale.Location = new System.Drawing.Point(233, 75);
      this.comboBoxAccountSale.Name = "comboBoxAccountSale";
      this.comboBoxAccountSale.Size = new System.Drawing.Size(76, 21);
      this.comboBoxAccountSale.Sorted = true;
      this.comboBoxAccountSale.TabIndex = 5;
      this.comboBoxAccountSale.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
      //
      // comboBoxAccountVat
      //
      this.comboBoxAccountVat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAccountVat.FormattingEnabled = true;
      this.comboBoxAccountVat.Location = new System.Drawing.Point(233, 102);
      this.comboBoxAccountVat.Name = "comboBoxAccountVat";
      this.comboBoxAccountVat.Size = new System.Drawing.Size(76, 21);
      this.comboBoxAccountVat.Sorted = true;
      this.comboBoxAccountVat.TabIndex = 7;
      this.comboBoxAccountVat.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
      //
      // labelAccountVat
      //
      this.labelAccountVat.AutoSize = true;
      this.labelAccountVat.Location = new System.Drawing.Point(8, 105);
      this.labelAccountVat.Name = "labelAccountVat";
      this.labelAccountVat.Size = new System.Drawing.Size(65, 13);
      this.labelAccountVat.TabIndex = 6;
      this.labelAccountVat.Text = "Konto moms";
      //
      // comboBoxAccountSaleVatFree
      //
      this.comboBoxAccountSaleVatFree.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAccountSaleVatFree.FormattingEnabled = true;
      this.comboBoxAccountSaleVatFree.Location = new System.Drawing.Point(233, 129);
      this.comboBoxAccountSaleVatFree.Name = "comboBoxAccountSaleVatFree";
      this.comboBoxAccountSaleVatFree.Size = new System.Drawing.Size(76, 21);
      this.comboBoxAccountSaleVatFree.Sorted = true;
      this.comboBoxAccountSaleVatFree.TabIndex = 9;
      this.comboBoxAccountSaleVatFree.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
      //
      // labelAccountsaleVatFree
      //
      this.labelAccountsaleVatFree.AutoSize = true;
      this.labelAccountsaleVatFree.Location = new System.Drawing.Point(8, 132);
      this.labelAccountsaleVatFree.Name = "labelAccountsaleVatFree";
      this.labelAccountsaleVatFree.Size = new System.Drawing.Size(180, 13);
      this.labelAccountsaleVatFree.TabIndex = 8;
      this.labelAccountsaleVatFree.Text = "Konto försäljn. momsfritt, hemvistland";
      //
      // checkBoxRut
      //
      this.checkBoxRut.AutoSize = true;
      this.checkBoxRut.Location = new System.Drawing.Point(11, 213);
      this.checkBoxRut.Name = "checkBoxRut";
      this.checkBoxRut.Size = new System.Drawing.Size(49, 17);
      this.checkBoxRut.TabIndex = 14;
      this.checkBoxRut.Text = "RUT";
      this.checkBoxRut.UseVisualStyleBackColor = true;
      this.checkBoxRut.CheckedChanged += new System.EventHandler(this.checkBoxRut_CheckedChanged);
      //
      // checkBoxRot
      //
      this.checkBoxRot.AutoSize = true;
      this.checkBoxRot.Location = new System.Drawing.Point(11, 236);
      this.checkBoxRot.Name = "checkBoxRot";
      this.checkBoxRot.Size = new System.Drawing.Size(49, 17);
      this.checkBoxRot.TabIndex = 15;
      this.checkBoxRot.Text = "ROT";
      this.checkBoxRot.UseVisualStyleBackColor = true;
      this.checkBoxRot.CheckedChanged += new System.EventHandler(this.checkBoxRot_CheckedChanged);
      //
      // groupBox
      //
      this.groupBox.Controls.Add(this.comboBoxAccountSaleVatFreeNotEU);
      this.groupBox.Controls.Add(this.labelAccountsaleVatFreeNotEU);
      this.groupBox.Controls.Add(this.comboBoxAccountSaleVatFreeEU);
      this.groupBox.Controls.Add(this.labelAccountsaleVatFreeEU);
      this.groupBox.Controls.Add(this.labelText);
      this.groupBox.Controls.Add(this.checkBoxRot);
      this.groupBox.Controls.Add(this.textBoxText);
      this.groupBox.Controls.Add(this.checkBoxRut);
      this.groupBox.Controls.Add(this.labelVat);
      this.groupBox.Controls.Add(this.comboBoxAccountSaleVatFree);
      this.groupBox.Controls.Add(this.textBoxVat);
      this.groupBox.Controls.Add(this.labelAccountsaleVatFree);
      this.groupBox.Controls.Add(this.labelAccountSale);
      this.groupBox.Controls.Add(this.comboBoxAccountVat);
      this.groupBox.Controls.Add(this.comboBoxAccountSale);
      this.groupBox.Controls.Add(this.labelAccountVat);
      this.groupBox.Location = new System.Drawing.Point(149, 128);
      this.groupBox.Name = "groupBox";
      this.groupBox.Size = new System.Drawing.Size(319, 263);
      this.groupBox.TabIndex = 1;
      this.groupBox.TabStop = false;
      this.groupBox.Text = "Momssats";
      //
      // comboBoxAccountSaleVatFreeNotEU
      //
      this.comboBoxAccountSaleVatFreeNotEU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAccountSaleVatFreeNotEU.FormattingEnabled = true;
      this.comboBoxAccountSaleVatFreeNotEU.Location = new System.Drawing.Point(233, 183);
      this.comboBoxAccountSaleVatFreeNotEU.Name = "comboBoxAccountSaleVatFreeNotEU";
      this.comboBoxAccountSaleVatFreeNotEU.Size = new System.Drawing.Size(76, 21);
      this.comboBoxAccountSaleVatFreeNotEU.Sorted = true;
      this.comboBoxAccountSaleVatFreeNotEU.TabIndex = 13;
      this.comboBoxAccountSaleVatFreeNotEU.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
      //
      // labelAccountsaleVatFreeNotEU
      //
      this.labelAccountsaleVatFreeNotEU.AutoSize = true;
      this.labelAccountsaleVatFreeNotEU.Location = new System.Drawing.Point(8, 186);
      this.labelAccountsaleVatFreeNotEU.Name = "labelAccountsaleVatFreeNotEU";
      this.labelAccountsaleVatFreeNotEU.Size = new System.Drawing.Size(175, 13);
      this.labelAccountsaleVatFreeNotEU.TabIndex = 12;
      this.labelAccountsaleVatFreeNotEU.Text = "Konto försäljn. momsfritt, utanför EU";
      //
      // comboBoxAccountSaleVatFreeEU
      //
      this.comboBoxAccountSaleVatFreeEU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxAccountSaleVatFreeEU.FormattingEnabled = true;
      this.comboBoxAccountSaleVatFreeEU.Location = new System.Drawing.Point(233, 156);
      this.comboBoxAccountSaleVatFreeEU.Name = "comboBoxAccountSaleVatFreeEU";
      this.comboBoxAccountSaleVatFreeEU.Size = new System.Drawing.Size(76, 21);
      this.comboBoxAccountSaleVatFreeEU.Sorted = true;
      this.comboBoxAccountSaleVatFreeEU.TabIndex = 11;
      this.comboBoxAccountSaleVatFreeEU.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
      //
      // labelAccountsaleVatFreeEU
      //
      this.labelAccountsaleVatFreeEU.AutoSize = true;
      this.labelAccountsaleVatFreeEU.Location = new System.Drawing.Point(8, 159);
      this.labelAccountsaleVatFreeEU.Name = "labelAccountsaleVatFreeEU";
      this.labelAccountsaleVatFreeEU.Size = new System.Drawing.Size(139, 13);
      this.labelAccountsaleVatFreeEU.TabIndex = 10;
      this.labelAccountsaleVatFreeEU.Text = "Konto försäljn. momsfritt, EU";
      //
      // Vat
      //
      this.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(480, 432);
      this.Controls.Add(this.groupBox);
      this.Controls.Add(this.buttonClose);
      this.Controls.Add(this.buttonClear);
      this.Controls.Add(this.buttonDelete);
      this.Controls.Add(this.buttonSaveChanges);
      this.Controls.Add(this.buttonSaveNew);
      this.Controls.Add(this.listViewVat);
      this.MinimizeBox = false;
      this.MinimumSize = new System.Drawing.Size(496, 470);
      this.Name = "Vat";
      this.ShowIcon = false;
      this.Text = "Momssats";
      this.Activated += new System.EventHandler(this.Vat_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Vat_FormClosing);
      this.Load += new System.EventHandler(this.Vat_Load);
      this.Resize += new System.EventHandler(this.Vat_SizeChanged);
      this.groupBox.ResumeLayout(false);
      this.groupBox.PerformLayout();
      this.ResumeLayout(false);
    }
    #region ResizeForm
    /// <summary>
    /// Grows the form by the extra amounts and then locks it to the new size. Each of the three
    /// property assignments sits in its own try block with an empty catch, so a failing setter is
    /// ignored and the remaining steps still run.
    /// </summary>
    private void ResizeFormOnce(System.Windows.Forms.Form form)
    {
      // Adds the extras to the current outer size, not the client size. Convert.ToInt32 rounds
      // half to even. Worked example: a 496×470 form with extras 2.5 and 3.5 gives 498×474,
      // because 2.5 rounds down to 2 and 3.5 rounds up to 4. A negative extra would shrink the
      // form.
      System.Drawing.Point localPoint = new System.Drawing.Point(System.Convert.ToInt32(autoScaleExtraX) + form.Size.Width, System.Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
      // The Size(Point) constructor takes X as the width and Y as the height, so the point only
      // carries the two sums into a Size.
      System.Drawing.Size localSize1 = new System.Drawing.Size(localPoint);
      // Size is a struct, so this assignment copies the values; both locals hold the same width
      // and height.
      System.Drawing.Size localSize2 = localSize1;
      try
      {
        // The maximum is raised first so that the Size assignment below is not clamped by an
        // older, smaller maximum.
        form.MaximumSize = localSize1;
      }
      catch (System.Exception)
      {
      }
      try
      {
        // With the maximum already at the target, the form can take the full new size here.
        form.Size = localSize2;
      }
      catch (System.Exception)
      {
      }
      try
      {
        // Setting the minimum last, equal to the maximum, leaves the form with a single allowed
        // size, so it can no longer be resized by dragging.
        form.MinimumSize = localSize2;
      }
      catch (System.Exception)
      {
      }
    }
    #endregion
  }
}
