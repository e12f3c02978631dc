/*
 * Declares the controls and settings fields of a Windows Forms window for creating text documents,
 * along with the helpers it uses to load session and server details and to format values. Three
 * loaders read small binary files under tempDirectory and serverDirectory, trying up to five times
 * each, and fill the current user, connection and server fields. LoadCurrentServer also derives
 * the TCP time-out step. GetUsersFileName chooses the users file that GetDatabaseFromServer and
 * LoadUserSettings search, and those two fill databaseConnection2 and loggedInUser from the values
 * found. Every path is built by appending a file name to a directory field, so those fields must
 * already be set, ending in a separator, before any loader or lookup runs.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TextDocumentCreate
    {
        #region Controls

        // Controls that the form's pieces and Form1 use.
        public Button buttonOK;
        private Button buttonCancel;
        public TextBox textBoxTextDocumentName;
        public TextBox textBoxTextDocumentPath;
        private Button buttonTextDocumentPath;
        public CheckBox checkBoxOpenDocument;
        public CheckBox checkBoxSkipUnmodified;
        public CheckBox checkBoxTextDocumentDate;
        public ComboBox comboBoxTextDocument;
        public RadioButton radioButtonDistinct;
        public RadioButton radioButtonNotDistinct;
        private GroupBox groupBoxFile;
        private Label labelTextDocument;
        private Label labelTextDocumentName;
        private Label labelTextDocumentPath;
        /// <summary>
        /// Created in InitializeComponent but not added to the form's Controls, because it is a
        /// component rather than a control.
        /// </summary>
        private FolderBrowserDialog folderBrowserDialog;

        #endregion

        #region Declare common parameters

        // Fields that the form's pieces and Form1 use; types and initial values as the other forms
        // declare them.
        public double autoScaleExtraX;
        /// <summary>
        /// ResizeFormOnce adds this and autoScaleExtraY to the form's current width and height.
        /// Convert.ToInt32 rounds half to even, so 20.5 adds 20 and 21.5 adds 22.
        /// </summary>
        public double autoScaleExtraY;
        /// <summary>
        /// The value 11 makes LoadCurrentServer use fixed local-server settings and skip SI.bin
        /// entirely.
        /// </summary>
        public short licenseType;
        public bool oneCustomerExpected;
        public string strCustomerSelectionString = "";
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
        public bool boolLoadFinished;
        /// <summary>
        /// The first value read from SI.bin, or forced to true for licence type 11.
        /// </summary>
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
        /// Filled from CI.tmp by LoadCurrentConnection.
        /// </summary>
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        /// <summary>
        /// This and currentUserPassword come from the two strings in UI.tmp, which LoadCurrentUser
        /// reads.
        /// </summary>
        private string currentUserName;
        private string currentUserPassword;
        private bool customerAddCities;
        private bool customerAddCitiesCapital;
        private string customerFileFolder;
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
        private short feeBillRemind;
        private string fileNameFileSettings;
        /// <summary>
        /// Used as the users file only when useAdvancedFileSettings is true and this value is
        /// neither null nor empty; otherwise GetUsersFileName falls back to Users.bin in
        /// serverDirectory.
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
        public string mainDirectory;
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
        /// <summary>
        /// NoConnectionToServerMessage compares this against the exact codes "en", "no", "de" and
        /// "fi". GetSelectedLanguage produces values in that form, with "sw" for every other
        /// culture.
        /// </summary>
        private string selectedLanguage;
        private bool separateOrderNumber;
        /// <summary>
        /// The prefix for Users.bin and SI.bin. No separator is added between them, so this value
        /// must end with one.
        /// </summary>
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
        /// <summary>
        /// The message-box title for text that does not end in '?', as chosen by GetMessageTitle.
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
        /// <summary>
        /// The message-box title GetMessageTitle picks for text ending in '?'.
        /// </summary>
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
        /// The prefix for UI.tmp and CI.tmp. Like serverDirectory, it is joined by plain
        /// concatenation.
        /// </summary>
        private string tempDirectory;
        private string templateDirectory;
        private Terms[] term;
        private string thisProgramName;
        private string thisProgramVersion;
        private DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        private Titles[] title;
        public ToolTip toolTipListView;
        private Units[] unit;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private Vats[] vat;
        private string webDirectory;

        /// <summary>
        /// Read from SI.bin, or fixed at 20 for licence type 11.
        /// </summary>
        private short serverTimeOut;
        /// <summary>
        /// This and serverAttemptsTcp come from SI.bin and feed CalculateServerTimeOutTcpIncrement.
        /// </summary>
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        /// <summary>
        /// Derived from serverTimeOutTcp and serverAttemptsTcp. It is recomputed only when
        /// LoadCurrentServer actually reads SI.bin, so the licence-11 shortcut leaves it at its
        /// previous value.
        /// </summary>
        private int serverTimeOutTcpIncrement;
        /// <summary>
        /// GetDatabaseFromServer replaces this with a new object each time the users file holds the
        /// requested connection.
        /// </summary>
        private DatabaseConnections databaseConnection2;
        /// <summary>
        /// LoadUserSettings replaces this only after every value for the user has been read.
        /// </summary>
        private Users2 loggedInUser;
        private MainDatabaseTables[] mainDatabaseTable;

        #endregion

        /// <summary>
        /// The tables of the database, by their index in mainDatabaseTable (the order in which the
        /// other forms fill it).
        /// </summary>
        private enum MainDatabaseTableEnum
        {
            /// <summary>
            /// Every member carries an explicit number from 0 to 48 without gaps. All 49 are valid
            /// indexes only if mainDatabaseTable has at least 49 entries in this order.
            /// </summary>
            AgreementPost = 0,
            Bill = 1,
            BillRemind = 2,
            Campaign = 3,
            Company = 4,
            CreditAgreementPost = 5,
            CreditBill = 6,
            CreditFeePost = 7,
            CreditServicePost = 8,
            Customer = 9,
            CustomerGroup = 10,
            CustomerGroupPost = 11,
            CustomerTransaction = 12,
            DocumentAgreement = 13,
            DocumentAgreementPost = 14,
            DocumentCancel = 15,
            DocumentCancelPost = 16,
            DocumentCustomer = 17,
            FeePost = 18,
            FileLink = 19,
            Log = 20,
            Note = 21,
            OCRfile = 22,
            OCRProfile = 23,
            OCRProfileCompany = 24,
            OCRProfileCurrency = 25,
            OrderAgreement = 26,
            OrderFee = 27,
            OrderService = 28,
            OurReference = 29,
            Payment = 30,
            SearchOrderAgreement = 31,
            SearchOrderAgreementResult = 32,
            ServicePost = 33,
            SqlTransactionLog = 34,
            Supplier = 35,
            TableNote = 36,
            TemplateAgreement = 37,
            TemplateFee = 38,
            TemplateService = 39,
            Ticket = 40,
            Vat = 41,
            Verification = 42,
            VerificationAccount = 43,
            VerificationPost = 44,
            VerificationTemplate = 45,
            VerificationTemplatePost = 46,
            YourReference = 47,
            /// <summary>
            /// Offer breaks the alphabetical order because it holds the last number. A new table
            /// needs the next free number, since renumbering an existing member would point it at a
            /// different array slot.
            /// </summary>
            Offer = 48
        }

        /// <summary>
        /// Creates the form and its controls.
        /// </summary>
        public TextDocumentCreate()
        {
            // This must run first: it creates every control field and wires the Load, Activated
            // and FormClosing handlers, so code that touched a control before this call would find
            // null.
            InitializeComponent();
        }

        /// <summary>
        /// The title of a message box for the given text: a question (text ending in '?') gets the
        /// request title, any other text the message title.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing spaces are trimmed before the check, so "Delete the bill? " still gets the
            // question title. A null message falls through to the plain message title.
            if (message != null && message.TrimEnd().EndsWith("?"))
            {
                return strStandard_QuestionMessage;
            }
            return strStandard_Message;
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
            return word;
        }

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string word)
        {
            // Examples: "TRUE" and "true" give true, while "1", "yes" and null give false.
            return string.Equals(DeCryptString(word), "True", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// A price as text with two decimals in the current culture, read with either ',' or '.'
        /// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
        /// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
        /// </summary>
        private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
        {
            // Both ',' and '.' are mapped to the culture's decimal separator before parsing, so
            // "7.125" and "7,125" read as the same number in any culture. Text holding both signs,
            // such as "1.234,50", ends up with two separators, fails to parse and becomes 0.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // A null price is treated as empty text, which fails to parse and gives 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            // Rounding uses AwayFromZero. With two decimals, 7.125 becomes 7.13; with roundOff,
            // 12.5 becomes 13 and -12.5 becomes -13.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // Formatting uses the current culture and always keeps two decimals, so a whole-unit
            // result of 13 shows as "13.00" or "13,00".
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                // The currency text follows after one space, for example "13,00 SEK".
                text += " " + currency;
            }
            return text;
        }

        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
            // For example, "556677-8899" gives "5566778899". Only the ASCII digits 0 to 9 are
            // kept, and null gives a result with no characters.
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
        /// Shows a connection-failure notice in the language held in selectedLanguage. Any code
        /// other than the four listed, including "sw" and null, gets the last text. None of the
        /// texts ends in '?', so the title is always the plain message title.
        /// </summary>
        private void NoConnectionToServerMessage()
        {
            string message;
            if (selectedLanguage == "en")
            {
                message = "Unable to connect to the server.";
            }
            else if (selectedLanguage == "no")
            {
                message = "Kan ikke koble til serveren.";
            }
            else if (selectedLanguage == "de")
            {
                message = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (selectedLanguage == "fi")
            {
                message = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            else
            {
                message = "Det går inte att ansluta till servern.";
            }
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            // Example: with advanced settings off and serverDirectory "D:\Srv\", the result is
            // "D:\Srv\Users.bin". With advanced settings on but an empty fileNameFileUsers, it
            // falls back to the same default.
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }

        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            // The name is passed in its stored form so it can be compared with what the file
            // holds. A null result means no match and leaves databaseConnection2 unchanged.
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            // The new object is assigned before the fields are parsed. If values[5] is not a
            // number within short range, Convert.ToInt16 throws after databaseConnection2 has
            // already been replaced by a partly filled object.
            databaseConnection2 = new DatabaseConnections();
            // values holds Name, FileName, DataSource, IntegratedSecurity, UserInstance and
            // ConnectTimeOut at indexes 0 to 5. A shorter array throws IndexOutOfRangeException.
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }

        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            // The user name and password are both put into their stored form before the lookup. A
            // null result means no user matched both.
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            // The next and access closures share i, so each call consumes the following value. The
            // reads below must stay in exactly this order, which takes 44 values in total.
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            // Each right is stored as a number, parsed to short, and turned into a UserAccess by
            // ConvertToUserAccess.
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
            // Admin is read with values[i++] directly instead of next(). It advances the same
            // counter, so the position still moves by one.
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
            // This is reached only when all 44 values have parsed. A failure in any Convert call
            // throws before this line, so the previous loggedInUser is kept.
            loggedInUser = user;
            EnsureFullRightsForAdmin();
            return true;
        }

        /// <summary>
        /// Reads the user name and password from UI.tmp under tempDirectory into currentUserName
        /// and currentUserPassword. A missing file returns false at once without logging. Any other
        /// failure waits 500 ms and retries, up to five attempts, after which an error entry is
        /// logged and false is returned.
        /// </summary>
        private Boolean LoadCurrentUser()
        {
            // ProcessStart runs once, but ProcessStop runs in the finally of every attempt,
            // including the successful one. Three failures followed by a success call ProcessStop
            // four times.
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "UI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentUserName = DeCryptString(br.ReadString());
                        // If this second read fails, currentUserName has already been overwritten
                        // while currentUserPassword keeps its old value.
                        this.currentUserPassword = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // Any failure here is swallowed, including the case where fileStream was
                        // never assigned because the FileStream constructor threw.
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // The pause also follows the fifth failure, so a complete failure takes about
                    // 2.5 seconds before the log entry is written.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The user could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Loads server details from SI.bin under serverDirectory, using the same five-attempt
        /// retry as LoadCurrentUser. Unlike that method, it logs each failure's exception message,
        /// including a missing file, before deciding whether to retry.
        /// </summary>
        private Boolean LoadCurrentServer()
        {
            // Licence type 11 returns fixed local settings without reading SI.bin and without
            // calling ProcessStart or ProcessStop. It also leaves currentServer, the TCP address
            // and port, and the time-out increment untouched.
            if (licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }

            ProcessStart();

            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.boolLocalServer = DeCryptBool(br.ReadString());

                        // MUST ensure that only the correct serial number can use the local server
                        if (licenseType == 11)
                        {
                            this.boolLocalServer = true;
                        }

                        // The file must hold nine strings in this order: local flag, server,
                        // time-out, key, TCP flag, TCP address, TCP port, TCP time-out and TCP
                        // attempts.
                        this.currentServer = DeCryptString(br.ReadString());
                        // Numbers are stored as text and parsed here. A non-numeric or
                        // out-of-range value throws FormatException or OverflowException, which is
                        // logged and retried like any other failed attempt.
                        this.serverTimeOut = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.userDefinedServerKey = DeCryptString(br.ReadString());
                        
                        this.boolTcpClient = DeCryptBool(br.ReadString());
                        this.currentTcpIPAdress = DeCryptString(br.ReadString());
                        this.currentTcpPort = Convert.ToInt32(DeCryptString(br.ReadString()));
                        this.serverTimeOutTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        this.serverAttemptsTcp = Convert.ToInt16(DeCryptString(br.ReadString()));
                        fileStream.Close();
                    }
                    // This runs only after all nine values are read, so the increment always
                    // matches the TCP time-out and attempt count just loaded.
                    CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (Exception ex)
                {
                    System.DateTime ErrorDateAndTime = System.DateTime.Now;
                    SaveErrorLogEntry(ErrorDateAndTime, ex.Message, "");

                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    // As in LoadCurrentUser, the pause also follows the last attempt before the
                    // final log entry.
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The server information could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Reads the connection name from CI.tmp under tempDirectory into currentConnectionName. It
        /// follows the same missing-file and five-attempt rules as LoadCurrentUser.
        /// </summary>
        private Boolean LoadCurrentConnection()
        {
            //Sets the mouse cursor to whait mode
            ProcessStart();
            int i = 0;
            int j = 5;
            while (i < j)
            {
                FileStream fileStream = null;
                try
                {
                    using (fileStream = new FileStream(tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read))
                    {
                        BinaryReader br = new BinaryReader(fileStream);
                        this.currentConnectionName = DeCryptString(br.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                i += 1;
            }
            System.DateTime DateAndTime = System.DateTime.Now;
            SaveErrorLogEntry(DateAndTime, "The connection could not be loaded", "");
            return false;
        }

        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            // Integer division drops the remainder, so a time-out of 30 over 4 attempts gives 7.
            // Zero or negative attempts give the whole time-out, which also avoids dividing by
            // zero.
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }

        /// <summary>
        /// Storlekar och annat för fönstret
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Grows the form by the extra scaling amounts and then pins it there: maximum size,
            // size and minimum size all get the same value, so the user cannot resize it. Example:
            // 800 by 600 with extras of 20 and 10 gives 820 by 610.
            Size OriginalSize = form.Size;
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            // Each setter has its own try, so a rejected value does not stop the remaining setters
            // from running.
            try
            {
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            try
            {
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The code of the interface language, taken from the user's UI culture: "en", "no"
        /// (Norwegian Bokmål and Nynorsk too), "de" or "fi"; any other culture gives "sw", which
        /// the text branches show as Swedish.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Examples: sv-SE gives "sv", which is not listed and becomes "sw"; nb-NO gives "nb"
            // and becomes "no"; en-US gives "en".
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
        /// Creates the controls that the form's code and the main window use, one under the other,
        /// and joins each to the handlers the form holds for it.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.textBoxTextDocumentName = new TextBox();
            this.textBoxTextDocumentPath = new TextBox();
            this.buttonTextDocumentPath = new Button();
            this.checkBoxOpenDocument = new CheckBox();
            this.checkBoxSkipUnmodified = new CheckBox();
            this.checkBoxTextDocumentDate = new CheckBox();
            this.comboBoxTextDocument = new ComboBox();
            this.radioButtonDistinct = new RadioButton();
            this.radioButtonNotDistinct = new RadioButton();
            this.groupBoxFile = new GroupBox();
            this.labelTextDocument = new Label();
            this.labelTextDocumentName = new Label();
            this.labelTextDocumentPath = new Label();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.SuspendLayout();
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Location = new System.Drawing.Point(12, 12);
            this.buttonOK.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonOK);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Location = new System.Drawing.Point(12, 41);
            this.buttonCancel.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonCancel);
            this.textBoxTextDocumentName.Name = "textBoxTextDocumentName";
            this.textBoxTextDocumentName.Location = new System.Drawing.Point(12, 70);
            this.textBoxTextDocumentName.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.textBoxTextDocumentName);
            this.textBoxTextDocumentPath.Name = "textBoxTextDocumentPath";
            this.textBoxTextDocumentPath.Location = new System.Drawing.Point(12, 99);
            this.textBoxTextDocumentPath.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.textBoxTextDocumentPath);
            this.buttonTextDocumentPath.Name = "buttonTextDocumentPath";
            this.buttonTextDocumentPath.Location = new System.Drawing.Point(12, 128);
            this.buttonTextDocumentPath.Size = new System.Drawing.Size(100, 23);
            this.Controls.Add(this.buttonTextDocumentPath);
            this.checkBoxOpenDocument.Name = "checkBoxOpenDocument";
            this.checkBoxOpenDocument.Location = new System.Drawing.Point(12, 157);
            this.checkBoxOpenDocument.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxOpenDocument);
            this.checkBoxSkipUnmodified.Name = "checkBoxSkipUnmodified";
            this.checkBoxSkipUnmodified.Location = new System.Drawing.Point(12, 186);
            this.checkBoxSkipUnmodified.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxSkipUnmodified);
            this.checkBoxTextDocumentDate.Name = "checkBoxTextDocumentDate";
            this.checkBoxTextDocumentDate.Location = new System.Drawing.Point(12, 215);
            this.checkBoxTextDocumentDate.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.checkBoxTextDocumentDate);
            this.comboBoxTextDocument.Name = "comboBoxTextDocument";
            this.comboBoxTextDocument.Location = new System.Drawing.Point(12, 244);
            this.comboBoxTextDocument.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.comboBoxTextDocument);
            this.radioButtonDistinct.Name = "radioButtonDistinct";
            this.radioButtonDistinct.Location = new System.Drawing.Point(12, 273);
            this.radioButtonDistinct.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.radioButtonDistinct);
            this.radioButtonNotDistinct.Name = "radioButtonNotDistinct";
            this.radioButtonNotDistinct.Location = new System.Drawing.Point(12, 302);
            this.radioButtonNotDistinct.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.radioButtonNotDistinct);
            this.groupBoxFile.Name = "groupBoxFile";
            this.groupBoxFile.Location = new System.Drawing.Point(12, 331);
            this.groupBoxFile.Size = new System.Drawing.Size(400, 23);
            this.Controls.Add(this.groupBoxFile);
            this.labelTextDocument.Name = "labelTextDocument";
            this.labelTextDocument.Location = new System.Drawing.Point(12, 360);
            this.labelTextDocument.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelTextDocument);
            this.labelTextDocumentName.Name = "labelTextDocumentName";
            this.labelTextDocumentName.Location = new System.Drawing.Point(12, 389);
            this.labelTextDocumentName.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelTextDocumentName);
            this.labelTextDocumentPath.Name = "labelTextDocumentPath";
            this.labelTextDocumentPath.Location = new System.Drawing.Point(12, 418);
            this.labelTextDocumentPath.Size = new System.Drawing.Size(200, 23);
            this.Controls.Add(this.labelTextDocumentPath);
            this.Activated += this.TextDocumentCreate_Activated;
            this.FormClosing += this.TextDocumentCreate_FormClosing;
            this.Load += this.TextDocumentCreate_Load;
            this.buttonCancel.Click += this.buttonCancel_Click;
            this.buttonTextDocumentPath.Click += this.buttonTextDocumentPath_Click;
            this.comboBoxTextDocument.SelectedIndexChanged += this.comboBoxTextDocument_SelectedIndexChanged;
            this.textBoxTextDocumentName.Leave += this.textBoxTextDocumentName_Leave;
            this.textBoxTextDocumentPath.Leave += this.textBoxTextDocumentPath_Leave;
            this.ClientSize = new System.Drawing.Size(424, 453);
            this.Name = "TextDocumentCreate";
            this.Text = "TextDocumentCreate";
            this.ResumeLayout(false);
        }
    }
}
