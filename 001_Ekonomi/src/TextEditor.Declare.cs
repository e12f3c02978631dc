/*
 * Declares the text editor form's controls (a file menu, a format bar and a rich text box), a
 * large set of shared settings fields, and small helpers for language, message titles, prices,
 * digits and text selection. The constructor builds the controls and joins them to their handlers.
 * The first Load then calls DeclareCommonParameters once, guarded by boolLoadFinished. A user's
 * close only hides the form, so the same instance is shown again later with its text and fields
 * intact. GetSelectedText and SetSelectedText share intSelectStart and intSelectLength, and must
 * be called in that order around any step that moves the selection.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextEditor
    {
        #region Controls

        // Controls that the form's pieces use.
        private MenuStrip menuStrip;
        /// <summary>
        /// The file menu: InitializeComponent adds the five entries below to its drop-down in the
        /// order New, Open, Save, Save As, Close, and puts it on menuStrip.
        /// </summary>
        private ToolStripMenuItem arkivToolStripMenuItem;
        private ToolStripMenuItem ToolStripMenuItemNew;
        private ToolStripMenuItem ToolStripMenuItemOpen;
        private ToolStripMenuItem ToolStripMenuItemSave;
        private ToolStripMenuItem ToolStripMenuItemSaveAs;
        private ToolStripMenuItem ToolStripMenuItemClose;
        /// <summary>
        /// Filled with five font names; its KeyDown handler is the same one comboBoxSize uses, so
        /// both react to keys in the same way.
        /// </summary>
        private ComboBox comboBoxFont;
        /// <summary>
        /// Holds the sizes 8 through 72 as strings, not numbers, so any handler must parse the
        /// selected item before using it.
        /// </summary>
        private ComboBox comboBoxSize;
        private Button buttonFont;
        private Button buttonBold;
        private Button buttonItalic;
        private Button buttonUnderline;
        private Button buttonColor;
        private Button buttonBackColor;
        private Button buttonAlignLeft;
        private Button buttonAlignCenter;
        private Button buttonAlignRight;
        /// <summary>
        /// Public, unlike the other controls. It sits at (12, 59), just below the format bar at y
        /// 30, and is 740 by 400 pixels in a 764 by 471 client area.
        /// </summary>
        public RichTextBox richTextBox;
        /// <summary>
        /// The four dialogs are each created once in InitializeComponent and reused on every open,
        /// save, colour or font choice.
        /// </summary>
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveFileDialog;
        private ColorDialog colorDialog;
        private FontDialog fontDialog;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces and Form1 use; types and initial values as the other forms
        // declare them.
        public double autoScaleExtraX;
        /// <summary>
        /// This field and the autoScale fields below are public, so code outside the form can read
        /// or set them.
        /// </summary>
        public double autoScaleExtraY;
        /// <summary>
        /// Public and set to true before DeclareCommonParameters runs. If other code sets it first,
        /// that setup is skipped.
        /// </summary>
        public bool boolLoadFinished;
        /// <summary>
        /// Starts as an empty string rather than null, so string calls on it do not throw before a
        /// document has been named.
        /// </summary>
        private string currentDocumentFile = "";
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
        private Color colorChangedText;
        private Color colorInvalidText;
        private Color colorSavedText;
        private short connectionAttempt;
        private Countries[] country;
        private string cultureName;
        private CultureInfo cultureSql;
        private Currencies[] currency;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        private bool customerAddCities;
        private bool customerAddCitiesCapital;
        private string customerFileFolder;
        private int customerSearchHistory;
        private bool customerSuggestCity;
        private bool customerSuggestCountry;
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
        private int encodingCodePage;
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
        /// <summary>
        /// With intSelectStart, holds the selection that GetSelectedText saves and SetSelectedText
        /// restores. Both are overwritten on each save, so only one saved selection exists at a
        /// time.
        /// </summary>
        private int intSelectLength;
        public int intSelectStart;
        private short intUnmarkNewDays;
        private int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private short maxBillRemind;
        private short maxConnectionAttempt;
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
        private string noteFileFolder;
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
        private bool saveFileDateTextDocument;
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
        private string saveFileNameTextDocument;
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        private string saveFilePathTextDocument;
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
        /// <summary>
        /// strStandard_Message and strStandard_QuestionMessage are the two titles GetMessageTitle
        /// chooses between. Until they are given values, it returns null.
        /// </summary>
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
        /// <summary>
        /// A flag for edits in the text. It is a plain field, so only the code that sets it and
        /// clears it keeps it in step with the box.
        /// </summary>
        private bool textChanged;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        /// <summary>
        /// Public, so other forms can reach this tooltip through the editor instance.
        /// </summary>
        public ToolTip toolTipListView;
        private Units[] unit;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;

        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Uses the UI culture, not the format culture, so a user with Swedish number formats
            // and an English interface gets "en".
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // This runs before the list check so that both Norwegian written forms collapse into
            // the single code "no". For example, nb-NO gives "no".
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            // A culture whose two-letter name is already "no" passes here unchanged. For example,
            // de-AT gives "de", while sv-SE falls through.
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            return "sw";
        }

        /// <summary>
        /// Hides the form; the main window keeps it for the next use.
        /// </summary>
        public void CloseForm()
        {
            // Hiding keeps the instance, its controls and its text, unlike disposing, which a real
            // close would do.
            this.Visible = false;
        }

        private void TextEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close the user starts is turned into a hide. Other reasons, such as Windows
            // shutting down or the application exiting, let the form close, so those are never
            // blocked.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancel must be set here, or the form would be closed and disposed after being
                // hidden.
                e.Cancel = true;
                CloseForm();
            }
        }

        // The selection of the text, kept while the format buttons select one character at a time
        // (as EmailView keeps it).
        private void GetSelectedText()
        {
            // Must be called before the format code changes the selection, because SetSelectedText
            // restores exactly these two values.
            intSelectStart = richTextBox.SelectionStart;
            intSelectLength = richTextBox.SelectionLength;
        }

        private void SetSelectedText()
        {
            // Select puts back the saved range. If the text has become shorter since the save, the
            // range can point past its end.
            richTextBox.Select(intSelectStart, intSelectLength);
            // Returns keyboard focus to the text, because clicking a format button moves focus
            // onto that button.
            richTextBox.Focus();
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Null counts as a plain message. TrimEnd lets trailing spaces or a newline after the
            // '?' still count, so "Save changes? " gets the question title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // The word is returned unchanged, so a stored value reads the same as its original.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Returns the word as it is, so a value saved through EnCryptString comes back
            // identical.
            return word;
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // The decimal sign of the current culture: "," in Swedish and "." in English. Both
            // input signs are mapped to it before parsing.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Null becomes "". Every ',' and '.' turns into the culture's sign, so "1.5" and "1,5"
            // both parse as 1.5. Text holding both, such as "1,234.50", ends up with two decimal
            // signs, fails to parse and gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero sends halves away from zero: with roundOff, 2.5 becomes 3 and -2.5
            // becomes -3, where the default rounding would give 2 and -2.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // "0.00" always writes two decimals in the current culture's sign, so 3 becomes "3,00"
            // in Swedish and "3.00" in English.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text is appended as given. A null currency adds only the space.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // Builds the result in one pass over the characters rather than joining strings.
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // Null gives an empty result instead of throwing.
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits '0' to '9' are kept, so "556677-8899" gives "5566778899".
                // Digits from other scripts are dropped.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public TextEditor()
        {
            // Builds the controls and attaches every handler, including Load and FormClosing, so
            // it must run before the form is shown. The format bar is laid out left to right from
            // x 12 with a 4-pixel gap: the font box is 120 wide, so the size box starts at 136 and
            // the font button at 190.
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown its common parameters are set.
        /// </summary>
        private void TextEditor_Load(object sender, EventArgs e)
        {
            // Keeps DeclareCommonParameters from running more than once for this instance, even if
            // the form is hidden and shown again.
            if (!boolLoadFinished)
            {
                // Set before the call, so if DeclareCommonParameters throws, the flag stays true
                // and the setup is not tried again on a later Load.
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// Creates the controls that the form's code uses: the file menu, the format bar and the
        /// text, and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip = new MenuStrip();
            this.arkivToolStripMenuItem = new ToolStripMenuItem();
            this.ToolStripMenuItemNew = new ToolStripMenuItem();
            this.ToolStripMenuItemOpen = new ToolStripMenuItem();
            this.ToolStripMenuItemSave = new ToolStripMenuItem();
            this.ToolStripMenuItemSaveAs = new ToolStripMenuItem();
            this.ToolStripMenuItemClose = new ToolStripMenuItem();
            this.comboBoxFont = new ComboBox();
            this.comboBoxSize = new ComboBox();
            this.buttonFont = new Button();
            this.buttonBold = new Button();
            this.buttonItalic = new Button();
            this.buttonUnderline = new Button();
            this.buttonColor = new Button();
            this.buttonBackColor = new Button();
            this.buttonAlignLeft = new Button();
            this.buttonAlignCenter = new Button();
            this.buttonAlignRight = new Button();
            this.richTextBox = new RichTextBox();
            this.openFileDialog = new OpenFileDialog();
            this.saveFileDialog = new SaveFileDialog();
            this.colorDialog = new ColorDialog();
            this.fontDialog = new FontDialog();
            this.SuspendLayout();
            this.ToolStripMenuItemNew.Name = "ToolStripMenuItemNew";
            this.ToolStripMenuItemOpen.Name = "ToolStripMenuItemOpen";
            this.ToolStripMenuItemSave.Name = "ToolStripMenuItemSave";
            this.ToolStripMenuItemSaveAs.Name = "ToolStripMenuItemSaveAs";
            this.ToolStripMenuItemClose.Name = "ToolStripMenuItemClose";
            this.arkivToolStripMenuItem.Name = "arkivToolStripMenuItem";
            this.arkivToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { this.ToolStripMenuItemNew, this.ToolStripMenuItemOpen, this.ToolStripMenuItemSave, this.ToolStripMenuItemSaveAs, this.ToolStripMenuItemClose });
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Items.Add(this.arkivToolStripMenuItem);
            this.ToolStripMenuItemNew.Click += this.ToolStripMenuItemNew_Click;
            this.ToolStripMenuItemOpen.Click += this.ToolStripMenuItemOpen_Click;
            this.ToolStripMenuItemSave.Click += this.ToolStripMenuItemSave_Click;
            this.ToolStripMenuItemSaveAs.Click += this.ToolStripMenuItemSaveAs_Click;
            this.ToolStripMenuItemClose.Click += this.ToolStripMenuItemClose_Click;
            int x = 12, i = 0;
            int[] widths = { 120, 50, 75, 30, 30, 30, 65, 105, 65, 65, 65 };
            foreach (Control control in new Control[] { this.comboBoxFont, this.comboBoxSize, this.buttonFont, this.buttonBold, this.buttonItalic, this.buttonUnderline, this.buttonColor, this.buttonBackColor, this.buttonAlignLeft, this.buttonAlignCenter, this.buttonAlignRight })
            {
                control.Location = new System.Drawing.Point(x, 30);
                control.Size = new System.Drawing.Size(widths[i++], 23);
                x += control.Width + 4;
                this.Controls.Add(control);
            }
            this.comboBoxFont.Name = "comboBoxFont";
            this.comboBoxSize.Name = "comboBoxSize";
            this.buttonFont.Name = "buttonFont";
            this.buttonBold.Name = "buttonBold";
            this.buttonItalic.Name = "buttonItalic";
            this.buttonUnderline.Name = "buttonUnderline";
            this.buttonColor.Name = "buttonColor";
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonAlignLeft.Name = "buttonAlignLeft";
            this.buttonAlignCenter.Name = "buttonAlignCenter";
            this.buttonAlignRight.Name = "buttonAlignRight";
            this.buttonAlignLeft.Text = "Vänster";
            this.buttonAlignCenter.Text = "Centrera";
            this.buttonAlignRight.Text = "Höger";
            this.comboBoxFont.Items.AddRange(new object[] { "Arial", "Courier New", "Microsoft Sans Serif", "Times New Roman", "Verdana" });
            this.comboBoxSize.Items.AddRange(new object[] { "8", "9", "10", "11", "12", "14", "16", "18", "20", "24", "28", "36", "48", "72" });
            this.comboBoxFont.SelectedIndexChanged += this.comboBoxFont_SelectedIndexChanged;
            this.comboBoxSize.SelectedIndexChanged += this.comboBoxSize_SelectedIndexChanged;
            this.comboBoxFont.KeyDown += this.comboBoxFontSize_KeyDown;
            this.comboBoxSize.KeyDown += this.comboBoxFontSize_KeyDown;
            this.buttonFont.Click += this.buttonFont_Click;
            this.buttonBold.Click += this.buttonBold_Click;
            this.buttonItalic.Click += this.buttonItalic_Click;
            this.buttonUnderline.Click += this.buttonUnderline_Click;
            this.buttonColor.Click += this.buttonColor_Click;
            this.buttonBackColor.Click += this.buttonBackColor_Click;
            this.buttonAlignLeft.Click += this.buttonAlignLeft_Click;
            this.buttonAlignCenter.Click += this.buttonAlignCenter_Click;
            this.buttonAlignRight.Click += this.buttonAlignRight_Click;
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.Location = new System.Drawing.Point(12, 59);
            this.richTextBox.Size = new System.Drawing.Size(740, 400);
            this.richTextBox.MouseUp += this.richTextBox_MouseUp;
            this.richTextBox.KeyDown += this.richTextBox_KeyDown;
            this.richTextBox.TextChanged += this.richTextBox_TextChanged;
            this.richTextBox.FontChanged += this.richTextBox_FontChanged;
            this.richTextBox.ForeColorChanged += this.richTextBox_ForeColorChanged;
            this.richTextBox.BackColorChanged += this.richTextBox_BackColorChanged;
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.menuStrip);
            this.MainMenuStrip = this.menuStrip;
            this.Load += this.TextEditor_Load;
            this.FormClosing += this.TextEditor_FormClosing;
            this.ClientSize = new System.Drawing.Size(764, 471);
            this.Name = "TextEditor";
            this.Text = "TextEditor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
