using System.Windows.Forms;
using System.Data.SqlClient;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Ekonomi
{
    public partial class OfferAddOrder : Form
    {
        /// <summary>
        /// A user record with login data, then four UserAccess levels per record kind (read, save
        /// new, save changes, delete), then feature flags and log flags. Only Customer, Order,
        /// Bill, Payment, Document and Offer carry a MaxSearchResults limit; Template,
        /// Verification, Company and Ticket have none.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            /// <summary>
            /// Admin is a separate flag; nothing in this record ties it to the UserAccess values
            /// below.
            /// </summary>
            public bool Admin;
            public short PasswordCriteria;

            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;

            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;

            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;

            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;

            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;

            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;

            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;

            public bool Print;
            public bool Settings;
            public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
            public bool Email;
            public bool ChangePassword;

            public bool LogSelect;
            public bool LogMultiSelect;

            public bool LogUpdate;
            public bool LogMultiUpdate;

            public bool LogInsert;
            public bool LogMultiInsert;

            public bool LogDelete;
            public bool LogMultiDelete;

            public bool LogExport;

            public bool LogPrint;

            public bool LogEmail;

            /// <summary>
            /// A new user starts with no access to any record kind and with every feature and log
            /// flag off. Only the search limits differ: they start at 1, not 0.
            /// </summary>
            public Users2()
            {
                UserName = "";
                FullName = "";
                Password = "";
                Admin = false;
                PasswordCriteria = 0;

                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;

                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;

                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;

                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;

                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;

                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;

                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;

                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;

                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;

                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;

                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;

                LogSelect = false;
                LogMultiSelect = false;

                LogUpdate = false;
                LogMultiUpdate = false;

                LogInsert = false;
                LogMultiInsert = false;

                LogDelete = false;
                LogMultiDelete = false;

                LogExport = false;
                LogPrint = false;
                LogEmail = false;
            }

            /// <summary>
            /// Overwrites this instance field by field, so everything holding a reference to it
            /// sees the new values at once. A null argument throws NullReferenceException on the
            /// first read. Every field is a value type or an immutable string, so afterwards the
            /// two objects share no state that one can change under the other. A field added to the
            /// class must also be added here and in the constructor, or Copy leaves it at whatever
            /// this instance already held.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;

                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;

                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;

                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;

                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;

                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;

                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;

                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;

                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;

                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;

                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;

                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
                Email = copy.Email;
                ChangePassword = copy.ChangePassword;

                LogSelect = copy.LogSelect;
                LogMultiSelect = copy.LogMultiSelect;

                LogUpdate = copy.LogUpdate;
                LogMultiUpdate = copy.LogMultiUpdate;

                LogInsert = copy.LogInsert;
                LogMultiInsert = copy.LogMultiInsert;

                LogDelete = copy.LogDelete;
                LogMultiDelete = copy.LogMultiDelete;

                LogExport = copy.LogExport;

                LogPrint = copy.LogPrint;

                LogEmail = copy.LogEmail;
            }
        }
        private class Terms
        {
            /// <summary>
            /// Days is a short, so it holds at most 32767; a new Terms starts at 0 days with an
            /// empty name.
            /// </summary>
            public short Days;
            public string Name;

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                Name = "";
                Abbreviation = "";
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }
        /// <summary>
        /// Unlike the other records here this one is public, so code outside the form can reach it
        /// as OfferAddOrder.Currencies.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// Defaults are Suffix on, two decimals, Round at 1 with neither RoundUp nor RoundDown
            /// set, and UseAbbreviation on with UseInternational off. Divider is off even though
            /// StringDivider already holds a space. Ignore and Redebit start at 0.
            /// </summary>
            public Currencies()
            {
                International = "";
                Name = "";
                Abbreviation = "";
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields, Default included, so a copy of the default currency is
            /// also marked Default.
            /// </summary>
            public void Copy(Currencies copy)
            {
                International = copy.International;
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
                Suffix = copy.Suffix;
                Decimals = copy.Decimals;
                Default = copy.Default;
                Round = copy.Round;
                RoundUp = copy.RoundUp;
                RoundDown = copy.RoundDown;
                Divider = copy.Divider;
                StringDivider = copy.StringDivider;
                UseInternational = copy.UseInternational;
                UseAbbreviation = copy.UseAbbreviation;
                Ignore = copy.Ignore;
                Redebit = copy.Redebit;
            }
        }
        private class Vats
        {
            public string Name;
            /// <summary>
            /// A float keeps about seven significant digits, so a rate read back can differ in its
            /// last digits from the decimal value it was set from.
            /// </summary>
            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                Name = "";
            }

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// A new connection has WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth all on, empty Username and Password, and ConnectTimeOut at 30.
            /// ConnectTimeOut is a short, so it holds at most 32767.
            /// </summary>
            public DatabaseConnections()
            {
                Name = "";
                FileName = "";
                DataSource = "";
                WindowsAuthentication = true;
                Username = "";
                Password = "";
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Username and Password are copied along with the other fields.
            /// </summary>
            public void Copy(DatabaseConnections copy)
            {
                Name = copy.Name;
                FileName = copy.FileName;
                DataSource = copy.DataSource;
                WindowsAuthentication = copy.WindowsAuthentication;
                Username = copy.Username;
                Password = copy.Password;
                IntegratedSecurity = copy.IntegratedSecurity;
                UserInstance = copy.UserInstance;
                ConnectTimeOut = copy.ConnectTimeOut;
                UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }
        private class Countries
        {
            public string Name;
            /// <summary>
            /// The currency is held as a plain string, not a Currencies object, so copying a
            /// Countries never copies any currency settings.
            /// </summary>
            public string Currency;

            public Countries()
            {
                Name = "";
                Currency = "";
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            /// <summary>
            /// A new plan has no name or folder, Frequency, Message and DatabaseNumber at 0, and
            /// Overwrite off. Database, Settings and Users are also off, so the plan selects
            /// nothing to back up.
            /// </summary>
            public Backups()
            {
                Name = "";
                Folder = "";
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            public void Copy(Backups copy)
            {
                Name = copy.Name;
                Folder = copy.Folder;
                Frequency = copy.Frequency;
                Overwrite = copy.Overwrite;
                Message = copy.Message;
                Database = copy.Database;
                Settings = copy.Settings;
                Users = copy.Users;
                DatabaseNumber = copy.DatabaseNumber;
            }
        }
        private class Titles
        {
            public string Name;

            public Titles()
            {
                Name = "";
            }

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }
        /// <summary>
        /// This record holds only a percentage, with no Name, unlike Vats, which pairs Percentage
        /// with a Name.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        /// <summary>
        /// None is 0, so default(UserAccess), and any UserAccess field left unassigned, is None.
        /// The numbers rise with the access level. Renumbering changes which member a given short
        /// converts to.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        /// <summary>
        /// None is 0 and so the default. Every other kind lines up by name with a Log flag in
        /// Users2, for example MultiUpdate with LogMultiUpdate, SelectAndExport with LogExport and
        /// SelectAndPrint with LogPrint.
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
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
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

        public MainDatabaseTables[] mainDatabaseTable;
        public string selectedLanguage;
        public string mainDirectory = @"C:\Stockinfo\EconExact\";
        public string strStandard_Message;
        public string strStandard_YourReference;
        public string strStandard_Verification;
        public string strStandard_Ticket;
        public string strStandard_TemplateService;
        public string strStandard_TemplateFee;
        public string strStandard_TemplateAgreement;
        public string strStandard_TableNote;
        public string strStandard_QuestionMessage;
        public string strStandard_Payment;
        public string strStandard_OurReference;
        public string strStandard_OrderService;
        public string strStandard_OrderFee;
        public string strStandard_OrderAgreement;
        public string strStandard_Offer;
        public string strStandard_OCRfile;
        public string strStandard_DocumentCustomer;
        public string strStandard_DocumentCancel;
        public string strStandard_DocumentAgreement;
        public string strStandard_Customer;
        public string strStandard_CreditBill;
        public string strStandard_Company;
        public string strStandard_BillRemind;
        public string strStandard_Bill;
        public string strDecimal;
        public string strStandard_Yes;
        public string strStandard_UnknownFormat;
        public string strStandard_Tickets;
        public string strStandard_ThatMatchesCriteria;
        public string strStandard_TextDocument;
        public string strStandard_Terminated;
        public string strStandard_Template;
        public string strStandard_StoredFileDirectory;
        public string strStandard_StoredFileDatabase;
        public string strStandard_StockTransaction;
        public string strStandard_SearchString;
        public string strStandard_Search;
        public string strStandard_PrintedFile;
        public string strStandard_PrimaryConnection;
        public string strStandard_OrgNr;
        public string strStandard_Order;
        public string strStandard_Offers;
        public string strStandard_Note;
        public string strStandard_None;
        public string strStandard_No;
        public string strStandard_NewName;
        public string strStandard_Files;
        public string strStandard_ErrorMessage;
        public string strStandard_EmailTemplate;
        public string strStandard_Email;
        public string strStandard_DocumentsCustomer;
        public string strStandard_DocumentsCancel;
        public string strStandard_DocumentsAgreement;
        public string strStandard_Documents;
        public string strStandard_Document;
        public string strStandard_CustomerNumber;
        public string strStandard_CustomerName;
        public string strStandard_Custom;
        public string strStandard_CreditBills;
        public string strStandard_CreatedFiles;
        public string strStandard_CouldNotFindAny;
        public string strStandard_CancelConfirm;
        public string strStandard_Bills;
        public string strStandard_BillReminds;
        public string strStandard_All;
        private short minimumOcrNumber = 11;
        public Color colorChangedText;
        private short ocrOrganisationNumberOrder = 2;
        private short ocrCustomerNumberOrder = 1;
        private short ocrBillNumberOrder = 2;
        private string fillOcrNumber = "Left";
        public bool useAdvancedFileSettings;
        public int timeBetweenSaveLoad;
        private DateTime thisProgramVersionDate;
        public int maxSaveAttempts;
        public string fileNameFileSettings;
        public string binDirectory;
        public double autoScaleRatioY = 0;
        public double autoScaleRatioX = 0;
        /// <summary>
        /// One entry per database table: Name is the table name used in code, and ShowName is the
        /// label shown to the user in the selected language.
        /// </summary>
        public class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
        }
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        private string thisProgramVersion;
        public string thisProgramName;
        public string templateDirectory;
        public string tempDirectory;
        public string strHistorySqlQuery;
        public string sqlOrderResults;
        public string serverPipe;
        public string serverKey;
        public string serverDirectory;
        public string saveFilePathTextDocument;
        public string saveFilePathOffer;
        public string saveFilePathDocumentCustomer;
        public string saveFilePathDocumentCancel;
        public string saveFilePathDocumentAgreement;
        public string saveFilePathCreditBill;
        public string saveFilePathBillRemind;
        public string saveFilePathBill;
        public string saveFileNameTextDocument;
        public string saveFileNameOffer;
        public string saveFileNameDocumentCustomer;
        public string saveFileNameDocumentCancel;
        public string saveFileNameDocumentAgreement;
        public string saveFileNameCreditBill;
        public string saveFileNameBillRemind;
        public string saveFileNameBill;
        public string resourcesDirectory;
        private bool releaseVersion;
        public string pdfUserPassword;
        public string pdfTitle;
        public string pdfSubject;
        public string pdfOwnerPassword;
        public string pdfKeywords;
        public string pdfAuthor;
        private bool ocrUse = false;
        public string noteFileFolder;
        private short maximumOcrNumber = 11;
        public int maxLoadAttempts;
        public int maxConnectionAttempt;
        public string localUserName;
        public string localMachineName;
        public string localIpAddress;
        public string formDirectory;
        public string fileNameFileUsers;
        public string exeDirectory;
        public string emailUsername;
        public string emailSmptServer;
        public string emailPort;
        public string emailPickupDirectoryLocation;
        public string emailPassword;
        public string emailFileName;
        public string databaseDirectory;
        public string customerFileFolder;
        public string currentUserPassword;
        public string currentUserName;
        public int currentTcpPort;
        public string currentTcpIPAdress;
        public string currentServer;
        public string currentConnectionName;
        public CultureInfo cultureSql;
        public string cultureName;
        public int connectionAttempt;
        public Color colorSavedText;
        public Color colorInvalidText;
        public bool boolTcpClient;
        public bool boolLocalServer;
        public string backupDirectory;

        // The order posts that the main window lists (Form1's OfferPostAddItem) for the offer's
        // customer; the ones selected when OK is clicked are added to the offer.
        public System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeaderOrderNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderDate;
        private System.Windows.Forms.ColumnHeader columnHeaderNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderName;
        private System.Windows.Forms.ColumnHeader columnHeaderPeriod;
        private System.Windows.Forms.ColumnHeader columnHeaderDescription;
        public System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        public string customerID = "";
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished = false;
        public short licenseType;

        /// <summary>
        /// Creates the form's controls; the main window sets the rest before it shows the form.
        /// </summary>
        public OfferAddOrder()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderOrderNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderPeriod = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDescription = new System.Windows.Forms.ColumnHeader();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderOrderNumber, this.columnHeaderDate, this.columnHeaderNumber, this.columnHeaderName, this.columnHeaderPeriod, this.columnHeaderDescription });
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = true;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Location = new System.Drawing.Point(12, 12);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(560, 200);
            this.buttonOK.Location = new System.Drawing.Point(416, 222);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Location = new System.Drawing.Point(497, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(584, 257);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "OfferAddOrder";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OfferAddOrder_FormClosing);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The texts in the given language ("en"; any other gives the Swedish texts).
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            bool en = selectedLanguage == "en";
            this.Text = en ? "Add orders to offer" : "Lägg till order i offert";
            this.columnHeaderOrderNumber.Text = en ? "Order number" : "Ordernummer";
            this.columnHeaderDate.Text = en ? "Date" : "Datum";
            this.columnHeaderNumber.Text = en ? "Number" : "Nummer";
            this.columnHeaderName.Text = en ? "Name" : "Namn";
            this.columnHeaderPeriod.Text = en ? "Period" : "Period";
            this.columnHeaderDescription.Text = en ? "Description" : "Beskrivning";
            this.buttonOK.Text = "OK";
            this.buttonCancel.Text = en ? "Cancel" : "Avbryt";
        }

        /// <summary>
        /// Empties the list before the main window fills it for another offer.
        /// </summary>
        public void ResetValues()
        {
            listView.Items.Clear();
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Closing only hides the form: the main window keeps it and shows it again.
        /// </summary>
        private void OfferAddOrder_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseForm();
            }
        }

        public void CloseForm()
        {
            this.Visible = false;
        }
    }
}
