using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextSearch
    {
        #region Controls

        // Controls that Form1 uses.
        public ComboBox comboBoxSearch;
        public Button buttonSearch;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces and Form1 use; types and initial values as the other forms
        // declare them.
        public bool boolLoadFinished;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public int customerSearchHistory;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        private Color colorChangedText;
        private Color colorInvalidText;
        private Color colorSavedText;
        private int connectionAttempt;
        private string cultureName;
        private CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        private string customerFileFolder;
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
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        public string mainDirectory;
        private int maxConnectionAttempt;
        private int maxLoadAttempts;
        private int maxSaveAttempts;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private string noteFileFolder;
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
        private string saveFileNameTextDocument;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        private string saveFilePathTextDocument;
        private string selectedLanguage;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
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
        private int timeBetweenSaveLoad;
        public ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        private partial class Users
        {
            public string Name;
            public string Password;
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;
        }

        /// <summary>
        /// A table of the database: its name in SQL and the name shown to the user.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;

            public string ShowName;

            public MainDatabaseTables()
            {
                Name = string.Empty;
                ShowName = string.Empty;
            }
        }

        /// <summary>
        /// Takes the interface language that the main window hands on to each form.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            return "sw";
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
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
        /// Puts a search text first in the search list's history: an earlier copy of it is taken
        /// out, and the list keeps at most customerSearchHistory texts. Empty text is not kept.
        /// </summary>
        public void InsertStringInList(string text)
        {
            text = (text ?? "").Trim();
            if (text == "")
            {
                return;
            }
            int index = comboBoxSearch.Items.IndexOf(text);
            if (index >= 0)
            {
                comboBoxSearch.Items.RemoveAt(index);
            }
            comboBoxSearch.Items.Insert(0, text);
            while (comboBoxSearch.Items.Count > Math.Max(customerSearchHistory, 1))
            {
                comboBoxSearch.Items.RemoveAt(comboBoxSearch.Items.Count - 1);
            }
            comboBoxSearch.Text = text;
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public TextSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void TextSearch_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private void TextSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, one beside the other,
        /// and joins the form's own handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxSearch = new ComboBox();
            this.buttonSearch = new Button();
            this.SuspendLayout();
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.comboBoxSearch.Location = new System.Drawing.Point(12, 12);
            this.comboBoxSearch.Size = new System.Drawing.Size(300, 23);
            this.Controls.Add(this.comboBoxSearch);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Text = "Sök";
            this.buttonSearch.Location = new System.Drawing.Point(318, 12);
            this.buttonSearch.Size = new System.Drawing.Size(94, 23);
            this.Controls.Add(this.buttonSearch);
            this.Load += this.TextSearch_Load;
            this.FormClosing += this.TextSearch_FormClosing;
            this.ClientSize = new System.Drawing.Size(424, 47);
            this.Name = "TextSearch";
            this.Text = "Sök i kundlista";
            this.ResumeLayout(false);
        }
    }
}
