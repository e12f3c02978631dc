/*
 * Holds nested data classes on the ApplicationFiles form for user permissions, payment terms,
 * units, currencies, VAT rates, price groups, database connections, countries, backups, titles and
 * standard discounts, plus two short-backed enums. Every class follows one pattern: the
 * parameterless constructor gives each field a starting value, and Copy overwrites the receiver's
 * fields with those of another instance. Copy creates nothing and returns nothing, so the caller
 * must already hold a target instance. Creating an instance and then calling Copy gives a separate
 * object whose later field changes do not touch the source.
 */
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Management;
using System.Text.RegularExpressions;
using Ekonomi;
using System.Management.Instrumentation;

namespace Ekonomi
{
    public partial class ApplicationFiles : Form
    {
        #region User Class

        private partial class Users2
        {
            /// <summary>
            /// Builds a user with no rights. Every per-area access level starts at UserAccess.None,
            /// every feature and log flag starts false, PasswordCriteria is 0 and the name and
            /// password strings are empty. For example, a fresh Users2 has OrderRead ==
            /// UserAccess.None and Export == false until a caller sets them.
            /// </summary>
            public Users2()
            {
                // One empty string is shared by the three text fields. Strings are immutable, so a
                // later change to one field does not affect the others.
                string e = "";
                UserName = e;
                FullName = e;
                Password = e;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The search limits start at 1, not 0. Only Customer, Order, Bill, Payment,
                // Document and Offer have a MaxSearchResults field here; Template, Verification,
                // Company and Ticket have only the four access levels.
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
                // Feature switches that are not tied to one record area. They are plain booleans
                // rather than UserAccess levels, so each one is simply on or off.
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
                // plus single flags for export, print and email. Their names run parallel to the
                // SqlTransactionType values at the end of the file.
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
            /// Copies every field the constructor sets, in the same order, from copy into this
            /// instance. The source is only read and is left unchanged. A null argument throws
            /// NullReferenceException on the first assignment, before anything is written. A field
            /// added to the constructor but not here keeps its previous value after Copy.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                // The password string is assigned as it is, so both instances hold the same string
                // value.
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
        #endregion

        #region Terms Class

        /// <summary>
        /// A payment term: a day count and its display name. The constructor starts with 0 days and
        /// an empty name.
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// A short, so the day count must stay within -32768 to 32767.
            /// </summary>
            public short Days;
            public string Name;
            public Terms()
            {
                Days = 0;
                Name = "";
            }
            /// <summary>
            /// Overwrites both fields from copy. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        } 
        #endregion

        #region Units Class

        /// <summary>
        /// A unit of measure with a full name and an abbreviation. Both start empty.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;
            public Units()
            {
                string e = "";
                Name = e;
                Abbreviation = e;
            }
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        } 
        #endregion

        #region Currency Class

        /// <summary>
        /// Formatting and rounding settings for one currency. This is the only public data class in
        /// the file; the others are private to the form.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            /// <summary>
            /// Defaults to true.
            /// </summary>
            public bool Suffix;
            /// <summary>
            /// A short that defaults to 2.
            /// </summary>
            public short Decimals;
            /// <summary>
            /// Defaults to 1, while RoundUp and RoundDown both default to false.
            /// </summary>
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            /// <summary>
            /// A boolean flag that starts false for a new currency.
            /// </summary>
            public bool Default;
            public bool Divider;
            /// <summary>
            /// Defaults to a single space, and Divider defaults to false.
            /// </summary>
            public string StringDivider;
            /// <summary>
            /// Together with UseAbbreviation, starts as false/true, so a new currency has
            /// UseAbbreviation set and UseInternational cleared.
            /// </summary>
            public bool UseInternational;
            public bool UseAbbreviation;
            /// <summary>
            /// Ignore and Redebit are doubles that both start at 0.
            /// </summary>
            public double Ignore;
            public double Redebit;
            /// <summary>
            /// A new instance has empty International, Name and Abbreviation, Suffix true, Decimals
            /// 2 and Round 1. All other flags are false except UseAbbreviation, which is true.
            /// </summary>
            public Currencies()
            {
                string e = "";
                International = e;
                Name = e;
                Abbreviation = e;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = @" ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }
            /// <summary>
            /// Assigns all fifteen declared fields. The order differs slightly from the
            /// declarations (Default comes right after Decimals), but no field is skipped.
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
        #endregion

        #region VAT Class

        /// <summary>
        /// A named VAT rate. Percentage is a single-precision float that starts at 0.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;
            public Vats()
            {
                Name = "";
                Percentage = 0.0f;
            }
            /// <summary>
            /// Overwrites the name and rate from copy. A null argument throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        } 

        #endregion
        
        #region Price Group Class

        /// <summary>
        /// A price group that carries only a name. The name starts as an empty string.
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

        #endregion

        #region Database Connection Class

        /// <summary>
        /// Settings for one database connection, held as separate fields rather than a single
        /// connection string.
        /// </summary>
        private class DatabaseConnections
        {
            public string Name;
            public string FileName;
            public string DataSource;
            /// <summary>
            /// WindowsAuthentication and IntegratedSecurity are separate booleans, and both default
            /// to true.
            /// </summary>
            public bool WindowsAuthentication;
            public string Username;
            /// <summary>
            /// The password is held as an ordinary string field and is copied as-is by Copy.
            /// </summary>
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// A short that defaults to 30.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;
            /// <summary>
            /// By default the connection has no name, file or data source, empty credentials, and
            /// all four boolean flags set to true.
            /// </summary>
            public DatabaseConnections()
            {
                string e = "";
                Name = e;
                FileName = e;
                DataSource = e;
                WindowsAuthentication = true;
                Username = e;
                Password = e;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }
            /// <summary>
            /// Copies all ten fields. Copying into an existing object replaces its credentials as
            /// well as its name and location.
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

        #endregion

        #region Country Class

        /// <summary>
        /// A country name paired with a currency stored as a string. Both start empty.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;
            public Countries()
            {
                string e = "";
                Name = e;
                Currency = e;
            }
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        #endregion

        #region Backup Class

        /// <summary>
        /// One backup job: a name, a target folder and several settings.
        /// </summary>
        private class Backups
        {
            public string Name;
            public string Folder;
            /// <summary>
            /// Frequency and Message are shorts that both start at 0.
            /// </summary>
            public short Frequency;
            public bool Overwrite;
            public short Message;
            /// <summary>
            /// Database, Settings and Users are three independent booleans. All three start false,
            /// so a new job has none of them set.
            /// </summary>
            public bool Database;
            public bool Settings;
            public bool Users;
            /// <summary>
            /// A short that starts at 0.
            /// </summary>
            public short DatabaseNumber;
            public Backups()
            {
                string e = "";
                Name = e;
                Folder = e;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }
            /// <summary>
            /// Overwrites all nine fields from copy. A null argument throws NullReferenceException.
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
        #endregion

        #region Title Class

        /// <summary>
        /// A title that holds only a name. The name starts empty.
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
        #endregion

        #region Standard Discounts Class

        /// <summary>
        /// A single discount percentage as a float that starts at 0.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;
            public StandardDiscounts()
            {
                Percent = 0.0f;
            }
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        #endregion

        /// <summary>
        /// Stored as a short. The values rise from None to Limited to Full, so a numeric comparison
        /// such as level &gt;= UserAccess.Limited is true for Limited and Full.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }

        /// <summary>
        /// Stored as a short. The values run from 0 to 10, with each Multi value directly after its
        /// single counterpart (Select 1, MultiSelect 2, and so on). The two combined select kinds
        /// come last.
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

    }
}
