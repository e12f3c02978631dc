/*
 * Defines a fixed-size WinForms dialog for exporting a stock list. Its top group offers a data
 * type, a file type and a text delimiter, and the rows below pair a narrow drop-down with a check
 * box for each of Date, Quantity, Balance, Transaction, Supplier and Description.
 * InitializeComponent builds and places every control and hooks each drop-down's
 * SelectionChangeCommitted, each check box's CheckedChanged, the two buttons and the form's Load,
 * Activated and FormClosing events to handlers in this class. ResizeFormOnce grows a form by the
 * autoScaleExtra amounts, and DisposeComponents releases the components container. The long run of
 * fields carries program, connection, numbering, file, PDF, email and wording settings alongside
 * the form's own controls.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Resources; // Used for localisation and satelite resources library .resources.dll
using System.Globalization; // Für exakte Darstellung von Zahl


using Ekonomi;
using System.Drawing;

namespace Ekonomi
{
    public partial class ExportListStock : Form
    {
        #region Variables

        /// <summary>
        /// Private flag for whether the form is open; nothing in this code sets or reads it.
        /// </summary>
        private bool formOpen;

        private System.ComponentModel.Container components;

        /// <summary>
        /// Public, so code outside the form can read or set it; nothing here changes it from its
        /// default of false.
        /// </summary>
        public bool boolLoadFinished;

        public string selectedLanguage; //kondensad informationssträng för språkval 'English (United States) [en-US]'

        public string strDecimal;

        private bool releaseVersion;

        //standard program info parameters
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
       
        /// <summary>
        /// Scale factors as ratios, kept apart from the autoScaleExtra pixel amounts that
        /// ResizeFormOnce actually adds.
        /// </summary>
        public double autoScaleRatioX; // 1.0 for no scaling
        public double autoScaleRatioY; // 1.0 for no scaling
        /// <summary>
        /// Pixel amounts that ResizeFormOnce rounds with Convert.ToInt32 and adds to a form's width
        /// and height; a fraction of exactly .5 rounds to the even neighbour, so 12.5 adds 12 and
        /// 13.5 adds 14.
        /// </summary>
        public double autoScaleExtraX; // 0 for no scaling
        public double autoScaleExtraY; // 0 for no scaling

        /// <summary>
        /// Text colours for the saved, changed and invalid states; this code assigns none of them,
        /// so each stays the default Color, which is empty.
        /// </summary>
        public Color colorSavedText;
        public Color colorChangedText;
        public Color colorInvalidText;

        public short connectionAttempt; //current connection attempt
        public short maxConnectionAttempt;

        /// <summary>
        /// Created once per form instance and readonly, so every draw on this form comes from one
        /// sequence rather than from a new Random per call.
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
        private short serverTimeOut; // max time in seconds for data connection
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short serverTimeOutTcp; // max time in seconds for data connection
        private short serverAttemptsTcp;
        private int serverTimeOutTcpIncrement; // max time extra increment in seconds for data connection
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;

        /// <summary>
        /// Culture kept apart from cultureName, for formatting values in SQL text.
        /// </summary>
        private CultureInfo cultureSql;

        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer(); // used to insert wait after eg. save to allow file lock to be removed

        /// <summary>
        /// Arrays of settings records; each stays null until some code assigns it, so any indexing
        /// must first check for null.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;

        private DocumentSize[] documentSize;
        private float floatPixelPerCm;

        private Users[] user;
        private Users2[] user2;
        /// <summary>
        /// A single Users2 record kept beside the user2 array.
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
        /// Each numbering series pairs a starting value (long) with a step (int).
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
        /// <summary>
        /// 1: Start
        /// 2: End
        /// 3: Set length
        /// </summary>
        private short ocrCustomerNumberOrder;
        /// <summary>
        /// The order codes for the bill and organisation numbers use the same 1 to 3 meanings as
        /// the summary above.
        /// </summary>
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
        /// <summary>
        /// PDF passwords kept as plain strings in memory for as long as the form exists.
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
        /// <summary>
        /// Mail password kept as a plain string in memory, like the PDF passwords.
        /// </summary>
        private string emailPassword;
        private bool emailSsl;

        /// <summary>
        /// Public so other code can pick the text encoding by number.
        /// </summary>
        public int encodingCodePage; // Codepage 1252 for ANSI West Europa
        
        public int intUpdateCurrentListMax;

        private string cultureName; // Name of the culture for all threads
        public int noteFileOption;
        public string noteFileFolder;
        public int customerFileOption;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
        public bool saveFileDateTextDocument;

        // default cities
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public bool customerSuggestCity; // Customer city suggestions
        public bool customerSuggestCountry; // Customer country suggestions
        
        #endregion

        #region Strings

        /// <summary>
        /// Localised wording for messages and captions; each string is null until filled.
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
        private string strStandard_Custom; // used for custom file type
        private string strStandard_Files;
        private string strStandard_TextDocument; // used for text file type
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;

        private string strStandard_None;

        #endregion

        #region Settings

        #region Publics

        /// <summary>
        /// Public setting for the list-view tooltip, stored as a short rather than a bool, so it
        /// can hold more than two states.
        /// </summary>
        public short showToolTipListView;

        #endregion

        #endregion


        #region StreamReader and StreamWriter choices

        /// <summary>
        /// Sixteen data-type names at positions 0 to 15; for example, position 14 is "Stock
        /// Balance" and position 15 is "Stock Item Registers". Inserting or reordering entries
        /// shifts every later position.
        /// </summary>
        public string[] strDataType = { "Invoice Status", "Customers", "Offers", "Bills", "Bill Registers", "Bill Payments", "Tb Settings", "Suppliers", "Orders", "Order Registers", "Stock Deliveries", "Stock Delivery Registers", "Stock Inventory Lists", "Stock Inventory List Registers", "Stock Balance", "Stock Item Registers" };

        /// <summary>
        /// Nine file-type names at positions 0 to 8, from plain text at 0 to "ccv2 (.ccv2)" at 8.
        /// </summary>
        public string[] strFileType = { "Text document (.txt)", "Comma seperated values (.csv)", "Excel Spreadsheet (.xls)", "Excel Spreadsheet compatible (.xml)", "RTF document (.rtf)", "PDF document (.pdf)", "HTML file (.html)", "ccv1 (.ccv1)", "ccv2 (.ccv2)" };

        /// <summary>
        /// Four delimiter names at positions 0 to 3; position 3 is semicolon.
        /// </summary>
        public string[] strTextType = { "Space separated", "Comma separated", "Smart delimited", "Semicolon seperated" };

        /// <summary>
        /// Public result flag, false until something sets it, so reading it after the form closes
        /// shows whether it was ever set.
        /// </summary>
        public bool Export = false;
        /// <summary>
        /// Public integers beside the three name arrays; nothing in this code assigns them, so each
        /// starts at 0.
        /// </summary>
        public int intDataType;
        public int intFileType;
        public int intTextType;

        #endregion

        #region Designer Code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        private void DisposeComponents()
        {
            // Copies the field to a local so that the null check and the Dispose call act on the
            // same object.
            System.ComponentModel.Container container = components;
            if (container != null)
            {
                container.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Creates each control, sets its position, size, tab order and text, wires its event, then
        /// adds it to its parent. Layout is suspended on the group box and the form first, so all
        /// the adds cause a single layout pass when ResumeLayout and PerformLayout run at the end.
        /// Tab order runs from the group box at 0 through Date (1, 2), Quantity (3, 4), Balance (5,
        /// 6), Transaction (7, 8), Supplier (9, 10) and Description (11, 12) to OK (13) and Cancel
        /// (14). Every drop-down uses DropDownList, so the user can only pick listed items and
        /// cannot type. Because MaximumSize and MinimumSize are both 464 by 259, the user cannot
        /// resize the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxTransaction = new System.Windows.Forms.ComboBox();
            this.checkBoxTransaction = new System.Windows.Forms.CheckBox();
            this.comboBoxBalance = new System.Windows.Forms.ComboBox();
            this.checkBoxBalance = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.comboBoxDescription = new System.Windows.Forms.ComboBox();
            this.comboBoxQuantity = new System.Windows.Forms.ComboBox();
            this.comboBoxSupplier = new System.Windows.Forms.ComboBox();
            this.comboBoxDate = new System.Windows.Forms.ComboBox();
            this.checkBoxDate = new System.Windows.Forms.CheckBox();
            this.checkBoxQuantity = new System.Windows.Forms.CheckBox();
            this.checkBoxSupplier = new System.Windows.Forms.CheckBox();
            this.checkBoxDescription = new System.Windows.Forms.CheckBox();
            this.groupBoxFile = new System.Windows.Forms.GroupBox();
            this.comboBoxTextType = new System.Windows.Forms.ComboBox();
            this.labelTextType = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxFileType = new System.Windows.Forms.ComboBox();
            this.labelDataType = new System.Windows.Forms.Label();
            this.comboBoxDataType = new System.Windows.Forms.ComboBox();
            this.groupBoxFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBoxTransaction
            // 
            this.comboBoxTransaction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTransaction.FormattingEnabled = true;
            this.comboBoxTransaction.Location = new System.Drawing.Point(219, 92);
            this.comboBoxTransaction.Name = "comboBoxTransaction";
            this.comboBoxTransaction.Size = new System.Drawing.Size(44, 21);
            this.comboBoxTransaction.TabIndex = 7;
            this.comboBoxTransaction.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTransaction_SelectionChangeCommitted);
            // 
            // checkBoxTransaction
            // 
            this.checkBoxTransaction.AutoSize = true;
            this.checkBoxTransaction.Location = new System.Drawing.Point(269, 94);
            this.checkBoxTransaction.Name = "checkBoxTransaction";
            this.checkBoxTransaction.Size = new System.Drawing.Size(101, 17);
            this.checkBoxTransaction.TabIndex = 8;
            this.checkBoxTransaction.Text = "Transaktionstyp";
            this.checkBoxTransaction.UseVisualStyleBackColor = true;
            this.checkBoxTransaction.CheckedChanged += new System.EventHandler(this.checkBoxTransaction_CheckedChanged);
            // 
            // comboBoxBalance
            // 
            this.comboBoxBalance.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxBalance.FormattingEnabled = true;
            this.comboBoxBalance.Location = new System.Drawing.Point(12, 146);
            this.comboBoxBalance.Name = "comboBoxBalance";
            this.comboBoxBalance.Size = new System.Drawing.Size(44, 21);
            this.comboBoxBalance.TabIndex = 5;
            this.comboBoxBalance.SelectionChangeCommitted += new System.EventHandler(this.comboBoxBalance_SelectionChangeCommitted);
            // 
            // checkBoxBalance
            // 
            this.checkBoxBalance.AutoSize = true;
            this.checkBoxBalance.Location = new System.Drawing.Point(62, 148);
            this.checkBoxBalance.Name = "checkBoxBalance";
            this.checkBoxBalance.Size = new System.Drawing.Size(53, 17);
            this.checkBoxBalance.TabIndex = 6;
            this.checkBoxBalance.Text = "Saldo";
            this.checkBoxBalance.UseVisualStyleBackColor = true;
            this.checkBoxBalance.CheckedChanged += new System.EventHandler(this.checkBoxBalance_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(361, 186);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 14;
            this.buttonCancel.Text = "Avbryt";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(280, 186);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 13;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // comboBoxDescription
            // 
            this.comboBoxDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDescription.FormattingEnabled = true;
            this.comboBoxDescription.Location = new System.Drawing.Point(219, 146);
            this.comboBoxDescription.Name = "comboBoxDescription";
            this.comboBoxDescription.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDescription.TabIndex = 11;
            this.comboBoxDescription.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDescription_SelectionChangeCommitted);
            // 
            // comboBoxQuantity
            // 
            this.comboBoxQuantity.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxQuantity.FormattingEnabled = true;
            this.comboBoxQuantity.Location = new System.Drawing.Point(12, 119);
            this.comboBoxQuantity.Name = "comboBoxQuantity";
            this.comboBoxQuantity.Size = new System.Drawing.Size(44, 21);
            this.comboBoxQuantity.TabIndex = 3;
            this.comboBoxQuantity.SelectionChangeCommitted += new System.EventHandler(this.comboBoxQuantity_SelectionChangeCommitted);
            // 
            // comboBoxSupplier
            // 
            this.comboBoxSupplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSupplier.FormattingEnabled = true;
            this.comboBoxSupplier.Location = new System.Drawing.Point(219, 119);
            this.comboBoxSupplier.Name = "comboBoxSupplier";
            this.comboBoxSupplier.Size = new System.Drawing.Size(44, 21);
            this.comboBoxSupplier.TabIndex = 9;
            this.comboBoxSupplier.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSupplier_SelectionChangeCommitted);
            // 
            // comboBoxDate
            // 
            this.comboBoxDate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDate.FormattingEnabled = true;
            this.comboBoxDate.Location = new System.Drawing.Point(12, 92);
            this.comboBoxDate.Name = "comboBoxDate";
            this.comboBoxDate.Size = new System.Drawing.Size(44, 21);
            this.comboBoxDate.TabIndex = 1;
            this.comboBoxDate.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDate_SelectionChangeCommitted);
            // 
            // checkBoxDate
            // 
            this.checkBoxDate.AutoSize = true;
            this.checkBoxDate.Location = new System.Drawing.Point(62, 94);
            this.checkBoxDate.Name = "checkBoxDate";
            this.checkBoxDate.Size = new System.Drawing.Size(57, 17);
            this.checkBoxDate.TabIndex = 2;
            this.checkBoxDate.Text = "Datum";
            this.checkBoxDate.UseVisualStyleBackColor = true;
            this.checkBoxDate.CheckedChanged += new System.EventHandler(this.checkBoxDate_CheckedChanged);
            // 
            // checkBoxQuantity
            // 
            this.checkBoxQuantity.AutoSize = true;
            this.checkBoxQuantity.Location = new System.Drawing.Point(62, 121);
            this.checkBoxQuantity.Name = "checkBoxQuantity";
            this.checkBoxQuantity.Size = new System.Drawing.Size(68, 17);
            this.checkBoxQuantity.TabIndex = 4;
            this.checkBoxQuantity.Text = "Kvantitet";
            this.checkBoxQuantity.UseVisualStyleBackColor = true;
            this.checkBoxQuantity.CheckedChanged += new System.EventHandler(this.checkBoxQuantity_CheckedChanged);
            // 
            // checkBoxSupplier
            // 
            this.checkBoxSupplier.AutoSize = true;
            this.checkBoxSupplier.Location = new System.Drawing.Point(269, 121);
            this.checkBoxSupplier.Name = "checkBoxSupplier";
            this.checkBoxSupplier.Size = new System.Drawing.Size(77, 17);
            this.checkBoxSupplier.TabIndex = 10;
            this.checkBoxSupplier.Text = "Leverantör";
            this.checkBoxSupplier.UseVisualStyleBackColor = true;
            this.checkBoxSupplier.CheckedChanged += new System.EventHandler(this.checkBoxSupplier_CheckedChanged);
            // 
            // checkBoxDescription
            // 
            this.checkBoxDescription.AutoSize = true;
            this.checkBoxDescription.Location = new System.Drawing.Point(269, 148);
            this.checkBoxDescription.Name = "checkBoxDescription";
            this.checkBoxDescription.Size = new System.Drawing.Size(81, 17);
            this.checkBoxDescription.TabIndex = 12;
            this.checkBoxDescription.Text = "Beskrivning";
            this.checkBoxDescription.UseVisualStyleBackColor = true;
            this.checkBoxDescription.CheckedChanged += new System.EventHandler(this.checkBoxDescription_CheckedChanged);
            // 
            // groupBoxFile
            // 
            this.groupBoxFile.Controls.Add(this.comboBoxTextType);
            this.groupBoxFile.Controls.Add(this.labelTextType);
            this.groupBoxFile.Controls.Add(this.label1);
            this.groupBoxFile.Controls.Add(this.comboBoxFileType);
            this.groupBoxFile.Controls.Add(this.labelDataType);
            this.groupBoxFile.Controls.Add(this.comboBoxDataType);
            this.groupBoxFile.Location = new System.Drawing.Point(12, 12);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Size = new System.Drawing.Size(423, 74);
            this.groupBoxFile.TabIndex = 0;
            this.groupBoxFile.TabStop = false;
            this.groupBoxFile.Text = "Filformat";
            // 
            // comboBoxTextType
            // 
            this.comboBoxTextType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTextType.FormattingEnabled = true;
            this.comboBoxTextType.Location = new System.Drawing.Point(67, 46);
            this.comboBoxTextType.Name = "comboBoxTextType";
            this.comboBoxTextType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxTextType.TabIndex = 5;
            this.comboBoxTextType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxTextType_SelectionChangeCommitted);
            // 
            // labelTextType
            // 
            this.labelTextType.AutoSize = true;
            this.labelTextType.Location = new System.Drawing.Point(9, 49);
            this.labelTextType.Name = "labelTextType";
            this.labelTextType.Size = new System.Drawing.Size(52, 13);
            this.labelTextType.TabIndex = 4;
            this.labelTextType.Text = "Avgränsa";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(242, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(31, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Filtyp";
            // 
            // comboBoxFileType
            // 
            this.comboBoxFileType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFileType.FormattingEnabled = true;
            this.comboBoxFileType.Location = new System.Drawing.Point(279, 19);
            this.comboBoxFileType.Name = "comboBoxFileType";
            this.comboBoxFileType.Size = new System.Drawing.Size(58, 21);
            this.comboBoxFileType.TabIndex = 3;
            this.comboBoxFileType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFileType_SelectionChangeCommitted);
            // 
            // labelDataType
            // 
            this.labelDataType.AutoSize = true;
            this.labelDataType.Location = new System.Drawing.Point(9, 22);
            this.labelDataType.Name = "labelDataType";
            this.labelDataType.Size = new System.Drawing.Size(25, 13);
            this.labelDataType.TabIndex = 0;
            this.labelDataType.Text = "Typ";
            // 
            // comboBoxDataType
            // 
            this.comboBoxDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDataType.FormattingEnabled = true;
            this.comboBoxDataType.Location = new System.Drawing.Point(67, 19);
            this.comboBoxDataType.Name = "comboBoxDataType";
            this.comboBoxDataType.Size = new System.Drawing.Size(164, 21);
            this.comboBoxDataType.TabIndex = 1;
            this.comboBoxDataType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDataType_SelectionChangeCommitted);
            // 
            // ExportListStock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(448, 221);
            this.Controls.Add(this.comboBoxTransaction);
            this.Controls.Add(this.checkBoxTransaction);
            this.Controls.Add(this.comboBoxBalance);
            this.Controls.Add(this.checkBoxBalance);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.comboBoxDescription);
            this.Controls.Add(this.comboBoxQuantity);
            this.Controls.Add(this.comboBoxSupplier);
            this.Controls.Add(this.comboBoxDate);
            this.Controls.Add(this.checkBoxDate);
            this.Controls.Add(this.checkBoxQuantity);
            this.Controls.Add(this.checkBoxSupplier);
            this.Controls.Add(this.checkBoxDescription);
            this.Controls.Add(this.groupBoxFile);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(464, 259);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(464, 259);
            this.Name = "ExportListStock";
            this.ShowIcon = false;
            this.Text = "Exportera lista";
            this.Activated += new System.EventHandler(this.ExportListStock_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExportListStock_FormClosing);
            this.Load += new System.EventHandler(this.ExportListStock_Load);
            this.groupBoxFile.ResumeLayout(false);
            this.groupBoxFile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Grows the given form by autoScaleExtraX and autoScaleExtraY while keeping it fixed-size.
        /// With the designer size of 464 by 259 and extras of 20 and 10, all three size properties
        /// end at 484 by 269.
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Reads form.Size once, before any property changes, so all three settings receive the
            // same target size.
            Size newSize = new Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            // Each setting sits in its own try block with an empty catch, so an exception from one
            // step is dropped and the remaining steps still run.
            try
            {
                // MaximumSize is raised first because WinForms caps Size at MaximumSize; if this
                // step came later, the 464 by 259 cap would clip the larger size.
                form.MaximumSize = newSize;
            }
            catch (Exception)
            {
            }
            try
            {
                form.Size = newSize;
            }
            catch (Exception)
            {
            }
            try
            {
                // Setting MinimumSize last, equal to the new maximum, pins the form at the new
                // size so the user still cannot resize it.
                form.MinimumSize = newSize;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The drop-downs and check boxes for the column rows are public, so code outside the form
        /// can read or set them; the buttons and the file-format group stay private.
        /// </summary>
        public System.Windows.Forms.ComboBox comboBoxTransaction;
        public System.Windows.Forms.CheckBox checkBoxTransaction;
        public System.Windows.Forms.ComboBox comboBoxBalance;
        public System.Windows.Forms.CheckBox checkBoxBalance;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        public System.Windows.Forms.ComboBox comboBoxDescription;
        public System.Windows.Forms.ComboBox comboBoxQuantity;
        public System.Windows.Forms.ComboBox comboBoxSupplier;
        public System.Windows.Forms.ComboBox comboBoxDate;
        public System.Windows.Forms.CheckBox checkBoxDate;
        public System.Windows.Forms.CheckBox checkBoxQuantity;
        public System.Windows.Forms.CheckBox checkBoxSupplier;
        public System.Windows.Forms.CheckBox checkBoxDescription;
        private System.Windows.Forms.GroupBox groupBoxFile;
        /// <summary>
        /// The drop-downs for delimiter, file type and data type sit inside groupBoxFile rather
        /// than directly on the form, so their locations are relative to the group box.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxTextType;
        private System.Windows.Forms.Label labelTextType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxFileType;
        private System.Windows.Forms.Label labelDataType;
        private System.Windows.Forms.ComboBox comboBoxDataType;
    }
}
