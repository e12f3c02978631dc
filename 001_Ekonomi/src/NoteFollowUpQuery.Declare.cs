/*
 * Shows a small fixed dialog that asks whether the notes now due for follow-up should be shown,
 * and stores the answer in the public show flag for the main window to read. The constructor
 * builds the label and two buttons in code and first labels them in Swedish. The main window then
 * passes a language through SetSelectedLanguage, which relabels them. The form is reused rather
 * than recreated: a close by the user only hides it, show is cleared each time it becomes visible,
 * and the two buttons set show and then hide the form. The first Load runs DeclareCommonParameters
 * once, guarded by boolLoadFinished.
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
    public partial class NoteFollowUpQuery
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        public ToolTip toolTipListView;
        public Label labelQuestion;
        /// <summary>
        /// buttonShow is the form's AcceptButton, so Enter acts like clicking it. buttonClose is
        /// the CancelButton, so Escape acts like Close.
        /// </summary>
        public Button buttonShow;
        public Button buttonClose;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces use; types and initial values as the other forms declare
        // them.
        public string mainDirectory;
        /// <summary>
        /// Set by the first Load so that DeclareCommonParameters runs only once over the form's
        /// life, even though the hidden form can be shown many times.
        /// </summary>
        public bool boolLoadFinished;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public short licenseType;
        public short showToolTipListView;
        // Set when the user asks to see the notes due for follow-up; the main window then opens
        // them when it gets the focus back.
        public bool show;
        /// <summary>
        /// Holds the code last given through SetSelectedLanguage.
        /// </summary>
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
        /// <summary>
        /// Each entry pairs a table's SQL name with the name shown to the user, as described on
        /// MainDatabaseTables.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        /// <summary>
        /// Takes the interface language that the main window hands on to each form.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The code is stored before the texts change so the form keeps the language it was
            // last given. SetTexts runs at once, so a hidden form already shows the new language
            // the next time it opens.
            this.selectedLanguage = selectedLanguage;
            SetTexts(selectedLanguage);
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // TwoLetterISOLanguageName gives, for example, "nb" for nb-NO, "sv" for sv-SE and "en"
            // for en-GB.
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            // The neutral Norwegian culture reports "no" itself, so it passes here unchanged.
            // Example: sv-SE gives "sv", which is not listed, so the method returns "sw" and
            // SetTexts falls to its final branch.
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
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
            /// Both names start as empty strings rather than null, so an entry can be compared or
            /// shown before it is filled.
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
        public NoteFollowUpQuery()
        {
            // Builds and wires the controls and gives them the fallback texts. The
            // language-specific texts come later, through SetSelectedLanguage.
            InitializeComponent();
        }

        /// <summary>
        /// The first time the form is shown, after the main window has handed on mainDirectory,
        /// its common parameters are set.
        /// </summary>
        private void NoteFollowUpQuery_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                // The flag is set before the call, so it is already true even if
                // DeclareCommonParameters throws, and a later Load will not run the call again.
                boolLoadFinished = true;
                DeclareCommonParameters();
            }
        }

        private void NoteFollowUpQuery_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user, such as the title-bar button or Alt+F4, is turned into
            // hiding, so the same instance and its show flag stay usable. Closes for other
            // reasons, such as the application exiting, go ahead. A close by the user leaves show
            // false, because show was cleared when the form became visible.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        /// <summary>
        /// Asks whether the notes now due for follow-up are to be shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolTipListView = new ToolTip();
            this.labelQuestion = new Label();
            this.buttonShow = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Location = new Point(12, 12);
            this.labelQuestion.Size = new Size(312, 40);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Location = new Point(118, 60);
            this.buttonShow.Size = new Size(100, 23);
            this.buttonShow.Click += this.buttonShow_Click;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Location = new Point(224, 60);
            this.buttonClose.Size = new Size(100, 23);
            this.buttonClose.Click += this.buttonClose_Click;
            this.Controls.AddRange(new Control[] { this.labelQuestion, this.buttonShow, this.buttonClose });
            this.Load += this.NoteFollowUpQuery_Load;
            this.FormClosing += this.NoteFollowUpQuery_FormClosing;
            this.VisibleChanged += this.NoteFollowUpQuery_VisibleChanged;
            this.AcceptButton = this.buttonShow;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(336, 95);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "NoteFollowUpQuery";
            this.ResumeLayout(false);
            SetTexts("");
        }

        /// <summary>
        /// Each time the question opens, nothing is chosen yet.
        /// </summary>
        private void NoteFollowUpQuery_VisibleChanged(object sender, EventArgs e)
        {
            // This handler also runs when the form is hidden, so the check keeps the answer set by
            // a button. buttonShow sets show to true and then hides the form, and that hide must
            // not clear it.
            if (this.Visible)
            {
                show = false;
            }
        }

        private void buttonShow_Click(object sender, EventArgs e)
        {
            // Set before hiding, so show is already true when the form becomes invisible and the
            // main window reads it.
            show = true;
            this.Visible = false;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Set here as well, although VisibleChanged already cleared it on opening, so Close or
            // Escape always leaves show false.
            show = false;
            this.Visible = false;
        }

        /// <summary>
        /// The question and the buttons in the given language; codes other than "en", "no", "de"
        /// and "fi" give Swedish.
        /// </summary>
        private void SetTexts(string language)
        {
            // The codes match what GetSelectedLanguage returns. The empty string passed from
            // InitializeComponent reaches the final branch, as "sw" does.
            if (language == "en")
            {
                this.Text = "Follow-up";
                labelQuestion.Text = "There are notes to follow up. Do you want to see them?";
                buttonShow.Text = "Show";
                buttonClose.Text = "Close";
            }
            else if (language == "no")
            {
                this.Text = "Oppfølging";
                labelQuestion.Text = "Det finnes notater å følge opp. Vil du se dem?";
                buttonShow.Text = "Vis";
                buttonClose.Text = "Lukk";
            }
            else if (language == "de")
            {
                this.Text = "Opfølgning";
                labelQuestion.Text = "Der er noter, der skal følges op. Vil du se dem?";
                buttonShow.Text = "Vis";
                buttonClose.Text = "Luk";
            }
            else if (language == "fi")
            {
                this.Text = "Seuranta";
                labelQuestion.Text = "Seurattavia muistiinpanoja on. Haluatko nähdä ne?";
                buttonShow.Text = "Näytä";
                buttonClose.Text = "Sulje";
            }
            else
            {
                this.Text = "Uppföljning";
                labelQuestion.Text = "Det finns anteckningar att följa upp. Vill du se dem?";
                buttonShow.Text = "Visa";
                buttonClose.Text = "Stäng";
            }
        }
    }
}
