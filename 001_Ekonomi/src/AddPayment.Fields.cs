/*
 * Holds the AddPayment form's settings fields, a group of nested record classes with two enums,
 * and four small helpers. The settings fields have no initializers, so each stays at its type's
 * default until it is assigned. Every record class except MainDatabaseTables pairs a constructor
 * that sets defaults with a Copy method that overwrites every field from another instance in
 * place, so a caller can refill an object it already holds. The helpers pick a language code from
 * the UI culture, choose a message-box title from two of the text fields, strip a string down to
 * its digits and format a price as text.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using Microsoft.Win32;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.IO.Compression;
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    public partial class AddPayment : Form
    {
        #region Declare (fields the pieces use, declared as in the other forms)
        /// <summary>
        /// No field in this block has an initializer. Until something assigns them, strings, the
        /// array, the CultureInfo and the ToolTip are null, bools are false, numbers are 0, Colors
        /// equal Color.Empty and the DateTime is DateTime.MinValue.
        /// </summary>
        public double autoScaleRatioX;
        public double autoScaleRatioY;
        private string backupDirectory;
        private string binDirectory;
        private bool boolLocalServer;
        private bool boolTcpClient;
        /// <summary>
        /// These three colors are public, like the scale ratios above, so they can be read and set
        /// from outside the form.
        /// </summary>
        public System.Drawing.Color colorChangedText;
        public System.Drawing.Color colorInvalidText;
        public System.Drawing.Color colorSavedText;
        public short connectionAttempt;
        private string cultureName;
        private System.Globalization.CultureInfo cultureSql;
        private string currentConnectionName;
        private string currentServer;
        private string currentTcpIPAdress;
        private int currentTcpPort;
        private string currentUserName;
        private string currentUserPassword;
        public string customerFileFolder;
        private string databaseDirectory;
        private string emailFileName;
        private string emailPassword;
        private string emailPickupDirectoryLocation;
        private string emailPort;
        private string emailSmptServer;
        private string emailUsername;
        private string exeDirectory;
        private string fileNameFileSettings;
        private string fileNameFileUsers;
        private string fillOcrNumber;
        private string formDirectory;
        private string localIpAddress;
        private string localMachineName;
        private string localUserName;
        /// <summary>
        /// This array stays null until it is assigned, so reading its Length or indexing it before
        /// then throws a NullReferenceException.
        /// </summary>
        private MainDatabaseTables[] mainDatabaseTable;
        public string mainDirectory;
        public short maxConnectionAttempt;
        private short maxLoadAttempts;
        private short maxSaveAttempts;
        private short maximumOcrNumber;
        private short minimumOcrNumber;
        public string noteFileFolder;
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
        private bool releaseVersion;
        private string resourcesDirectory;
        private string saveFileNameBill;
        private string saveFileNameBillRemind;
        private string saveFileNameCreditBill;
        private string saveFileNameDocumentAgreement;
        private string saveFileNameDocumentCancel;
        private string saveFileNameDocumentCustomer;
        private string saveFileNameOffer;
        public string saveFileNameTextDocument;
        private string saveFilePathBill;
        private string saveFilePathBillRemind;
        private string saveFilePathCreditBill;
        private string saveFilePathDocumentAgreement;
        private string saveFilePathDocumentCancel;
        private string saveFilePathDocumentCustomer;
        private string saveFilePathOffer;
        public string saveFilePathTextDocument;
        public string selectedLanguage;
        private string serverDirectory;
        private string serverKey;
        private string serverPipe;
        private string sqlOrderResults;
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
        /// GetMessageTitle returns this for any text that does not end in '?', and it returns null
        /// while this field is still unset.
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
        /// GetMessageTitle returns this when the text, after trailing whitespace is trimmed, ends
        /// in '?'.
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
        private string tempDirectory;
        private string templateDirectory;
        private string thisProgramName;
        private string thisProgramVersion;
        private System.DateTime thisProgramVersionDate;
        private short timeBetweenSaveLoad;
        /// <summary>
        /// This field only declares the ToolTip and does not create it, so it must be constructed
        /// before any tip is set on it.
        /// </summary>
        private System.Windows.Forms.ToolTip toolTipListView;
        private bool useAdvancedFileSettings;
        private string userDefinedServerKey;
        private string webDirectory;
        #endregion

        /// <summary>
        /// A user's name, password, admin flag and permissions. For each area (customer, template,
        /// order, bill, payment, verification, company, ticket, document, offer) there are four
        /// UserAccess levels for read, save-new, save-changes and delete. Some areas also have a
        /// search-result limit. These are followed by plain on/off rights and a set of Log flags.
        /// Every field is a string or a value type, so after Copy the two objects share no state
        /// that one can change under the other.
        /// </summary>
        private class Users2
        {
            public string UserName;

            public string FullName;

            public string Password;

            public bool Admin;

            public short PasswordCriteria;

            /// <summary>
            /// UserAccess has three levels, None, Limited and Full. A bool allows only on or off.
            /// </summary>
            public Ekonomi.AddPayment.UserAccess CustomerRead;

            public Ekonomi.AddPayment.UserAccess CustomerSaveNew;

            public Ekonomi.AddPayment.UserAccess CustomerSaveChanges;

            public Ekonomi.AddPayment.UserAccess CustomerDelete;

            /// <summary>
            /// The constructor starts each of the five MaxSearchResults fields at 1, not 0.
            /// </summary>
            public int CustomerMaxSearchResults;

            public Ekonomi.AddPayment.UserAccess TemplateRead;

            public Ekonomi.AddPayment.UserAccess TemplateSaveNew;

            public Ekonomi.AddPayment.UserAccess TemplateSaveChanges;

            public Ekonomi.AddPayment.UserAccess TemplateDelete;

            public Ekonomi.AddPayment.UserAccess OrderRead;

            public Ekonomi.AddPayment.UserAccess OrderSaveNew;

            public Ekonomi.AddPayment.UserAccess OrderSaveChanges;

            public Ekonomi.AddPayment.UserAccess OrderDelete;

            public int OrderMaxSearchResults;

            public Ekonomi.AddPayment.UserAccess BillRead;

            public Ekonomi.AddPayment.UserAccess BillSaveNew;

            public Ekonomi.AddPayment.UserAccess BillSaveChanges;

            public Ekonomi.AddPayment.UserAccess BillDelete;

            public int BillMaxSearchResults;

            public Ekonomi.AddPayment.UserAccess PaymentRead;

            public Ekonomi.AddPayment.UserAccess PaymentSaveNew;

            public Ekonomi.AddPayment.UserAccess PaymentSaveChanges;

            public Ekonomi.AddPayment.UserAccess PaymentDelete;

            public int PaymentMaxSearchResults;

            public Ekonomi.AddPayment.UserAccess VerificationRead;

            public Ekonomi.AddPayment.UserAccess VerificationSaveNew;

            public Ekonomi.AddPayment.UserAccess VerificationSaveChanges;

            public Ekonomi.AddPayment.UserAccess VerificationDelete;

            public Ekonomi.AddPayment.UserAccess CompanyRead;

            public Ekonomi.AddPayment.UserAccess CompanySaveNew;

            public Ekonomi.AddPayment.UserAccess CompanySaveChanges;

            public Ekonomi.AddPayment.UserAccess CompanyDelete;

            public Ekonomi.AddPayment.UserAccess TicketRead;

            public Ekonomi.AddPayment.UserAccess TicketSaveNew;

            public Ekonomi.AddPayment.UserAccess TicketSaveChanges;

            public Ekonomi.AddPayment.UserAccess TicketDelete;

            public Ekonomi.AddPayment.UserAccess DocumentRead;

            public Ekonomi.AddPayment.UserAccess DocumentSaveNew;

            public Ekonomi.AddPayment.UserAccess DocumentSaveChanges;

            public Ekonomi.AddPayment.UserAccess DocumentDelete;

            public int DocumentMaxSearchResults;

            public Ekonomi.AddPayment.UserAccess OfferRead;

            public Ekonomi.AddPayment.UserAccess OfferSaveNew;

            public Ekonomi.AddPayment.UserAccess OfferSaveChanges;

            public Ekonomi.AddPayment.UserAccess OfferDelete;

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
            /// A new user gets empty strings, Admin false, PasswordCriteria 0, UserAccess.None for
            /// every area and action, false for every bool right and every Log flag, and 1 for each
            /// search limit. An object built here therefore grants nothing until its fields are
            /// filled.
            /// </summary>
            public Users2()
            {
                string str;
                // This chained assignment gives UserName, FullName and Password the same empty
                // string.
                this.UserName = str = "";
                this.FullName = str;
                this.Password = str;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = Ekonomi.AddPayment.UserAccess.None;
                this.CustomerSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.CustomerSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.CustomerDelete = Ekonomi.AddPayment.UserAccess.None;
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = Ekonomi.AddPayment.UserAccess.None;
                this.TemplateSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.TemplateSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.TemplateDelete = Ekonomi.AddPayment.UserAccess.None;
                this.OrderRead = Ekonomi.AddPayment.UserAccess.None;
                this.OrderSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.OrderSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.OrderDelete = Ekonomi.AddPayment.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = Ekonomi.AddPayment.UserAccess.None;
                this.BillSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.BillSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.BillDelete = Ekonomi.AddPayment.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = Ekonomi.AddPayment.UserAccess.None;
                this.PaymentSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.PaymentSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.PaymentDelete = Ekonomi.AddPayment.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = Ekonomi.AddPayment.UserAccess.None;
                this.VerificationSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.VerificationSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.VerificationDelete = Ekonomi.AddPayment.UserAccess.None;
                this.CompanyRead = Ekonomi.AddPayment.UserAccess.None;
                this.CompanySaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.CompanySaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.CompanyDelete = Ekonomi.AddPayment.UserAccess.None;
                this.TicketRead = Ekonomi.AddPayment.UserAccess.None;
                this.TicketSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.TicketSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.TicketDelete = Ekonomi.AddPayment.UserAccess.None;
                this.DocumentRead = Ekonomi.AddPayment.UserAccess.None;
                this.DocumentSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.DocumentSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.DocumentDelete = Ekonomi.AddPayment.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = Ekonomi.AddPayment.UserAccess.None;
                this.OfferSaveNew = Ekonomi.AddPayment.UserAccess.None;
                this.OfferSaveChanges = Ekonomi.AddPayment.UserAccess.None;
                this.OfferDelete = Ekonomi.AddPayment.UserAccess.None;
                this.OfferMaxSearchResults = 1;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                this.LogSelect = false;
                this.LogMultiSelect = false;
                this.LogUpdate = false;
                this.LogMultiUpdate = false;
                this.LogInsert = false;
                this.LogMultiInsert = false;
                this.LogDelete = false;
                this.LogMultiDelete = false;
                this.LogExport = false;
                this.LogPrint = false;
                this.LogEmail = false;
            }

            /// <summary>
            /// Overwrites every field of this object from copy, including the password, in
            /// declaration order. The object keeps its own identity, so references held elsewhere
            /// see the new values. A null argument throws a NullReferenceException on the first
            /// read, after nothing has been changed. Copying an object onto itself leaves it as it
            /// was. A field added to the class must also be added here and to the constructor, or
            /// it will be left out of copies.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                this.PasswordCriteria = copy.PasswordCriteria;
                this.CustomerRead = copy.CustomerRead;
                this.CustomerSaveNew = copy.CustomerSaveNew;
                this.CustomerSaveChanges = copy.CustomerSaveChanges;
                this.CustomerDelete = copy.CustomerDelete;
                this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                this.TemplateRead = copy.TemplateRead;
                this.TemplateSaveNew = copy.TemplateSaveNew;
                this.TemplateSaveChanges = copy.TemplateSaveChanges;
                this.TemplateDelete = copy.TemplateDelete;
                this.OrderRead = copy.OrderRead;
                this.OrderSaveNew = copy.OrderSaveNew;
                this.OrderSaveChanges = copy.OrderSaveChanges;
                this.OrderDelete = copy.OrderDelete;
                this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
                this.BillRead = copy.BillRead;
                this.BillSaveNew = copy.BillSaveNew;
                this.BillSaveChanges = copy.BillSaveChanges;
                this.BillDelete = copy.BillDelete;
                this.BillMaxSearchResults = copy.BillMaxSearchResults;
                this.PaymentRead = copy.PaymentRead;
                this.PaymentSaveNew = copy.PaymentSaveNew;
                this.PaymentSaveChanges = copy.PaymentSaveChanges;
                this.PaymentDelete = copy.PaymentDelete;
                this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                this.VerificationRead = copy.VerificationRead;
                this.VerificationSaveNew = copy.VerificationSaveNew;
                this.VerificationSaveChanges = copy.VerificationSaveChanges;
                this.VerificationDelete = copy.VerificationDelete;
                this.CompanyRead = copy.CompanyRead;
                this.CompanySaveNew = copy.CompanySaveNew;
                this.CompanySaveChanges = copy.CompanySaveChanges;
                this.CompanyDelete = copy.CompanyDelete;
                this.TicketRead = copy.TicketRead;
                this.TicketSaveNew = copy.TicketSaveNew;
                this.TicketSaveChanges = copy.TicketSaveChanges;
                this.TicketDelete = copy.TicketDelete;
                this.DocumentRead = copy.DocumentRead;
                this.DocumentSaveNew = copy.DocumentSaveNew;
                this.DocumentSaveChanges = copy.DocumentSaveChanges;
                this.DocumentDelete = copy.DocumentDelete;
                this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                this.OfferRead = copy.OfferRead;
                this.OfferSaveNew = copy.OfferSaveNew;
                this.OfferSaveChanges = copy.OfferSaveChanges;
                this.OfferDelete = copy.OfferDelete;
                this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
                this.BackupRemote = copy.BackupRemote;
                this.PrintTemplate = copy.PrintTemplate;
                this.MassUpdate = copy.MassUpdate;
                this.Export = copy.Export;
                this.Email = copy.Email;
                this.ChangePassword = copy.ChangePassword;
                this.LogSelect = copy.LogSelect;
                this.LogMultiSelect = copy.LogMultiSelect;
                this.LogUpdate = copy.LogUpdate;
                this.LogMultiUpdate = copy.LogMultiUpdate;
                this.LogInsert = copy.LogInsert;
                this.LogMultiInsert = copy.LogMultiInsert;
                this.LogDelete = copy.LogDelete;
                this.LogMultiDelete = copy.LogMultiDelete;
                this.LogExport = copy.LogExport;
                this.LogPrint = copy.LogPrint;
                this.LogEmail = copy.LogEmail;
            }
        }

        /// <summary>
        /// A payment term made of a name and a number of days held as a short, which caps it at
        /// 32767. The constructor starts it at 0 days with an empty name.
        /// </summary>
        private class Terms
        {
            public short Days;

            public string Name;

            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Overwrites both fields from copy. A null argument throws before anything is changed.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit's full name and its abbreviation. Both start as the same empty string.
        /// </summary>
        private class Units
        {
            public string Name;

            public string Abbreviation;

            public Units()
            {
                string str;
                this.Name = str = "";
                this.Abbreviation = str;
            }

            /// <summary>
            /// Overwrites both fields from copy. A null argument throws before anything is changed.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Public, unlike the other record classes here, so code outside the form can also create
        /// and copy currency entries. It holds the international code, name and abbreviation
        /// together with formatting choices: suffix placement, decimals, rounding, digit divider
        /// and which label to show. It also holds two doubles, Ignore and Redebit.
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
            /// Defaults are: suffix on, 2 decimals, Round 1, neither round-up nor round-down, not
            /// the default currency, divider off but set to a single space, and abbreviation shown
            /// instead of the international code. Ignore and Redebit start at 0.
            /// </summary>
            public Currencies()
            {
                string str;
                this.International = str = "";
                this.Name = str;
                this.Abbreviation = str;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Overwrites all fifteen fields from copy. Every field is a string or a value type, so
            /// the two objects stay independent afterwards. A null argument throws before anything
            /// is changed.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.Currencies copy)
            {
                this.International = copy.International;
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
                this.Suffix = copy.Suffix;
                this.Decimals = copy.Decimals;
                this.Default = copy.Default;
                this.Round = copy.Round;
                this.RoundUp = copy.RoundUp;
                this.RoundDown = copy.RoundDown;
                this.Divider = copy.Divider;
                this.StringDivider = copy.StringDivider;
                this.UseInternational = copy.UseInternational;
                this.UseAbbreviation = copy.UseAbbreviation;
                this.Ignore = copy.Ignore;
                this.Redebit = copy.Redebit;
            }
        }

        /// <summary>
        /// A VAT rate made of a name and a float percentage. A float holds about seven significant
        /// digits, so a rate such as 12.5 is exact but many decimal rates are only approximated.
        /// </summary>
        private class Vats
        {
            public string Name;

            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            /// <summary>
            /// Overwrites both fields from copy. A null argument throws before anything is changed.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group identified only by its name, which starts empty.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(Ekonomi.AddPayment.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// The settings for one database connection: a display name, file name, data source,
        /// authentication choices, credentials, a user-instance flag and a connect timeout held as
        /// a short. The constructor starts with Windows authentication, integrated security, user
        /// instance and UseUserForSQLAuth all true, empty credentials and a timeout of 30.
        /// </summary>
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

            public DatabaseConnections()
            {
                string str;
                this.Name = str = "";
                this.FileName = str;
                this.DataSource = str;
                this.WindowsAuthentication = true;
                this.Username = str;
                this.Password = str;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Overwrites all ten fields, including the password, from copy. A null argument throws
            /// before anything is changed.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.DatabaseConnections copy)
            {
                this.Name = copy.Name;
                this.FileName = copy.FileName;
                this.DataSource = copy.DataSource;
                this.WindowsAuthentication = copy.WindowsAuthentication;
                this.Username = copy.Username;
                this.Password = copy.Password;
                this.IntegratedSecurity = copy.IntegratedSecurity;
                this.UserInstance = copy.UserInstance;
                this.ConnectTimeOut = copy.ConnectTimeOut;
                this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
            }
        }

        /// <summary>
        /// A country and its currency. The currency is held as a plain string, not as a Currencies
        /// object, so nothing here ties it to a currency entry.
        /// </summary>
        private class Countries
        {
            public string Name;

            public string Currency;

            public Countries()
            {
                string str;
                this.Name = str = "";
                this.Currency = str;
            }

            public void Copy(Ekonomi.AddPayment.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// One backup definition: name, target folder, what to include (database, settings, users)
        /// and three short-valued options, Frequency, Message and DatabaseNumber. A new instance
        /// has every option off or 0 and empty strings.
        /// </summary>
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

            public Backups()
            {
                string str;
                this.Name = str = "";
                this.Folder = str;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Overwrites all nine fields from copy. A null argument throws before anything is
            /// changed.
            /// </summary>
            public void Copy(Ekonomi.AddPayment.Backups copy)
            {
                this.Name = copy.Name;
                this.Folder = copy.Folder;
                this.Frequency = copy.Frequency;
                this.Overwrite = copy.Overwrite;
                this.Message = copy.Message;
                this.Database = copy.Database;
                this.Settings = copy.Settings;
                this.Users = copy.Users;
                this.DatabaseNumber = copy.DatabaseNumber;
            }
        }

        /// <summary>
        /// A title identified only by its name, which starts empty.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            public void Copy(Ekonomi.AddPayment.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A standard discount held only as a float percent, starting at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                this.Percent = 0;
            }

            public void Copy(Ekonomi.AddPayment.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// The members take the values 0 to 10 in declaration order (None 0, Select 1, and so on up
        /// to SelectAndPrint 10), stored as a short. Inserting or reordering a member shifts every
        /// later value, so any number already stored would then read as a different member.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }

        /// <summary>
        /// The values are None 0, Limited 1 and Full 2. Because None is 0, a default(UserAccess) or
        /// an unassigned field of this type already means no access.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
        /// <summary>
        /// A table's internal name and the name shown for it. Unlike the other record classes it
        /// has no Copy method, so copying an entry means assigning both fields by hand.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                this.Name = "";
                this.ShowName = "";
            }
        }

        /// <summary>
        /// The language code the texts are chosen by, from the user interface culture: "en",
        /// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
        /// </summary>
        private string GetSelectedLanguage()
        {
            // Only the two-letter ISO language part of the UI culture is used, so every regional
            // variant maps the same way. For example, en-GB and en-US both give "en".
            switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
            {
                case "en": return "en";
                // .NET reports Norwegian cultures as "nb" (Bokmål), "nn" (Nynorsk) or "no", so all
                // three map to the same code.
                case "nb": case "nn": case "no": return "no";
                case "da": return "de";
                case "fi": return "fi";
                // Any unlisted language, including Swedish "sv", falls through to the empty code.
                default: return "";
            }
        }

        /// <summary>
        /// The title of a message box for the given text: a question gets the question title,
        /// anything else the message title, in the selected language.
        /// </summary>
        private string GetMessageTitle(string message)
        {
            // Trailing spaces and line breaks are trimmed first, so "Delete the bill?\r\n" still
            // counts as a question. A null message skips the test and gets the plain message
            // title.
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
            // Digits are collected in a StringBuilder, so a long input is not copied once per kept
            // character.
            System.Text.StringBuilder digits = new System.Text.StringBuilder();
            // The null-coalescing operator makes a null input behave like an empty one, and the
            // method then returns "".
            foreach (char c in text ?? "")
            {
                // Only the ASCII characters '0' to '9' are kept, so other Unicode digits are
                // dropped with the rest. For example, "556677-8899" becomes "5566778899".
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
            // The separator is read from the current culture, so the same input is parsed and
            // formatted the same way on a machine whose culture uses ',' as on one that uses '.'.
            string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            double value;
            // Both ',' and '.' are rewritten to the culture's separator before parsing, so "12,50"
            // and "12.50" read alike. Text that contains both signs, such as "1,234.50", ends up
            // with two separators, fails to parse and counts as 0.
            if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
            {
                // Empty, null or unparsable text is treated as the amount 0 instead of raising an
                // error, so the result is then "0.00".
                value = 0;
            }
            // Midpoints round away from zero. With roundOff, "99.5" becomes 100 and "-2.5" becomes
            // -3. Without it the amount is rounded to two decimals. The decimals and rounding are
            // fixed here; they are not taken from a Currencies entry.
            value = System.Math.Round(value, roundOff ? 0 : 2, System.MidpointRounding.AwayFromZero);
            // The format always shows two decimals in the current culture's style. With roundOff
            // those decimals are always zero, so 100 becomes "100.00", or "100,00" under a culture
            // that uses a decimal comma.
            string text = value.ToString("0.00");
            if (showCurrency)
            {
                text += " " + currency;
            }
            return text;
        }
    }
}
