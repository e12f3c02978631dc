/*
 * Plain data holders for the CustomerGroupMassAdd form: users with per-area access levels and
 * logging flags, payment terms, units, currencies with display and rounding settings, VAT rates,
 * price groups, database connection settings, countries, backup jobs, titles and standard
 * discounts. Every class uses the same pattern. A parameterless constructor gives each field a
 * default, and Copy(other) overwrites this instance's fields from another instance of the same
 * type. Copy never creates an object, so callers build or hold the target first and then copy into
 * it. Two short-backed enums supply the access levels and the transaction kinds.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CustomerGroupMassAdd : Form
    {
        private partial class Users2
        {
            /// <summary>
            /// A new Users2 grants nothing: every UserAccess field starts at None, every feature
            /// and logging flag at false, and the text fields at empty. Only Customer, Order, Bill,
            /// Payment, Document and Offer get a MaxSearchResults default here; Template,
            /// Verification, Company and Ticket have none.
            /// </summary>
            public Users2()
            {
                // One empty string is shared by the three text fields so that none of them starts
                // out null.
                string empty = string.Empty;
                UserName = empty;
                FullName = empty;
                Password = empty;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each search limit starts at 1, not 0. A fresh user's limits are all the same
                // small positive number until real values are copied in.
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
                // The flags from Print to ChangePassword are plain on/off feature rights, separate
                // from the graded UserAccess levels above.
                Print = false;
                Settings = false;
                Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
                Email = false;
                ChangePassword = false;
                // Log flags come in single and Multi pairs for select, update, insert and delete,
                // plus single flags for export, print and email.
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
            /// Copies every field the constructor sets, area by area, in the same order, so the
            /// target ends up equal to copy field by field. A null argument throws
            /// NullReferenceException on the first read. A new permission must be added both here
            /// and in the constructor, or copied users will keep a stale value for it.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                // The password string is assigned by reference, as is every other string field.
                // Strings are immutable, so later changes to either object stay independent.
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
        /// A payment term made of a display name and a day count. Days is a short, so it holds at
        /// most 32767, and it defaults to 0.
        /// </summary>
        private class Terms
        {
            public short Days;

            public string Name;

            /// <summary>
            /// An empty name and zero days make a term that adds nothing.
            /// </summary>
            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Both fields are overwritten; a null copy throws before anything is assigned.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit of measure with a full name and an abbreviation, both defaulting to empty
        /// strings.
        /// </summary>
        private class Units
        {
            public string Name;

            public string Abbreviation;

            public Units()
            {
                string empty = string.Empty;
                Name = empty;
                Abbreviation = empty;
            }

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike its sibling classes this one is public, so code outside the form can name
        /// CustomerGroupMassAdd.Currencies. Besides naming, it holds the formatting and rounding
        /// values for a currency.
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
            /// Defaults describe a currency shown after the amount (Suffix true) with 2 decimals.
            /// It is labelled by its abbreviation rather than its international code, uses a Round
            /// value of 1.0, has both RoundUp and RoundDown off, and has no divider. The divider
            /// text is preset to a single space, so enabling Divider alone still yields a usable
            /// separator. Ignore and Redebit start at 0.0.
            /// </summary>
            public Currencies()
            {
                string empty = string.Empty;
                International = empty;
                Name = empty;
                Abbreviation = empty;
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
            /// Copies all fifteen fields. Default is assigned before Round, which differs from the
            /// declaration order but not from the result, since each assignment is independent.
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

        /// <summary>
        /// A VAT rate as a name plus a float percentage, defaulting to an empty name and 0.
        /// </summary>
        private class Vats
        {
            public string Name;

            public float Percentage;

            public Vats()
            {
                Name = "";
                Percentage = 0f;
            }

            /// <summary>
            /// A null copy throws NullReferenceException on the first field read.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group is only a name, empty by default.
        /// </summary>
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

        /// <summary>
        /// Settings for one database connection: a display name, a file name, a data source,
        /// credentials, and connection flags with a timeout.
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

            /// <summary>
            /// Defaults turn on WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth, leave the username and password empty, and set ConnectTimeOut to
            /// 30.
            /// </summary>
            public DatabaseConnections()
            {
                string empty = string.Empty;
                Name = empty;
                FileName = empty;
                DataSource = empty;
                WindowsAuthentication = true;
                Username = empty;
                Password = empty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// All ten fields are copied, credentials included, so the target carries the same
            /// username and password as the source.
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

        /// <summary>
        /// A country with a currency stored as text. Copy duplicates that text and holds no
        /// Currencies object.
        /// </summary>
        private class Countries
        {
            public string Name;

            public string Currency;

            public Countries()
            {
                string empty = string.Empty;
                Name = empty;
                Currency = empty;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        /// <summary>
        /// A backup job made of a name, a target folder, and short codes for Frequency, Message and
        /// DatabaseNumber. Three bools pick what is included: the database, the settings and the
        /// users.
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

            /// <summary>
            /// Every code starts at 0 and every flag at false, so a new job includes nothing until
            /// its flags are set.
            /// </summary>
            public Backups()
            {
                string empty = string.Empty;
                Name = empty;
                Folder = empty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// All nine fields are copied, the folder path string included.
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

        /// <summary>
        /// A title is only a name, empty by default.
        /// </summary>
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
        /// A discount stored as a float percent, defaulting to 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0f;
            }

            /// <summary>
            /// Only Percent is copied; a null argument throws.
            /// </summary>
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Values follow declaration order on a short, from None = 0 to SelectAndPrint = 10.
        /// Inserting a member in the middle shifts every later value, which matters wherever these
        /// are stored or compared as numbers.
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
        /// Values are None = 0, Limited = 1 and Full = 2. Because default(UserAccess) is None, an
        /// access field that is never assigned also reads as None.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }
    }
}
