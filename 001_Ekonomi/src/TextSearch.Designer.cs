using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The search box of the customer list: a search text with the recent searches, and Search
    /// and Close. Form1 searches on Search or Enter and hands the text back to the history.
    /// The first commit holds its DeclareCommonParameters and helpers only; the layout, the
    /// history and the members Form1 calls are here, and the fields of Users that its Copy reads.
    /// </summary>
    public partial class TextSearch : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        public int connectionAttempt;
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
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        public int maxConnectionAttempt;
        private int maxLoadAttempts;
        private int maxSaveAttempts;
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
        private System.DateTime thisProgramVersionDate;
        private int timeBetweenSaveLoad;
        private System.Windows.Forms.ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        #endregion

        private partial class Users
        {
            public string Name = "";
            public string Password = "";
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;
        }

        private System.ComponentModel.IContainer components = null;
        public ComboBox comboBoxSearch;
        public Button buttonSearch;
        public Button buttonClose;
        public int customerSearchHistory = 15;
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private bool formOpen = false;

        public TextSearch()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.comboBoxSearch = new ComboBox();
            this.buttonSearch = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.comboBoxSearch.Location = new System.Drawing.Point(12, 12);
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.comboBoxSearch.Size = new System.Drawing.Size(300, 21);
            this.comboBoxSearch.TabIndex = 0;
            this.buttonSearch.Location = new System.Drawing.Point(156, 44);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Size = new System.Drawing.Size(75, 23);
            this.buttonSearch.TabIndex = 1;
            this.buttonClose.Location = new System.Drawing.Point(237, 44);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 2;
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(324, 79);
            this.Controls.Add(this.comboBoxSearch);
            this.Controls.Add(this.buttonSearch);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Name = "TextSearch";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.TextSearch_Load);
            this.FormClosing += new FormClosingEventHandler(this.TextSearch_FormClosing);
            this.ResumeLayout(false);
            SetSelectedLanguage("");
        }

        private void TextSearch_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void TextSearch_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the window, so the history stays for the next search.
            e.Cancel = true;
            formOpen = false;
            this.Visible = false;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Puts a search text first in the history, once, and keeps at most
        /// customerSearchHistory texts; an empty text changes nothing.
        /// </summary>
        public void InsertStringInList(string text)
        {
            text = (text ?? "").Trim();
            if (text == "")
            {
                return;
            }
            for (int i = comboBoxSearch.Items.Count - 1; i >= 0; i--)
            {
                if (comboBoxSearch.Items[i].ToString() == text)
                {
                    comboBoxSearch.Items.RemoveAt(i);
                }
            }
            comboBoxSearch.Items.Insert(0, text);
            while (comboBoxSearch.Items.Count > customerSearchHistory && comboBoxSearch.Items.Count > 0)
            {
                comboBoxSearch.Items.RemoveAt(comboBoxSearch.Items.Count - 1);
            }
            comboBoxSearch.Text = text;
        }

        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                buttonSearch.Text = "Search"; buttonClose.Text = "Close"; Text = "Search";
            }
            else if (selectedLanguage == "no")
            {
                buttonSearch.Text = "Søk"; buttonClose.Text = "Lukk"; Text = "Søk";
            }
            else if (selectedLanguage == "de")
            {
                buttonSearch.Text = "Søg"; buttonClose.Text = "Luk"; Text = "Søg";
            }
            else if (selectedLanguage == "fi")
            {
                buttonSearch.Text = "Haku"; buttonClose.Text = "Sulje"; Text = "Haku";
            }
            else
            {
                buttonSearch.Text = "Sök"; buttonClose.Text = "Stäng"; Text = "Sök";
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
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                this.Name = "";
                this.ShowName = "";
            }
        }
    }
}
