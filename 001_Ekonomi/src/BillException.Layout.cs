/*
 * Builds the bill-exception editor window and supplies what it needs at start: the rules in
 * BillException.frm, a database connection from the server, and the logged-in user's rights.
 * LoadCurrentUser reads the name and password saved in UI.tmp, and LoadUserSettings matches them
 * against the users in the server's users file. GetDatabaseFromServer takes a named connection
 * from the same file, and both go through ReadUsersFile, which knows the file's layout. Values are
 * compared and decoded in their stored form through EnCryptString and DeCryptString. The helpers
 * further down format prices, keep digits, pick message titles and the language code, and grow the
 * window by extra scaling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The editor of bill exceptions: named rules (by agreement number) for the first bill of an
    /// agreement, the first or last bill of a period, with the action to move the bill date and
    /// to include the customer's other items. Its handlers, its file saving and its texts are in
    /// the other pieces; its controls, the reading of its file and the server and user
    /// loading are here (the users file read as the other forms of this program read it).
    /// </summary>
    public partial class BillException
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        /// <summary>
        /// Added to the form's width and height by ResizeFormOnce, rounded to whole pixels by
        /// Convert.ToInt32.
        /// </summary>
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
        private bool boolRebillRees;
        private bool boolTcpClient;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private bool boolUpdateFeeDescription;
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        public short connectionAttempt;
        private Countries[] country;
        private string cultureName;
        private System.Globalization.CultureInfo cultureSql;
        public Currencies[] currency;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        /// <summary>
        /// Filled by LoadCurrentUser from UI.tmp together with currentUserPassword.
        /// </summary>
        private string currentUserName;
        private string currentUserPassword;
        public bool customerAddCities;
        public bool customerAddCitiesCapital;
        public string customerFileFolder;
        public int customerSearchHistory;
        public bool customerSuggestCity;
        public bool customerSuggestCountry;
        /// <summary>
        /// Replaced by GetDatabaseFromServer when the named connection is found, and left as it was
        /// otherwise.
        /// </summary>
        private DatabaseConnections databaseConnection2;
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
        public int encodingCodePage;
        private string exeDirectory;
        private short feeBillRemind;
        private string fileNameFileSettings;
        /// <summary>
        /// Used as the users file only when useAdvancedFileSettings is on and this is not empty;
        /// otherwise ReadUsersFile uses serverDirectory + "Users.bin".
        /// </summary>
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private string fillOcrNumber;
        private float floatPixelPerCm;
        /// <summary>
        /// Prefix for BillException.frm; it is joined by plain concatenation, so it must end with a
        /// path separator, as must serverDirectory and tempDirectory.
        /// </summary>
        private string formDirectory;
        private bool generateCustomerNumber;
        private int increamentAgreementNumber;
        private int increamentBillNumber;
        private int increamentCreditBillNumber;
        private int increamentCustomerNumber;
        private int increamentFeeNumber;
        private int increamentOrderNumber;
        private int increamentTicketNumber;
        private short intUnmarkNewDays;
        public int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// Set only by LoadUserSettings, and only on a successful match.
        /// </summary>
        private Users2 loggedInUser;
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        private short maxBillRemind;
        public short maxConnectionAttempt;
        private short maxDropDown;
        private short maxLoadAttempts;
        private bool maxOneBillRemind;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private long minimumAgreementNumber;
        private long minimumBillNumber;
        private long minimumCreditBillNumber;
        private long minimumCustomerNumber;
        private long minimumFeeNumber;
        private short minimumOcrNumber;
        private long minimumOrderNumber;
        private long minimumTicketNumber;
        public string noteFileFolder;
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
        private PriceGroup[] priceGroup;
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
        public bool saveFileDateTextDocument;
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
        public string saveFileNameTextDocument;
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        private short saveFileResolution;
        private bool saveFileTransparent;
        private short searchMaxResults;
        public string selectedLanguage;
        private bool separateOrderNumber;
        private short serverAttemptsTcp;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        /// <summary>
        /// Computed from serverTimeOutTcp and serverAttemptsTcp by
        /// CalculateServerTimeOutTcpIncrement.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        private string sqlOrderResults;
        private StandardDiscounts[] standardDiscount;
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
        /// <summary>
        /// GetMessageTitle chooses between this title and strStandard_QuestionMessage.
        /// </summary>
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
        private string strUpdateFeeDescription;
        /// <summary>
        /// Holds UI.tmp, which LoadCurrentUser reads.
        /// </summary>
        private string tempDirectory;
        private string templateDirectory;
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        private System.DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        private System.Windows.Forms.ToolTip toolTipListView;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;
        #endregion

        /// <summary>
        /// Disposed by ESCselected when it is set.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        /// <summary>
        /// The rules being edited; LoadBillException replaces the whole array only after a
        /// complete, non-empty read.
        /// </summary>
        private BillExceptions[] billException;
        private int currentBillException;
        private bool propertyChanged;
        private bool formOpen = false;
        public bool boolLoadFinished = false;
        public short licenseType;
        public Button buttonAdd;
        public Button buttonRemove;
        public Button buttonOK;
        public Button buttonCancel;
        public ListView listViewBillException;
        public Label labelName;
        public TextBox textBoxName;
        public Label Number;
        public TextBox textBoxNumber;
        public GroupBox groupBoxCriteria;
        public CheckBox checkBoxStartBill;
        public CheckBox checkBoxFirstBill;
        public CheckBox checkBoxLastBill;
        public GroupBox groupBoxAction;
        public CheckBox checkBoxIncreaseBillDate;
        public TextBox textBoxIncreaseBillDate;
        public CheckBox checkBoxIgnoreCustomer;

        public BillException()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays the window out in two columns. On the left are the rule list (200 by 300 at 12,12)
        /// with Add and Remove under it. On the right are the name and number boxes above the
        /// criteria and action group boxes, with OK and Cancel at the bottom right. Text boxes wire
        /// TextChanged and Leave, check boxes CheckedChanged, and Cancel is the CancelButton, so
        /// Esc clicks it. No control gets its text here; SetSelectedLanguage("") runs last, after
        /// ResumeLayout, when every control exists.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonAdd = new Button();
            this.buttonRemove = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.listViewBillException = new ListView();
            this.labelName = new Label();
            this.textBoxName = new TextBox();
            this.Number = new Label();
            this.textBoxNumber = new TextBox();
            this.groupBoxCriteria = new GroupBox();
            this.checkBoxStartBill = new CheckBox();
            this.checkBoxFirstBill = new CheckBox();
            this.checkBoxLastBill = new CheckBox();
            this.groupBoxAction = new GroupBox();
            this.checkBoxIncreaseBillDate = new CheckBox();
            this.textBoxIncreaseBillDate = new TextBox();
            this.checkBoxIgnoreCustomer = new CheckBox();
            this.SuspendLayout();
            this.listViewBillException.FullRowSelect = true;
            this.listViewBillException.HideSelection = false;
            this.listViewBillException.Location = new System.Drawing.Point(12, 12);
            this.listViewBillException.Name = "listViewBillException";
            this.listViewBillException.Size = new System.Drawing.Size(200, 300);
            this.listViewBillException.View = View.List;
            this.listViewBillException.MouseClick += new MouseEventHandler(this.listViewBillException_MouseClick);
            this.Controls.Add(this.listViewBillException);
            this.buttonAdd.Location = new System.Drawing.Point(12, 320);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(95, 23);
            this.Controls.Add(this.buttonAdd);
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            this.buttonRemove.Location = new System.Drawing.Point(117, 320);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(95, 23);
            this.Controls.Add(this.buttonRemove);
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            this.labelName.Location = new System.Drawing.Point(225, 15);
            this.labelName.Name = "labelName";
            this.labelName.AutoSize = true;
            this.Controls.Add(this.labelName);
            this.textBoxName.Location = new System.Drawing.Point(330, 12);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(300, 20);
            this.Controls.Add(this.textBoxName);
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Leave += new EventHandler(this.textBoxName_Leave);
            this.Number.Location = new System.Drawing.Point(225, 41);
            this.Number.Name = "Number";
            this.Number.AutoSize = true;
            this.Controls.Add(this.Number);
            this.textBoxNumber.Location = new System.Drawing.Point(330, 38);
            this.textBoxNumber.Name = "textBoxNumber";
            this.textBoxNumber.Size = new System.Drawing.Size(150, 20);
            this.Controls.Add(this.textBoxNumber);
            this.textBoxNumber.TextChanged += new EventHandler(this.textBoxNumber_TextChanged);
            this.textBoxNumber.Leave += new EventHandler(this.textBoxNumber_Leave);
            this.groupBoxCriteria.Location = new System.Drawing.Point(225, 70);
            this.groupBoxCriteria.Name = "groupBoxCriteria";
            this.groupBoxCriteria.Size = new System.Drawing.Size(405, 100);
            this.Controls.Add(this.groupBoxCriteria);
            this.checkBoxStartBill.Location = new System.Drawing.Point(10, 20);
            this.checkBoxStartBill.Name = "checkBoxStartBill";
            this.checkBoxStartBill.AutoSize = true;
            this.groupBoxCriteria.Controls.Add(this.checkBoxStartBill);
            this.checkBoxStartBill.CheckedChanged += new EventHandler(this.checkBoxStartBill_CheckedChanged);
            this.checkBoxFirstBill.Location = new System.Drawing.Point(10, 44);
            this.checkBoxFirstBill.Name = "checkBoxFirstBill";
            this.checkBoxFirstBill.AutoSize = true;
            this.groupBoxCriteria.Controls.Add(this.checkBoxFirstBill);
            this.checkBoxFirstBill.CheckedChanged += new EventHandler(this.checkBoxFirstBill_CheckedChanged);
            this.checkBoxLastBill.Location = new System.Drawing.Point(10, 68);
            this.checkBoxLastBill.Name = "checkBoxLastBill";
            this.checkBoxLastBill.AutoSize = true;
            this.groupBoxCriteria.Controls.Add(this.checkBoxLastBill);
            this.checkBoxLastBill.CheckedChanged += new EventHandler(this.checkBoxLastBill_CheckedChanged);
            this.groupBoxAction.Location = new System.Drawing.Point(225, 180);
            this.groupBoxAction.Name = "groupBoxAction";
            this.groupBoxAction.Size = new System.Drawing.Size(405, 100);
            this.Controls.Add(this.groupBoxAction);
            this.checkBoxIncreaseBillDate.Location = new System.Drawing.Point(10, 22);
            this.checkBoxIncreaseBillDate.Name = "checkBoxIncreaseBillDate";
            this.checkBoxIncreaseBillDate.AutoSize = true;
            this.groupBoxAction.Controls.Add(this.checkBoxIncreaseBillDate);
            this.checkBoxIncreaseBillDate.CheckedChanged += new EventHandler(this.checkBoxIncreaseBilldate_CheckedChanged);
            this.textBoxIncreaseBillDate.Location = new System.Drawing.Point(330, 20);
            this.textBoxIncreaseBillDate.Name = "textBoxIncreaseBillDate";
            this.textBoxIncreaseBillDate.Size = new System.Drawing.Size(60, 20);
            this.groupBoxAction.Controls.Add(this.textBoxIncreaseBillDate);
            this.textBoxIncreaseBillDate.TextChanged += new EventHandler(this.textBoxIncreaseBillDate_TextChanged);
            this.textBoxIncreaseBillDate.Leave += new EventHandler(this.textBoxIncreaseBillDate_Leave);
            this.checkBoxIgnoreCustomer.Location = new System.Drawing.Point(10, 50);
            this.checkBoxIgnoreCustomer.Name = "checkBoxIgnoreCustomer";
            this.checkBoxIgnoreCustomer.AutoSize = true;
            this.groupBoxAction.Controls.Add(this.checkBoxIgnoreCustomer);
            this.checkBoxIgnoreCustomer.CheckedChanged += new EventHandler(this.checkBoxIgnoreCustomer_CheckedChanged);
            this.buttonOK.Location = new System.Drawing.Point(474, 320);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.Controls.Add(this.buttonOK);
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new System.Drawing.Point(555, 320);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.Controls.Add(this.buttonCancel);
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(642, 355);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BillException";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.BillException_Load);
            this.Activated += new EventHandler(this.BillException_Activated);
            this.FormClosing += new FormClosingEventHandler(this.BillException_FormClosing);
            this.ResumeLayout(false);
            SetSelectedLanguage("");
        }

        /// <summary>
        /// Frees the components container when one was made; with components null it does nothing.
        /// </summary>
        private void ESCselected()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// Reads the rules that SaveBillException writes to BillException.frm, in the same order;
        /// false, leaving the list as it was, when the file is missing or can't be read.
        /// </summary>
        private bool LoadBillException()
        {
            // Any error, from a missing file to a bad value, ends in the catch and returns false.
            try
            {
                using (BinaryReader binReader = new BinaryReader(new FileStream(formDirectory + "BillException.frm", FileMode.Open, FileAccess.Read)))
                {
                    // Any header other than "BillException" returns false before a rule is read.
                    if (binReader.ReadString() != "BillException")
                    {
                        return false;
                    }
                    // The count is stored as text and is followed by eight strings per rule; e.g.
                    // a count of "2" means 16 more strings.
                    BillExceptions[] loaded = new BillExceptions[Convert.ToInt32(binReader.ReadString())];
                    for (int i = 0; i < loaded.Length; i++)
                    {
                        loaded[i] = new BillExceptions();
                        loaded[i].Name = binReader.ReadString();
                        loaded[i].Number = binReader.ReadString();
                        // The criteria are stored in the order last, first, start, the reverse of
                        // their order on the form.
                        loaded[i].LastBill = Convert.ToBoolean(binReader.ReadString());
                        loaded[i].FirstBill = Convert.ToBoolean(binReader.ReadString());
                        loaded[i].StartBill = Convert.ToBoolean(binReader.ReadString());
                        loaded[i].BoolIncreaseBillDate = Convert.ToBoolean(binReader.ReadString());
                        // The value must fit Int16, or the whole read fails.
                        loaded[i].IntIncreaseBillDate = Convert.ToInt16(binReader.ReadString());
                        loaded[i].IgnoreCustomer = Convert.ToBoolean(binReader.ReadString());
                    }
                    // An empty file counts as a failure, so this method never replaces an existing
                    // list with nothing.
                    if (loaded.Length == 0)
                    {
                        return false;
                    }
                    // Assigned only here, after every rule has been parsed, so a failure partway
                    // leaves billException unchanged.
                    billException = loaded;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The server program's window is hidden by that program (EEsrv.exe, outside this
        /// project); there is nothing of it to hide from here.
        /// </summary>
        private void HideServer()
        {
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division: a time-out of 3000 over 3 attempts gives 1000, and 10 over 3 gives
            // 3; with 0 or fewer attempts the whole time-out is used, which also avoids dividing
            // by zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            return EnCryptString(value.ToString());
        }
        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // Null or empty text reads as false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // Only the connections part of the file is returned here.
            foreach (string[] values in ReadUsersFile(false))
            {
                // The name is compared in stored form, exactly and case-sensitively, and the first
                // match wins.
                if (values[0] == EnCryptString(connectionName))
                {
                    // Fields are taken in stored order: name, file name, data source, integrated
                    // security, user instance, connect time-out.
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    // There is no catch here, so a time-out that isn't a whole number throws out
                    // of this method.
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
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // A file without the "Users" header gives an empty list.
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    // Part 0 holds the users and part 1 the connections. The users part is always
                    // read through, even when only connections are wanted, because it comes first
                    // in the file.
                    for (int part = 0; part < 2; part++)
                    {
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            // 44 strings per user and 6 per connection; e.g. 2 users and 1
                            // connection take 88 strings and then 6 more, after each part's count.
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            // An entry is kept only when its part is the one asked for.
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        // The users are complete after part 0, so the connections are not read.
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
            // An error partway through returns what was collected before it.
            return list;
        }
        /// <summary>
        /// Reads the stored user name and password from UI.tmp. A missing file returns false at
        /// once. Any other error is retried up to five times, 500 ms apart, and only the final
        /// failure is logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            // ProcessStart runs once before the attempts, while the finally below calls
            // ProcessStop after each attempt, including the one that returns.
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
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
                    // fileStream is still null if the constructor itself threw. The empty catch
                    // absorbs the NullReferenceException from Close in that case.
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // The wait follows only a failed attempt; after the fifth, the loop ends and
                    // the failure is logged.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            // Reached only after five failed attempts; the entry carries the current time.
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
            // Users are checked in file order, and the first match is taken.
            foreach (string[] values in ReadUsersFile(true))
            {
                // The name matches in any case and the password only exactly; both are compared in
                // stored form.
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                // i is shared by next and by the direct values[i++] reads, so every read takes the
                // next field; moving or dropping one line shifts every later field.
                int i = 0;
                Func<string> next = () => DeCryptString(values[i++]);
                // Each access right is stored as a number and turned into a UserAccess by
                // ConvertToUserAccess.
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                // Field count: 5 here, 5 for customers (four rights and a search limit), 4 for
                // templates, 5 each for orders, bills and payments, 4 each for verifications,
                // companies and tickets, and 3 at the end; 44 in all, the count ReadUsersFile
                // reads per user.
                user.UserName = next(); user.FullName = next(); user.Password = next();
                // Booleans go through DeCryptBool on values[i++] rather than next(), which still
                // advances i.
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
                // Runs only after loggedInUser holds the new user.
                EnsureFullRightsForAdmin();
                return true;
            }
            return false;
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the language counts, not the region; e.g. sv-SE and sv-FI both give "", the
            // Swedish texts, while fi-FI gives "fi".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // The Bokmål, Nynorsk and general Norwegian codes all give "no".
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing spaces are ignored, so "Remove the rule? " gets the question title; null
            // gets the message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // Only the characters 0 to 9 are kept; e.g. "556677-8899" gives "5566778899", and null
            // or text without digits gives "".
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            foreach (char c in text ?? "")
            {
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                }
            }
            return digits.ToString();
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are replaced by the culture's decimal sign, so either is read as
            // the decimal point. In a culture using ',', "3.456" becomes "3,456", is parsed as
            // 3.456 and is shown as "3,46".
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Midpoints round away from zero; e.g. 12.5 with roundOff gives 13.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // Two decimals are always shown, even after rounding to whole units, so 13 is shown as
            // "13,00" in a culture using ','.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text follows after one space.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// Grows the form once by the extra scaling Form1 hands over; maximum first, minimum
        /// last, each step on its own so one failure leaves the others.
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Example: a 600 by 400 form with extras of 20 and 10 becomes 620 by 410;
            // Convert.ToInt32 rounds the extras half to even, so 2.5 gives 2.
            System.Drawing.Size newSize = new System.Drawing.Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            // When all three steps succeed, the maximum and the minimum both equal the new size,
            // so the user can't resize the form afterwards.
            try { form.MaximumSize = newSize; }
            catch (Exception) { }
            try { form.Size = newSize; }
            catch (Exception) { }
            try { form.MinimumSize = newSize; }
            catch (Exception) { }
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // Because the stored form is the text itself, GetDatabaseFromServer and
            // LoadUserSettings compare the plain text of names and passwords.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            return word;
        }
    }
}
