/*
 * Declares the plain data holders nested in the ShowListView form: user permission sets, payment
 * terms, units, currencies, VAT rates, price groups, database connection settings, countries,
 * backup profiles, titles and standard discounts, plus two short-backed enums. Every class here
 * follows the same pattern: a parameterless constructor that sets each field to a starting value,
 * and a Copy method that overwrites each field of the current instance with the matching field of
 * another instance. Copy keeps the target object itself, so any variable already pointing at it
 * sees the new values. Adding a field to one of these classes means updating both its constructor
 * and its Copy method.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ShowListView : Form
    {
        #region Classes

        #region Users2

        /// <summary>
        /// Access to different modules for users
        /// </summary>
        private class Users2
        {
            /// <summary>
            /// Identity fields of the user. The constructor starts UserName, FullName and Password
            /// as empty strings, and Copy transfers them unchanged.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Starts at 0 in the constructor. This class does not check or interpret the value.
            /// </summary>
            public short PasswordCriteria;

            /// <summary>
            /// Each module has four UserAccess fields: read, save new, save changes and delete. The
            /// constructor sets all of them to UserAccess.None (0), so a freshly built Users2
            /// grants no module access until values are assigned or copied in.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// Only Customer, Order, Bill, Payment, Document and Offer have a MaxSearchResults
            /// limit. Template, Verification, Company and Ticket have no such field. The
            /// constructor starts each limit at 1, not 0.
            /// </summary>
            public int CustomerMaxSearchResults;

            /// <summary>
            /// The Template group has the four access fields but no search-result limit.
            /// </summary>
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

            /// <summary>
            /// Verification, Company and Ticket follow the Template pattern: four access fields and
            /// no search limit.
            /// </summary>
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
            /// Feature switches for printing, settings, backup, print templates, mass update,
            /// export and email. They are plain booleans rather than UserAccess levels, so each one
            /// is either granted or not, and all start false.
            /// </summary>
            public bool Print;
            public bool Settings;

            public bool Backup;
            public bool BackupRemote;

            public bool PrintTemplate;

            public bool MassUpdate;

            public bool Export;

            public bool Email;

            /// <summary>
            /// The Log flags from LogSelect to LogMultiDelete have the same names as the
            /// SqlTransactionType members Select to MultiDelete. LogExport, LogPrint and LogEmail
            /// follow them. All start false.
            /// </summary>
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
            /// Builds a user with no rights at all: strings are empty, Admin is false, every
            /// UserAccess field is None, every boolean is false, and every search limit is 1.
            /// </summary>
            public Users2()
            {
                // All string fields receive the same empty string instance. Strings are immutable,
                // so later assigning one field does not change the others.
                var sReset = "";
                UserName = sReset;
                FullName = sReset;
                Password = sReset;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The search limits start at 1, the only non-zero numeric defaults in Users2.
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
            /// Assigns every field from the argument, in declaration order. If the argument is
            /// null, the first line throws NullReferenceException before any field changes. Passing
            /// the instance itself leaves it unchanged. A field left out of this method would keep
            /// its old value after a copy.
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

        #endregion

        #region Terms

        /// <summary>
        /// Payment terms
        /// </summary>
        private class Terms
        {
            /// <summary>
            /// A short holds up to 32767. The constructor starts it at 0.
            /// </summary>
            public short Days; //How many days they are valid
            public string Name; //Name of the payment term

            /// <summary>
            /// A new term starts with 0 days and an empty name.
            /// </summary>
            public Terms()
            {
                Days = 0;
                Name = "";
            }

            /// <summary>
            /// Copies Days and Name from the argument. A null argument throws before either field
            /// changes.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }
        }

        #endregion

        #region Units

        /// <summary>
        /// Units that can be used on orders/invoices
        /// </summary>
        private class Units
        {
            /// <summary>
            /// Both strings start empty in the constructor and are never null unless assigned so
            /// later.
            /// </summary>
            public string Name; //Name of the unit
            public string Abbreviation; //Abbreviatino fo the unit

            /// <summary>
            /// The two string fields share one empty string instance, as in the other constructors
            /// here.
            /// </summary>
            public Units()
            {
                var sReset = "";
                Name = sReset;
                Abbreviation = sReset;
            }

            /// <summary>
            /// Copies both fields. A null argument throws on the first assignment.
            /// </summary>
            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }
        }

        #endregion

        #region Currencies

        /// <summary>
        /// Available currencies
        /// </summary>
        public class Currencies
        {
            /// <summary>
            /// With the constructor defaults (UseInternational false, UseAbbreviation true), a new
            /// currency is set up to present its Abbreviation rather than International or Name.
            /// </summary>
            public string International; //International name of the currency. Example: USD for United States Dollar
            public string Name; //Name of the currency if 'International' is not go be used
            public string Abbreviation; //For example: $ for dollars or kr for Swedish Kronor and so on
            /// <summary>
            /// The constructor starts Suffix as true.
            /// </summary>
            public bool Suffix; //Wether the currency if before or after the amount
            /// <summary>
            /// The constructor starts Decimals at 2. A short, so negative values are not blocked by
            /// this class.
            /// </summary>
            public short Decimals;//Decimals that the currency nows of
            /// <summary>
            /// The constructor starts Round at 1. RoundUp and RoundDown both start false, so a new
            /// currency starts in the no-rounding state described here.
            /// </summary>
            public double Round; //If the rows on invoices/orders should be rounded. 1 means no round and at 0,5 the round function will round up or down depending on the other values
            public bool RoundUp; //If to round numbers upward
            public bool RoundDown;//If to round numbers downward
            /// <summary>
            /// The constructor starts Default as false. Nothing in this class keeps only one
            /// currency marked as default.
            /// </summary>
            public bool Default; //Wether the currency is the default for the version of Ekonomi
            /// <summary>
            /// Divider starts false, while StringDivider starts as a single space. Turning Divider
            /// on without changing StringDivider therefore uses a space.
            /// </summary>
            public bool Divider;//If divider should be used after three decimals
            public string StringDivider;//The divider string symbol
            public bool UseInternational;//Use international name for presentation
            public bool UseAbbreviation; //Use Abbreviation for presentation
            /// <summary>
            /// Ignore and Redebit both start at 0.
            /// </summary>
            public double Ignore; //If the result is less than this number it will be shown as 0,00
            public double Redebit;//How much discounted the customer will get when bills and payments are redebited

            /// <summary>
            /// Sets the defaults listed on the fields. String fields share one empty string
            /// instance.
            /// </summary>
            public Currencies()
            {
                var sReset = "";
                International = sReset;
                Name = sReset;
                Abbreviation = sReset;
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
            /// Copies all fifteen fields, including Default, so copying a default currency into
            /// another instance also marks the target as default.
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

        #region Vats

        /// <summary>
        /// Holds information about vats
        /// </summary>
        private class Vats
        {
            /// <summary>
            /// Name starts empty and Percentage starts at 0 in the constructor.
            /// </summary>
            public string Name;
            /// <summary>
            /// Stored as a float. This class does not fix whether values are whole percentages or
            /// fractions.
            /// </summary>
            public float Percentage;

            /// <summary>
            /// A new VAT entry has an empty name and a 0 percentage.
            /// </summary>
            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            /// <summary>
            /// Copies Name and Percentage. A null argument throws before either changes.
            /// </summary>
            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }
        }

        #endregion

        #region PriceGroup

        /// <summary>
        /// Holds information about price groups
        /// </summary>
        private class PriceGroup
        {
            /// <summary>
            /// The single field, starting as an empty string.
            /// </summary>
            public string Name;

            /// <summary>
            /// Sets Name to an empty string.
            /// </summary>
            public PriceGroup()
            {
                Name = "";
            }

            /// <summary>
            /// Copies Name. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }
        }

        #endregion

        #region DatabaseConnections

        /// <summary>
        /// Holds information about different database connections
        /// </summary>
        private class DatabaseConnections
        {
            /// <summary>
            /// Name starts empty, like every string field of this class.
            /// </summary>
            public string Name; //Name of the connection that the user will see as 'Get connection'

            /// <summary>
            /// Starts empty in the constructor. This class does not add or check any prefix.
            /// </summary>
            public string FileName; //If the connection is file based then this SHOULD already include "|DataDirectory|" if "AttachThisFile" is true

            /// <summary>
            /// DataSource, Username and Password all start as empty strings.
            /// </summary>
            public string DataSource; //IP-adress and instance name Example: 192.168.1.3\INSTANCENAME
            /// <summary>
            /// The constructor starts WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth all as true. A new connection therefore starts with those options
            /// on and an empty username and password.
            /// </summary>
            public bool WindowsAuthentication; //Windows authentication or MS SQL authentication
            public string Username; //Username for MS SQL
            public string Password; //Password for MS SQL

            public bool IntegratedSecurity; //Makes the user instance possible
            public bool UserInstance;
            /// <summary>
            /// A short, started at 30 by the constructor. No other field depends on it within this
            /// class.
            /// </summary>
            public short ConnectTimeOut; //For network based connections (Only)

            /// <summary>
            /// Starts true together with the other authentication flags.
            /// </summary>
            public bool UseUserForSQLAuth; //"Integrated Security=True;" in connectionstring

            /// <summary>
            /// Sets the defaults noted on the fields. All five string fields share one empty string
            /// instance.
            /// </summary>
            public DatabaseConnections()
            {
                var sReset = "";
                Name = sReset;
                FileName = sReset;
                DataSource = sReset;
                WindowsAuthentication = true;
                Username = sReset;
                Password = sReset;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password as they stand. A null
            /// argument throws before any field changes.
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

        #region Countries

        /// <summary>
        /// Holds information about countries
        /// </summary>
        private class Countries
        {
            /// <summary>
            /// Both fields are strings. Currency here is text, not a reference to a Currencies
            /// object, so nothing links the two automatically.
            /// </summary>
            public string Name;
            public string Currency;

            /// <summary>
            /// Starts Name and Currency as empty strings.
            /// </summary>
            public Countries()
            {
                var sReset = "";
                Name = sReset;
                Currency = sReset;
            }

            /// <summary>
            /// Copies Name and Currency. A null argument throws on the first assignment.
            /// </summary>
            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }
        }

        #endregion

        #region Backups

        /// <summary>
        /// Holds information about backup profiles
        /// </summary>
        private class Backups
        {
            /// <summary>
            /// Name and Folder start empty in the constructor. Folder is not checked here for
            /// existence or format.
            /// </summary>
            public string Name; //Name of the backup profile
            public string Folder; //Where the backup sould be done
            /// <summary>
            /// A short, started at 0. The unit or scale is not defined in this class.
            /// </summary>
            public short Frequency; //How often backup should be made
            public bool Overwrite; //If an existing backup is to be overwritten
            /// <summary>
            /// Stored as a short, so values outside the three listed ones are not rejected here.
            /// The constructor starts it at 0.
            /// </summary>
            public short Message;  //No messages = 0, Message if unable to make backup = 1, Message when backup is done = 2
            /// <summary>
            /// Database, Settings and Users all start false, so a new profile selects nothing to
            /// back up.
            /// </summary>
            public bool Database;//Set to true for database backup
            public bool Settings;//Set to true for settings file backup
            public bool Users;//Set to true for users file backup
            /// <summary>
            /// Starts at 0. This class does not check it against the size of any list.
            /// </summary>
            public short DatabaseNumber;//Database to backup from List EnvDatabaseConnections

            /// <summary>
            /// Builds an empty profile: empty strings, zero numbers and all booleans false,
            /// Overwrite included.
            /// </summary>
            public Backups()
            {
                var sReset = "";
                Name = sReset;
                Folder = sReset;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            /// <summary>
            /// Copies all nine fields. A null argument throws before any field changes.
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

        #region Titles

        /// <summary>
        /// Holds information about titles
        /// </summary>
        private class Titles
        {
            /// <summary>
            /// The only field, starting as an empty string.
            /// </summary>
            public string Name;

            /// <summary>
            /// Sets Name to an empty string.
            /// </summary>
            public Titles()
            {
                Name = "";
            }

            /// <summary>
            /// Copies Name. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }
        }

        #endregion

        #region StandardDiscounts

        /// <summary>
        /// Holds a single float percentage, started at 0. It is the only class in this group
        /// without a summary comment.
        /// </summary>
        private class StandardDiscounts
        {
            /// <summary>
            /// A float, so fractional percentages can be stored. No range is checked here.
            /// </summary>
            public float Percent;

            /// <summary>
            /// Sets Percent to 0.
            /// </summary>
            public StandardDiscounts()
            {
                Percent = 0;
            }

            /// <summary>
            /// Copies Percent. A null argument throws NullReferenceException.
            /// </summary>
            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        #endregion

        #endregion

        #region Enum

        /// <summary>
        /// Private to ShowListView and backed by short. Each member has an explicit number, so
        /// reordering the members would not change the values that code casts to or from short.
        /// </summary>
        private enum SqlTransactionType : short
        {
            /// <summary>
            /// None is 0, the value a default SqlTransactionType field holds.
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
            /// SelectAndExport and SelectAndPrint come after the eight single and multi operations
            /// as 9 and 10.
            /// </summary>
            SelectAndExport = 9,
            SelectAndPrint = 10
        }

        /// <summary>
        /// Public, and the type of every access field in Users2.
        /// </summary>
        public enum UserAccess : short
        {
            /// <summary>
            /// None is 0, which is also the default of any unassigned UserAccess field. That
            /// matches the Users2 constructor setting every access field to None.
            /// </summary>
            None = 0,
            /// <summary>
            /// Limited is 1 and Full is 2, so the numbers rise from None to Full.
            /// </summary>
            Limited = 1,
            Full = 2
        }

        #endregion
    }
}
