/*
 * Holds the plain data records that the ImageViewer form nests inside itself: user permissions,
 * payment terms, units, currencies, VAT rates, price groups, database connection settings,
 * countries, backup jobs, titles and standard discounts, plus two small Int16-backed enums. Every
 * record class works the same way: its parameterless constructor puts each field into a known
 * starting state, and its Copy method overwrites each field of the current instance from another
 * instance of the same class. Callers can therefore fill a fresh object with defaults, then load
 * it from another one without making a new reference. None of these classes hold shared or static
 * state.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImageViewer : Form
    {
        #region "Class, Structure"
        // Authentication
        private class Users2
        {
            /// <summary>
            /// Per-user permission record. It has ten areas (Customer, Template, Order, Bill,
            /// Payment, Verification, Company, Ticket, Document, Offer), each with four UserAccess
            /// fields: Read, SaveNew, SaveChanges and Delete. Six of those areas (Customer, Order,
            /// Bill, Payment, Document, Offer) also carry an int MaxSearchResults. Template,
            /// Verification, Company and Ticket have none.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Int16 with no enum attached; the constructor starts it at 0 and Copy carries it
            /// across unchanged.
            /// </summary>
            public Int16 PasswordCriteria;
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
            /// <summary>
            /// Plain on/off flags rather than UserAccess levels: nine feature flags from Print
            /// through ChangePassword, then eleven Log flags from LogSelect through LogEmail.
            /// </summary>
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
            /// Starts a user with no rights: empty strings, Admin false, every UserAccess field
            /// None and every flag false. Because None is the first enum member (value 0) and false
            /// is the bool default, most of these assignments match what the runtime would already
            /// store. They are kept explicit so the starting state is visible in one place.
            /// </summary>
            public Users2()
            {
                // One empty string is shared by the three text fields. Strings are immutable, so
                // sharing the instance cannot let one field change another.
                string strUsers = "";
                UserName = strUsers;
                FullName = strUsers;
                Password = strUsers;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each MaxSearchResults field starts at 1, not 0. This is the only place the
                // constructor departs from the type's default value, so a new record has a limit
                // of 1 rather than 0.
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
            /// Overwrites every field of this instance with the value held by the argument, in
            /// declaration order, and returns nothing. A null argument throws
            /// NullReferenceException on the first read. Because every field is a string, bool,
            /// int, Int16 or enum, the two objects share nothing that can later be changed through
            /// one of them. Any field added to the class needs its own line here and in the
            /// constructor, or Copy will silently leave it at its old value.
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

        // Terms
        private class Terms
        {
            /// <summary>
            /// Payment terms entry: an Int16 day count and a display name, both starting at 0 and
            /// empty.
            /// </summary>
            public Int16 Days;
            public string Name;

            /// <summary>
            /// Gives a blank entry, so code that reads Name before any load gets an empty string
            /// and not null.
            /// </summary>
            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Field-by-field overwrite from another Terms; a null argument throws before anything
            /// is changed.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        // Units
        private class Units
        {
            /// <summary>
            /// Unit of measure entry: a full name and an abbreviation, both plain strings.
            /// </summary>
            public string Name;
            public string Abbreviation;

            /// <summary>
            /// Both fields start as the same empty string, never null.
            /// </summary>
            public Units()
            {
                string strUnits = "";
                Name = strUnits;
                Abbreviation = strUnits;
            }

            /// <summary>
            /// Copies both strings from the argument; nothing is trimmed or validated.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        // Currencies
        public class Currencies
        {
            /// <summary>
            /// Currency formatting record. It is the only public class in this group, so code
            /// outside the form can reach it as ImageViewer.Currencies, and its Copy signature
            /// names that qualified type. RoundUp and RoundDown are separate booleans, and nothing
            /// here stops both from being true at once.
            /// </summary>
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            public Int16 Decimals;
            public double Round;
            public Boolean RoundUp;
            public Boolean RoundDown;
            public bool Default;
            public Boolean Divider;
            public string StringDivider;
            public Boolean UseInternational;
            public Boolean UseAbbreviation;
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// The defaults are not all zero or false. Suffix is true, Decimals is 2, Round is 1,
            /// StringDivider is a single space and UseAbbreviation is true. A new record therefore
            /// differs from an uninitialized one in those five fields. Default, Divider,
            /// UseInternational, RoundUp and RoundDown start false, and Ignore and Redebit start at
            /// 0.
            /// </summary>
            public Currencies()
            {
                string strCurrencies = "";
                International = strCurrencies;
                Name = strCurrencies;
                Abbreviation = strCurrencies;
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
            /// Assigns all fifteen fields from the argument. The order differs slightly from the
            /// declaration order (Default comes before Round), but each field is assigned once, so
            /// the order has no effect.
            /// </summary>
            public void Copy(ImageViewer.Currencies copy)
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

        // Vats
        private class Vats
        {
            /// <summary>
            /// VAT entry with a name and a float percentage that starts at 0. Neither the
            /// constructor nor Copy limits its range.
            /// </summary>
            public string Name;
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

        // Price Group
        private class PriceGroup
        {
            /// <summary>
            /// A single-name record; the constructor sets an empty string and Copy replaces it.
            /// </summary>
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

        // Database Connections
        private class DatabaseConnections
        {
            /// <summary>
            /// Connection settings record holding a name, a file name, a data source, credentials
            /// and several boolean switches. ConnectTimeOut is Int16, so it can hold values up to
            /// 32767.
            /// </summary>
            public string Name;
            public string FileName;
            public string DataSource;
            public bool WindowsAuthentication;
            public string Username;
            public string Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            public Int16 ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// WindowsAuthentication, IntegratedSecurity, UserInstance and UseUserForSQLAuth all
            /// start true, and ConnectTimeOut starts at 30. A fresh record is therefore not the
            /// same as one with every field left at its default value. The credential strings start
            /// empty.
            /// </summary>
            public DatabaseConnections()
            {
                string strDataConnections = "";
                Name = strDataConnections;
                FileName = strDataConnections;
                DataSource = strDataConnections;
                WindowsAuthentication = true;
                Username = strDataConnections;
                Password = strDataConnections;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password, so after the call the two
            /// records hold the same credential strings.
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

        // Countries
        private class Countries
        {
            /// <summary>
            /// Country entry whose Currency field is a plain string. Nothing here ties it to a
            /// Currencies object.
            /// </summary>
            public string Name;
            public string Currency;

            public Countries()
            {
                string strCountries = "";
                Name = strCountries;
                Currency = strCountries;
            }

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        // Backup
        private class Backups
        {
            /// <summary>
            /// Backup job record. Frequency, Message and DatabaseNumber are bare Int16 values
            /// starting at 0, with no enum to limit them. The Database, Settings and Users booleans
            /// start false.
            /// </summary>
            public string Name;
            public string Folder;
            public Int16 Frequency;
            public bool Overwrite;
            public Int16 Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public Int16 DatabaseNumber;

            /// <summary>
            /// Starts with empty Name and Folder, all three numbers at 0 and all three booleans
            /// false.
            /// </summary>
            public Backups()
            {
                string strBackups = "";
                Name = strBackups;
                Folder = strBackups;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields from the argument, as the other records' Copy methods do.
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

        // Titles
        private class Titles
        {
            /// <summary>
            /// Name-only record, built and copied the same way as PriceGroup.
            /// </summary>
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

        // Standard Discount
        private class StandardDiscounts
        {
            /// <summary>
            /// Holds a single float Percent that starts at 0. Neither the constructor nor Copy
            /// limits its range.
            /// </summary>
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            /// <summary>
            /// Replaces Percent with the argument's value; a null argument throws
            /// NullReferenceException.
            /// </summary>
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }
        #endregion

        #region "Enum"
        /// <summary>
        /// Backed by Int16 with implicit values counting up from None = 0 to SelectAndPrint = 10.
        /// Inserting or reordering a member shifts the number of every member after it, which
        /// matters to any code that casts these values or stores them as numbers.
        /// </summary>
        private enum SqlTransactionType : Int16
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
        /// Three access levels with implicit values None = 0, Limited = 1 and Full = 2, backed by
        /// Int16. Because None is 0, a default UserAccess value is None, matching the Users2
        /// constructor. Reordering the members would change that.
        /// </summary>
        public enum UserAccess : Int16
        {
            None,
            Limited,
            Full
        }
        #endregion
    }
}
