/*
 * Holds the merge dialog's controls and layout, its settings fields, and helpers that read those
 * settings from binary files and turn values into SQL or display text. ReadUsersFile reads the
 * server's users file; GetDatabaseFromServer and LoadUserSettings each pick one entry from it by
 * comparing stored forms made with EnCryptString. LoadCurrentUser reads the signed-in name and
 * password from a temporary file, and LoadSettings reads EEset.bin, whose layout depends on a
 * version number in its first string. The paths, file names and retry limits these readers use are
 * fields, so they must be filled before the readers are called.
 */
using System;
using System.Collections.Generic;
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
    /// The dialog that merges other open bills of the customer into the bill Form1 hands over
    /// (Module1.g_int). Its controls, constructor and common declarations and helpers are here,
    /// declared as the other forms declare them.
    /// </summary>
    public partial class BillMerge
    {
        /// <summary>
        /// Access level of one right of a user; declared as short, so None, Limited and Full take
        /// the values 0, 1 and 2 in that order.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// Kinds of SQL work, each given an explicit short value from 0 to 10, so the numbers stay
        /// the same even if members are reordered.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }

        #region Controls
        /// <summary>
        /// Container for components that need disposing; InitializeComponent creates the tooltip in
        /// it and DisposeComponents releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListView listViewBill;
        private ColumnHeader columnHeader1;
        private Label label1;
        private Label labelMerge1;
        private Label labelMerge2;
        private Label labelOldBillDate;
        private Label labelOldDueDate;
        private TextBox textBoxBillNumber;
        private TextBox textBoxBillDate;
        private TextBox textBoxDueDate;
        public Button buttonMerge;
        public Button buttonRemove;
        public Button buttonCancel;
        private ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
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
        /// <summary>
        /// Folder that LoadSettings reads EEset.bin from; the file name is appended directly, so
        /// the text must end with a path separator.
        /// </summary>
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolMessageDelete;
        private bool boolMessageHelp;
        private bool boolRebillRees;
        private bool boolTcpClient;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private bool boolUpdateFeeDescription;
        private Color colorChangedText;
        private Color colorInvalidText;
        private Color colorSavedText;
        private short connectionAttempt;
        private string cultureName;
        private CultureInfo cultureSql;
        private Currencies[] currency;
        /// <summary>
        /// Starts as "" rather than null, so string work on it before a bill is chosen does not
        /// meet null.
        /// </summary>
        private string currentBill = "";
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        private string customerFileFolder;
        private int customerFileOption;
        public string customerID;
        private DatabaseConnections databaseConnection2;
        private string databaseDirectory;
        private string emailFileName;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private string emailSmptServer;
        private string emailUsername;
        private string exeDirectory;
        private short feeBillRemind;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string fillOcrNumber;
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
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// Replaced by LoadUserSettings when a name and password match; left unchanged when none
        /// does.
        /// </summary>
        private Users2 loggedInUser;
        private MainDatabaseTables[] mainDatabaseTable;
        private short maxBillRemind;
        private short maxConnectionAttempt;
        /// <summary>
        /// Number of passes LoadSettings makes over EEset.bin; 0 or less means no pass at all.
        /// </summary>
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
        private short ocrBillNumberOrder;
        private short ocrCustomerNumberOrder;
        private short ocrOrganisationNumberOrder;
        private bool ocrUse;
        private string pdfAuthor;
        private string pdfKeywords;
        private string pdfOwnerPassword;
        private string pdfSubject;
        private string pdfTitle;
        private string pdfUserPassword;
        private PriceGroup[] priceGroup;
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
        private bool separateOrderNumber;
        private short serverAttemptsTcp;
        /// <summary>
        /// Folder of Users.bin for ReadUsersFile; the file name is appended directly, so the text
        /// must end with a path separator.
        /// </summary>
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        /// <summary>
        /// After LoadSettings only "ASC", "DESC" or "" are kept here, for files of version 6 or
        /// later.
        /// </summary>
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
        private string strUpdateFeeDescription;
        /// <summary>
        /// Folder of UI.tmp for LoadCurrentUser; the name is appended directly, so the text must
        /// end with a separator.
        /// </summary>
        private string tempDirectory;
        private string templateDirectory;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        /// <summary>
        /// Time LoadSettings sleeps between failed passes; it is cast to int and passed to
        /// Thread.Sleep, so it counts milliseconds.
        /// </summary>
        private short timeBetweenSaveLoad;
        /// <summary>
        /// When true and fileNameFileUsers is not empty, ReadUsersFile reads that file instead of
        /// Users.bin in serverDirectory.
        /// </summary>
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool boolMessageValidate;
        private bool boolOptimizePerformance;
        private Countries[] country;
        private bool customerAddCities;
        private bool customerAddCitiesCapital;
        private int customerSearchHistory;
        private bool customerSuggestCity;
        private bool customerSuggestCountry;
        private DocumentSize[] documentSize;
        private short emailMax;
        private bool emailPreventSleepMode;
        private bool emailSpecifiedPickupDirectory;
        private bool emailSsl;
        private short emailTimeOut;
        private short emailWait;
        private int encodingCodePage;
        private bool fillCustomerComboBoxes;
        private float floatPixelPerCm;
        private int intUpdateCurrentListMax;
        private short maxDropDown;
        private bool ocrBillNumber;
        private bool ocrCustomerNumber;
        private bool ocrOrganisationNumber;
        private bool pdfEncrypted40Bit;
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
        private bool saveFileOfferDocumentDate;
        private bool saveFileOfferPrintDate;
        private short saveFileResolution;
        private bool saveFileTransparent;
        private short searchMaxResults;
        /// <summary>
        /// Share of serverTimeOutTcp for each attempt, set by CalculateServerTimeOutTcpIncrement.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        private StandardDiscounts[] standardDiscount;
        private Terms[] term;
        private Titles[] title;
        private Units[] unit;
        private Vats[] vat;
        #endregion

        public BillMerge()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the controls in code: three read-only text boxes in a row for the bill number and
        /// dates, a details list view with one column and full-row selection, and Remove, Merge and
        /// Cancel buttons below it. CancelButton makes Esc act as Cancel. No label or button text
        /// is set here. Layout is suspended while controls are added and resumed after, and the
        /// tooltip is created in components so it is disposed with them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listViewBill = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.label1 = new Label();
            this.labelMerge1 = new Label();
            this.labelMerge2 = new Label();
            this.labelOldBillDate = new Label();
            this.labelOldDueDate = new Label();
            this.textBoxBillNumber = new TextBox();
            this.textBoxBillDate = new TextBox();
            this.textBoxDueDate = new TextBox();
            this.buttonMerge = new Button();
            this.buttonRemove = new Button();
            this.buttonCancel = new Button();
            this.toolTipListView = new ToolTip(this.components);
            this.SuspendLayout();
            this.labelMerge1.AutoSize = true;
            this.labelMerge1.Location = new Point(12, 9);
            this.labelMerge1.Name = "labelMerge1";
            this.labelMerge2.AutoSize = true;
            this.labelMerge2.Location = new Point(12, 27);
            this.labelMerge2.Name = "labelMerge2";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 50);
            this.label1.Name = "label1";
            this.textBoxBillNumber.Location = new Point(12, 68);
            this.textBoxBillNumber.Name = "textBoxBillNumber";
            this.textBoxBillNumber.ReadOnly = true;
            this.textBoxBillNumber.Size = new Size(110, 20);
            this.labelOldBillDate.AutoSize = true;
            this.labelOldBillDate.Location = new Point(132, 50);
            this.labelOldBillDate.Name = "labelOldBillDate";
            this.textBoxBillDate.Location = new Point(132, 68);
            this.textBoxBillDate.Name = "textBoxBillDate";
            this.textBoxBillDate.ReadOnly = true;
            this.textBoxBillDate.Size = new Size(110, 20);
            this.labelOldDueDate.AutoSize = true;
            this.labelOldDueDate.Location = new Point(252, 50);
            this.labelOldDueDate.Name = "labelOldDueDate";
            this.textBoxDueDate.Location = new Point(252, 68);
            this.textBoxDueDate.Name = "textBoxDueDate";
            this.textBoxDueDate.ReadOnly = true;
            this.textBoxDueDate.Size = new Size(110, 20);
            this.listViewBill.Columns.Add(this.columnHeader1);
            this.listViewBill.FullRowSelect = true;
            this.listViewBill.HideSelection = false;
            this.listViewBill.Location = new Point(12, 100);
            this.listViewBill.Name = "listViewBill";
            this.listViewBill.Size = new Size(456, 200);
            this.listViewBill.TabIndex = 0;
            this.listViewBill.View = View.Details;
            this.buttonRemove.Location = new Point(12, 312);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new Size(75, 23);
            this.buttonRemove.TabIndex = 1;
            this.buttonRemove.Click += new EventHandler(this.buttonRemove_Click);
            this.buttonMerge.Location = new Point(312, 312);
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.Size = new Size(75, 23);
            this.buttonMerge.TabIndex = 2;
            this.buttonMerge.Click += new EventHandler(this.buttonMerge_Click);
            this.buttonCancel.Location = new Point(393, 312);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(480, 347);
            this.Controls.Add(this.labelMerge1);
            this.Controls.Add(this.labelMerge2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.textBoxBillNumber);
            this.Controls.Add(this.labelOldBillDate);
            this.Controls.Add(this.textBoxBillDate);
            this.Controls.Add(this.labelOldDueDate);
            this.Controls.Add(this.textBoxDueDate);
            this.Controls.Add(this.listViewBill);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonMerge);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BillMerge";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.BillMerge_Load);
            this.Activated += new EventHandler(this.BillMerge_Activated);
            this.FormClosing += new FormClosingEventHandler(this.BillMerge_FormClosing);
            this.SizeChanged += new EventHandler(this.BillMerge_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns a new, unopened connection for the given settings, built as DatabaseEdit's
        /// PopulateData builds it; SQL authentication adds the user and password.
        /// </summary>
        private SqlConnection ConnectToDatabase(DatabaseConnections databaseConnection)
        {
            // Booleans concatenate as "True" or "False", which SqlClient accepts for Integrated
            // Security and User Instance; with IntegratedSecurity true and ConnectTimeOut 30 the
            // text holds ";Integrated Security=True;Connect Timeout=30".
            string connectionString = "Data Source=" + databaseConnection.DataSource + ";AttachDbFilename=" + databaseConnection.FileName + ";Integrated Security=" + databaseConnection.IntegratedSecurity +
                ";Connect Timeout=" + databaseConnection.ConnectTimeOut + ";User Instance=" + databaseConnection.UserInstance + "";
            // User ID and Password are appended only when WindowsAuthentication is false; their
            // text goes in as it stands.
            if (databaseConnection.WindowsAuthentication == false)
            {
                connectionString += ";User ID=" + databaseConnection.Username + ";Password=" + databaseConnection.Password;
            }
            // The connection is returned unopened; opening and disposing it is left to the caller.
            return new SqlConnection(connectionString);
        }

        private void DisposeComponents()
        {
            // Disposing the container also disposes the tooltip that InitializeComponent created
            // in it.
            if (components != null)
            {
                components.Dispose();
            }
        }

        /// <summary>
        /// A date and time as the SQL text of this form writes it: yyyy-MM-dd HH:mm:ss.
        /// </summary>
        private string ConvertToSqlDateTime(DateTime dateTime)
        {
            // Invariant culture keeps the '-' and ':' separators and the Gregorian calendar
            // whatever the user's culture; HH is the 24-hour clock, so half past two in the
            // afternoon writes as 14:30:00.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A date as the SQL text of this form writes it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            // The time of day is dropped; invariant culture keeps the digits and the '-'
            // separators whatever the user's culture.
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
            // Integer division: a time-out of 10 over 3 attempts gives 3, and the remainder 1 is
            // dropped. Zero or a negative attempt count would divide by zero or give a negative
            // share, so those counts get the whole time-out instead.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// A boolean in the stored form of EnCryptString ("True" or "False").
        /// </summary>
        private string EnCryptBool(bool value)
        {
            // bool.ToString gives "True" or "False", which DeCryptBool reads back.
            return EnCryptString(value.ToString());
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // A stored "TRUE" or "true" also reads as true; "1", "" or null read as false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // ReadUsersFile(false) returns only the connections, six values each; it still reads
            // past the users to reach them.
            foreach (string[] values in ReadUsersFile(false))
            {
                // The name is compared in its stored form and case-sensitively, unlike the user
                // name in LoadUserSettings; the first match wins.
                if (values[0] == EnCryptString(connectionName))
                {
                    // A new object replaces any earlier one, so Username, Password and
                    // WindowsAuthentication, which are not read here, are not carried over from
                    // it.
                    databaseConnection2 = new DatabaseConnections();
                    databaseConnection2.Name = DeCryptString(values[0]);
                    databaseConnection2.FileName = DeCryptString(values[1]);
                    databaseConnection2.DataSource = DeCryptString(values[2]);
                    databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
                    databaseConnection2.UserInstance = DeCryptBool(values[4]);
                    // A time-out that is not a whole number in the short range throws from
                    // Convert.ToInt16, and nothing here catches it.
                    databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
                    return true;
                }
            }
            // Also reached when the file gives no connections at all.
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
            // The file named in the advanced file settings is used only when those settings are on
            // and the name is not empty; otherwise it is Users.bin in serverDirectory.
            string fileName = useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
            try
            {
                // The using block closes the reader and its stream on every exit, including the
                // early returns.
                using (BinaryReader reader = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    // A file that does not start with the marker "Users" gives an empty list.
                    if (reader.ReadString() != "Users")
                    {
                        return list;
                    }
                    // Part 0 holds the users and part 1 the connections; each part is a count
                    // written as text, followed by that many fixed-length entries.
                    for (int part = 0; part < 2; part++)
                    {
                        // A count of 0 or less reads no entries; a count that is not a number
                        // throws and ends the reading.
                        int count = Convert.ToInt32(reader.ReadString());
                        for (int i = 0; i < count; i++)
                        {
                            // 44 values per user and 6 per connection; entries of the kind not
                            // asked for are still read, so that the reader reaches the next part.
                            string[] values = new string[part == 0 ? 44 : 6];
                            for (int j = 0; j < values.Length; j++)
                            {
                                values[j] = reader.ReadString();
                            }
                            // Keeps users from part 0 when users is true, and connections from
                            // part 1 when it is false.
                            if (users == (part == 0))
                            {
                                list.Add(values);
                            }
                        }
                        // A request for users stops after part 0; for connections the loop goes on
                        // to part 1.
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
            // Any read error also ends up here, with the entries added before it, so a file cut
            // short gives a partial list rather than none.
            return list;
        }

        /// <summary>
        /// Reads the current session's user name and password from UI.tmp in tempDirectory, two
        /// strings in stored form, into currentUserName and currentUserPassword. A missing file
        /// returns false at once. Any other error closes the stream, waits and tries again, for up
        /// to five passes, and after that an error log entry is written. The MarshalAs attribute
        /// only fixes the bool's marshalled size at one byte.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentUser()
        {
            FileStream fileStream = null;
            // ProcessStart is called once before the loop, while ProcessStop runs in the finally
            // of each pass, on the returns as well.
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
                    // The stream is closed before returning, so the file is not held open after a
                    // successful read.
                    fileStream.Close();
                    return true;
                }
                catch (FileNotFoundException)
                {
                    // A missing file ends the method at once with false: no retry and no error log
                    // entry.
                    return false;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // The stream may be null, when the open failed on the first pass, or
                        // already closed; the empty catch absorbs either case.
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    // Half a second after each failed pass, so five failed passes wait 2.5 seconds
                    // in all.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            // Reached only after five failed passes; the time is taken once and passed to
            // SaveErrorLogEntry.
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
            // Each entry is one user's 44 values in stored form; the first entry that matches both
            // name and password is used.
            foreach (string[] values in ReadUsersFile(true))
            {
                // The name matches in any case, the password only exactly, both in stored form.
                if (!string.Equals(values[0], EnCryptString(userName), StringComparison.OrdinalIgnoreCase) || values[2] != EnCryptString(password))
                {
                    continue;
                }
                // i is captured by the lambdas below, so every call of next or access takes the
                // next value; the reads must stay in the file's order. Index 0 is UserName, 1
                // FullName, 2 Password, 3 PasswordCriteria, 4 Admin, and the rights follow, up to
                // 43 Backup: 44 values in all.
                int i = 0;
                Func<string> next = () => DeCryptString(values[i++]);
                // Each right is stored as a number, which ConvertToUserAccess turns into a
                // UserAccess.
                Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
                Users2 user = new Users2();
                user.UserName = next(); user.FullName = next(); user.Password = next();
                // Admin is a bool, so it is read with values[i++] instead of next; this still
                // moves the shared index, here from 4 to 5.
                user.PasswordCriteria = Convert.ToInt16(next()); user.Admin = DeCryptBool(values[i++]);
                user.CustomerRead = access(); user.CustomerSaveNew = access(); user.CustomerSaveChanges = access(); user.CustomerDelete = access();
                // CustomerMaxSearchResults is at index 9, after the four customer rights at 5 to
                // 8; a value that is not a number throws.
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
                // Print, Settings and Backup are the last three values, at indexes 41 to 43;
                // Verification, Company and Ticket have no max-results value between their rights.
                user.Print = DeCryptBool(values[i++]); user.Settings = DeCryptBool(values[i++]); user.Backup = DeCryptBool(values[i++]);
                loggedInUser = user;
                EnsureFullRightsForAdmin();
                return true;
            }
            // No match leaves loggedInUser unchanged.
            return false;
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter code of the UI culture counts, so every region of a language,
            // for example en-US and en-GB, gets the same texts.
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // Both Norwegian written forms and the general code share the "no" texts.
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
            // Trailing spaces and line breaks are ignored, so "Delete the bill? " counts as a
            // question; a '?' earlier in the text does not. Null gets the message title.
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
            // Only ASCII 0 to 9 are kept, so "12-34 5" gives "12345", other Unicode digits are
            // dropped, and null gives "".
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
            // The user's decimal sign, for example ',' in Swedish or '.' in English; both ',' and
            // '.' in the input are turned into it before parsing.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Because both signs become the decimal sign, text that also has a thousands sign,
            // such as "1,000.50", ends up with two decimal signs and reads as 0, as null or empty
            // text does.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // AwayFromZero rounds halves away from zero: "2.5" with roundOff gives 3 and "-2.5"
            // gives -3, where the default banker's rounding would give 2 and -2.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // Always two decimals in the current culture, even after rounding to whole units, so 3
            // is written as "3.00" or "3,00" by culture.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text goes after one space; a null or empty currency leaves only the
                // trailing space.
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string word)
        {
            // Returns its input unchanged, so a stored value equals its plain text and each
            // comparison against EnCryptString is a plain string comparison.
            return word;
        }

        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string word)
        {
            // Returns its input unchanged; null stays null.
            return word;
        }

        /// <summary>
        /// Reads EEset.bin from binDirectory into the settings fields, making up to maxLoadAttempts
        /// passes. Every value is stored as a string and parsed as needed, and the groups present
        /// depend on the version in the first string. Returns true after a full read and false when
        /// the file is missing or every pass failed; with maxLoadAttempts 0 or less no pass runs
        /// and the result is false. The IP address lookup before the loop is outside any try, so an
        /// exception there leaves the method.
        /// </summary>
        private bool LoadSettings()
        {
            // Hämta aktuell IP-adress...
            localIpAddress = GetInformationIpAddress();

            // Information lagras i EEset.bin i variablerna priceGroup, documentSize, term, unit, currency,
            // vat, country, title, float pixelPerCm, boolMessageValidate, boolMessageDelete, boolMessageHelp, 
            // maxSearch samt i strängen versionOnSettingsFile.

            // (*** Version 0.00 - 1.13)              versionOnSettingsFile = Version 0 eller 1.
            // (*** Version 1.14 - 1.19)              versionOnSettingsFile = "EE Settings File 1.14" eller "1 ..." eller ... "EE Settings File 1.19" eller "1 ...".
            // (*** Version from 1.20 -> versions)    versionOnSettingsFile = "Settings2" eller ... "Settings19" eller "Settings20".


            // Variabler för arbetsprocess.
            BinaryReader s;
            System.IO.FileStream sF;
            short nSettingsVersion = 0;
            int i;
            int j;
            int k;
            int l;
            int m;
            int n;
            int o;
            int p;
            int q;
            int r;
            int u;
            int v;
            int w;
            int x;
            int y;
            int z;
            int aa;
            int ab;
            int ac;
            int ad;
            int ba;
            int bb;
            string strValue;
            DocumentSize objDocumentSize;
            short sustm;
            short sgw;
            // The form's caption is kept here and written back before each return except the
            // missing-file one.
            string cb = this.Text;

            // Starta loopen beroende på antal försök.
            ProcessStart();
            // sF stays null if the first open fails; the close in the catch then throws, and its
            // empty catch absorbs that.
            sF = null;
            // ProcessStart runs once before the loop and ProcessStop in the finally of every pass.
            for (sustm = 0; sustm < maxLoadAttempts; sustm++)
            {
                try
                {
                    try
                    {
                        // Skapa en filström.
                        sF = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                        // Laddar upp informationen i binärfilen.
                        s = new System.IO.BinaryReader(sF);

                        // Fix för att stödja nedåt-kompatbilitet.

                        // Läs första strängen.
                        strValue = s.ReadString();

                        // The version is the digits after the eighth character: a nine-character
                        // string gives one digit and a ten-character one two, so "Settings7" gives
                        // 7 and "Settings19" gives 19. Any other length gives 0, which runs every
                        // "up to 14" branch; a non-digit there throws and counts as a failed pass.
                        nSettingsVersion = 0;
                        if (strValue.Length == 9)
                            nSettingsVersion = Convert.ToInt16(strValue.Substring(8, 1));
                        else if (strValue.Length == 10)
                            nSettingsVersion = Convert.ToInt16(strValue.Substring(8, 2));

                        // Läs fem strängar.
                        if(nSettingsVersion <= 14)
                        {
                            // Först måste objekten förstöras.
                            try
                            {
                                priceGroup = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            // Five price group names, present only in files up to version 14;
                            // later files leave priceGroup as it was.
                            priceGroup = new PriceGroup[5];
                            for (i = 0; i <= priceGroup.Length - 1; i++)
                                priceGroup[i] = new PriceGroup();

                            for (i = 0; i < priceGroup.Length; i++)
                                priceGroup[i].Name = s.ReadString();
                        }

                        // Nuvarande version
                        // Läs storlek, pixelPerCm, documentSize(j).X, documentSize(j).Y och documentSize(j).Name.
                        j = Convert.ToInt16(s.ReadString());
                        // The text is parsed in invariant culture after ',' becomes '.', so "37,8"
                        // and "37.8" both give 37.8.
                        floatPixelPerCm = Convert.ToSingle(s.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                        try
                        {
                            documentSize = null;
                        }
                        catch (Exception ex)
                        {
                        }
                        // The count read above sizes the array; a negative count throws and ends
                        // the pass.
                        documentSize = new DocumentSize[j];
                        for(sgw = 0; sgw < documentSize.Length; sgw++)
                            documentSize[sgw] = new DocumentSize();

                        for (k = 0; k < j; k++)
                        {
                            // Parsed as float and widened to double, so the stored value carries
                            // float precision.
                            double dbl_X = Convert.ToSingle(s.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture); ;
                            documentSize[k].X = dbl_X;
                            double dbl_Y = Convert.ToSingle(s.ReadString().Replace(',', '.'), CultureInfo.InvariantCulture);
                            documentSize[k].Y = dbl_Y;
                            documentSize[k].Name = s.ReadString();
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.X > 99)
                                objDocumentSize.X = 99;
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.X < 1)
                                objDocumentSize.X = 1;
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.Y > 99)
                                objDocumentSize.Y = 99;
                            objDocumentSize = documentSize[k];
                            if (objDocumentSize.Y < 1)
                                objDocumentSize.Y = 1;
                        }

                        // Fortsätter läsa
                        if(nSettingsVersion <= 14)
                        {
                            // Terms (name and days) and units are only in files up to version 14;
                            // the inner check repeats the outer one, so both are read together or
                            // not at all.
                            l = Convert.ToInt16(s.ReadString());
                            try
                            {
                                term = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            term = new Terms[l];
                            for(x = 0; x < term.Length; x++)
                                term[x] = new Terms();
                            for (m = 0; m < l; m++)
                            {
                                term[m].Name = s.ReadString();
                                term[m].Days = Convert.ToInt16(s.ReadString());
                            }

                            if(nSettingsVersion <= 14)
                            {
                                n = Convert.ToInt16(s.ReadString());
                                try
                                {
                                    unit = null;
                                }
                                catch (Exception ex)
                                {
                                }
                                unit = new Units[n];
                                for (y = 0; y < unit.Length; y++)
                                    unit[y] = new Units();

                                for (o = 0; o < n; o++)
                                {
                                    unit[o].Name = s.ReadString();
                                    unit[o].Abbreviation = s.ReadString();
                                }
                            }
                        }

                        // Currencies are only in files up to version 13, so a version 14 file
                        // skips them and currency keeps its earlier value.
                        if (nSettingsVersion <= 13)
                        {
                            p = Convert.ToInt16(s.ReadString());
                            try
                            {
                                currency = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            currency = new Currencies[p];
                            for(z = 0; z < currency.Length; z++)
                                currency[z] = new Currencies();
                            for (q = 0; q < p; q++)
                            {
                                currency[q].International = s.ReadString();
                                currency[q].Name = s.ReadString();
                                currency[q].Abbreviation = s.ReadString();
                                currency[q].Suffix = Convert.ToBoolean(s.ReadString());
                                currency[q].Decimals = Convert.ToInt16(s.ReadString());
                                currency[q].Round = Convert.ToDouble(s.ReadString());
                                currency[q].Divider = Convert.ToBoolean(s.ReadString());
                                currency[q].StringDivider = s.ReadString();
                                currency[q].UseInternational = Convert.ToBoolean(s.ReadString());
                                currency[q].UseAbbreviation = Convert.ToBoolean(s.ReadString());
                                currency[q].Ignore = Convert.ToDouble(s.ReadString());
                                currency[q].Redebit = Convert.ToDouble(s.ReadString());


                                // RoundUp and RoundDown come from version 10 and Default from
                                // version 11, so only versions 10 to 13 read them here: a currency
                                // takes 15 strings in a version 12 file and 12 in a version 9
                                // file.
                                if (nSettingsVersion >= 10)
                                {
                                    currency[q].RoundUp = Convert.ToBoolean(s.ReadString());
                                    currency[q].RoundDown = Convert.ToBoolean(s.ReadString());
                                }

                                if (nSettingsVersion >= 11)
                                    currency[q].Default = Convert.ToBoolean(s.ReadString());
                            }
                        }

                        if (nSettingsVersion <= 14)
                        { 
                            r = Convert.ToInt16(s.ReadString());
                            try
                            {
                                vat = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            // The VAT percentage is parsed with Convert.ToSingle in the current
                            // culture, unlike the document sizes, so its decimal sign must match
                            // the user's culture.
                            vat = new Vats[r];
                            for (aa = 0; aa < vat.Length; aa++)
                                vat[aa] = new Vats();
                            for (u = 0; u < r; u++)
                            {
                                vat[u].Name = s.ReadString();
                                vat[u].Percentage = Convert.ToSingle(s.ReadString());
                            }

                            if (nSettingsVersion <= 14)
                            {
                                // Countries (name and currency) and titles are also only in files
                                // up to version 14, read in that order after the VAT rates.
                                v = Convert.ToInt16(s.ReadString());
                                try
                                {
                                    country = null;
                                }
                                catch (Exception ex)
                                {
                                }
                                country = new Countries[v];
                                for (ab = 0; ab < country.Length; ab++)
                                    country[ab] = new Countries();
                                for (w = 0; w < v; w++)
                                {
                                    country[w].Name = s.ReadString();
                                    country[w].Currency = s.ReadString();
                                }

                                if (nSettingsVersion <= 14)
                                {
                                    ad = Convert.ToInt16(s.ReadString());
                                    try
                                    {
                                        title = null;
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                    title = new Titles[ad];
                                    // ad is reused as the loop counter; afterwards it equals
                                    // title.Length, which the next loop uses as its bound, so
                                    // exactly the number of titles counted is read.
                                    for(ad = 0; ad < title.Length; ad++)
                                        title[ad] = new Titles();
                                    for (ac = 0; ac < ad; ac++)
                                        title[ac].Name = s.ReadString();
                                }
                            }
                        }
                        // Fortsätter läsa...
                        boolMessageValidate = Convert.ToBoolean(s.ReadString());
                        // With boolMessageValidate above, these flags and searchMaxResults are
                        // read in every version.
                        boolMessageDelete = Convert.ToBoolean(s.ReadString());
                        boolMessageHelp = Convert.ToBoolean(s.ReadString());
                        searchMaxResults = Convert.ToInt16(s.ReadString());

                        if (nSettingsVersion <= 14)
                        {
                            // Number series, OCR options, remind options and standard discounts
                            // are only in files up to version 14. The series go through
                            // Convert.ToInt32 even where the field is long, so a value outside
                            // Int32 range throws.
                            minimumOrderNumber = Convert.ToInt32(s.ReadString());
                            separateOrderNumber = Convert.ToBoolean(s.ReadString());
                            increamentOrderNumber = Convert.ToInt32(s.ReadString());
                            minimumTicketNumber = Convert.ToInt32(s.ReadString());
                            increamentTicketNumber = Convert.ToInt32(s.ReadString());
                            minimumAgreementNumber = Convert.ToInt32(s.ReadString());
                            increamentAgreementNumber = Convert.ToInt32(s.ReadString());
                            minimumCustomerNumber = Convert.ToInt32(s.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(s.ReadString());
                            generateCustomerNumber = Convert.ToBoolean(s.ReadString());
                            minimumBillNumber = Convert.ToInt32(s.ReadString());
                            increamentBillNumber = Convert.ToInt32(s.ReadString());
                            minimumCreditBillNumber = Convert.ToInt32(s.ReadString());
                            increamentCreditBillNumber = Convert.ToInt32(s.ReadString());
                            minimumFeeNumber = Convert.ToInt32(s.ReadString());
                            increamentFeeNumber = Convert.ToInt32(s.ReadString());
                            ocrUse = Convert.ToBoolean(s.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(s.ReadString());
                            ocrBillNumber = Convert.ToBoolean(s.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(s.ReadString());
                            ocrCustomerNumberOrder = Convert.ToInt16(s.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(s.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(s.ReadString());
                            maximumOcrNumber = Convert.ToInt16(s.ReadString());
                            minimumOcrNumber = Convert.ToInt16(s.ReadString());
                            fillOcrNumber = s.ReadString();
                            maxBillRemind = Convert.ToInt16(s.ReadString());
                            feeBillRemind = Convert.ToInt16(s.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(s.ReadString());
                            boolRebillRees = Convert.ToBoolean(s.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(s.ReadString());
                            strUpdateFeeDescription = s.ReadString();

                            // A count, then one percentage per standard discount, each parsed in
                            // the current culture.
                            short nStandardDiscounts = Convert.ToInt16(s.ReadString());
                            try
                            {
                                standardDiscount = null;
                            }
                            catch (Exception ex)
                            {
                            }
                            standardDiscount = new StandardDiscounts[nStandardDiscounts];
                            for (ba = 0; ba < standardDiscount.Length; ba++)
                                standardDiscount[ba] = new StandardDiscounts();
                            for(bb = 0; bb < nStandardDiscounts; bb++)
                                standardDiscount[bb].Percent = Convert.ToSingle(s.ReadString());
                        }
                        // The save-file settings up to the bill paths are read in every version;
                        // the groups below follow by version.
                        saveFileAuto = Convert.ToBoolean(s.ReadString());
                        saveFileResolution = Convert.ToInt16(s.ReadString());
                        saveFileBit = Convert.ToInt16(s.ReadString());
                        saveFileFormat = s.ReadString();
                        saveFileTransparent = Convert.ToBoolean(s.ReadString());
                        saveFileNameBill = s.ReadString();
                        saveFileNameBillRemind = s.ReadString();
                        saveFileNameCreditBill = s.ReadString();
                        saveFilePathBill = s.ReadString();
                        saveFilePathBillRemind = s.ReadString();
                        saveFilePathCreditBill = s.ReadString();
                        // Each group below appears only from the version given, so a version 3
                        // file reads the document names and the date flags but not the offer
                        // settings of version 13.
                        if (nSettingsVersion >= 2)
                        {
                            saveFileNameDocumentCustomer = s.ReadString();
                            saveFileNameDocumentAgreement = s.ReadString();
                            saveFileNameDocumentCancel = s.ReadString();
                            saveFilePathDocumentCustomer = s.ReadString();
                            saveFilePathDocumentAgreement = s.ReadString();
                            saveFilePathDocumentCancel = s.ReadString();
                        }
                        if (nSettingsVersion >= 3)
                        {
                            saveFileBillPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileBillDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(s.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(s.ReadString());
                        }
                        if(nSettingsVersion >= 13)
                        {
                            saveFileNameOffer = s.ReadString();
                            saveFilePathOffer = s.ReadString();
                            saveFileOfferPrintDate = Convert.ToBoolean(s.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(s.ReadString());
                        }
                        boolOptimizePerformance = Convert.ToBoolean(s.ReadString());
                        boolAdvancedSearchAuto = Convert.ToBoolean(s.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(s.ReadString());
                        boolUnmarkNewAuto = Convert.ToBoolean(s.ReadString());
                        boolUnmarkNewDays = Convert.ToBoolean(s.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(s.ReadString());
                        if (nSettingsVersion >= 4)
                            boolIncludeAllSubstrings = Convert.ToBoolean(s.ReadString());
                        maxDropDown = Convert.ToInt16(s.ReadString());
                        fillCustomerComboBoxes = Convert.ToBoolean(s.ReadString());
                        customerSearchHistory = Convert.ToInt16(s.ReadString());
                        if(nSettingsVersion >= 3)
                        {
                            boolInsertDocumentAgreement = Convert.ToBoolean(s.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(s.ReadString());
                            boolInsertDocumentCancel = Convert.ToBoolean(s.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(s.ReadString());
                        }
                        if(nSettingsVersion >= 4)
                        {
                            pdfTitle = s.ReadString();
                            pdfAuthor = s.ReadString();
                            pdfSubject = s.ReadString();
                            pdfKeywords = s.ReadString();

                            pdfSecurityBill = Convert.ToBoolean(s.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(s.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(s.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(s.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(s.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(s.ReadString());

                            pdfUserPassword = s.ReadString();
                            pdfOwnerPassword = s.ReadString();

                            pdfEncrypted40Bit = Convert.ToBoolean(s.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(s.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(s.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(s.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(s.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(s.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(s.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(s.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(s.ReadString());
                        }
                        if(nSettingsVersion >= 6)
                        {
                            strValue = s.ReadString();
                            sqlOrderResults = strValue;                         // SQL must be "ASC", "DESC" or "".
                            // sqlOrderResults equals strValue here, so any text but "ASC", "DESC"
                            // or "" becomes "".
                            if (strValue != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                                sqlOrderResults = "";
                        }
                        if (nSettingsVersion >= 7)
                        {
                            emailSmptServer = s.ReadString();
                            emailPort = s.ReadString();
                            emailTimeOut = Convert.ToInt16(s.ReadString());
                            emailPickupDirectoryLocation = s.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(s.ReadString());
                            emailFileName = s.ReadString();
                        }
                        if (nSettingsVersion >= 9)
                        {
                            emailWait = Convert.ToInt16(s.ReadString());
                            emailMax = Convert.ToInt16(s.ReadString());
                        }
                        if(nSettingsVersion >= 16)
                        {
                            emailPreventSleepMode = Convert.ToBoolean(s.ReadString());
                        }
                        if (nSettingsVersion >= 17)
                        {
                            // The e-mail user name and password come from version 17 and are
                            // passed through DeCryptString, which leaves them as they are.
                            emailUsername = DeCryptString(s.ReadString());
                            emailPassword = DeCryptString(s.ReadString());
                            emailSsl = Convert.ToBoolean(s.ReadString());
                        }
                        // Read after the version 16 and 17 fields: the reads follow the file's
                        // order, not the order of the version numbers.
                        if (nSettingsVersion >= 8)
                        {
                            cultureName = s.ReadString();
                            encodingCodePage = Convert.ToInt32(s.ReadString());
                        }
                        if (nSettingsVersion >= 12)
                        {
                            intUpdateCurrentListMax = Convert.ToInt32(s.ReadString());
                        }
                        if(nSettingsVersion >= 18)
                        {
                            saveFileNameTextDocument = s.ReadString();
                            saveFilePathTextDocument = s.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(s.ReadString());
                        }
                        if (nSettingsVersion >= 19)
                        {
                            customerSuggestCity = Convert.ToBoolean(s.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(s.ReadString());
                            customerAddCities = Convert.ToBoolean(s.ReadString());
                        }
                        else
                        {
                            // Files before version 19 get city suggestion on and both city-adding
                            // options off.
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }
                        if (nSettingsVersion >= 20)
                        {
                            customerSuggestCountry = Convert.ToBoolean(s.ReadString());
                        }
                        else
                        {
                            // Files before version 20 get country suggestion on.
                            customerSuggestCountry = true;
                        }
                        // Values outside 1 to 9999 become 1; a field not read for this version
                        // keeps its earlier value, so a short's default 0 also becomes 1.
                        var verifyEmailTimeOut = emailTimeOut;
                        if (verifyEmailTimeOut < 1 || verifyEmailTimeOut > 9999) emailTimeOut = 1;
                        var verifyEmailWait = emailWait;
                        if (verifyEmailWait < 1 || verifyEmailWait > 9999) emailWait = 1;
                        var verifyMaxMail = emailMax;
                        if (verifyMaxMail < 1 || verifyMaxMail > 9999) emailMax = 1;

                        // Closed before the success return so the file is not held open; the
                        // caption is then put back.
                        sF.Close();
                        this.Text = cb;
                        return true;
                    }
                    catch (System.Exception exLoad)
                    {
                        try
                        {
                            sF.Close();
                        }
                        catch (Exception exCloseSf)
                        {
                        }
                        // A missing file returns false at once, without putting the caption back.
                        // Any other error waits timeBetweenSaveLoad milliseconds and the next pass
                        // starts again from the first string; fields set during the failed pass
                        // keep those values.
                        if (exLoad is System.IO.FileNotFoundException)
                        {
                            return false;
                        }
                        else
                        {
                            System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                        }
                    }
                }
                finally
                {
                    // Runs on every pass, including the returns inside the try.
                    ProcessStop();
                }
            }
            // Every pass failed, so the caption is put back and false returned.
            this.Text = cb;
            return false;
        }

    }
}
