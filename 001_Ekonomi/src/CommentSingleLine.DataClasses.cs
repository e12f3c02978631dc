/*
 * Declares the records the form keeps in memory: a user with per-area access levels and feature
 * flags, payment terms, units, currencies, VAT rates, price groups, database connection entries,
 * countries, backup jobs, titles and standard discounts, plus two enums stored as short. Each
 * record class follows one pattern: a parameterless constructor puts every field into a known
 * starting state, and Copy overwrites the receiving object field by field from another instance.
 * So a caller can clone a record by constructing a fresh one and calling Copy on it, or restore an
 * edited record from a saved one without replacing the reference that other code holds. The
 * records neither check their values nor point to one another.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Management;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.DirectoryServices;
using BarcodeLib;
using ZXing.QrCode;

namespace Ekonomi
{
    public partial class CommentSingleLine : Form
    {


        #region Members


        /// <summary>
        /// Three access levels stored as a short with no explicit values, so None is 0, Limited 1
        /// and Full 2; None is also what a field of this type holds before anything assigns it, and
        /// a numeric comparison such as level &gt;= Limited reads as "at least limited".
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        private partial class Users2
        {
            #region Constructor

            /// <summary>
            /// Starts a user with every right switched off: each area's Read, SaveNew, SaveChanges
            /// and Delete level is None, Admin and every feature and logging flag are false, and
            /// PasswordCriteria is 0. The name, full name and password start as empty strings
            /// rather than null, so code that reads them before a user is loaded can call string
            /// members on them safely.
            /// </summary>
            public Users2()
            {
                UserName = String.Empty;
                FullName = String.Empty;
                Password = String.Empty;
                Admin = false;
                PasswordCriteria = 0;
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // The search-result caps start at 1, not 0. Only Customer, Order, Bill, Payment,
                // Document and Offer carry such a cap; Template, Verification, Company and Ticket
                // have just their four access levels.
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

            #endregion Constructor

            #region Methods

            /// <summary>
            /// Overwrites every member the constructor initializes with the matching value from
            /// copy, so new Users2() followed by Copy(source) gives a second object with the same
            /// name, password, rights and flags. Passing null throws NullReferenceException on the
            /// first read, before any member of the target changes. The target keeps its identity,
            /// so anything holding a reference to it sees the new values.
            /// </summary>
            public void Copy(Users2 copy)
            {
                UserName = copy.UserName;
                FullName = copy.FullName;
                Password = copy.Password;
                Admin = copy.Admin;
                PasswordCriteria = copy.PasswordCriteria;

                // Each group below copies one area's four access levels and, where the area has
                // one, its search-result cap; the assignments don't depend on each other, so their
                // order doesn't matter.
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

                // The feature flags and then the logging flags finish the copy. A member added to
                // the class must also be added here, or a copied user quietly keeps the target's
                // previous value for it.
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

            #endregion Methods
        }

        /// <summary>
        /// A named period counted in days. Days is a short, so it can hold -32768 to 32767, and the
        /// class itself puts no bound on it.
        /// </summary>
        private class Terms
        {
            #region Members

            public short Days;
            public String Name;

            #endregion Members

            #region Constructor

            public Terms()
            {
                Days = 0;
                Name = "";
            }

            #endregion Constructor

            #region Methods

            /// <summary>
            /// Days is a value type and Name an immutable string, so after Copy the two objects
            /// share nothing that a later change to one could alter in the other.
            /// </summary>
            public void Copy(Terms copy)
            {
                Days = copy.Days;
                Name = copy.Name;
            }

            #endregion Methods
        }

        /// <summary>
        /// Pairs a full unit name with its abbreviation; both start as empty strings, never null.
        /// </summary>
        private class Units
        {
            #region Members

            public String Name;
            public String Abbreviation;

            #endregion Members

            #region Constructor

            public Units()
            {
                Name = String.Empty;
                Abbreviation = String.Empty;
            }

            #endregion Constructor

            #region Methods

            public void Copy(Units copy)
            {
                Name = copy.Name;
                Abbreviation = copy.Abbreviation;
            }

            #endregion Methods
        }

        /// <summary>
        /// The only record class here that is public, so code outside the form can create and copy
        /// it. Its fields are strings, bools, a short and doubles only.
        /// </summary>
        public class Currencies
        {
            #region Members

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

            #endregion Members

            #region Constructor

            /// <summary>
            /// A new currency has 2 decimals, a Round value of 1.0, neither RoundUp nor RoundDown
            /// set, Suffix and UseAbbreviation on, UseInternational off, Divider off with a single
            /// space as StringDivider, and Ignore and Redebit at 0. Default starts false, so
            /// marking one currency as the default is left to the caller.
            /// </summary>
            public Currencies()
            {
                International = String.Empty;
                Name = String.Empty;
                Abbreviation = String.Empty;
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
                Ignore = 0;
                Redebit = 0;
            }

            #endregion Constructor

            #region Methods

            /// <summary>
            /// Copies all fifteen fields, Default among them, so copying the default currency
            /// yields a second object that also has Default set. Because every field is a value
            /// type or a string, the copy is independent of its source once this returns.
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

            #endregion Methods
        }

        /// <summary>
        /// A named rate held as a float Percentage, which starts at 0 for a new instance.
        /// </summary>
        private class Vats
        {
            #region Members

            public String Name;
            public float Percentage;

            #endregion Members

            #region Constructor

            public Vats()
            {
                Name = "";
                Percentage = 0;
            }

            #endregion Constructor

            #region Methods

            public void Copy(Vats copy)
            {
                Name = copy.Name;
                Percentage = copy.Percentage;
            }

            #endregion Methods
        }

        /// <summary>
        /// A price group consists of its name alone, so Copy amounts to a single string assignment.
        /// </summary>
        private class PriceGroup
        {
            #region Members

            public String Name;

            #endregion Members

            #region Constructor

            public PriceGroup()
            {
                Name = "";
            }

            #endregion Constructor

            #region Methods

            public void Copy(PriceGroup copy)
            {
                Name = copy.Name;
            }

            #endregion Methods
        }

        /// <summary>
        /// One stored connection entry: a Name, a FileName and DataSource, a username and password,
        /// four flags and a timeout. The fields don't constrain each other, so the flags and the
        /// credentials can be set in any combination.
        /// </summary>
        private class DatabaseConnections
        {
            #region Members

            public String Name;
            public String FileName;
            public String DataSource;
            public bool WindowsAuthentication;
            public String Username;
            public String Password;
            public bool IntegratedSecurity;
            public bool UserInstance;
            /// <summary>
            /// A short, so the largest timeout this entry can hold is 32767.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            #endregion Members

            #region Constructor

            /// <summary>
            /// A new entry has WindowsAuthentication, IntegratedSecurity, UserInstance and
            /// UseUserForSQLAuth all true, empty text fields and ConnectTimeOut at 30.
            /// </summary>
            public DatabaseConnections()
            {
                Name = String.Empty;
                FileName = String.Empty;
                DataSource = String.Empty;
                WindowsAuthentication = true;
                Username = String.Empty;
                Password = String.Empty;
                IntegratedSecurity = true;
                UserInstance = true;
                ConnectTimeOut = 30;
                UseUserForSQLAuth = true;
            }

            #endregion Constructor

            #region Methods

            /// <summary>
            /// The Password text is copied along with the other nine fields, so a duplicated entry
            /// keeps its credentials.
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

            #endregion Methods
        }

        /// <summary>
        /// Currency is held as a string, not as a Currencies object, so a country keeps no
        /// reference to a currency record and Copy duplicates only the text.
        /// </summary>
        private class Countries
        {
            #region Members

            public String Name;
            public String Currency;

            #endregion Members

            #region Constructor

            public Countries()
            {
                Name = String.Empty;
                Currency = String.Empty;
            }

            #endregion Constructor

            #region Methods

            public void Copy(Countries copy)
            {
                Name = copy.Name;
                Currency = copy.Currency;
            }

            #endregion Methods
        }

        /// <summary>
        /// One backup job: a Name and Folder, the short codes Frequency and Message, the flags
        /// Overwrite, Database, Settings and Users, and a short DatabaseNumber.
        /// </summary>
        private class Backups
        {
            #region Members

            public String Name;
            public String Folder;
            public short Frequency;
            public bool Overwrite;
            public short Message;
            public bool Database;
            public bool Settings;
            public bool Users;
            public short DatabaseNumber;

            #endregion Members

            #region Constructor

            /// <summary>
            /// A new job has every flag false and every short at 0, so the Database, Settings and
            /// Users flags all start off.
            /// </summary>
            public Backups()
            {
                Name = String.Empty;
                Folder = String.Empty;
                Frequency = 0;
                Overwrite = false;
                Message = 0;
                Database = false;
                Settings = false;
                Users = false;
                DatabaseNumber = 0;
            }

            #endregion Constructor

            #region Methods

            /// <summary>
            /// All nine fields are value types or strings, so the two jobs stay independent once
            /// this returns.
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

            #endregion Methods
        }

        /// <summary>
        /// A title consists of its name alone; a new one starts with an empty string.
        /// </summary>
        private class Titles
        {
            #region Members

            public String Name;

            #endregion Members

            #region Constructor

            public Titles()
            {
                Name = "";
            }

            #endregion Constructor

            #region Methods

            public void Copy(Titles copy)
            {
                Name = copy.Name;
            }

            #endregion Methods
        }

        /// <summary>
        /// Holds only a float Percent, 0 for a new instance. With no name field, two entries
        /// holding the same Percent can't be told apart by their contents.
        /// </summary>
        private class StandardDiscounts
        {
            #region Members

            public float Percent;

            #endregion Members

            #region Constructor

            public StandardDiscounts()
            {
                Percent = 0;
            }

            #endregion Constructor

            #region Methods

            public void Copy(StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }

            #endregion Methods
        }

        /// <summary>
        /// Eleven kinds stored as a short, from None = 0 to SelectAndPrint = 10. Each plain kind is
        /// followed by its Multi form, so Select is 1 and MultiSelect 2, Update 3 and MultiUpdate
        /// 4, Insert 5 and MultiInsert 6, Delete 7 and MultiDelete 8; then come SelectAndExport 9
        /// and SelectAndPrint 10. Inserting a member in the middle renumbers every member after it.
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


        #endregion Members
    }
}
