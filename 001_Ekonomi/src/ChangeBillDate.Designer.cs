using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The dialog that moves an agreement's next bill start by whole billing intervals. Form1
    /// sets the agreement's dates and interval before it shows the dialog; OK leaves the chosen
    /// start in newBillStartDate with valueChanged set. Its controls are laid out here.
    /// </summary>
    public partial class ChangeBillDate : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        public short connectionAttempt;
        private string cultureName;
        private System.Globalization.CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public string customerFileFolder;
        private string databaseDirectory;
        private string emailFileName;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private string emailSmptServer;
        private string emailUsername;
        private string exeDirectory;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string fillOcrNumber;
        private string formDirectory;
        private bool formOpen;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        public short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        public string noteFileFolder;
        private short ocrBillNumberOrder;
        private short ocrCustomerNumberOrder;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
        private string pdfAuthor;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private bool releaseVersion;
        private string resourcesDirectory;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        public string selectedLanguage;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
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
        private string tempDirectory;
        private string templateDirectory;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private System.Windows.Forms.ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        #endregion

        private System.ComponentModel.IContainer components = null;
        private Label labelOrderAgreementChangePeriod;
        private Label labelDate;
        private Label labelPeriod;
        private Label labelOrderAgreementPeriodEnd;
        private DateTimePicker dateTimePickerDate;
        private TextBox textBoxOrderAgreementBillStart;
        private TextBox textBoxOrderAgreementBillEnd;
        private Button buttonOrderAgreementPreviousPeriod;
        private Button buttonOrderAgreementNextPeriod;
        public Button buttonOK;
        public Button buttonCancel;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();

        public DateTime dateAgreementStart;
        public DateTime dateAgreementEnd;
        public DateTime dateBillStart;
        public int intBillIntervall;
        public bool valueChanged;
        public DateTime newBillStartDate;

        public ChangeBillDate()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelOrderAgreementChangePeriod = new Label();
            this.labelDate = new Label();
            this.labelPeriod = new Label();
            this.labelOrderAgreementPeriodEnd = new Label();
            this.dateTimePickerDate = new DateTimePicker();
            this.textBoxOrderAgreementBillStart = new TextBox();
            this.textBoxOrderAgreementBillEnd = new TextBox();
            this.buttonOrderAgreementPreviousPeriod = new Button();
            this.buttonOrderAgreementNextPeriod = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelDate.AutoSize = true;
            this.labelDate.Location = new System.Drawing.Point(12, 15);
            this.labelDate.Name = "labelDate";
            this.dateTimePickerDate.Format = DateTimePickerFormat.Short;
            this.dateTimePickerDate.Location = new System.Drawing.Point(130, 12);
            this.dateTimePickerDate.Name = "dateTimePickerDate";
            this.dateTimePickerDate.Size = new System.Drawing.Size(110, 20);
            this.dateTimePickerDate.TabIndex = 0;
            this.dateTimePickerDate.ValueChanged += new EventHandler(this.dateTimePicker1_ValueChanged);
            this.labelPeriod.AutoSize = true;
            this.labelPeriod.Location = new System.Drawing.Point(12, 45);
            this.labelPeriod.Name = "labelPeriod";
            this.textBoxOrderAgreementBillStart.Location = new System.Drawing.Point(130, 42);
            this.textBoxOrderAgreementBillStart.Name = "textBoxOrderAgreementBillStart";
            this.textBoxOrderAgreementBillStart.ReadOnly = true;
            this.textBoxOrderAgreementBillStart.Size = new System.Drawing.Size(90, 20);
            this.textBoxOrderAgreementBillStart.TabStop = false;
            this.labelOrderAgreementPeriodEnd.AutoSize = true;
            this.labelOrderAgreementPeriodEnd.Location = new System.Drawing.Point(226, 45);
            this.labelOrderAgreementPeriodEnd.Name = "labelOrderAgreementPeriodEnd";
            this.textBoxOrderAgreementBillEnd.Location = new System.Drawing.Point(242, 42);
            this.textBoxOrderAgreementBillEnd.Name = "textBoxOrderAgreementBillEnd";
            this.textBoxOrderAgreementBillEnd.ReadOnly = true;
            this.textBoxOrderAgreementBillEnd.Size = new System.Drawing.Size(90, 20);
            this.textBoxOrderAgreementBillEnd.TabStop = false;
            this.labelOrderAgreementChangePeriod.AutoSize = true;
            this.labelOrderAgreementChangePeriod.Location = new System.Drawing.Point(12, 75);
            this.labelOrderAgreementChangePeriod.Name = "labelOrderAgreementChangePeriod";
            this.buttonOrderAgreementPreviousPeriod.Location = new System.Drawing.Point(130, 70);
            this.buttonOrderAgreementPreviousPeriod.Name = "buttonOrderAgreementPreviousPeriod";
            this.buttonOrderAgreementPreviousPeriod.Size = new System.Drawing.Size(40, 23);
            this.buttonOrderAgreementPreviousPeriod.TabIndex = 1;
            this.buttonOrderAgreementPreviousPeriod.Click += new EventHandler(this.buttonOrderAgreementPreviousPeriod_Click);
            this.buttonOrderAgreementNextPeriod.Location = new System.Drawing.Point(176, 70);
            this.buttonOrderAgreementNextPeriod.Name = "buttonOrderAgreementNextPeriod";
            this.buttonOrderAgreementNextPeriod.Size = new System.Drawing.Size(40, 23);
            this.buttonOrderAgreementNextPeriod.TabIndex = 2;
            this.buttonOrderAgreementNextPeriod.Click += new EventHandler(this.buttonOrderAgreementNextPeriod_Click);
            this.buttonOK.Location = new System.Drawing.Point(176, 110);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 3;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(257, 110);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(344, 145);
            this.Controls.Add(this.labelDate);
            this.Controls.Add(this.dateTimePickerDate);
            this.Controls.Add(this.labelPeriod);
            this.Controls.Add(this.textBoxOrderAgreementBillStart);
            this.Controls.Add(this.labelOrderAgreementPeriodEnd);
            this.Controls.Add(this.textBoxOrderAgreementBillEnd);
            this.Controls.Add(this.labelOrderAgreementChangePeriod);
            this.Controls.Add(this.buttonOrderAgreementPreviousPeriod);
            this.Controls.Add(this.buttonOrderAgreementNextPeriod);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeBillDate";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.ChangeBillDate_Load);
            this.Activated += new EventHandler(this.ChangeBillDate_Activated);
            this.FormClosing += new FormClosingEventHandler(this.ChangeBillDate_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        private void DisposeComponents()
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
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// Grows the form once by the extra scaling Form1 hands over; maximum first, minimum
        /// last, each step on its own so one failure leaves the others.
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            System.Drawing.Size newSize = new System.Drawing.Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            try { form.MaximumSize = newSize; }
            catch (Exception) { }
            try { form.Size = newSize; }
            catch (Exception) { }
            try { form.MinimumSize = newSize; }
            catch (Exception) { }
        }
    }
}
