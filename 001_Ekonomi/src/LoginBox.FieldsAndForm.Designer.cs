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
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// Members that the other pieces of LoginBox use: fields and nested classes as the other forms
    /// declare them, and the helpers the pieces call.
    /// </summary>
    public partial class LoginBox : Form
    {
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        public bool boolLoadFinished;
        public short licenseType;
        public string mainDirectory;
        public short showToolTipListView;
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
    
        public string selectedLanguage;
        private string strStandard_Message;
        private short maxSaveAttempts;
        private string binDirectory;
        private short timeBetweenSaveLoad;
        public Color colorChangedText;
        private System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
        private Users2 loggedInUser;
        private bool formOpen;
        private string localIpAddress;
        private string strStandard_PrimaryConnection;
        private string formDirectory;
        public string strDecimal;
        private bool useAdvancedFileSettings;
        private string fileNameFileSettings;
        private bool ocrUse;
        private short ocrCustomerNumberOrder;
        private short ocrBillNumberOrder;
        private short ocrOrganisationNumberOrder;
        private short minimumOcrNumber;
        private string fillOcrNumber;
        private short maximumOcrNumber;
        private int currentTcpPort;
        private ToolTip toolTipListView;
        private string strHistorySqlQuery;
        public short connectionAttempt;
        public short maxConnectionAttempt;
        private string fileNameFileUsers;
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
        private string thisProgramName;
        private string strStandard_DocumentCancel;
        private string strStandard_DocumentsCancel;
        private string strStandard_Offer;
        private string strStandard_Offers;
        private string strStandard_Template;
        private string strStandard_TemplateService;
        private string strStandard_TemplateAgreement;
        private string thisProgramVersion;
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
        private DateTime thisProgramVersionDate;
        private bool releaseVersion;
        private string serverKey;
        private string serverPipe;
        private string userDefinedServerKey;
        private string tempDirectory;
        private string serverDirectory;
        private string resourcesDirectory;
        private string exeDirectory;
        private MainDatabaseTables[] mainDatabaseTable;
        private string databaseDirectory;
        private string backupDirectory;
        private string templateDirectory;
        private string webDirectory;
        private short maxLoadAttempts;
        public Color colorSavedText;
        public Color colorInvalidText;
        private bool boolLocalServer;
        private string currentServer;
        private string currentConnectionName;
        private string currentUserName;
        private string currentUserPassword;
        private bool boolTcpClient;
        private string currentTcpIPAdress;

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
        /// Reverses EnCryptString.
        /// </summary>
        private string DeCryptString(string text)
        {
            return text;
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
        /// Storlekar och annat för fönstret
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Sizes the form once to its current designer size plus the extra scale margins. For
            // example, a 595 by 518 form with extra values of 10.4 and 20.6 becomes 605 by 539,
            // because Convert.ToInt32 rounds to the nearest integer (with ties going to the even
            // number).
            Size OriginalSize = form.Size;
            // The extra margins are doubles that are added to the size, not multiplied, so a zero
            // margin leaves the size unchanged and a negative margin shrinks the form.
            var screenSize = new Point(Convert.ToInt32(autoScaleExtraX) + OriginalSize.Width, Convert.ToInt32(autoScaleExtraY) + OriginalSize.Height);
            var windowSize = new Size(screenSize);
            // The maximum is set before the size, so the later assignment of Size is not clamped
            // by an older, smaller maximum.
            try
            {
                // Each step has its own try block, so a rejected value for one limit does not stop
                // the later steps. A failure is swallowed without notice, and the form keeps its
                // earlier value for that property.
                form.MaximumSize = windowSize;
            }
            catch (Exception)
            {
            }
            // Size is set between the maximum and the minimum, so it already matches both limits
            // when they are fixed to the same value.
            try
            {
                form.Size = windowSize;
            }
            catch (Exception)
            {
            }
            // The minimum is set last, so the new size already fits under the maximum. With the
            // minimum equal to the maximum, the user cannot resize the window.
            try
            {
                form.MinimumSize = windowSize;
            }
            catch (Exception)
            {
            }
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
        /// The form a value is stored in in the settings files: as UserSettings' XEnCryptString, the text itself.
        /// </summary>
        private string EnCryptString(string text)
        {
            return text;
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
    
        private short serverTimeOut;
        private short serverTimeOutTcp;
        private short serverAttemptsTcp;

        /// <summary>
        /// The server's users file: fileNameFileUsers with advanced file settings, otherwise
        /// Users.bin in the server directory.
        /// </summary>
        private string GetUsersFileName()
        {
            return useAdvancedFileSettings && !string.IsNullOrEmpty(fileNameFileUsers) ? fileNameFileUsers : serverDirectory + "Users.bin";
        }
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
    
        private int serverTimeOutTcpIncrement;
    
        public bool loginOK;
        private string loadedDatabaseName;
        public TextBox textBoxUserName;
        public TextBox textBoxPassword;
        public ComboBox comboBoxDatabase;
        public Button buttonOK;
        private Button buttonCancel;
        private Label labelUserName;
        private Label labelPassword;
        private Label labelDatabase;

        public LoginBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// User name, password and the connection to log in to, with OK and Cancel; OK stays
        /// disabled until a user name and a connection are given.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelUserName = new Label();
            this.labelPassword = new Label();
            this.labelDatabase = new Label();
            this.textBoxUserName = new TextBox();
            this.textBoxPassword = new TextBox();
            this.comboBoxDatabase = new ComboBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelUserName.Location = new Point(12, 15);
            this.labelUserName.Size = new Size(100, 20);
            this.labelUserName.Name = "labelUserName";
            this.textBoxUserName.Location = new Point(118, 12);
            this.textBoxUserName.Size = new Size(200, 20);
            this.textBoxUserName.Name = "textBoxUserName";
            this.textBoxUserName.TextChanged += new EventHandler(this.textBoxUserName_TextChanged);
            this.textBoxUserName.KeyDown += new KeyEventHandler(this.textBoxUserName_KeyDown);
            this.labelPassword.Location = new Point(12, 43);
            this.labelPassword.Size = new Size(100, 20);
            this.labelPassword.Name = "labelPassword";
            this.textBoxPassword.Location = new Point(118, 40);
            this.textBoxPassword.Size = new Size(200, 20);
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.KeyDown += new KeyEventHandler(this.textBoxPassword_KeyDown);
            this.labelDatabase.Location = new Point(12, 71);
            this.labelDatabase.Size = new Size(100, 20);
            this.labelDatabase.Name = "labelDatabase";
            this.comboBoxDatabase.Location = new Point(118, 68);
            this.comboBoxDatabase.Size = new Size(200, 21);
            this.comboBoxDatabase.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDatabase.Name = "comboBoxDatabase";
            this.comboBoxDatabase.SelectedIndexChanged += new EventHandler(this.textBoxUserName_TextChanged);
            this.buttonOK.Location = new Point(162, 100);
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.Location = new Point(243, 100);
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.ClientSize = new Size(330, 135);
            this.Controls.Add(this.labelUserName);
            this.Controls.Add(this.textBoxUserName);
            this.Controls.Add(this.labelPassword);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.labelDatabase);
            this.Controls.Add(this.comboBoxDatabase);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginBox";
            this.Load += new EventHandler(this.Login_Load);
            this.Activated += new EventHandler(this.Login_Activated);
            this.FormClosing += new FormClosingEventHandler(this.Login_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The names of the database connections in the server's users file, after its users
        /// (UsersFile's layout); null when the file can't be read.
        /// </summary>
        private string[] GetDatabasesFromServer()
        {
            try
            {
                using (BinaryReader reader = new BinaryReader(new FileStream(GetUsersFileName(), FileMode.Open, FileAccess.Read)))
                {
                    if (reader.ReadString() != "Users")
                    {
                        return null;
                    }
                    int users = Convert.ToInt32(reader.ReadString());
                    for (int i = 0; i < users * UsersFile.UserValues; i++)
                    {
                        reader.ReadString();
                    }
                    string[] names = new string[Convert.ToInt32(reader.ReadString())];
                    for (int i = 0; i < names.Length; i++)
                    {
                        names[i] = DeCryptString(reader.ReadString());
                        for (int j = 1; j < UsersFile.ConnectionValues; j++)
                        {
                            reader.ReadString();
                        }
                    }
                    return names;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// The form's own clean-up before the base form is disposed: its tool tip.
        /// </summary>
        private void ReleaseComponents()
        {
            if (toolTipListView != null)
            {
                toolTipListView.Dispose();
            }
        }
    }
}
