/*
 * Nested record classes and enums held inside the LoggedInUsers form: a per-user permission set,
 * plus small records for terms, units, currencies, VAT rates, price groups, database connections,
 * countries, backups, titles and standard discounts. Each class has a parameterless constructor
 * that gives every field a definite starting value, so no string starts as null, and a Copy method
 * that overwrites the receiver's fields with those of another instance of the same class. Because
 * Copy changes the receiver in place, every holder of that reference sees the new values, and the
 * receiver keeps no link to the source afterwards. Both enums are backed by short, and UserAccess
 * is the value type of the Users2 permission members.
 */
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class LoggedInUsers : Form
    {
        #region "Classes"

        private partial class Users2
        {
            /// <summary>
            /// A new Users2 grants nothing: every per-area permission starts at UserAccess.None and
            /// every feature and log flag at false, so an instance that is never filled in leaves
            /// its holder with no rights rather than leftover ones.
            /// </summary>
            public Users2()
            {
                // One shared empty string goes into the three text members, so UserName, FullName
                // and Password start as "" and not null.
                string e = "";
                this.UserName = e;
                this.FullName = e;
                this.Password = e;
                this.Admin = false;
                // PasswordCriteria starts at zero; this code gives that number no further meaning.
                this.PasswordCriteria = 0;
                // Each data area gets the same four levels (Read, SaveNew, SaveChanges, Delete),
                // but only Customer, Order, Bill, Payment, Document and Offer also carry a
                // MaxSearchResults member; Template, Verification, Company and Ticket have none.
                this.CustomerRead = LoggedInUsers.UserAccess.None;
                this.CustomerSaveNew = LoggedInUsers.UserAccess.None;
                this.CustomerSaveChanges = LoggedInUsers.UserAccess.None;
                this.CustomerDelete = LoggedInUsers.UserAccess.None;
                // The search limits start at 1, not 0, so a default user still has a positive
                // limit in every area that has one.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = LoggedInUsers.UserAccess.None;
                this.TemplateSaveNew = LoggedInUsers.UserAccess.None;
                this.TemplateSaveChanges = LoggedInUsers.UserAccess.None;
                this.TemplateDelete = LoggedInUsers.UserAccess.None;
                this.OrderRead = LoggedInUsers.UserAccess.None;
                this.OrderSaveNew = LoggedInUsers.UserAccess.None;
                this.OrderSaveChanges = LoggedInUsers.UserAccess.None;
                this.OrderDelete = LoggedInUsers.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = LoggedInUsers.UserAccess.None;
                this.BillSaveNew = LoggedInUsers.UserAccess.None;
                this.BillSaveChanges = LoggedInUsers.UserAccess.None;
                this.BillDelete = LoggedInUsers.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = LoggedInUsers.UserAccess.None;
                this.PaymentSaveNew = LoggedInUsers.UserAccess.None;
                this.PaymentSaveChanges = LoggedInUsers.UserAccess.None;
                this.PaymentDelete = LoggedInUsers.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = LoggedInUsers.UserAccess.None;
                this.VerificationSaveNew = LoggedInUsers.UserAccess.None;
                this.VerificationSaveChanges = LoggedInUsers.UserAccess.None;
                this.VerificationDelete = LoggedInUsers.UserAccess.None;
                this.CompanyRead = LoggedInUsers.UserAccess.None;
                this.CompanySaveNew = LoggedInUsers.UserAccess.None;
                this.CompanySaveChanges = LoggedInUsers.UserAccess.None;
                this.CompanyDelete = LoggedInUsers.UserAccess.None;
                this.TicketRead = LoggedInUsers.UserAccess.None;
                this.TicketSaveNew = LoggedInUsers.UserAccess.None;
                this.TicketSaveChanges = LoggedInUsers.UserAccess.None;
                this.TicketDelete = LoggedInUsers.UserAccess.None;
                this.DocumentRead = LoggedInUsers.UserAccess.None;
                this.DocumentSaveNew = LoggedInUsers.UserAccess.None;
                this.DocumentSaveChanges = LoggedInUsers.UserAccess.None;
                this.DocumentDelete = LoggedInUsers.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = LoggedInUsers.UserAccess.None;
                this.OfferSaveNew = LoggedInUsers.UserAccess.None;
                this.OfferSaveChanges = LoggedInUsers.UserAccess.None;
                this.OfferDelete = LoggedInUsers.UserAccess.None;
                this.OfferMaxSearchResults = 1;
                // Feature flags for printing, settings, backups, templates, mass update, export,
                // email and password change all start disabled.
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                // The Log flags match SqlTransactionType members by name (Select, MultiSelect,
                // Update and so on, with LogExport and LogPrint beside SelectAndExport and
                // SelectAndPrint); all start false.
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
            /// Overwrites each member the constructor sets with the value from copy, in the same
            /// order, including the password. Strings are shared by reference, which is harmless
            /// because .NET strings are immutable, and enums, numbers and bools are copied by
            /// value. A null argument throws NullReferenceException on the first read, before any
            /// field changes; passing the instance itself leaves it unchanged.
            /// </summary>
            public void Copy(LoggedInUsers.Users2 copy)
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
        /// Pairs a name with a day count; both fields are public, so callers read and write them
        /// directly.
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// Days is a short, so it holds values from -32768 to 32767, and nothing here rejects
            /// negatives.
            /// </summary>
            public short Days;
            public string Name;
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }
            /// <summary>
            /// Copies both fields from copy; a null argument throws before anything is changed.
            /// </summary>
            public void Copy(LoggedInUsers.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Holds a name and its abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string e = "";
                this.Name = e;
                this.Abbreviation = e;
            }
            /// <summary>
            /// Copies Name and Abbreviation from copy; a null argument throws
            /// NullReferenceException on the first read.
            /// </summary>
            public void Copy(LoggedInUsers.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Unlike the other records here, Currencies is public, so code outside the form can reach
        /// it as LoggedInUsers.Currencies.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public short Decimals;
            /// <summary>
            /// Round, Ignore and Redebit are doubles and Decimals is a short; this class stores
            /// them only and does no arithmetic with them.
            /// </summary>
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
            /// Defaults for a new currency: Suffix and UseAbbreviation true, Decimals 2, Round 1,
            /// RoundUp, RoundDown, Default, Divider and UseInternational false, and Ignore and
            /// Redebit 0. StringDivider starts as a single space even though Divider starts false.
            /// </summary>
            public Currencies()
            {
                string e = "";
                this.International = e;
                this.Name = e;
                this.Abbreviation = e;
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
            /// Copies all fifteen fields, including Default, so the receiver ends up with the same
            /// Default flag as the source.
            /// </summary>
            public void Copy(LoggedInUsers.Currencies copy)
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
        /// Percentage is a float and starts at 0; nothing here limits it to any range.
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
            /// Copies Name and Percentage from copy; a null argument throws before anything is
            /// changed.
            /// </summary>
            public void Copy(LoggedInUsers.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Holds only a name, which starts as an empty string.
        /// </summary>
        private class PriceGroup
        {
            public string Name;
            public PriceGroup()
            {
                this.Name = "";
            }
            /// <summary>
            /// Copies Name from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(LoggedInUsers.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Connection settings record; Password is kept as a plain string field.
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
            /// A new connection starts with WindowsAuthentication, IntegratedSecurity, UserInstance
            /// and UseUserForSQLAuth all true, ConnectTimeOut at 30, and empty Name, FileName,
            /// DataSource, Username and Password.
            /// </summary>
            public DatabaseConnections()
            {
                string e = "";
                this.Name = e;
                this.FileName = e;
                this.DataSource = e;
                this.WindowsAuthentication = true;
                this.Username = e;
                this.Password = e;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Copies all ten fields, including Username and Password, from copy; a null argument
            /// throws before anything is changed.
            /// </summary>
            public void Copy(LoggedInUsers.DatabaseConnections copy)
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
        /// Currency is a plain string and not a Currencies object, so copying a Countries copies
        /// only that text.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string e = "";
                this.Name = e;
                this.Currency = e;
            }
            /// <summary>
            /// Copies Name and Currency from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(LoggedInUsers.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup record; Frequency, Message and DatabaseNumber are shorts whose meanings are not
        /// set out here.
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
            /// Every number starts at 0 and every flag at false, so a new Backups has Overwrite,
            /// Database, Settings and Users all off.
            /// </summary>
            public Backups()
            {
                string e = "";
                this.Name = e;
                this.Folder = e;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }
            /// <summary>
            /// Copies all nine fields from copy; a null argument throws before anything is changed.
            /// </summary>
            public void Copy(LoggedInUsers.Backups copy)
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
        /// Holds only a name, which starts as an empty string.
        /// </summary>
        private class Titles
        {
            public string Name;
            public Titles()
            {
                this.Name = "";
            }
            /// <summary>
            /// Copies Name from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(LoggedInUsers.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Percent is a float and starts at 0; the class neither checks nor limits its range.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
            public StandardDiscounts()
            {
                this.Percent = 0;
            }
            /// <summary>
            /// Copies Percent from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(LoggedInUsers.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Backed by short, with explicit values 0 to 10. None is 0, which is also
        /// default(SqlTransactionType), so an unassigned field of this type reads as None.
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
        /// Backed by short, with values that rise from None (0) to Limited (1) to Full (2), so
        /// numeric comparison ranks the levels. None is also the enum's default value. A cast from
        /// any other short is not checked by the language and gives an unnamed value.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        #endregion
    }
}
