using System.Data.SqlClient;
using System.Net.Mail;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;
using BarcodeLib;
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Ekonomi
{
    public partial class OrderAddOffer : Form
    {
        /// <summary>
        /// The numbers are explicit and stored as short. Reordering or inserting members changes
        /// the value of everything after them for any code that keeps the number. Each single-row
        /// operation is followed by its multi-row variant.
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
        /// The attribute lets this method's handlers see corrupted-state exceptions, so the finally
        /// blocks below still run when one escapes.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Managed members are touched only when disposing is true. On the finalizer path only
            // the base class is released, and DisposeComponents and timerWait are left alone.
            if (disposing)
            {
                try
                {
                    // This runs first, while the form and its controls are still whole. If it
                    // throws, the finally blocks below still release the form and the timer.
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        // Passing true rather than disposing keeps the base call the same, since
                        // this branch only runs when disposing is true.
                        base.Dispose(true);
                    }
                    finally
                    {
                        // The timer is disposed last, after the base form, and is reached even if
                        // base.Dispose throws.
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Name has no initializer, so the constructor sets it to "". Without that a new instance
        /// would hold null there.
        /// </summary>
        private class Users
        {
            public string Name;
            public string Password = "";
            public short Administrator = 0;
            public short Customer = 0;
            public short Product = 0;
            public short Order = 0;
            public short Bill = 0;
            public bool Print = false;
            public bool Settings = false;
            public bool Backup = false;

            public Users()
            {
                string str = Name = "";
                Password = str;
            }

            /// <summary>
            /// This overwrites every field of this instance with the values from copy. A field
            /// added to the class must also be added here, or copies keep their old value. A null
            /// copy throws NullReferenceException.
            /// </summary>
            public void Copy(Users copy)
            {
                Name = copy.Name;
                Password = copy.Password;
                Customer = copy.Customer;
                Administrator = copy.Administrator;
                Product = copy.Product;
                Order = copy.Order;
                Bill = copy.Bill;
                Print = copy.Print;
                Settings = copy.Settings;
                Backup = copy.Backup;
            }
        }

        /// <summary>
        /// A fresh instance grants nothing: every access is None, every flag false and every search
        /// limit 1. Rights exist only once they are set or copied in.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password = "";
            public bool Admin = false;
            public short PasswordCriteria = 0;

            public UserAccess CustomerRead = UserAccess.None;
            public UserAccess CustomerSaveNew = UserAccess.None;
            public UserAccess CustomerSaveChanges = UserAccess.None;
            public UserAccess CustomerDelete = UserAccess.None;
            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer carry a search limit.
            /// Template, Verification, Company and Ticket have none.
            /// </summary>
            public int CustomerMaxSearchResults = 1;

            public UserAccess TemplateRead = UserAccess.None;
            public UserAccess TemplateSaveNew = UserAccess.None;
            public UserAccess TemplateSaveChanges = UserAccess.None;
            public UserAccess TemplateDelete = UserAccess.None;

            public UserAccess OrderRead = UserAccess.None;
            public UserAccess OrderSaveNew = UserAccess.None;
            public UserAccess OrderSaveChanges = UserAccess.None;
            public UserAccess OrderDelete = UserAccess.None;
            public int OrderMaxSearchResults = 1;

            public UserAccess BillRead = UserAccess.None;
            public UserAccess BillSaveNew = UserAccess.None;
            public UserAccess BillSaveChanges = UserAccess.None;
            public UserAccess BillDelete = UserAccess.None;
            public int BillMaxSearchResults = 1;

            public UserAccess PaymentRead = UserAccess.None;
            public UserAccess PaymentSaveNew = UserAccess.None;
            public UserAccess PaymentSaveChanges = UserAccess.None;
            public UserAccess PaymentDelete = UserAccess.None;
            public int PaymentMaxSearchResults = 1;

            public UserAccess VerificationRead = UserAccess.None;
            public UserAccess VerificationSaveNew = UserAccess.None;
            public UserAccess VerificationSaveChanges = UserAccess.None;
            public UserAccess VerificationDelete = UserAccess.None;

            public UserAccess CompanyRead = UserAccess.None;
            public UserAccess CompanySaveNew = UserAccess.None;
            public UserAccess CompanySaveChanges = UserAccess.None;
            public UserAccess CompanyDelete = UserAccess.None;

            public UserAccess TicketRead = UserAccess.None;
            public UserAccess TicketSaveNew = UserAccess.None;
            public UserAccess TicketSaveChanges = UserAccess.None;
            public UserAccess TicketDelete = UserAccess.None;

            public UserAccess DocumentRead = UserAccess.None;
            public UserAccess DocumentSaveNew = UserAccess.None;
            public UserAccess DocumentSaveChanges = UserAccess.None;
            public UserAccess DocumentDelete = UserAccess.None;
            public int DocumentMaxSearchResults = 1;

            public UserAccess OfferRead = UserAccess.None;
            public UserAccess OfferSaveNew = UserAccess.None;
            public UserAccess OfferSaveChanges = UserAccess.None;
            public UserAccess OfferDelete = UserAccess.None;
            public int OfferMaxSearchResults = 1;

            public bool Print = false;
            public bool Settings = false;
            public bool Backup = false;
            public bool BackupRemote = false;
            public bool PrintTemplate = false;
            public bool MassUpdate = false;
            public bool Export = false;
            public bool Email = false;
            public bool ChangePassword = false;

            /// <summary>
            /// There is one log switch per SqlTransactionType kind except None. LogEmail has no
            /// matching enum member.
            /// </summary>
            public bool LogSelect = false;
            public bool LogMultiSelect = false;
            public bool LogUpdate = false;
            public bool LogMultiUpdate = false;
            public bool LogInsert = false;
            public bool LogMultiInsert = false;
            public bool LogDelete = false;
            public bool LogMultiDelete = false;
            public bool LogExport = false;
            public bool LogPrint = false;
            public bool LogEmail = false;

            /// <summary>
            /// The chained assignment sets UserName, FullName and Password to the same empty
            /// string.
            /// </summary>
            public Users2()
            {
                string str = UserName = "";
                string str2 = FullName = str;
                Password = str2;
            }

            /// <summary>
            /// This assigns every field in declaration order. The order does not matter, but any
            /// new right must be added here too.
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

        /// <summary>
        /// Values rise with the level of access, so a comparison against Limited also admits Full.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        private class Terms
        {
            /// <summary>
            /// Stored as short, so at most 32767 days.
            /// </summary>
            public short Days = 0;
            public string Name = "";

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
                string str = Name = "";
                Abbreviation = str;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// This is the only record type here that is public. Defaults are two decimals, symbol
        /// after the amount, a Round of 1 and neither rounding direction chosen.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix = true;
            public short Decimals = 2;
            public bool Default = false;
            public double Round = 1;
            public bool RoundUp = false;
            public bool RoundDown = false;
            public bool Divider = false;
            public string StringDivider = " ";
            public bool UseInternational = false;
            public bool UseAbbreviation = true;
            public double Ignore = 0;
            public double Redebit = 0;

            public Currencies()
            {
                // International, Name and Abbreviation start as "" rather than null.
                string str = International = "";
                string str2 = Name = str;
                Abbreviation = str2;
            }

            /// <summary>
            /// Copy covers all fifteen fields. A new formatting option must be added here or copies
            /// lose it.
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
            public string Name = "";
            public float Percentage = 0f;

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        private class PriceGroup
        {
            public string Name = "";

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        /// <summary>
        /// The defaults select Windows authentication, integrated security and a user instance.
        /// Username and Password start empty, and the connect timeout is 30.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication = true;
            public string Username;
            public string Password;
            public bool IntegratedSecurity = true;
            public bool UserInstance = true;
            /// <summary>
            /// Held as short, so the timeout cannot exceed 32767.
            /// </summary>
            public short ConnectTimeOut = 30;
            public bool UseUserForSQLAuth = true;

            public DatabaseConnections()
            {
                // Name, FileName, DataSource, Username and Password all start as "".
                var str = Name = "";
                var str2 = FileName = str;
                var str3 = DataSource = str2;
                var str4 = Username = str3;
                Password = str4;
            }

            /// <summary>
            /// Password is copied like every other field, so the copy holds the same credential
            /// text.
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
            public string Currency;

            public Countries()
            {
                string str = Name = "";
                Currency = str;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Frequency, Message and DatabaseNumber start at 0, and Database, Settings and Users are
        /// all off. A new backup entry includes nothing until these are set.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            public short Frequency = 0;
            public bool Overwrite = false;
            public short Message = 0;
            public bool Database = false;
            public bool Settings = false;
            public bool Users = false;
            public short DatabaseNumber = 0;

            public Backups()
            {
                string str = Name = "";
                Folder = str;
            }

            /// <summary>
            /// Copy overwrites every field of this instance from copy.
            /// </summary>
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
        /// Percent is a float starting at 0, so a new entry applies no discount.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent = 0f;

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// X, Y and Name are all copied together, so a copy always describes the same size as its
        /// source.
        /// </summary>
        private class DocumentSize
        {
            public double X = 0;
            public double Y = 0;
            public string Name = "";

            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// Unlike the other record types this one has no Copy method. It only pairs a table Name
        /// with the ShowName used for it.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name = "";
            public string ShowName = "";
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

        private MainDatabaseTables[] mainDatabaseTable;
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
        public string webDirectory;
        public string userDefinedServerKey;
        public System.Windows.Forms.ToolTip toolTipListView;
        private readonly System.Windows.Forms.Timer timerWait = new System.Windows.Forms.Timer();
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

        // The offer list that the main window fills (Form1's OrderAddOfferItem), the chosen
        // offer's number, date and title that its OK reads, and the buttons.
        public System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeaderNumber;
        private System.Windows.Forms.ColumnHeader columnHeaderDate;
        private System.Windows.Forms.ColumnHeader columnHeaderTitle;
        private System.Windows.Forms.Label labelNumber;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelTitle;
        public System.Windows.Forms.TextBox textBoxNumber;
        public System.Windows.Forms.TextBox textBoxDate;
        public System.Windows.Forms.TextBox textBoxTitle;
        public System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.ComponentModel.IContainer components = null;
        public double autoScaleExtraX;
        public double autoScaleExtraY;
        public bool boolLoadFinished = false;
        public short licenseType;

        /// <summary>
        /// Creates the form's controls; the main window sets the rest before it shows the form.
        /// </summary>
        public OrderAddOffer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Disposes the designer's components (Dispose calls it first).
        /// </summary>
        private void DisposeComponents()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void InitializeComponent()
        {
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeaderNumber = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDate = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTitle = new System.Windows.Forms.ColumnHeader();
            this.labelNumber = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelTitle = new System.Windows.Forms.Label();
            this.textBoxNumber = new System.Windows.Forms.TextBox();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.textBoxTitle = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderNumber, this.columnHeaderDate, this.columnHeaderTitle });
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.MultiSelect = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.Location = new System.Drawing.Point(12, 12);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(360, 150);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.columnHeaderNumber.Width = 80;
            this.columnHeaderDate.Width = 80;
            this.columnHeaderTitle.Width = 180;
            System.Windows.Forms.Label[] labels = { labelNumber, labelDate, labelTitle };
            System.Windows.Forms.TextBox[] textBoxes = { textBoxNumber, textBoxDate, textBoxTitle };
            string[] names = { "Number", "Date", "Title" };
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].Name = "label" + names[i];
                labels[i].Location = new System.Drawing.Point(12, 173 + i * 26);
                labels[i].Size = new System.Drawing.Size(80, 20);
                textBoxes[i].Name = "textBox" + names[i];
                textBoxes[i].ReadOnly = true;
                textBoxes[i].Location = new System.Drawing.Point(98, 170 + i * 26);
                textBoxes[i].Size = new System.Drawing.Size(274, 20);
                this.Controls.Add(labels[i]);
                this.Controls.Add(textBoxes[i]);
            }
            this.buttonOK.Location = new System.Drawing.Point(216, 250);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Location = new System.Drawing.Point(297, 250);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(384, 285);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Name = "OrderAddOffer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OrderAddOffer_FormClosing);
            this.SetSelectedLanguage("");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The texts in the given language ("en"; any other gives the Swedish texts).
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            this.selectedLanguage = selectedLanguage;
            bool en = selectedLanguage == "en";
            this.Text = en ? "Offer" : "Offert";
            this.columnHeaderNumber.Text = this.labelNumber.Text = en ? "Number" : "Nummer";
            this.columnHeaderDate.Text = this.labelDate.Text = en ? "Date" : "Datum";
            this.columnHeaderTitle.Text = this.labelTitle.Text = en ? "Title" : "Rubrik";
            this.buttonOK.Text = "OK";
            this.buttonCancel.Text = en ? "Cancel" : "Avbryt";
        }

        /// <summary>
        /// The chosen offer's number, date and title go to the boxes the main window's OK reads.
        /// </summary>
        private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listView.SelectedItems.Count == 1)
            {
                textBoxNumber.Text = listView.SelectedItems[0].Text;
                textBoxDate.Text = listView.SelectedItems[0].SubItems[1].Text;
                textBoxTitle.Text = listView.SelectedItems[0].SubItems[2].Text;
            }
        }

        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// Closing only hides the form: the main window keeps it and shows it again.
        /// </summary>
        private void OrderAddOffer_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason == System.Windows.Forms.CloseReason.UserClosing)
            {
                e.Cancel = true;
                CloseForm();
            }
        }

        /// <summary>
        /// Hides the form and empties the list and the chosen offer for the next time.
        /// </summary>
        public void CloseForm()
        {
            this.Visible = false;
            listView.Items.Clear();
            textBoxNumber.Text = textBoxDate.Text = textBoxTitle.Text = "";
        }
    }
}
