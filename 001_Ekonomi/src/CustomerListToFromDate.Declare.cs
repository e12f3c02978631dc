/*
 * Declares the controls and shared fields of a small dialog that edits an optional time span,
 * keeps the dialog alive between uses, and decides when its OK button may be pressed. The main
 * window sets mainDirectory and the language before the form is first shown. The first Load then
 * runs DeclareCommonParameters once. Closing by the user only hides the form, so the check boxes,
 * pickers and fields keep their values until the next showing. Every change to a bound's check
 * box, date or time goes through controlDate_Changed to ValidateForm, which enables each bound's
 * pickers from its box and disables OK for an inverted range.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerListToFromDate
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        public DateTimePicker dateTimePickerDateFrom;
        public DateTimePicker dateTimePickerDateTo;
        public CheckBox checkBoxDateTo;
        public DateTimePicker dateTimePickerTimeTo;
        public CheckBox checkBoxDateFrom;
        public DateTimePicker dateTimePickerTimeFrom;
        public Button buttonOK;
        public ToolTip toolTipListView;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces use; types and initial values as the other forms declare
        // them.
        public string mainDirectory;
        /// <summary>
        /// Set on the first Load so the common parameters are declared once; it stays true for the
        /// lifetime of the instance, because closing only hides the form.
        /// </summary>
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        private string selectedLanguage;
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
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short timeBetweenSaveLoad;
        private Color colorChangedText;
        private Color colorSavedText;
        private Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string strHistorySqlQuery;
        private short connectionAttempt;
        private short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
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
        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        /// <summary>
        /// Takes the interface language that the main window hands on to each form.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Only stores the code; no control text is changed by this call.
            this.selectedLanguage = selectedLanguage;
        }

        /// <summary>
        /// Hides the form; the main window keeps it for the next use.
        /// </summary>
        public void CloseForm()
        {
            // Setting Visible to false keeps the window handle and the values of the boxes and
            // pickers, so the next Show starts from the last range entered.
            this.Visible = false;
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter code is looked at, so any regional variant counts as its base
            // language; German as used in Austria, for example, gives "de".
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Norwegian cultures report nb or nn as their two-letter code, and both are folded
            // into the single code "no" that the rest of the form checks.
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            // A French UI culture, for example, has the code fr, matches none of the tests above
            // and ends here.
            return "sw";
        }

        /// <summary>
        /// A table of the database: its name in SQL and the name shown to the user.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;

            public string ShowName;

            /// <summary>
            /// Both names start as empty strings, so code that reads an entry which was never
            /// filled gets text rather than null.
            /// </summary>
            public MainDatabaseTables()
            {
                Name = string.Empty;
                ShowName = string.Empty;
            }
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public CustomerListToFromDate()
        {
            // Only builds the controls and hooks the events; the common parameters are left for
            // the first Load, when mainDirectory has been handed on.
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void CustomerListToFromDate_Load(object sender, EventArgs e)
        {
            // The flag is set before DeclareCommonParameters runs, so a repeated Load never runs
            // it again, even if the first call threw part way through.
            if (!boolLoadFinished)
            {
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        /// <summary>
        /// A close by the user is cancelled and turned into a hide, so the instance and its field
        /// values survive for the next use; other close reasons, such as the application exiting,
        /// are let through so the program can still end.
        /// </summary>
        private void CustomerListToFromDate_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseForm();
            }
        }

        /// <summary>
        /// Each bound (from, to) is a check box that sets it, a date picker and a time picker. The
        /// main window hides the date pickers when only a time of day is edited.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkBoxDateFrom = new CheckBox();
            this.dateTimePickerDateFrom = new DateTimePicker();
            this.dateTimePickerTimeFrom = new DateTimePicker();
            this.checkBoxDateTo = new CheckBox();
            this.dateTimePickerDateTo = new DateTimePicker();
            this.dateTimePickerTimeTo = new DateTimePicker();
            this.buttonOK = new Button();
            this.toolTipListView = new ToolTip();
            this.SuspendLayout();
            this.checkBoxDateFrom.Name = "checkBoxDateFrom";
            this.checkBoxDateFrom.Text = "Från";
            this.checkBoxDateFrom.Location = new Point(12, 12);
            this.checkBoxDateFrom.Size = new Size(80, 23);
            this.dateTimePickerDateFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerDateFrom.Format = DateTimePickerFormat.Short;
            this.dateTimePickerDateFrom.Location = new Point(98, 12);
            this.dateTimePickerDateFrom.Size = new Size(120, 23);
            this.dateTimePickerTimeFrom.Name = "dateTimePickerTimeFrom";
            this.dateTimePickerTimeFrom.Format = DateTimePickerFormat.Time;
            this.dateTimePickerTimeFrom.ShowUpDown = true;
            this.dateTimePickerTimeFrom.Location = new Point(224, 12);
            this.dateTimePickerTimeFrom.Size = new Size(100, 23);
            this.checkBoxDateTo.Name = "checkBoxDateTo";
            this.checkBoxDateTo.Text = "Till";
            this.checkBoxDateTo.Location = new Point(12, 41);
            this.checkBoxDateTo.Size = new Size(80, 23);
            this.dateTimePickerDateTo.Name = "dateTimePickerDateTo";
            this.dateTimePickerDateTo.Format = DateTimePickerFormat.Short;
            this.dateTimePickerDateTo.Location = new Point(98, 41);
            this.dateTimePickerDateTo.Size = new Size(120, 23);
            this.dateTimePickerTimeTo.Name = "dateTimePickerTimeTo";
            this.dateTimePickerTimeTo.Format = DateTimePickerFormat.Time;
            this.dateTimePickerTimeTo.ShowUpDown = true;
            this.dateTimePickerTimeTo.Location = new Point(224, 41);
            this.dateTimePickerTimeTo.Size = new Size(100, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Text = "OK";
            this.buttonOK.Location = new Point(224, 76);
            this.buttonOK.Size = new Size(100, 23);
            this.Controls.AddRange(new Control[] { this.checkBoxDateFrom, this.dateTimePickerDateFrom, this.dateTimePickerTimeFrom, this.checkBoxDateTo, this.dateTimePickerDateTo, this.dateTimePickerTimeTo, this.buttonOK });
            this.checkBoxDateFrom.CheckedChanged += this.controlDate_Changed;
            this.checkBoxDateTo.CheckedChanged += this.controlDate_Changed;
            this.dateTimePickerDateFrom.ValueChanged += this.controlDate_Changed;
            this.dateTimePickerTimeFrom.ValueChanged += this.controlDate_Changed;
            this.dateTimePickerDateTo.ValueChanged += this.controlDate_Changed;
            this.dateTimePickerTimeTo.ValueChanged += this.controlDate_Changed;
            this.Load += this.CustomerListToFromDate_Load;
            this.FormClosing += this.CustomerListToFromDate_FormClosing;
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new Size(336, 111);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "CustomerListToFromDate";
            this.Text = "Datum och tid";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One handler serves both check boxes and all four pickers, so every edit revalidates at
        /// once and the OK button never lags behind the values shown.
        /// </summary>
        private void controlDate_Changed(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// A bound's pickers are in use only while its box is checked. OK is allowed unless both
        /// bounds are set and the start lies after the end; with the date pickers hidden only the
        /// times of day are compared.
        /// </summary>
        public void ValidateForm()
        {
            dateTimePickerDateFrom.Enabled = checkBoxDateFrom.Checked;
            dateTimePickerTimeFrom.Enabled = checkBoxDateFrom.Checked;
            dateTimePickerDateTo.Enabled = checkBoxDateTo.Checked;
            dateTimePickerTimeTo.Enabled = checkBoxDateTo.Checked;
            // Only the time of day is taken from the time pickers; the date part they carry is
            // ignored, just as .Date below drops the time part of the date pickers.
            TimeSpan from = dateTimePickerTimeFrom.Value.TimeOfDay;
            TimeSpan to = dateTimePickerTimeTo.Value.TimeOfDay;
            if (dateTimePickerDateFrom.Visible)
            {
                // Subtracting DateTime.MinValue turns a date into a TimeSpan of whole days, so
                // date plus time of day becomes one comparable span. For example, with from at
                // 22:00 and to at 06:00 on the following day, to gains one day more than from, so
                // from is not greater and OK stays enabled; with the dates hidden, the same two
                // times would disable OK. Only the From date picker's visibility is tested, and
                // both dates are added or neither.
                from += dateTimePickerDateFrom.Value.Date - DateTime.MinValue;
                to += dateTimePickerDateTo.Value.Date - DateTime.MinValue;
            }
            // The test is strict, so equal start and end pass; with either box unchecked that
            // bound is open and OK is always enabled.
            buttonOK.Enabled = !(checkBoxDateFrom.Checked && checkBoxDateTo.Checked && from > to);
        }
    }
}
