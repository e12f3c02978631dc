using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The text editor: a rich text box with a file menu (new, open, save, save as, close) and
    /// buttons for style, colour and alignment. The first commit holds its handlers and texts;
    /// its controls, its selection keeping and its closing are here.
    /// </summary>
    public partial class TextEditor : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolLocalServer;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private bool boolMessageValidate;
        private bool boolOptimizePerformance;
        private bool boolRebillRees;
        private bool boolTcpClient;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private bool boolUpdateFeeDescription;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        public short connectionAttempt;
        private Countries[] country;
        private string cultureName;
        private System.Globalization.CultureInfo cultureSql;
        public Currencies[] currency;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public string customerFileFolder;
        public int customerSearchHistory;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        private string databaseDirectory;
        private DocumentSize[] documentSize;
        private string emailFileName;
        private short emailMax;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private bool emailPreventSleepMode;
        private string emailSmptServer;
        private bool emailSpecifiedPickupDirectory;
        private bool emailSsl;
        private short emailTimeOut;
        private string emailUsername;
        private short emailWait;
        public int encodingCodePage;
        private string exeDirectory;
        private short feeBillRemind;
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private float floatPixelPerCm;
        private string formDirectory;
        private bool generateCustomerNumber;
        private int increamentAgreementNumber;
        private int increamentBillNumber;
        private int increamentCreditBillNumber;
        private int increamentCustomerNumber;
        private int increamentFeeNumber;
        private int increamentOrderNumber;
        private int increamentTicketNumber;
        private short intUnmarkNewDays;
        public int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        private short maxBillRemind;
        public short maxConnectionAttempt;
        private short maxDropDown;
        private short maxLoadAttempts;
        private bool maxOneBillRemind;
        private short maxSaveAttempts;
        private long minimumAgreementNumber;
        private long minimumBillNumber;
        private long minimumCreditBillNumber;
        private long minimumCustomerNumber;
        private long minimumFeeNumber;
        private long minimumOrderNumber;
        private long minimumTicketNumber;
        public string noteFileFolder;
        private bool ocrBillNumber;
        private bool ocrCustomerNumber;
        private bool ocrOrganisationNumber;
        private string pdfAuthor;
        private bool pdfEncrypted40Bit;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentCustomer;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private PriceGroup[] priceGroup;
        private bool releaseVersion;
        private string resourcesDirectory;
        private bool saveFileAuto;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillRemindPrintDate;
        private short saveFileBit;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileCreditBillPrintDate;
        public bool saveFileDateTextDocument;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCustomerPrintDate;
        private string saveFileFormat;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        private short saveFileResolution;
        private bool saveFileTransparent;
        private short searchMaxResults;
        private bool separateOrderNumber;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
        private string strHistorySqlQuery;
        private string strStandard_All;
        private string strStandard_Bill;
        private string strStandard_BillRemind;
        private string strStandard_BillReminds;
        private string strStandard_Bills;
        private string strStandard_CancelConfirm;
        private string strStandard_Company;
        private string strStandard_CouldNotFindAny;
        private string strStandard_CreatedFiles;
        private string strStandard_CreditBill;
        private string strStandard_CreditBills;
        private string strStandard_Custom;
        private string strStandard_Customer;
        private string strStandard_CustomerName;
        private string strStandard_CustomerNumber;
        private string strStandard_Document;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentCustomer;
        private string strStandard_Documents;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentsCancel;
        private string strStandard_DocumentsCustomer;
        private string strStandard_Email;
        private string strStandard_EmailTemplate;
        private string strStandard_ErrorMessage;
        private string strStandard_Files;
        private string strStandard_Message;
        private string strStandard_NewName;
        private string strStandard_No;
        private string strStandard_None;
        private string strStandard_Note;
        private string strStandard_OCRfile;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Order;
        private string strStandard_OrderAgreement;
        private string strStandard_OrderFee;
        private string strStandard_OrderService;
        private string strStandard_OrgNr;
        private string strStandard_OurReference;
        private string strStandard_Payment;
        private string strStandard_PrimaryConnection;
        private string strStandard_PrintedFile;
        private string strStandard_QuestionMessage;
        private string strStandard_Search;
        private string strStandard_SearchString;
        private string strStandard_StockTransaction;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_TableNote;
        private string strStandard_Template;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_TemplateService;
        private string strStandard_Terminated;
        private string strStandard_TextDocument;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Ticket;
        private string strStandard_Tickets;
        private string strStandard_UnknownFormat;
        private string strStandard_Verification;
        private string strStandard_Yes;
        private string strStandard_YourReference;
        private string strUpdateFeeDescription;
        private string tempDirectory;
        private string templateDirectory;
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        private System.DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        private System.Windows.Forms.ToolTip toolTipListView;
        private Units[] unit;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;
        #endregion

        private System.ComponentModel.IContainer components = null;
        public RichTextBox richTextBox;
        public MenuStrip menuStrip;
        private ToolStripMenuItem arkivToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemNew;
        private ToolStripMenuItem ToolStripMenuItemOpen;
        private ToolStripMenuItem ToolStripMenuItemSave;
        private ToolStripMenuItem ToolStripMenuItemSaveAs;
        private ToolStripMenuItem ToolStripMenuItemClose;
        private Button buttonBold;
        private Button buttonItalic;
        private Button buttonUnderline;
        private Button buttonFont;
        private Button buttonColor;
        private Button buttonBackColor;
        private Button buttonAlignLeft;
        private Button buttonAlignCenter;
        private Button buttonAlignRight;
        private ComboBox comboBoxFont;
        private ComboBox comboBoxSize;
        private ColorDialog colorDialog;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private int intSelectStart;
        private int intSelectLength;
        private string currentDocumentFile = "";
        private bool textChanged;
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private bool formOpen = false;

        public TextEditor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.richTextBox = new RichTextBox();
            this.menuStrip = new MenuStrip();
            this.arkivToolStripMenuItem = new ToolStripMenuItem();
            this.ToolStripMenuItemNew = new ToolStripMenuItem();
            this.ToolStripMenuItemOpen = new ToolStripMenuItem();
            this.ToolStripMenuItemSave = new ToolStripMenuItem();
            this.ToolStripMenuItemSaveAs = new ToolStripMenuItem();
            this.ToolStripMenuItemClose = new ToolStripMenuItem();
            this.buttonBold = new Button();
            this.buttonItalic = new Button();
            this.buttonUnderline = new Button();
            this.buttonFont = new Button();
            this.buttonColor = new Button();
            this.buttonBackColor = new Button();
            this.buttonAlignLeft = new Button();
            this.buttonAlignCenter = new Button();
            this.buttonAlignRight = new Button();
            this.comboBoxFont = new ComboBox();
            this.comboBoxSize = new ComboBox();
            this.colorDialog = new ColorDialog();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.SuspendLayout();
            this.ToolStripMenuItemNew.Name = "ToolStripMenuItemNew";
            this.ToolStripMenuItemNew.Click += new EventHandler(this.ToolStripMenuItemNew_Click);
            this.ToolStripMenuItemOpen.Name = "ToolStripMenuItemOpen";
            this.ToolStripMenuItemOpen.Click += new EventHandler(this.ToolStripMenuItemOpen_Click);
            this.ToolStripMenuItemSave.Name = "ToolStripMenuItemSave";
            this.ToolStripMenuItemSave.Click += new EventHandler(this.ToolStripMenuItemSave_Click);
            this.ToolStripMenuItemSaveAs.Name = "ToolStripMenuItemSaveAs";
            this.ToolStripMenuItemSaveAs.Click += new EventHandler(this.ToolStripMenuItemSaveAs_Click);
            this.ToolStripMenuItemClose.Name = "ToolStripMenuItemClose";
            this.ToolStripMenuItemClose.Click += new EventHandler(this.ToolStripMenuItemClose_Click);
            this.arkivToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.ToolStripMenuItemNew, this.ToolStripMenuItemOpen, this.ToolStripMenuItemSave, this.ToolStripMenuItemSaveAs, this.ToolStripMenuItemClose });
            this.arkivToolStripMenuItem.Name = "arkivToolStripMenuItem";
            this.menuStrip.Items.Add(this.arkivToolStripMenuItem);
            this.menuStrip.Name = "menuStrip";
            this.buttonBold.Location = new System.Drawing.Point(12, 30);
            this.buttonBold.Name = "buttonBold";
            this.buttonBold.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonBold);
            this.buttonItalic.Location = new System.Drawing.Point(76, 30);
            this.buttonItalic.Name = "buttonItalic";
            this.buttonItalic.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonItalic);
            this.buttonUnderline.Location = new System.Drawing.Point(140, 30);
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonUnderline.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonUnderline);
            this.buttonUnderline.Click += new EventHandler(this.buttonUnderline_Click);
            this.buttonFont.Location = new System.Drawing.Point(204, 30);
            this.buttonFont.Name = "buttonFont";
            this.buttonFont.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonFont);
            this.buttonColor.Location = new System.Drawing.Point(268, 30);
            this.buttonColor.Name = "buttonColor";
            this.buttonColor.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonColor);
            this.buttonColor.Click += new EventHandler(this.buttonColor_Click);
            this.buttonBackColor.Location = new System.Drawing.Point(332, 30);
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonBackColor.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonBackColor);
            this.buttonBackColor.Click += new EventHandler(this.buttonBackColor_Click);
            this.buttonAlignLeft.Location = new System.Drawing.Point(396, 30);
            this.buttonAlignLeft.Name = "buttonAlignLeft";
            this.buttonAlignLeft.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonAlignLeft);
            this.buttonAlignLeft.Click += new EventHandler(this.buttonAlignLeft_Click);
            this.buttonAlignCenter.Location = new System.Drawing.Point(460, 30);
            this.buttonAlignCenter.Name = "buttonAlignCenter";
            this.buttonAlignCenter.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonAlignCenter);
            this.buttonAlignCenter.Click += new EventHandler(this.buttonAlignCenter_Click);
            this.buttonAlignRight.Location = new System.Drawing.Point(524, 30);
            this.buttonAlignRight.Name = "buttonAlignRight";
            this.buttonAlignRight.Size = new System.Drawing.Size(60, 23);
            this.Controls.Add(this.buttonAlignRight);
            this.buttonAlignRight.Click += new EventHandler(this.buttonAlignRight_Click);
            this.comboBoxFont.Location = new System.Drawing.Point(588, 31);
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxFont.Size = new System.Drawing.Size(120, 21);
            this.Controls.Add(this.comboBoxFont);
            this.comboBoxSize.Location = new System.Drawing.Point(714, 31);
            this.comboBoxSize.Name = "comboBoxSize";
            this.comboBoxSize.Size = new System.Drawing.Size(50, 21);
            this.Controls.Add(this.comboBoxSize);
            this.richTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.richTextBox.HideSelection = false;
            this.richTextBox.Location = new System.Drawing.Point(12, 60);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Size = new System.Drawing.Size(776, 480);
            this.richTextBox.MouseUp += new MouseEventHandler(this.richTextBox_MouseUp);
            this.richTextBox.KeyDown += new KeyEventHandler(this.richTextBox_KeyDown);
            this.richTextBox.TextChanged += new EventHandler(this.richTextBox_TextChanged);
            this.richTextBox.FontChanged += new EventHandler(this.richTextBox_FontChanged);
            this.richTextBox.ForeColorChanged += new EventHandler(this.richTextBox_ForeColorChanged);
            this.richTextBox.BackColorChanged += new EventHandler(this.richTextBox_BackColorChanged);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.ClientSize = new System.Drawing.Size(800, 552);
            this.Name = "TextEditor";
            this.Load += new EventHandler(this.TextEditor_Load);
            this.FormClosing += new FormClosingEventHandler(this.TextEditor_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        private void TextEditor_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void TextEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the editor, so Form1 can show it again.
            e.Cancel = true;
            CloseForm();
        }

        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Keeps the selection, which the style loops move one character at a time.
        /// </summary>
        private void GetSelectedText()
        {
            intSelectStart = richTextBox.SelectionStart;
            intSelectLength = richTextBox.SelectionLength;
        }

        /// <summary>
        /// Gives back the selection GetSelectedText kept.
        /// </summary>
        private void SetSelectedText()
        {
            richTextBox.Select(intSelectStart, intSelectLength);
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The form a value is stored in in the settings files; as UserSettings' XEnCryptString,
        /// the text itself. DeCryptString reverses it.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }
    }
}
