using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class SalesTools
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        public CheckBox checkBoxDock;
        public CheckBox checkBoxAssignNew;
        public CheckBox checkBoxCustomerTab;
        public RadioButton radioButtonActionOpenAndCall;
        public System.Windows.Forms.DataVisualization.Charting.Chart chartCustomer;
        public System.Windows.Forms.DataVisualization.Charting.Chart chartColorCode;
        public Button buttonAction;
        public GroupBox groupBoxAction;
        public RadioButton radioButtonActionOpen;
        public Button buttonClose;
        public ToolTip toolTipListView;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces use; types and initial values as the other forms declare
        // them.
        public string mainDirectory;
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string selectedLanguage;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        private Color colorChangedText;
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
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private Color colorSavedText;
        private Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private string strHistorySqlQuery;
        private short connectionAttempt;
        private short maxConnectionAttempt;
        private bool boolTcpClient;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private CultureInfo cultureSql;
        private string strDecimal;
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
        private string noteFileFolder;
        private string customerFileFolder;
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
        private MainDatabaseTables[] mainDatabaseTable;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;

        #endregion

        /// <summary>
        /// Hides the form; the main window keeps it for the next use.
        /// </summary>
        public void CloseForm()
        {
            this.Visible = false;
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
        public SalesTools()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void SalesTools_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private void SalesTools_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseForm();
            }
        }

        /// <summary>
        /// Creates the controls that the form's code and the main window use, one under the other,
        /// and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxDock = new CheckBox();
            this.checkBoxAssignNew = new CheckBox();
            this.checkBoxCustomerTab = new CheckBox();
            this.radioButtonActionOpenAndCall = new RadioButton();
            this.chartCustomer = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.chartColorCode = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.buttonAction = new Button();
            this.groupBoxAction = new GroupBox();
            this.radioButtonActionOpen = new RadioButton();
            this.buttonClose = new Button();
            this.toolTipListView = new ToolTip();
            this.SuspendLayout();
            this.checkBoxDock.Name = "checkBoxDock";
            this.checkBoxDock.Location = new System.Drawing.Point(12, 12);
            this.checkBoxDock.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxDock);
            this.checkBoxAssignNew.Name = "checkBoxAssignNew";
            this.checkBoxAssignNew.Location = new System.Drawing.Point(12, 41);
            this.checkBoxAssignNew.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxAssignNew);
            this.checkBoxCustomerTab.Name = "checkBoxCustomerTab";
            this.checkBoxCustomerTab.Location = new System.Drawing.Point(12, 70);
            this.checkBoxCustomerTab.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxCustomerTab);
            this.radioButtonActionOpenAndCall.Name = "radioButtonActionOpenAndCall";
            this.radioButtonActionOpenAndCall.Location = new System.Drawing.Point(12, 99);
            this.radioButtonActionOpenAndCall.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.radioButtonActionOpenAndCall);
            this.chartCustomer.Name = "chartCustomer";
            this.chartCustomer.Location = new System.Drawing.Point(12, 128);
            this.chartCustomer.Size = new System.Drawing.Size(400, 23);
            this.chartCustomer.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend());
            this.Controls.Add(this.chartCustomer);
            this.chartColorCode.Name = "chartColorCode";
            this.chartColorCode.Location = new System.Drawing.Point(12, 157);
            this.chartColorCode.Size = new System.Drawing.Size(400, 23);
            this.chartColorCode.Legends.Add(new System.Windows.Forms.DataVisualization.Charting.Legend());
            this.Controls.Add(this.chartColorCode);
            this.buttonAction.Name = "buttonAction";
            this.buttonAction.Location = new System.Drawing.Point(12, 186);
            this.buttonAction.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonAction);
            this.groupBoxAction.Name = "groupBoxAction";
            this.groupBoxAction.Location = new System.Drawing.Point(12, 215);
            this.groupBoxAction.Size = new System.Drawing.Size(400, 100);
            this.Controls.Add(this.groupBoxAction);
            this.radioButtonActionOpen.Name = "radioButtonActionOpen";
            this.radioButtonActionOpen.Location = new System.Drawing.Point(12, 321);
            this.radioButtonActionOpen.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.radioButtonActionOpen);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new System.Drawing.Point(12, 350);
            this.buttonClose.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonClose);
            this.Load += this.SalesTools_Load;
            this.FormClosing += this.SalesTools_FormClosing;
            this.ClientSize = new System.Drawing.Size(424, 391);
            this.Name = "SalesTools";
            this.Text = "SalesTools";
            this.ResumeLayout(false);
        }
    }
}
