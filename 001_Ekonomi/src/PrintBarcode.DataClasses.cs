/*
 * Holds the plain data records and enums nested inside the PrintBarcode form: user rights, payment
 * terms, units, currencies, VAT rates, price groups, database connections, countries, backup jobs,
 * titles, standard discounts and SQL transaction kinds. Each record class follows one pattern: its
 * parameterless constructor sets every field to a starting value, and its Copy method overwrites
 * every field of the current instance with the matching field of another instance of the same
 * type. No state is shared between instances, and the only expected order is to construct first
 * and then call Copy when needed. None of the classes checks its values, so ranges and consistency
 * depend on whoever fills the fields.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using ZXing;
 
using Microsoft.Win32;
using System.Security.AccessControl;

namespace Ekonomi
{
    public partial class PrintBarcode : Form
    {
        /// <summary>
        /// One user's login data and rights. For each business area there are four UserAccess
        /// levels (Read, SaveNew, SaveChanges, Delete). Some areas also have a result cap, and
        /// there are boolean switches for single features and for kinds of logging. A freshly
        /// constructed instance grants nothing: every access level is None and every flag is false.
        /// </summary>
        private class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            /// <summary>
            /// Stored as a short and defaulted to 0 by the constructor; the code here gives no
            /// meaning to the individual values.
            /// </summary>
            public short PasswordCriteria;
            /// <summary>
            /// The same four-way Read/SaveNew/SaveChanges/Delete pattern repeats for Template,
            /// Order, Bill, Payment, Verification, Company, Ticket, Document and Offer. Keeping the
            /// field names parallel makes each Copy line easy to match against its declaration.
            /// </summary>
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            /// <summary>
            /// A per-area result cap exists only for Customer, Order, Bill, Payment, Document and
            /// Offer. Template, Verification, Company and Ticket have no MaxSearchResults field.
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
            /// <summary>
            /// Feature switches that take no access level, only on or off. The constructor sets all
            /// of them to false.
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
            /// <summary>
            /// The Log flag names line up with the SqlTransactionType members Select through
            /// MultiDelete. LogExport, LogPrint and LogEmail follow them; LogEmail has no similarly
            /// named member in that enum.
            /// </summary>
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
            /// Builds a deny-everything user: empty strings, Admin false, all UserAccess fields
            /// None, all booleans false. Every result cap starts at 1 rather than 0.
            /// </summary>
            public Users2()
            {
                // A single local is reused for the three string fields. This keeps them non-null,
                // so string members can be read on a new instance without a null check.
                string sEmpty = "";

                this.UserName = sEmpty;
                this.FullName = sEmpty;
                this.Password = sEmpty;
                this.Admin = false;
                this.PasswordCriteria = (short)0;
                this.CustomerRead = UserAccess.None;
                this.CustomerSaveNew = UserAccess.None;
                this.CustomerSaveChanges = UserAccess.None;
                this.CustomerDelete = UserAccess.None;
                // The caps start at 1, not 0. For example, a new user has CustomerMaxSearchResults
                // == 1 and OrderMaxSearchResults == 1 until these are overwritten, either directly
                // or through Copy.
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
            /// Overwrites every field of this instance with the values from copy; nothing is merged
            /// or kept. Passing null throws a NullReferenceException on the first read
            /// (copy.UserName), before any field has changed. Passing the same instance changes
            /// nothing. The strings end up shared between both objects, which is harmless because
            /// .NET strings are immutable. When a field is added to the class, a line must be added
            /// here too; otherwise Copy silently leaves that field at its previous value.
            /// </summary>
            public void Copy(PrintBarcode.Users2 copy)
            {
                this.UserName = copy.UserName;
                this.FullName = copy.FullName;
                this.Password = copy.Password;
                this.Admin = copy.Admin;
                // PasswordCriteria is copied along with the rest of the rights, so a copied user
                // keeps the source's value rather than the constructor's 0.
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
        /// Access level stored as a short. The members take the implicit values None = 0, Limited =
        /// 1 and Full = 2, so numeric comparisons follow that order. An uninitialised UserAccess
        /// field is also None, because 0 is the default of any enum.
        /// </summary>
        public enum UserAccess : short
        {
            None,
            Limited,
            Full
        }

        /// <summary>
        /// A payment-terms entry: a display name plus a day count. Days is a short, so it can hold
        /// up to 32767, and the constructor starts it at 0.
        /// </summary>
        private class Terms
        {
            public short Days;
            public string Name;

            public Terms()
            {
                this.Days = (short)0;
                this.Name = "";
            }

            /// <summary>
            /// Field-by-field overwrite of both members. A null argument throws before either field
            /// is assigned.
            /// </summary>
            public void Copy(PrintBarcode.Terms copy)
            {
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A unit of measure with a full name and an abbreviation, both starting as empty strings
        /// rather than null.
        /// </summary>
        private class Units
        {
            public string Name;
            public string Abbreviation;

            public Units()
            {
                string sEmpty = "";

                this.Name = sEmpty;
                this.Abbreviation = sEmpty;
            }

            /// <summary>
            /// Replaces both names with those of copy; the same null behaviour as the other Copy
            /// methods applies.
            /// </summary>
            public void Copy(PrintBarcode.Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        /// <summary>
        /// Formatting and rounding settings for one currency. Unlike the other record classes here,
        /// it is declared public, so it can be used outside the form as well.
        /// </summary>
        public class Currencies
        {
            public string International;
            public string Name;
            public string Abbreviation;
            public bool Suffix;
            /// <summary>
            /// Decimals is a short; the constructor sets it to 2. Round, Ignore and Redebit are
            /// doubles, so values like 0.01 are held only approximately.
            /// </summary>
            public short Decimals;
            public double Round;
            public bool RoundUp;
            public bool RoundDown;
            public bool Default;
            public bool Divider;
            /// <summary>
            /// The text placed where Divider is turned on. It starts as a single space, not an
            /// empty string, so switching Divider on without setting this still yields a visible
            /// separator.
            /// </summary>
            public string StringDivider;
            public bool UseInternational;
            public bool UseAbbreviation;
            public double Ignore;
            public double Redebit;

            /// <summary>
            /// The defaults are: suffix position on, 2 decimals, Round 1.0 with RoundUp and
            /// RoundDown both off, Divider off with a space as its text, and UseAbbreviation on
            /// with UseInternational off. Ignore and Redebit start at 0.0, and Default is false, so
            /// a new currency is never the default one by itself.
            /// </summary>
            public Currencies()
            {
                string sEmpty = "";

                this.International = sEmpty;
                this.Name = sEmpty;
                this.Abbreviation = sEmpty;
                this.Suffix = true;
                this.Decimals = (short)2;
                this.Default = false;
                this.Round = 1.0;
                this.RoundUp = false;
                this.RoundDown = false;
                this.Divider = false;
                this.StringDivider = " ";
                this.UseInternational = false;
                this.UseAbbreviation = true;
                this.Ignore = 0.0;
                this.Redebit = 0.0;
            }

            /// <summary>
            /// Copies all fifteen fields. The assignment order differs slightly from the
            /// declaration order (Default comes before Round), but since every field is a plain
            /// assignment, the order has no effect.
            /// </summary>
            public void Copy(PrintBarcode.Currencies copy)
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
        /// A named VAT rate. Percentage is a float starting at 0.0f; the code here does not show
        /// whether it holds a value like 25 or like 0.25.
        /// </summary>
        private class Vats
        {
            public string Name;
            public float Percentage;

            public Vats()
            {
                this.Name = "";
                this.Percentage = 0.0f;
            }

            /// <summary>
            /// Overwrites the name and the rate from copy.
            /// </summary>
            public void Copy(PrintBarcode.Vats copy)
            {
                this.Name = copy.Name;
                this.Percentage = copy.Percentage;
            }
        }

        /// <summary>
        /// A price group that carries only a name; the constructor sets it to an empty string.
        /// </summary>
        private class PriceGroup
        {
            public string Name;

            public PriceGroup()
            {
                this.Name = "";
            }

            /// <summary>
            /// Single-field overwrite; a null argument throws a NullReferenceException.
            /// </summary>
            public void Copy(PrintBarcode.PriceGroup copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// Settings for one database connection: a display name, a file name, a data source,
        /// authentication choices with a username and password, and a timeout. The fields are plain
        /// values; how they become a connection string is handled elsewhere.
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
            /// <summary>
            /// A short, so the largest possible value is 32767. The constructor sets 30.
            /// </summary>
            public short ConnectTimeOut;
            public bool UseUserForSQLAuth;

            /// <summary>
            /// The defaults favour Windows sign-in: WindowsAuthentication, IntegratedSecurity,
            /// UserInstance and UseUserForSQLAuth are all true, Username and Password are empty,
            /// and ConnectTimeOut is 30.
            /// </summary>
            public DatabaseConnections()
            {
                string sEmpty = "";

                this.Name = sEmpty;
                this.FileName = sEmpty;
                this.DataSource = sEmpty;
                this.WindowsAuthentication = true;
                this.Username = sEmpty;
                this.Password = sEmpty;
                this.IntegratedSecurity = true;
                this.UserInstance = true;
                this.ConnectTimeOut = (short)30;
                this.UseUserForSQLAuth = true;
            }

            /// <summary>
            /// Copies all ten fields, including Username and Password, so the receiving instance
            /// ends up with the same credentials as copy.
            /// </summary>
            public void Copy(PrintBarcode.DatabaseConnections copy)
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
        /// A country with the name of its currency, held as a string; there is no direct reference
        /// to a Currencies object.
        /// </summary>
        private class Countries
        {
            public string Name;
            public string Currency;

            public Countries()
            {
                string sEmpty = "";

                this.Name = sEmpty;
                this.Currency = sEmpty;
            }

            /// <summary>
            /// Overwrites both strings from copy.
            /// </summary>
            public void Copy(PrintBarcode.Countries copy)
            {
                this.Name = copy.Name;
                this.Currency = copy.Currency;
            }
        }

        /// <summary>
        /// One backup job definition. Frequency, Message and DatabaseNumber are shorts whose
        /// meanings are not shown here. The booleans Database, Settings and Users choose what is
        /// included.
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
            /// A new job has empty name and folder, 0 in every short, and nothing selected, because
            /// Database, Settings and Users are all false. Overwrite also starts off.
            /// </summary>
            public Backups()
            {
                string sEmpty = "";

                this.Name = sEmpty;
                this.Folder = sEmpty;
                this.Frequency = (short)0;
                this.Overwrite = false;
                this.Message = (short)0;
                this.Database = false;
                this.Settings = false;
                this.Users = false;
                this.DatabaseNumber = (short)0;
            }

            /// <summary>
            /// Overwrites all nine fields from copy.
            /// </summary>
            public void Copy(PrintBarcode.Backups copy)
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
        /// A named title entry; only a name is stored, starting as an empty string.
        /// </summary>
        private class Titles
        {
            public string Name;

            public Titles()
            {
                this.Name = "";
            }

            /// <summary>
            /// Single-field overwrite from copy.
            /// </summary>
            public void Copy(PrintBarcode.Titles copy)
            {
                this.Name = copy.Name;
            }
        }

        /// <summary>
        /// A discount rate held as a float. Percent = 0 assigns the int literal 0, which C# widens
        /// to 0.0f.
        /// </summary>
        private class StandardDiscounts
        {
            public float Percent;

            public StandardDiscounts()
            {
                Percent = 0;
            }

            /// <summary>
            /// Overwrites the rate from copy; a null argument throws a NullReferenceException.
            /// </summary>
            public void Copy(PrintBarcode.StandardDiscounts copy)
            {
                Percent = copy.Percent;
            }
        }

        /// <summary>
        /// Kinds of SQL operation, stored as a short. The implicit values run from None = 0 to
        /// SelectAndPrint = 10, so inserting a member in the middle renumbers every member after
        /// it, including any numbers already stored elsewhere.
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
    }
}
