using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The designer, fields and helpers that the other pieces of MassUpdateBoolean use; the fields
    /// have the type and start value they have in the other forms.
    /// </summary>
    public partial class MassUpdateBoolean : Form
    {
        public MassUpdateBoolean()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.toolTipListView = new System.Windows.Forms.ToolTip();
            this.checkBox = new System.Windows.Forms.CheckBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // toolTipListView
            // checkBox
            this.checkBox.Location = new System.Drawing.Point(12, 12);
            this.checkBox.Size = new System.Drawing.Size(300, 23);
            this.checkBox.Name = "checkBox";
            // buttonOK
            this.buttonOK.Location = new System.Drawing.Point(12, 41);
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            // MassUpdateBoolean
            this.ClientSize = new System.Drawing.Size(324, 76);
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.buttonOK);
            this.Name = "MassUpdateBoolean";
            this.Load += this.MassUpdateBoolean_Load;
            this.FormClosing += this.MassUpdateBoolean_FormClosing;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The common parameters are declared once, on the first load.
        /// </summary>
        private void MassUpdateBoolean_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// The form is only hidden, so that Form1 can show the same instance again.
        /// </summary>
        private void MassUpdateBoolean_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Sets the captions from a language code, as MassUpdateString does; the check box takes
        /// the column's name from Form1.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.buttonOK.Text = "OK";
            if (selectedLanguage == "en")
            {
                this.Text = "Bulk update value";
            }
            else if (selectedLanguage == "no")
            {
                this.Text = "Masseoppdatere verdi";
            }
            else if (selectedLanguage == "de")
            {
                this.Text = "Bulkopdatering værdi";
            }
            else
            {
                this.Text = "Massuppdatera värde";
            }
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                string defaultValue = "";
                this.Name = defaultValue;
                this.ShowName = defaultValue;
            }
        }

        private bool formOpen;

        private System.Windows.Forms.ToolTip toolTipListView;
        public System.Windows.Forms.CheckBox checkBox;
        public System.Windows.Forms.Button buttonOK;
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
        public string mainDirectory;
        private string formDirectory;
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
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;
    }
}
