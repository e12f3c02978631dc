/*
 * Collects a new document's title, text, date, currency and reference choices on a form that the
 * main window keeps and reuses, because closing it only hides it. The main window fills public
 * fields such as mainDirectory and licenseType. The first Load then runs DeclareCommonParameters
 * once. Each click on the template button passes those two values on to the template list before
 * showing it, and that list's OK button overwrites this form's title and text boxes. Small helpers
 * build message box titles, price text, digit-only strings and the interface language code.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DocumentAdd
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        private Label labelTitle;
        /// <summary>
        /// Public controls can be reached from outside this class, in the way
        /// DocumentTemplateForm's textBoxTitle and textBoxText are read here; the labels and the
        /// group box stay private.
        /// </summary>
        public TextBox textBoxTitle;
        private Label labelText;
        public TextBox textBoxText;
        private Label labelDate;
        public DateTimePicker dateTimePicker;
        private Label labelCurrency;
        public ComboBox comboBoxCurrency;
        public CheckBox checkBoxYourReference;
        /// <summary>
        /// Putting the three radio buttons in one group box makes them exclusive, so checking one
        /// unchecks the other two; checkBoxYourReference sits outside the box and is independent of
        /// them.
        /// </summary>
        private GroupBox groupBoxOurReference;
        private RadioButton radioButtonOurReferenceNone;
        public RadioButton radioButtonOurReferenceCustomer;
        public RadioButton radioButtonOurReferenceCustom;
        /// <summary>
        /// Sits inside the group box under the three radio buttons, 6 px from its left edge and 388
        /// px wide, so it ends 6 px short of the 400 px box's right edge.
        /// </summary>
        public TextBox textBoxOurReference;
        private Button buttonTemplate;
        /// <summary>
        /// Public; InitializeComponent joins no Click handler to it, unlike buttonCancel and
        /// buttonTemplate.
        /// </summary>
        public Button buttonOK;
        private Button buttonCancel;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces and Form1 use; types and initial values as the other forms
        // declare them.
        public bool boolLoadFinished;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        /// <summary>
        /// Copied to DocumentTemplateForm on every template click, so a value the main window
        /// changes later still reaches the template list.
        /// </summary>
        public short licenseType;
        public short showToolTipListView;
        /// <summary>
        /// Released by DisposeManagedResources; InitializeComponent here never assigns it, so the
        /// null check there keeps Dispose from being called on null.
        /// </summary>
        private System.ComponentModel.Container components;
        private System.Windows.Forms.Timer timerWait;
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
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private string fillOcrNumber;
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
        private int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// Handed to DocumentTemplateForm together with licenseType each time the template button
        /// is clicked.
        /// </summary>
        public string mainDirectory;
        private short maxBillRemind;
        private short maxConnectionAttempt;
        private short maxDropDown;
        private short maxLoadAttempts;
        private bool maxOneBillRemind;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private long minimumAgreementNumber;
        private long minimumBillNumber;
        private long minimumCreditBillNumber;
        private long minimumCustomerNumber;
        private long minimumFeeNumber;
        private short minimumOcrNumber;
        private long minimumOrderNumber;
        private long minimumTicketNumber;
        private string noteFileFolder;
        private bool ocrBillNumber;
        private short ocrBillNumberOrder;
        private bool ocrCustomerNumber;
        private short ocrCustomerNumberOrder;
        private bool ocrOrganisationNumber;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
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
        private string selectedLanguage;
        private bool separateOrderNumber;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
        private string strDecimal;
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
        /// The title GetMessageTitle returns for any text not ending in '?', null text included.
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
        /// <summary>
        /// The title GetMessageTitle returns for text ending in '?' once trailing blanks are
        /// trimmed.
        /// </summary>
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
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        public ToolTip toolTipListView;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;
        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        /// <summary>
        /// The template list this form picks a title and text from; the main window scales it and
        /// hands on the language.
        /// </summary>
        public DocumentTemplate DocumentTemplateForm = new DocumentTemplate();

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public DocumentAdd()
        {
            // DocumentTemplateForm's field initializer has already run when this body starts, so
            // InitializeComponent can join a handler to that form's buttonOK.
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void DocumentAdd_Load(object sender, EventArgs e)
        {
            // Makes DeclareCommonParameters run at most once per instance, even if Load is raised
            // again. The flag is set before the call, so an exception inside the call would not
            // make a later Load retry it.
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// Hides the form; the main window keeps it for the next use.
        /// </summary>
        public new void Close()
        {
            // This hides Form.Close with new, so only calls made through a DocumentAdd reference
            // land here; code holding the form as a Form or Control still gets the real
            // Form.Close. Hiding keeps the instance, its fields and the typed text for the next
            // Show.
            this.Visible = false;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Calls the hiding Close above, so Cancel leaves the entered text in place for the
            // next time the form is shown.
            Close();
        }

        /// <summary>
        /// Raised for every close attempt; together with the hiding Close it lets the main window
        /// reuse one instance.
        /// </summary>
        private void DocumentAdd_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close with CloseReason.UserClosing is cancelled and turned into hiding. That
            // covers the title bar button, Alt+F4 and Form.Close called from code. Closes for
            // other reasons, such as application exit or Windows shutdown, go ahead.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Hides the form in both cases; when the close is not cancelled, the form then closes
            // anyway.
            Close();
        }

        /// <summary>
        /// Opens the template list, with the directory the main window handed on.
        /// </summary>
        private void buttonTemplate_Click(object sender, EventArgs e)
        {
            // Both values are copied on each click rather than once, so the template list always
            // works with the directory and license this form last received.
            DocumentTemplateForm.mainDirectory = mainDirectory;
            DocumentTemplateForm.licenseType = licenseType;
            // Show on a form that is already visible opens no second copy; Focus then moves input
            // to the existing list.
            DocumentTemplateForm.Show();
            DocumentTemplateForm.Focus();
        }

        /// <summary>
        /// The chosen template gives the document its title and text.
        /// </summary>
        private void DocumentTemplateForm_buttonOK_Click(object sender, EventArgs e)
        {
            // The template's title and text replace whatever was typed in this form's boxes, with
            // no check, so an empty template title also empties textBoxTitle.
            DocumentTemplateForm.CloseForm();
            textBoxTitle.Text = DocumentTemplateForm.textBoxTitle.Text;
            textBoxText.Text = DocumentTemplateForm.textBoxText.Text;
        }

        /// <summary>
        /// The components the designer adds are released with the form.
        /// </summary>
        private void DisposeManagedResources()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Example: "Delete the file? " trims to end in '?' and gets the question title, while
            // "Done?!" ends in '!' and gets the message title.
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
            // Returns its argument as is, so null stays null and empty stays empty.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Since both directions return the input, any string round-trips unchanged.
            return word;
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are mapped to the culture's decimal sign, so "7,125" and "7.125"
            // read the same on any culture. Text with both signs, such as "1.234,5", ends up with
            // two decimal signs, fails to parse and counts as 0.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // A null price is read as empty text, which fails TryParse and so gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero rounds halves outward: 7.125 becomes 7.13, and with roundOff 99.5
            // becomes 100 and -12.5 becomes -13.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // Formats with the current culture as well, so 7.13 shows as "7,13" under a comma
            // culture; after roundOff the decimals are always "00", as in "100.00".
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // Example: currency "SEK" turns "7.13" into "7.13 SEK"; a null currency leaves
                // "7.13" followed by a single space.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // Only ASCII '0' to '9' are kept, so digits of other scripts are dropped too: "AB-12
            // 3" gives "123", and null or text without digits gives an empty string.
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
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Reads the UI culture, not the formatting culture, so a user with an English
            // interface and Swedish regional settings gets "en".
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Norwegian UI cultures can report "nb" or "nn"; both are folded into the single "no"
            // code that the text branches use.
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            // Every other code ends here: "sv" from sv-SE, but also "fr" or the invariant
            // culture's "iv", all give "sw".
            return "sw";
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, one under the other,
        /// and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTitle = new Label();
            this.textBoxTitle = new TextBox();
            this.labelText = new Label();
            this.textBoxText = new TextBox();
            this.labelDate = new Label();
            this.dateTimePicker = new DateTimePicker();
            this.labelCurrency = new Label();
            this.comboBoxCurrency = new ComboBox();
            this.checkBoxYourReference = new CheckBox();
            this.groupBoxOurReference = new GroupBox();
            this.radioButtonOurReferenceNone = new RadioButton();
            this.radioButtonOurReferenceCustomer = new RadioButton();
            this.radioButtonOurReferenceCustom = new RadioButton();
            this.textBoxOurReference = new TextBox();
            this.buttonTemplate = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Location = new System.Drawing.Point(12, 12);
            this.labelTitle.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelTitle);
            this.textBoxTitle.Name = "textBoxTitle";
            this.textBoxTitle.Location = new System.Drawing.Point(12, 41);
            this.textBoxTitle.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.textBoxTitle);
            this.labelText.Name = "labelText";
            this.labelText.Location = new System.Drawing.Point(12, 70);
            this.labelText.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelText);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Location = new System.Drawing.Point(12, 99);
            this.textBoxText.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.textBoxText);
            this.labelDate.Name = "labelDate";
            this.labelDate.Location = new System.Drawing.Point(12, 128);
            this.labelDate.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelDate);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Location = new System.Drawing.Point(12, 157);
            this.dateTimePicker.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.dateTimePicker);
            this.labelCurrency.Name = "labelCurrency";
            this.labelCurrency.Location = new System.Drawing.Point(12, 186);
            this.labelCurrency.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelCurrency);
            this.comboBoxCurrency.Name = "comboBoxCurrency";
            this.comboBoxCurrency.Location = new System.Drawing.Point(12, 215);
            this.comboBoxCurrency.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.comboBoxCurrency);
            this.checkBoxYourReference.Name = "checkBoxYourReference";
            this.checkBoxYourReference.Location = new System.Drawing.Point(12, 244);
            this.checkBoxYourReference.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.checkBoxYourReference);
            this.groupBoxOurReference.Name = "groupBoxOurReference";
            this.groupBoxOurReference.Location = new System.Drawing.Point(12, 273);
            this.groupBoxOurReference.Size = new System.Drawing.Size(400, 139);
            this.Controls.Add(this.groupBoxOurReference);
            this.radioButtonOurReferenceNone.Name = "radioButtonOurReferenceNone";
            this.radioButtonOurReferenceNone.Location = new System.Drawing.Point(6, 19);
            this.radioButtonOurReferenceNone.Size = new System.Drawing.Size(200, 23);
            this.groupBoxOurReference.Controls.Add(this.radioButtonOurReferenceNone);
            this.radioButtonOurReferenceCustomer.Name = "radioButtonOurReferenceCustomer";
            this.radioButtonOurReferenceCustomer.Location = new System.Drawing.Point(6, 48);
            this.radioButtonOurReferenceCustomer.Size = new System.Drawing.Size(200, 23);
            this.groupBoxOurReference.Controls.Add(this.radioButtonOurReferenceCustomer);
            this.radioButtonOurReferenceCustom.Name = "radioButtonOurReferenceCustom";
            this.radioButtonOurReferenceCustom.Location = new System.Drawing.Point(6, 77);
            this.radioButtonOurReferenceCustom.Size = new System.Drawing.Size(200, 23);
            this.groupBoxOurReference.Controls.Add(this.radioButtonOurReferenceCustom);
            this.textBoxOurReference.Name = "textBoxOurReference";
            this.textBoxOurReference.Location = new System.Drawing.Point(6, 106);
            this.textBoxOurReference.Size = new System.Drawing.Size(388, 23);
            this.groupBoxOurReference.Controls.Add(this.textBoxOurReference);
            this.buttonTemplate.Name = "buttonTemplate";
            this.buttonTemplate.Location = new System.Drawing.Point(12, 418);
            this.buttonTemplate.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonTemplate);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Location = new System.Drawing.Point(12, 447);
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonOK);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new System.Drawing.Point(12, 476);
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonCancel);
            this.Load += this.DocumentAdd_Load;
            this.FormClosing += this.DocumentAdd_FormClosing;
            this.buttonTemplate.Click += this.buttonTemplate_Click;
            this.buttonCancel.Click += this.buttonCancel_Click;
            this.DocumentTemplateForm.buttonOK.Click += this.DocumentTemplateForm_buttonOK_Click;
            this.ClientSize = new System.Drawing.Size(424, 511);
            this.Name = "DocumentAdd";
            this.Text = "DocumentAdd";
            this.ResumeLayout(false);
        }
    }
}
