/*
 * Lets the user pick one record as a reference: rows in the list carry a date and a number, and
 * choosing one copies the current type and that number into two read-only boxes and turns on OK.
 * ResetValues empties the form before each use. A close by the user only hides the form, so one
 * instance is kept and shown again. The first Load runs DeclareCommonParameters once. The form
 * also holds the block of common settings fields and a small table-name class, declared the way
 * the program's other forms declare them.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketReference
    {
        #region Controls

        // Controls that the form's code and Form1 use.
        public Button buttonOK;
        /// <summary>
        /// Its text is copied as the reference type when a row is chosen; ResetValues empties it.
        /// </summary>
        public ComboBox comboBoxType;
        /// <summary>
        /// Details view with one selectable row at a time; the second column of each row holds the
        /// number that becomes the reference.
        /// </summary>
        public ListView listView;
        /// <summary>
        /// Both reference boxes are read-only, so the type and number can only come from a
        /// selection in the list.
        /// </summary>
        public TextBox textBoxType;
        public TextBox textBoxNumber;
        private ColumnHeader columnHeaderDate;
        private ColumnHeader columnHeaderNumber;

        #endregion

        #region Declare common parameters

        // Fields that the form's code and Form1 use; types and initial values as the other forms
        // declare them.
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public string customerID;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        private Color colorChangedText;
        private Color colorInvalidText;
        private Color colorSavedText;
        private short connectionAttempt;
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
        private string formDirectory;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        public string mainDirectory;
        private short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private string noteFileFolder;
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
        private short timeBetweenSaveLoad;
        public ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        /// <summary>
        /// Null until assigned; each entry built by the constructor below starts with both names
        /// empty.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        /// <summary>
        /// A table of the database: its name in SQL and the name shown to the user.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;

            public string ShowName;

            /// <summary>
            /// Both names start empty rather than null, so callers can trim or compare them without
            /// a null check.
            /// </summary>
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
            // Norwegian cultures report "nb" or "nn" as their two-letter name; for example nb-NO
            // gives "no", while fr-FR falls through to "sw".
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
        /// Hides the form; the main window keeps it for the next use.
        /// </summary>
        public void CloseForm()
        {
            // Hiding keeps the controls and their contents alive, so a chosen reference and the
            // list stay until ResetValues runs.
            this.Visible = false;
        }

        private void TicketReference_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is turned into hiding; closes for other reasons,
            // such as the application exiting or Windows shutting down, go ahead unblocked.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form from being disposed, so the same instance can be shown
                // again.
                e.Cancel = true;
                CloseForm();
            }
        }

        /// <summary>
        /// Shows the wait cursor over this form during a long step; ProcessStop must follow to
        /// bring back the default cursor.
        /// </summary>
        public void ProcessStart()
        {
            this.Cursor = Cursors.WaitCursor;
        }

        public void ProcessStop()
        {
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Empties the type, the record list and the chosen reference before the main window shows
        /// the form; OK stays off until a reference is chosen.
        /// </summary>
        public void ResetValues()
        {
            // The list is cleared before the two boxes, so even if clearing raises a selection
            // change, the handler finds no selected row and the boxes still end empty.
            comboBoxType.Text = "";
            listView.Items.Clear();
            textBoxType.Text = "";
            textBoxNumber.Text = "";
            buttonOK.Enabled = false;
        }

        /// <summary>
        /// A record chosen in the list becomes the reference: the type of the list and the number
        /// of the row.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndexChanged also fires when a selection is removed; then no row is
            // selected, and the last reference and the OK state are left as they were.
            if (listView.SelectedItems.Count > 0)
            {
                textBoxType.Text = comboBoxType.Text;
                // SubItems[1] is the "Nummer" column and SubItems[0] the date; a row with fewer
                // than two columns would make this index throw.
                textBoxNumber.Text = listView.SelectedItems[0].SubItems[1].Text;
                buttonOK.Enabled = true;
            }
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public TicketReference()
        {
            // Builds the controls in a fixed layout, 12 pixels from the edges with 6 between rows:
            // the list sits at y 41 (12 + 23 + 6), the boxes at 197 (41 + 150 + 6) and OK at 226,
            // which gives a client area of 424 × 261. It also wires Load and FormClosing, which
            // the hide-on-close behaviour and the one-time setup rely on.
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void TicketReference_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                // The flag is set before DeclareCommonParameters runs, so a later Load never runs
                // it again, even if that call throws part way.
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, one under the other,
        /// and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxType = new ComboBox();
            this.listView = new ListView();
            this.columnHeaderDate = new ColumnHeader();
            this.columnHeaderNumber = new ColumnHeader();
            this.textBoxType = new TextBox();
            this.textBoxNumber = new TextBox();
            this.buttonOK = new Button();
            this.SuspendLayout();
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Location = new System.Drawing.Point(12, 12);
            this.comboBoxType.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.comboBoxType);
            this.listView.Name = "listView";
            this.listView.Location = new System.Drawing.Point(12, 41);
            this.listView.Size = new System.Drawing.Size(400, 150);
            this.listView.View = View.Details;
            this.listView.FullRowSelect = true;
            this.listView.MultiSelect = false;
            this.columnHeaderDate.Text = "Datum";
            this.columnHeaderDate.Width = 150;
            this.columnHeaderNumber.Text = "Nummer";
            this.columnHeaderNumber.Width = 150;
            this.listView.Columns.Add(this.columnHeaderDate);
            this.listView.Columns.Add(this.columnHeaderNumber);
            this.listView.SelectedIndexChanged += this.listView_SelectedIndexChanged;
            this.Controls.Add(this.listView);
            this.textBoxType.Name = "textBoxType";
            this.textBoxType.Location = new System.Drawing.Point(12, 197);
            this.textBoxType.Size = new System.Drawing.Size(195, 23);
            this.textBoxType.ReadOnly = true;
            this.Controls.Add(this.textBoxType);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Location = new System.Drawing.Point(217, 197);
            this.textBoxNumber.Size = new System.Drawing.Size(195, 23);
            this.textBoxNumber.ReadOnly = true;
            this.Controls.Add(this.textBoxNumber);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Location = new System.Drawing.Point(12, 226);
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonOK);
            this.Load += this.TicketReference_Load;
            this.FormClosing += this.TicketReference_FormClosing;
            this.ClientSize = new System.Drawing.Size(424, 261);
            this.Name = "TicketReference";
            this.Text = "Referens";
            this.ResumeLayout(false);
        }
    }
}
