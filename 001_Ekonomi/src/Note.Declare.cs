using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Note
    {
        #region Controls

        // Controls that the form's pieces and Form1 use and that no piece declared.
        public DateTimePicker dateTimePicker;
        public TextBox textBoxOther;
        public CheckBox checkBoxFollowUp;
        public DateTimePicker dateTimePickerFollowUp;
        public ListView listViewNote;
        public Button buttonSaveNew;
        public Button buttonSaveChanges;
        public Button buttonDelete;
        public ColumnHeader columnHeader1;
        public ColumnHeader columnHeader2;
        public ColumnHeader columnHeader3;
        public Button buttonClear;
        public Button buttonClose;
        public Label labelDate;
        public Label labelOther;
        public ToolTip toolTipListView;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces use and that no piece declared; types and initial values as
        // the other forms declare them.
        public string mainDirectory;
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        private string selectedLanguage;
        private DatabaseConnections databaseConnection2;
        private Users2 loggedInUser;
        private string currentNote;
        private string strStandard_Yes;
        private string strStandard_No;
        private bool boolMessageDelete;
        private bool boolChangeText;
        public String tableName;
        private Color colorSavedText;
        private short maxSaveAttempts;
        private string formDirectory;
        private short timeBetweenSaveLoad;
        private short maxLoadAttempts;
        private Color colorChangedText;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string strDecimal;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        private string strStandard_Message;
        private string binDirectory;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private Random randNum;
        private Currencies[] currency;
        private long minimumCustomerNumber;
        private int increamentCustomerNumber;
        private bool generateCustomerNumber;
        private long minimumTicketNumber;
        private int increamentTicketNumber;
        private PriceGroup[] priceGroup;
        private long minimumOrderNumber;
        private int increamentOrderNumber;
        private bool separateOrderNumber;
        private long minimumAgreementNumber;
        private int increamentAgreementNumber;
        private long minimumFeeNumber;
        private int increamentFeeNumber;
        private long minimumBillNumber;
        private int increamentBillNumber;
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;
        private bool boolRebillRees;
        private bool boolUpdateFeeDescription;
        private string strUpdateFeeDescription;
        private int noteFileOption;
        private string noteFileFolder;
        private int customerFileOption;
        private string customerFileFolder;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        private bool formOpen;
        private short currentColumnNote;
        private bool currentSortAscendingNote;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private string strHistorySqlQuery;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private short connectionAttempt;
        private short maxConnectionAttempt;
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
        private string saveFileNameTextDocument;
        private string saveFilePathTextDocument;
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
        private string strStandard_UnknownFormat;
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
        private string strStandard_PrintedFile;
        private string strStandard_StoredFileDatabase;
        private string strStandard_StoredFileDirectory;
        private string strStandard_CreatedFiles;
        private string strStandard_None;

        #endregion

        /// <summary>
        /// A date and time as SQL Server reads it inside quotes, whatever the culture:
        /// yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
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
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// Returns the digits of the text, in order, with every other character left out.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            string numbers = "";
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    numbers += c;
                }
            }
            return numbers;
        }

        /// <summary>
        /// Writes an amount as text with two decimals and the current culture's decimal sign, so
        /// that it parses back. roundTotal rounds a price including VAT to whole units of the
        /// currency; codes starting with '#' (#Q quantities, #INTEREST, #VER) are no currency and
        /// keep two decimals. showCurrency adds the currency code after the number. Text that is
        /// no number comes back as it is.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundTotal, bool showCurrency)
        {
            double value;
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return price;
            }
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }

        /// <summary>
        /// A date as SQL Server reads it inside quotes, whatever the culture: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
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
        /// Creates the form and its controls.
        /// </summary>
        public Note()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, one under the other,
        /// and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker = new DateTimePicker();
            this.textBoxOther = new TextBox();
            this.checkBoxFollowUp = new CheckBox();
            this.dateTimePickerFollowUp = new DateTimePicker();
            this.listViewNote = new ListView();
            this.buttonSaveNew = new Button();
            this.buttonSaveChanges = new Button();
            this.buttonDelete = new Button();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.buttonClear = new Button();
            this.buttonClose = new Button();
            this.labelDate = new Label();
            this.labelOther = new Label();
            this.toolTipListView = new ToolTip();
            this.SuspendLayout();
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Location = new System.Drawing.Point(12, 12);
            this.dateTimePicker.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.dateTimePicker);
            this.textBoxOther.Name = "textBoxOther";
            this.textBoxOther.Location = new System.Drawing.Point(12, 41);
            this.textBoxOther.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.textBoxOther);
            this.checkBoxFollowUp.Name = "checkBoxFollowUp";
            this.checkBoxFollowUp.Location = new System.Drawing.Point(12, 70);
            this.checkBoxFollowUp.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxFollowUp);
            this.dateTimePickerFollowUp.Name = "dateTimePickerFollowUp";
            this.dateTimePickerFollowUp.Location = new System.Drawing.Point(12, 99);
            this.dateTimePickerFollowUp.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.dateTimePickerFollowUp);
            this.listViewNote.Name = "listViewNote";
            this.listViewNote.Location = new System.Drawing.Point(12, 128);
            this.listViewNote.Size = new System.Drawing.Size(400, 150);
            this.listViewNote.View = View.Details;
            this.Controls.Add(this.listViewNote);
            this.buttonSaveNew.Name = "buttonSaveNew";
            this.buttonSaveNew.Location = new System.Drawing.Point(12, 284);
            this.buttonSaveNew.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonSaveNew);
            this.buttonSaveChanges.Name = "buttonSaveChanges";
            this.buttonSaveChanges.Location = new System.Drawing.Point(12, 313);
            this.buttonSaveChanges.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonSaveChanges);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Location = new System.Drawing.Point(12, 342);
            this.buttonDelete.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonDelete);
            this.columnHeader1.Text = "";
            this.listViewNote.Columns.Add(this.columnHeader1);
            this.columnHeader2.Text = "";
            this.listViewNote.Columns.Add(this.columnHeader2);
            this.columnHeader3.Text = "";
            this.listViewNote.Columns.Add(this.columnHeader3);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Location = new System.Drawing.Point(12, 371);
            this.buttonClear.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonClear);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(12, 400);
            this.buttonClose.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonClose);
            this.labelDate.Name = "labelDate";
            this.labelDate.Location = new System.Drawing.Point(12, 429);
            this.labelDate.Size = new System.Drawing.Size(150, 23);
            this.Controls.Add(this.labelDate);
            this.labelOther.Name = "labelOther";
            this.labelOther.Location = new System.Drawing.Point(12, 458);
            this.labelOther.Size = new System.Drawing.Size(150, 23);
            this.Controls.Add(this.labelOther);
            this.SizeChanged += this.Note_SizeChanged;
            this.dateTimePicker.ValueChanged += this.dateTimePicker_ValueChanged;
            this.checkBoxFollowUp.CheckedChanged += this.checkBoxFollowUp_CheckedChanged;
            this.buttonSaveNew.EnabledChanged += this.buttonSaveNew_EnabledChanged;
            this.buttonSaveChanges.EnabledChanged += this.buttonSaveChanges_EnabledChanged;
            this.buttonDelete.EnabledChanged += this.buttonDelete_EnabledChanged;
            this.Load += this.Note_Load;
            this.Activated += this.Note_Activated;
            this.FormClosing += this.Note_FormClosing;
            this.buttonSaveNew.Click += this.buttonSaveNew_Click;
            this.buttonSaveChanges.Click += this.buttonSaveChanges_Click;
            this.buttonDelete.Click += this.buttonDelete_Click;
            this.buttonClear.Click += this.buttonClear_Click;
            this.textBoxOther.TextChanged += this.textBoxOther_TextChanged;
            this.buttonClose.Click += this.buttonClose_Click;
            this.listViewNote.ItemActivate += this.listViewNote_ItemActivate;
            this.listViewNote.ColumnClick += this.listViewNote_ColumnClick;
            this.ClientSize = new System.Drawing.Size(424, 499);
            this.Name = "Note";
            this.Text = "Note";
            this.ResumeLayout(false);
        }
    }
}
