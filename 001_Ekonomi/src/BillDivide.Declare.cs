/*
 * Holds the bill-splitting dialog's controls, its settings fields and the helpers the dialog's
 * handlers call. InitializeComponent builds two side-by-side panels, one for the old bill and one
 * for the new, and wires their events. ReadUsersFile parses the server's users file.
 * GetDatabaseFromServer uses it to fill databaseConnection2, and LoadUserSettings uses it to fill
 * loggedInUser. CopyFeePostToBill needs both of these set before it runs, because it connects with
 * databaseConnection2 and records loggedInUser.UserName. The remaining helpers format dates for
 * SQL text, prices for display, and choose a language code or a message-box title.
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
    /// The dialog that moves chosen lines of a bill (left list) to a new bill (right list) with
    /// its own number and dates. Its controls, constructor and common declarations and helpers
    /// are here, declared as the other forms declare them.
    /// </summary>
    public partial class BillDivide
    {
        #region Controls
        /// <summary>
        /// Owns the tooltip, because the ToolTip is constructed with this container, so disposing
        /// the container also disposes the tooltip.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBoxOld;
        private GroupBox groupBoxNew;
        private ListView listViewOld;
        private ListView listViewNew;
        /// <summary>
        /// The fourteen headers are split between the two lists: list i gets headers 5i, 12+i,
        /// 10+i, then 5i+1 through 5i+4. For the old list (i = 0) that is columnHeader1, 13, 11, 2,
        /// 3, 4, 5. For the new list (i = 1) it is columnHeader6, 14, 12, 7, 8, 9, 10.
        /// </summary>
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private ColumnHeader columnHeader7;
        private ColumnHeader columnHeader8;
        private ColumnHeader columnHeader9;
        private ColumnHeader columnHeader10;
        private ColumnHeader columnHeader11;
        private ColumnHeader columnHeader12;
        private ColumnHeader columnHeader13;
        private ColumnHeader columnHeader14;
        private Label label1;
        private Label labelName;
        private Label labelOldBillDate;
        private Label labelOldDueDate;
        private Label labelLastBillNumber;
        private Label labelNewBillNumber;
        private Label labelNewBillDate;
        private Label labelNewDueDate;
        private TextBox textBoxName;
        private TextBox textBoxOldBillNumber;
        private TextBox textBoxOldBillDate;
        private TextBox textBoxOldDueDate;
        private TextBox textBoxLastBillNumber;
        private TextBox textBoxNewBillNumber;
        private DateTimePicker dateTimePickerNewBillDate;
        private DateTimePicker dateTimePickerNewDueDate;
        public Button buttonCreate;
        public Button buttonClose;
        private ToolTip toolTipListView;
        private readonly Random randNum = new Random();
        #endregion

        #region Declare common parameters
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public string mainDirectory;
        public bool boolLoadFinished;
        public short licenseType;
        public short showToolTipListView;
        public Action currentAction;
        private string currentBillNumber;
        /// <summary>
        /// Set only by CalculateServerTimeOutTcpIncrement from serverTimeOutTcp and
        /// serverAttemptsTcp.
        /// </summary>
        private int serverTimeOutTcpIncrement;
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
        private Color colorChangedText;
        private Color colorInvalidText;
        private Color colorSavedText;
        private short connectionAttempt;
        private Countries[] country;
        private string cultureName;
        private CultureInfo cultureSql;
        private Currencies[] currency;
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string currentBill = "";
        private short currentColumnNew;
        private short currentColumnOld;
        private string currentConnectionName;
        private string currentServer;
        private bool currentSortAscendingNew;
        private bool currentSortAscendingOld;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        private bool customerAddCities;
        private bool customerAddCitiesCapital;
        private string customerFileFolder;
        private int customerFileOption;
        private int customerSearchHistory;
        private bool customerSuggestCity;
        private bool customerSuggestCountry;
        /// <summary>
        /// Null until GetDatabaseFromServer finds a matching connection. CopyFeePostToBill builds
        /// its SqlConnection from this field.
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
        private int encodingCodePage;
        private string exeDirectory;
        private short feeBillRemind;
        private string fileNameFileSettings;
        /// <summary>
        /// Used as the users file path only when useAdvancedFileSettings is true and this text is
        /// not empty.
        /// </summary>
        private string fileNameFileUsers;
        private bool fillCustomerComboBoxes;
        private string fillOcrNumber;
        private float floatPixelPerCm;
        private string formDirectory;
        private bool formOpen;
        private bool generateCustomerNumber;
        private int increamentAgreementNumber;
        private int increamentBillNumber;
        private int increamentCreditBillNumber;
        private int increamentCustomerNumber;
        private int increamentFeeNumber;
        private int increamentOrderNumber;
        private int increamentTicketNumber;
        private short intUnmarkNewDays;
        private int intUpdateCurrentListMax;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// Set by LoadUserSettings. CopyFeePostToBill writes its UserName into the created and
        /// modified user columns.
        /// </summary>
        private Users2 loggedInUser;
        private MainDatabaseTables[] mainDatabaseTable;
        private short maxBillRemind;
        private short maxConnectionAttempt;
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
        private string noteFileFolder;
        private int noteFileOption;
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
        private bool separateOrderNumber;
        private short serverAttemptsTcp;
        /// <summary>
        /// "Users.bin" is appended to this without a separator, so the value must already end with
        /// one.
        /// </summary>
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private short serverTimeOut;
        private short serverTimeOutTcp;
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
        private string strUpdateFeeDescription;
        /// <summary>
        /// "UI.tmp" is appended directly, so this must end with a path separator.
        /// </summary>
        private string tempDirectory;
        private string templateDirectory;
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;
        #endregion

        /// <summary>
        /// Only the controls are created here. Every settings field keeps its default value until
        /// something assigns it.
        /// </summary>
        public BillDivide()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lays out each panel as four label and box rows, with labels at y = 22, 48, 74, 100 and
        /// boxes three pixels higher. The list sits at y = 130 beneath the rows. Every odd entry on
        /// the old side is cast to TextBox and made read-only, so that array must hold only
        /// TextBoxes there. The new side includes DateTimePickers, so it isn't cast, and only its
        /// last-number box is made read-only afterwards. CancelButton makes Esc click Close.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTipListView = new ToolTip(this.components);
            this.groupBoxOld = new GroupBox();
            this.groupBoxNew = new GroupBox();
            this.listViewOld = new ListView();
            this.listViewNew = new ListView();
            ColumnHeader[] headers = new ColumnHeader[14];
            for (int i = 0; i < headers.Length; i++)
            {
                headers[i] = new ColumnHeader();
            }
            this.columnHeader1 = headers[0]; this.columnHeader2 = headers[1]; this.columnHeader3 = headers[2];
            this.columnHeader4 = headers[3]; this.columnHeader5 = headers[4]; this.columnHeader6 = headers[5];
            this.columnHeader7 = headers[6]; this.columnHeader8 = headers[7]; this.columnHeader9 = headers[8];
            this.columnHeader10 = headers[9]; this.columnHeader11 = headers[10]; this.columnHeader12 = headers[11];
            this.columnHeader13 = headers[12]; this.columnHeader14 = headers[13];
            this.label1 = new Label();
            this.labelName = new Label();
            this.labelOldBillDate = new Label();
            this.labelOldDueDate = new Label();
            this.labelLastBillNumber = new Label();
            this.labelNewBillNumber = new Label();
            this.labelNewBillDate = new Label();
            this.labelNewDueDate = new Label();
            this.textBoxName = new TextBox();
            this.textBoxOldBillNumber = new TextBox();
            this.textBoxOldBillDate = new TextBox();
            this.textBoxOldDueDate = new TextBox();
            this.textBoxLastBillNumber = new TextBox();
            this.textBoxNewBillNumber = new TextBox();
            this.dateTimePickerNewBillDate = new DateTimePicker();
            this.dateTimePickerNewDueDate = new DateTimePicker();
            this.buttonCreate = new Button();
            this.buttonClose = new Button();
            this.SuspendLayout();
            // Old bill (left) and new bill (right): a label and a box per value, then the lines.
            Control[] oldPairs = { label1, textBoxOldBillNumber, labelName, textBoxName, labelOldBillDate, textBoxOldBillDate, labelOldDueDate, textBoxOldDueDate };
            Control[] newPairs = { labelLastBillNumber, textBoxLastBillNumber, labelNewBillNumber, textBoxNewBillNumber, labelNewBillDate, dateTimePickerNewBillDate, labelNewDueDate, dateTimePickerNewDueDate };
            string[] oldNames = { "label1", "textBoxOldBillNumber", "labelName", "textBoxName", "labelOldBillDate", "textBoxOldBillDate", "labelOldDueDate", "textBoxOldDueDate" };
            string[] newNames = { "labelLastBillNumber", "textBoxLastBillNumber", "labelNewBillNumber", "textBoxNewBillNumber", "labelNewBillDate", "dateTimePickerNewBillDate", "labelNewDueDate", "dateTimePickerNewDueDate" };
            for (int i = 0; i < 8; i += 2)
            {
                oldPairs[i].Name = oldNames[i];
                oldPairs[i].Location = new Point(8, 22 + 13 * i);
                ((Label)oldPairs[i]).AutoSize = true;
                oldPairs[i + 1].Name = oldNames[i + 1];
                oldPairs[i + 1].Location = new Point(120, 19 + 13 * i);
                oldPairs[i + 1].Size = new Size(150, 20);
                ((TextBox)oldPairs[i + 1]).ReadOnly = true;
                newPairs[i].Name = newNames[i];
                newPairs[i].Location = new Point(8, 22 + 13 * i);
                ((Label)newPairs[i]).AutoSize = true;
                newPairs[i + 1].Name = newNames[i + 1];
                newPairs[i + 1].Location = new Point(120, 19 + 13 * i);
                newPairs[i + 1].Size = new Size(150, 20);
                this.groupBoxOld.Controls.Add(oldPairs[i]);
                this.groupBoxOld.Controls.Add(oldPairs[i + 1]);
                this.groupBoxNew.Controls.Add(newPairs[i]);
                this.groupBoxNew.Controls.Add(newPairs[i + 1]);
            }
            this.textBoxLastBillNumber.ReadOnly = true;
            this.textBoxNewBillNumber.Leave += new EventHandler(this.textBoxNewBillNumber_Leave);
            this.dateTimePickerNewBillDate.Format = DateTimePickerFormat.Short;
            this.dateTimePickerNewBillDate.ValueChanged += new EventHandler(this.dateTimePickerNewBillDate_ValueChanged);
            this.dateTimePickerNewDueDate.Format = DateTimePickerFormat.Short;
            ListView[] lists = { listViewOld, listViewNew };
            for (int i = 0; i < 2; i++)
            {
                lists[i].Columns.AddRange(new ColumnHeader[] { headers[5 * i], headers[12 + i], headers[10 + i], headers[5 * i + 1], headers[5 * i + 2], headers[5 * i + 3], headers[5 * i + 4] });
                lists[i].FullRowSelect = true;
                lists[i].HideSelection = false;
                lists[i].Location = new Point(8, 130);
                lists[i].Size = new Size(380, 250);
                lists[i].View = View.Details;
            }
            this.listViewOld.Name = "listViewOld";
            this.listViewOld.ItemActivate += new EventHandler(this.listViewOld_ItemActivate);
            this.listViewOld.ColumnClick += new ColumnClickEventHandler(this.listViewOld_ColumnClick);
            this.listViewNew.Name = "listViewNew";
            this.listViewNew.ItemActivate += new EventHandler(this.listViewNew_ItemActivate);
            this.listViewNew.ColumnClick += new ColumnClickEventHandler(this.listViewNew_ColumnClick);
            this.groupBoxOld.Controls.Add(this.listViewOld);
            this.groupBoxOld.Location = new Point(12, 12);
            this.groupBoxOld.Name = "groupBoxOld";
            this.groupBoxOld.Size = new Size(396, 390);
            this.groupBoxNew.Controls.Add(this.listViewNew);
            this.groupBoxNew.Location = new Point(414, 12);
            this.groupBoxNew.Name = "groupBoxNew";
            this.groupBoxNew.Size = new Size(396, 390);
            this.buttonCreate.Location = new Point(654, 412);
            this.buttonCreate.Name = "buttonCreate";
            this.buttonCreate.Size = new Size(75, 23);
            this.buttonCreate.Click += new EventHandler(this.buttonCreate_Click);
            this.buttonClose.Location = new Point(735, 412);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new Size(75, 23);
            this.buttonClose.Click += new EventHandler(this.buttonClose_Click);
            this.CancelButton = this.buttonClose;
            this.ClientSize = new Size(822, 447);
            this.Controls.Add(this.groupBoxOld);
            this.Controls.Add(this.groupBoxNew);
            this.Controls.Add(this.buttonCreate);
            this.Controls.Add(this.buttonClose);
            this.Name = "BillDivide";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.BillDivide_Load);
            this.Activated += new EventHandler(this.BillDivide_Activated);
            this.FormClosing += new FormClosingEventHandler(this.BillDivide_FormClosing);
            this.SizeChanged += new EventHandler(this.BillDivide_SizeChanged);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Bool settings are concatenated as "True" or "False", which the connection string
            // accepts.
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // With Windows authentication nothing is added. SQL authentication appends the user
            // and password from the same settings.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned closed. CopyFeePostToBill opens and closes it around each
            // command.
            return new SqlConnection(connectionString);
        }

        /// <summary>
        /// A date and time as the SQL text of this form writes it: yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(DateTime dateTime)
        {
            // InvariantCulture keeps the digits and separators fixed whatever the user's culture,
            // and HH is the 24-hour clock, so two in the afternoon gives 14.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form writes it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // Uses the same invariant format as ConvertToSqlDateTime, without the time.
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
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
            // This is integer division, so a time-out of 10 over 3 attempts gives 3 and drops the
            // remainder. Zero or negative attempts give the whole time-out instead of dividing by
            // zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            // bool.ToString yields "True" or "False", which DeCryptBool compares against.
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // "true" and "TRUE" both read as true. A null word gives false, because the static
            // string.Equals accepts null.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // Passing false makes ReadUsersFile return the six-value connection records only. The
            // first record whose name matches exactly, including case, wins.
            foreach (string[] values in ReadUsersFile(false))
            {
                if (values[0] == EnCryptString(connectionName))
                {
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    // A non-numeric value, or one outside the short range, throws here, and
                    // nothing in this method catches it.
                    databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
                    return true;
                }
            }
            // Also reached when the file could not be read, because ReadUsersFile then returns an
            // empty list.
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
            // Example: with advanced settings off, a serverDirectory of "S\" gives "S\Users.bin".
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                // Disposing the reader also closes the FileStream it wraps.
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // A file that doesn't start with the header yields no records at all.
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    // Part 0 holds the users and part 1 the connections. Each part begins with its
                    // record count, stored as a string.
                    for (int part = 0; part < 2; part++)
                    {
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            // A user record has 44 values and a connection record has 6.
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            // Records of the other part are still read, only to move the stream
                            // past them. Asking for connections with 2 users stored reads and
                            // discards 88 strings first.
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        // When users are requested, reading stops after part 0 and the connections
                        // are never read.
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
            // Records gathered before an error stay in the list, so a file cut off midway returns
            // the complete records that came before the break.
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
            // Declared outside the loop so the catch block can close a stream opened on that
            // attempt.
            FileStream fileStream = null;
            // ProcessStart runs once, but the finally below calls ProcessStop on every attempt,
            // including the one that returns.
            ProcessStart();
            int num = 0;
            while (num < 5)
            {
                try
                {
                    // tempDirectory must end with a separator, because the file name is appended
                    // directly.
                    fileStream = new FileStream(this.tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The name must be read before the password, because the two strings are
                    // stored one after the other in that order.
                    this.currentUserName = this.DeCryptString(binaryReader.ReadString());
                    this.currentUserPassword = this.DeCryptString(binaryReader.ReadString());
                    // On success the stream is closed here before returning. The finally block
                    // still runs.
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file is not retried, because it cannot appear between attempts in
                    // any way this method waits for.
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
                    // The pause gives a file held by another process time to be released. Five
                    // failed attempts wait about 2.5 seconds in total.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            // This is logged once, only after all five attempts have failed with errors other than
            // a missing file.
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
            // Passing true returns only the 44-value user records.
            foreach (string[] values in ReadUsersFile(true))
            {
                // The name is compared ignoring case, while the password must match exactly. Both
                // are compared in the stored form.
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                int i = 0;
                // i is captured by both lambdas, so each next() call, and each values[i++] below,
                // consumes the following stored value. The assignments must therefore keep the
                // file's order.
                Func<string> next = () => DeCryptString(values[i++]);
                // Each right is stored as a short and passed through ConvertToUserAccess.
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
                // Admin reads its value directly but still advances the shared counter i.
                user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
                user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
                // A non-numeric stored limit throws here, and the exception is not caught.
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
                // The counting ends exactly at 44: 5 identity values, then 4 rights and a limit
                // for customers, orders, bills and payments (20), 4 rights each for templates,
                // verifications, companies and tickets (16), and these last 3 flags.
                user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
                loggedInUser = user;
                EnsureFullRightsForAdmin();
                // The first record that matches both name and password is used, and any later
                // matches are ignored.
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
            // The value depends on the thread's UI culture, not on any stored setting.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Both Norwegian written forms, and the generic code, share the "no" texts.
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
            // TrimEnd lets a question that ends in spaces or a newline still count, so "Delete the
            // line? " gets the question title. A null message gets the message title.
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
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // Null text is treated as empty and gives "".
            foreach (char c in text ?? "")
            {
                // Only the ASCII digits are kept, so "AB-12 3" gives "123".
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
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Both ',' and '.' become the culture's decimal sign before parsing, so "12,5" and
            // "12.5" both read as 12.5 whatever the culture.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero makes halves round up in size: with roundOff, 12.5 becomes 13 and -12.5
            // becomes -13.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // "0.00" prints in the current culture, so a Swedish culture shows 13 as "13,00". The
            // currency text is used only when showCurrency is true.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Because both methods return their argument, the comparisons in GetDatabaseFromServer
            // and LoadUserSettings match the stored text as it is, and a null passes through
            // unchanged.
            return word;
        }

        /// <summary>
        /// Copies the first active FeePost row that matches searchString onto the bill newBillID as
        /// a new post numbered by GetNewPostNumber. The copy is a non-fee post with BillRemindID
        /// -1. It needs databaseConnection2 and loggedInUser set. When no row matches, nothing is
        /// written. SQL errors are passed to SqlExceptionError instead of being thrown.
        /// </summary>
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            SqlConnection connection1 = new System.Data.SqlClient.SqlConnection();
            // One connection serves both commands. It is opened before each command and closed in
            // each finally.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string orderFeeID = "";
            string templateFeeID = "";
            string price = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string newPostNumber = GetNewPostNumber();

            string billDate = "";
            try
            {
                SqlCommand sqlCommandSelect = new SqlCommand();
                sqlCommandSelect.Connection = connection;
                sqlCommandSelect.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                // searchString is appended right after the Active test, so it must begin with a
                // space and a joining word such as AND.
                sqlStatement = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;

                // String.Format replaces any {0} in searchString with the form's name. Braces that
                // aren't part of a placeholder make it throw a FormatException, which the catch
                // below does not take.
                sqlCommandSelect.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();
                SqlDataReader sqlDataReaderRowsSelect = sqlCommandSelect.ExecuteReader();

                if (sqlDataReaderRowsSelect.HasRows)
                {
                    // Only the first row is read, even when several rows match.
                    sqlDataReaderRowsSelect.Read();
                    orderFeeID = sqlDataReaderRowsSelect["OrderFeeID"].ToString();
                    templateFeeID = sqlDataReaderRowsSelect["TemplateFeeID"].ToString();
                    price = sqlDataReaderRowsSelect["Price"].ToString();
                    vatText = sqlDataReaderRowsSelect["VatText"].ToString();
                    vatPercent = sqlDataReaderRowsSelect["VatPercent"].ToString();
                    description = sqlDataReaderRowsSelect["Description"].ToString();
                    billDate = sqlDataReaderRowsSelect["BillDate"].ToString();
                }
                else
                {
                    // The finally block still closes the connection on this early return.
                    return;
                }
            }
            catch (SqlException Se)
            {
                SqlExceptionError(Se);
                // After an SQL error nothing is inserted. Other exceptions leave the method once
                // the finally block has closed the connection.
                return;
            }
            finally
            {
                connection.Close();
            }//END TRY


            // A single timestamp is taken so that DateCreated and DateModified are equal.
            DateTime timeNow = DateTime.Now;
            try
            {
                SqlCommand sqlCommandInsertValues = new SqlCommand();
                sqlCommandInsertValues.Connection = connection;
                sqlCommandInsertValues.CommandType = System.Data.CommandType.Text;

                string sqlStatement = "";

                // Active, BillRemindID, BillFee and both dates are written into the text as fixed
                // values. Everything taken from the copied row goes in as parameters.
                sqlStatement = "INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @BillID, '" + "-1" + "', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, '" + "False" + "', @BillDate, '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNow) + "', @UserCreated, @UserModified)";
                sqlCommandInsertValues.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                sqlCommandInsertValues.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                sqlCommandInsertValues.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // The price was read back as text in the current culture, so a comma decimal sign
                // is turned into a dot: "125,50" becomes "125.50". The same is done for
                // VatPercent.
                sqlCommandInsertValues.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommandInsertValues.Parameters.AddWithValue("@VatText", vatText);
                sqlCommandInsertValues.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommandInsertValues.Parameters.AddWithValue("@Description", description);
                sqlCommandInsertValues.Parameters.AddWithValue("@BillDate", billDate);
                // The ?? only covers a null UserName. loggedInUser itself must already be set.
                sqlCommandInsertValues.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommandInsertValues.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlCommandInsertValues.CommandText = String.Format(sqlStatement, this.Name);
                connection.Open();

                // The insert runs when ExecuteReader executes. Its reader is left unread, and the
                // finally block closes the connection.
                SqlDataReader sqlDataReaderRowsInsert = sqlCommandInsertValues.ExecuteReader();
            }
            catch (SqlException Me)
            {
                // The error is reported and the method ends without rethrowing.
                SqlExceptionError(Me);
            }
            finally
            {
                connection.Close();
            }//END TRY
        }

    }
}
