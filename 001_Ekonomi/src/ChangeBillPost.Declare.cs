/*
 * Holds the controls and shared state of the dialog that edits one bill line, plus the helpers the
 * dialog relies on. On the first Load it reads the connection name and the user from files in
 * tempDirectory. It then finds that connection and the user's rights in the server's users file,
 * and loads the chosen line through a SqlConnection built from those settings. If either lookup
 * fails, databaseConnection2 is left null and no line is read. billID, postNumber and
 * currentPostType must be set before the form is shown, and a close by the user only hides it, so
 * fields and boxes carry over between uses. The other members filter typed numbers, format prices,
 * compute check digits, split words, and retry file access with an error log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The dialog that changes or removes one line (service, agreement, fee or reminder fee) of a
    /// bill. Form1 sets billID, postNumber and currentPostType before it shows the dialog. Its
    /// controls, constructor and common declarations and helpers are here, declared as the other
    /// forms declare them.
    /// </summary>
    public partial class ChangeBillPost
    {
        #region Controls
        /// <summary>
        /// Owns the ToolTip, which is created with this container; DisposeComponents disposes both
        /// through it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Label labelAmount;
        private Label labelPrice;
        private Label labelDiscount;
        private Label labelVat;
        private Label labelBillPeriod;
        private Label label1;
        private Label labelBillPeriodTo;
        private Label labelDescription;
        private TextBox textBoxAmount;
        private TextBox textBoxPrice;
        private TextBox textBoxDiscount;
        private TextBox textBoxVat;
        private TextBox textBoxDescription;
        private DateTimePicker dateTimePickerBillStart;
        private DateTimePicker dateTimePickerBillEnd;
        private DateTimePicker dateTimePickerAgreementStart;
        public Button buttonOK;
        public Button buttonCancel;
        public Button buttonDelete;
        private ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        #endregion

        #region Declare common parameters
        // The line Form1 hands over, and what it reads back.
        public string billID;
        /// <summary>
        /// When it is not empty, the line is picked by AgreementPost.Number; when it is empty,
        /// postID is the key instead.
        /// </summary>
        public string postNumber;
        /// <summary>
        /// Set from the row LoadAgreement reads, so a later load without a postNumber finds the
        /// same line again by its ID.
        /// </summary>
        private string postID;
        /// <summary>
        /// Chooses the loader in ChangeBillPost_Load: Service, Fee or BillRemindFee, or Agreement.
        /// </summary>
        public PostType currentPostType;
        /// <summary>
        /// The bill's currency code, read together with the line; ConvertToPrice uses it to decide
        /// on rounding and on the code after the number.
        /// </summary>
        private string currentCurrency;
        public short licenseType;
        public short showToolTipListView;
        /// <summary>
        /// Set at the start of the first Load, so the one-time setup does not run again when the
        /// hidden form is shown the next time.
        /// </summary>
        public bool boolLoadFinished;
        public bool valueChanged;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolLocalServer;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private bool boolMessageValidate;
        private bool boolOptimizePerformance;
        private bool boolTcpClient;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private Color colorChangedText;
        private Color colorInvalidText;
        private Color colorSavedText;
        private short connectionAttempt;
        private Countries[] country;
        private string cultureName;
        private CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        private bool customerAddCities;
        private bool customerAddCitiesCapital;
        private int customerSearchHistory;
        private bool customerSuggestCity;
        private bool customerSuggestCountry;
        private string databaseDirectory;
        private DocumentSize[] documentSize;
        private string emailFileName;
        private short emailMax;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private bool emailPreventSleepMode;
        private string emailSmptServer;
        private bool emailSpecifiedPickupDirectory;
        private bool emailSsl;
        private short emailTimeOut;
        private string emailUsername;
        private short emailWait;
        private int encodingCodePage;
        private string exeDirectory;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private string fillOcrNumber;
        private float floatPixelPerCm;
        private string formDirectory;
        private short intUnmarkNewDays;
        private int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        private short maxConnectionAttempt;
        private short maxDropDown;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        private bool ocrBillNumber;
        private short ocrBillNumberOrder;
        private bool ocrCustomerNumber;
        private short ocrCustomerNumberOrder;
        private bool ocrOrganisationNumber;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
        private string pdfAuthor;
        private bool pdfEncrypted40Bit;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCancel;
        private bool pdfSecurityDocumentCustomer;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private bool releaseVersion;
        private string resourcesDirectory;
        private bool saveFileAuto;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileBillRemindPrintDate;
        private short saveFileBit;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDateTextDocument;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentCustomerPrintDate;
        private string saveFileFormat;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        private string saveFileNameTextDocument;
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        private string saveFilePathTextDocument;
        private short saveFileResolution;
        private bool saveFileTransparent;
        private short searchMaxResults;
        private string selectedLanguage;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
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
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;
        #endregion

        /// <summary>
        /// Only builds the controls; settings, files and the database are read later in the Load
        /// handler, so constructing the form reads nothing.
        /// </summary>
        public ChangeBillPost()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays the four label and box pairs out in columns 120 pixels apart, at x = 12, 132, 252
        /// and 372, with labels at y 12 and boxes at y 30. Tab order runs: those boxes 0 to 3, the
        /// pickers 4 to 6, the description 7, OK 8, Cancel 9, Delete 10. OK starts disabled, and
        /// CancelButton makes Escape click Cancel. No label or button gets its Text here.
        /// SetSelectedLanguage runs last, after every control exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAmount = new Label();
            this.labelPrice = new Label();
            this.labelDiscount = new Label();
            this.labelVat = new Label();
            this.labelBillPeriod = new Label();
            this.label1 = new Label();
            this.labelBillPeriodTo = new Label();
            this.labelDescription = new Label();
            this.textBoxAmount = new TextBox();
            this.textBoxPrice = new TextBox();
            this.textBoxDiscount = new TextBox();
            this.textBoxVat = new TextBox();
            this.textBoxDescription = new TextBox();
            this.dateTimePickerBillStart = new DateTimePicker();
            this.dateTimePickerBillEnd = new DateTimePicker();
            this.dateTimePickerAgreementStart = new DateTimePicker();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.buttonDelete = new Button();
            this.components = new System.ComponentModel.Container();
            this.toolTipListView = new ToolTip(this.components);
            this.SuspendLayout();
            Label[] labels = { labelAmount, labelPrice, labelDiscount, labelVat };
            TextBox[] boxes = { textBoxAmount, textBoxPrice, textBoxDiscount, textBoxVat };
            string[] names = { "Amount", "Price", "Discount", "Vat" };
            for (int i = 0; i < 4; i++)
            {
                labels[i].AutoSize = true;
                labels[i].Location = new Point(12 + 120 * i, 12);
                labels[i].Name = "label" + names[i];
                boxes[i].Location = new Point(12 + 120 * i, 30);
                boxes[i].Name = "textBox" + names[i];
                boxes[i].Size = new Size(110, 20);
                boxes[i].TabIndex = i;
                this.Controls.Add(labels[i]);
                this.Controls.Add(boxes[i]);
            }
            this.textBoxAmount.TextChanged += new EventHandler(this.textBoxAmount_TextChanged);
            this.textBoxAmount.Leave += new EventHandler(this.textBoxAmount_Leave);
            this.textBoxPrice.TextChanged += new EventHandler(this.textBoxPrice_TextChanged);
            this.textBoxPrice.Leave += new EventHandler(this.textBoxPrice_Leave);
            this.textBoxPrice.MouseClick += new MouseEventHandler(this.textBoxPrice_MouseClick);
            this.textBoxDiscount.TextChanged += new EventHandler(this.textBoxDiscount_TextChanged);
            this.textBoxDiscount.Leave += new EventHandler(this.textBoxDiscount_Leave);
            this.textBoxVat.TextChanged += new EventHandler(this.textBoxVat_TextChanged);
            this.textBoxVat.Leave += new EventHandler(this.textBoxVat_Leave);
            this.labelBillPeriod.AutoSize = true;
            this.labelBillPeriod.Location = new Point(12, 62);
            this.labelBillPeriod.Name = "labelBillPeriod";
            this.dateTimePickerBillStart.Format = DateTimePickerFormat.Short;
            this.dateTimePickerBillStart.Location = new Point(12, 80);
            this.dateTimePickerBillStart.Name = "dateTimePickerBillStart";
            this.dateTimePickerBillStart.Size = new Size(110, 20);
            this.dateTimePickerBillStart.TabIndex = 4;
            this.dateTimePickerBillStart.ValueChanged += new EventHandler(this.dateTimePickerBillStart_ValueChanged);
            this.labelBillPeriodTo.AutoSize = true;
            this.labelBillPeriodTo.Location = new Point(128, 84);
            this.labelBillPeriodTo.Name = "labelBillPeriodTo";
            this.dateTimePickerBillEnd.Format = DateTimePickerFormat.Short;
            this.dateTimePickerBillEnd.Location = new Point(152, 80);
            this.dateTimePickerBillEnd.Name = "dateTimePickerBillEnd";
            this.dateTimePickerBillEnd.Size = new Size(110, 20);
            this.dateTimePickerBillEnd.TabIndex = 5;
            this.dateTimePickerBillEnd.ValueChanged += new EventHandler(this.dateTimePickerBillEnd_ValueChanged);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(292, 62);
            this.label1.Name = "label1";
            this.dateTimePickerAgreementStart.Format = DateTimePickerFormat.Short;
            this.dateTimePickerAgreementStart.Location = new Point(292, 80);
            this.dateTimePickerAgreementStart.Name = "dateTimePickerAgreementStart";
            this.dateTimePickerAgreementStart.Size = new Size(110, 20);
            this.dateTimePickerAgreementStart.TabIndex = 6;
            this.dateTimePickerAgreementStart.ValueChanged += new EventHandler(this.dateTimePickerAgreementStart_ValueChanged);
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(12, 112);
            this.labelDescription.Name = "labelDescription";
            this.textBoxDescription.Location = new Point(12, 130);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.Size = new Size(354, 29);
            this.textBoxDescription.TabIndex = 7;
            this.textBoxDescription.TextChanged += new EventHandler(this.textBoxDescription_TextChanged);
            this.buttonDelete.Location = new Point(12, 210);
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Size = new Size(75, 23);
            this.buttonDelete.TabIndex = 10;
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new Point(325, 210);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(406, 210);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 9;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(493, 245);
            this.Controls.Add(this.labelBillPeriod);
            this.Controls.Add(this.dateTimePickerBillStart);
            this.Controls.Add(this.labelBillPeriodTo);
            this.Controls.Add(this.dateTimePickerBillEnd);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePickerAgreementStart);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.buttonDelete);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeBillPost";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.ChangeBillPost_Load);
            this.FormClosing += new FormClosingEventHandler(this.ChangeBillPost_FormClosing);
            this.SizeChanged += new EventHandler(this.ChangeBillPost_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
            SetSelectedLanguage("");
        }

        /// <summary>
        /// The first time: the common parameters, the settings and the database connection; each
        /// time: the line Form1 chose, by its type. Agreement lines have no loader in the pieces.
        /// </summary>
        private void ChangeBillPost_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished != true)
            {
                // Set before the setup runs, so a setup that fails part way is not tried again on
                // later shows of the form.
                boolLoadFinished = true;
                DeclareCommonParameters();
                LoadSettings();
                // The results of these two reads are ignored; if they fail, currentConnectionName
                // or the user name keeps its earlier value, and the lookups below then find no
                // match.
                LoadCurrentConnection();
                LoadCurrentUser();
                // The || stops early, so the user is looked up only when the connection was found;
                // either failure leaves no connection.
                if (GetDatabaseFromServer(currentConnectionName) != true || LoadUserSettings(currentUserName, currentUserPassword) != true)
                {
                    databaseConnection2 = null;
                }
            }
            // Without a connection none of the loaders runs and the boxes keep whatever they held;
            // a post type that matches no branch loads nothing either.
            if (databaseConnection2 != null && currentPostType == PostType.Service)
            {
                LoadService();
            }
            else if (databaseConnection2 != null && (currentPostType == PostType.Fee || currentPostType == PostType.BillRemindFee))
            {
                LoadFee();
            }
            else if (databaseConnection2 != null && currentPostType == PostType.Agreement)
            {
                LoadAgreement();
            }
            // Filling the boxes counts as no edit: OK waits for the user's first change, and
            // valueChanged tells Form1 afterwards whether to reload the bill's lines.
            buttonOK.Enabled = false;
            valueChanged = false;
        }

        /// <summary>
        /// Loads one agreement line of the bill, found as LoadService finds a service line, into
        /// the boxes and its dates into the pickers that SaveAgreement reads: the billing period
        /// ends its interval (months, or days when the months are 0) after the line's bill date.
        /// </summary>
        private void LoadAgreement()
        {
            string sqlWhere = !string.IsNullOrEmpty(postNumber) ? " AND AgreementPost.Number = @PostKey" : " AND AgreementPost.AgreementPostID = @PostKey";
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                // The join to Bill brings the bill's Currency along, and Bill.BillID = @BillID
                // means a line number is only looked up within that bill.
                SqlCommand myCommand = new SqlCommand("SELECT AgreementPost.AgreementPostID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Description,AgreementPost.VatPercent,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,Bill.Currency FROM AgreementPost, Bill WHERE AgreementPost.BillID = Bill.BillID AND Bill.BillID = @BillID" + sqlWhere, myConnection);
                myCommand.Parameters.AddWithValue("@BillID", billID ?? "");
                // Uses the same choice as sqlWhere: postNumber when set, else postID; a null
                // becomes an empty string so the parameter always carries a value.
                myCommand.Parameters.AddWithValue("@PostKey", (!string.IsNullOrEmpty(postNumber) ? postNumber : postID) ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // Only the first matching row is used.
                if (myReader.Read())
                {
                    // Each box and picker set below raises its TextChanged or ValueChanged
                    // handler; ChangeBillPost_Load clears buttonOK and valueChanged after this
                    // method returns, so those events count as no edit.
                    currentCurrency = myReader["Currency"].ToString();
                    postID = myReader["AgreementPostID"].ToString();
                    textBoxAmount.Text = myReader["Amount"].ToString();
                    // Shown with two decimals and no currency code, since roundTotal and
                    // showCurrency are both false; a stored 1500 shows as 1500.00, written with
                    // the culture's decimal sign.
                    textBoxPrice.Text = ConvertToPrice(currentCurrency, myReader["Price"].ToString(), false, false);
                    textBoxDiscount.Text = myReader["Discount"].ToString();
                    textBoxVat.Text = myReader["VatPercent"].ToString();
                    textBoxDescription.Text = myReader["Description"].ToString();
                    DateTime billDate = Convert.ToDateTime(myReader["BillDate"]);
                    int months = Convert.ToInt32(myReader["BillIntervall"]);
                    dateTimePickerAgreementStart.Value = Convert.ToDateTime(myReader["StartDate"]);
                    dateTimePickerBillStart.Value = billDate;
                    // AddMonths keeps the day of the month but clamps it to the target month's
                    // length, so a bill date on the 31st with a 1-month interval ends on the last
                    // day of the next month. With 0 months, BillIntervallDays counts days: 30
                    // gives the bill date plus 30 days.
                    dateTimePickerBillEnd.Value = months > 0 ? billDate.AddMonths(months) : billDate.AddDays(Convert.ToDouble(myReader["BillIntervallDays"]));
                }
                else
                {
                    // The boxes and pickers keep their earlier contents in this case.
                    MessageBox.Show("Could not find the selected Post", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                // Runs on the normal path and on the early return alike, so the connection is
                // closed either way.
                myConnection.Close();
            }
            ProcessStop();
        }

        private void ChangeBillPost_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The window is only hidden, so Form1 can show it again for the next line.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Hides the form for every close reason; for reasons other than the user's, such as
            // the application or the owner closing, Cancel stays false and the close goes ahead.
            CloseForm();
        }

        /// <summary>
        /// Disposes the components of the layout; Dispose calls it first.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans are appended through ToString, which gives True or False, values the
            // connection-string parser accepts.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // With Windows authentication the login comes from the process account, so no user or
            // password is added.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text of this form writes it: yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(DateTime dateTime)
        {
            // InvariantCulture keeps the hyphens, colons and Gregorian calendar whatever the
            // user's culture; HH is the 24-hour clock, so 2:30 PM is written 14:30:00.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form writes it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            // ProcessStart sets the wait cursor once; the finally block below resets it after the
            // first pass, whatever that pass's outcome.
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            // Up to five tries, 500 ms apart, for a file that another process may hold open.
            while (num < 5)
            {
                try
                {
                    // The file holds one BinaryWriter string, passed through DeCryptString; this
                    // is the name GetDatabaseFromServer later looks up.
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file ends the method at once, with no retries and no log entry.
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // fileStream is still null when the open itself failed; the empty catch
                        // swallows the resulting exception.
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            // Reached only after all five attempts failed with an error other than a missing file.
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // For example, "true" and "TRUE" give true, while "1" and "yes" give false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // Passing false asks ReadUsersFile for the six-value connection entries.
            foreach (string[] values in ReadUsersFile(false))
            {
                // The stored name is compared in its encrypted form, exactly and case-sensitively;
                // the first match wins.
                if (values[0] == EnCryptString(connectionName))
                {
                    databaseConnection2 = new DatabaseConnections();
                    // The values come in the order name, file name, data source, integrated
                    // security, user instance and connect timeout; the timeout must parse as a
                    // 16-bit integer or Convert throws.
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The users (44 values each) or the database connections (6 values each) of the server's
        /// users file, in the layout UserSettings writes: "Users", the number of users and their
        /// values, then the number of connections and theirs. A file that can't be read gives none.
        /// </summary>
        private List<string[]> ReadUsersFile(bool users)
        {
            List<string[]> list = new List<string[]>();
            // Uses Users.bin in serverDirectory, unless advanced file settings are on and name
            // another users file.
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // A file that does not start with this marker gives an empty list.
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    for (int part = 0; part < 2; part++)
                    {
                        // Counts are stored as text and parsed here; a count that is not a number
                        // throws, and the catch below ends the read.
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            // Entries of the part not asked for are still read, because the
                            // connections follow the users in the stream and the reader must pass
                            // over them.
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        // Users come first, so a request for users returns without reading the
                        // connections.
                        if (users)
                        {
                            return list;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Any read error lands here with the entries collected so far, so a file cut short
            // gives the entries before the break.
            return list;
        }

        /// <summary>
        /// Hides the form; the main window keeps it for the next use.
        /// </summary>
        public void CloseForm()
        {
            // Hiding keeps the fields and the boxes' contents, so they are still set when the form
            // is shown again.
            this.Visible = false;
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing blanks are trimmed first, so "Delete the line? " counts as a question; a
            // null message gets the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // The two-letter ISO code of the UI culture, for example sv for Swedish or nb for
            // Norwegian Bokmål.
            string language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            if (language == "nb" || language == "nn")
            {
                return "no";
            }
            if (language == "en" || language == "no" || language == "de" || language == "fi")
            {
                return language;
            }
            // Codes such as sv or fr, and the invariant culture's iv, all end up here.
            return "sw";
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
            // Spaces are removed and a comma becomes a point, so both "1 234,5" and "1234.5"
            // parse. A text with both a thousands comma and a decimal point, like "1,234.5",
            // becomes "1.234.5", fails to parse and is returned unchanged.
            string text = (price ?? "").Trim().Replace(" ", "").Replace(",", ".");
            if (!double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value))
            {
                return price;
            }
            // A null or empty currency counts as a currency.
            bool isCurrency = !(currency ?? "").StartsWith("#");
            bool wholeUnits = roundTotal && isCurrency;
            // AwayFromZero rounds halves outward: with wholeUnits, 1234.5 gives 1235 and -0.5
            // gives -1.
            value = Math.Round(value, wholeUnits ? 0 : 2, MidpointRounding.AwayFromZero);
            // ToString without a culture uses the current one and writes no group separator, so
            // 1234.5 becomes 1234,50 where the decimal sign is a comma. For example,
            // ConvertToPrice("EUR", "99.5", true, true) gives "100 EUR", while the currency "#Q"
            // gives 99.50 in the culture's format with no code.
            string result = value.ToString(wholeUnits ? "0" : "0.00");
            if (showCurrency && isCurrency && !String.IsNullOrEmpty(currency))
            {
                result += " " + currency;
            }
            return result;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            // The identity works both ways, so GetDatabaseFromServer and LoadUserSettings compare
            // the stored and requested values as plain text.
            return text;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }

        /// <summary>
        /// Keeps only what a price may hold (digits, one ',' or '.', a leading '-') while the user
        /// types in a price box; the caret stays where it was.
        /// </summary>
        private void PriceTextChanged(TextBox textBox)
        {
            // true lets a leading minus through; the implied max of 0 means no clamping, so only
            // the filtering applies. For example, "-12,3a4.5" becomes "-12,345": the letter and
            // the second separator are dropped.
            string text = GetDoubleFromString(textBox.Text, true);
            if (text != textBox.Text)
            {
                // The caret moves back by the number of characters removed. Typing a into 12|3
                // gives 12a3 with the caret at 3, which becomes 123 with the caret at 2, just
                // after 12. The clamp keeps the result between 0 and the new length.
                int caret = textBox.SelectionStart - (textBox.Text.Length - text.Length);
                // Setting Text raises TextChanged again; if the handler calls back here, the text
                // is already clean, the comparison finds no change, and nothing repeats.
                textBox.Text = text;
                textBox.SelectionStart = Math.Max(0, Math.Min(caret, text.Length));
            }
        }

        /// <summary>
        /// Selects the whole value of a text box, so a click and typing replace it.
        /// </summary>
        private void SelectValueInTextBox(TextBox textBox)
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// Returns the largest value in one column as text, read with a MAX query on a new
        /// connection to databaseConnection2; searchOnlyActive true limits it to rows whose Active
        /// column is 'True'.
        /// </summary>
        private string GetLatestValue(string table, string column, string ID, bool searchOnlyActive)
        {
            bool statementOnlyActive = true;
            string wherePhrase = "";

            if (searchOnlyActive == statementOnlyActive)
            {
                wherePhrase = " WHERE Active = 'True'";
            }

            SqlConnection databaseConnection;
            databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            string latestValue = "";

            try
            {
                SqlCommand SelectLatestValueCommand = new SqlCommand();
                SelectLatestValueCommand.Connection = databaseConnection;
                SelectLatestValueCommand.CommandType = CommandType.Text;
                String strSelectLatestValueSQL = "";
                // Table and column are spliced into the SQL text as they are, so they must be real
                // names in that database.
                strSelectLatestValueSQL = "SELECT  MAX (" + column + ") as MaxValue FROM " + table + wherePhrase;
                SelectLatestValueCommand.CommandText = string.Format(strSelectLatestValueSQL, this.Name);
                databaseConnection.Open();
                SqlDataReader latestValueReader = SelectLatestValueCommand.ExecuteReader();
                // MAX without GROUP BY returns one row even for an empty table, so HasRows is true
                // there too; the value is then DBNull, whose ToString is empty.
                if (latestValueReader.HasRows)
                {
                    // Data is accessible through the DataReader object here.
                    latestValueReader.Read();
                    latestValue = latestValueReader["MaxValue"].ToString();
                }
                else
                {
                    latestValue = "";
                }
            }

            catch (SqlException SqlDbbEx)
            {
                SqlExceptionError(SqlDbbEx);
                // An SQL error returns an empty string, not 0.
                return "";
            }
            finally
            {
                databaseConnection.Close();
            }
            if (string.IsNullOrEmpty(latestValue))
            {
                // An empty table, or a column holding only NULLs, therefore gives 0.
                latestValue = "0";
            }
            return latestValue;
        }

        /// <summary>
        /// Computes a Luhn check digit. From the rightmost character leftwards the weights run 2,
        /// 1, 2, 1, and a product over 9 loses 9, the same as adding its digits. The digit is what
        /// brings the total up to a multiple of 10. Hyphens and spaces are ignored; any other
        /// non-digit gives E. Example for 123: 3×2=6, 2×1=2, 1×2=2, total 10, last digit 0, and
        /// 10-0=10 becomes 0.
        /// </summary>
        private String GetLuhn(String strValue)
        {

            short digit = 2;
            short cyfir = 0;
            short product = 0;

            short total = 0;

            
            strValue = strValue.Replace("-", "");
            strValue = strValue.Replace(" ", "");

            int numberLength = strValue.Length;

            for (int i = numberLength; i > 0; i--)
            {
                try
                {
                    product = (short)(Convert.ToInt16(strValue.Substring(i - 1, 1)) * digit);
                }
                catch (System.Exception)
                {
                    return "E";
                }
                if (product > 9)
                {
                    total = (short)(total + (product - 9));
                }
                else
                {
                    total = (short)(product + total);
                }
                digit++;
                // The weights alternate 2, 1: after 2 comes 3, which wraps to 1, and after 1 comes
                // 2.
                digit = (short)(digit == 3 ? 1 : digit);
            }

            String totalString = Convert.ToString(total);

            // Only the total's last digit counts; 10 minus that digit is the check digit, with 10
            // mapped to 0.
            cyfir = Convert.ToInt16(totalString.Substring(totalString.Length - 1, 1));
            cyfir = (short)(10 - (Convert.ToInt16(cyfir)));
            cyfir = (short)(cyfir == 10 ? 0 : cyfir);
            return Convert.ToString(cyfir);
        }

		/// <summary>
		/// Computes a modulus-11 check digit from the digits in number; every other character is
		/// dropped. Digits are weighted from the right: by default 2, 3, up to 7 and round again;
		/// otherwise the i-th digit from the right takes the i-th digit of multipliers. The result
		/// is 11 minus the sum mod 11, where a remainder of 0 gives 0 and a result of 10 gives
		/// charX. Example for 123: 3×2+2×3+1×4=16, 16 mod 11 = 5, and 11-5 = 6.
		/// </summary>
		private string GetMod11(string number, string multipliers, string charX)
		{
			int[] digits;
			double remainder;
			int sum;
			short weight;
			short index;
			int repeatCount;
			checked
			{
				// Only digits count in the weights too, so "2-1" and "21" give the same
				// multipliers.
				multipliers = OnlyKeepNumbersInString(multipliers);
				number = OnlyKeepNumbersInString(number);
				if (string.IsNullOrEmpty(number))
				{
					return "";
				}
				// The multiplier string is doubled until it is at least as long as the number, so
				// Substring(index, 1) below stays in range.
				if (multipliers.Length > 0)
				{
					repeatCount = 0;
					// For example, multipliers 21 with a five-digit number becomes 2121 and then
					// 21212121.
					while (multipliers.Length < number.Length)
					{
						multipliers = multipliers + multipliers;
						repeatCount = repeatCount + 1;
					}
				}
				digits = new int[number.Length];
				for (int i = 0; i < digits.Length; i = unchecked(i + 1))
				{
					digits[i] = 0;
				}
				index = 0;
				while (index < number.Length)
				{
					// digits[0] holds the rightmost digit, so the weighting starts at the right
					// end.
					digits[index] = Convert.ToInt32(number.Substring(number.Length - index - 1, 1));
					index = (short)(index + 1);
				}
				weight = 2;
				sum = 0;
				if (multipliers == "")
				{
					for (index = 0; index < digits.Length; index = (short)(index + 1))
					{
						sum = digits[index] * weight + sum;
						weight = (short)(weight + 1);
						// After 7 the weight returns to 2, so the seventh digit from the right is
						// weighted 2 again.
						if (weight > 7)
						{
							weight = 2;
						}
					}
				}
				else
				{
					for (index = 0; index < digits.Length; index = (short)(index + 1))
					{
						// A 0 in multipliers leaves that digit out of the sum.
						sum = Convert.ToInt32(multipliers.Substring(index, 1)) * digits[index] + sum;
					}
				}
				double quotient = (double)sum / 11.0;
				// sum / 11 is integer division, so this difference is the fraction (sum mod 11) /
				// 11; for a sum of 16 it is 16/11 - 1 = 5/11.
				remainder = quotient - Convert.ToDouble(sum / 11);
			}
			// The tolerance absorbs floating-point error in the fraction; a remainder of 0 gives
			// check digit 0.
			if (remainder < 0.001 && remainder > -0.001)
			{
				return "0";
			}
			// Turns the fraction back into 11 - (sum mod 11), and Convert.ToInt16 rounds away the
			// floating-point error: 11 - 5/11×11 = 6.
			remainder = 11.0 - remainder * 11.0;
			// A remainder of 1 leaves 10, which no single digit can show, so charX is returned
			// instead.
			if (Convert.ToInt16(remainder) == 10)
			{
				return charX;
			}
			short checkDigit = Convert.ToInt16(remainder);
			return checkDigit.ToString();
		}

		private string GetMod11(string number, string multipliers)
		{
			// Uses X for a check value of 10 when no other character is given.
			return GetMod11(number, multipliers, "X");
		}

		private string GetMod11(string number)
		{
			// Empty multipliers select the default weights 2 to 7.
			return GetMod11(number, "");
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			// A max of 0 and a min of 0 mean no clamping.
			return GetIntFromString(@string, allowNegative, 0L);
		}

		private string GetIntFromString(string @string)
		{
			return GetIntFromString(@string, false, 0L);
		}

		/// <summary>
		/// Keeps only digits, plus a leading '-' when allowNegative is set or min is negative and
		/// it is the first character after trimming. Clamping to [min, max] happens only when max
		/// &gt; 0 or min &lt; 0. Text that does not parse clamps as 0.
		/// </summary>
		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max, long min)
		{
			bool allowMinus=true;
			string string2;
			long return_long;
			short index;
			string return_string;
			bool check_allowNeg;
			if (min >= 0 && !allowNegative)
			{
				check_allowNeg = false;
			}
			else
			{
				check_allowNeg = true;
			}
			@string = @string.Trim();
			return_string = "";
			checked
			{
				index = 0;
				if (@string.Length > 0)
				{
					do
					{
						string2 = @string.Substring(index, 1);
						// The minus test is tied to index 0 by &&, which binds tighter than ||:
						// 12-3 becomes 123, and -5 keeps its minus only when a minus is allowed.
						if (string2 == "0" || string2 == "1" || string2 == "2" || string2 == "3" || string2 == "4" || string2 == "5" || string2 == "6" || string2 == "7" || string2 == "8" || string2 == "9" || string2 == "-" && check_allowNeg == allowMinus && index == 0)
						{
							return_string = return_string + string2;
						}
						index = (short)(index + 1);
					}
					while (index < @string.Length);
				}
				// For example, with max 100 and min 0, 250 gives 100 and abc gives 0; with max 0
				// and min 0, abc gives an empty string.
				if (max > 0 || min < 0)
				{
					return_long = 0L;
					try
					{
						// A number too long for Int64 also fails here and clamps as 0.
						return_long = Convert.ToInt64(return_string);
					}
					catch (Exception)
					{
					}
					unchecked
					{
						if (return_long > max)
						{
							return_long = max;
						}
						else if (return_long < min)
						{
							return_long = min;
						}
						return_string = return_long.ToString();
						return return_string;
					}
				}
				return return_string;
			}
		}

		private string GetIntFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, long max)
		{
			bool flag = true;
			if (allowNegative == flag)
			{
				// allowNegative makes the range symmetric, so max 50 allows -50 to 50; with max 0
				// both bounds are 0 and no clamping happens.
				return GetIntFromString(@string, true, max, checked(-max));
			}
			return GetIntFromString(@string, allowNegative, max, 0);
		}

		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative)
		{
			// A max of 0 means no parsing or clamping; the filtered text is returned as typed.
			return GetDoubleFromString(@string, allowNegative, 0.0);
		}

		private string GetDoubleFromString(string @string)
		{
			return GetDoubleFromString(@string, false);
		}

		/// <summary>
		/// Keeps digits, the first ',' or '.', and a minus only as the first character after
		/// trimming when allowNegative is set. With a max other than 0, the text is also parsed and
		/// clamped: to [-max, max] when negatives are allowed, else to [0, max].
		/// </summary>
		private string GetDoubleFromString(string @string, [MarshalAs(UnmanagedType.U1)] bool allowNegative, double max)
		{
			bool allowNegativeTrue=true;
			string string_part;
			string return_string;
			short index;
			double return_double;
			double dblMin;
			string check_separator;
			bool check_allowDecimalSeparatorAlreadyIsUsed=false;
			@string = @string.Trim();
			return_string = "";
			checked
			{
				index = 0;
				if (@string.Length > 0)
				{
					do
					{
						string_part = @string.Substring(index, 1);
						if (string_part == "0" || string_part == "1" || string_part == "2" || string_part == "3" || string_part == "4" || string_part == "5" || string_part == "6" || string_part == "7" || string_part == "8" || string_part == "9")
						{
							return_string = return_string + string_part;
						}
						else if (string_part != "-" || allowNegative != allowNegativeTrue || index != 0)
						{
							// Only the first separator of either kind is kept, so 1.2,3 becomes
							// 1.23.
							if ((string_part == "," || string_part == ".") && !check_allowDecimalSeparatorAlreadyIsUsed)
							{
								return_string = return_string + string_part;
								check_allowDecimalSeparatorAlreadyIsUsed = true;
							}
						}
						else
						{
							return_string = return_string + string_part;
						}
						index = (short)(index + 1);
					}
					while (index < @string.Length);
				}
				if (max != 0.0)
				{
					double separatorSample = 12.34;
					check_separator = separatorSample.ToString();
					if (check_separator.Contains(","))
					{
						return_string = return_string.Replace(".", ",");
					}
					else if (check_separator.Contains("."))
					{
						return_string = return_string.Replace(",", ".");
					}
					return_double = 0;
					try
					{
						// Text that still fails to parse, such as a lone minus or a lone
						// separator, counts as 0.
						return_double = Convert.ToDouble(return_string);
					}
					catch (Exception)
					{
					}
					unchecked
					{
						if (return_double > max)
						{
							return_double = max;
						}
						if (allowNegative == allowNegativeTrue)
						{
							dblMin = -max;
							if (return_double < dblMin)
							{
								return_double = dblMin;
							}
						}
						else if (!allowNegative && return_double < 0)
						{
							return_double = 0;
						}
					}
					// The result is written in the current culture with no fixed number of
					// decimals, so 1234.5 gives 1234,5 where the decimal sign is a comma.
					return_string = return_double.ToString();
					return return_string;
				}
				return return_string;
			}
		}

		/// <summary>
		/// Under 12 characters, returns true only for text that parses as an Int64 above 0, so 0,
		/// -5 and 12a give false. Longer text is checked in 10-character pieces that must each
		/// parse as Int64, so digit strings longer than Int64 can hold can pass.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool CheckIntString(string @string)
		{
			if (@string.Length < 12)
			{
				try
				{
					if (Convert.ToInt64(@string) > 0)
					{
						return true;
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			// For example, 25 characters give 3 pieces, at 0, 10 and 20; the appended zeros give
			// the last piece its full length: characters 20 to 24, then five zeros.
			short partCount = checked((short)(@string.Length / 10 + 1));
			@string = @string + "000000000000000000000";
			checked
			{
				for (short part = 0; part < partCount; part = (short)(part + 1))
				{
					string expression = @string.Substring(part * 10, 10);
					try
					{
						Convert.ToInt64(expression);
					}
					catch (Exception)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the first address in this host's DNS entry made of four dot-separated groups of
		/// at most three digits, which is the form of an IPv4 address, or an empty string.
		/// </summary>
		private string GetInformationIpAddress()
		{
			string[] strArray;
			short index;
			string ipAddressString;
			string hostName = "";
			try
			{
				// A failure to get the host name is logged and gives an empty string.
				hostName = Dns.GetHostName();
			}
			catch (Exception ex)
			{
				SaveErrorLogEntry(DateTime.Now, "Exception on System::Net::Dns::GetHostName()", ex.Message);
				return "";
			}
			IPHostEntry hostEntry = Dns.GetHostEntry(hostName);
			checked
			{
				for (index = 0; index < hostEntry.AddressList.Length; index = (short)(index + 1))
				{
					ipAddressString = hostEntry.AddressList[index].ToString();
					// Meeting the loopback address ends the search with an empty result, even when
					// later entries hold other addresses.
					if (ipAddressString == "127.0.0.1")
					{
						return "";
					}
					// Dots become spaces so that CountWords and GetWords split the groups; an IPv6
					// address has no dots, counts as one word and is skipped.
					string whole = ipAddressString.Replace(".", " ");
					if (CountWords(whole) == 4)
					{
						strArray = GetWords(whole);
						// Each group must be at most three characters long and parse as a 16-bit
						// number.
						if (strArray[0].Length < 4 && strArray[1].Length < 4 && strArray[2].Length < 4 && strArray[3].Length < 4)
						{
							try
							{
								if (Convert.ToInt16(strArray[0]) < 1000 && Convert.ToInt16(strArray[1]) < 1000 && Convert.ToInt16(strArray[2]) < 1000 && Convert.ToInt16(strArray[3]) < 1000)
								{
									return ipAddressString;
								}
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			return "";
		}

		/// <summary>
		/// Gives a line's price for one billing period: amount × price × (100 − discount)/100,
		/// scaled as months/12 of a year when billIntervallDays is under 1, otherwise as days/366.
		/// For example, 2 × 1200 at 10 % for 3 months gives 2×3×1200×0.9/12 = 540; for 30 days it
		/// gives 64800/366 = 177.049, which rounds to 177.05.
		/// </summary>
		private double CalculateAgreementPrice(double price, double amount, double discount, double billIntervall, double billIntervallDays)
		{
			discount = (100.0 - discount) / 100.0;
			double total;
			if (billIntervallDays < 1.0)
			{
				total = amount * billIntervall * price * discount / 12.0;
			}
			else
			{
				total = amount * billIntervallDays * price * discount / 366.0;
			}
			// Convert.ToInt64 rounds to the nearest integer, with ties going to even, so 17704.9
			// cents become 17705, that is 177.05.
			return Convert.ToDouble(Convert.ToInt64((total * 100.0))) / 100.0;
		}

		/// <summary>
		/// Returns a new array that is longer by increase, holding the old items first and empty
		/// strings after them; the old array is left as it was, and an increase of 0 gives a copy.
		/// </summary>
		private string[] IncreaseStringArray(string[] oldArray, int increase)
		{
			checked
			{
				int length = oldArray.Length;
				string[] increasedArray = new string[length + increase];
				for (int i = 0; i < oldArray.Length; i = unchecked(i + 1))
				{
					increasedArray[i] = oldArray[i];
				}
				for (int i = oldArray.Length; i < increasedArray.Length; i = unchecked(i + 1))
				{
					increasedArray[i] = "";
				}
				return increasedArray;
			}
		}

		/// <summary>
		/// Appends one entry to ErrorLog.bin in binDirectory: three length-prefixed BinaryWriter
		/// strings, namely the time in the current culture's default format, the internal text and
		/// the exception text. It tries maxSaveAttempts times, sleeping timeBetweenSaveLoad
		/// milliseconds after each failure, and returns whether a write succeeded.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveErrorLogEntry(DateTime dateTime, string internalError, string exceptionError)
		{
			checked
			{
				FileStream fileStream = null;
				int attempts = 0;
				while (attempts < maxSaveAttempts)
				{
					try
					{
						// FileMode.Append creates the file when it is missing and writes after its
						// end.
						fileStream = new FileStream(binDirectory + "ErrorLog.bin", FileMode.Append);
						BinaryWriter binaryWriter = new BinaryWriter(fileStream);
						binaryWriter.Write(dateTime.ToString());
						binaryWriter.Write(internalError);
						binaryWriter.Write(exceptionError);
						fileStream.Close();
						return true;
					}
					catch (Exception)
					{
						// An error exists in writing/loading datafiles, there might be some other process opening it. Try again after waiting a while
						try
						{
							fileStream.Close();
						}
						catch (Exception)
						{
						}
						// timeBetweenSaveLoad is a short, used here as milliseconds.
						Thread.Sleep((int)timeBetweenSaveLoad);
					}
					attempts = unchecked(attempts + 1);
				}
				// After the last failure the stream is closed once more, and the exception from a
				// null stream is swallowed; with maxSaveAttempts at 0 or less nothing is tried and
				// false is returned.
				try
				{
					fileStream.Close();
				}
				catch (Exception)
				{
				}
			}
			return false;
		}

		/// <summary>
		/// Sets the form's wait cursor until ProcessStop restores the default; calls are not
		/// counted, so one ProcessStop ends any number of ProcessStart calls.
		/// </summary>
		public void ProcessStart()
		{

			Cursor = Cursors.WaitCursor;
		}

		public void ProcessStop()
		{
			Cursor = Cursors.Default;
		}

        /// <summary>
        /// Counts divider occurrences plus one, after trimming blanks, so an empty phrase gives 1
        /// and a;;b gives 3, with the empty word counted. A divider longer than one character never
        /// matches a single-character Substring, so it gives 1.
        /// </summary>
        private int CountWords(String phrase, String divider)
        {
            phrase = phrase.Trim();
            int numberOfSpace = 0;
            int i;
            int k = phrase.Length;

            for (i = 0; i < k; i++)
            {
                if (phrase.Substring(i, 1) == divider)
                {
                    numberOfSpace = numberOfSpace + 1;
                }
            }

            return numberOfSpace + 1;
        }

        /// <summary>
        /// Gives the same count with a space as divider, except that an empty or blank phrase gives
        /// 0; each space in a run is counted, so "a  b" gives 3 although it holds two words.
        /// </summary>
        private int CountWords(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return 0;
            }
            int numberOfSpace = 0;
            int i;
            int k = phrase.Length;

            for (i = 0; i < k; i++)
            {
                if (phrase.Substring(i, 1) == " ")
                {
                    numberOfSpace = numberOfSpace + 1;
                }
            }

            return numberOfSpace + 1;
        }

        /// <summary>
        /// Splits on a single-character divider and trims each word.
        /// </summary>
        private String[] GetWords(String phrase, String divider)
        {
            phrase = phrase.Trim();
            int i;


            int length = -1;

            String[] strArray;

            short numberOfWords = (short)(CountWords(phrase, divider));

            if (numberOfWords == 0)
            {
                strArray = new String[1];
                strArray[0] = "";
                return strArray;
            }


            strArray = new String[numberOfWords];

            for (int j = 0; j < strArray.Length; j++)
            {
                strArray[j] = "";
            }

            int l = 0;
            int m = 0;
            for (i = 0; i < phrase.Length; i++)
            {
                // At a divider, length equals the number of characters since the word began. For
                // example, "a; b;c" yields a, then b with its leading blank trimmed, then c after
                // the loop.
                length = length + 1;
                if (phrase.Substring(i, 1).Contains(divider) == true)
                {
                    if (length >= 0)
                    {
                        strArray[m] = phrase.Substring(l, length);
                        strArray[m] = strArray[m].Trim();
                        m = m + 1;
                    }
                    if (m == (CountWords(phrase, divider)))
                    {
                        return strArray;
                    }
                    l = i + 1;
                    length = -1;
                }
            }
            if (phrase.Length > 0)
            {
                // The last word runs from l to the end; a trailing divider leaves it empty.
                strArray[m] = phrase.Substring(l, length + 1).Trim();
            }
            return strArray;
        }

        private String[] GetWords(String phrase)
        {
            phrase = phrase.Trim();

            if (phrase == "")
            {
                return new String[0];
            }

            String[] strArray = new String[CountWords(phrase)]; ;
            int length = 0;

            int i;
            int l = 0;
            int m = 0;
            // Starting at 1 with length 0 counts the first character without testing it, and the
            // trim guarantees that character is no space.
            for (i = 1; i < phrase.Length; i++)
            {
                length = length + 1;

                if (phrase.Substring(i, 1).Contains(" ") == true)
                {
                    // length is 0 at the second of two spaces, so runs of spaces yield no empty
                    // words: "a  b" gives [a, b] although CountWords reported 3.
                    if (length != 0)
                    {
                        strArray[m] = phrase.Substring(l, length);
                        m = m + 1;
                    }
                    if (m == CountWords(phrase))
                    {
                        return strArray;
                    }
                    l = i + 1;
                    length = -1;
                }
            }
            strArray[m] = phrase.Substring(l, length + 1);
            // Shrinks the array to the words actually found, dropping the slots that CountWords
            // added for repeated spaces.
            Array.Resize(ref strArray, m + 1);

            return strArray;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                // Only ASCII 0 to 9 count, so other Unicode digits are dropped; null text gives an
                // empty string.
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// Reads the user name and then the password, two BinaryWriter strings, from UI.tmp in
        /// tempDirectory. It retries as LoadCurrentConnection does: five tries 500 ms apart, an
        /// immediate false for a missing file, and a log entry after the fifth failure.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    // As in LoadCurrentConnection, the cursor set once before the loop is reset
                    // after the first pass.
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            foreach (string[] values in ReadUsersFile(true))
            {
                // The name matches in any case and the password exactly; values[0] holds the name
                // and values[2] the password.
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                int i = 0;
                // Each call returns the next value and moves i on, so the assignments below must
                // keep the file's order; together they read all 44 values of an entry.
                Func<string> next = () => DeCryptString(values[i++]);
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
                // Admin is read through DeCryptBool, so only True in any case makes an
                // administrator.
                user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
                user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
                user.CustomerMaxSearchResults = Convert.ToInt32(next());
                user.TemplateRead = access(); user.TemplateSaveNew = access(); user.TemplateSaveChanges = access(); user.TemplateDelete = access();
                user.OrderRead = access(); user.OrderSaveNew = access(); user.OrderSaveChanges = access(); user.OrderDelete = access();
                user.OrderMaxSearchResults = Convert.ToInt32(next());
                user.BillRead = access(); user.BillSaveNew = access(); user.BillSaveChanges = access(); user.BillDelete = access();
                user.BillMaxSearchResults = Convert.ToInt32(next());
                user.PaymentRead = access(); user.PaymentSaveNew = access(); user.PaymentSaveChanges = access(); user.PaymentDelete = access();
                user.PaymentMaxSearchResults = Convert.ToInt32(next());
                user.VerificationRead = access(); user.VerificationSaveNew = access(); user.VerificationSaveChanges = access(); user.VerificationDelete = access();
                user.CompanyRead = access(); user.CompanySaveNew = access(); user.CompanySaveChanges = access(); user.CompanyDelete = access();
                user.TicketRead = access(); user.TicketSaveNew = access(); user.TicketSaveChanges = access(); user.TicketDelete = access();
                user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
                loggedInUser = user;
                // Runs after the rights are read, so an administrator's stored values are
                // overwritten.
                EnsureFullRightsForAdmin();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps 0, 1 and 2 to None, Limited and Full; any other stored number shows an error box
        /// and gives None.
        /// </summary>
        UserAccess ConvertToUserAccess(short i)
        {
            if (i == 0)
                return UserAccess.None;
            else if (i == 1)
                return UserAccess.Limited;
            else if (i == 2)
                return UserAccess.Full;

            else
            {
                MessageBox.Show("The value of UserAccess could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return UserAccess.None;
            }
        }


		/// <summary>
		/// For an administrator, sets every right of loggedInUser to Full, every search limit to
		/// 32766 and every permission flag to true. This includes the document and offer rights and
		/// the PrintTemplate, MassUpdate, Export and Email flags, none of which LoadUserSettings
		/// reads from the file. A user who is not an administrator is left unchanged.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			bool value = true;
			ChangeBillPost.Users2 users = this.loggedInUser;
			if (users.Admin == value)
			{
				users.CustomerRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CustomerSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CustomerSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CustomerDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CustomerMaxSearchResults = 32766;
				this.loggedInUser.TemplateRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TemplateSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TemplateSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TemplateDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OrderRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OrderSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OrderSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OrderDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OrderMaxSearchResults = 32766;
				this.loggedInUser.BillRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.BillSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.BillSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.BillDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.BillMaxSearchResults = 32766;
				this.loggedInUser.PaymentRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.PaymentSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.PaymentSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.PaymentDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.PaymentMaxSearchResults = 32766;
				this.loggedInUser.VerificationRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.VerificationSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.VerificationSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.VerificationDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CompanyRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CompanySaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CompanySaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.CompanyDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TicketRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TicketSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TicketSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.TicketDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.DocumentRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.DocumentSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.DocumentSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.DocumentDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.DocumentMaxSearchResults = 32766;
				this.loggedInUser.OfferRead = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OfferSaveNew = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OfferSaveChanges = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OfferDelete = ChangeBillPost.UserAccess.Full;
				this.loggedInUser.OfferMaxSearchResults = 32766;
				this.loggedInUser.Print = true;
				this.loggedInUser.Settings = true;
				this.loggedInUser.Backup = true;
				this.loggedInUser.PrintTemplate = true;
				this.loggedInUser.MassUpdate = true;
				this.loggedInUser.Export = true;
				this.loggedInUser.Email = true;
			}
		}

    }
}
