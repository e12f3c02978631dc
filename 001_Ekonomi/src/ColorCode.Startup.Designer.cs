using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using System.Data.SqlClient;
using System.Globalization;
using System.Management;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of ColorCode use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class ColorCode : Form
    {
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished;
        /// <summary>
        /// Access level for each per-area right in Users2. The short values are set explicitly, so
        /// reordering the members does not change any stored number.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
    
        private DatabaseConnections databaseConnection2;
        private string strStandard_Message;
        private string strStandard_ErrorMessage;
        private string strStandard_TextDocument;
        private MainDatabaseTables[] mainDatabaseTable;
        private bool formOpen;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolMessageDelete;
        private string strStandard_All;
        private short maxSaveAttempts;
        private string formDirectory;
        private short timeBetweenSaveLoad;
        private short maxLoadAttempts;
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
        public string noteFileFolder;
        public string customerFileFolder;
        public string saveFileNameTextDocument;
        public string saveFilePathTextDocument;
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
        private string strStandard_Yes;
        private string strStandard_No;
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
        private string thisProgramName;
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
        private string thisProgramVersion;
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
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string tempDirectory;
        private string serverDirectory;
        private string binDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private bool boolTcpClient;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private ToolTip toolTipListView;
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        private CultureInfo cultureSql;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        private int increamentCreditBillNumber;
        private long minimumCreditBillNumber;
        public readonly Random randNum;
        public Currencies[] currency;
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
        public int noteFileOption;
        public int customerFileOption;
        private bool boolUnmarkNewAuto;
        private bool boolUnmarkNewDays;
        private short intUnmarkNewDays;
        private DocumentSize[] documentSize;
        private Terms[] term;
        private Units[] unit;
        private Vats[] vat;
        private Countries[] country;
        private Titles[] title;
        private bool boolMessageValidate;
        private bool boolMessageHelp;
        private short searchMaxResults;
        private bool ocrCustomerNumber;
        private bool ocrBillNumber;
        private bool ocrOrganisationNumber;
        private StandardDiscounts[] standardDiscount;
        private bool saveFileAuto;
        private short saveFileResolution;
        private short saveFileBit;
        private string saveFileFormat;
        private bool saveFileTransparent;
        private bool saveFileBillPrintDate;
        private bool saveFileBillRemindPrintDate;
        private bool saveFileCreditBillPrintDate;
        private bool saveFileDocumentCustomerPrintDate;
        private bool saveFileDocumentAgreementPrintDate;
        private bool saveFileDocumentCancelPrintDate;
        private bool saveFileBillDocumentDate;
        private bool saveFileBillRemindDocumentDate;
        private bool saveFileCreditBillDocumentDate;
        private bool saveFileDocumentCustomerDocumentDate;
        private bool saveFileDocumentAgreementDocumentDate;
        private bool saveFileDocumentCancelDocumentDate;
        private bool saveFileOfferPrintDate;
        private bool saveFileOfferDocumentDate;
        private bool boolOptimizePerformance;
        private bool boolAdvancedSearchAuto;
        private bool boolAdvancedSearchOpen;
        private bool boolIncludeAllSubstrings;
        private short maxDropDown;
        private bool fillCustomerComboBoxes;
        public int customerSearchHistory;
        private bool boolInsertDocumentAgreement;
        private bool boolInsertDocumentAgreementAsk;
        private bool boolInsertDocumentCancel;
        private bool boolInsertDocumentCancelAsk;
        private bool pdfSecurityBill;
        private bool pdfSecurityBillRemind;
        private bool pdfSecurityCreditBill;
        private bool pdfSecurityDocumentAgreement;
        private bool pdfSecurityDocumentCustomer;
        private bool pdfSecurityDocumentCancel;
        private bool pdfEncrypted40Bit;
        private bool pdfPermitAccessibilityExtractContent;
        private bool pdfPermitAnnotations;
        private bool pdfPermitAssembleDocument;
        private bool pdfPermitExtractContent;
        private bool pdfPermitFormsFill;
        private bool pdfPermitFullQualityPrint;
        private bool pdfPermitModifyDocument;
        private bool pdfPermitPrint;
        private short emailTimeOut;
        private bool emailSpecifiedPickupDirectory;
        private short emailWait;
        private short emailMax;
        private bool emailPreventSleepMode;
        private bool emailSsl;
        public int encodingCodePage;
        public int intUpdateCurrentListMax;
        public bool saveFileDateTextDocument;
        public bool customerSuggestCity;
        public bool customerAddCitiesCapital;
        public bool customerAddCities;
        public bool customerSuggestCountry;
        private float floatPixelPerCm;
        /// <summary>
        /// The members come in single/multi pairs that line up with the Log* flags in Users2
        /// (LogSelect/LogMultiSelect and so on). The two export and print kinds come last, matching
        /// LogExport and LogPrint.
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
        /// <summary>
        /// A date and time as the SQL text and parameters of this form give it: yyyy-MM-dd HH:mm:ss.
        /// Callers hand it a DateTime, boxed or not.
        /// </summary>
        private string ConvertToSqlDateTime(ValueType dateTime)
        {
            return ((DateTime)dateTime).ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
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
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentServer()
        {
            // With license type 11 the file is never read. Fixed values are used instead, and
            // currentServer and the TCP address, port and attempts keep whatever they held before.
            if (this.licenseType == 11)
            {
                this.boolLocalServer = true;
                this.serverTimeOut = 20;
                this.userDefinedServerKey = "SERVER_KEY_PLACEHOLDER";
                this.boolTcpClient = false;
                return true;
            }
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.serverDirectory + "SI.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The fields are read in the same order SaveCurrentServer writes them: local
                    // flag, server name, time-out, key, TCP flag, address, port, TCP time-out, TCP
                    // attempts. Any change to one side must be made to the other, or every later
                    // field is read from the wrong entry.
                    this.boolLocalServer = this.DeCryptBool(binaryReader.ReadString());
                    // This check can only be reached when license type 11 is not set, because that
                    // case has already returned above.
                    if (this.licenseType == 11)
                    {
                        this.boolLocalServer = true;
                    }
                    this.currentServer = this.DeCryptString(binaryReader.ReadString());
                    // Convert.ToInt16 throws on text that is empty, not numeric or outside the
                    // short range. That lands in the general catch, so a damaged file is retried
                    // five times and then reported as not loaded.
                    this.serverTimeOut = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.userDefinedServerKey = this.DeCryptString(binaryReader.ReadString());
                    this.boolTcpClient = this.DeCryptBool(binaryReader.ReadString());
                    this.currentTcpIPAdress = this.DeCryptString(binaryReader.ReadString());
                    this.currentTcpPort = Convert.ToInt32(this.DeCryptString(binaryReader.ReadString()));
                    this.serverTimeOutTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    this.serverAttemptsTcp = Convert.ToInt16(this.DeCryptString(binaryReader.ReadString()));
                    fileStream.Close();
                    // The increment is only recalculated after every TCP setting has been read.
                    // Calling it earlier would use the values left over from before the load.
                    this.CalculateServerTimeOutTcpIncrement();
                    return true;
                }
                catch (FileNotFoundException fileNotFoundException)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(fileNotFoundException.Message), "");
                    return false;
                }
                catch (Exception ex)
                {
                    DateTime now = DateTime.Now;
                    SaveErrorLogEntry(now, string.Concat(ex.Message), "");
                    try
                    {
                        fileStream.Close();
                    }
                    catch
                    {
                    }
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime dateTime = DateTime.Now;
            SaveErrorLogEntry(dateTime, "The server information could not be loaded", "");
            return false;
        }
        /// <summary>
        /// This is the reading side of SaveCurrentConnection. It holds a single encrypted string,
        /// and a missing file returns false without logging.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadCurrentConnection()
        {
            ProcessStart();
            FileStream fileStream = null;
            int num = 0;
            while (num < 5)
            {
                try
                {
                    fileStream = new FileStream(this.tempDirectory + "CI.tmp", FileMode.Open, FileAccess.Read);
                    this.currentConnectionName = this.DeCryptString(new BinaryReader(fileStream).ReadString());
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
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The connection could not be loaded", "");
            return false;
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
                    Thread.Sleep(500);
                }
                finally
                {
                    ProcessStop();
                }
                num++;
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, "The user could not be loaded", "");
            return false;
        }
        /// <summary>
        /// Makes the connection of that name in the server's users file this form's
        /// databaseConnection2; false when the file holds no such connection.
        /// </summary>
        private bool GetDatabaseFromServer(string connectionName)
        {
            string[] values = UsersFile.FindConnection(GetUsersFileName(), EnCryptString(connectionName));
            if (values == null)
            {
                return false;
            }
            databaseConnection2 = new DatabaseConnections();
            databaseConnection2.Name = DeCryptString(values[0]);
            databaseConnection2.FileName = DeCryptString(values[1]);
            databaseConnection2.DataSource = DeCryptString(values[2]);
            databaseConnection2.IntegratedSecurity = DeCryptBool(values[3]);
            databaseConnection2.UserInstance = DeCryptBool(values[4]);
            databaseConnection2.ConnectTimeOut = Convert.ToInt16(DeCryptString(values[5]));
            return true;
        }
        private void NoConnectionToServerMessage()
        {
            string str;
            if (this.selectedLanguage == "en")
            {
                str = "Unable to connect to the server.";
            }
            else if (this.selectedLanguage == "no")
            {
                str = "Kan ikke koble til serveren.";
            }
            else if (this.selectedLanguage == "de")
            {
                str = "Kan ikke oprette forbindelse til serveren.";
            }
            else if (this.selectedLanguage != "fi")
            {
                str = "Det g\u00e5r inte att ansluta till servern.";
            }
            else
            {
                str = "Yhteyden muodostaminen palvelimeen ei onnistu.";
            }
            MessageBox.Show(str, GetMessageTitle(str), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Logs the user in: loggedInUser gets the rights stored for that name and password in the
        /// server's users file (in the order UserSettings writes them), and an administrator gets
        /// full rights. False when no user has that name and password.
        /// </summary>
        private bool LoadUserSettings(string userName, string password)
        {
            string[] values = UsersFile.FindUser(GetUsersFileName(), EnCryptString(userName), EnCryptString(password));
            if (values == null)
            {
                return false;
            }
            int i = 0;
            Func<string> next = () => DeCryptString(values[i++]);
            Func<UserAccess> access = () => ConvertToUserAccess(Convert.ToInt16(next()));
            Users2 user = new Users2();
            user.UserName = next(); user.FullName = next(); user.Password = next();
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
            EnsureFullRightsForAdmin();
            return true;
        }
        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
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
        /// Releases the designer-held components. Calling Dispose on a null container would throw,
        /// hence the null check.
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                default: return "";
            }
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
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                value = 0;
            }
            value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }
        /// <summary>
        /// The digits of the text, in order; every other character is dropped.
        /// </summary>
        private string OnlyKeepNumbersInString(string text)
        {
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
        /// A date as the SQL text of this form gives it: yyyy-MM-dd.
        /// </summary>
        private string ConvertToSqlDate(DateTime date)
        {
            return date.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
        }
        /// <summary>
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
        }
    
        public short licenseType;
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Reverses EnCryptBool; anything but "True" (any case) reads as false.
        /// </summary>
        private bool DeCryptBool(string text)
        {
            return string.Equals(DeCryptString(text), "True", StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// Spreads the TCP time-out over the attempts: each new attempt waits this much longer.
        /// </summary>
        private void CalculateServerTimeOutTcpIncrement()
        {
            serverTimeOutTcpIncrement = serverAttemptsTcp > 0 ? serverTimeOutTcp / serverAttemptsTcp : serverTimeOutTcp;
        }
        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
    
        private int serverTimeOutTcpIncrement;
    
        private TextBox textBoxName;
        private TextBox textBoxComment;
        public ComboBox comboBoxCompany;
        private ListView listViewColorCode;
        private ToolTip toolTip;
        private string currentColorCode;
        private short currentColumnColorCode;
        private bool currentSortAscendingColorCode;

        public ColorCode()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A colour code's name, comment and company, its fore and back colour shown on an
        /// example, the buttons to save, change, delete and clear it, and the list of codes, where
        /// ColorCodeResizeForm places them (its base size 447 by 387): the list on the left, the
        /// buttons on the right, the fields and colours between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.labelComment = new Label();
            this.labelCompany = new Label();
            this.textBoxName = new TextBox();
            this.textBoxComment = new TextBox();
            this.comboBoxCompany = new ComboBox();
            this.groupBoxColor = new GroupBox();
            this.buttonForeColor = new Button();
            this.buttonBackColor = new Button();
            this.textBoxExample = new TextBox();
            this.colorDialog = new ColorDialog();
            this.buttonSaveNew = new Button();
            this.buttonSaveChanges = new Button();
            this.buttonDelete = new Button();
            this.buttonClear = new Button();
            this.buttonClose = new Button();
            this.listViewColorCode = new ListView();
            this.columnHeaderName = new ColumnHeader();
            this.toolTip = new ToolTip();
            this.SuspendLayout();
            Label[] labels = { labelName, labelComment, labelCompany };
            Control[] fields = { textBoxName, textBoxComment, comboBoxCompany };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Location = new Point(168, new[] { 137, 274, 164 }[i]);
                labels[i].Size = new Size(82, 20);
                fields[i].Location = new Point(253, new[] { 134, 271, 160 }[i]);
                fields[i].Size = new Size(166, i == 1 ? 36 : 20);
                this.Controls.Add(labels[i]);
                this.Controls.Add(fields[i]);
            }
            this.labelName.Name = "labelName";
            this.labelComment.Name = "labelComment";
            this.labelCompany.Name = "labelCompany";
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.TextChanged += new EventHandler(this.textBoxName_TextChanged);
            this.textBoxComment.Name = "textBoxComment";
            this.textBoxComment.Multiline = true;
            this.textBoxComment.TextChanged += new EventHandler(this.textBoxComment_TextChanged);
            this.comboBoxCompany.Name = "comboBoxCompany";
            this.comboBoxCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCompany.SelectionChangeCommitted += new EventHandler(this.comboBoxCompany_SelectionChangeCommitted);
            this.groupBoxColor.Location = new Point(171, 187);
            this.groupBoxColor.Size = new Size(248, 78);
            this.groupBoxColor.Name = "groupBoxColor";
            this.buttonForeColor.Location = new Point(156, 19);
            this.buttonForeColor.Size = new Size(86, 23);
            this.buttonForeColor.Name = "buttonForeColor";
            this.buttonForeColor.Click += new EventHandler(this.buttonForeColor_Click);
            this.buttonBackColor.Location = new Point(156, 48);
            this.buttonBackColor.Size = new Size(86, 23);
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonBackColor.Click += new EventHandler(this.buttonBackColor_Click);
            this.textBoxExample.Location = new Point(6, 34);
            this.textBoxExample.Size = new Size(144, 20);
            this.textBoxExample.ReadOnly = true;
            this.textBoxExample.Name = "textBoxExample";
            this.groupBoxColor.Controls.Add(this.buttonForeColor);
            this.groupBoxColor.Controls.Add(this.buttonBackColor);
            this.groupBoxColor.Controls.Add(this.textBoxExample);
            Button[] buttons = { buttonSaveNew, buttonSaveChanges, buttonDelete, buttonClear, buttonClose };
            string[] names = { "buttonSaveNew", "buttonSaveChanges", "buttonDelete", "buttonClear", "buttonClose" };
            EventHandler[] clicks = { buttonSaveNew_Click, buttonSaveChanges_Click, buttonDelete_Click, buttonClear_Click, buttonClose_Click };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Location = new Point(333, i < 4 ? 12 + i * 29 : 314);
                buttons[i].Size = new Size(86, 23);
                buttons[i].Name = names[i];
                buttons[i].Click += clicks[i];
                this.Controls.Add(buttons[i]);
            }
            this.buttonSaveNew.EnabledChanged += new EventHandler(this.buttonSaveNew_EnabledChanged);
            this.buttonSaveChanges.EnabledChanged += new EventHandler(this.buttonSaveChanges_EnabledChanged);
            this.buttonDelete.EnabledChanged += new EventHandler(this.buttonDelete_EnabledChanged);
            this.columnHeaderName.Width = 140;
            this.listViewColorCode.Columns.Add(this.columnHeaderName);
            this.listViewColorCode.Location = new Point(12, 12);
            this.listViewColorCode.Size = new Size(150, 295);
            this.listViewColorCode.View = View.Details;
            this.listViewColorCode.FullRowSelect = true;
            this.listViewColorCode.HideSelection = false;
            this.listViewColorCode.MultiSelect = false;
            this.listViewColorCode.Name = "listViewColorCode";
            this.listViewColorCode.ItemActivate += new EventHandler(this.listViewColorCode_ItemActivate);
            this.listViewColorCode.ColumnClick += new ColumnClickEventHandler(this.listViewColorCode_ColumnClick);
            this.Controls.Add(this.groupBoxColor);
            this.Controls.Add(this.listViewColorCode);
            this.ClientSize = new Size(431, 348);
            this.Name = "ColorCode";
            this.Load += new EventHandler(this.ColorCode_Load);
            this.Activated += new EventHandler(this.ColorCode_Activated);
            this.FormClosing += new FormClosingEventHandler(this.ColorCode_FormClosing);
            this.SizeChanged += new EventHandler(this.ColorCode_SizeChanged);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the control's changed text as its tool tip, so a long value can be read whole.
        /// </summary>
        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            toolTip.SetToolTip(control, control.Text);
        }
    }
}
