/*
 * Defines the plain data types that the email form nests inside itself: a user with per-area
 * access levels and feature flags, payment terms, units, currencies, VAT rates, price groups,
 * database connections, countries, backup jobs, titles and standard discounts, plus two
 * short-backed enums. Every class follows one pattern: a parameterless constructor sets each field
 * to a default, and a Copy method overwrites this instance field by field from another instance.
 * No type calls another and there is no shared state, so the types can be created and copied in
 * any order. Copy changes the existing object in place rather than returning a new one, so any
 * reference already held to it sees the new values.
 */
using System;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class EmailView : Form {
        private partial class Users2 {

            /// <summary>
            /// Builds a user with no rights at all: every access level is UserAccess.None and every
            /// feature and log flag is false. This means a freshly constructed user can do nothing
            /// until its values are assigned or taken over with Copy. Each MaxSearchResults limit
            /// starts at 1, not 0.
            /// </summary>
            public Users2() {

                // One shared empty string, so the three text fields start empty rather than null;
                // code that reads their Length or compares them needs no null check.
                String NoString = "";

                this.UserName = NoString;
                this.FullName = NoString;
                this.Password = NoString;
                this.Admin = false;
                this.PasswordCriteria = 0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // The search limit starts at 1, as do the order, bill, payment, document and offer
                // limits below. Template, verification, company and ticket have no limit set in
                // this constructor.
                this.CustomerMaxSearchResults = 1;
                this.TemplateRead = UserAccess.None;
                this.TemplateSaveNew = UserAccess.None;
                this.TemplateSaveChanges = UserAccess.None;
                this.TemplateDelete = UserAccess.None;
                this.OrderRead = UserAccess.None;
                this.OrderSaveNew = UserAccess.None;
                this.OrderSaveChanges = UserAccess.None;
                this.OrderDelete = UserAccess.None;
                this.OrderMaxSearchResults = 1;
                this.BillRead = UserAccess.None;
                this.BillSaveNew = UserAccess.None;
                this.BillSaveChanges = UserAccess.None;
                this.BillDelete = UserAccess.None;
                this.BillMaxSearchResults = 1;
                this.PaymentRead = UserAccess.None;
                this.PaymentSaveNew = UserAccess.None;
                this.PaymentSaveChanges = UserAccess.None;
                this.PaymentDelete = UserAccess.None;
                this.PaymentMaxSearchResults = 1;
                this.VerificationRead = UserAccess.None;
                this.VerificationSaveNew = UserAccess.None;
                this.VerificationSaveChanges = UserAccess.None;
                this.VerificationDelete = UserAccess.None;
                this.CompanyRead = UserAccess.None;
                this.CompanySaveNew = UserAccess.None;
                this.CompanySaveChanges = UserAccess.None;
                this.CompanyDelete = UserAccess.None;
                this.TicketRead = UserAccess.None;
                this.TicketSaveNew = UserAccess.None;
                this.TicketSaveChanges = UserAccess.None;
                this.TicketDelete = UserAccess.None;
                this.DocumentRead = UserAccess.None;
                this.DocumentSaveNew = UserAccess.None;
                this.DocumentSaveChanges = UserAccess.None;
                this.DocumentDelete = UserAccess.None;
                this.DocumentMaxSearchResults = 1;
                this.OfferRead = UserAccess.None;
                this.OfferSaveNew = UserAccess.None;
                this.OfferSaveChanges = UserAccess.None;
                this.OfferDelete = UserAccess.None;
                this.OfferMaxSearchResults = 1;
                // The plain Boolean flags below cover single features with no access level, and
                // all default to false.
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
                this.BackupRemote = false;
                this.PrintTemplate = false;
                this.MassUpdate = false;
                this.Export = false;
                this.Email = false;
                this.ChangePassword = false;
                // The Log flags default to false, so a new user has no logging switched on for any
                // kind of action.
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
            /// Overwrites this user with every value of copy, including UserName and Password, so
            /// afterwards the two objects hold equal data but stay separate objects. A later
            /// assignment to one does not change the other. The strings are shared, which is
            /// harmless because .NET strings cannot be changed. A null copy throws
            /// NullReferenceException at the first line, before any field is written.
            /// </summary>
            public void Copy(Users2 copy) {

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
        /// Access level for each read, save-new, save-changes and delete right. Because it is
        /// backed by short with rising values, None 0 &lt; Limited 1 &lt; Full 2, a level can be
        /// tested with a comparison such as level &gt;= Limited. It can also be stored or cast as a
        /// 16-bit number.
        /// </summary>
        public enum UserAccess : short {
            None = 0,
            Limited = 1,
            Full = 2,
        }

        /// <summary>
        /// A named payment term with a day count. Days is Int16, so it holds at most 32767.
        /// </summary>
        private class Terms {
            public Int16 Days;
            public String Name;

            /// <summary>
            /// An empty name and zero days: a placeholder term until real values are set.
            /// </summary>
            public Terms() {
                this.Days = 0;
                this.Name = "";
            }

            /// <summary>
            /// Takes over both values of copy in place. A null copy throws before anything changes.
            /// </summary>
            public void Copy(Terms copy) {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit of measure with a full name and a short abbreviation, both starting empty.
        /// </summary>
        private class Units {
            public String Name;
            public String Abbreviation;

            public Units() {

                String NoString = "";

                this.Name = NoString;
                this.Abbreviation = NoString;

            }

            /// <summary>
            /// Replaces both strings with those of copy, sharing the string instances, which is
            /// harmless since strings cannot change.
            /// </summary>
            public void Copy(Units copy) {

                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;

            }

        }

        /// <summary>
        /// Formatting and rounding settings for one currency. Unlike most classes in this file it
        /// is public, so code outside EmailView can create and read it.
        /// </summary>
        public class Currencies {
            public String International;
            public String Name;
            public String Abbreviation;
            /// <summary>
            /// Suffix, UseAbbreviation and UseInternational are separate flags, so a caller must
            /// decide itself what to do when more than one of them is set.
            /// </summary>
            public Boolean Suffix;
            public Int16 Decimals;
            public Double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public Boolean Default;
            public Boolean Divider;
            public String StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;
            public Double Ignore;
            public Double Redebit;

            /// <summary>
            /// The defaults describe a symbol placed after the amount with two decimals. The
            /// abbreviation is used rather than the international code, and no rounding direction
            /// is chosen. Default is false, so a new currency is never the default one until that
            /// is set.
            /// </summary>
            public Currencies() {

                String NoString = "";

                this.International = NoString;
                this.Name = NoString;
                this.Abbreviation = NoString;
                this.Suffix = true;
                this.Decimals = 2;
                this.Default = false;
                // Round starts at 1 rather than 0. Code that divides an amount by this step would
                // otherwise divide by zero.
                this.Round = 1;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                // A single space is the preset text for StringDivider. The Divider flag starts
                // false, so this text is only held in place until that flag is turned on.
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                // Ignore and Redebit both start at zero.
                this.Ignore = 0;
                this.Redebit = 0;

            }

            /// <summary>
            /// Copies all fifteen fields of copy, including Default. Copying one currency onto
            /// another therefore also takes over which one is marked default.
            /// </summary>
            public void Copy(Currencies copy) {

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
        /// A named VAT rate held as a Single percentage. A new instance starts at 0 with an empty
        /// name.
        /// </summary>
        private class Vats {
            public String Name;
            public Single Percentage;

            public Vats() {

                String NoString = "";

                this.Name = NoString;
                this.Percentage = 0;

            }

            /// <summary>
            /// Takes over the name and percentage of copy in place.
            /// </summary>
            public void Copy(Vats copy) {

                this.Name = copy.Name;
                this.Percentage = copy.Percentage;

            }
        }

        /// <summary>
        /// A price group identified only by its name, which starts empty.
        /// </summary>
        private class PriceGroup {
            public String Name;

            public PriceGroup() {

                String NoString = "";

                this.Name = NoString;

            }

            public void Copy(PriceGroup copy) {

                this.Name = copy.Name;

            }
        }

        /// <summary>
        /// The settings for one named database connection: the file or data source, the kind of
        /// sign-in, the credentials, and a timeout.
        /// </summary>
        private class DatabaseConnections {
            public String Name;
            public String FileName;
            public String DataSource;
            public Boolean WindowsAuthentication;
            public String Username;
            public String Password;
            public Boolean IntegratedSecurity;
            public Boolean UserInstance;
            public Int16 ConnectTimeOut;
            public Boolean UseUserForSQLAuth;

            /// <summary>
            /// New connections default to Windows sign-in with integrated security and a user
            /// instance. ConnectTimeOut is 30 and UseUserForSQLAuth is true. The username and
            /// password stay empty until set.
            /// </summary>
            public DatabaseConnections() {

                string noString = "";

                this.Name = noString;
                this.FileName = noString;
                this.DataSource = noString;
                this.WindowsAuthentication = true;
                this.Username = noString;
                this.Password = noString;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = 30;
                this.UseUserForSQLAuth = true;

            }

            /// <summary>
            /// Copies all ten fields, Password among them, so the target ends up with the same
            /// credentials as copy.
            /// </summary>
            public void Copy(DatabaseConnections copy) {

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
        /// A country paired with a currency held as a string. No link to a Currencies object is
        /// made here.
        /// </summary>
        private class Countries {
            public String Name;
            public String Currency;

            public Countries() {

                String NoString = "";

                this.Name = NoString;
                this.Currency = NoString;

            }

            public void Copy(Countries copy) {

                this.Name = copy.Name;
                this.Currency = copy.Currency;

            }
        }

        /// <summary>
        /// One backup job: a name, a folder, numeric Frequency and Message settings, three flags
        /// choosing what to include, and a DatabaseNumber.
        /// </summary>
        private class Backups {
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
            /// A new backup job starts with nothing selected. Database, Settings and Users are all
            /// false, and every number is zero.
            /// </summary>
            public Backups() {

                String NoString = "";

                this.Name = NoString;
                this.Folder = NoString;
                this.Frequency = 0;
                this.Overwrite = false;
                this.Message = 0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = 0;
            }

            /// <summary>
            /// Takes over all nine values of copy in place. A null copy throws before any field
            /// changes.
            /// </summary>
            public void Copy(Backups copy) {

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
        /// A title that holds only a name, which starts as an empty string.
        /// </summary>
        private class Titles {
            public String Name;

            public Titles() {

                String NoString = "";

                this.Name = NoString;

            }

            public void Copy(Titles copy) {

                this.Name = copy.Name;

            }
        }

        /// <summary>
        /// One standard discount rate as a Single percent. A new instance starts at 0.
        /// </summary>
        private class StandardDiscounts {
            public Single Percent;

            public StandardDiscounts() {

                this.Percent = 0;

            }

            public void Copy(StandardDiscounts copy) {

                this.Percent = copy.Percent;

            }
        }

        /// <summary>
        /// The kinds of SQL action, backed by short. The values from 1 to 8 pair each single action
        /// with a Multi form: Select 1 and MultiSelect 2, Update 3 and MultiUpdate 4, and so on.
        /// SelectAndExport 9 and SelectAndPrint 10 join a select with a later step. The Users2 log
        /// flags carry matching names such as LogSelect and LogMultiSelect.
        /// </summary>
        private enum SqlTransactionType : short {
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

    }
}
