using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerSearch
    {
        #region Controls

        // Controls that the form's pieces and Form1 use and that no piece declared.
        public ComboBox comboBoxSearch;
        public ListView listViewSearchResult;
        public ComboBox comboBoxCustomerGroup;
        public Button buttonSearch;
        public CheckBox checkBoxOther;
        public CheckBox checkBoxAddress;
        public CheckBox checkBoxAll;
        public Button buttonCancel;
        public ColumnHeader columnHeader1;
        public ColumnHeader columnHeader2;
        public ColumnHeader columnHeader3;
        public ColumnHeader columnHeader4;
        public Label labelSearch;
        public Label labelCustomerGroup;
        public Timer timerWait;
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
        private DatabaseConnections databaseConnection2;
        private Users2 loggedInUser;
        private string selectedLanguage;
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        private string strSqlRowMax;
        private short currentColumnAccounts;
        private bool currentSortAscendingAccounts;
        private string[] searchHistory;
        private int customerSearchHistory;
        private bool formOpen;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private short searchMaxResults;
        private bool boolMessageHelp;
        private string strStandard_No;
        private string strStandard_Yes;
        private string formDirectory;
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
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        private Color colorChangedText;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private Random randNum;
        private string strHistorySqlQuery;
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
        private short maxLoadAttempts;
        private Color colorSavedText;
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
        public CustomerSearch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, one under the other,
        /// and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBoxSearch = new ComboBox();
            this.listViewSearchResult = new ListView();
            this.comboBoxCustomerGroup = new ComboBox();
            this.buttonSearch = new Button();
            this.checkBoxOther = new CheckBox();
            this.checkBoxAddress = new CheckBox();
            this.checkBoxAll = new CheckBox();
            this.buttonCancel = new Button();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
            this.labelSearch = new Label();
            this.labelCustomerGroup = new Label();
            this.timerWait = new Timer();
            this.toolTipListView = new ToolTip();
            this.SuspendLayout();
            this.comboBoxSearch.Name = "comboBoxSearch";
            this.comboBoxSearch.Location = new System.Drawing.Point(12, 12);
            this.comboBoxSearch.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.comboBoxSearch);
            this.listViewSearchResult.Name = "listViewSearchResult";
            this.listViewSearchResult.Location = new System.Drawing.Point(12, 41);
            this.listViewSearchResult.Size = new System.Drawing.Size(400, 150);
            this.listViewSearchResult.View = View.Details;
            this.Controls.Add(this.listViewSearchResult);
            this.comboBoxCustomerGroup.Name = "comboBoxCustomerGroup";
            this.comboBoxCustomerGroup.Location = new System.Drawing.Point(12, 197);
            this.comboBoxCustomerGroup.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.comboBoxCustomerGroup);
            this.buttonSearch.Name = "buttonSearch";
            this.buttonSearch.Location = new System.Drawing.Point(12, 226);
            this.buttonSearch.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonSearch);
            this.checkBoxOther.Name = "checkBoxOther";
            this.checkBoxOther.Location = new System.Drawing.Point(12, 255);
            this.checkBoxOther.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxOther);
            this.checkBoxAddress.Name = "checkBoxAddress";
            this.checkBoxAddress.Location = new System.Drawing.Point(12, 284);
            this.checkBoxAddress.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxAddress);
            this.checkBoxAll.Name = "checkBoxAll";
            this.checkBoxAll.Location = new System.Drawing.Point(12, 313);
            this.checkBoxAll.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxAll);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new System.Drawing.Point(12, 342);
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonCancel);
            this.columnHeader1.Text = "";
            this.listViewSearchResult.Columns.Add(this.columnHeader1);
            this.columnHeader2.Text = "";
            this.listViewSearchResult.Columns.Add(this.columnHeader2);
            this.columnHeader3.Text = "";
            this.listViewSearchResult.Columns.Add(this.columnHeader3);
            this.columnHeader4.Text = "";
            this.listViewSearchResult.Columns.Add(this.columnHeader4);
            this.labelSearch.Name = "labelSearch";
            this.labelSearch.Location = new System.Drawing.Point(12, 371);
            this.labelSearch.Size = new System.Drawing.Size(150, 23);
            this.Controls.Add(this.labelSearch);
            this.labelCustomerGroup.Name = "labelCustomerGroup";
            this.labelCustomerGroup.Location = new System.Drawing.Point(12, 400);
            this.labelCustomerGroup.Size = new System.Drawing.Size(150, 23);
            this.Controls.Add(this.labelCustomerGroup);
            this.Load += this.CustomerSearch_Load;
            this.Activated += this.CustomerSearch_Activated;
            this.FormClosing += this.CustomerSearch_FormClosing;
            this.SizeChanged += this.CustomerSearch_SizeChanged;
            this.buttonSearch.Click += this.buttonSearch_Click;
            this.buttonCancel.Click += this.buttonCancel_Click;
            this.listViewSearchResult.ColumnClick += this.listViewSearchResult_ColumnClick;
            this.listViewSearchResult.ItemActivate += this.listViewSearchResult_ItemActivate;
            this.comboBoxSearch.TextChanged += this.comboBoxSearch_TextChanged;
            this.comboBoxSearch.KeyPress += this.comboBoxSearch_KeyPress;
            this.comboBoxSearch.KeyDown += this.comboBoxSearch_KeyDown;
            this.ClientSize = new System.Drawing.Size(424, 441);
            this.Name = "CustomerSearch";
            this.Text = "CustomerSearch";
            this.ResumeLayout(false);
        }
    }
}
