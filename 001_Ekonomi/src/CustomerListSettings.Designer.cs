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
    /// Members that the other pieces of CustomerListSettings use: fields and nested classes as the
    /// other forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class CustomerListSettings : Form
    {
        public string strDecimal;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        public string selectedLanguage;
        public string mainDirectory;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        public Color colorChangedText;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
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
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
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
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished;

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
    
        public ListView listViewShown;
        public ListView listViewNotShown;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Label labelShown;
        private Label labelNotShown;
        private Button buttonUp;
        private Button buttonDown;
        public Button buttonClose;

        public CustomerListSettings()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The shown and the hidden columns of the customer list side by side, each with its
        /// label; Form1 fills both lists and handles Close and the closing of the window.
        /// </summary>
        private void InitializeComponent()
        {
            this.listViewShown = new ListView();
            this.listViewNotShown = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.labelShown = new Label();
            this.labelNotShown = new Label();
            this.buttonUp = new Button();
            this.buttonDown = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.labelShown.Location = new Point(12, 9);
            this.labelShown.Size = new Size(200, 20);
            this.labelShown.Name = "labelShown";
            this.labelNotShown.Location = new Point(224, 9);
            this.labelNotShown.Size = new Size(200, 20);
            this.labelNotShown.Name = "labelNotShown";
            this.columnHeader1.Width = 180;
            this.columnHeader2.Width = 180;
            this.listViewShown.Columns.Add(this.columnHeader1);
            this.listViewShown.Location = new Point(12, 32);
            this.listViewShown.Size = new Size(200, 300);
            this.listViewShown.View = View.Details;
            this.listViewShown.FullRowSelect = true;
            this.listViewShown.HideSelection = false;
            this.listViewShown.MultiSelect = false;
            this.listViewShown.Name = "listViewShown";
            this.listViewShown.ItemActivate += new EventHandler(this.listView_ItemActivate);
            this.listViewNotShown.Columns.Add(this.columnHeader2);
            this.listViewNotShown.Location = new Point(224, 32);
            this.listViewNotShown.Size = new Size(200, 300);
            this.listViewNotShown.View = View.Details;
            this.listViewNotShown.FullRowSelect = true;
            this.listViewNotShown.HideSelection = false;
            this.listViewNotShown.MultiSelect = false;
            this.listViewNotShown.Name = "listViewNotShown";
            this.listViewNotShown.ItemActivate += new EventHandler(this.listView_ItemActivate);
            this.buttonUp.Location = new Point(12, 340);
            this.buttonUp.Size = new Size(95, 23);
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.Click += new EventHandler(this.buttonUp_Click);
            this.buttonDown.Location = new Point(117, 340);
            this.buttonDown.Size = new Size(95, 23);
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.Click += new EventHandler(this.buttonDown_Click);
            this.buttonClose.Location = new Point(349, 340);
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Name = "buttonClose";
            this.ClientSize = new Size(436, 375);
            this.Controls.Add(this.labelShown);
            this.Controls.Add(this.labelNotShown);
            this.Controls.Add(this.listViewShown);
            this.Controls.Add(this.listViewNotShown);
            this.Controls.Add(this.buttonUp);
            this.Controls.Add(this.buttonDown);
            this.Controls.Add(this.buttonClose);
            this.Name = "CustomerListSettings";
            this.Load += new EventHandler(this.CustomerListSettings_Load);
            this.FormClosing += new FormClosingEventHandler(this.CustomerListSettings_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void CustomerListSettings_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private void CustomerListSettings_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseForm();
            }
        }

        /// <summary>
        /// Hides the form; Form1 saves the column choice first.
        /// </summary>
        public void CloseForm()
        {
            this.Visible = false;
        }

        /// <summary>
        /// An activated (double-clicked) column moves to the end of the other list, so it is
        /// shown or hidden once Form1 saves the lists.
        /// </summary>
        private void listView_ItemActivate(object sender, EventArgs e)
        {
            ListView from = (ListView)sender;
            ListView to = from == listViewShown ? listViewNotShown : listViewShown;
            if (from.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = from.SelectedItems[0];
            from.Items.Remove(item);
            to.Items.Add(item);
        }

        private void buttonUp_Click(object sender, EventArgs e)
        {
            MoveSelectedColumn(-1);
        }

        private void buttonDown_Click(object sender, EventArgs e)
        {
            MoveSelectedColumn(1);
        }

        /// <summary>
        /// Moves the selected column of the shown list one place up (-1) or down (1), which is the
        /// order Form1 saves; the first and the last stay where they are.
        /// </summary>
        private void MoveSelectedColumn(int step)
        {
            if (listViewShown.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem item = listViewShown.SelectedItems[0];
            int index = item.Index + step;
            if (index < 0 || index >= listViewShown.Items.Count)
            {
                return;
            }
            listViewShown.Items.Remove(item);
            listViewShown.Items.Insert(index, item);
            item.Selected = true;
        }
    }
}
