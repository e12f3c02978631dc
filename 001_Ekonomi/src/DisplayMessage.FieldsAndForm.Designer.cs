using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of DisplayMessage use: fields and nested classes as the other
    /// forms declare them, and the helpers the pieces call.
    /// </summary>
    public partial class DisplayMessage : Form
    {
        private CultureInfo cultureSql;
        public string strDecimal;
        public string selectedLanguage;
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
        private string thisProgramName;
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
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string formDirectory;
        public string mainDirectory;
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        public Color colorChangedText;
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
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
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
    
        public bool boolLoadFinished;
        public Button buttonOK;
        public Button buttonClose;
        private Label labelHeader;
        private TextBox textBoxMessage;
        private CheckBox checkBoxShowAgain;
        private string formType = "";

        public DisplayMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A header, the message, "show again" and the buttons Form1 handles: OK (only when
        /// SetForm gives it a text) and Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelHeader = new Label();
            this.textBoxMessage = new TextBox();
            this.checkBoxShowAgain = new CheckBox();
            this.buttonOK = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.labelHeader.Location = new Point(12, 9);
            this.labelHeader.Size = new Size(460, 24);
            this.labelHeader.Font = new Font(this.Font, FontStyle.Bold);
            this.labelHeader.Name = "labelHeader";
            this.textBoxMessage.Location = new Point(12, 36);
            this.textBoxMessage.Size = new Size(460, 220);
            this.textBoxMessage.Multiline = true;
            this.textBoxMessage.ReadOnly = true;
            this.textBoxMessage.ScrollBars = ScrollBars.Vertical;
            this.textBoxMessage.Name = "textBoxMessage";
            this.checkBoxShowAgain.Location = new Point(12, 266);
            this.checkBoxShowAgain.Size = new Size(220, 20);
            this.checkBoxShowAgain.Name = "checkBoxShowAgain";
            this.buttonOK.Location = new Point(286, 264);
            this.buttonOK.Size = new Size(100, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonClose.Location = new Point(392, 264);
            this.buttonClose.Size = new Size(80, 23);
            this.buttonClose.Name = "buttonClose";
            this.ClientSize = new Size(484, 299);
            this.Controls.Add(this.labelHeader);
            this.Controls.Add(this.textBoxMessage);
            this.Controls.Add(this.checkBoxShowAgain);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplayMessage";
            this.Load += new EventHandler(this.DisplayMessage_Load);
            this.FormClosing += new FormClosingEventHandler(this.DisplayMessage_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void DisplayMessage_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// Closing by the title bar counts as Close: Form1's Close handler runs, and the form
        /// stays for the next message.
        /// </summary>
        private void DisplayMessage_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            buttonClose.PerformClick();
        }

        /// <summary>
        /// Fills the message: whether "show again" starts ticked, the OK button's text (none hides
        /// it), the header, the text, and the type tag ("welcome", "backup", "update") that
        /// Form1's button handlers read back through GetType.
        /// </summary>
        public void SetForm(bool showAgain, string buttonText, string header, string message, string type)
        {
            checkBoxShowAgain.Checked = showAgain;
            buttonOK.Text = buttonText;
            buttonOK.Visible = !string.IsNullOrEmpty(buttonText);
            labelHeader.Text = header;
            this.Text = header;
            textBoxMessage.Text = message;
            formType = type ?? "";
        }

        /// <summary>
        /// The type tag SetForm was given.
        /// </summary>
        public new string GetType()
        {
            return formType;
        }

        /// <summary>
        /// Whether the message is to be shown again: "show again" is still ticked.
        /// </summary>
        public bool ShowAgain()
        {
            return checkBoxShowAgain.Checked;
        }

        public void CloseForm()
        {
            this.Visible = false;
        }

        /// <summary>
        /// Sets the texts in the given language ("en", "no", "de" with the Danish texts, "fi";
        /// any other code gives Swedish), as the other forms' SetSelectedLanguage do.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                checkBoxShowAgain.Text = "Show this message again";
                buttonClose.Text = "Close";
            }
            else if (selectedLanguage == "no")
            {
                checkBoxShowAgain.Text = "Vis denne meldingen igjen";
                buttonClose.Text = "Lukk";
            }
            else if (selectedLanguage == "de")
            {
                checkBoxShowAgain.Text = "Vis denne meddelelse igen";
                buttonClose.Text = "Luk";
            }
            else if (selectedLanguage == "fi")
            {
                checkBoxShowAgain.Text = "Näytä tämä viesti uudelleen";
                buttonClose.Text = "Sulje";
            }
            else
            {
                checkBoxShowAgain.Text = "Visa detta meddelande igen";
                buttonClose.Text = "Stäng";
            }
        }
    }
}
