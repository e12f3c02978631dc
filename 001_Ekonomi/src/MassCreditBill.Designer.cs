using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The dialog for crediting many bills at once: whether the bills are terminated, the credit
    /// bills' date, description and finalising, whether only an amount is credited, and the
    /// notes. Form1 credits on OK. The other pieces set these controls' texts; the controls are
    /// declared and laid out here, with the members Form1 calls.
    /// </summary>
    public partial class MassCreditBill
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
        public int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        private short maxBillRemind;
        public short maxConnectionAttempt;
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
        public string noteFileFolder;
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
        public string selectedLanguage;
        private bool separateOrderNumber;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
        public string strDecimal;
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
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;
        #endregion

        private System.ComponentModel.IContainer components = null;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        public GroupBox groupBoxBill;
        public CheckBox checkBoxTerminateBill;
        public GroupBox groupBoxCreditBill;
        public Label labelDate;
        public DateTimePicker dateTimePickerCreditBill;
        public Label labelDescription;
        public TextBox textBoxDescription;
        public CheckBox checkBoxCreditBillFinalise;
        public CheckBox checkBoxAmount;
        public CheckBox checkBoxAmountOnly;
        public GroupBox groupBoxNote;
        public CheckBox checkBoxBillNote;
        public CheckBox checkBoxCreditBillNote;
        public DateTimePicker dateTimePickerNote;
        public TextBox textBoxNote;
        public Button buttonOK;
        public Button buttonCancel;
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        private bool formOpen = false;

        public MassCreditBill()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.groupBoxBill = new GroupBox();
            this.checkBoxTerminateBill = new CheckBox();
            this.groupBoxCreditBill = new GroupBox();
            this.labelDate = new Label();
            this.dateTimePickerCreditBill = new DateTimePicker();
            this.labelDescription = new Label();
            this.textBoxDescription = new TextBox();
            this.checkBoxCreditBillFinalise = new CheckBox();
            this.checkBoxAmount = new CheckBox();
            this.checkBoxAmountOnly = new CheckBox();
            this.groupBoxNote = new GroupBox();
            this.checkBoxBillNote = new CheckBox();
            this.checkBoxCreditBillNote = new CheckBox();
            this.dateTimePickerNote = new DateTimePicker();
            this.textBoxNote = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.groupBoxBill.Location = new System.Drawing.Point(12, 12);
            this.groupBoxBill.Name = "groupBoxBill";
            this.groupBoxBill.Size = new System.Drawing.Size(400, 50);
            this.Controls.Add(this.groupBoxBill);
            this.checkBoxTerminateBill.Location = new System.Drawing.Point(10, 20);
            this.checkBoxTerminateBill.Name = "checkBoxTerminateBill";
            this.checkBoxTerminateBill.AutoSize = true;
            this.groupBoxBill.Controls.Add(this.checkBoxTerminateBill);
            this.groupBoxCreditBill.Location = new System.Drawing.Point(12, 70);
            this.groupBoxCreditBill.Name = "groupBoxCreditBill";
            this.groupBoxCreditBill.Size = new System.Drawing.Size(400, 130);
            this.Controls.Add(this.groupBoxCreditBill);
            this.labelDate.Location = new System.Drawing.Point(10, 23);
            this.labelDate.Name = "labelDate";
            this.labelDate.AutoSize = true;
            this.groupBoxCreditBill.Controls.Add(this.labelDate);
            this.dateTimePickerCreditBill.Location = new System.Drawing.Point(110, 20);
            this.dateTimePickerCreditBill.Name = "dateTimePickerCreditBill";
            this.dateTimePickerCreditBill.Size = new System.Drawing.Size(110, 20);
            this.groupBoxCreditBill.Controls.Add(this.dateTimePickerCreditBill);
            this.dateTimePickerCreditBill.Format = DateTimePickerFormat.Short;
            this.labelDescription.Location = new System.Drawing.Point(10, 49);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.AutoSize = true;
            this.groupBoxCreditBill.Controls.Add(this.labelDescription);
            this.textBoxDescription.Location = new System.Drawing.Point(110, 46);
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new System.Drawing.Size(280, 20);
            this.groupBoxCreditBill.Controls.Add(this.textBoxDescription);
            this.checkBoxCreditBillFinalise.Location = new System.Drawing.Point(110, 74);
            this.checkBoxCreditBillFinalise.Name = "checkBoxCreditBillFinalise";
            this.checkBoxCreditBillFinalise.AutoSize = true;
            this.groupBoxCreditBill.Controls.Add(this.checkBoxCreditBillFinalise);
            this.checkBoxAmount.Location = new System.Drawing.Point(110, 96);
            this.checkBoxAmount.Name = "checkBoxAmount";
            this.checkBoxAmount.AutoSize = true;
            this.groupBoxCreditBill.Controls.Add(this.checkBoxAmount);
            this.checkBoxAmountOnly.Location = new System.Drawing.Point(250, 96);
            this.checkBoxAmountOnly.Name = "checkBoxAmountOnly";
            this.checkBoxAmountOnly.AutoSize = true;
            this.groupBoxCreditBill.Controls.Add(this.checkBoxAmountOnly);
            this.groupBoxNote.Location = new System.Drawing.Point(12, 208);
            this.groupBoxNote.Name = "groupBoxNote";
            this.groupBoxNote.Size = new System.Drawing.Size(400, 130);
            this.Controls.Add(this.groupBoxNote);
            this.checkBoxBillNote.Location = new System.Drawing.Point(10, 20);
            this.checkBoxBillNote.Name = "checkBoxBillNote";
            this.checkBoxBillNote.AutoSize = true;
            this.groupBoxNote.Controls.Add(this.checkBoxBillNote);
            this.checkBoxCreditBillNote.Location = new System.Drawing.Point(10, 44);
            this.checkBoxCreditBillNote.Name = "checkBoxCreditBillNote";
            this.checkBoxCreditBillNote.AutoSize = true;
            this.groupBoxNote.Controls.Add(this.checkBoxCreditBillNote);
            this.dateTimePickerNote.Location = new System.Drawing.Point(280, 20);
            this.dateTimePickerNote.Name = "dateTimePickerNote";
            this.dateTimePickerNote.Size = new System.Drawing.Size(110, 20);
            this.groupBoxNote.Controls.Add(this.dateTimePickerNote);
            this.dateTimePickerNote.Format = DateTimePickerFormat.Short;
            this.textBoxNote.Location = new System.Drawing.Point(10, 70);
            this.textBoxNote.Multiline = true;
            this.textBoxNote.Name = "textBoxNote";
            this.textBoxNote.Size = new System.Drawing.Size(380, 50);
            this.groupBoxNote.Controls.Add(this.textBoxNote);
            this.buttonOK.Location = new System.Drawing.Point(256, 348);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.Controls.Add(this.buttonOK);
            this.buttonCancel.Location = new System.Drawing.Point(337, 348);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.Controls.Add(this.buttonCancel);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(424, 383);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MassCreditBill";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.MassCreditBill_Load);
            this.FormClosing += new FormClosingEventHandler(this.MassCreditBill_FormClosing);
            this.ResumeLayout(false);
            SetSelectedLanguage("");
        }

        private void MassCreditBill_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void MassCreditBill_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the dialog, so Form1 can show it again.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        private void ReleaseComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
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
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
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
