using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of DownloadWait use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class DownloadWait : Form
    {
        public string mainDirectory;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        public string strDecimal;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        public string selectedLanguage;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        public Color colorChangedText;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFileNameOffer;
        private string saveFilePathOffer;
        private string pdfUserPassword;
        private string pdfOwnerPassword;
        private string pdfTitle;
        private string pdfAuthor;
        private string pdfSubject;
        private string pdfKeywords;
        private string sqlOrderResults;
        private string emailSmptServer;
        private string emailPort;
        private string emailPickupDirectoryLocation;
        private string emailFileName;
        private string emailUsername;
        private string emailPassword;
        private string cultureName;
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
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
        private string strStandard_Customer;
        private string strStandard_OCRfile;
        private string strStandard_All;
        private string strStandard_Yes;
        private string strStandard_No;
        private string strStandard_UnknownFormat;
        private string strStandard_ErrorMessage;
        private string strStandard_QuestionMessage;
        private string strStandard_CouldNotFindAny;
        private string strStandard_ThatMatchesCriteria;
        private string strStandard_Bills;
        private string strStandard_BillReminds;
        private string strStandard_CreditBills;
        private string strStandard_Document;
        private string strStandard_Documents;
        private string strStandard_DocumentAgreement;
        private string strStandard_DocumentsAgreement;
        private string strStandard_DocumentCustomer;
        private string strStandard_DocumentsCustomer;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string strStandard_TemplateFee;
        private string strStandard_CancelConfirm;
        private string thisProgramName;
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
        private string thisProgramVersion;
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
        private DateTime thisProgramVersionDate;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private MainDatabaseTables[] mainDatabaseTable;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private ToolTip toolTipListView;
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished;
        public short licenseType;
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                string noInitString = "";
                Name = noInitString;
                ShowName = noInitString;
            }
        }
        private partial class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;
            public bool LogSelect;
            public bool LogMultiSelect;
            public bool LogUpdate;
            public bool LogMultiUpdate;
            public bool LogInsert;
            public bool LogMultiInsert;
            public bool LogDelete;
            public bool LogMultiDelete;
            public bool LogExport;
            public bool LogPrint;
            public bool LogEmail;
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
    
        public DownloadWait()
        {
            InitializeComponent();
            this.Name = "DownloadWait";
            this.Load += new EventHandler(this.DownloadWait_Load);
            this.FormClosing += new FormClosingEventHandler(this.DownloadWait_FormClosing);
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void DownloadWait_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The form is only hidden, so that Form1 can show the same instance again.
        /// </summary>
        private void DownloadWait_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Visible = false;
        }
    
        public string strLabelText;
        public Button buttonCancel;
        private Label labelText;

        /// <summary>
        /// A line of text (strLabelText when it is set) and Cancel, which Form1 handles.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelText.Location = new Point(12, 12);
            this.labelText.Size = new Size(300, 40);
            this.labelText.Name = "labelText";
            this.buttonCancel.Location = new Point(237, 60);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.ClientSize = new Size(324, 95);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.VisibleChanged += new EventHandler(this.DownloadWait_VisibleChanged);
            this.ResumeLayout(false);
        }

        private void DownloadWait_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible && !string.IsNullOrEmpty(strLabelText))
            {
                labelText.Text = strLabelText;
            }
        }

        /// <summary>
        /// Sets the texts in the given language ("en", "no", "de" with the Danish texts, "fi";
        /// any other code gives Swedish), as the other forms' SetSelectedLanguage do.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            string[] texts;
            if (selectedLanguage == "en")
            {
                texts = new string[] { "Downloading, please wait...", "Cancel", "Download" };
            }
            else if (selectedLanguage == "no")
            {
                texts = new string[] { "Laster ned, vennligst vent...", "Avbryt", "Nedlasting" };
            }
            else if (selectedLanguage == "de")
            {
                texts = new string[] { "Henter, vent venligst...", "Annuller", "Hentning" };
            }
            else if (selectedLanguage == "fi")
            {
                texts = new string[] { "Ladataan, odota...", "Peruuta", "Lataus" };
            }
            else
            {
                texts = new string[] { "Laddar ner, var god vänta...", "Avbryt", "Nedladdning" };
            }
            labelText.Text = texts[0];
            buttonCancel.Text = texts[1];
            this.Text = texts[2];
        }
    }
}
