/*
 * Defines the enumerations and plain data holders nested in the StoredList form: users and their
 * permissions, terms, units, currencies, percentages, price groups, database connections,
 * countries, backups, titles and standard discounts. Each holder class pairs a parameterless
 * constructor that sets defaults with a Copy method that overwrites the instance's fields from
 * another instance of the same class. All state lives in public fields with no validation, so any
 * range or consistency rule must be enforced by the code that fills them. Copy keeps the target's
 * identity, so any other reference to that same object sees the new values.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace Ekonomi
{
    public partial class StoredList : Form
    {
        /// <summary>
        /// SQL operation kinds, backed by short with explicit values 0 to 10, so each member keeps
        /// its number even if members are reordered. A nested type without an access modifier is
        /// private to StoredList.
        /// </summary>
        enum SqlTransactionType : short
        {
            /// <summary>
            /// None is 0, which is also the enum's default value, so an unassigned field of this
            /// type reads as None.
            /// </summary>
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            /// <summary>
            /// SelectAndExport and SelectAndPrint come after the four basic operations. Each basic
            /// operation takes two consecutive numbers, odd for the single kind and even for the
            /// multi kind, so a multi kind's value is its single kind's value plus one.
            /// </summary>
            SelectAndExport = 9,
            SelectAndPrint = 10,
        }

        /// <summary>
        /// Access level for one permission. It is public, so it can be named outside the form.
        /// Values rise with the level (None 0, Limited 1, Full 2), so an ordered comparison such as
        /// level &gt;= UserAccess.Limited is true for both Limited and Full. None, being 0, is also
        /// what an unset field holds.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        /// <summary>
        /// One user's account data and permissions: a UserAccess level for each of Read, SaveNew,
        /// SaveChanges and Delete in every record area, a maximum search result count for six of
        /// those areas, and feature flags. The Log flags are named after the SqlTransactionType
        /// kinds, plus export, print and email.
        /// </summary>
        class Users2
        {
            /// <summary>
            /// The defaults deny everything: every UserAccess field is None, every bool is false
            /// and every max-search count is 1. An instance that is never filled in therefore
            /// grants no access and caps each search count at 1. The strings start empty rather
            /// than null.
            /// </summary>
            public Users2()
            {
                string EmptyString = "";
                UserName = EmptyString;
                FullName = EmptyString;
                Password = EmptyString;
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
            /// Assigns each field from copy. Strings are shared references, which is harmless
            /// because .NET strings are immutable, and all other fields are value types, so
            /// afterwards the two instances change independently. A null argument throws
            /// NullReferenceException at the first read, before any field is changed. Copying an
            /// instance onto itself leaves it unchanged. A new field must be added in the
            /// constructor, in the field list and here; otherwise Copy silently keeps the old
            /// value.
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
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// The max-search fields are int, unlike the short counters elsewhere in this file, so
            /// they can hold values up to 2,147,483,647.
            /// </summary>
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
        }

        /// <summary>
        /// A Name paired with a Days count. Days is a short, so it holds at most 32,767; the
        /// constructor starts it at 0 with an empty name.
        /// </summary>
        class Terms
        {
            public Terms()
            {
                Days = 0;
                Name = "";
            }
            /// <summary>
            /// Overwrites both fields from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
            public short Days;
            public string Name;
        }

        /// <summary>
        /// Name and Abbreviation both start as empty strings, so neither is null on a fresh
        /// instance unless it is later assigned null.
        /// </summary>
        class Units
        {
            public Units()
            {
                string EmptyString = "";
                Name = EmptyString;
                Abbreviation = EmptyString;
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
            public string Name;
            public string Abbreviation;
        }

        /// <summary>
        /// Currency settings. Unlike the other holder classes it is public, so it can be named
        /// outside StoredList.
        /// </summary>
        public class Currencies
        {
            /// <summary>
            /// Defaults are: Suffix and UseAbbreviation true, UseInternational false, Decimals 2,
            /// Round 1.0 with both RoundUp and RoundDown false, StringDivider a single space while
            /// Divider is false, and Ignore and Redebit 0.0. Default is false, so a new instance is
            /// not marked as the default currency.
            /// </summary>
            public Currencies()
            {
                string EmptyString = "";
                International = EmptyString;
                Name = EmptyString;
                Abbreviation = EmptyString;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1.0;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0.0;
                Redebit = 0.0;
            }
            /// <summary>
            /// Copies all fifteen fields, Default included, so a copy of the default currency is
            /// marked Default as well.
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
        }

        /// <summary>
        /// A Name paired with a Percentage. Percentage is a float, so a value such as 12.5 is
        /// stored exactly, but most decimal fractions are stored only approximately.
        /// </summary>
        class Vats
        {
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
            public string Name;
            public float Percentage;
        }

        /// <summary>
        /// Holds only a name, starting empty.
        /// </summary>
        class PriceGroup
        {
            public PriceGroup()
            {
                Name = "";
            }
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
            public string Name;
        }

        /// <summary>
        /// Settings for one database connection: a name, a file name, a data source, credentials,
        /// authentication flags and a timeout.
        /// </summary>
        class DatabaseConnections
        {
            /// <summary>
            /// The defaults turn on WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth, leave Username and Password empty and set ConnectTimeOut to 30.
            /// ConnectTimeOut is a short, so it cannot exceed 32,767.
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
            /// Copies all ten fields, Password included, as plain strings.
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
        }

        /// <summary>
        /// A country Name paired with a Currency string. The string is not linked to a Currencies
        /// object here, so nothing keeps it matching an existing currency.
        /// </summary>
        class Countries
        {
            public Countries()
            {
                string emptyString = "";
                Name = emptyString;
                Currency = emptyString;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
            public string Name;
            public string Currency;
        }

        /// <summary>
        /// One backup entry: a name, a Folder, the flags Database, Settings and Users, and the
        /// short values Frequency, Message and DatabaseNumber.
        /// </summary>
        class Backups
        {
            /// <summary>
            /// Every numeric field starts at 0 and every flag at false, so a new entry has an empty
            /// Folder and all three content flags off.
            /// </summary>
            public Backups()
            {
                string EmptyString = "";
                Name = EmptyString;
                Folder = EmptyString;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
            /// <summary>
            /// Copies all nine fields.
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
            public string Name;
            public string Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;
        }

        /// <summary>
        /// Holds only a name, starting empty.
        /// </summary>
        class Titles
        {
            public Titles()
            {
                Name = "";
            }
            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
            public string Name;
        }

        /// <summary>
        /// Holds one Percent value as a float, starting at 0; nothing here limits it to the range 0
        /// to 100.
        /// </summary>
        class StandardDiscounts
        {
            public StandardDiscounts()
            {
                Percent = 0;
            }
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
            public float Percent;
        }
    }
}
