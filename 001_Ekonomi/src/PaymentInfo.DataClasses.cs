/*
 * Nested data classes for the PaymentInfo form, each holding one kind of record: user rights,
 * payment terms, units, currencies, VAT rates, price groups, database connection settings,
 * countries, backup jobs, titles and standard discounts, plus two short-backed enums. Every class
 * follows the same pattern: a parameterless constructor puts each field at a known default, and
 * Copy overwrites every field of the instance it is called on with the matching field of another
 * instance. The instance you copy into keeps its identity, so anything already holding a reference
 * to it sees the new values. No class here talks to a database or the UI.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using PrintDialog = System.Windows.Forms.PrintDialog;

namespace Ekonomi
{
    public partial class PaymentInfo : Form
    {
        /// <summary>
        /// Per-user rights record: for each data area it holds four UserAccess levels (read, save
        /// new, save changes, delete), and for five of the areas a maximum search result count.
        /// After those come plain Boolean switches for other features and Boolean log flags. Its
        /// fields and its Copy statements are kept in the same order, so when a field is added it
        /// must be added to the constructor and to Copy as well, or copies will silently keep the
        /// old value.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public Boolean Admin;
            /// <summary>
            /// Int16 holding a number whose meaning is not set here; the constructor starts it at
            /// 0.
            /// </summary>
            public Int16 PasswordCriteria;
            /// <summary>
            /// Each UserAccess field holds one of three ordered levels, None, Limited or Full,
            /// which are 0, 1 and 2 underneath.
            /// </summary>
            public PaymentInfo.UserAccess CustomerRead;
            public PaymentInfo.UserAccess CustomerSaveNew;
            public PaymentInfo.UserAccess CustomerSaveChanges;
            public PaymentInfo.UserAccess CustomerDelete;
            /// <summary>
            /// Int32 count for the customer area; the constructor starts it at 1, not 0, like the
            /// other four MaxSearchResults fields.
            /// </summary>
            public Int32 CustomerMaxSearchResults;
            public PaymentInfo.UserAccess TemplateRead;
            public PaymentInfo.UserAccess TemplateSaveNew;
            public PaymentInfo.UserAccess TemplateSaveChanges;
            public PaymentInfo.UserAccess TemplateDelete;
            public PaymentInfo.UserAccess OrderRead;
            public PaymentInfo.UserAccess OrderSaveNew;
            public PaymentInfo.UserAccess OrderSaveChanges;
            public PaymentInfo.UserAccess OrderDelete;
            public Int32 OrderMaxSearchResults;
            public PaymentInfo.UserAccess BillRead;
            public PaymentInfo.UserAccess BillSaveNew;
            public PaymentInfo.UserAccess BillSaveChanges;
            public PaymentInfo.UserAccess BillDelete;
            public Int32 BillMaxSearchResults;
            public PaymentInfo.UserAccess PaymentRead;
            public PaymentInfo.UserAccess PaymentSaveNew;
            public PaymentInfo.UserAccess PaymentSaveChanges;
            public PaymentInfo.UserAccess PaymentDelete;
            public Int32 PaymentMaxSearchResults;
            public PaymentInfo.UserAccess VerificationRead;
            public PaymentInfo.UserAccess VerificationSaveNew;
            public PaymentInfo.UserAccess VerificationSaveChanges;
            public PaymentInfo.UserAccess VerificationDelete;
            public PaymentInfo.UserAccess CompanyRead;
            public PaymentInfo.UserAccess CompanySaveNew;
            public PaymentInfo.UserAccess CompanySaveChanges;
            public PaymentInfo.UserAccess CompanyDelete;
            public PaymentInfo.UserAccess TicketRead;
            public PaymentInfo.UserAccess TicketSaveNew;
            public PaymentInfo.UserAccess TicketSaveChanges;
            public PaymentInfo.UserAccess TicketDelete;
            public PaymentInfo.UserAccess DocumentRead;
            public PaymentInfo.UserAccess DocumentSaveNew;
            public PaymentInfo.UserAccess DocumentSaveChanges;
            public PaymentInfo.UserAccess DocumentDelete;
            public Int32 DocumentMaxSearchResults;
            public PaymentInfo.UserAccess OfferRead;
            public PaymentInfo.UserAccess OfferSaveNew;
            public PaymentInfo.UserAccess OfferSaveChanges;
            public PaymentInfo.UserAccess OfferDelete;
            public Int32 OfferMaxSearchResults;
            /// <summary>
            /// From here to ChangePassword are single on/off rights with no access level; each
            /// starts false.
            /// </summary>
            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;
            public Boolean BackupRemote;
            public Boolean PrintTemplate;
            public Boolean MassUpdate;
            public Boolean Export;
            public Boolean Email;
            public Boolean ChangePassword;
            /// <summary>
            /// Log flags, one per kind of operation; each starts false, so a new record has every
            /// one turned off.
            /// </summary>
            public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
            public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;
            public Boolean LogExport;
            public Boolean LogPrint;
            public Boolean LogEmail;
            
            /// <summary>
            /// Builds a record with the fewest rights: empty strings, no Admin, UserAccess.None
            /// everywhere, every Boolean false and each MaxSearchResults at 1.
            /// </summary>
            public Users2()
            {
                // One local empty string is assigned to all three text fields, so none of them
                // start as null and callers can read them without a null check.
                String Empty = "";
                this.UserName = Empty;
                this.FullName = Empty;
                this.Password = Empty;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = PaymentInfo.UserAccess.None;
                this.CustomerSaveNew = PaymentInfo.UserAccess.None;
                this.CustomerSaveChanges = PaymentInfo.UserAccess.None;
                this.CustomerDelete = PaymentInfo.UserAccess.None;
                // Starting at 1 instead of 0 keeps the five search limits above zero even for a
                // blank user.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = PaymentInfo.UserAccess.None;
                this.TemplateSaveNew = PaymentInfo.UserAccess.None;
                this.TemplateSaveChanges = PaymentInfo.UserAccess.None;
                this.TemplateDelete = PaymentInfo.UserAccess.None;
                this.OrderRead = PaymentInfo.UserAccess.None;
                this.OrderSaveNew = PaymentInfo.UserAccess.None;
                this.OrderSaveChanges = PaymentInfo.UserAccess.None;
                this.OrderDelete = PaymentInfo.UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = PaymentInfo.UserAccess.None;
                this.BillSaveNew = PaymentInfo.UserAccess.None;
                this.BillSaveChanges = PaymentInfo.UserAccess.None;
                this.BillDelete = PaymentInfo.UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = PaymentInfo.UserAccess.None;
                this.PaymentSaveNew = PaymentInfo.UserAccess.None;
                this.PaymentSaveChanges = PaymentInfo.UserAccess.None;
                this.PaymentDelete = PaymentInfo.UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = PaymentInfo.UserAccess.None;
                this.VerificationSaveNew = PaymentInfo.UserAccess.None;
                this.VerificationSaveChanges = PaymentInfo.UserAccess.None;
                this.VerificationDelete = PaymentInfo.UserAccess.None;
                this.CompanyRead = PaymentInfo.UserAccess.None;
                this.CompanySaveNew = PaymentInfo.UserAccess.None;
                this.CompanySaveChanges = PaymentInfo.UserAccess.None;
                this.CompanyDelete = PaymentInfo.UserAccess.None;
                this.TicketRead = PaymentInfo.UserAccess.None;
                this.TicketSaveNew = PaymentInfo.UserAccess.None;
                this.TicketSaveChanges = PaymentInfo.UserAccess.None;
                this.TicketDelete = PaymentInfo.UserAccess.None;
                this.DocumentRead = PaymentInfo.UserAccess.None;
                this.DocumentSaveNew = PaymentInfo.UserAccess.None;
                this.DocumentSaveChanges = PaymentInfo.UserAccess.None;
                this.DocumentDelete = PaymentInfo.UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = PaymentInfo.UserAccess.None;
                this.OfferSaveNew = PaymentInfo.UserAccess.None;
                this.OfferSaveChanges = PaymentInfo.UserAccess.None;
                this.OfferDelete = PaymentInfo.UserAccess.None;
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
            /// Overwrites every field of this record with the values from copy; the argument is the
            /// source, not the target. Passing null throws a NullReferenceException on the first
            /// line, before any field changes. Since every field is a value type or an immutable
            /// string, afterwards the two records share no state that one could change through the
            /// other.
            /// </summary>
            public void Copy(PaymentInfo.Users2 copy)
            {
                // Statements follow the field declaration order one to one, which makes a missing
                // field easy to spot when comparing the lists.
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
        /// Payment terms: a name and a number of days, held as Int16, which gives a range of -32768
        /// to 32767.
        /// </summary>
        private class Terms
        {
            public Int16 Days;
            public String Name;
            
            /// <summary>
            /// Starts with 0 days and an empty name.
            /// </summary>
            public Terms()
            {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Copies both fields from copy into this instance; a null argument throws before
            /// either field changes.
            /// </summary>
            public void Copy(PaymentInfo.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Unit record with a full name and an abbreviation, both starting as empty strings.
        /// </summary>
        private class Units
        {
            public String Name;
            public String Abbreviation;
            
            public Units()
            {
                String Empty = "";
                this.Name = Empty;
                this.Abbreviation = Empty;
            }

            /// <summary>
            /// Copies the name and the abbreviation from copy; a null argument throws.
            /// </summary>
            public void Copy(PaymentInfo.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Currency formatting settings. This class is public while the other record classes here
        /// are private, so it can appear in members visible outside PaymentInfo. Its constructor
        /// defaults differ from plain zero or false on several fields, so a new instance is not an
        /// all-blank record.
        /// </summary>
        public class Currencies
        {
            public String International;
            public String Name;
            public String Abbreviation;
            public Boolean Suffix;
            public Int16 Decimals;
            /// <summary>
            /// Double, starts at 1; RoundUp and RoundDown are separate flags, so both can be false
            /// at once, which is the default.
            /// </summary>
            public Double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public Boolean Default;
            public Boolean Divider;
            /// <summary>
            /// Text used when Divider is on; it starts as a single space and keeps that value even
            /// while Divider is false.
            /// </summary>
            public String StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are Doubles that both start at 0.
            /// </summary>
            public Double Ignore;
            public Double Redebit;

            /// <summary>
            /// Defaults: Suffix true, 2 decimals, Round 1, UseAbbreviation true, UseInternational
            /// false, Default false, no divider, and empty International, Name and Abbreviation
            /// strings.
            /// </summary>
            public Currencies()
            {
                String Empty = "";
                this.International = Empty;
                this.Name = Empty;
                this.Abbreviation = Empty;
                // Set to true by default, so a new currency starts with Suffix on unless the
                // caller changes it.
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                // Assigned after Default; the order has no effect because each field is set on its
                // own.
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                // A single space here, not an empty string, so turning Divider on without setting
                // this field still inserts a visible separator.
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0;
                this.Redebit = 0;
            }

            /// <summary>
            /// Copies all fifteen fields, including the Default flag, so copying a currency that is
            /// marked Default onto another makes the target marked Default too.
            /// </summary>
            public void Copy(PaymentInfo.Currencies copy)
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
        /// VAT rate: a name and a Single percentage, starting at an empty name and 0.
        /// </summary>
        private class Vats
        {
            public String Name;
            /// <summary>
            /// Single keeps about seven significant digits, enough for rates such as 25 or 12.5.
            /// </summary>
            public Single Percentage;
            
            public Vats()
            {
                this.Name = "";
                this.Percentage = 0;
            }

            /// <summary>
            /// Copies the name and the percentage from copy; the float value is copied exactly,
            /// with no rounding.
            /// </summary>
            public void Copy(PaymentInfo.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// Price group with only a name, starting as an empty string.
        /// </summary>
        private class PriceGroup
        {
            public String Name;
            
            public PriceGroup()
            {
                this.Name = "";
            }

            public void Copy(PaymentInfo.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Settings for one database connection. The constructor turns WindowsAuthentication,
        /// IntegratedSecurity, UserInstance and UseUserForSQLAuth on and leaves Username and
        /// Password empty.
        /// </summary>
        private class DatabaseConnections
        {
            public String Name;
            public String FileName;
            public String DataSource;
            public Boolean WindowsAuthentication;
            public String Username;
            public String Password;
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            /// <summary>
            /// Int16 timeout value; the constructor sets it to 30.
            /// </summary>
            public Int16 ConnectTimeOut;
            public Boolean UseUserForSQLAuth;
            
            /// <summary>
            /// All four Boolean switches start true while the login text fields start empty, so a
            /// new instance stays consistent with not needing a user name.
            /// </summary>
            public DatabaseConnections()
            {
                String Empty = "";
                this.Name = Empty;
                this.FileName = Empty;
                this.DataSource = Empty;
                this.WindowsAuthentication = true;
                this.Username = Empty;
                this.Password = Empty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password as they stand, from copy into
            /// this instance.
            /// </summary>
            public void Copy(PaymentInfo.DatabaseConnections copy)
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
        /// Country record: a name and a currency string, both starting empty. The currency is kept
        /// as text, not as a Currencies reference, so copying a country never shares a Currencies
        /// object.
        /// </summary>
        private class Countries
        {
            public String Name;
            public String Currency;
            
            public Countries()
            {
                String Empty = "";
                this.Name = Empty;
                this.Currency = Empty;
            }

            public void Copy(PaymentInfo.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// Backup job settings: name, target folder, Int16 frequency and message values, an
        /// overwrite switch, three Boolean switches for what is included, and an Int16 database
        /// number.
        /// </summary>
        private class Backups
        {
            public String Name;
            public String Folder;
            public Int16 Frequency;
            public Boolean Overwrite;
            public Int16 Message;
            public Boolean Database;
            public Boolean Settings;
            public Boolean Users;
            public Int16 DatabaseNumber;

            /// <summary>
            /// Every field starts at empty, 0 or false, so a new job includes nothing until
            /// Database, Settings or Users is turned on.
            /// </summary>
            public Backups()
            {
                String Empty = "";
                this.Name = Empty;
                this.Folder = Empty;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from copy; a null argument throws before anything changes.
            /// </summary>
            public void Copy(PaymentInfo.Backups copy)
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
        /// Title record with only a name, starting as an empty string.
        /// </summary>
        private class Titles
        {
            public String Name;
            
            public Titles()
            {
                this.Name = "";
            }

            public void Copy(PaymentInfo.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Standard discount holding a single percentage as a Single.
        /// </summary>
        private class StandardDiscounts
        {
            /// <summary>
            /// Starts at 0; no range is enforced here, so negative values or values over 100 are
            /// accepted as given.
            /// </summary>
            public Single Percent;
            
            public StandardDiscounts()
            {
                this.Percent = 0;
            }

            /// <summary>
            /// Copies the percentage from copy; a null argument throws.
            /// </summary>
            public void Copy(PaymentInfo.StandardDiscounts copy)
            {
                this.Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Kinds of SQL operation, backed by short. Each member has an explicit number, so
        /// reordering the lines does not change the values.
        /// </summary>
        private enum SqlTransactionType : short
        {
            /// <summary>
            /// 0 is None, which is also what default(SqlTransactionType) gives for an uninitialised
            /// field.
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
            SelectAndExport = 9,
            SelectAndPrint = 10,
        }

        /// <summary>
        /// Access levels used by the Users2 rights fields, backed by short. The members have no
        /// explicit numbers, so they are 0, 1 and 2 in declaration order, and inserting a member in
        /// the middle would shift the later values.
        /// </summary>
        public enum UserAccess : short
        {
            /// <summary>
            /// None is 0, so default(UserAccess) and a zeroed field both mean no access, matching
            /// what the Users2 constructor assigns.
            /// </summary>
            None,
            Limited,
            Full
        }
    }
}
