using System;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The dialog that picks what a ticket or file refers to: a type, the records of that type
    /// (Form1 fills the list when the type changes) and the chosen number. Form1 reads type and
    /// number on OK. The first commit holds only its DeclareCommonParameters; the controls and
    /// the members Form1 calls are here.
    /// </summary>
    public partial class TicketReference : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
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
        private string formDirectory;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        public short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        public string noteFileFolder;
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
        private short timeBetweenSaveLoad;
        private System.Windows.Forms.ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        #endregion

        private Label labelType;
        private Label labelNumber;
        public ComboBox comboBoxType;
        public ListView listView;
        private ColumnHeader columnHeaderDate;
        private ColumnHeader columnHeaderNumber;
        public TextBox textBoxType;
        public TextBox textBoxNumber;
        public Button buttonOK;
        public Button buttonCancel;
        public string customerID = "";
        public bool boolLoadFinished = false;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        private bool formOpen = false;

        public TicketReference()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.labelType = new Label();
            this.labelNumber = new Label();
            this.comboBoxType = new ComboBox();
            this.listView = new ListView();
            this.columnHeaderDate = new ColumnHeader();
            this.columnHeaderNumber = new ColumnHeader();
            this.textBoxType = new TextBox();
            this.textBoxNumber = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.comboBoxType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxType.Location = new System.Drawing.Point(12, 12);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(300, 21);
            this.comboBoxType.TabIndex = 0;
            this.listView.Columns.AddRange(new ColumnHeader[] { this.columnHeaderDate, this.columnHeaderNumber });
            this.columnHeaderDate.Width = 120;
            this.columnHeaderNumber.Width = 150;
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(12, 40);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(300, 200);
            this.listView.TabIndex = 1;
            this.listView.View = View.Details;
            this.listView.SelectedIndexChanged += new EventHandler(this.listView_SelectedIndexChanged);
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(12, 251);
            this.labelType.Name = "labelType";
            this.textBoxType.Location = new System.Drawing.Point(100, 248);
            this.textBoxType.Name = "textBoxType";
            this.textBoxType.ReadOnly = true;
            this.textBoxType.Size = new System.Drawing.Size(212, 20);
            this.textBoxType.TabStop = false;
            this.labelNumber.AutoSize = true;
            this.labelNumber.Location = new System.Drawing.Point(12, 277);
            this.labelNumber.Name = "labelNumber";
            this.textBoxNumber.Location = new System.Drawing.Point(100, 274);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.ReadOnly = true;
            this.textBoxNumber.Size = new System.Drawing.Size(212, 20);
            this.textBoxNumber.TabStop = false;
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(156, 306);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonCancel.Location = new System.Drawing.Point(237, 306);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(324, 341);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.textBoxType);
            this.Controls.Add(this.labelNumber);
            this.Controls.Add(this.textBoxNumber);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TicketReference";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.TicketReference_Load);
            this.FormClosing += new FormClosingEventHandler(this.TicketReference_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        private void TicketReference_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
            formOpen = true;
        }

        private void TicketReference_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing only hides the dialog, so Form1 can show it again.
            e.Cancel = true;
            CloseForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// The chosen record becomes the reference: the list's type and the record's number
        /// (the list's second column); OK is possible once a type is set, as Form1 enables it.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView.SelectedItems.Count > 0)
            {
                textBoxType.Text = comboBoxType.Text;
                textBoxNumber.Text = listView.SelectedItems[0].SubItems[1].Text;
            }
            buttonOK.Enabled = textBoxType.Text != "";
        }

        /// <summary>
        /// Clears the reference and the list before Form1 sets a new one.
        /// </summary>
        public void ResetValues()
        {
            comboBoxType.SelectedIndex = -1;
            listView.Items.Clear();
            textBoxType.Text = "";
            textBoxNumber.Text = "";
            buttonOK.Enabled = false;
        }

        public void CloseForm()
        {
            formOpen = false;
            this.Visible = false;
        }

        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }

        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            if (selectedLanguage == "en")
            {
                labelType.Text = "Type"; labelNumber.Text = "Number"; columnHeaderDate.Text = "Date"; columnHeaderNumber.Text = "Number";
                buttonCancel.Text = "Cancel"; Text = "Reference";
            }
            else if (selectedLanguage == "no")
            {
                labelType.Text = "Type"; labelNumber.Text = "Nummer"; columnHeaderDate.Text = "Dato"; columnHeaderNumber.Text = "Nummer";
                buttonCancel.Text = "Avbryt"; Text = "Referanse";
            }
            else if (selectedLanguage == "de")
            {
                labelType.Text = "Type"; labelNumber.Text = "Nummer"; columnHeaderDate.Text = "Dato"; columnHeaderNumber.Text = "Nummer";
                buttonCancel.Text = "Afbryd"; Text = "Reference";
            }
            else if (selectedLanguage == "fi")
            {
                labelType.Text = "Tyyppi"; labelNumber.Text = "Numero"; columnHeaderDate.Text = "Päivämäärä"; columnHeaderNumber.Text = "Numero";
                buttonCancel.Text = "Peruuta"; Text = "Viite";
            }
            else
            {
                labelType.Text = "Typ"; labelNumber.Text = "Nummer"; columnHeaderDate.Text = "Datum"; columnHeaderNumber.Text = "Nummer";
                buttonCancel.Text = "Avbryt"; Text = "Referens";
            }
            buttonOK.Text = "OK";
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
    }
}
